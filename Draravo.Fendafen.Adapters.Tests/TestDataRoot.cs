/*
 * Builds a throwaway data root for the adapter tests and also serves as the database path and
 * transaction-adapter source that the repositories need. The constructor makes a unique temp
 * folder, starts Fendafen, then creates FORETAG, REKAR and the requested year tables from their
 * definitions. Tests fill tables through Add and read them back through Rows, and each of these
 * opens a fresh table and closes it when done. Dispose removes the whole folder, so every test
 * wraps the instance in using.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using log4net;

namespace Draravo.Fendafen.Adapters.Tests
{
    /// <summary>
    /// The host's part: a data root in a temp folder with FORETAG.EXD, company ACME with REKAR.EXD
    /// (one open year 2024, folder 2401) and the year tables a test asks for, all created through
    /// the real factory from their definitions.
    /// </summary>
    internal class TestDataRoot : IDatabasePath, IDraravoTransactionAdapterFactory, IDisposable
    {
        public const string YearDirectory = "2401";
        public static readonly DateTime YearStart = new DateTime(2024, 1, 1);
        public readonly DraravoTableFactory Factory = new DraravoTableFactory();
        public readonly Company Company = new Company("ACME", "Acme AB");
        public readonly ILog Log = LogManager.GetLogger(typeof(TestDataRoot));

        public TestDataRoot(params string[] yearTables)
        {
            // A new GUID gives each instance its own folder, so one test's tables never meet
            // another's.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DraravoAdaptersTest", Guid.NewGuid().ToString("N"));
            // Creating the year folder also creates the root and company folders above it, which
            // FORETAG and REKAR are written into.
            Directory.CreateDirectory(YearPath);
            // This runs before any table is created from its definition.
            Factory.InitiateFendafen();
            Create(Path, "FORETAG", Row("Kortnamn", "ACME", "Namn", "Acme AB", "Ofullst", "J"));
            // Months are stored as ints in the form Manad.ToInt gives, so 12401 and 12412 are
            // January and December 2024.
            Create(CompanyPath, "REKAR", Row("Start_man", 12401, "Slut_man", 12412, "Status", (int) FiscalYearStatus.PAGAENDE, "Kptyp", 1,
                "Forsta_ar", 12401, "Uppform", 1, "Ofullst", "N"));
            foreach (var table in yearTables)
            {
                Create(YearPath, table);
            }
        }

        public string Path { get; }
        public string CompanyPath => System.IO.Path.Combine(Path, Company.Id);
        public string YearPath => System.IO.Path.Combine(CompanyPath, YearDirectory);
        /// <summary>
        /// Each read of the property makes a new adapter, and TransactionTest relies on this to get
        /// two independent transactions.
        /// </summary>
        public IDraravoTransactionAdapter CreateTransactionAdapter => new DraravoTransactionAdapter();

        public string Table(string name)
        {
            return System.IO.Path.Combine(YearPath, name + ".EXD");
        }

        public void Create(string directory, string table, params DraravoRow[] rows)
        {
            // The file is created from the definition resource named "Database:" plus the table
            // name and then opened for writing. With no rows it stays empty, and disposing the
            // writer closes it.
            using (var writing = Factory.CreateDraravoTableFromResource(
                System.IO.Path.Combine(directory, table + ".EXD"), "Database:" + table))
            {
                rows.ToList().ForEach(writing.Add);
            }
        }

        /// <summary>Adds rows to a table of the year folder.</summary>
        public void Add(string table, params DraravoRow[] rows)
        {
            using (var writing = Factory.CreateDraravoTableForWriting(Table(table)))
            {
                rows.ToList().ForEach(writing.Add);
            }
        }

        public List<DraravoRow> Rows(string table)
        {
            // This opens with throwIfMissing true, so reading a year table the test never created
            // throws FileNotFoundException instead of returning an empty list.
            return Factory.CreateDraravoTable(Table(table), true).Rows().ToList();
        }

        /// <summary>
        /// Takes alternating names and values; for example, Row("Kstnr", "100", "Kstnamn",
        /// "Kontor") sets two columns. An odd count reads past the end of the array, and a
        /// non-string name fails the cast.
        /// </summary>
        public static DraravoRow Row(params object[] namesAndValues)
        {
            var row = new DraravoRow();
            for (var i = 0; i < namesAndValues.Length; i += 2)
            {
                row[(string) namesAndValues[i]] = namesAndValues[i + 1];
            }
            return row;
        }

        public static DraravoRow Account(string kontonr1, string namn, int typ, string kontonr2 = null)
        {
            // Kontonr2 falls back to kontonr1 when no second number is given, and 5010 in
            // AddAccountsAndSupplier is the only account that passes one.
            return Row("Kontonr1", kontonr1, "Kontonr2", kontonr2 ?? kontonr1, "Namn", namn, "Typ", typ, "NK", (int) NormalKontering.Both,
                "REkoll", (int) KonteringsRegel.KanAnges, "Momsrad", 0);
        }

        /// <summary>
        /// Accounts 1930, 2440 (supplier ledger), 2640 (incoming VAT) and 5010 (second number 5011),
        /// supplier L1 and FORETAG.INI with IKONTON and MOMSKONTON.
        /// </summary>
        public void AddAccountsAndSupplier()
        {
            Add("KONTO", Account("1930", "Bank", (int) KontoTyp.Tillgang), Account("2440", "Leverantörsskulder", (int) KontoTyp.Skuld),
                Account("2640", "Ingående moms", (int) KontoTyp.Skuld), Account("5010", "Lokalhyra", (int) KontoTyp.Kostnad, "5011"));
            Add("FORTECKN", Row("Konto", "2440", "Ftyp", (int) ReskontraTyp.Leverantorsreskontra));
            Add("LEV", Row("Levnr", "L1", "Levnamn", "Hyresvärden AB", "Kostkto", "5010", "Skuldkto", "2440",
                "Orgnr", "556000-0001", "Netvillk", 30, "Momskat", "N"));
            // The INI file goes in the year folder beside the tables, with CRLF line breaks.
            File.WriteAllText(System.IO.Path.Combine(YearPath, "FORETAG.INI"),
                "[IKONTON]\r\nFbet_kost=1930\r\nUppl_kost=2440\r\n[MOMSKONTON]\r\nIngMoms=2640\r\n");
        }

        public FiscalYearRepository FiscalYears()
        {
            return new FiscalYearRepository(this, Factory, this, Log);
        }

        /// <summary>
        /// The factory hands out an AccountRepository as ICachingRepository, which names only GetAll.
        /// </summary>
        public AccountRepository Accounts(FiscalYearRepository fiscalYears)
        {
            return (AccountRepository) new AccountRepositoryFactory(Factory, fiscalYears, this, new IniFile(), new FileIO(),
                new JitMaker(), this).CreateAccountRepository();
        }

        public void Dispose()
        {
            // The delete is recursive, so every table and any snapshot folder under the company go
            // with it.
            Directory.Delete(Path, true);
        }
    }
}
