/*
 * Tests the transaction layer against real tables. A commit that fails on one table must leave
 * every table it touched unchanged. A table locked by one started transaction keeps a second
 * transaction from starting until the first one ends.
 */
using System;
using System.Linq;
using Draravo.Repositories.Fendafen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Fendafen.Adapters.Tests
{
    [TestClass]
    public class TransactionTest
    {
        [TestMethod]
        public void AFailedCommitLeavesEveryTableAsItWas()
        {
            using (var data = new TestDataRoot("VER", "LEVFAKT", "PERSALDO"))
            {
                var levfakt = TestDataRoot.Row("Serie", 5101, "Anknr", 1, "Ankdat", new DateTime(2024, 2, 1));
                // LEVFAKT already holds the invoice that the transaction will try to add again.
                data.Add("LEVFAKT", levfakt);
                var balance = TestDataRoot.Row("Kontonr", "5010", "Metadim", 4, "Dim", (int) PersaldoDim.Account, "Spec", null, "Period", 12402);
                // The three queued writes are checked only after the commit fails.
                var transaction = new Transaction(data.CreateTransactionAdapter, data.Factory, data.Log);
                transaction.AddRowToTable(data.Table("VER"), TestDataRoot.Row("Rekar", 12401, "Serie", 5101, "Vernr", 1));
                transaction.Update(data.Table("PERSALDO"), balance, (write, row) => write(row),
                    TestDataRoot.Row("Kontonr", "5010", "Metadim", 4, "Dim", (int) PersaldoDim.Account, "Period", 12402, "Dsaldo", 10.0), "5010", DateTime.Now);
                // The same invoice number again: the unique index refuses it and the commit is rolled back.
                transaction.AddRowToTable(data.Table("LEVFAKT"), levfakt);

                Assert.ThrowsException<FendafenException>(() => transaction.Commit());

                // VER and PERSALDO started empty, so any row here could only have come from the
                // rolled-back commit.
                Assert.AreEqual(0, data.Rows("VER").Count);
                Assert.AreEqual(0, data.Rows("PERSALDO").Count);
                Assert.AreEqual(1, data.Rows("LEVFAKT").Count);
            }
        }

        [TestMethod]
        public void StartIsFalseWhileAnotherTransactionHoldsTheTable()
        {
            // Two writers open the same VER file, and each one joins its own adapter.
            using (var data = new TestDataRoot("VER"))
            using (var first = data.Factory.CreateDraravoTableForWriting(data.Table("VER")))
            using (var second = data.Factory.CreateDraravoTableForWriting(data.Table("VER")))
            {
                var holder = data.CreateTransactionAdapter;
                var waiter = data.CreateTransactionAdapter;
                first.AddToTransaction(holder);
                second.AddToTransaction(waiter);
                Assert.IsTrue(holder.Start());
                first.Add(TestDataRoot.Row("Rekar", 12401, "Serie", 1, "Vernr", 1));

                // The holder's lock keeps the waiter from starting, and Start reports this by
                // returning false rather than by throwing.
                Assert.IsFalse(waiter.Start());

                holder.Avsluta();
                Assert.IsTrue(waiter.Start());
                second.Add(TestDataRoot.Row("Rekar", 12401, "Serie", 1, "Vernr", 2));
                waiter.Avbryt();
                // Only the holder's Vernr 1 survives: its write was kept after Avsluta, and the
                // waiter's write was dropped by Avbryt.
                Assert.AreEqual(1, data.Rows("VER").Single()["Vernr"]);
            }
        }
    }
}
