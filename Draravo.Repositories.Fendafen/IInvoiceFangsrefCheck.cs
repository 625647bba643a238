/*
 * Tells whether a company already has an invoice with the given external id.
 */
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public interface IInvoiceFangsrefCheck
    {
        bool InvoiceWithExternalIdExists(Company company, string externalId);
    }
}
