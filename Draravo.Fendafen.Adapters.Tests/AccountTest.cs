/*
 * Tests the account repositories against a TestDataRoot holding the KONTO, FORTECKN and LEV
 * tables, each filled by AddAccountsAndSupplier. The first test reads accounts with their ledger
 * type, second number, kind and temporary claims and debt accounts. The second saves a new account
 * and reads it back through a fresh repository. The third checks that AccountTranslation maps
 * between an account's two numbers.
 */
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
                // An unknown account number throws ObjectNotFoundException instead of returning
                // null.
                Assert.ThrowsException<ObjectNotFoundException>(() => accounts.Get(data.Company, "9999"));
            }
        }

        [TestMethod]
        public void SavedAccountIsReadBack()
        {
            using (var data = new TestDataRoot("KONTO", "FORTECKN", "LEV"))
            {
                data.AddAccountsAndSupplier();
                // Momsrad 5, second number 6991 and debit as the normal coding give distinct
                // values to check after the round trip.
                var account = new Account("6991", "Konsultarvoden", KontoTyp.Kostnad, KonteringsRegel.MasteAnges, null, null,
                    null, null, null, 5, null, null, "6991", null, null, NormalKontering.Debit, true);

                data.Accounts(data.FiscalYears()).Save(account, data.Company);

                // A new repository is built, so the account comes back from what Save wrote to the
                // tables.
                var accounts = data.Accounts(data.FiscalYears());
                // The five fixture accounts plus the saved one give six.
                Assert.AreEqual(6, accounts.GetAll(data.Company).Count);
                var saved = accounts.Get(data.Company, "6991");
                Assert.AreEqual("Konsultarvoden", saved.Name);
                Assert.AreEqual(KontoTyp.Kostnad, saved.KontoTyp);
                Assert.AreEqual(5, saved.Momsrad);
                Assert.AreEqual("6991", saved.KontoNr2);
                Assert.AreEqual(KonteringsRegel.MasteAnges, saved.Rekoll);
                Assert.AreEqual(NormalKontering.Debit, saved.NK);
            }
        }

        [TestMethod]
        public void AccountTranslationMapsBothNumbers()
        {
            using (var data = new TestDataRoot("KONTO", "FORTECKN", "LEV"))
            {
                data.AddAccountsAndSupplier();
                var translation = new AccountTranslation(data.Factory, data.FiscalYears(), data.Company, data.Path);

                // 5010 and its second number 5011 map to each other, and 1930 translates to
                // itself.
                Assert.AreEqual("5011", translation.TranslateToP("5010"));
                Assert.AreEqual("5010", translation.TranslateToI("5011"));
                Assert.AreEqual("1930", translation.TranslateToP("1930"));
                Assert.IsTrue(translation.PExists("5011"));
            }
        }
    }
}
