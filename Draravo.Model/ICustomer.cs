/*
 * A customer with name, id, OrgNr and ledger account; sortable and matchable by id.
 */
using System;

namespace Draravo.Model
{
    public interface ICustomer : IComparable<ICustomer>, IAmMatchable
    {
        string Name { get; }
        string Id { get; }
        string OrgNr { get; }
        IAccount LedgerAccount { get; }
    }
}
