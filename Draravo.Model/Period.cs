/*
 * An accounting period: year, month, name, date range and open or closed status, built from a
 * start date or from explicit values.
 */
using System;

namespace Draravo.Model
{
    public class Period  : IComparable<Period>, IAmMatchable
    {
        /// <summary>
        /// Derives the rest from startDate: its year and month, the current culture's month name
        /// ("MMMM"), and EndOfMonth() as the end date.
        /// </summary>
        public Period(PeriodStatus status, DateTime startDate) : this(status, startDate.Year, startDate.Month, startDate.ToString("MMMM"), startDate, startDate.EndOfMonth())
        {
        }
        public Period(PeriodStatus status, int year, int month, string name, DateTime startDate, DateTime endDate)
        {
            Status = status;
            Year = year;
            Month = month;
            Name = name;
            StartDate = startDate;
            EndDate = endDate;
        }

        public int Year { get; private set; }
        public int Month { get; private set; }
        public string Name { get; private set; }
        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }
        public PeriodStatus Status { get; private set; }

        public bool Equals(Period other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares all six properties; Name goes through the static object.Equals so a null
            // name is handled.
            return other.Year == Year && other.Month == Month && Equals(other.Name, Name) && other.StartDate.Equals(StartDate) && other.EndDate.Equals(EndDate) && other.Status.Equals(Status);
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
            // Exact type check, so a subclass instance never equals a Period.
            if (obj.GetType() != typeof (Period))
            {
                return false;
            }
            return Equals((Period)obj);
        }

        /// <summary>
        /// Status is left out, which keeps equal periods hashing alike; periods differing only in
        /// status share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = Year;
                result = (result * 397) ^ Month;
                result = (result * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                result = (result * 397) ^ StartDate.GetHashCode();
                result = (result * 397) ^ EndDate.GetHashCode();
                return result;
            }
        }

        public bool IsMatch(string id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The static object.Equals handles null on either side, then calls the instance Equals, so
        /// == is not re-entered.
        /// </summary>
        public static bool operator ==(Period left, Period right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Period left, Period right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Orders by start date only, so two periods with the same start compare as 0 even when
        /// Equals says they differ.
        /// </summary>
        public int CompareTo(Period other)
        {
            return StartDate.CompareTo(other.StartDate);
        }
        public override string ToString()
        {
            return string.Format("{0} {1} {2} (Status = {3})", Year, Month, Name, Status);
        }
    }
}
