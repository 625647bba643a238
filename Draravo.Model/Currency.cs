// ReSharper disable once CheckNamespace

using System;

namespace Draravo.Model
{
    /// <summary>
    /// Currency is a currency code with an optional exchange rate. Ordering and IsMatch use only
    /// Code, while equality and the hash also include Course.
    /// </summary>
    public class Currency : IComparable<Currency>, IAmMatchable
    {
        public string Code { get; private set; }
        public double? Course { get; private set; }

        public Currency(string code, double? course)
        {
            Code = code;
            Course = course;
        }

        public int CompareTo(Currency other)
        {
            return Code.CompareTo(other.Code);
        }

        public bool IsMatch(string id)
        {
            return Code == id;
        }

        public override string ToString()
        {
            return string.Format("Valutakod: {0}, Valutakurs: {1}", Code, Course);
        }

        public bool Equals(Currency other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Nullable equality treats two missing rates as equal and a missing rate as unequal to
            // any value. double.Equals also treats NaN as equal to NaN.
            return Equals(other.Code, Code) ? other.Course.Equals(Course) : false;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check means a subclass instance never equals a Currency.
            if (obj.GetType() != typeof(Currency)) return false;
            return Equals((Currency)obj);
        }

        public override int GetHashCode()
        {
            unchecked {
                // unchecked lets the multiplication wrap instead of throwing in checked builds. A
                // null Code or a missing Course contributes 0.
                return ((Code != null ? Code.GetHashCode() : 0) * 397) ^ (Course.HasValue ? Course.Value.GetHashCode() : 0);
            }
        }

        public static bool operator ==(Currency left, Currency right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Currency left, Currency right)
        {
            return !Equals(left, right);
        }
    }
}
