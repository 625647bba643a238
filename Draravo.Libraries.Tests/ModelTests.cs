/*
 * Tests three parts of the model. Accruer spreads an amount over months, and
 * Invoice.BalanceAccountCodings adds rows on temporary accounts for codings dated away from the
 * invoice date. ActiveYearPicker chooses fiscal years from repositories faked with FakeItEasy.
 * Results are flattened into strings or arrays so that one assertion shows the whole outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draravo.Model;
using FakeItEasy;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Libraries.Tests
{
	[TestClass]
	public class AccruerTests
	{
		/// <summary>
		/// Kostnad is the default because Accrue refuses balance account types, as the last Accruer
		/// test shows.
		/// </summary>
		private static Account Konto(string id, KontoTyp typ = KontoTyp.Kostnad)
		{
			return new Account { Id = id, Name = "Konto " + id, KontoTyp = typ };
		}

		[TestMethod]
		public void AccrueSpreadsTheAmountOverEveryMonthOfTheRange()
		{
			// Arguments in order: account, invoice date, range start, range end, amount and text.
			// The range from 15 January to 10 March touches three months, so 300 splits into three
			// rows of 100.
			var codings = new Accruer().Accrue(Konto("5010"), new DateTime(2024, 2, 5), new DateTime(2024, 1, 15), new DateTime(2024, 3, 10), 300m, "Hyra", null, null).ToList();

			CollectionAssert.AreEqual(new[] { 100m, 100m, 100m }, codings.Select(c => c.SEKAmount).ToArray());
			// Before the invoice month: last day; the invoice month: the invoice date; later: first day.
			CollectionAssert.AreEqual(new[] { new DateTime(2024, 1, 31), new DateTime(2024, 2, 5), new DateTime(2024, 3, 1) }, codings.Select(c => c.BookingDate).ToArray());
			Assert.IsTrue(codings.All(c => c.Account.Id == "5010" && c.Text == "Hyra"));
		}

		[TestMethod]
		public void AccrueGivesTheRoundingRestToTheLastMonthAndKeepsDatesInsideTheRange()
		{
			var codings = new Accruer().Accrue(Konto("5010"), new DateTime(2024, 6, 1), new DateTime(2024, 1, 20), new DateTime(2024, 3, 15), 100m, "x", null, null).ToList();
			// 100 over three months is 33.33 per month after rounding. The 0.01 left over goes to
			// the last month, giving 33.34, so the rows still add up to 100.
			CollectionAssert.AreEqual(new[] { 33.33m, 33.33m, 33.34m }, codings.Select(c => c.SEKAmount).ToArray());
			// The invoice is dated in June, after the range, so each month takes its last day.
			// February 2024 ends on the 29th, and March's last day is pulled back to the range
			// end, 15 March.
			CollectionAssert.AreEqual(new[] { new DateTime(2024, 1, 31), new DateTime(2024, 2, 29), new DateTime(2024, 3, 15) }, codings.Select(c => c.BookingDate).ToArray());

			// The invoice is dated before the range, so the month's first day, 1 January, would
			// fall before the range start and is raised to 20 January. A one-month range gives a
			// single row with the whole 50.
			var early = new Accruer().Accrue(Konto("5010"), new DateTime(2023, 12, 1), new DateTime(2024, 1, 20), new DateTime(2024, 1, 25), 50m, "x", null, null).Single();
			Assert.AreEqual(new DateTime(2024, 1, 20), early.BookingDate);
			Assert.AreEqual(50m, early.SEKAmount);
		}

		[TestMethod]
		public void AccrueRefusesBalanceAccounts()
		{
			var codings = new Accruer().Accrue(Konto("1930", KontoTyp.Tillgang), DateTime.Today, DateTime.Today, DateTime.Today, 10m, "x", null, null);
			// Accrue returns a lazy sequence, so the exception appears only when ToList enumerates
			// it, not at the call.
			Assert.ThrowsException<DraravoModelValidationException>(() => codings.ToList());
		}
	}

	[TestClass]
	public class InvoiceTests
	{
		private static readonly Account Skuld = new Account { Id = "2990", Name = "Upplupna kostnader", KontoTyp = KontoTyp.Skuld };
		private static readonly Account Fordran = new Account { Id = "1790", Name = "Förutbetalda kostnader", KontoTyp = KontoTyp.Tillgang };

		private static Account Konto(string id)
		{
			// Every Konto account carries Skuld and Fordran as its temporary debt and claims
			// accounts, which are the accounts the added rows use.
			return new Account { Id = id, Name = "Konto " + id, KontoTyp = KontoTyp.Kostnad, TemporaryDebtAccount = Skuld, TemporaryClaimsAccount = Fordran };
		}

		private static Invoice Faktura(DateTime date)
		{
			return new Invoice(null, LedgerSeries.SupplierInvoice, date, 100m, 100m, "SEK", null, null, null, null, null, false, null, false, null);
		}

		private static string Rows(Invoice invoice)
		{
			// Each coding becomes "account amount yyMMdd", so the expected string lists every row,
			// added ones included, in order.
			return string.Join("; ", invoice.AccountCodings.Select(c => $"{c.Account.Id} {c.SEKAmount} {c.BookingDate:yyMMdd}"));
		}

		[TestMethod]
		public void BalanceAccountCodingsMovesALaterDateOverTheClaimsAccount()
		{
			var invoice = Faktura(new DateTime(2024, 3, 1));
			invoice.AddAccountCoding(new AccountCoding(Konto("5010"), 100m, 100m, new DateTime(2024, 4, 1)));
			invoice.AddAccountCoding(new AccountCoding(Konto("2440"), -100m, -100m, new DateTime(2024, 3, 1)));

			invoice.BalanceAccountCodings();

			// The 5010 coding on 1 April is later than the invoice date, 1 March. Two 1790 rows
			// are added: -100 in April and +100 in March, so each date sums to zero.
			Assert.AreEqual("5010 100 240401; 2440 -100 240301; 1790 -100 240401; 1790 100 240301", Rows(invoice));
		}

		[TestMethod]
		public void BalanceAccountCodingsMergesEarlierDatesOnTheDebtAccountAndLeavesBalancedDates()
		{
			var invoice = Faktura(new DateTime(2024, 3, 1));
			invoice.AddAccountCoding(new AccountCoding(Konto("5010"), 60m, 60m, new DateTime(2024, 2, 20)));
			invoice.AddAccountCoding(new AccountCoding(Konto("5020"), 40m, 40m, new DateTime(2024, 2, 20)));
			invoice.AddAccountCoding(new AccountCoding(Konto("5010"), 50m, 50m, new DateTime(2024, 4, 1)));
			invoice.AddAccountCoding(new AccountCoding(Konto("5011"), -50m, -50m, new DateTime(2024, 4, 1)));
			invoice.AddAccountCoding(new AccountCoding(Konto("2440"), -100m, -100m, new DateTime(2024, 3, 1)));

			invoice.BalanceAccountCodings();

			// 20 February carries 60 + 40 = 100 before the invoice date. It is merged into one
			// 2990 pair: -100 on that date and +100 on 1 March. The 1 April rows already sum to
			// zero, so they get no extra rows.
			Assert.AreEqual("5010 60 240220; 5020 40 240220; 5010 50 240401; 5011 -50 240401; 2440 -100 240301; 2990 -100 240220; 2990 100 240301", Rows(invoice));
		}
	}

	[TestClass]
	public class ActiveYearPickerTests
	{
		private static readonly Company Foretag = new Company("1", "Testbolaget");
		/// <summary>
		/// MSTest creates a new class instance for each test, so every test method gets fresh
		/// fakes.
		/// </summary>
		private readonly IFiscalYearRepository _years = A.Fake<IFiscalYearRepository>();
		private readonly IRepository<IInvoice> _invoices = A.Fake<IRepository<IInvoice>>();

		private static FiscalYear Ar(int year, FiscalYearStatus status = FiscalYearStatus.PAGAENDE)
		{
			return new FiscalYear(new DateTime(year, 1, 1), new DateTime(year, 12, 31), status, 0);
		}

		private ActiveYearPicker Picker(IInvoice lastInvoice)
		{
			// Four years: 2022 has LAST status and the other three the default, PAGAENDE.
			A.CallTo(() => _years.GetAll(Foretag)).Returns(new List<FiscalYear> { Ar(2022, FiscalYearStatus.LAST), Ar(2023), Ar(2024), Ar(2025) });
			A.CallTo(() => _invoices.LastOne(Foretag)).Returns(lastInvoice);
			return new ActiveYearPicker(_years, _invoices, Foretag);
		}

		private static IInvoice Faktura(DateTime date)
		{
			return new Invoice(null, LedgerSeries.SupplierInvoice, date, 1m, 1m, "SEK", null, null, null, null, null, false, null, false, null);
		}

		[TestMethod]
		public void CandidatesAreOngoingYearsFromTheLastInvoiceOn()
		{
			var candidates = Picker(Faktura(new DateTime(2024, 5, 2))).GetActiveYearCandidates();
			// The last invoice falls in 2024, so the ongoing year 2023 drops out and 2022 never
			// qualifies. Years print as the yyMM of their start.
			CollectionAssert.AreEqual(new[] { "2401", "2501" }, candidates.Select(y => y.ToString()).ToArray());

			var withoutInvoices = Picker(null).GetActiveYearCandidates();
			// With no invoice at all, every ongoing year is a candidate.
			CollectionAssert.AreEqual(new[] { "2301", "2401", "2501" }, withoutInvoices.Select(y => y.ToString()).ToArray());
		}

		[TestMethod]
		public void GetActiveYearFollowsTheLastInvoiceOrTheForcedStartDate()
		{
			var picker = Picker(Faktura(new DateTime(2024, 5, 2)));
			// Without a forced date the picker asks the year repository for the year of the last
			// invoice's date, so that call is faked.
			A.CallTo(() => _years.GetFiscalYear(Foretag, new DateTime(2024, 5, 2))).Returns(Ar(2024));
			// Ar builds a new object on each call, so AreEqual depends on FiscalYear's value
			// equality.
			Assert.AreEqual(Ar(2024), picker.GetActiveYear(null));
			// A forced date must start a candidate year. 2023 lies before the last invoice's year,
			// and 1 February 2024 is not a year start, so both throw.
			Assert.AreEqual(Ar(2025), picker.GetActiveYear("2025-01-01"));
			Assert.ThrowsException<ArgumentException>(() => picker.GetActiveYear("2023-01-01"));
			Assert.ThrowsException<ArgumentException>(() => picker.GetActiveYear("2024-02-01"));

			A.CallTo(() => _years.GetFirstActiveYear(Foretag)).Returns(Ar(2023));
			// With no invoices the picker falls back to the repository's first active year.
			Assert.AreEqual(Ar(2023), Picker(null).GetActiveYear(null));
		}
	}
}
