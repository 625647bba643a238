/*
 * Customer is a customer record with a name, an id, an organisation number and a ledger account.
 * Ordering, IsMatch and the hash use Id alone, while equality compares all four values, the ledger
 * account through its own Equals. Because equal customers share an Id, the Id-only hash stays
 * consistent with equality. ToString prints an empty account id when the customer has no ledger
 * account.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Draravo.Model
{
    public class Customer : ICustomer, IComparable<ICustomer>, IAmMatchable
    {
        public string Name { get; private set; }
        public string Id { get; private set; }
        public string OrgNr { get; private set; }
        public IAccount LedgerAccount { get; private set; }

        public Customer(string name, string id, string orgNr, IAccount ledgerAccount)
        {
            Name = name;
            Id = id;
            OrgNr = orgNr;
            LedgerAccount = ledgerAccount;
        }

        public int CompareTo(ICustomer other)
        {
            // string.CompareTo compares by the current culture, and a null other throws
            // NullReferenceException.
            return Id.CompareTo(other.Id);
        }

        public bool IsMatch(string id)
        {
            return Id == id;
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}, OrgNr: {2}, Skuldkonto: {3}", Id, Name, OrgNr, AccountId(LedgerAccount));
        }

        private static string AccountId(IAccount account)
        {
            // A missing ledger account is printed as an empty id instead of throwing.
            if(account == null)
            {
                return "";
            }
            return account.Id;
        }

        public bool Equals(ICustomer other)
        {
            if(ReferenceEquals(null, other)) return false;
            if(ReferenceEquals(this, other)) return true;

            bool equal = Equals(other.Name, Name);
            equal &= Equals(other.Id, Id);
            equal &= Equals(other.OrgNr, OrgNr);
            // Two null ledger accounts are equal. Otherwise the comparison is delegated to the
            // account's Equals(object).
            equal &= Equals(other.LedgerAccount, LedgerAccount);

            return equal;
        }


        public override bool Equals(object obj)
        {
            if(ReferenceEquals(null, obj)) return false;
            if(ReferenceEquals(this, obj)) return true;
            if(!(obj is ICustomer)) return false;
            return Equals((ICustomer)obj);
        }

        public override int GetHashCode()
        {
            // This throws NullReferenceException when Id is null.
            return Id.GetHashCode();
        }
    }
}
