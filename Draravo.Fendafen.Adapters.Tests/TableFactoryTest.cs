/*
 * Tests the table factory and its readers directly. A missing table file throws only when the
 * caller asks for that, and a reader reopens its file on each read, so it sees rows written later
 * through a separate writer. A repository copies a table into the company's snapshot folder, and
 * the caching factory hands back one reader per path that still follows the file.
 */
using System.IO;
using System.Linq;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Fendafen.Adapters.Tests
{
    [TestClass]
    public class TableFactoryTest
    {
        [TestMethod]
        public void MissingTableThrowsOnlyWhenAskedAndTimeStampFollowsWrites()
        {
            using (var data = new TestDataRoot("KST"))
            {
                Assert.ThrowsException<FileNotFoundException>(() => data.Factory.CreateDraravoTable(data.Table("LEV"), true));
                // With throwIfMissing false the factory returns a reader anyway, and a reader of a
                // missing file yields no rows.
                Assert.AreEqual(0, data.Factory.CreateDraravoTable(data.Table("LEV"), false).Rows().Count());

                var kst = data.Factory.CreateDraravoTable(data.Table("KST"), true);
                var before = kst.TimeStamp;
                // Row 200 has no Kstnamn, so it is the one row GetRows(null, "Kstnamn") returns,
                // because a null id selects rows whose column is null.
                data.Add("KST", TestDataRoot.Row("Kstnr", "100", "Kstnamn", "Kontor"), TestDataRoot.Row("Kstnr", "200"));

                // The reader was created before the write, but TimeStamp reopens the file, so it
                // reflects the new rows.
                Assert.AreNotEqual(before, kst.TimeStamp);
                Assert.AreEqual("200", kst.GetRows(null, "Kstnamn").Single()["Kstnr"]);
                Assert.AreEqual("Kontor", kst.GetRows("100", "Kstnr").Single()["Kstnamn"]);
            }
        }

        [TestMethod]
        public void SyncronizeTableCopiesTheTableToTheSnapshotFolder()
        {
            using (var data = new TestDataRoot("KST"))
            {
                data.Add("KST", TestDataRoot.Row("Kstnr", "100", "Kstnamn", "Kontor"));
                var costPools = new CostPoolRepository(data.Path, data.Factory, data.FiscalYears(), new FileIO(), data.Log, new JitMaker());
                var snapshot = new SnapshotCompany(data.Company);
                // A snapshot company's missing table reads as empty.
                Assert.AreEqual(0, costPools.GetAll(snapshot).Count);

                costPools.SyncronizeTable(data.Company, snapshot);

                Assert.IsTrue(File.Exists(Path.Combine(data.CompanyPath, "snapshot", "KST.EXD")));
                var fresh = new CostPoolRepository(data.Path, data.Factory, data.FiscalYears(), new FileIO(), data.Log, new JitMaker());
                Assert.AreEqual("Kontor", fresh.GetAll(snapshot).Single().Name);
            }
        }

        [TestMethod]
        public void CachingFactoryRereadsAfterAWrite()
        {
            using (var data = new TestDataRoot("KST"))
            {
                var caching = new CachingDraravoTableFactory(data.Factory);
                var kst = caching.CreateDraravoTable(data.Table("KST"), true);
                Assert.AreEqual(0, kst.Rows().Count());

                data.Add("KST", TestDataRoot.Row("Kstnr", "100"));

                // The same reader object is handed back, and because each Rows call reopens the
                // file it now sees row 100.
                Assert.AreSame(kst, caching.CreateDraravoTable(data.Table("KST"), true));
                Assert.AreEqual("100", kst.Rows().Single()["Kstnr"]);
            }
        }
    }
}
