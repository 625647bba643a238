/*
 * Tests the month, period, date-range and account-interval types. Manad moves across year ends and
 * parses two-digit years, and Period and DateRange grow in any order and print their ends with an
 * en dash. Interval and AccountIntervalCollection match account numbers by prefix, pad short ends,
 * and subtract into the pieces that are left over.
 */
using System;
using System.Linq;
using Draravo.CommonTypes;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Libraries.Tests
{
	[TestClass]
	public class CommonTypesTests
	{
		[TestMethod]
		public void ManadStepsOverYearEnds()
		{
			var december = new Manad("2412");

			// The int form puts 1 before the four digits, so "2412" becomes 12412.
			Assert.AreEqual(12412, december.ToInt());
			Assert.AreEqual(new Manad(12501), december.Nesta);
			Assert.AreEqual(new Manad(12411), december.Foregaende);
			Assert.AreEqual(new Manad(12312), new Manad(new DateTime(2024, 1, 10)).Foregaende);
			Assert.AreEqual(new Manad(12312), december.ForegaendeAr);
			Assert.AreEqual(new DateTime(2024, 12, 31), december.SlutDatum);
			Assert.AreEqual("december 2024", december.TillLangStrang());
		}

		[TestMethod]
		public void ManadParsesTwoDigitYearsAndKnowsLeapFebruary()
		{
			// Here 51 reads as 1951 and 50 reads as 2050. A six-digit string is accepted, while
			// five digits throw.
			Assert.AreEqual(1951, new Manad("5102").Ar);
			Assert.AreEqual(2050, new Manad("500215").Ar);
			// 2024 is a leap year, so February has 29 days and the 29th lies inside it.
			Assert.AreEqual(29, new Manad("2402").NumberOfDays);
			Assert.AreEqual(28, new Manad("2302").NumberOfDays);
			Assert.ThrowsException<Exception>(() => new Manad("24021"));
			Assert.IsTrue(new Manad("2402").Contains(new DateTime(2024, 2, 29)));
			Assert.IsFalse(new Manad("2402").Contains(new DateTime(2024, 3, 1)));
		}

		[TestMethod]
		public void PeriodGrowsAndCountsItsMonths()
		{
			var period = new Period();
			period.UtokaMed(new Manad("2402"));
			period.UtokaMed(new Manad("2311"));
			period.UtokaMed(new Manad("2401"));

			// The months were added out of order, yet the period spans the earliest to the latest
			// and lists every month between them, four here.
			Assert.AreEqual("2311–2402", period.ToString());
			CollectionAssert.AreEqual(new[] { 12311, 12312, 12401, 12402 }, period.Months.Select(m => m.ToInt()).ToArray());
			Assert.IsTrue(period.Omfattar(new Manad("2312")));
			Assert.IsFalse(period.Omfattar(new Manad("2403")));
			Assert.AreEqual("2211–2302", period.ForegaendeAr.ToString());
			// A single-month period prints its month name in lower case, while the DateRange form
			// below capitalises it.
			Assert.AreEqual("mars", new Period(new Manad("2403")).ManadsNamnOmEnskildManadAnnarsToString);
		}

		[TestMethod]
		public void DateRangeWritesWholeMonthsAsMonths()
		{
			var range = new DateRange(new DateTime(2024, 1, 15), new DateTime(2024, 1, 15));
			Assert.AreEqual("240115", range.ToString());

			range.UtokaMed(new DateTime(2024, 1, 20));
			range.UtokaMed(new DateTime(2024, 1, 1));
			Assert.AreEqual("240101–240120", range.ToString());
			// Days counts both ends, so 1 to 20 January is 20 days.
			Assert.AreEqual(20, range.Days.Count());
			Assert.IsTrue(range.Omfattar(new DateTime(2024, 1, 20)));
			// The end is a date, so noon on the last day lies outside the range.
			Assert.IsFalse(range.Omfattar(new DateTime(2024, 1, 20, 12, 0, 0)));

			Assert.AreEqual("2402", new DateRange(new Manad("2402")).ToString());
			Assert.AreEqual("Februari", new DateRange(new Manad("2402")).ManadsNamnMedInledandeVersalOmHelEnskildManadAnnarsToString);
			Assert.AreEqual("2401–2403", new DateRange(new Manad("2401"), new Manad("2403")).ToString());
			Assert.AreEqual("2301–2401", new DateRange(new Manad("2301"), new Manad("2401")).ToString());
		}

		[TestMethod]
		public void IntervalMatchesAccountsByPrefix()
		{
			var interval = new Interval("19xx");
			Assert.IsTrue(interval.Match("1930"));
			Assert.IsTrue(interval.Match("19"));
			Assert.IsFalse(interval.Match("2010"));

			var padded = new Interval("1000 - 19");
			// The short end 19 is padded with nines to the start's length, which gives 1999.
			Assert.AreEqual("1000–1999", padded.ToString());
			Assert.IsTrue(padded.Match("1510"));
			Assert.IsFalse(padded.Match("2000"));

			Assert.ThrowsException<InvalidIntervalException>(() => new Interval("3000-2000"));
		}

		[TestMethod]
		public void IntervalSubtractionLeavesTheRemainingPieces()
		{
			Assert.AreEqual("1000–1499, 1600–1999", (new Interval("1000-1999") - new Interval("1500-1599")).ToString());
			Assert.AreEqual("1500–1999", (new Interval("1000-1999") - new Interval("1000-1499")).ToString());
			// The left piece keeps the original short start 19, while the right piece ends at the
			// padded 1999.
			Assert.AreEqual("19–1929, 1931–1999", (new Interval("19") - new Interval("1930")).ToString());
			Assert.AreEqual("1910–1999", (new Interval("19") - new Interval("1900-1909")).ToString());
			// Subtracting a covering interval leaves nothing, and subtracting a disjoint one
			// leaves the interval as it was.
			Assert.AreEqual("", (new Interval("1500-1599") - new Interval("1000-1999")).ToString());
			Assert.AreEqual("3000", (new Interval("3000") - new Interval("1000-1999")).ToString());
		}

		[TestMethod]
		public void AccountIntervalCollectionKeepsSortedNonOverlappingIntervals()
		{
			// The empty entry between the commas is skipped, and the intervals come out sorted.
			var accounts = new AccountIntervalCollection("3000-3999, ,1000-1999");
			Assert.AreEqual("1000–1999, 3000–3999", accounts.ToString());
			Assert.AreEqual("1000", accounts.Start);
			Assert.AreEqual("3999", accounts.End);
			Assert.IsTrue(accounts.Match("3010"));
			Assert.IsFalse(accounts.Match("2440"));

			// 15 overlaps 1000–1999, so adding it throws and the collection is left unchanged.
			Assert.ThrowsException<InvalidIntervalException>(() => accounts.AddInterval(new Interval("15")));
			Assert.AreEqual("1000–1999, 3000–3999", accounts.ToString());

			// Subtraction builds a new collection, and accounts itself keeps both of its
			// intervals.
			var rest = accounts - new AccountIntervalCollection("1500-1599, 3000-3499");
			Assert.AreEqual("1000–1499, 1600–1999, 3500–3999", rest.ToString());
			Assert.AreEqual("1000–1999, 3000–3999", accounts.ToString());
			// 35 overlaps 3000–3999, even though 2000–2999 overlaps nothing.
			Assert.IsTrue(accounts.Overlaps(new AccountIntervalCollection("2000-2999, 35")));
			Assert.IsFalse(rest.Overlaps(new Interval("1500-1599")));
		}
	}
}
