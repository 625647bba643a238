/*
 * VAT setting holding a name, type, account and rate, all set once in the constructor. Equality
 * covers all four fields, and the hash code and the == and != operators agree with it. Sorting
 * uses the name alone.
 */
using System;

namespace Draravo.Model
{
    public class VatInformation : IAmMatchable, IComparable<VatInformation>
    {
        public string Name { get; private set; }
        public MomsSats VatType { get; private set; }
        public IAccount Account { get; private set; }
        public double Rate { get; private set; }

        public VatInformation(string name, MomsSats vatType, IAccount account, double rate)
        {
            Name = name;
            VatType = vatType;
            Account = account;
            Rate = rate;
        }

        /// <summary>
        /// Compares Name only, so two instances that differ in type, account or rate still compare
        /// as 0 even though Equals is false; a null Name here or a null other throws.
        /// </summary>
        public int CompareTo(VatInformation other)
        {
            return Name.CompareTo(other.Name);
        }

        public override string ToString()
        {
            return string.Format("{0} (Typ: {1}, Konto: {2}, Procentsats: {3})", Name, VatType, Account, Rate);
        }

        public bool Equals(VatInformation other)
        {
            if(ReferenceEquals(other, null)) { return false; }
            if(ReferenceEquals(this, other))  {return true;}

            return Equals(other.Name, Name)
                && Equals(other.VatType, VatType)
                && Equals(other.Account, Account)
                && other.Rate == Rate;
        }

        public override bool Equals(object obj)
        {
            if(ReferenceEquals(obj, null)) {return false;}
            if(ReferenceEquals(this, obj)) {return true;}
            // The exact type check makes a subclass instance never equal to a plain one, which
            // keeps Equals symmetric.
            if(obj.GetType() != typeof(VatInformation)) { return false; }

            return Equals((VatInformation)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiply-by-397 and XOR mixing; unchecked lets the products wrap instead of
                // throwing, and null fields hash as 0.
                var hashCode = (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ VatType.GetHashCode();
                hashCode = (hashCode * 397) ^ (Account != null ? Account.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Rate.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(VatInformation left, VatInformation right)
        {
            // Resolves to the static object.Equals, which handles null on either side before
            // reaching the override.
            return Equals(left, right);
        }

        public static bool operator !=(VatInformation left, VatInformation right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Always false, so no id ever matches.
        /// </summary>
        public bool IsMatch(string id)
        {
            return false;
        }
    }
}
