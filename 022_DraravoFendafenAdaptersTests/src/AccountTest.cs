using System.Linq;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Fendafen.Adapters.Tests
{
    [TestClass]
    public class AccountTest
    {
        [TestMethod]
        public void AccountsAreReadFromKontoFortecknAndIkonton()
        {
            using (var data = new TestDataRoot("KONTO", "FORTECKN", "LEV"))
            {
                data.AddAccountsAndSupplier();
                var accounts = data.Accounts(data.FiscalYears());

                // 5010 has the second number 5011, so four rows give five accounts.
                Assert.AreEqual(5, accounts.GetAll(data.Company).Count);
                Assert.AreEqual(ReskontraTyp.Leverantorsreskontra, accounts.Get(data.Company, "2440").ReskontraTyp);
                Assert.AreEqual("Lokalhyra", accounts.Get(data.Company, "5011").Name);
                Assert.IsNull(accounts.Get(data.Company, "5011").ValidTo);
                var lokalhyra = accounts.Get(data.Company, "5010");
                Assert.AreEqual(KontoTyp.Kostnad, lokalhyra.KontoTyp);
                Assert.AreEqual("1930", lokalhyra.TemporaryClaimsAccount.Id);
                Assert.AreEqual("2440", lokalhyra.TemporaryDebtAccount.Id);
                Assert.ThrowsException<ObjectNotFoundException>(() => accounts.Get(data.Company, "9999"));
            }
        }

        /// <summary>
        /// Save writes only the fields SaveToKonto sets (no Typ, Kontonr2 or Momsrad), so the row is
        /// checked in the table.
        /// </summary>
        [TestMethod]
        public void SavedAccountIsWrittenToKonto()
        {
            using (var data = new TestDataRoot("KONTO", "FORTECKN", "LEV"))
            {
                data.AddAccountsAndSupplier();
                var account = new Account("6110", "Kontorsmateriel", KontoTyp.Kostnad, KonteringsRegel.MasteAnges, null, null,
                    null, null, null, 0, null, null, "6110", null, null, NormalKontering.Debit, true);

                data.Accounts(data.FiscalYears()).Save(account, data.Company);

                var row = data.Rows("KONTO").Single(x => (string) x["Kontonr1"] == "6110");
                Assert.AreEqual("Kontorsmateriel", row["Namn"]);
                Assert.AreEqual((int) KonteringsRegel.MasteAnges, row["REkoll"]);
                Assert.AreEqual((int) NormalKontering.Debit, row["NK"]);
                Assert.AreEqual(true, row["NKkont"]);
            }
        }

        [TestMethod]
        public void AccountTranslationMapsBothNumbers()
        {
            using (var data = new TestDataRoot("KONTO", "FORTECKN", "LEV"))
            {
                data.AddAccountsAndSupplier();
                var translation = new AccountTranslation(data.Factory, data.FiscalYears(), data.Company, data.Path);

                Assert.AreEqual("5011", translation.TranslateToP("5010"));
                Assert.AreEqual("5010", translation.TranslateToI("5011"));
                Assert.AreEqual("1930", translation.TranslateToP("1930"));
                Assert.IsTrue(translation.PExists("5011"));
            }
        }
    }
}
