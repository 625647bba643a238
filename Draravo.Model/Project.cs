/*
 * A project with code, name and closed flag and value equality over all three; Invoice.CanMerge
 * relies on its == operator when merging codings.
 */
using System;

namespace Draravo.Model
{
    public class Project : IComparable<Project>, IAmMatchable
    {
        public string Code { get; private set; }
        public string Name { get; private set; }
        public bool Closed { get; private set; }

        public Project(string code, string name, bool closed)
        {
            Code = code;
            Name = name;
            Closed = closed;
        }

        /// <summary>
        /// Sorts by Code with string.CompareTo, which is culture-sensitive.
        /// </summary>
        public int CompareTo(Project other)
        {
            return Code.CompareTo(other.Code);
        }

        public bool IsMatch(string id)
        {
            return Code == id;
        }		

        /// <summary>
        /// An open project's text ends with a space, e.g. name Bygg and code P1 give "Bygg (P1) ";
        /// a closed one ends with !AVSLUTAT!.
        /// </summary>
        public override string ToString()
        {
            string strClosed = "";
            if (Closed)
            {
                strClosed = "!AVSLUTAT!";
            }
            return string.Format("{0} ({1}) {2}", Name, Code, strClosed);
        }

        public bool Equals(Project other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Equals(other.Code, Code) && Equals(other.Name, Name) && Equals(other.Closed, Closed);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(Project))
            {
                return false;
            }
            return Equals((Project)obj);
        }

        /// <summary>
        /// Closed is left out, so projects differing only in that flag share a hash, which Equals
        /// still tells apart.
        /// </summary>
        public override int GetHashCode()
        {
            return Code.GetHashCode() * 397 ^ Name.GetHashCode();
        }

        /// <summary>
        /// The static object.Equals handles nulls on both sides before calling the instance Equals.
        /// </summary>
        public static bool operator ==(Project left, Project right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Project left, Project right)
        {
            return !Equals(left, right);
        }
    }
}
