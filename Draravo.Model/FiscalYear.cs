/*
 * FiscalYear is a fiscal year bounded by StartDate and EndDate, with a status and a few extra
 * optional attributes. Its identity is StartDate alone, because CompareTo, Equals, the hash and
 * both operators all use only it. IsWithinYear checks inclusive bounds using full DateTime values,
 * so the time of day counts. ActiveYearPicker and IsWithinYears in EnumerableExtensions use these
 * comparisons to pick years.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Draravo.Model
{
    public class FiscalYear : IComparable<FiscalYear>, IFiscalYear
    {
        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }
        public FiscalYearStatus Status { get; private set; }

        /// <summary>
        /// Undantagstyp för utländska för-och eftersystem
        /// </summary>
        public short Kptyp { get; private set; }

        public DateTime? FirstYear { get; private set; }
        public DateTime? PreviousYear { get; private set; }
        public int? Uppform { get; private set; }

        /// <summary>
        /// The start and end values are stored unchanged as StartDate and EndDate, and the optional
        /// values default to null.
        /// </summary>
        public FiscalYear(DateTime startMonth, DateTime endMonth, FiscalYearStatus status, short kptyp, DateTime? firstYear = default(DateTime?), DateTime? previousYear = default(DateTime?), int? uppform = default(int?))
        {
            StartDate = startMonth;
            EndDate = endMonth;
            Status = status;
            Kptyp = kptyp;
            FirstYear = firstYear;
            PreviousYear = previousYear;
            Uppform = uppform;
        }

        public override string ToString()
        {
            // For example, a start of 2021-05-01 gives "2105".
            return StartDate.ToString("yyMM");
        }

        public bool IsWithinYear(DateTime dateTime)
        {
            // Both ends are inclusive, but time counts, so with EndDate 2021-12-31 00:00, a date
            // of 2021-12-31 15:00 gives false.
            return StartDate <= dateTime && EndDate >= dateTime;
        }

        public int CompareTo(FiscalYear other)
        {
            return StartDate.CompareTo(other.StartDate);
        }

        public bool Equals(FiscalYear other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Two years with the same start but a different end or status are equal.
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check means a subclass instance never equals a FiscalYear.
            if (obj.GetType() != typeof(FiscalYear)) return false;
            return Equals((FiscalYear)obj);
        }

        public override int GetHashCode()
        {
            return StartDate.GetHashCode();
        }

        /// <summary>
        /// The static Equals handles nulls, so two nulls are equal and one null is not.
        /// </summary>
        public static bool operator ==(FiscalYear left, FiscalYear right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(FiscalYear left, FiscalYear right)
        {
            return !Equals(left, right);
        }
    }
}
