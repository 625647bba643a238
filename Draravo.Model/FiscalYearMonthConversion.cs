/*
 * These are DateTime month helpers used when accruing amounts, plus conversions to and from an
 * internal month integer, and a sum of positive SEK amounts. The internal format is (year - 1900)
 * * 100 + month, and both conversions work at month precision. Converting a date to the internal
 * form and back gives the first day of that month.
 */
using System;
using System.Collections.Generic;

namespace Draravo.Model
{
    public static class FiscalYearMonthConversion
    {
        public static DateTime EndOfMonth(this DateTime dateTime)
        {
            // Despite its name, this holds the first of the current month until AddMonths. For
            // example, 2024-02-15 14:00 gives 2024-02-29 00:00, with the time dropped.
            var firstDayNextMonth = new DateTime(dateTime.Year, dateTime.Month, 1);
            firstDayNextMonth = firstDayNextMonth.AddMonths(1);
            return firstDayNextMonth.AddDays(-1);
        }

        public static DateTime StartOfMonth(this DateTime dateTime)
        {
            // Both the day and the time of day are dropped.
            return new DateTime(dateTime.Year, dateTime.Month, 1);
        }

        public static bool SameMonthAs(this DateTime a, DateTime b)
        {
            // Day and time are ignored.
            return a.Year == b.Year && a.Month == b.Month;
        }

        public static DateTime ToDateTime(this int internalDate)
        {
            // For example, 12105 gives year 1900 + 121 = 2021 and month 5, so 2021-05-01. A month
            // part of 0 or above 12 throws ArgumentOutOfRangeException.
            int year = (1900 + (internalDate / 100));
            int month = internalDate % 100;
            return new DateTime(year, month, 1);
        }

        public static int ToDraravoInternal(this DateTime dateTime)
        {
            // For example, 2021-05-17 gives 121 * 100 + 5 = 12105, and the day is lost.
            int draravoDate = (dateTime.Year - 1900) * 100;
            draravoDate += dateTime.Month;
            return draravoDate;
        }

        public static decimal CalculateOmslutning(this IEnumerable<IAccountCoding> accountCodings)
        {
            decimal omslutning = 0.0m;

            foreach(var accountCoding in accountCodings)
            {
                // Zero and negative amounts are skipped. For example, 100, -40 and 25 give 125,
                // and an empty sequence gives 0.
                if(accountCoding.SEKAmount > 0)
                {
                    omslutning += accountCoding.SEKAmount;
                }
            }

            return omslutning;
        }
    }
}
