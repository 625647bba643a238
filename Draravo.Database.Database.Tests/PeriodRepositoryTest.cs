/*
 * Tests that PeriodRepository.GetAll turns each fiscal year read from a faked REKAR table into one
 * period per month, in order. Each period takes its status from its year.
 */
namespace Draravo.Database.Database.Tests
{
    using System;
    using System.Linq;

    using global::Draravo.Model;
    using global::Draravo.Repositories.Fendafen;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class PeriodRepositoryTest
    {
        [TestMethod]
        public void GetAll_GivesOnePeriodPerMonthOfEachFiscalYear_ClosedForALockedYear()
        {
            // There are two twelve-month years: May 2023 to April 2024 is locked, and May 2024 to
            // April 2025 is ongoing.
            var fiscalYears = RekarTestData.Repository("/nowhere",
                RekarTestData.Year(12305, 12404, FiscalYearStatus.LAST),
                RekarTestData.Year(12405, 12504, FiscalYearStatus.PAGAENDE));

            var periods = new PeriodRepository(fiscalYears).GetAll(new Company("FTG1", "Företaget AB")).ToList();

            // Twelve months per year give 24 periods, running from 1 May 2023 to 30 April 2025.
            Assert.AreEqual(24, periods.Count);
            Assert.AreEqual(new DateTime(2023, 5, 1), periods[0].StartDate);
            Assert.AreEqual(new DateTime(2025, 4, 30), periods[23].EndDate);
            // Periods of the LAST year are Closed and those of the PAGAENDE year are Open.
            Assert.IsTrue(periods.Take(12).All(x => x.Status == PeriodStatus.Closed));
            Assert.IsTrue(periods.Skip(12).All(x => x.Status == PeriodStatus.Open));
        }
    }
}
