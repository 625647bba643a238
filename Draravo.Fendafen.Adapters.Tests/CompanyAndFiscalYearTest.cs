/*
 * Tests CompanyRepository and FiscalYearRepository over a TestDataRoot that starts with one
 * incomplete company, ACME, and one fiscal year for 2024. Companies come from FORETAG.EXD and
 * fiscal years from REKAR. After each write, the test reads back through a repository to show the
 * change was stored.
 */
using System;
using System.Linq;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Fendafen.Adapters.Tests
{
    [TestClass]
    public class CompanyAndFiscalYearTest
    {
        [TestMethod]
        public void CompaniesAreReadFromForetagAndCompletedClearsOfullst()
        {
            using (var data = new TestDataRoot())
            {
                var companies = new CompanyRepository(data, data.Factory);
                Assert.AreEqual("Acme AB", companies.GetAll().Single().Name);
                Assert.IsTrue(companies.Get("ACME").Ofullst);

                using (var foretag = data.Factory.CreateDraravoTableForWriting(System.IO.Path.Combine(data.Path, "FORETAG.EXD")))
                {
                    // Marking ACME completed in a writable FORETAG.EXD clears Ofullst, as the next
                    // Get shows.
                    foretag.SetForetagStatusToCompleted("ACME");
                }

                Assert.IsFalse(companies.Get("ACME").Ofullst);
                // An unknown company id throws ArgumentException.
                Assert.ThrowsException<ArgumentException>(() => companies.Get("NONE"));
            }
        }

        [TestMethod]
        public void FiscalYearsAreReadFromRekarAndSaved()
        {
            using (var data = new TestDataRoot())
            {
                var years = data.FiscalYears();
                Assert.AreEqual(1, years.GetAll(data.Company).Count);
                Assert.AreEqual(TestDataRoot.YearStart, years.GetFirstActiveYear(data.Company).StartDate);
                Assert.AreEqual(new DateTime(2024, 12, 31), years.GetActiveYears(data.Company).Single().EndDate);
                // The first active year's folder is named 2401, for the year starting in January
                // 2024.
                Assert.AreEqual("2401", years.GetFirstActiveYearDirectory(data.Company));

                // The saved 2025 year carries account plan type 3, which GetKontoplanstyp returns
                // after the reread.
                years.Save(new FiscalYear(new DateTime(2025, 1, 1), new DateTime(2025, 12, 31), FiscalYearStatus.PAGAENDE, 3,
                    TestDataRoot.YearStart, TestDataRoot.YearStart, 1), data.Company);

                // A fresh repository reads REKAR again, so its counts reflect what Save wrote.
                var reread = data.FiscalYears();
                Assert.AreEqual(2, reread.GetActiveYears(data.Company).Count);
                Assert.AreEqual(new DateTime(2025, 12, 31), reread.GetAll(data.Company)[1].EndDate);
                Assert.AreEqual(3, reread.GetKontoplanstyp(data.Company));
                // The 2024 year remains the first active year after the 2025 year is added.
                Assert.AreEqual(TestDataRoot.YearStart, reread.GetFirstActiveYear(data.Company).StartDate);
            }
        }
    }
}
