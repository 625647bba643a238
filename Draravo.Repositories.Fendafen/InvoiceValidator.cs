/*
 * Checks an invoice and throws DraravoModelValidationException at the first rule it fails. The
 * rules are: the supplier is present, the supplier's ledger account is of type
 * Leverantorsreskontra, there is at least one account coding, a coding on that ledger account
 * equals minus the invoice amount, the codings sum to zero, and no invoice with the same
 * ExternalId is already stored. The repository lookup comes last, after every in-memory rule has
 * passed.
 */
using System.Collections.Generic;
using System.Linq;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public class InvoiceValidator
    {
        private readonly IInvoiceFangsrefCheck _invoiceRepository;

        public InvoiceValidator(IInvoiceFangsrefCheck invoiceRepository)
        {
            _invoiceRepository = invoiceRepository;
        }

        public virtual void Validate(IInvoice invoice, Company company)
        {
            if (invoice.Supplier == null)
            {
                throw new DraravoModelValidationException("Fakturan med ID ({0}) saknar leverantör.", invoice.ExternalId);
            }
            // ValidateSupplier and the coding checks dereference Supplier, so the null check must
            // come first.
            ValidateSupplier(invoice.Supplier);
            ValidateAccountCodings(invoice);
            ValidateThatInvoiceDoesntExistInDraravo(company, invoice);
        }

        private void ValidateThatInvoiceDoesntExistInDraravo(Company company, IInvoice invoice)
        {
            if (_invoiceRepository.InvoiceWithExternalIdExists(company, invoice.ExternalId))
            {
                throw new DraravoModelValidationException("Fakturan med ID ({0}) finns redan i Draravo.", invoice.ExternalId);
            }
        }

        private static void ValidateAccountCodings(IInvoice invoice)
        {
            // The codings are materialised once, so all three checks see the same codings and can
            // use Find and Count.
            var codings = invoice.AccountCodings.ToList();
            AssertWeHaveAccountCodings(invoice, codings);
            AssertInvoiceHasAccountCodingOnLedgerAccount(invoice, codings);
            AssertInvoiceAsAWholeAddsUp(invoice, codings);
        }

        private static void AssertInvoiceAsAWholeAddsUp(IInvoice invoice, IEnumerable<IAccountCoding> codings)
        {
            decimal sum = new decimal();
            // Example: codings of -1000 on the ledger account plus 800 and 200 sum to 0 and pass;
            // -1000 with 800 and 150 leaves -50 and throws.
            codings.Each(x => sum += x.SEKAmount);
            if (sum != 0)
            {
                throw new DraravoModelValidationException("Fakturan med ID ({0}) balanserar inte.", invoice.ExternalId);
            }
        }

        private static void AssertInvoiceHasAccountCodingOnLedgerAccount(IInvoice invoice, List<IAccountCoding> codings)
        {
            // Only the first coding on the supplier's ledger account is compared; with SEKAmount
            // 1000 that coding must be exactly -1000.
            var ledgerAccountCoding = codings.Find(x => x.Account.Equals(invoice.Supplier.LedgerAccount));

            if (ledgerAccountCoding == null)
            {
                throw new DraravoModelValidationException("Fakturan med ID {0} saknar kontering på skuldkontot.", invoice.ExternalId);
            }

            if (ledgerAccountCoding.SEKAmount != -invoice.SEKAmount)
            {
                throw new DraravoModelValidationException("Reskontrakonteringen för fakturan ({0}) matchar inte fakturabeloppet.", invoice.ExternalId);
            }
        }

        private static void AssertWeHaveAccountCodings(IInvoice invoice, ICollection<IAccountCoding> codings)
        {
            if (codings.Count == 0)
            {
                throw new DraravoModelValidationException("Fakturan med ID ({0}) saknar konteringar.", invoice.ExternalId);
            }
        }

        private static void ValidateSupplier(ISupplier supplier)
        {
            if (supplier.LedgerAccount == null)
            {
                throw new DraravoModelValidationException("Leverantören med ID {0} saknar skuldkonto.",
                    supplier.Id);
            }

            // An account that exists but has another ReskontraTyp is rejected, and the message
            // includes both the supplier id and the account id.
            if (supplier.LedgerAccount.ReskontraTyp != ReskontraTyp.Leverantorsreskontra)
            {
                throw new DraravoModelValidationException("Leverantören med ID {0} har ett registrerat skuldkonto ({1}) men kontot är inte kopplat till en reskontra.", supplier.Id, supplier.LedgerAccount.Id);
            }
        }
    }
}
