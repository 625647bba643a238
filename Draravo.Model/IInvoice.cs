/*
 * A booked invoice with fiscal year, ledger series, booking number, supplier, payment and signing
 * state, amounts and codings. Besides AddAccountCoding and BalanceAccountCodings, only
 * BookingNumber and AccountCodings can be changed through this interface.
 */
using System;
using System.Collections.Generic;

namespace Draravo.Model
{
    public interface IInvoice : IComparable<IInvoice>,IAmMatchable
    {
        IFiscalYear FiscalYear { get; }
        LedgerSeries LedgerSeries { get; }
        int BookingNumber { get; set; }
        DateTime Date { get; }
        ISupplier Supplier { get; }
        string ExternalId { get; }
        DateTime? DueDate { get; }
        string SupplierInvoiceId { get; }
        string OcrNumber { get; }
        bool Signed { get; }
        string SignedBy { get; }
        bool PayedInFull { get; }
        DateTime? LastPaymentDate { get; }
        decimal SEKAmount { get; }
        decimal CurrencyAmount { get; }
        string Currency { get; }
        ICollection<IAccountCoding> AccountCodings { get; set; }
        decimal Rate { get; }
        bool HasExternalId { get; }

        void AddAccountCoding(IAccountCoding accountCoding);
        void BalanceAccountCodings();
    }
}
