/*
 * Tests Transaction, which queues rows to add and updates to apply per table file, then writes
 * them all on Commit under one lock taken through an IDraravoTransactionAdapter. The adapter, the
 * factory, the VER and PERSALDO tables and the Sleeper are fresh fakes before each test, so call
 * counts start at zero. Commit retries Start with a Sleep between tries. It then opens each table
 * for writing, joins it to the transaction and writes its rows. It ends with Avsluta on success or
 * Avbryt after a failed write, and disposes the tables in both cases.
 */
namespace Draravo.Database.Database.Tests
{
    using System;

    using FakeItEasy;

    using global::Draravo.Model;
    using global::Draravo.Repositories.Fendafen;

    using log4net;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class TransactionTest
    {
        private IDraravoTransactionAdapter _adapter;
        private IDraravoTableFactory _factory;
        private IWritingDraravoTable _ver;
        private IWritingDraravoTable _persaldo;
        private Sleeper _sleeper;
        private Transaction _transaction;

        [TestInitialize]
        public void OnSetup()
        {
            _adapter = A.Fake<IDraravoTransactionAdapter>();
            _factory = A.Fake<IDraravoTableFactory>();
            _ver = A.Fake<IWritingDraravoTable>();
            _persaldo = A.Fake<IWritingDraravoTable>();
            A.CallTo(() => _factory.CreateDraravoTableForWriting("VER.EXD")).Returns(_ver);
            A.CallTo(() => _factory.CreateDraravoTableForWriting("PERSALDO.EXD")).Returns(_persaldo);
            // Faking Sleeper means retries cost no real waiting and the sleeps can be counted.
            _sleeper = A.Fake<Sleeper>();
            _transaction = new Transaction(_adapter, _factory, LogManager.GetLogger(typeof(TransactionTest)), _sleeper);
        }

        [TestMethod]
        public void Commit_WritesTheRowsPerTableUnderOneLock_RetryingTheLock()
        {
            var row1 = new DraravoRow { ["Vernr"] = 1 };
            var row2 = new DraravoRow { ["Vernr"] = 2 };
            var rowToInsert = new DraravoRow { ["Kontonr"] = "2440" };
            // Start fails twice before succeeding, so Commit must sleep twice and then carry on.
            A.CallTo(() => _adapter.Start()).ReturnsNextFromSequence(false, false, true);
            // Update reports 0 rows for account 2440, which is the no-match case checked by the
            // assertion on Add below.
            A.CallTo(() => _persaldo.Update(A<DraravoRow>._, A<UpdateAction>._, "2440", A<DateTime>._)).Returns(0);

            _transaction.AddRowToTable("VER.EXD", row1);
            _transaction.AddRowToTable("VER.EXD", row2);
            _transaction.Update("PERSALDO.EXD", new DraravoRow(), (write, found) => { }, rowToInsert, "2440", new DateTime(2024, 3, 1));
            _transaction.Commit();

            A.CallTo(() => _sleeper.Sleep()).MustHaveHappenedTwiceExactly();
            // The VER rows are written after the table joins the transaction, in the order they
            // were queued, and before Avsluta ends the lock.
            A.CallTo(() => _ver.AddToTransaction(_adapter)).MustHaveHappenedOnceExactly()
                .Then(A.CallTo(() => _ver.Add(row1)).MustHaveHappenedOnceExactly())
                .Then(A.CallTo(() => _ver.Add(row2)).MustHaveHappenedOnceExactly())
                .Then(A.CallTo(() => _adapter.Avsluta()).MustHaveHappenedOnceExactly());
            // An update that matches no row inserts the prepared row.
            A.CallTo(() => _persaldo.Add(rowToInsert)).MustHaveHappenedOnceExactly();
            A.CallTo(() => _ver.Dispose()).MustHaveHappenedOnceExactly();
            // A successful commit never rolls back.
            A.CallTo(() => _adapter.Avbryt()).MustNotHaveHappened();
        }

        [TestMethod]
        public void Commit_RollsBackWhenAWriteFails_AndFailsWhenTheLockIsNeverGot()
        {
            // The lock is obtained at once, so the failure comes from the write and not from
            // locking.
            A.CallTo(() => _adapter.Start()).Returns(true);
            A.CallTo(() => _ver.Add(A<DraravoRow>._)).Throws(new WriteOperationFailedException("VER.EXD"));
            _transaction.AddRowToTable("VER.EXD", new DraravoRow());

            Assert.ThrowsException<WriteOperationFailedException>(() => _transaction.Commit());
            // The failed write is rolled back with Avbryt, never ended with Avsluta, and the
            // exception reaches the caller.
            A.CallTo(() => _adapter.Avbryt()).MustHaveHappenedOnceExactly();
            A.CallTo(() => _adapter.Avsluta()).MustNotHaveHappened();
            A.CallTo(() => _ver.Dispose()).MustHaveHappenedOnceExactly();

            // With Start always false, the second Commit gives up with DraravoLockFailedException.
            // It still opened VER again, as the second Dispose shows.
            A.CallTo(() => _adapter.Start()).Returns(false);
            Assert.ThrowsException<DraravoLockFailedException>(() => _transaction.Commit());
            // The first commit's one start, then the first try and twelve retries.
            A.CallTo(() => _adapter.Start()).MustHaveHappened(14, Times.Exactly);
            A.CallTo(() => _ver.Dispose()).MustHaveHappenedTwiceExactly();
        }
    }
}
