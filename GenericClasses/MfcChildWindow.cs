using System.Windows;
using System.Windows.Threading;
using Draravo.Repositories.Fendafen;

namespace GenericClasses
{
	/// <summary>
	/// A WPF window opened by the MFC host. Once a fatal error reporter is registered, an exception
	/// that escapes the window's event handlers is reported through it instead of ending the host.
	/// </summary>
	public class MfcChildWindow : Window
	{
		private IFatalErrorReporter fatalErrorReporter;

		public void RegisterFatalErrorReporter(IFatalErrorReporter reporter)
		{
			if (fatalErrorReporter == null)
			{
				Dispatcher.UnhandledException += Dispatcher_UnhandledException;
				Closed += (sender, e) => Dispatcher.UnhandledException -= Dispatcher_UnhandledException;
			}
			fatalErrorReporter = reporter;
		}

		private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			fatalErrorReporter.FatalError((int) FatalErrorType.UNDANTAGSFEL, e.Exception.Message, FatalErrorType.UNDANTAGSFEL);
			e.Handled = true;
		}
	}
}
