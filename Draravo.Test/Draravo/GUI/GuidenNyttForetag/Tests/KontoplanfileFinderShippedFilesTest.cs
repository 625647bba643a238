/*
 * Checks that the chart finder, wired to the real file enumerator, finds the charts shipped in the
 * output folder's FactoryData, and that it throws when the Standardkontoplaner subfolder is
 * missing. Only the context's FactoryDataPath is faked, so every file access is real.
 */
using System;
using System.IO;
using System.Linq;
using FakeItEasy;
using Draravo.GUI.GuidenNyttForetag.Utils;
using Draravo.ServiceLayer.Domain.Interfaces;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.GUI.GuidenNyttForetag.Tests {
    /// <summary>
    /// KontoplanfileFinder with the real FileEnumerator, as the wizard's kernel binds them, over
    /// the factory data that Draravo.ServiceLayer.Domain ships (copied to the output folder).
    /// </summary>
    [TestClass]
    public class KontoplanfileFinderShippedFilesTest {

        /// <summary>
        /// The fake context answers only FactoryDataPath, which the finder needs to locate the
        /// charts.
        /// </summary>
        private static KontoplanfileFinder FinderOver(string factoryDataPath) {
            var context = A.Fake<IDraravoContext>();
            A.CallTo(() => context.FactoryDataPath).Returns(factoryDataPath);
            return new KontoplanfileFinder(new FileEnumerator(), context);
        }

        [TestMethod]
        public void KontoplanFiles_ListsTheShippedCharts() {
            // BaseDirectory is the test output folder, where the shipped FactoryData is copied.
            var factoryDataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FactoryData");

            // Sorting by name makes the assertion independent of the order the file system lists
            // the files in.
            var names = FinderOver(factoryDataPath).KontoplanFiles().Select(f => f.Name).OrderBy(n => n).ToArray();

            CollectionAssert.AreEqual(new[] { "BAS2026.kpl", "BAS2026K1.kpl" }, names);
        }

        [TestMethod]
        public void KontoplanFiles_WithoutAStandardkontoplanerFolder_Throws() {
            // A fresh empty folder with no Standardkontoplaner subfolder.
            var factoryDataPath = Path.Combine(Path.GetTempPath(), "KontoplanfileFinderTest_" + Guid.NewGuid());
            Directory.CreateDirectory(factoryDataPath);
            try {
                // ToList forces the enumeration, so the exception surfaces whether the finder
                // reads eagerly or only when iterated.
                Assert.ThrowsException<DirectoryNotFoundException>(() => FinderOver(factoryDataPath).KontoplanFiles().ToList());
            }
            finally {
                // The finally deletes the temp folder even when the assertion fails.
                Directory.Delete(factoryDataPath, true);
            }
        }
    }
}
