/*
 * Tests InvoiceRepository end to end over a TestDataRoot holding every table an invoice touches.
 * Invoices wires one fiscal-year repository into the account, supplier and invoice repositories.
 * NewInvoice builds a 1250 rent invoice credited to 2440 and split between 5010 and VAT on 2640.
 * Two saved invoices are checked through the repository and by counting raw rows in VER, KONTER
 * and PERSALDO.
 */
using System;
using System.Linq;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Fendafen.Adapters.Tests
{
    [TestClass]
    public class InvoiceTest
    {
        private static readonly DateTime InvoiceDate = new DateTime(2024, 3, 15);

        /// <summary>
        /// Returns the supplier and account repositories as well, because NewInvoice codes invoices
        /// with objects read from them.
        /// </summary>
        internal static InvoiceRepository Invoices(TestDataRoot data, FiscalYearRepository years, out IRepository<ISupplier> suppliers,
            out IRepository<IAccount> accounts)
        {
            accounts = data.Accounts(years);
            suppliers = new SupplierRepository(data.Path, data.Factory, years, accounts, new FileIO(), data.Log, new JitMaker());
            return new InvoiceRepository(data.Path, data.Factory, years, new FileIO(), suppliers, accounts, data, data.Log, new JitMaker());
        }

        /// <summary>Rent 1000 + VAT 250 against the supplier ledger.</summary>
        private static IInvoice NewInvoice(TestDataRoot data, FiscalYearRepository years, IRepository<ISupplier> suppliers,
            IRepository<IAccount> accounts, string externalId)
        {
            var invoice = new Invoice(years.GetFirstActiveYear(data.Company), LedgerSeries.SupplierInvoice, InvoiceDate, 1250m, 1250m,
                "SEK", suppliers.Get(data.Company, "L1"), externalId, InvoiceDate.AddDays(30), "F-" + externalId, null, false, null,
                false, null);
            // The codings sum to zero: -1250 + 1000 + 250.
            invoice.AddAccountCoding(new AccountCoding(accounts.Get(data.Company, "2440"), -1250m, -1250m, InvoiceDate));
            invoice.AddAccountCoding(new AccountCoding(accounts.Get(data.Company, "5010"), 1000m, 1000m, InvoiceDate));
            invoice.AddAccountCoding(new AccountCoding(accounts.Get(data.Company, "2640"), 250m, 250m, InvoiceDate));
            return invoice;
        }

        /// <summary>
        /// Each table the save reads or writes must exist in the data root.
        /// </summary>
        internal static readonly string[] InvoiceTables =
            { "KONTO", "FORTECKN", "LEV", "VER", "LEVFAKT", "KONTER", "L2KONTER", "RADTEXT", "PERSALDO" };

        [TestMethod]
        public void SavedInvoicesAreReadBackWithTheirCodingsAndBalances()
        {
            using (var data = new TestDataRoot(InvoiceTables))
            {
                data.AddAccountsAndSupplier();
                var years = data.FiscalYears();
                var invoices = Invoices(data, years, out var suppliers, out var accounts);

                invoices.Save(NewInvoice(data, years, suppliers, accounts, "EXT-1"), data.Company);
                invoices.Save(NewInvoice(data, years, suppliers, accounts, "EXT-2"), data.Company);

                Assert.AreEqual(2, invoices.GetAll(data.Company).Count);
                // Invoices are fetched by booking number as text; the first save gets 1 and the
                // second 2, as LastOne confirms.
                var first = invoices.Get(data.Company, "1");
                Assert.AreEqual("EXT-1", first.ExternalId);
                Assert.AreEqual(1250m, first.SEKAmount);
                Assert.AreEqual("L1", first.Supplier.Id);
                Assert.AreEqual(2, invoices.LastOne(data.Company).BookingNumber);
                CollectionAssert.AreEquivalent(new[] { -1250m, 1000m, 250m }, first.AccountCodings.Select(x => x.SEKAmount).ToList());
                Assert.AreEqual("5010", first.AccountCodings.Single(x => x.SEKAmount == 1000m).Account.Id);
                Assert.IsTrue(invoices.InvoiceWithExternalIdExists(data.Company, "EXT-2"));
                Assert.IsFalse(invoices.InvoiceWithExternalIdExists(data.Company, "EXT-3"));

                // Each invoice writes one VER row, and its three codings make six KONTER rows in
                // all.
                Assert.AreEqual(2, data.Rows("VER").Count);
                Assert.AreEqual(6, data.Rows("KONTER").Count);
                // One balance per account and dimension, updated by the second invoice.
                var persaldo = data.Rows("PERSALDO");
                // Two saves still give six rows, so the second invoice raised existing balances
                // instead of adding rows.
                Assert.AreEqual(6, persaldo.Count);
                var rent = persaldo.Single(x => (string) x["Kontonr"] == "5010" && (int) x["Dim"] == (int) PersaldoDim.Account);
                // Each invoice debits 5010 by 1000, giving 2000, in period 12403 for 15 March
                // 2024.
                Assert.AreEqual(2000.0, rent["Dsaldo"]);
                Assert.AreEqual(12403, rent["Period"]);
                // Each invoice credits 2440 by 1250, so its Ksaldo is 2500.
                Assert.AreEqual(2500.0, persaldo.Single(x => (string) x["Kontonr"] == "2440" && (int) x["Dim"] == (int) PersaldoDim.Account)["Ksaldo"]);
            }
        }
    }
}
