/*
 * Describes a VAT rate entry: a name, rate type, account and percentage fixed at construction,
 * plus six settable account strings. Ordering, equality, hashing and the == and != operators all
 * rest on Name and the six strings, compared ordinally. As a result, entries that differ only in
 * VatType, Account or Rate count as equal.
 */
using Draravo.Model;
using System;

namespace DataLayer
{
    public class VatAccountInformation : IAmMatchable, IComparable<VatAccountInformation>
    {
        /// <summary>
        /// These four have private setters and are set only by the four-argument constructor. The
        /// parameterless constructor leaves them null, the enum default and 0.
        /// </summary>
        public string Name { get; private set; }
        public MomsSats VatType { get; private set; }
        public IAccount Account { get; private set; }
        public double Rate { get; private set; }
        public string Skuld { get; set; }
        public string Fordran { get; set; }
        public string IngMoms { get; set; }
        public string UtgMoms1 { get; set; }
        public string UtgMoms2 { get; set; }
        public string UtgMoms3 { get; set; }

        public VatAccountInformation()
        {
        }

        public VatAccountInformation(string name, MomsSats vatType, IAccount account, double rate)
        {
            Name = name;
            VatType = vatType;
            Account = account;
            Rate = rate;
        }

        public bool IsMatch(string id)
        {
            return false;
        }

        #region IComparable<VatAccountInformation> Members

        /// <summary>
        /// Compares Name, then Fordran, IngMoms, Skuld, UtgMoms1, UtgMoms2 and UtgMoms3, an order
        /// unlike the property declarations, and the first nonzero ordinal result wins. Example:
        /// with the same Name, Fordran "2640" against "2641" gives a negative result before IngMoms
        /// is looked at. other must not be null.
        /// </summary>
        public int CompareTo(VatAccountInformation other)
        {
            var first = string.CompareOrdinal(Name, other.Name);
            if (first == 0)
            {
                var second = string.CompareOrdinal(Fordran, other.Fordran);
                if (second == 0)
                {
                    var third = string.CompareOrdinal(IngMoms, other.IngMoms);
                    if (third == 0)
                    {
                        var fourth = string.CompareOrdinal(Skuld, other.Skuld);
                        if (fourth == 0)
                        {
                            var fifth = string.CompareOrdinal(UtgMoms1, other.UtgMoms1);
                            if (fifth == 0)
                            {
                                var sixth = string.CompareOrdinal(UtgMoms2, other.UtgMoms2);
                                if (sixth == 0)
                                {
                                    return string.CompareOrdinal(UtgMoms3, other.UtgMoms3);
                                }
                                return sixth;
                            }
                            return fifth;
                        }
                        return fourth;
                    }
                    return third;
                }
                return second;
            }
            return first;
        }

        public bool Equals(VatAccountInformation other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Delegates to CompareTo, so Rate 25 and Rate 12 with otherwise identical strings are
            // equal.
            return CompareTo(other) == 0;
        }

        #endregion

        public override string ToString()
        {
            // Shows all ten properties, including the three that equality ignores.
            return string.Format("{0} (Typ: {1}, Konto: {2}, Procentsats: {3}, Skuld: {4}, Fordran: {5}, IngMoms: {6}, UtgMoms1: {7}, UtgMoms2: {8}, UtgMoms3: {9})",
                Name, VatType, Account, Rate, Skuld, Fordran, IngMoms, UtgMoms1, UtgMoms2, UtgMoms3);
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Exact type check: a derived instance is never equal to a VatAccountInformation.
            if (obj.GetType() != typeof(VatAccountInformation)) return false;
            return Equals((VatAccountInformation)obj);
        }

        public override int GetHashCode()
        {
            // Null members add 0. Unchecked lets the multiplications by 397 wrap instead of
            // throwing. VatType, Account and Rate are left out, as CompareTo leaves them out.
            unchecked
            {
                var hashCode = Name != null ? Name.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (Skuld != null ? Skuld.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Fordran != null ? Fordran.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (IngMoms != null ? IngMoms.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (UtgMoms1 != null ? UtgMoms1.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (UtgMoms2 != null ? UtgMoms2.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (UtgMoms3 != null ? UtgMoms3.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Calls the static object.Equals, which returns true for two nulls, false when only one
        /// side is null, and otherwise the overridden Equals(object). It never applies == to the
        /// operands, so it does not recurse.
        /// </summary>
        public static bool operator ==(VatAccountInformation left, VatAccountInformation right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(VatAccountInformation left, VatAccountInformation right)
        {
            return !Equals(left, right);
        }
    }
}
