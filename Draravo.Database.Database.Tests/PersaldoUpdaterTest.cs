/*
 * Tests PersaldoUpdater, which turns one account coding and a balance dimension into three things.
 * It builds a filter that finds the matching PERSALDO row, a row to insert when none matches, and
 * an update for a found row. A positive amount goes to Dsaldo and a negative one to Ksaldo.
 */
namespace Draravo.Database.Database.Tests
{
    using System;

    using global::Draravo.Model;
    using global::Draravo.Repositories.Fendafen;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class PersaldoUpdaterTest
    {
        private static readonly IAccount Account = new Account { Id = "4010", Name = "Inköp" };

        [TestMethod]
        public void PersaldoUpdater_BuildsFilterRowToInsertAndUpdateForACodingAndDimension()
        {
            var debit = new PersaldoUpdater(new AccountCoding(Account, 1200m, 1200m, new DateTime(2024, 3, 15)), PersaldoDim.CostPool, "K10");

            var filter = debit.Filter;
            Assert.AreEqual("4010", filter["Kontonr"]);
            Assert.AreEqual(4, filter["Metadim"]);
            Assert.AreEqual((int) PersaldoDim.CostPool, filter["Dim"]);
            Assert.AreEqual("K10", filter["Spec"]);
            // The coding date, 15 March 2024, becomes period 12403, the same form as REKAR's
            // Start_man values.
            Assert.AreEqual(12403, filter["Period"]);

            var rowToInsert = debit.RowToInsert;
            // The inserted row carries the filter's columns, so a later lookup with the same
            // filter finds it.
            Assert.IsTrue(filter.Matches(rowToInsert));
            Assert.AreEqual(1200.0, rowToInsert["Dsaldo"]);
            Assert.AreEqual(0.0, rowToInsert["Ksaldo"]);

            // A credit coding raises Ksaldo of the found row before the row is written.
            var credit = new PersaldoUpdater(new AccountCoding(Account, -250m, -250m, new DateTime(2024, 3, 15)), PersaldoDim.Account, null);
            var found = new DraravoRow { ["Dsaldo"] = 100.0, ["Ksaldo"] = 50.0 };
            DraravoRow written = null;
            // The write callback receives the found row itself, already changed in place.
            credit.Update(row => written = row, found);
            Assert.AreSame(found, written);
            Assert.AreEqual(100.0, found["Dsaldo"]);
            // Ksaldo was 50 and the credit adds 250, giving 300, while Dsaldo stays at 100.
            Assert.AreEqual(300.0, found["Ksaldo"]);
        }
    }
}
