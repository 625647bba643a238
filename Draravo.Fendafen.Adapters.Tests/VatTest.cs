/*
 * Tests the VAT repository over the accounts and FORETAG.INI from AddAccountsAndSupplier. The
 * incoming VAT account comes from the INI's MOMSKONTON entry, the rates are listed as 25, 12 and
 * 6, and after SyncronizeTable the snapshot's digest equals the company's.
 */
using System.Linq;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Fendafen.Adapters.Tests
{
    [TestClass]
    public class VatTest
    {
        [TestMethod]
        public void VatRatesUseTheIncomingVatAccountAndTheDigestIsCopiedToTheSnapshot()
        {
            using (var data = new TestDataRoot("KONTO", "FORTECKN", "LEV"))
            {
                data.AddAccountsAndSupplier();
                var years = data.FiscalYears();
                var vat = new VatRepository(data.Path, data.Factory, years, data.Accounts(years), new FileIO(), new IniFile(),
                    data.Log, new JitMaker(), new AccountTranslation(data.Factory, years, data.Company, data.Path));
                var snapshot = new SnapshotCompany(data.Company);

                Assert.AreEqual("2640", vat.GetIncomingVatAccount(data.Company).Id);
                CollectionAssert.AreEqual(new[] { 25.0, 12.0, 6.0 }, vat.GetAll(data.Company).Select(x => x.Rate).ToList());
                // Before anything is copied, the snapshot's digest is the fixed string asserted
                // here.
                Assert.AreEqual("Gallimattias", vat.GetDigest(snapshot, true));

                vat.SyncronizeTable(data.Company, snapshot);

                var digest = vat.GetDigest(data.Company, false);
                StringAssert.Contains(digest, "2640");
                // After the copy, the snapshot read with true gives the same digest as the company
                // read with false.
                Assert.AreEqual(digest, vat.GetDigest(snapshot, true));
            }
        }
    }
}
