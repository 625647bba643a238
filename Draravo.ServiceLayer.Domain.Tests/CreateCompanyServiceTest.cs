/*
 * Each test builds its own TestServices data root and creates companies through it. It then opens
 * the written table files directly to check rows, folders and INI text, while the faked reporter
 * records which fatal error codes were raised. Beyond creation itself, the tests save a supplier
 * invoice through the real repositories and open a table through FendafenDatabase's typed tables.
 * They also cover the educational licence, cleanup after a failure, and the listing of companies.
 */
using System;
using System.IO;
using System.Linq;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Draravo.ServiceLayer.Domain.Types;
using FakeItEasy;
using FendafenDatabase;
using FendafenInterface;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.ServiceLayer.Domain.Tests
{
    /// <summary>
    /// CreateCompanyService over real table files in a temporary data root, with the shipped
    /// standard chart.
    /// </summary>
    [TestClass]
    public class CreateCompanyServiceTest
    {
        private DraravoRow[] Rows(TestServices services, params string[] path)
        {
            // The parts are joined under DataRoot, so ("ACME", "2601", "KONTO.EXD") names a year's
            // table and ("FORETAG.EXD") the company table at the root.
            return services.TableFactory.CreateDraravoTable(Path.Combine(services.DataRoot, Path.Combine(path)), true)
                .Rows().ToArray();
        }

        [TestMethod]
        public void CreateCompany_FromStandardChart_WritesTheCompany()
        {
            using (var services = new TestServices())
            {
                services.CreateStandardCompany("ACME");

                A.CallTo(services.Reporter).MustNotHaveHappened();
                // Single fails unless creation left exactly one company row.
                var company = Rows(services, "FORETAG.EXD").Single();
                Assert.AreEqual("ACME", company["Kortnamn"]);
                // Ofullst is false once creation has finished.
                Assert.AreEqual(false, company["Ofullst"]);

                // Years are sorted by Start_man before comparing, so table order does not matter.
                var years = Rows(services, "ACME", "REKAR.EXD").OrderBy(y => (int) y["Start_man"]).ToArray();
                // Three years are written, the first as RA_JEMFAR and the other two as PAGAENDE.
                // Start_man 12601 belongs with the year folder 2601 used below.
                CollectionAssert.AreEqual(new[] { 12501, 12601, 12701 }, years.Select(y => (int) y["Start_man"]).ToArray());
                CollectionAssert.AreEqual(new[] { (int) FiscalYearStatus.RA_JEMFAR, (int) FiscalYearStatus.PAGAENDE, (int) FiscalYearStatus.PAGAENDE }, years.Select(y => (int) y["Status"]).ToArray());
                Assert.AreEqual(12512, (int) years[0]["Slut_man"]);
                Assert.AreEqual(12712, (int) years[2]["Slut_man"]);
                // The plan type is stored on the year rows; the middle year is checked.
                Assert.AreEqual((int) KontoplansTyp.EUBas97, (int) years[1]["Kptyp"]);

                var konto = Rows(services, "ACME", "2601", "KONTO.EXD");
                var ids = konto.Select(k => (string) k["Kontonr1"]).ToList();
                // 2081 present while 2010 and 1250 are absent matches the AktieBolag, Normal read
                // in AccountPlanFactoryTest.
                CollectionAssert.Contains(ids, "2081");
                CollectionAssert.DoesNotContain(ids, "2010");
                CollectionAssert.DoesNotContain(ids, "1250");
                Assert.IsTrue(File.Exists(Path.Combine(services.YearDir("ACME", "2601"), "VER.EXD")));
                Assert.IsTrue(File.Exists(Path.Combine(services.YearDir("ACME", "2701"), "PERIOD.EXD")));
                StringAssert.Contains(File.ReadAllText(Path.Combine(services.YearDir("ACME", "2601"), "FORETAG.INI")), "IngMoms=2641");

                var budget = Rows(services, "ACME", "2601", "BUDGET.EXD");
                // The 2601 budget has one row per account for each of two years, 12601 and 12701,
                // so it holds twice as many rows as KONTO.EXD.
                Assert.AreEqual(2 * konto.Length, budget.Length);
                CollectionAssert.AreEquivalent(new[] { 12601, 12701 }, budget.Select(b => (int) b["Rekar"]).Distinct().ToArray());
                var curves = Rows(services, "ACME", "2701", "KURVOR.EXD");
                // The last year's curve table holds four rows, with T12 of the first set to 1 and
                // T13 left null.
                Assert.AreEqual(4, curves.Length);
                Assert.AreEqual(1m, curves[0]["T12"]);
                Assert.IsNull(curves[0]["T13"]);
            }
        }

        [TestMethod]
        public void CreatedCompany_SavesASupplierInvoice()
        {
            using (var services = new TestServices())
            {
                services.CreateStandardCompany("ACME");
                var company = new Company("ACME", "Företaget ACME AB");
                // LEV.EXD and FORTECKN.EXD are written by hand, and each using block closes its
                // table before the repositories open the same files.
                using (var lev = services.TableFactory.CreateDraravoTableForWriting(Path.Combine(services.YearDir("ACME", "2601"), "LEV.EXD")))
                {
                    lev.Add(new DraravoRow { ["Levnr"] = "L1", ["Levnamn"] = "Hyresvärden AB", ["Kostkto"] = "5010", ["Skuldkto"] = "2440",
                        ["Orgnr"] = "556000-0001", ["Netvillk"] = 30, ["Momskat"] = "N" });
                }
                using (var forteckn = services.TableFactory.CreateDraravoTableForWriting(Path.Combine(services.YearDir("ACME", "2601"), "FORTECKN.EXD")))
                {
                    // 2440 is the supplier's Skuldkto and the credit side of the invoice below,
                    // and here it is marked with ReskontraTyp.Leverantorsreskontra.
                    forteckn.Add(new DraravoRow { ["Konto"] = "2440", ["Ftyp"] = (int) ReskontraTyp.Leverantorsreskontra });
                }
                var years = services.FiscalYears();
                var accounts = (IRepository<IAccount>) services.AccountRepositoryFactory().CreateAccountRepository();
                var suppliers = new SupplierRepository(services.DataRoot, services.TableFactory, years, accounts, new FileIO(), TestServices.Log, new JitMaker());
                var invoices = new InvoiceRepository(services.DataRoot, services.TableFactory, years, new FileIO(), suppliers, accounts,
                    services.TransactionFactory, TestServices.Log, new JitMaker());
                var date = new DateTime(2026, 3, 15);
                var invoice = new Invoice(years.GetFirstActiveYear(company), LedgerSeries.SupplierInvoice, date, 1250m, 1250m, "SEK",
                    suppliers.Get(company, "L1"), "EXT-1", date.AddDays(30), "F-1", null, false, null, false, null);
                // 1000 on 5010 plus 250 on 2641 balances -1250 on 2440, so the three codings sum
                // to zero.
                invoice.AddAccountCoding(new AccountCoding(accounts.Get(company, "2440"), -1250m, -1250m, date));
                invoice.AddAccountCoding(new AccountCoding(accounts.Get(company, "5010"), 1000m, 1000m, date));
                invoice.AddAccountCoding(new AccountCoding(accounts.Get(company, "2641"), 250m, 250m, date));

                // Save writes one KONTER.EXD row per coding, three here. As the first invoice in
                // the year it is read back under number 1 with its external id.
                invoices.Save(invoice, company);

                Assert.AreEqual(3, Rows(services, "ACME", "2601", "KONTER.EXD").Length);
                Assert.AreEqual("EXT-1", invoices.Get(company, "1").ExternalId);
            }
        }

        /// <summary>FendafenDatabase's typed tables open "KONTO.exd"; company creation writes KONTO.EXD.</summary>
        [TestMethod]
        public void CreatedCompany_TypedTableFindsAnAccount()
        {
            using (var services = new TestServices())
            {
                services.CreateStandardCompany("ACME");

                // Finding an account number must succeed on the file that company creation wrote,
                // after which Current holds the found row.
                using (var konto = new TableFactory().CreateInstance<KONTO>(services.YearDir("ACME", "2601")))
                {
                    Assert.AreEqual(TA_STATUS.OK, konto.Find("2440"));
                    Assert.AreEqual("Leverantörsskulder", konto.Current.Namn);
                }
            }
        }

        [TestMethod]
        public void CreateCompany_EducationalLicence_MakesOnlyTheFirstYear()
        {
            using (var services = new TestServices(isEducationalLicence: true))
            {
                // The licence flag given to TestServices must be visible through the service
                // before any company exists.
                Assert.IsTrue(services.CreateCompanyService().IsEducationalLicence());

                services.CreateStandardCompany("EDU");

                // Only one year row, 12601, is written and no 2701 folder exists, yet that single
                // year still gets its KURVOR.EXD.
                Assert.AreEqual(12601, (int) Rows(services, "EDU", "REKAR.EXD").Single()["Start_man"]);
                Assert.IsFalse(Directory.Exists(services.YearDir("EDU", "2701")));
                Assert.IsTrue(File.Exists(Path.Combine(services.YearDir("EDU", "2601"), "KURVOR.EXD")));
            }
        }

        [TestMethod]
        public void CreateCompany_Failing_RemovesTheCompanyFolderAndReports12015()
        {
            using (var services = new TestServices())
            {
                // A file where the second year's folder should go makes its tables impossible to
                // write.
                Directory.CreateDirectory(Path.Combine(services.DataRoot, "FAIL"));
                File.WriteAllText(services.YearDir("FAIL", "2701"), "");

                // The failure is reported as 12015 with FatalErrorType.Create instead of being
                // thrown, and the partly written FAIL folder is removed.
                services.CreateStandardCompany("FAIL");

                A.CallTo(() => services.Reporter.FatalError(12015, A<string>._, FatalErrorType.Create))
                    .MustHaveHappenedOnceExactly();
                Assert.IsFalse(Directory.Exists(Path.Combine(services.DataRoot, "FAIL")));
            }
        }

        [TestMethod]
        public void ExportableCompanies_WithoutForetagTable_Reports12018()
        {
            using (var services = new TestServices())
            {
                // Without FORETAG.EXD at the data root the result is null, not an empty list, and
                // 12018 is reported once.
                File.Delete(Path.Combine(services.DataRoot, "FORETAG.EXD"));

                Assert.IsNull(services.CreateCompanyService().GetExistingExportableCompanies());
                A.CallTo(() => services.Reporter.FatalError(12018, A<string>._, FatalErrorType.Create)).MustHaveHappenedOnceExactly();
            }
        }

        [TestMethod]
        public void BeforeCreating_IdFolderAndExportableCompanies()
        {
            using (var services = new TestServices())
            {
                var service = services.CreateCompanyService();
                // Before any creation neither the id nor the folder exists.
                Assert.IsFalse(service.IsCompanyIdInUse("ACME"));
                Assert.IsFalse(service.DoesCompanyDirectoryAlreadyExist("ACME"));

                services.CreateStandardCompany("ACME");
                // A company whose creation never finished stays marked incomplete.
                new Implementations.CreateCompanyDiscWriter(services.TableFactory, new FileIO(), services.Reporter)
                    .WriteCompanyToDb(services.DataRoot, "Halvfärdigt AB", "HALV", "556000-0002", ForetagsForm.AktieBolag);

                Assert.IsTrue(service.IsCompanyIdInUse("ACME"));
                Assert.IsTrue(service.IsCompanyIdInUse("HALV"));
                Assert.IsTrue(service.DoesCompanyDirectoryAlreadyExist("ACME"));
                Assert.IsFalse(service.DoesCompanyDirectoryAlreadyExist("HALV"));
                // HALV never finished, so only ACME is offered for export.
                CollectionAssert.AreEqual(new[] { "ACME" }, service.GetExistingExportableCompanies().Select(c => c.Id).ToArray());
            }
        }
    }
}
