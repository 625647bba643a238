using System;
using System.IO;
using System.Linq;
using Draravo.Fendafen.Adapters;
using Draravo.NET.GUI.GuidenNyttForetag;
using Draravo.Repositories.Fendafen;
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Implementations.Utils;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.ServiceLayer.Domain.Types;
using log4net;

namespace Draravo.Example
{
    /// <summary>
    /// The host's context: the data root it keeps its tables in, the factory data shipped beside
    /// the program, and the licence setting.
    /// </summary>
    public class ExampleContext : IDraravoContext
    {
        public ExampleContext(string dataRoot, string factoryDataPath, bool isEducationalLicence)
        {
            DataRoot = dataRoot;
            FactoryDataPath = factoryDataPath;
            IsEducationalLicence = isEducationalLicence;
        }

        public string DataRoot { get; }

        public bool IsEducationalLicence { get; }

        public string FactoryDataPath { get; }
    }

    public static class Program
    {
        /// <summary>
        /// Usage: Draravo.Example.exe [data root]. Without an argument a new folder under the
        /// temporary folder is used.
        /// </summary>
        public static int Main(string[] args)
        {
            var dataRoot = args.Length > 0
                ? args[0]
                : Path.Combine(Path.GetTempPath(), "DraravoExample_" + DateTime.Now.ToString("yyyyMMddHHmmss"));
            var factoryDataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FactoryData");

            // The host's part: a data root holding an empty FORETAG.EXD made from its definition.
            IDraravoTableFactory tableFactory = new DraravoTableFactory();
            tableFactory.InitiateFendafen();
            Directory.CreateDirectory(dataRoot);
            if (!File.Exists(Path.Combine(dataRoot, "FORETAG.EXD")))
                tableFactory.CreateDraravoTableFromResource(Path.Combine(dataRoot, "FORETAG.EXD"), "Database:FORETAG").Dispose();
            // The licence is the host's setting; this host has an ordinary licence.
            IDraravoContext context = new ExampleContext(dataRoot, factoryDataPath, false);

            // The services as the wizard's kernel (MainWindow.GetKernel) wires them.
            IDatabasePath databasePath = new DatabasePath(context);
            IDraravoTransactionAdapterFactory transactionFactory = new DraravoTransactionAdapterFactory();
            IFatalErrorReporter fatalErrorReporter = new FatalErrorReporter();
            ILog log = LogManager.GetLogger(typeof(Program));
            ICompanyRepository companyRepository = new CompanyRepository(databasePath, tableFactory);
            ICreateCompanyService service = new CreateCompanyService(context, tableFactory, new AccountPlanFactory(context),
                transactionFactory, new FileIO(), fatalErrorReporter,
                new CreateCompanyDiscWriter(tableFactory, new FileIO(), fatalErrorReporter), companyRepository);

            // What the wizard's pages collect, with the standard chart it preselects ("BAS 2026").
            const string companyId = "EXEMPEL";
            var chart = Path.Combine(factoryDataPath, "Standardkontoplaner", "BAS2026.kpl");
            if (service.IsCompanyIdInUse(companyId) || service.DoesCompanyDirectoryAlreadyExist(companyId))
            {
                Console.Error.WriteLine("Företaget {0} finns redan i {1}", companyId, dataRoot);
                return 1;
            }

            // Slutför: a standard chart, full content for a trading company or a partnership, as
            // the wizard chooses it.
            var foretagsForm = ForetagsForm.AktieBolag;
            var kontoplansInnehall = foretagsForm == ForetagsForm.TradingCompanyWithVat || foretagsForm == ForetagsForm.Handelsbolag
                ? KontoplansInnehall.Stor
                : KontoplansInnehall.Normal;
            IKontoplanCreator kontoplanCreator = new KontoplanCreatorStandard(fatalErrorReporter, new FileReader(),
                new FileSystem(), kontoplansInnehall, chart);
            service.CreateCompany("Exempel AB", companyId, "556677-8899", new Period("2601"), new Period("2612"),
                null, foretagsForm, kontoplanCreator);

            // The new company and its chart, read back through the repositories.
            var company = companyRepository.Get(companyId);
            var fiscalYearRepository = new FiscalYearRepository(databasePath, tableFactory, transactionFactory, log);
            var accounts = new AccountRepositoryFactory(tableFactory, fiscalYearRepository, databasePath, new IniFile(),
                new FileIO(), new JitMaker(), transactionFactory).CreateAccountRepository().GetAll(company);

            Console.WriteLine("Datarot: {0}", dataRoot);
            Console.WriteLine("Företag: {0} {1} (ofullständigt: {2})", company.Id, company.Name, company.Ofullst);
            Console.WriteLine("Räkenskapsår: {0}", string.Join(", ",
                fiscalYearRepository.GetAll(company).Select(y => y.StartDate.ToString("yyyy-MM-dd") + " -- " + y.EndDate.ToString("yyyy-MM-dd"))));
            Console.WriteLine("Konton ({0}):", accounts.Count());
            foreach (var account in accounts.OrderBy(a => a.Id))
                Console.WriteLine("  {0}  {1,-30}  {2,-9}  {3}", account.Id, account.Name, account.KontoTyp, account.NK);
            return 0;
        }
    }
}
