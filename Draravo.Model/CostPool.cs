/*
 * CostPool is a cost pool identified by a code and a name. Ordering and IsMatch look only at Code,
 * while equality and the hash use both Code and Name, so two pools with the same code but
 * different names sort together yet are unequal. Equals(object) accepts any ICostPool
 * implementation.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Draravo.Model
{
    public class CostPool : ICostPool, IComparable<ICostPool>, IAmMatchable
    {
        public string Code { get; private set; }
        public string Name { get; private set; }

        public CostPool(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public int CompareTo(ICostPool other)
        {
            // string.CompareTo compares by the current culture, and a null other throws
            // NullReferenceException.
            return Code.CompareTo(other.Code);
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Code, Name);
        }

        public bool IsMatch(string id)
        {
            return Code == id;
        }
        public bool Equals(ICostPool other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The static Equals treats two null strings as equal.
            return Equals(other.Code, Code) && Equals(other.Name, Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (!(obj is ICostPool)) return false;
            return Equals((ICostPool)obj);
        }

        public override int GetHashCode()
        {
            // Unlike Equals, this throws NullReferenceException when Code or Name is null.
            return Code.GetHashCode() * 397 ^ Name.GetHashCode();
        }
    }
}
