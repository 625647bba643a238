/*
 * Immutable supplier record whose ordering, matching and hashing use Id alone, while equality
 * compares every property.
 */
using System;

namespace Draravo.Model
{
    public class Supplier : ISupplier
    {
        public string Name { get; private set; }
        public string Id { get; private set; }
        public string OrgNr { get; private set; }
        public int? GraceDays { get; private set; }
        public IAccount CostAccount { get; private set; }
        public IAccount LedgerAccount { get; private set; }
        public MomsSats? VatCode { get; private set; }
        public Supplier(string name, string id, string orgNr, int? graceDays, MomsSats? vatCode, IAccount costAccount, IAccount ledgerAccount)
        {
            Name = name;
            Id = id;
            OrgNr = orgNr;
            GraceDays = graceDays;
            VatCode = vatCode;
            CostAccount = costAccount;
            LedgerAccount = ledgerAccount;
        }
        /// <summary>
        /// Sorts by Id with culture-sensitive string.CompareTo.
        /// </summary>
        public int CompareTo(ISupplier other)
        {
            return Id.CompareTo(other.Id);
        }
        public bool IsMatch(string id)
        {
            return Id == id;
        }
        /// <summary>
        /// Accounts print as their Id, or empty when missing, via AccountId.
        /// </summary>
        public override string ToString()
        {
            return $"{Id} - {Name}, OrgNr: {OrgNr}, Momskod: {VatCode}, Kostnadskonto: {AccountId(CostAccount)}, Skuldkonto: {AccountId(LedgerAccount)}";
        }

        private static string AccountId(IAccount account) => account == null ? "" : account.Id;

        public bool Equals(ISupplier other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Accounts go through the static object.Equals, so two nulls count as equal and
            // otherwise IAccount's own Equals decides; nullable GraceDays and VatCode compare by
            // value, two nulls being equal.
            return Equals(other.Name, Name) && Equals(other.Id, Id) && Equals(other.OrgNr, OrgNr) && other.GraceDays.Equals(GraceDays) && Equals(other.CostAccount, CostAccount) && Equals(other.LedgerAccount, LedgerAccount) && other.VatCode.Equals(VatCode);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Any ISupplier implementation is accepted and compared by its properties, not only
            // Supplier instances.
            if (!(obj is ISupplier))
            {
                return false;
            }
            return Equals((ISupplier)obj);
        }

        /// <summary>
        /// Id alone suffices because Equals already requires equal Ids.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
