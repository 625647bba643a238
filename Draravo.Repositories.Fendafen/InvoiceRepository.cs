/*
 * Maps LEVFAKT.EXD rows to supplier invoices and writes new ones. Reading yields one lazily built
 * invoice per row dated on or after the first active fiscal year's start. The wrapper then reads
 * the row's columns, resolves the supplier and fiscal year, and loads account codings through an
 * AccountCodingsRepository created for the fiscal-year path. Save assigns the next booking number,
 * adds rows for VER.EXD, LEVFAKT.EXD, the account codings and PERSALDO.EXD to one Transaction, and
 * commits it once. InvoiceWithExternalIdExists serves InvoiceValidator's duplicate check through
 * IInvoiceFangsrefCheck.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class InvoiceRepository : CachingRepository<IInvoice>, IInvoiceFangsrefCheck
    {
        private readonly IRepository<ISupplier> _supplierRepository;
        private readonly IRepository<IAccount> _accountRepository;
        private readonly IDraravoTransactionAdapterFactory _draravoTransactionAdapterFactory;
        private readonly ILog _log;

        public InvoiceRepository(
            string draravoDatabasePath,
            IDraravoTableFactory draravoTableFactory,
            IFiscalYearRepository fiscalYearRepository, 
            FileIO fileIo,
            IRepository<ISupplier> supplierRepository,
            IRepository<IAccount> accountRepository,
            IDraravoTransactionAdapterFactory draravoTransactionAdapterFactory,
            ILog log,
            JitMaker jitMaker)
            : base(draravoDatabasePath, draravoTableFactory, fiscalYearRepository, jitMaker, fileIo, log)
        {
            _supplierRepository = supplierRepository;
            _accountRepository = accountRepository;
            _draravoTransactionAdapterFactory = draravoTransactionAdapterFactory;
            _log = log;
        }

        protected override IEnumerable<IInvoice> CreateModelObject(DraravoRow row, Company company)
        {
            // The first active year is looked up for every row; FiscalYearRepository caches it
            // after the first lookup that finds one.
            var firstYear = FiscalYearRepository.GetFirstActiveYear(company);
            var firstPossibleDate = firstYear.StartDate;

            // Example: with a first active year starting 2023-05-01, a row with Ankdat 2023-04-30
            // yields nothing, and a row dated 2023-05-01 yields one invoice.
            if ((DateTime)row["Ankdat"] < firstPossibleDate)
            {
                yield break;
            }

            yield return JitMaker.CreateJitWrapperFor(() => ActuallyCreateInvoice(company, row));
        }

        protected override bool IsAllRowsSorted
        {
            get { return true; }
        }

        protected override string[] GetNamesOfTablesToSynchronize()
        {
            return new[] {TableName, "L2KONTER.EXD"};
        }

        private IInvoice ActuallyCreateInvoice(Company company, DraravoRow row)
        {
            // The invoice is built first because GetAccountCodings takes it as an argument;
            // AccountCodings is assigned afterwards.
            var invoiceResult = GetInvoiceWithoutAccountCodings(company, row);
            var fiscalYearPath = GetFiscalYearPath(company);
            var accountCodingRepository = new AccountCodingsRepository(fiscalYearPath, Log, FendafenHelper, JitMaker, _accountRepository);

            invoiceResult.AccountCodings = accountCodingRepository.GetAccountCodings(company, invoiceResult);
            
            return invoiceResult;
        }

        private IInvoice GetInvoiceWithoutAccountCodings(Company company, DraravoRow row)
        {
            // Only RegNetdat and Senkondat are read as nullable; the other value-type columns must
            // hold values or their unboxing casts fail.
            var date = (DateTime)row["Ankdat"];
            var series = (LedgerSeries)row["Serie"];
            var supplierId = (string)row["Levnr"];
            var externalId = (string)row["Fangstref"];
            var dueDate = (DateTime?)row["RegNetdat"];
            var supplierInvoiceId = (string)row["Faktnr"];
            var ocrNumber = (string)row["OCRnr"];
            var signed = (bool)row["RegAttest"];
            var signedBy = (string)row["RegAttsign"];
            var amount = (decimal)row["Faktbel"];
            var vfaktbel = (decimal)row["Vfaktbel"];
            var bookingNumber = (int)row["Anknr"];
            var restSaknas = (bool)row["RestSaknas"];
            var senkondat = (DateTime?)row["Senkondat"];
            var currency = (string) row["Valutakod"];
            // The supplier is resolved by Levnr for this company. The fiscal year below is found
            // from Ankdat, and GetFiscalYear throws ArgumentException when no year covers that
            // date.
            var supplier = _supplierRepository.Get(company, supplierId);

            return new Invoice(FiscalYearRepository.GetFiscalYear(company, date), 
                series, date, amount, vfaktbel, currency, supplier, externalId, 
                dueDate, supplierInvoiceId, ocrNumber, signed, signedBy, restSaknas, senkondat) 
                {
                    BookingNumber = bookingNumber
                };
        }

        protected override string TableName
        {
            get { return "LEVFAKT.EXD"; }
        }

        public override void Save(IInvoice invoice, Company company)
        {
            var levfakt = FendafenHelper.GetDraravoTable(company, TableName);
            // The booking number is assigned to the caller's invoice before any write; SaveToVer
            // reads it as Vernr and SaveToLevfakt reads it as Anknr.
            invoice.BookingNumber = GetNextBookingNumber(levfakt);
            _log.DebugFormat("Nästa lediga ankomstnummer:" + invoice.BookingNumber);

            var transaction = new Transaction(_draravoTransactionAdapterFactory.CreateTransactionAdapter, DraravoTableFactory, Log);
            _log.DebugFormat("Start av transaktion");
            // All four writes share one transaction, and Commit is reached only when each earlier
            // step returned without throwing.
            SaveToVer(invoice, transaction, company);
            SaveToLevfakt(invoice, transaction, company);
            var accountCodingRepository = new AccountCodingsRepository(GetFiscalYearPath(company), Log, FendafenHelper, JitMaker, _accountRepository);
            accountCodingRepository.Save(invoice, transaction);
            UpdatePersaldo(invoice, transaction, company);
            transaction.Commit();
        }

        /// <summary>
        /// The next number is the last row's Anknr plus one, so 41 gives 42; an empty table starts
        /// at 1. GetLastLevfaktRow decides which row counts as last.
        /// </summary>
        private int GetNextBookingNumber(IReadingDraravoTable levfakt)
        {
            DraravoRow lastInvoice = levfakt.GetLastLevfaktRow();
            int bookingNumber;
            if (lastInvoice == null)
            {
                bookingNumber = 1;
            }
            else
            {
                bookingNumber = (int)lastInvoice["Anknr"] + 1;
            }
            return bookingNumber;
        }

        /// <summary>
        /// Returns the invoice without account codings, or null when the table has no last row.
        /// </summary>
        public override IInvoice LastOne(Company company)
        {
            var levfakt = FendafenHelper.GetDraravoTable(company, TableName);
            DraravoRow lastInvoice = levfakt.GetLastLevfaktRow();
            if (lastInvoice == null)
            {
                return null;
            }

            return GetInvoiceWithoutAccountCodings(company, lastInvoice);
        }

        /// <summary>
        /// Each coding produces an account row and a cost-pool row, plus a project row only when
        /// Project is set; an invoice with three codings, one of them with a project, makes seven
        /// PERSALDO updates.
        /// </summary>
        private void UpdatePersaldo(IInvoice invoice, Transaction transaction, Company company)
        {
            string path = CalculatePathToTable(company, "PERSALDO.EXD");
            foreach (var accountCoding in invoice.AccountCodings)
            {
                AddPersaldoRowForAccount(accountCoding, transaction, path);
                AddPersaldoRowForCostPool(accountCoding, transaction, path);

                if (accountCoding.Project != null)
                {
                    AddPersaldoRowForProject(accountCoding, transaction, path);
                }
            }
        }

        private static void AddPersaldoRowForAccount(IAccountCoding accountCoding, Transaction transaction, string path)
        {
            var persaldoUpdater = new PersaldoUpdater(accountCoding, PersaldoDim.Account, null);
            // The updater's Filter, Update and RowToInsert are passed to the transaction together
            // with the account id and booking date.
            transaction.Update(path, persaldoUpdater.Filter, persaldoUpdater.Update, 
                persaldoUpdater.RowToInsert, accountCoding.Account.Id, accountCoding.BookingDate);
        }

        private static void AddPersaldoRowForCostPool(IAccountCoding accountCoding, Transaction transaction, string path)
        {
            // A coding without a cost pool still gets a cost-pool row, with a null Spec.
            var spec = accountCoding.CostPool == null ? null : accountCoding.CostPool.Code;
            var persaldoUpdater = new PersaldoUpdater(accountCoding, PersaldoDim.CostPool, spec);
            transaction.Update(path, persaldoUpdater.Filter, persaldoUpdater.Update, 
                persaldoUpdater.RowToInsert, accountCoding.Account.Id, accountCoding.BookingDate);
        }

        private static void AddPersaldoRowForProject(IAccountCoding accountCoding, Transaction transaction, string path)
        {
            var persaldoUpdater = new PersaldoUpdater(accountCoding, PersaldoDim.Project, accountCoding.Project.Code);
            transaction.Update(path, persaldoUpdater.Filter, persaldoUpdater.Update, 
                persaldoUpdater.RowToInsert, accountCoding.Account.Id, accountCoding.BookingDate);
        }

        private void SaveToLevfakt(IInvoice invoice, Transaction transaction, Company company)
        {
            var row = new DraravoRow();
            row["Serie"] = (int?) invoice.LedgerSeries;
            row["Anknr"] = invoice.BookingNumber;
            row["Ankdat"] = invoice.Date;
            row["Levnr"] = invoice.Supplier.Id;
            row["Fangstref"] = invoice.ExternalId;
            row["RegNetdat"] = invoice.DueDate;
            row["Faktnr"] = invoice.SupplierInvoiceId;
            row["OCRnr"] = invoice.OcrNumber;
            row["RegAttest"] = invoice.Signed;
            row["RegAttsign"] = invoice.SignedBy;
            // The Reg and Mod signing columns both take the same Signed and SignedBy values, and
            // Senkondat is set to the invoice date.
            row["ModAttest"] = invoice.Signed;
            row["ModAttsign"] = invoice.SignedBy;
            row["Senkondat"] = invoice.Date;
            row["ModNetdat"] = invoice.DueDate;
            row["Skuldkto"] = invoice.Supplier.LedgerAccount.Id;
            // The remaining amounts start equal to the full amounts and the debt balances are
            // their negation; SEKAmount 1250 gives Restbel 1250 and Skuldsaldo -1250.
            row["Faktbel"] = invoice.SEKAmount;
            row["Vfaktbel"] = invoice.CurrencyAmount;
            row["Vrestbel"] = invoice.CurrencyAmount;
            row["Restbel"] = invoice.SEKAmount;
            row["Skuldsaldo"] = -invoice.SEKAmount;
            row["Vskuldsaldo"] = -invoice.CurrencyAmount;
            row["Status"] = 0;
            row["Valutakod"] = GetCurrencyCode(invoice);
            row["Direktkoppl"] = true;
            row["Vkurs"] = invoice.Rate;
            row["Reglerad"] = false;
            row["RestSaknas"] = false;
            var tableFilePath = CalculatePathToTable(company, "LEVFAKT.EXD");
            transaction.AddRowToTable(tableFilePath, row);
        }

        private static string GetCurrencyCode(IInvoice invoice)
        {
            // Null and exactly "SEK" (an ordinal, case-sensitive comparison) are both stored as
            // null; any other code is stored unchanged.
            if (invoice.Currency == null)
            {
                return null;
            }

            if (invoice.Currency == "SEK")
            {
                return null;
            }

            return invoice.Currency;
        }

        private static void SetBasicDataFromInvoice(DraravoRow row, IInvoice invoice)
        {
            // Rekar holds the fiscal year start converted by ToDraravoInternal, and Vernr reuses
            // the booking number, so the VER and LEVFAKT rows carry the same number.
            row["Rekar"] = FiscalYearMonthConversion.ToDraravoInternal(invoice.FiscalYear.StartDate);
            row["Serie"] = (int?) invoice.LedgerSeries;
            row["Vernr"] = invoice.BookingNumber;
        }

        private void SaveToVer(IInvoice invoice, Transaction transaction, Company company)
        {
            var row = new DraravoRow();
            SetBasicDataFromInvoice(row, invoice);

            row["Datum"] = invoice.Date;
            row["Text"] = invoice.Supplier.Name.Left(30);
            // Bokford is the local date at the time of saving, not the invoice date, and Omslutn
            // is computed from the invoice's account codings.
            row["Bokford"] = DateTime.Now.Date;
            row["Sign"] = "EWI";
            row["Omslutn"] = FiscalYearMonthConversion.CalculateOmslutning(invoice.AccountCodings);
            var tableFilePath = CalculatePathToTable(company, "VER.EXD");
            transaction.AddRowToTable(tableFilePath, row);
        }

        public bool InvoiceWithExternalIdExists(Company company, string externalId)
        {
            var table = FendafenHelper.GetDraravoTable(company, TableName);
            // ToList reads every row whose Fangstref matches externalId before the loop starts.
            // The method returns true at the first such row in the supplier invoice series, and
            // false when none match.
            var invoiceRows = table.GetRows(externalId, "Fangstref").ToList();
            foreach (var invoiceRow in invoiceRows)
            {
                // Only rows in series 5101 count as existing; a matching Fangstref in another
                // series is ignored.
                var series = (int) invoiceRow["Serie"];
                if (series == (int) LedgerSeries.SupplierInvoice)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
