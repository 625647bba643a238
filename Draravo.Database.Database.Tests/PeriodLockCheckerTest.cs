/*
 * Tests PeriodLockChecker.PeriodIsLocked, which finds the company's fiscal-year folder under the
 * database path and reads that month's REDPER section from the folder's FORETAG.INI. The fiscal
 * year, January to December 2024, comes from RekarTestData's faked REKAR rows.
 */
namespace Draravo.Database.Database.Tests
{
    using System;
    using System.IO;

    using global::Draravo.Model;
    using global::Draravo.Repositories.Fendafen;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class PeriodLockCheckerTest
    {
        [TestMethod]
        public void PeriodIsLocked_ReadsLastOfTheMonthsRedperSectionInTheYearFolder()
        {
            var database = Path.Combine(Path.GetTempPath(), "PeriodLockTest_" + Path.GetRandomFileName());
            var company = new Company("FTG1", "Företaget AB");
            var checker = new PeriodLockChecker(database,
                RekarTestData.Repository(database, RekarTestData.Year(12401, 12412, FiscalYearStatus.PAGAENDE)));

            // No FORETAG.INI in the year folder yet.
            Assert.ThrowsException<Exception>(() => checker.PeriodIsLocked(company, new DateTime(2024, 3, 5)));

            // FTG1/2401 is the folder of the year that starts in January 2024, where the checker
            // looks for FORETAG.INI.
            Directory.CreateDirectory(Path.Combine(database, "FTG1", "2401"));
            File.WriteAllText(Path.Combine(database, "FTG1", "2401", "FORETAG.INI"),
                "[REDPER 2402]\r\nLast=N\r\n[REDPER 2403]\r\nLast=J\r\n");

            // Last=J under REDPER 2403 locks March. Last=N leaves February open, and April, which
            // has no section, also counts as open.
            Assert.IsTrue(checker.PeriodIsLocked(company, new DateTime(2024, 3, 5)));
            Assert.IsFalse(checker.PeriodIsLocked(company, new DateTime(2024, 2, 5)));
            Assert.IsFalse(checker.PeriodIsLocked(company, new DateTime(2024, 4, 5)));
            Directory.Delete(database, true);
        }
    }
}
