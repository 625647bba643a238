/*
 * A supplier with name, id, OrgNr, grace days, cost and ledger accounts and VAT code; sortable and
 * matchable by id.
 */
using System;

namespace Draravo.Model
{
    public interface ISupplier : IComparable<ISupplier>, IAmMatchable
    {
        string Name { get; }
        string Id { get; }
        string OrgNr { get; }
        int? GraceDays { get; }
        IAccount CostAccount { get; }
        IAccount LedgerAccount { get; }
        MomsSats? VatCode { get; }
    }
}
