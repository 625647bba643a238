/*
 * Builds a throwaway company environment on disk for service-layer tests and hands out freshly
 * wired services over it. The constructor makes a unique temp folder, writes an empty FORETAG.EXD
 * there, and fakes the context, database path and transaction factory so they all point at that
 * folder. Each factory method builds a new object graph on every call, and the storages and
 * exporters each get their own FiscalYearRepository, while all of them share the one fake
 * Reporter. Dispose removes the folder and everything the tests wrote under it.
 */
using System;
using System.IO;
using Draravo.Fendafen.Adapters;
using Draravo.Repositories.Fendafen;
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Implementations.Utils;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.ServiceLayer.Domain.Types;
using Draravo.DataLayer.DataLayer;
using DataLayer;
using FakeItEasy;
using log4net;

namespace Draravo.ServiceLayer.Domain.Tests
{
    // FendafenDatabase brings FendafenInterface's Draravo.IniFile, which the namespace would find first.
    using IniFile = Draravo.Repositories.Fendafen.IniFile;

    /// <summary>
    /// The host's part for the tests: a temporary data root holding an empty FORETAG.EXD, a
    /// context over it and the shipped factory data, and the services wired as the wizard's
    /// kernel wires them (a new instance per dependency). The fatal error reporter is a fake, so
    /// tests can see the codes reported.
    /// </summary>
    public class TestServices : IDisposable
    {
        /// <summary>
        /// The factory data and charts are found next to the test assembly, so they must be copied
        /// to the output folder for these paths to exist.
        /// </summary>
        public static readonly string BinDir = Path.GetDirectoryName(typeof(TestServices).Assembly.Location);
        public static readonly string FactoryDataPath = Path.Combine(BinDir, "FactoryData");
        public static readonly string StandardChart = Path.Combine(FactoryDataPath, "Standardkontoplaner", "BAS2026.kpl");
        public static readonly string K1Chart = Path.Combine(FactoryDataPath, "Standardkontoplaner", "BAS2026K1.kpl");

        public readonly string DataRoot;
        public readonly IDraravoContext Context;
        /// <summary>
        /// One fake shared by every service built here, so a test can check with A.CallTo which
        /// error codes any of them reported.
        /// </summary>
        public readonly IFatalErrorReporter Reporter = A.Fake<IFatalErrorReporter>();
        public readonly IDraravoTableFactory TableFactory = new DraravoTableFactory();
        public readonly IDatabasePath DatabasePath;
        public readonly IDraravoTransactionAdapterFactory TransactionFactory;

        public TestServices(bool isEducationalLicence = false)
        {
            // A new GUID per instance keeps parallel or leftover test runs from sharing a folder;
            // the "N" format leaves out hyphens.
            DataRoot = Path.Combine(Path.GetTempPath(), "ServiceLayerTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataRoot);
            // The table is created from its embedded definition and then disposed at once, so no
            // file handle stays open on it.
            TableFactory.CreateDraravoTableFromResource(Path.Combine(DataRoot, "FORETAG.EXD"), "Database:FORETAG").Dispose();

            Context = A.Fake<IDraravoContext>();
            A.CallTo(() => Context.DataRoot).Returns(DataRoot);
            A.CallTo(() => Context.FactoryDataPath).Returns(FactoryDataPath);
            A.CallTo(() => Context.IsEducationalLicence).Returns(isEducationalLicence);
            DatabasePath = A.Fake<IDatabasePath>();
            A.CallTo(() => DatabasePath.Path).Returns(DataRoot);
            TransactionFactory = A.Fake<IDraravoTransactionAdapterFactory>();
            // ReturnsLazily makes each call produce a new DraravoTransactionAdapter, so
            // transactions started by different services don't share one adapter.
            A.CallTo(() => TransactionFactory.CreateTransactionAdapter).ReturnsLazily(() => new DraravoTransactionAdapter());
        }

        public void Dispose()
        {
            // Recursive delete also removes the company and year folders the services created
            // under DataRoot.
            Directory.Delete(DataRoot, true);
        }

        /// <summary>
        /// A logger is fetched on each read of the property; log4net hands back the logger
        /// registered under this type.
        /// </summary>
        public static ILog Log => LogManager.GetLogger(typeof(TestServices));

        public CreateCompanyService CreateCompanyService()
        {
            // The service and its disc writer each get their own FileIO, while both share
            // TableFactory and Reporter.
            return new CreateCompanyService(Context, TableFactory, new AccountPlanFactory(Context), TransactionFactory,
                new FileIO(), Reporter, new CreateCompanyDiscWriter(TableFactory, new FileIO(), Reporter),
                new CompanyRepository(DatabasePath, TableFactory));
        }

        public KontoplanCreatorStandard StandardCreator(string chart = null)
        {
            // With no chart given, StandardChart is used, so passing K1Chart is the way to create
            // a company from the other shipped chart.
            return new KontoplanCreatorStandard(Reporter, new FileReader(), new FileSystem(), KontoplansInnehall.Normal,
                chart ?? StandardChart);
        }

        public FiscalYearRepository FiscalYears()
        {
            return new FiscalYearRepository(DatabasePath, TableFactory, TransactionFactory, Log);
        }

        public InterimskontoStorage InterimskontoStorage()
        {
            // Each storage gets a new IniFile and its own FiscalYears() instance.
            return new InterimskontoStorage(new IniFile(), DatabasePath, FiscalYears(), Reporter);
        }

        public VatAccountStorage VatAccountStorage()
        {
            return new VatAccountStorage(new IniFile(), DatabasePath, FiscalYears(), Reporter);
        }

        public AccountRepositoryFactory AccountRepositoryFactory()
        {
            return new AccountRepositoryFactory(TableFactory, FiscalYears(), DatabasePath, new IniFile(), new FileIO(),
                new JitMaker(), TransactionFactory);
        }

        public CompanyInformationExporter Exporter()
        {
            // Every dependency is built fresh here, so an exporter and an importer made from the
            // same TestServices share only the files on disk.
            return new CompanyInformationExporter(new CompanyXmlIoHandler(Reporter), InterimskontoStorage(),
                VatAccountStorage(), AccountRepositoryFactory(), new CompanyInformationContainerFactory(), Reporter,
                FiscalYears());
        }

        public CompanyInformationImporter Importer()
        {
            return new CompanyInformationImporter(TableFactory, new CompanyXmlIoHandler(Reporter), InterimskontoStorage(),
                VatAccountStorage(), Reporter);
        }

        /// <summary>
        /// An AB with a twelve-month first year from January 2026 and a comparison year before it.
        /// </summary>
        public void CreateStandardCompany(string id, IKontoplanCreator creator = null)
        {
            // For id "7" this creates "Företaget 7 AB", with a year from period 2601 to 2612 and a
            // comparison year from 2501; the org number is the same for every company.
            CreateCompanyService().CreateCompany("Företaget " + id + " AB", id, "556000-0001", new Period("2601"),
                new Period("2612"), new Period("2501"), ForetagsForm.AktieBolag, creator ?? StandardCreator());
        }

        public string YearDir(string id, string year)
        {
            // Joins DataRoot, the company id and the year name, e.g. DataRoot\7\2026 for
            // YearDir("7", "2026").
            return Path.Combine(DataRoot, id, year);
        }
    }
}
