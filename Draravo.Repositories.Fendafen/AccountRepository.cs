/*
 * Reads accounts from KONTO.EXD and writes them back, with the per-company caching inherited from
 * CachingRepository. A KONTO row holds two account numbers. When they differ, the row yields two
 * accounts: the Kontonr1 account, valid to the end of the first active fiscal year, and the
 * Kontonr2 account with no end date. Lookups try Kontonr1 first and then Kontonr2. The ledger type
 * comes from FORTECKN.EXD, and the linked Ikonto accounts fall back to numbers in FORETAG.INI.
 * Account objects and their linked accounts are jit wrappers, so rows and the INI file are read
 * only when a wrapper is first used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class AccountRepository : CachingRepository<IAccount>
    {
        private readonly IIniFile _iniFile;
        private readonly IDraravoTransactionAdapterFactory _draravoTransactionAdapterFactory;
        private readonly ILog _log;

        public AccountRepository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory,
            IFiscalYearRepository rakenskapsarRepository,
            IIniFile iniFile, IFileIO fileIo, IDraravoTransactionAdapterFactory draravoTransactionAdapterFactory,
            ILog log, IJitMaker jitMaker)
            : base(draravoDatabasePath,
                draravoTableFactory, rakenskapsarRepository, jitMaker, fileIo, log)
        {
            _iniFile = iniFile;
            _draravoTransactionAdapterFactory = draravoTransactionAdapterFactory;
            _log = log;
        }

        /// <summary>
        /// Example: for a row with Kontonr1 "2440" and Kontonr2 "2441", Get("2441") finds no
        /// Kontonr1 match, finds the row through Kontonr2 and returns the second account built from
        /// it. Null is returned when neither column matches.
        /// </summary>
        protected override IAccount InternalGet(Company company, string id)
        {
            var exactMatch = GetSingleRow(company, id, "Kontonr1");
            if (exactMatch != null)
            {
                return exactMatch;
            }

            var inverseMatches =
                FendafenHelper.GetDraravoTable(company, TableName).GetRows(id, "Kontonr2").ToList();
            if (inverseMatches.Count == 0)
            {
                return null;
            }

            var row = inverseMatches[0];
            // Index 1 is the Kontonr2 account, which CreateModelObject yields second when the two
            // numbers differ.
            return CreateModelObject(row, company).ToList()[1];
        }

        protected override string TableName => "KONTO.EXD";

        /// <summary>
        /// FORTECKN.EXD is listed alongside KONTO.EXD because the ledger type of every account is
        /// read from it.
        /// </summary>
        protected override string[] GetNamesOfTablesToSynchronize()
        {
            return new[] {TableName, "FORTECKN.EXD"};
        }

        protected override IEnumerable<IAccount> CreateModelObject(DraravoRow row, Company company)
        {
            var kontonr = (string) row["Kontonr1"];
            var kontonr2 = (string) row["Kontonr2"];
            var ledgerType = GetLedgerType(kontonr, company);
            // Differing numbers produce two accounts from one row; equal numbers produce one
            // account with no end date.
            if (kontonr != kontonr2)
            {
                yield return CreateAccount(row, kontonr, FiscalYearRepository.GetFirstActiveYear(company).EndDate,
                    ledgerType, company);
                yield return CreateAccount(row, kontonr2, null, ledgerType, company);
            }
            else
            {
                yield return CreateAccount(row, kontonr, null, ledgerType, company);
            }
        }

        private static KonteringsRegel? SetNullableRegel(object field)
        {
            // A null field gives a null rule; any other value is cast directly to KonteringsRegel.
            return field == null ? (KonteringsRegel?) null : (KonteringsRegel) field;
        }

        private ReskontraTyp? GetLedgerType(string kontonr, Company company)
        {
            var forteckn = FendafenHelper.GetDraravoTable(company, "FORTECKN.EXD");
            // Scans every FORTECKN row for each account built. No matching row gives a null ledger
            // type.
            var rowForAccount = forteckn.Rows().ToList().Find(x => (string) x["Konto"] == kontonr);
            if (rowForAccount == null)
            {
                return null;
            }
            return (ReskontraTyp) (int) rowForAccount["Ftyp"];
        }

        private IAccount CreateAccount(DraravoRow row, string accountId, DateTime? validTo, ReskontraTyp? type,
            Company company)
        {
            // The row is captured and its fields are read only when the wrapper is first used.
            return JitMaker.CreateJitWrapperFor(() => ActuallyCreateAccount(row, company, accountId, validTo, type));
        }
        
        private IAccount ActuallyCreateAccount(DraravoRow row, Company company, string accountId, DateTime? validTo,
            ReskontraTyp? type)
        {
            var name = (string) row["Namn"];
            var rEkoll = (KonteringsRegel) row["REkoll"];
            var momskoll = SetNullableRegel(row["Momskoll"]);
            var kontoTyp = (KontoTyp) row["Typ"];
            var fileFinder = new Company(company);
            var iniFilePath = CalculatePathToTable(fileFinder, "FORETAG.INI");
            // Read each time an account is built. IniFile.ReadString throws FileNotFoundException
            // when FORETAG.INI is missing.
            var fbetKost = _iniFile.ReadString(iniFilePath, "IKONTON", "Fbet_kost");
            var upplKost = _iniFile.ReadString(iniFilePath, "IKONTON", "Uppl_kost");
            // Ikonto1 falls back to Fbet_kost and Ikonto2 to Uppl_kost when the row's value is
            // null.
            var ikonto1 = GetAccount((string) row["Ikonto1"], fbetKost, company);
            var ikonto2 = GetAccount((string) row["Ikonto2"], upplKost, company);

            var momsrad = (short) (int) row["Momsrad"];
            var ikonto1Nr = (string) row["Ikonto1"];
            var ikonto2Nr = (string) row["Ikonto2"];
            var kontonr2 = (string) row["Kontonr2"];
            var motkonto = (string) row["Motkonto"];
            // A null Normsaldo stays null; otherwise the int is cast to NormalKontering.
            var normsaldo = row["Normsaldo"] != null
                ? (NormalKontering?) (NormalKontering) (int) row["Normsaldo"]
                : null;
            var nk = (NormalKontering) (int) row["NK"];
            var nkkonto = (bool?) row["NKkont"];

            return new Account(accountId, name, kontoTyp, rEkoll, momskoll, validTo, type, ikonto2, ikonto1, momsrad,
                ikonto1Nr, ikonto2Nr, kontonr2, motkonto, normsaldo, nk, nkkonto);
        }

        private IAccount GetAccount(string id1, string backupId, Company company)
        {
            return JitMaker.CreateJitWrapperFor(() => ActuallyGetAccount(id1, company, backupId));
        }
        
        /// <summary>
        /// A null id uses the backup number. If both are null, the cached Get returns default
        /// without reading the table.
        /// </summary>
        private IAccount ActuallyGetAccount(string id1, Company company, string backupId)
        {
            return id1 != null ? Get(company, id1) : Get(company, backupId);
        }

        /// <summary>
        /// Each Save writes one KONTO row in its own transaction and commits it immediately.
        /// </summary>
        public override void Save(IAccount konto, Company company)
        {
            FendafenHelper.GetDraravoTable(company, TableName);
            var transaction = new Transaction(_draravoTransactionAdapterFactory.CreateTransactionAdapter,
                DraravoTableFactory, Log);
            _log.DebugFormat("Start av transaktion");
            SaveToKonto(konto, transaction, company);
            transaction.Commit();
        }

        private void SaveToKonto(IAccount konto, Transaction transaction, Company company)
        {
            var editedRow = new DraravoRow();
            editedRow["Kontonr1"] = konto.Id;
            editedRow["Namn"] = konto.Name;
            editedRow["NK"] = konto.NK;
            editedRow["Rekoll"] = konto.Rekoll;
            editedRow["Motkonto"] = konto.Motkonto;
            editedRow["Ikonto1"] = konto.Ikonto1;
            editedRow["Ikonto2"] = konto.Ikonto2;
            editedRow["Momskoll"] = konto.MomsKoll;
            editedRow["Normsaldo"] = konto.Normsaldo;
            editedRow["Nkkont"] = konto.NKkont;
            editedRow["Typ"] = konto.KontoTyp;
            editedRow["Momsrad"] = konto.Momsrad;
            editedRow["Kontonr2"] = konto.KontoNr2;
            var pathToKONTO = CalculatePathToTable(company, "KONTO.EXD");
            transaction.AddRowToTable(pathToKONTO, editedRow);
        }
    }
}
