using System;
using System.Windows;
using System.Windows.Input;

namespace GenericClasses
{
	/// <summary>
	/// Shows the wait cursor on the given window until disposed, then puts back the cursor it had.
	/// </summary>
	public class Waitcursor : IDisposable
	{
		private readonly FrameworkElement window;
		private readonly Cursor previousCursor;

		public Waitcursor(FrameworkElement window)
		{
			this.window = window;
			previousCursor = window.Cursor;
			window.Cursor = Cursors.Wait;
		}

		public void Dispose()
		{
			window.Cursor = previousCursor;
		}
	}
}
