/*
 * Tests reading registers through the Fendafen repositories over a throwaway data root: suppliers
 * and customers with their accounts, cost pools, projects, currencies and the cost-pool cache.
 * Each test names the year tables TestDataRoot should create empty and then fills them with rows.
 * It builds one FiscalYearRepository from that root and passes it to every repository it
 * constructs, so all of them read company ACME and its single year folder.
 */
using System.Linq;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Fendafen.Adapters.Tests
{
    [TestClass]
    public class RegisterTest
    {
        [TestMethod]
        public void SuppliersAndCustomersAreReadWithTheirAccounts()
        {
            using (var data = new TestDataRoot("KONTO", "FORTECKN", "LEV", "KUND"))
            {
                data.AddAccountsAndSupplier();
                data.Add("KUND", TestDataRoot.Row("Kundnr", "K1", "Forepers", "Kunden AB", "Orgnr", "556000-0002", "Fordkonto", "1930"));
                var years = data.FiscalYears();
                var accounts = data.Accounts(years);
                // Supplier and customer repositories take the same dependencies in a different
                // order, with JitMaker and the account repository in swapped places.
                var suppliers = new SupplierRepository(data.Path, data.Factory, years, accounts, new FileIO(), data.Log, new JitMaker());
                var customers = new CustomerRepository(data.Path, data.Factory, years, new JitMaker(), new FileIO(), data.Log, accounts);

                var supplier = suppliers.GetAll(data.Company).Single();
                Assert.AreEqual("Hyresvärden AB", supplier.Name);
                // L1's Skuldkto 2440 and Kostkto 5010 come back as account objects whose Id is the
                // number stored in the LEV row.
                Assert.AreEqual("2440", suppliers.Get(data.Company, "L1").LedgerAccount.Id);
                Assert.AreEqual("5010", suppliers.Get(data.Company, "L1").CostAccount.Id);
                Assert.AreEqual("Kunden AB", customers.GetAll(data.Company).Single().Name);
                Assert.AreEqual("1930", customers.Get(data.Company, "K1").LedgerAccount.Id);
            }
        }

        [TestMethod]
        public void CostPoolsProjectsAndCurrenciesAreRead()
        {
            using (var data = new TestDataRoot("KST", "PROJEKT", "VALUTA"))
            {
                // The rows go in as 200 and then 100, yet GetAll is expected in code order, 100
                // before 200.
                data.Add("KST", TestDataRoot.Row("Kstnr", "200", "Kstnamn", "Lager"), TestDataRoot.Row("Kstnr", "100", "Kstnamn", "Kontor"));
                data.Add("PROJEKT", TestDataRoot.Row("Projnr", "P1", "ProjNamn", "Bygget", "Avslutat", true));
                // Valutakurs 1150.0 with Faktor 100 is expected to give Course 11.5, that is 1150
                // / 100.
                data.Add("VALUTA", TestDataRoot.Row("Valutakod", "EUR", "Valutakurs", 1150.0, "Faktor", 100));
                var years = data.FiscalYears();
                var costPools = new CostPoolRepository(data.Path, data.Factory, years, new FileIO(), data.Log, new JitMaker());
                var projects = new ProjectRepository(data.Path, data.Factory, years, new FileIO(), data.Log, new JitMaker());
                var currencies = new CurrencyRepository(data.Path, data.Factory, years, new FileIO(), data.Log, new JitMaker());

                CollectionAssert.AreEqual(new[] { "100", "200" }, costPools.GetAll(data.Company).Select(x => x.Code).ToList());
                Assert.AreEqual("Lager", costPools.Get(data.Company, "200").Name);
                Assert.IsTrue(projects.Get(data.Company, "P1").Closed);
                Assert.AreEqual("Bygget", projects.GetAll(data.Company).Single().Name);
                Assert.AreEqual(11.5, currencies.Get(data.Company, "EUR").Course);
                // A currency code with no row gives a null Course rather than an exception, unlike
                // the missing cost pool 300 below.
                Assert.IsNull(currencies.Get(data.Company, "SEK").Course);
                Assert.ThrowsException<ObjectNotFoundException>(() => costPools.Get(data.Company, "300"));
            }
        }

        [TestMethod]
        public void CachedCostPoolsFollowTheTableAndStayUnchangedByCallers()
        {
            using (var data = new TestDataRoot("KST"))
            {
                data.Add("KST", TestDataRoot.Row("Kstnr", "100", "Kstnamn", "Kontor"));
                var costPools = new CostPoolRepository(data.Path, data.Factory, data.FiscalYears(), new FileIO(), data.Log, new JitMaker());

                // This first read fills the repository's cache, and the assertion after the write
                // expects that cache to notice the change to KST.
                Assert.AreEqual("Kontor", costPools.Get(data.Company, "100").Name);
                // The writer is disposed, which closes the table, before the repository reads
                // again. The filter picks row 100 and the action writes the renamed row back.
                using (var kst = data.Factory.CreateDraravoTableForWriting(data.Table("KST")))
                    kst.Update(TestDataRoot.Row("Kstnr", "100"), (write, found) => { found["Kstnamn"] = "Huvudkontor"; write(found); },
                        null, TestDataRoot.YearStart);
                Assert.AreEqual("Huvudkontor", costPools.Get(data.Company, "100").Name);

                // GetAll is expected to hand out a list the caller may change without touching the
                // cache, so after two Clear calls the next GetAll still has one row.
                costPools.GetAll(data.Company).Clear();
                costPools.GetAll(data.Company).Clear();
                Assert.AreEqual(1, costPools.GetAll(data.Company).Count);
            }
        }
    }
}
