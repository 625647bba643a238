/*
 * Hosts a five-page wizard that collects data for a new company and then creates it. The
 * constructor builds the pages in a fixed order and shows the first one. Next validates the
 * current page before moving on, but on the last page it runs Slutfor instead. Slutfor gathers
 * every page's values into one NewCompanyWizardData, picks an account-plan creator (copied from
 * another company through a temporary XML export, or built from a standard template), and calls
 * the service. It then raises OnGuideCompleted and closes. Dependencies come from a static Ninject
 * kernel, and BindContext must add the context binding before Create resolves the window.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Implementations.Utils;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.ServiceLayer.Domain.Types;
using Draravo.GUI.GuidenNyttForetag;
using Draravo.GUI.GuidenNyttForetag.Utils;
using GenericClasses;
using log4net;
using log4net.Core;
using Ninject;
using Draravo.ServiceLayer.Domain.Interfaces.Utils;
using Draravo.Fendafen.Adapters;
using Draravo.NET.GUI.GuidenNyttForetag;
using Draravo.DataLayer.DataLayer;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
	public partial class MainWindow : MfcChildWindow
	{
		/// <summary>
		/// Static, so it is shared by every instance; GetKernel creates it lazily and Create reads
		/// it directly.
		/// </summary>
		private static IKernel kernel;
		private readonly ICompanyRepository companyRepository;
		private readonly IDraravoContext context;
		private readonly ICompanyInformationExporter exporter;
		private readonly IFatalErrorReporter fatalErrorReporter;
		private readonly IFileReader fileReader;
		private readonly IFileSystem fileSystem;
		private readonly ICompanyInformationImporter importer;
		/// <summary>
		/// Wizard pages in display order; pages[selectedPage] is the one shown, and the last index
		/// is the finishing page.
		/// </summary>
		private readonly ISida[] pages;
		private readonly ICreateCompanyService service;
		/// <summary>
		/// Filled by every page's SetWizardData only inside Slutfor; until then it holds default
		/// values.
		/// </summary>
		private readonly NewCompanyWizardData wizardData;
		/// <summary>
		/// Blocks re-entry into Slutfor, for example a second click while it is still working; a
		/// re-entrant call returns false at once.
		/// </summary>
		private bool isSlutforRunning;
		/// <summary>
		/// Index into pages, kept between 0 and pages.Length - 1 by the navigation handlers.
		/// </summary>
		private int selectedPage;

        /// <summary>
        /// Raised by Slutfor with a GuideCompletedEventArgs just before the window closes.
        /// </summary>
        public event EventHandler OnGuideCompleted;
        public event EventHandler OnHelp;

        /// <summary>
        /// Keeps the dependencies, registers the fatal-error reporter, builds the pages and then
        /// shows page 0; kontoplanfileFinder is only passed on to Sida4, not stored.
        /// </summary>
        public MainWindow(ICreateCompanyService service, ICompanyInformationExporter exporter,
            ICompanyInformationImporter importer, IDraravoContext context,
            IFatalErrorReporter fatalErrorReporter, IKontoplanfileFinder kontoplanfileFinder,
			IFileReader fileReader, IFileSystem fileSystem, ICompanyRepository companyRepository)
		{
			this.service = service;
			this.exporter = exporter;
			this.importer = importer;
			this.context = context;
			this.fatalErrorReporter = fatalErrorReporter;
			this.fileReader = fileReader;
			this.fileSystem = fileSystem;
			this.companyRepository = companyRepository;

			RegisterFatalErrorReporter(fatalErrorReporter);
			wizardData = new NewCompanyWizardData();
			// Order matters: Slutfor casts pages[0] to Sida1, and whichever entry is last becomes
			// the finishing page.
			pages = new ISida[]
						{
							new Sida1(service),
							new Sida2(),
							new Sida3(service),
							new Sida4(service, context, kontoplanfileFinder, fileReader, companyRepository),
							new Sida5()
						};

			InitializeComponent();
		    // Must come after InitializeComponent, because it writes to frame1 and the buttons
		    // that InitializeComponent creates.
		    VisaValdSida();
		}

		/// <summary>
		/// Registers the bindings only on the first call. IDraravoContext is not bound here and
		/// has to be added through BindContext before Create resolves it.
		/// </summary>
		public static IKernel GetKernel()
		{
            if (kernel == null)
            {
                kernel = new StandardKernel();
                kernel.Bind<IDraravoTableFactory>().To<DraravoTableFactory>();
                kernel.Bind<IAccountPlanFactory>().To<AccountPlanFactory>();
                kernel.Bind<ICreateCompanyService>().To<CreateCompanyService>();
                kernel.Bind<ICreateCompanyDiscWriter>().To<CreateCompanyDiscWriter>();
                kernel.Bind<IDraravoTransactionAdapterFactory>().To<DraravoTransactionAdapterFactory>();
                kernel.Bind<ICompanyInformationExporter>().To<CompanyInformationExporter>();
                kernel.Bind<ICompanyInformationImporter>().To<CompanyInformationImporter>();
                kernel.Bind<IFiscalYearRepository>().To<FiscalYearRepository>();
                kernel.Bind<IDatabasePath>().To<DatabasePath>();
                kernel.Bind<IIniFile>().To<IniFile>();
                kernel.Bind<IFileIO>().To<FileIO>();
                kernel.Bind<IJitMaker>().To<JitMaker>();
                kernel.Bind<ICompanyXmlIoHandler>().To<CompanyXmlIoHandler>();
                // ILog resolves to the nested Log class, which does nothing.
                kernel.Bind<ILog>().To<Log>();
                kernel.Bind<IFatalErrorReporter>().To<FatalErrorReporter>();
                kernel.Bind<IInterimskontoStorage>().To<InterimskontoStorage>();
                // The global:: prefix selects the root DataLayer namespace, which is distinct from
                // the Draravo.DataLayer namespace imported above.
                kernel.Bind<global::DataLayer.IVatAccountStorage>().To<global::DataLayer.VatAccountStorage>();
                kernel.Bind<IFileEnumerator>().To<FileEnumerator>();
                kernel.Bind<IKontoplanfileFinder>().To<KontoplanfileFinder>();
                kernel.Bind<IFileReader>().To<FileReader>();
                kernel.Bind<IFileSystem>().To<FileSystem>();
                kernel.Bind<IAccountRepositoryFactory>().To<AccountRepositoryFactory>();
                kernel.Bind<ICompanyInformationContainerFactory>().To<CompanyInformationContainerFactory>();
                kernel.Bind<ICompanyRepository>().To<CompanyRepository>();
            }

		    return kernel;
		}

		/// <summary>
		/// Resolves every constructor dependency from the static kernel, so GetKernel must already
		/// have set kernel and BindContext must already have bound IDraravoContext.
		/// </summary>
		public static MainWindow Create()
		{
			return new MainWindow(kernel.Get<ICreateCompanyService>(), kernel.Get<ICompanyInformationExporter>(),
				kernel.Get<ICompanyInformationImporter>(), kernel.Get<IDraravoContext>(), kernel.Get<IFatalErrorReporter>(),
				kernel.Get<IKontoplanfileFinder>(), kernel.Get<IFileReader>(), kernel.Get<IFileSystem>(), kernel.Get<ICompanyRepository>());
		}

		/// <summary>
		/// ActualWidth, like ActualHeight below, stays 0 until WPF has laid the window out.
		/// </summary>
		public double GetWidth()
		{
			return ActualWidth;
		}

		public double GetHeight()
		{
			return ActualHeight;
		}

		/// <summary>
		/// On the last page this calls Slutfor without calling IsValid; on other pages it advances
		/// only if the shown page validates, and frame1.Content is always pages[selectedPage] as
		/// set by VisaValdSida.
		/// </summary>
		private void btnNext_Click(object sender, RoutedEventArgs eventArgs)
		{
			if (selectedPage == pages.Length - 1) //Final page
			{
				// Disables Next once finishing has run so it cannot start again; a false result
				// (ID rejected or re-entrant call) leaves the button enabled for another try.
				if (Slutfor())
				{
					btnNext.IsEnabled = false;
				}
			}
			else if (((ISida) frame1.Content).IsValid())
			{
				selectedPage++;
				VisaValdSida();
			}
		}

		private void btnForegaende_Click(object sender, RoutedEventArgs eventArgs)
		{
			// Going back skips validation; the page objects keep whatever was typed.
			if (selectedPage > 0)
			{
				selectedPage--;
				VisaValdSida();
			}
		}

		/// <summary>
		/// Shows pages[selectedPage] and lets it set focus through Activate. Back is disabled on
		/// page 0, and Next reads "Slutför" on the last page, for example index 4 of 5.
		/// </summary>
		private void VisaValdSida()
		{
			frame1.Content = pages[selectedPage];
			pages[selectedPage].Activate();
			btnForegaende.IsEnabled = (selectedPage > 0);
			btnNext.Content = (selectedPage == pages.Length - 1 ? "Slutför" : "Nästa >");
		}

		/// <summary>
		/// Closes without applying wizard data and without raising OnGuideCompleted.
		/// </summary>
		private void btnAvbryt_Click(object sender, RoutedEventArgs eventArgs)
		{
			Close();
		}

		/// <summary>
		/// Raises OnHelp with the click's RoutedEventArgs.
		/// </summary>
		private void btnHelp_Click(object sender, RoutedEventArgs eventArgs)
		{
		    OnHelp(this, eventArgs);
		}

		/// <summary>
		/// Returns false only when re-entered or when the company ID is rejected. Otherwise it
		/// returns true after raising OnGuideCompleted and closing, even when creation threw, in
		/// which case the status passed on is 0.
		/// </summary>
		private bool Slutfor()
		{
			// The using block keeps the wait cursor for the whole run and disposes it on every
			// return path, the early ones included.
			using (new Waitcursor(this))
			{
				// Set only after CreateCompany returns normally; it becomes status 1, otherwise 0.
				var companyListInvalidated = false;
				// Non-null only when a temporary export path was built, so the cleanup steps know
				// what to delete.
				string tempFilepath = null;

				if (isSlutforRunning)
				{
					return false;
				}
				isSlutforRunning = true;
				try
				{
					// Copies every page's input into the shared wizardData; this is the only place
					// that happens.
					foreach (var page in pages)
					{
						page.SetWizardData(wizardData);
					}

					// Runs page 1's ID checks again at finish time; on rejection the guard is
					// cleared so the user can try again.
					if (!((Sida1)pages[0]).ValidateCompanyId(wizardData.CompanyId))
					{
						isSlutforRunning = false;
						return false;
					}

					IKontoplanCreator kontoplanCreator = null;
					// A non-null OtherCompanyShortName means the plan is copied from that company;
					// otherwise a standard template is used.
					if (wizardData.OtherCompanyShortName != null)
					{
						//Export company information
						tempFilepath = context.DataRoot + wizardData.OtherCompanyShortName + "_KontoPlan_" + Guid.NewGuid() + ".xml";
						exporter.ExportCompanyInformation(wizardData.OtherCompanyShortName, tempFilepath);
						// The creator is given the path of the exported file, so the file is
						// deleted only after CreateCompany has finished or failed.
						kontoplanCreator = new KontoplanCreatorXml(tempFilepath, importer);
					}

					else
					{
						// Only TradingCompanyWithVat and Handelsbolag get the full template. Every
						// other legal form gets Normal.
						var kontoplansInnehall = (wizardData.ForetagsForm == ForetagsForm.TradingCompanyWithVat ||
							wizardData.ForetagsForm == ForetagsForm.Handelsbolag) ? 
								KontoplansInnehall.Stor : 
								KontoplansInnehall.Normal;

						// The creator gets the template path from wizardData and the size (Stor or
						// Normal) chosen just above.
						kontoplanCreator = new KontoplanCreatorStandard(fatalErrorReporter, fileReader, fileSystem, kontoplansInnehall,
							wizardData.StandardkontoplanFilepath);
					}

					// Performs the creation with the values gathered from all pages and the chosen
					// creator; any exception it throws is handled in the catch below.
					service.CreateCompany(wizardData.CompanyName, wizardData.CompanyId, wizardData.OrgNr, wizardData.StartDate,
						wizardData.EndDate, wizardData.StartDatePreviousYear, wizardData.ForetagsForm, kontoplanCreator);
					companyListInvalidated = true;
				}
				catch (Exception e)
				{
					// Removes the temporary export on failure; File.Exists skips a file that was
					// never written.
					if (tempFilepath != null && File.Exists(tempFilepath))
					{
						File.Delete(tempFilepath);
					}
					// Reports the failure with code 12004 and type Terminate; if this call
					// returns, execution goes on to raise the event with status 0.
					fatalErrorReporter.FatalError(12004, e.Message, FatalErrorType.Terminate);
				}

				// Removes the temporary export after success; after a failure the file is already
				// gone and this check skips it.
				if (tempFilepath != null && File.Exists(tempFilepath))
				{
					File.Delete(tempFilepath);
				}

                // Start date string is "1" followed by StartDate's text, or just "1" when
                // StartDate is null.
                OnGuideCompleted(this, new GuideCompletedEventArgs()
                {
                                                                                 NewCompanyName = wizardData.CompanyName,
                                                                                 NewCompanyShortName = wizardData.CompanyId,
                                                                                 NewCompanyStartDateFiscalYear =
                                                                                     "1" +
                                                                                     wizardData.StartDate
                                                                                     ?.ToString(),
                                                                                 NewCompanyCreationStatus =
                                                                                     companyListInvalidated ? 1 : 0
                                                                             });
                Close();
				// Cleared on this path too, so a later call is not blocked.
				isSlutforRunning = false;

				return true;
			}
		}

        /// <summary>
        /// Must be called before Create, since that is the only place IDraravoContext is bound.
        /// </summary>
        public static void BindContext(Type contextType)
        {
            // Goes through GetKernel, so this may be the first kernel call and still find the
            // other bindings in place.
            GetKernel().Bind<IDraravoContext>().To(contextType);
        }

        /// <summary>
        /// ILog that discards everything: every write method is empty, Logger is null and each
        /// Is...Enabled flag is false, so callers that check those flags skip building messages.
        /// </summary>
        private class Log : ILog
        {
            public ILogger Logger => null;

            public void Debug(object message)
            {
            }

            public void Debug(object message, Exception exception)
            {
            }

            public void DebugFormat(string format, params object[] args)
            {
            }

            public void DebugFormat(string format, object arg0)
            {
            }

            public void DebugFormat(string format, object arg0, object arg1)
            {
            }

            public void DebugFormat(string format, object arg0, object arg1, object arg2)
            {
            }

            public void DebugFormat(IFormatProvider provider, string format, params object[] args)
            {
            }

            public void Info(object message)
            {
            }

            public void Info(object message, Exception exception)
            {
            }

            public void InfoFormat(string format, params object[] args)
            {
            }

            public void InfoFormat(string format, object arg0)
            {
            }

            public void InfoFormat(string format, object arg0, object arg1)
            {
            }

            public void InfoFormat(string format, object arg0, object arg1, object arg2)
            {
            }

            public void InfoFormat(IFormatProvider provider, string format, params object[] args)
            {
            }

            public void Warn(object message)
            {
            }

            public void Warn(object message, Exception exception)
            {
            }

            public void WarnFormat(string format, params object[] args)
            {
            }

            public void WarnFormat(string format, object arg0)
            {
            }

            public void WarnFormat(string format, object arg0, object arg1)
            {
            }

            public void WarnFormat(string format, object arg0, object arg1, object arg2)
            {
            }

            public void WarnFormat(IFormatProvider provider, string format, params object[] args)
            {
            }

            public void Error(object message)
            {
            }

            public void Error(object message, Exception exception)
            {
            }

            public void ErrorFormat(string format, params object[] args)
            {
            }

            public void ErrorFormat(string format, object arg0)
            {
            }

            public void ErrorFormat(string format, object arg0, object arg1)
            {
            }

            public void ErrorFormat(string format, object arg0, object arg1, object arg2)
            {
            }

            public void ErrorFormat(IFormatProvider provider, string format, params object[] args)
            {
            }

            public void Fatal(object message)
            {
            }

            public void Fatal(object message, Exception exception)
            {
            }

            public void FatalFormat(string format, params object[] args)
            {
            }

            public void FatalFormat(string format, object arg0)
            {
            }

            public void FatalFormat(string format, object arg0, object arg1)
            {
            }

            public void FatalFormat(string format, object arg0, object arg1, object arg2)
            {
            }

            public void FatalFormat(IFormatProvider provider, string format, params object[] args)
            {
            }

            public bool IsDebugEnabled => false;

            public bool IsInfoEnabled => false;

            public bool IsWarnEnabled => false;

            public bool IsErrorEnabled => false;

            public bool IsFatalEnabled => false;
        }
    }
}
