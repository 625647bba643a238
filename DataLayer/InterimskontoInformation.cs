/*
 * Value object holding four interim account strings, with ordering, equality and hashing all built
 * on those same four fields. CompareTo sorts by Fbet_int first and moves to the next field only on
 * a tie. Equals and GetHashCode use the same fields, so objects that are equal hash alike.
 */
using Draravo.Model;
using System;

namespace DataLayer
{
    public class InterimskontoInformation : IAmMatchable, IComparable<InterimskontoInformation>
    {
        public string Fbet_int { get; set; }
        public string Fbet_kost { get; set; }
        public string Uppl_int { get; set; }
        public string Uppl_kost { get; set; }

        #region IComparable<InterimskontoInformation> Members

        /// <summary>
        /// Ordinal, field-by-field comparison, where a null field sorts before any string and other
        /// must not be null. Example: Fbet_int "1" against "2" returns a negative value without
        /// looking at the later fields.
        /// </summary>
        public int CompareTo(InterimskontoInformation other)
        {
            var first = string.CompareOrdinal(Fbet_int, other.Fbet_int);
            if (first == 0)
            {
                var second = string.CompareOrdinal(Fbet_kost, other.Fbet_kost);
                if (second == 0)
                {
                    var third = string.CompareOrdinal(Uppl_int, other.Uppl_int);
                    if (third == 0)
                    {
                        return string.CompareOrdinal(Uppl_kost, other.Uppl_kost);
                    }
                    return third;
                }
                return second;
            }
            return first;
        }


        public override string ToString()
        {
            return string.Format("Fbet_int {0}, Fbet_kost {1}, Uppl_int {2}, Uppl_kost {3}", Fbet_int, Fbet_kost, Uppl_int, Uppl_kost);
        }

        public bool Equals(InterimskontoInformation other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Two distinct instances are equal only when every field matches ordinally, so "a" and
            // "A" make them unequal.
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Exact type check, so an instance of a derived type never equals an
            // InterimskontoInformation.
            if (obj.GetType() != typeof(InterimskontoInformation)) return false;
            return Equals((InterimskontoInformation)obj);
        }

        public override int GetHashCode()
        {
            // Null members add 0. Lets the multiplications by 397 wrap on overflow instead of
            // throwing in a checked build.
            unchecked
            {
                var hashCode = Fbet_int != null ? Fbet_int.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (Fbet_kost != null ? Fbet_kost.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Uppl_int != null ? Uppl_int.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Uppl_kost != null ? Uppl_kost.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion

        /// <summary>
        /// Returns false for every id, so this type never reports a match.
        /// </summary>
        public bool IsMatch(string id)
        {
            return false;
        }
    }
}
