/*
 * Accruer spreads an amount over the calendar months from fromDate through toDate and yields one
 * AccountCoding per month. Balance accounts are rejected. Each month except the last gets the
 * amount divided by the month count, rounded to two decimals, and the last month takes the
 * remainder so the lines sum exactly to the amount. Each line's booking date depends on how its
 * month relates to the invoice month and is then clamped to the period. Because Accrue is an
 * iterator, nothing runs, not even the account check, until enumeration starts.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Draravo.Model
{
    public class Accruer
    {
        public IEnumerable<IAccountCoding> Accrue(IAccount account, DateTime invoiceDate, DateTime fromDate, DateTime toDate, decimal amount, string text, ICostPool costPool, Project project)
        {
            // This check throws only on the first MoveNext, not when Accrue is called.
            if (account.KontoTyp == KontoTyp.Tillgang || account.KontoTyp == KontoTyp.Skuld)
            {
                throw new DraravoModelValidationException("Periodisering tillåts inte eftersom kontot {0} är ett balanskonto", account.Id);
            }

            // The month count is inclusive. For example, 2021-01-15 to 2021-03-10 gives (24255 -
            // 24253) + 1 = 3. A toDate one calendar month before fromDate gives 0, and the
            // division below then throws DivideByZeroException.
            int months = (toDate.Year * 12 + toDate.Month) - (fromDate.Year * 12 + fromDate.Month) + 1;
            // Math.Round uses banker's rounding by default. For example, 100 / 3 gives 33.33.
            decimal amountPerMonth = Math.Round(amount / months, 2);
            decimal totalAccrued = 0;

            DateTime secondToLastMonth = toDate.AddMonths(-1);
            DateTime currentMonth = fromDate;

            // Day 1 of the current month is compared with toDate moved back one month. With
            // 2021-01-15 to 2021-03-10, the January and February starts are both on or before
            // 2021-02-10, so the loop yields two lines and the last month follows after it. When
            // both dates fall in the same month, the loop is skipped and only the final line is
            // yielded.
            while(currentMonth.StartOfMonth() <= secondToLastMonth)
            {
                yield return GetAccountCoding(account, invoiceDate, fromDate, toDate, currentMonth, amountPerMonth, text, costPool, project);
                totalAccrued += amountPerMonth;
                // AddMonths clamps the day to the month's length, for example Jan 31 to Feb 28.
                // Only the month matters later, so the clamping has no effect on the result.
                currentMonth = currentMonth.AddMonths(1);
            }

            // The last line is dated by toDate and absorbs the rounding. For example, 100 over
            // three months gives 33.33, 33.33 and 33.34.
            yield return GetAccountCoding(account, invoiceDate, fromDate, toDate, toDate, amount - totalAccrued, text, costPool, project);
        }

        private IAccountCoding GetAccountCoding(IAccount account, DateTime invoiceDate, DateTime fromDate, DateTime toDate, DateTime currentMonth, decimal amountPerMonth, string text, ICostPool costPool, Project project)
        {
            var bookingDate = GetClosestDate(fromDate, toDate, currentMonth, invoiceDate);
            // The same value is passed as both the SEK amount and the currency amount.
            return new AccountCoding(account, amountPerMonth, amountPerMonth, bookingDate, text, costPool, project);
        }

        private DateTime GetClosestDate(DateTime periodStart, DateTime periodEnd, DateTime bookingDate, DateTime invoiceDate)
        {
            // The candidate date is clamped into the period, so no line is dated before
            // periodStart or after periodEnd.
            DateTime candidate = GetClosestMånadsSkifte(bookingDate, invoiceDate);

            if (candidate > periodEnd)
            {
                return periodEnd;
            }

            if (candidate < periodStart)
            {
                return periodStart;
            }

            return candidate;
        }

        /// <summary>
        /// The invoice month books on the invoice date, earlier months on their last day, and later
        /// months on their first day. For example, with invoice 2021-02-10, January books on 01-31,
        /// February on 02-10 and March on 03-01.
        /// </summary>
        private static DateTime GetClosestMånadsSkifte(DateTime bookingDate, DateTime invoiceDate)
        {
            if (invoiceDate.SameMonthAs(bookingDate))
            {
                return invoiceDate;
            }

            if (bookingDate < invoiceDate)
            {
                return bookingDate.EndOfMonth();
            }

            return bookingDate.StartOfMonth();
        }
    }
}
