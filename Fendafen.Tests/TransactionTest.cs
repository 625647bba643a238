/*
 * Tests the readers and the transaction wrapper on temp tables. Records are written through
 * TableFactory handles and read back through LazyLoadedTable and SnapshotTable, which open the
 * table themselves and enumerate it in key order. The transaction tests lock tables, start, write,
 * and then commit or abort, checking afterwards with new readers what reached the files; the last
 * one shows a start failing while another handle holds the table lock.
 */
using System;
using System.Linq;
using FendafenDatabase;
using FendafenInterface;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Fendafen.Tests
{
	[TestClass]
	public class TransactionTest
	{
		static void Add<T>(IWritingTable<T> table, T record)
		{
			table.SetNewCurrentRecord(record);
			Assert.AreEqual(TA_STATUS.OK, table.NyPost());
		}

		/// <summary>
		/// A fresh reader on each call, so it sees what is on disk now, not a cached result.
		/// </summary>
		static string[] Konton(string dir)
		{
			return new LazyLoadedTable<KONTO>(dir).Select(k => k.Kontonr1).ToArray();
		}

		static int[] Verifikat(string dir)
		{
			// The snapshot is disposed right after reading so it holds no handle open.
			using (var ver = new SnapshotTable<VER>(dir))
				return ver.Select(v => v.Vernr).ToArray();
		}

		[TestMethod]
		public void SnapshotAndLazyLoadedTablesEnumerate()
		{
			using (var tables = new TestTables("KONTO"))
			{
				using (var konto = new TableFactory().CreateInstance<KONTO>(tables.Dir))
				{
					Add(konto, new KONTO { Kontonr1 = "2440" });
					Add(konto, new KONTO { Kontonr1 = "1930" });
				}
				var lazy = new LazyLoadedTable<KONTO>(tables.Dir);
				// Inserted as 2440 then 1930, both readers return them in key order.
				CollectionAssert.AreEqual(new[] { "1930", "2440" }, lazy.Select(k => k.Kontonr1).ToArray());
				using (var snapshot = new SnapshotTable<KONTO>(tables.Dir))
					CollectionAssert.AreEqual(new[] { "1930", "2440" }, snapshot.Select(k => k.Kontonr1).ToArray());
			}
		}

		[TestMethod]
		public void LazyLoadedTableReadsAgainAfterAFailedRead()
		{
			using (var tables = new TestTables("KONTO"))
			{
				// A raw table lets rows be written that the typed KONTO record could not hold.
				var konto = new BaseDraravoTable(tables.PathOf("KONTO"), false);
				konto.WriteRecordFromRow(new Draravo.Model.DraravoRow { ["Kontonr1"] = "1930", ["Momsrad"] = 0, ["Typ"] = 1, ["NK"] = 1, ["REkoll"] = 1 });
				Assert.AreEqual((ushort) TA_STATUS.OK, konto.NyPost());
				// A row without Momsrad cannot be read into KONTO's int property.
				konto.WriteRecordFromRow(new Draravo.Model.DraravoRow { ["Kontonr1"] = "2440", ["Momsrad"] = null });
				Assert.AreEqual((ushort) TA_STATUS.OK, konto.NyPost());
				konto.Close();

				var lazy = new LazyLoadedTable<KONTO>(tables.Dir);
				Assert.ThrowsException<InvalidCastException>(() => lazy.ToList());
				// The second enumeration throws again instead of returning a partly loaded result
				// from the failed first one.
				Assert.ThrowsException<InvalidCastException>(() => lazy.ToList());
			}
		}

		[TestMethod]
		public void CommitWritesBothTablesAndAbortLeavesBothUnchanged()
		{
			using (var tables = new TestTables("KONTO", "VER"))
			{
				var factory = new TableFactory();
				using (var konto = factory.CreateInstance<KONTO>(tables.Dir))
				using (var ver = factory.CreateInstance<VER>(tables.Dir))
				{
					using (var trans = new Transaction())
					{
						// Both tables are locked exclusively, and VER also gets the new-record
						// lock before it receives an insert.
						trans.Add(konto, TA_LASTYP.X_LAS);
						trans.Add(ver, TA_LASTYP.X_LAS);
						trans.AddNypostLås(ver);
						Assert.IsTrue(trans.Start());
						Add(konto, new KONTO { Kontonr1 = "1930" });
						Add(ver, new VER { Rekar = 1, Serie = 1, Vernr = 1 });
						// Avsluta commits, so new readers see both inserts.
						trans.Avsluta();
					}
					CollectionAssert.AreEqual(new[] { "1930" }, Konton(tables.Dir));
					CollectionAssert.AreEqual(new[] { 1 }, Verifikat(tables.Dir));

					using (var trans = new Transaction())
					{
						trans.Add(konto, TA_LASTYP.X_LAS);
						trans.Add(ver, TA_LASTYP.X_LAS);
						Assert.IsTrue(trans.Start());
						Add(konto, new KONTO { Kontonr1 = "2440" });
						Assert.AreEqual(TA_STATUS.OK, ver.Find(new RSV(1, 1, 1)));
						Assert.AreEqual(TA_STATUS.OK, ver.TaBort());
						// Avbryt undoes both the KONTO insert and the VER delete; the checks below
						// run after the handles are closed.
						trans.Avbryt();
					}
				}
				CollectionAssert.AreEqual(new[] { "1930" }, Konton(tables.Dir));
				CollectionAssert.AreEqual(new[] { 1 }, Verifikat(tables.Dir));
			}
		}

		[TestMethod]
		public void ALockedTableMakesStartFailWithAMessage()
		{
			using (var tables = new TestTables("KONTO"))
			{
				var factory = new TableFactory();
				using (var other = factory.CreateInstance<KONTO>(tables.Dir))
				using (var konto = factory.CreateInstance<KONTO>(tables.Dir))
				using (var trans = new Transaction())
				{
					// The other handle holds KONTO exclusively, so the transaction cannot take its
					// lock.
					Assert.AreEqual(TA_STATUS.OK, other.LasTab(TA_LASTYP.X_LAS));
					trans.Add(konto, TA_LASTYP.X_LAS);
					trans.AddNypostLås(konto);
					Assert.IsFalse(trans.Start());
					// The new-record lock taken for the failed start is released again.
					Assert.AreEqual(TA_STATUS.OK, other.LasNyPost());
					Assert.AreEqual(TA_STATUS.OK, other.LasUppNyPost());
					// The conflict message names the locked table.
					StringAssert.Contains(trans.LaskonfliktMeddelande(), "KONTO");
					konto.SetNewCurrentRecord(new KONTO { Kontonr1 = "1930" });
					// An insert outside the transaction is also refused while the lock is held.
					Assert.AreEqual(TA_STATUS.LAS_KONFLIKT, konto.NyPost());

					Assert.AreEqual(TA_STATUS.OK, other.LasUppTab());
					// Once the other handle unlocks, the same transaction object can start.
					Assert.IsTrue(trans.Start());
					trans.Avsluta();
				}
			}
		}
	}
}
