/*
 * Exercises the typed Find helpers on five table types, a duplicate key refused by a unique index,
 * and the search conditions relative to a key. Each test creates empty tables in a temp folder,
 * inserts records, then checks the status returned and the record left current. The last test only
 * checks that Entity Framework can build a model from FOTRANS's mapping.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using FendafenDatabase;
using FendafenInterface;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Fendafen.Tests
{
	[TestClass]
	public class FindExtensionsTest
	{
		/// <summary>
		/// Sets the record to insert, then asserts the insert returned OK.
		/// </summary>
		static void Add<T>(IWritingTable<T> table, T record)
		{
			table.SetNewCurrentRecord(record);
			Assert.AreEqual(TA_STATUS.OK, table.NyPost());
		}

		[TestMethod]
		public void EachHelperFindsItsRecord()
		{
			using (var tables = new TestTables("KONTO", "PERSALDO", "VER", "LEVFAKT", "KUNDFAKT"))
			{
				var factory = new TableFactory();
				using (var konto = factory.CreateInstance<KONTO>(tables.Dir))
				{
					Add(konto, new KONTO { Kontonr1 = "1930", Namn = "Bank", Motkonto = "2440" });
					Add(konto, new KONTO { Kontonr1 = "3010", Namn = "Försäljning", Motkonto = "1510" });
					Assert.AreEqual(TA_STATUS.OK, konto.Find("1930"));
					Assert.AreEqual("Bank", konto.Current.Namn);
					// FindMotkonto searches on the counter-account field, so it lands on 3010,
					// whose Motkonto is 1510.
					Assert.AreEqual(TA_STATUS.OK, konto.FindMotkonto("1510"));
					Assert.AreEqual("3010", konto.Current.Kontonr1);
					Assert.AreEqual(TA_STATUS.FANNS_EJ, konto.Find("9999"));
					// A failed Find leaves no current record; the cast reaches CurrentRecord,
					// which the interface does not show.
					Assert.IsNull(((WritingTable<KONTO>) konto).CurrentRecord);
				}

				using (var persaldo = factory.CreateInstance<PERSALDO>(tables.Dir))
				{
					// PERSALDO is found by the full five-part key of account, dim, spec, period
					// and metadim.
					Add(persaldo, new PERSALDO { Kontonr = "1930", Dim = PERSALDO.DIM.DIM_HUVUDKONTO, Spec = "", Period = 1, Metadim = PERSALDO.METADIM.LOPANDE, Dsaldo = 100.5m });
					Add(persaldo, new PERSALDO { Kontonr = "1930", Dim = PERSALDO.DIM.DIM_HUVUDKONTO, Spec = "", Period = 2, Metadim = PERSALDO.METADIM.LOPANDE, Ksaldo = 20m });
					Assert.AreEqual(TA_STATUS.OK, persaldo.Find("1930", PERSALDO.DIM.DIM_HUVUDKONTO, "", 2, PERSALDO.METADIM.LOPANDE));
					Assert.AreEqual(20m, persaldo.Current.Ksaldo);
					// Changing only the dim is enough to miss the record.
					Assert.AreEqual(TA_STATUS.FANNS_EJ, persaldo.Find("1930", PERSALDO.DIM.DIM_KST, "", 2, PERSALDO.METADIM.LOPANDE));
				}

				using (var ver = factory.CreateInstance<VER>(tables.Dir))
				{
					// Inserted as 3, 1, 2, so FindFirst and FindLast prove they follow key order,
					// not insert order.
					foreach (var nr in new[] { 3, 1, 2 })
						Add(ver, new VER { Rekar = 1, Serie = 1, Vernr = nr, Datum = new DateTime(2024, 1, nr), Text = "V" + nr });
					// A record in series 2 sits right after series 1, so FindLast(1, 1) must stop
					// at the end of series 1 and not return Vernr 9.
					Add(ver, new VER { Rekar = 1, Serie = 2, Vernr = 9, Datum = new DateTime(2024, 2, 1) });
					Assert.AreEqual(TA_STATUS.OK, ver.FindFirst(1, 1));
					Assert.AreEqual(1, ver.Current.Vernr);
					Assert.AreEqual(TA_STATUS.OK, ver.FindLast(1, 1));
					Assert.AreEqual(3, ver.Current.Vernr);
					Assert.AreEqual(TA_STATUS.OK, ver.Find(new RSV(1, 1, 2)));
					Assert.AreEqual("V2", ver.Current.Text);
					// Series 3 has no records.
					Assert.AreEqual(TA_STATUS.FANNS_EJ, ver.FindFirst(1, 3));
				}

				using (var levfakt = factory.CreateInstance<LEVFAKT>(tables.Dir))
				{
					Add(levfakt, new LEVFAKT { Serie = 1, Anknr = 10, Faktnr = "A", Faktbel = 125.50m });
					Add(levfakt, new LEVFAKT { Serie = 1, Anknr = 11, Faktnr = "B" });
					Assert.AreEqual(TA_STATUS.OK, levfakt.FindFirst(1));
					Assert.AreEqual(125.50m, levfakt.Current.Faktbel);
					Assert.AreEqual(TA_STATUS.OK, levfakt.FindLast(1));
					Assert.AreEqual("B", levfakt.Current.Faktnr);
					Assert.AreEqual(TA_STATUS.OK, levfakt.Find(1, 10));
					Assert.AreEqual("A", levfakt.Current.Faktnr);
				}

				using (var kundfakt = factory.CreateInstance<KUNDFAKT>(tables.Dir))
				{
					// Inserted as 7 then 5, yet FindFirst gives 5, so the order comes from the
					// invoice number.
					Add(kundfakt, new KUNDFAKT { Serie = 1, Faktnr = 7 });
					Add(kundfakt, new KUNDFAKT { Serie = 1, Faktnr = 5 });
					Assert.AreEqual(TA_STATUS.OK, kundfakt.FindFirst(1));
					Assert.AreEqual(5, kundfakt.Current.Faktnr);
					Assert.AreEqual(TA_STATUS.OK, kundfakt.FindLast(1));
					Assert.AreEqual(7, kundfakt.Current.Faktnr);
				}
			}
		}

		[TestMethod]
		public void ADuplicateInAUniqueIndexIsRefused()
		{
			using (var tables = new TestTables("KONTO"))
			using (var konto = new TableFactory().CreateInstance<KONTO>(tables.Dir))
			{
				Add(konto, new KONTO { Kontonr1 = "1930" });
				// Two records may share Motkonto 2440 because index 3, on Motkonto, is not unique.
				Add(konto, new KONTO { Kontonr1 = "1940", Motkonto = "2440" });
				Add(konto, new KONTO { Kontonr1 = "1950", Motkonto = "2440" });

				konto.SetNewCurrentRecord(new KONTO { Kontonr1 = "1930", Namn = "Igen" });
				Assert.AreEqual(TA_STATUS.EJ_UNIK, konto.NyPost());
				// Dublettindex names the index that refused the key: index 1, the unique one on
				// the account number.
				Assert.AreEqual(1u, konto.Dublettindex());

				Assert.AreEqual(TA_STATUS.OK, konto.Find("1940"));
				// Changing the key of an existing record and updating it is refused in the same
				// way as inserting it.
				konto.Current.Kontonr1 = "1930";
				Assert.AreEqual(TA_STATUS.EJ_UNIK, konto.Uppdatera());
			}
		}

		[TestMethod]
		public void ConditionsBeforeAndAfterAKey()
		{
			using (var tables = new TestTables("KONTO"))
			using (var konto = new TableFactory().CreateInstance<KONTO>(tables.Dir))
			{
				foreach (var nr in new[] { "1910", "1930", "2440" })
					Add(konto, new KONTO { Kontonr1 = nr });
				// Returns the account number found, or null when the search fails.
				Func<TA_SOKVILLK, string> find = villk => konto.Find("1930", villk) == TA_STATUS.OK ? konto.Current.Kontonr1 : null;
				// Around key 1930 in 1910, 1930, 2440: the last smaller is 1910, the first larger
				// is 2440, and the two inclusive conditions both stop on 1930 itself.
				Assert.AreEqual("1910", find(TA_SOKVILLK.SISTA_MINDRE));
				Assert.AreEqual("1930", find(TA_SOKVILLK.SISTA_MINDRE_LIKA));
				Assert.AreEqual("2440", find(TA_SOKVILLK.FORSTA_STORRE));
				Assert.AreEqual("1930", find(TA_SOKVILLK.FORSTA_STORRE_LIKA));
				// Nothing lies after the last key.
				Assert.AreEqual(TA_STATUS.FANNS_EJ, konto.Find("2440", TA_SOKVILLK.FORSTA_STORRE));
				Assert.AreEqual(TA_STATUS.OK, konto.Find("1910", TA_SOKVILLK.FORSTA_STORRE));
				// The FORSTA_STORRE search from 1910 stopped on 1930, so reading the next record
				// gives 2440.
				Assert.AreEqual(TA_STATUS.OK, konto.LesPost(TA_RIKTNING.NESTA), "a search sets the order the cursor walks in");
				Assert.AreEqual("2440", konto.Current.Kontonr1);
			}
		}

		[TestMethod]
		public void FotransKeyColumnsBuildAnEntityModel()
		{
			var builder = new DbModelBuilder();
			builder.Entity<FOTRANS>();
			// The provider name and manifest token let Build run without a database connection.
			Assert.IsNotNull(builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008")));
		}
	}
}
