/*
 * Reports back whether each processed invoice failed, with a message, or succeeded.
 */
namespace Draravo.Model
{
     public interface IFHSStatusReporter
     {
          void InvoiceFailed(IInvoice invoice, string message);
          void InvoiceSuccess(IInvoice invoice);
     }
}
