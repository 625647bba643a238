/*
 * Tests InvoiceValidator.Validate on an invoice that credits a ledger account by 1000 and debits a
 * cost account by a chosen amount. The validator asks a faked IInvoiceFangsrefCheck whether the
 * external id is already stored, and the fake answers false until it is configured. A balanced
 * invoice on a supplier-ledger account passes after exactly one lookup. An unbalanced coding, a
 * ledger account of another ledger type, or an existing external id each throw
 * DraravoModelValidationException.
 */
namespace Draravo.Database.Database.Tests
{
    using System;

    using FakeItEasy;

    using global::Draravo.Model;
    using global::Draravo.Repositories.Fendafen;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class InvoiceValidatorTest
    {
        private static readonly Account LedgerAccount = new Account { Id = "2440", Name = "Leverantörsskulder", ReskontraTyp = ReskontraTyp.Leverantorsreskontra };
        private static readonly Account CostAccount = new Account { Id = "4010", Name = "Inköp" };
        private static readonly Company Company = new Company("FTG1", "Företaget AB");

        private readonly IInvoiceFangsrefCheck _existing = A.Fake<IInvoiceFangsrefCheck>();

        /// <summary>
        /// costAmount lets a test unbalance the invoice: 1000 offsets the -1000 ledger coding,
        /// while 900 leaves a sum of -100.
        /// </summary>
        private static Invoice Invoice(IAccount ledgerAccount, decimal costAmount)
        {
            var date = new DateTime(2024, 3, 5);
            var supplier = new Supplier("Leverantören AB", "L1", null, 30, MomsSats.Oreducerad, CostAccount, ledgerAccount);
            var invoice = new Invoice(new FiscalYear(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31), FiscalYearStatus.PAGAENDE, 0),
                LedgerSeries.SupplierInvoice, date, 1000m, 1000m, "SEK", supplier, "EXT-1", null, "F1", null, false, null, false, null);
            invoice.AddAccountCoding(new AccountCoding(ledgerAccount, -1000m, -1000m, date));
            invoice.AddAccountCoding(new AccountCoding(CostAccount, costAmount, costAmount, date));
            return invoice;
        }

        [TestMethod]
        public void Validate_AcceptsABalancedNewInvoiceOnTheSupplierLedger()
        {
            new InvoiceValidator(_existing).Validate(Invoice(LedgerAccount, 1000m), Company);
            // The lookup uses the company passed to Validate and the invoice's external id, EXT-1.
            A.CallTo(() => _existing.InvoiceWithExternalIdExists(Company, "EXT-1")).MustHaveHappenedOnceExactly();
        }

        [TestMethod]
        public void Validate_RejectsAnUnbalancedInvoice_ALedgerAccountOutsideTheSupplierLedger_AndAnInvoiceAlreadyThere()
        {
            var validator = new InvoiceValidator(_existing);
            // This account has the same number and name as LedgerAccount, so the second rejection
            // can only come from its ReskontraTyp.
            var notSupplierLedger = new Account { Id = "2440", Name = "Leverantörsskulder", ReskontraTyp = ReskontraTyp.Kundreskontra };

            Assert.ThrowsException<DraravoModelValidationException>(() => validator.Validate(Invoice(LedgerAccount, 900m), Company));
            Assert.ThrowsException<DraravoModelValidationException>(() => validator.Validate(Invoice(notSupplierLedger, 1000m), Company));
            // The fake is configured last, so the first two rejections come from balance and
            // ledger type, not from a duplicate external id.
            A.CallTo(() => _existing.InvoiceWithExternalIdExists(Company, "EXT-1")).Returns(true);
            Assert.ThrowsException<DraravoModelValidationException>(() => validator.Validate(Invoice(LedgerAccount, 1000m), Company));
        }
    }
}
