/*
 * FHS invoice source: queued invoices as model objects, summaries of all invoices, the queue size,
 * and a connection check.
 */
using System.Collections.Generic;

namespace Draravo.Model
{
    public interface IFHSRepository
    {
        IEnumerable<IInvoice> GetInvoicesInQueue(IJobResult jobResult);

        IEnumerable<InvoiceData> AllInvoices { get; }

        int NumberOfInvoicesInQueue { get; }

        void CheckConnection();
    }
}
