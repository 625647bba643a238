/*
 * Exercises record positioning and table metadata on a KONTO table made fresh in a temp folder.
 * One test saves a position as an anchor and as a unique record reference and returns to it after
 * the cursor has moved; another checks that a write changes the timestamp seen through a second,
 * read-only handle; the last reads index and field information from both the typed wrapper and its
 * base table.
 */
using FendafenDatabase;
using FendafenInterface;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Fendafen.Tests
{
	[TestClass]
	public class AnchorAndInfoTest
	{
		/// <summary>
		/// Each insert must report OK, so a failed setup stops the test here rather than in a later
		/// assertion.
		/// </summary>
		static void Add(IWritingTable<KONTO> konto, string nr)
		{
			konto.SetNewCurrentRecord(new KONTO { Kontonr1 = nr });
			Assert.AreEqual(TA_STATUS.OK, konto.NyPost());
		}

		[TestMethod]
		public void AnchorsAndUniqueReferencesFindTheirRecord()
		{
			using (var tables = new TestTables("KONTO"))
			using (var konto = new TableFactory().CreateInstance<KONTO>(tables.Dir))
			{
				Add(konto, "1930");
				// The anchor and the reference are both taken while 1930 is the current record.
				var ankare = konto.FastAnkare();
				var referens = konto.HemtaUnikPostreferens();
				Add(konto, "2440");
				// Inserting 2440 moves the current record, so the anchor no longer matches it.
				Assert.IsFalse(konto.ErAnkareAktuell(ankare));

				Assert.AreEqual(TA_STATUS.OK, konto.SokAnkare(ankare));
				Assert.AreEqual("1930", konto.Current.Kontonr1);
				Assert.IsTrue(konto.ErAnkareAktuell(ankare));

				konto.Find("2440");
				// Starting from 2440, the stored reference leads back to 1930.
				konto.GaTillUnikPostreferens(referens);
				Assert.AreEqual("1930", konto.Current.Kontonr1);

				Assert.AreEqual(TA_STATUS.OK, konto.TaBortAnkare(ankare));
				// Once removed, the anchor can no longer be searched for.
				Assert.AreEqual(TA_STATUS.FANNS_EJ, konto.SokAnkare(ankare));
			}
		}

		[TestMethod]
		public void TheTimestampChangesAfterAWrite()
		{
			using (var tables = new TestTables("KONTO"))
			using (var konto = new TableFactory().CreateInstance<KONTO>(tables.Dir))
			using (var reader = new SnapshotTable<KONTO>(tables.Dir))
			{
				// The snapshot is a separate handle on the same file, so it sees the writer's
				// timestamp change without sharing the writer's state.
				var before = reader.GetBaseTable().HemtaTimestamp();
				Add(konto, "1930");
				Assert.AreNotEqual(before, reader.GetBaseTable().HemtaTimestamp());
				Assert.AreEqual(konto.HemtaTimestamp(), reader.GetBaseTable().HemtaTimestamp());
			}
		}

		/// <summary>
		/// The method is unsafe because the base table's FeltNamn is read with new string over what
		/// it returns.
		/// </summary>
		[TestMethod]
		public unsafe void TableAndFieldInformation()
		{
			using (var tables = new TestTables("KONTO"))
			using (var konto = new TableFactory().CreateInstance<KONTO>(tables.Dir))
			{
				var table = konto.GetBaseTable();
				Assert.AreEqual("KONTO", konto.Tabnamn());
				// The wrapper reports counts and orders as uint, the base table as int, hence 3u
				// here and 3 on the base table.
				Assert.AreEqual(3u, konto.AntalIndex());
				Assert.AreEqual(1u, konto.AktuellOrdning());
				// Changing order on the base table is seen through the wrapper as well.
				table.BytOrdning(3);
				Assert.AreEqual(3, table.AktuellOrdning());
				Assert.IsTrue(konto.IndexUnikt(1));
				Assert.IsFalse(konto.IndexUnikt(3));
				var motkonto = konto.FeltNummer("MOTKONTO");
				// The first field of index 3 is MOTKONTO, which is why index 3 allows duplicates
				// in the unique-index test.
				Assert.AreEqual(motkonto, konto.IndexFelt(3, 1));
				// The lookup accepted "MOTKONTO", while the stored name is "Motkonto".
				Assert.AreEqual("Motkonto", konto.FeltNamn(motkonto));
				Assert.AreEqual("Motkonto", new string(table.FeltNamn(motkonto)));
				Assert.AreEqual(10u, konto.FeltLengd(motkonto));
				Assert.AreEqual(1, konto.FeltTyp(motkonto), "streng");
				// 0 is the answer for a field name the table lacks.
				Assert.AreEqual(0, konto.FeltNummer("Saknas"));
				Assert.AreEqual((uint) table.AntalFelt(), konto.AntalFelt());
				Assert.AreEqual(0u, konto.Versionsnr());
			}
		}
	}
}
