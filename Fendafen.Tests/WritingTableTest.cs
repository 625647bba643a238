/*
 * Checks the writing-table interface against a KONTO table file. Records added out of order come
 * back sorted when walked. An update and a delete still hold after the table is reopened, deleting
 * all records leaves it empty, and a missing table file throws. Add fills the record buffer and
 * then calls NyPost. Walk puts the cursor before the first record and reads forward until the
 * status is no longer OK.
 */
using System.Collections.Generic;
using System.IO;
using FendafenDatabase;
using FendafenInterface;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Fendafen.Tests
{
	[TestClass]
	public class WritingTableTest
	{
		static void Add(IWritingTable<KONTO> konto, string nr, string namn)
		{
			konto.SetNewCurrentRecord(new KONTO { Kontonr1 = nr, Namn = namn, Typ = TYPE.asset, Momsrad = 5 });
			Assert.AreEqual(TA_STATUS.OK, konto.NyPost());
		}

		static List<string> Walk(IWritingTable<KONTO> konto)
		{
			var result = new List<string>();
			// Setting the cursor to FORE makes the first NESTA read return the first record and
			// discards any position left by earlier calls.
			konto.SettCursor(TA_POSITION.FORE);
			while (konto.LesPost(TA_RIKTNING.NESTA) == TA_STATUS.OK)
				result.Add(konto.Current.Kontonr1 + " " + konto.Current.Namn);
			return result;
		}

		[TestMethod]
		public void AddWalkUpdateDeleteAndReopen()
		{
			using (var tables = new TestTables("KONTO"))
			{
				var factory = new TableFactory();
				using (var konto = factory.CreateInstance<KONTO>(tables.Dir))
				{
					Add(konto, "1930", "Bank");
					Add(konto, "1910", "Kassa");
					Add(konto, "2440", "Leverantörsskulder");
					// Records go in as 1930, 1910, 2440 but are read back as 1910, 1930, 2440.
					CollectionAssert.AreEqual(new[] { "1910 Kassa", "1930 Bank", "2440 Leverantörsskulder" }, Walk(konto));

					Assert.AreEqual(TA_STATUS.OK, konto.Find("1930"));
					konto.Current.Namn = "Företagskonto";
					Assert.AreEqual(TA_STATUS.OK, konto.Uppdatera());

					Assert.AreEqual(TA_STATUS.OK, konto.Find("1910"));
					Assert.AreEqual(TA_STATUS.OK, konto.TaBort());
					Assert.AreEqual("1930", konto.Current.Kontonr1, "the next record becomes current");
				}

				// Opening a new instance shows that the changes reached the file.
				using (var konto = factory.CreateInstance<KONTO>(tables.Dir))
				{
					CollectionAssert.AreEqual(new[] { "1930 Företagskonto", "2440 Leverantörsskulder" }, Walk(konto));
					Assert.AreEqual(TA_STATUS.OK, konto.Find("2440"));
					Assert.AreEqual(TYPE.asset, konto.Current.Typ);
					Assert.AreEqual(5, konto.Current.Momsrad);
					konto.TaBortAlla();
				}

				// After TaBortAlla, the reopened table walks zero records.
				using (var konto = factory.CreateInstance<KONTO>(tables.Dir))
					Assert.AreEqual(0, Walk(konto).Count);
			}
		}

		[TestMethod]
		public void AMissingTableFileThrowsFileNotFound()
		{
			using (var tables = new TestTables())
			{
				var e = Assert.ThrowsException<FileNotFoundException>(() => new TableFactory().CreateInstance<KONTO>(tables.Dir));
				StringAssert.EndsWith(e.FileName, "KONTO.exd");
			}
		}
	}
}
