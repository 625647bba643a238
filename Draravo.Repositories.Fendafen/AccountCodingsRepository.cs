/*
 * Writes an invoice's account codings into KONTER.EXD, L2KONTER.EXD and RADTEXT.EXD through a
 * caller-supplied Transaction, and reads them back from L2KONTER.EXD as lazily built objects. Save
 * walks the codings in order and gives each a row number, shared by all rows written for that
 * coding. Every coding gets one KONTER row and one L2KONTER row. The L2KONTER row takes its ledger
 * form when the coding's account is the supplier's ledger account, and a text row is added only
 * when the coding has text. Rows are only added to the transaction here, so the caller must commit
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class AccountCodingsRepository
    {
        /// <summary>
        /// Directory that each table file name is combined with in AddRowToTable.
        /// </summary>
        private readonly string _path;
        private readonly ILog _log;
        private readonly FendafenHelper _fendafenHelper;
        private readonly IJitMaker _jitMaker;
        private readonly IRepository<IAccount> _accountRepository;

        /// <summary>
        /// Base for row numbers: each coding adds 2 before use, so the first coding gets 5002, the
        /// second 5004 and so on.
        /// </summary>
        private const int EUCodedAccountCodingStart = 5000;

        public AccountCodingsRepository(string path, ILog log, FendafenHelper fendafenHelper, IJitMaker jitMaker,
            IRepository<IAccount> accountRepository)
        {
            _path = path;
            _log = log;
            _fendafenHelper = fendafenHelper;
            _jitMaker = jitMaker;
            _accountRepository = accountRepository;
        }

        public void Save(IInvoice invoice, Transaction transaction)
        {
            // A new counter for each Save call, so numbering restarts at 5002 for every invoice.
            var nextAccountCodingRadnr = EUCodedAccountCodingStart;
            foreach (var accountCoding in invoice.AccountCodings)
            {
                SaveAccountCoding(invoice, ref nextAccountCodingRadnr, accountCoding, transaction);
            }
        }

        private void SaveAccountCoding(IInvoice invoice, ref int radnr, IAccountCoding accountCoding,
            Transaction transaction)
        {
            _log.DebugFormat($"Sparar konteringsrad för faktura {invoice.BookingNumber}: {accountCoding}");
            // The increment comes before any row is written, and the ref parameter carries the new
            // value back to Save for the next coding.
            radnr = radnr + 2;
            SaveToKonter(radnr, accountCoding, transaction, invoice);
            // The same supplier-ledger-account test decides whether the KONTER row carries
            // currency fields (see IsReskontraKontering).
            if (invoice.Supplier.LedgerAccount.Id == accountCoding.Account.Id)
            {
                SaveLedgerAccountCodingToL2Konter(invoice, radnr, accountCoding, transaction);
            }
            else
            {
                SaveToL2Konter(invoice, radnr, accountCoding, transaction);
            }
            // A coding without text writes no RADTEXT row, but its row number is still used up.
            if (!string.IsNullOrEmpty(accountCoding.Text))
            {
                SaveToRadtext(invoice, radnr, accountCoding, transaction);
            }
        }

        private void SaveToRadtext(IInvoice invoice, int radnr, IAccountCoding accountCoding, Transaction transaction)
        {
            var editedRow = new DraravoRow();
            SetBasicDataFromInvoice(editedRow, invoice);
            editedRow["Radnr"] = radnr;
            // Each coding gets at most one text row, keyed by the same Radnr as its KONTER and
            // L2KONTER rows.
            editedRow["Textradnr"] = 10000;
            editedRow["Text"] = accountCoding.Text;
            editedRow["Texttyp"] = (int) TextRowsType.ContainingText;
            AddRowToTable(transaction, "RADTEXT.EXD", editedRow);
        }

        private void SaveToKonter(int radnr, IAccountCoding accountCoding, Transaction transaction, IInvoice invoice)
        {
            var editedRow = new DraravoRow();
            SetBasicDataFromInvoice(editedRow, invoice);
            editedRow["Verdatum"] = invoice.Date;
            editedRow["Radnr"] = radnr;
            editedRow["Kontonr"] = accountCoding.Account.Id;
            editedRow["Belopp"] = accountCoding.SEKAmount;
            editedRow["Bokdatum"] = accountCoding.BookingDate;
            editedRow["Kstnr"] = GetCostPoolCode(accountCoding);
            editedRow["Projnr"] = GetProjectCode(accountCoding);
            editedRow["Dim3"] = null;
            editedRow["Dim4"] = null;
            editedRow["Antal"] = null;
            // A null invoice currency counts as SEK. Currency fields are filled only on the
            // supplier ledger row of a foreign-currency invoice. For example, on a EUR invoice
            // that row gets Valuta EUR, Vbelopp from CurrencyAmount and Vkurs from the invoice
            // rate, while the other codings get nulls.
            if ((invoice.Currency ?? "SEK") != "SEK" && IsReskontraKontering(accountCoding, invoice))
            {
                editedRow["Valuta"] = invoice.Currency;
                editedRow["Vbelopp"] = accountCoding.CurrencyAmount;
                editedRow["Vkurs"] = invoice.Rate;
            }
            else
            {
                editedRow["Valuta"] = null;
                editedRow["Vbelopp"] = null;
                editedRow["Vkurs"] = null;
            }

            editedRow["Checksum"] = 12;
            AddRowToTable(transaction, "KONTER.EXD", editedRow);
        }

        private static bool IsReskontraKontering(IAccountCoding accountCoding, IInvoice invoice)
        {
            return invoice.Supplier.LedgerAccount.Id.Equals(accountCoding.Account.Id);
        }

        /// <summary>
        /// Null when the coding has no cost pool, so Kstnr is written as null.
        /// </summary>
        private static string GetCostPoolCode(IAccountCoding accountCoding)
        {
            return accountCoding.CostPool?.Code;
        }

        /// <summary>
        /// Null when the coding has no project, so Projnr is written as null.
        /// </summary>
        private static string GetProjectCode(IAccountCoding accountCoding)
        {
            return accountCoding.Project != null ? accountCoding.Project.Code : null;
        }

        private void AddRowToTable(Transaction transaction, string fileName, DraravoRow row)
        {
            var pathToTable = Path.Combine(_path, fileName);
            transaction.AddRowToTable(pathToTable, row);
        }

        /// <summary>
        /// Sets the three fields that tie every row written here to the invoice's voucher: the
        /// converted fiscal-year start, the ledger series and the booking number.
        /// </summary>
        private static void SetBasicDataFromInvoice(DraravoRow row, IInvoice invoice)
        {
            row["Rekar"] = FiscalYearMonthConversion.ToDraravoInternal(invoice.FiscalYear.StartDate);
            row["Serie"] = (int) invoice.LedgerSeries;
            row["Vernr"] = invoice.BookingNumber;
        }

        private void SaveLedgerAccountCodingToL2Konter(IInvoice invoice, int radnr, IAccountCoding accountCoding,
            Transaction transaction)
        {
            var editedRow = new DraravoRow();
            SetBasicDataFromInvoice(editedRow, invoice);
            editedRow["Subvernr"] = null;
            editedRow["Radnr"] = radnr;
            // A negative SEK amount gives KonteringAnkomstregistrerad, while zero or positive
            // gives the Kredit variant. For example, -1000 gives the first and 0 gives the second.
            editedRow["Konttyp"] = accountCoding.SEKAmount < 0 ? (int) AccountCodingType.KonteringAnkomstregistrerad : (int) AccountCodingType.KonteringAnkomstregistreradKredit;
            editedRow["Kontonr"] = accountCoding.Account.Id;
            editedRow["Belopp"] = accountCoding.SEKAmount;
            editedRow["Bokdat"] = accountCoding.BookingDate;
            editedRow["Faktserie"] = (int) invoice.LedgerSeries;
            editedRow["Anknr"] = invoice.BookingNumber;
            editedRow["Skrivtid"] = SkrivtidCalculator.GetSkrivtid();
            AddRowToTable(transaction, "L2KONTER.EXD", editedRow);
        }

        private void SaveToL2Konter(IInvoice invoice, int radnr, IAccountCoding accountCoding, Transaction transaction)
        {
            var editedRow = new DraravoRow();
            SetBasicDataFromInvoice(editedRow, invoice);
            editedRow["Subvernr"] = null;
            editedRow["Radnr"] = radnr;
            // Konttyp stays null for ordinary codings, which lets IsNotAccountRowForSigning accept
            // these rows when they are read back.
            editedRow["Konttyp"] = null;
            editedRow["Kontonr"] = accountCoding.Account.Id;
            editedRow["Belopp"] = accountCoding.SEKAmount;
            editedRow["Bokdat"] = accountCoding.BookingDate;
            editedRow["Faktserie"] = null;
            editedRow["Anknr"] = null;
            editedRow["Skrivtid"] = SkrivtidCalculator.GetSkrivtid();
            AddRowToTable(transaction, "L2KONTER.EXD", editedRow);
        }

        private static bool IsNotAccountRowForSigning(DraravoRow draravoRow)
        {
            // A null Konttyp is checked first so the cast is never applied to null. Only rows of
            // type KonteringAnkomstAttesterad are excluded.
            return draravoRow["Konttyp"] == null || (AccountCodingType) draravoRow["Konttyp"] != AccountCodingType.KonteringAnkomstAttesterad;
        }

        /// <summary>
        /// Iterator: L2KONTER.EXD is not read until the sequence is enumerated. Each coding is
        /// itself a jit wrapper, so the account lookup runs only when the wrapper is used. Belopp
        /// is passed for both amount arguments and the invoice date for the date argument.
        /// </summary>
        private IEnumerable<IAccountCoding> ActuallyGetAccountCodings(Company company, IInvoice invoice)
        {
            var table = _fendafenHelper.GetDraravoTable(company, "L2KONTER.EXD");
            foreach (var draravoRow in table.GetL2KonterRows(invoice.BookingNumber))
            {
                if (IsNotAccountRowForSigning(draravoRow))
                {
                    // The closure captures this local, so each wrapper builds its coding from its
                    // own row.
                    var row = draravoRow;
                    yield return _jitMaker.CreateJitWrapperFor<IAccountCoding>(() => new AccountCoding(
                            _accountRepository.Get(company, (string) row["Kontonr"]),
                            (decimal) row["Belopp"],
                            (decimal) row["Belopp"],
                            invoice.Date));
                }
            }
        }

        public ICollection<IAccountCoding> GetAccountCodings(Company company, IInvoice invoice)
        {
            // The list is built only when the wrapper is first used, which then enumerates
            // ActuallyGetAccountCodings in full.
            return _jitMaker.CreateJitWrapperFor<ICollection<IAccountCoding>>(
                () => new List<IAccountCoding>(ActuallyGetAccountCodings(company, invoice)));
        }
    }
}
