// ReSharper disable once CheckNamespace
namespace Draravo.Model
{
    /// <summary>
    /// A Company's identity is its Id alone: Equals, the hash and both operators ignore Name and
    /// Ofullst.
    /// </summary>
    public class Company
    {
        /// <summary>
        /// Only Id is copied, so Name stays null and Ofullst stays false.
        /// </summary>
        public Company(Company company)
        {
            Id = company.Id;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public bool Ofullst { get; private set; }

        public Company(string id, string name, bool ofullst = false)
        {
            Id = id;
            Name = name;
            Ofullst = ofullst;
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Id, Name);
        }

        public bool Equals(Company other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The static object.Equals treats two null Ids as equal.
            return Equals(other.Id, Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check means a subclass instance never equals a Company.
            if (obj.GetType() != typeof(Company)) return false;
            return Equals((Company)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// The static object.Equals handles nulls before calling the override, so two nulls are
        /// equal and one null is not.
        /// </summary>
        public static bool operator ==(Company left, Company right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Company left, Company right)
        {
            return !Equals(left, right);
        }
    }
}
