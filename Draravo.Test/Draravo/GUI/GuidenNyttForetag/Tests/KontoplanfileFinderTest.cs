/*
 * Unit tests for KontoplanfileFinder that swap its file listing and context for FakeItEasy fakes,
 * so no real folder is read. Each test makes the fake FilesInFolder return a fixed set of FileInfo
 * objects, builds a finder and checks what KontoplanFiles yields. The fixtures expect .kpl files
 * to be kept in any letter case and other extensions to be dropped.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using FakeItEasy;
using Draravo.GUI.GuidenNyttForetag.Utils;
using Draravo.ServiceLayer.Domain.Interfaces;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.GUI.GuidenNyttForetag.Tests {
    [TestClass]
    public class KontoplanfileFinderTest {

        private IFileEnumerator FakeFileEnumerator { get; set; }
        private IDraravoContext FakeDraravoContext { get; set; }

        /// <summary>
        /// MSTest runs this before every test method, so each test gets fresh fakes and no
        /// configured call carries over from one test to the next.
        /// </summary>
        [TestInitialize]
        public void OnSetup() {
            FakeFileEnumerator = A.Fake<IFileEnumerator>();
            FakeDraravoContext = A.Fake<IDraravoContext>();
        }

       [TestMethod]
       public void KontoplanFiles_FindTwoCorrectKontoplanFiles() {
            // A<string>.Ignored makes the fake answer with the same list whatever folder the
            // finder asks for, so the result does not depend on the path it builds.
            A.CallTo(() => FakeFileEnumerator.FilesInFolder(A<string>.Ignored)).Returns(TwoSingleProperKontoplanFiles());
            A.CallTo(() => FakeDraravoContext.FactoryDataPath).Returns("");

            KontoplanfileFinder kontoplanFinder = new KontoplanfileFinder(FakeFileEnumerator, FakeDraravoContext);
            Assert.AreEqual(2, kontoplanFinder.KontoplanFiles().Count());
        }

        [TestMethod]
        public void KontoplanFiles_FindZeroKontoplanFiles() {
            A.CallTo(() => FakeFileEnumerator.FilesInFolder(A<string>.Ignored)).Returns(ThreeNotKontoplanFiles());
            A.CallTo(() => FakeDraravoContext.FactoryDataPath).Returns("");

            KontoplanfileFinder kontoplanFinder = new KontoplanfileFinder(FakeFileEnumerator, FakeDraravoContext);
            Assert.AreEqual(0, kontoplanFinder.KontoplanFiles().Count());
        }

        [TestMethod]
        public void KontoplanFiles_FindTwoCorrectKontoplanFiles_InAMix() {
            A.CallTo(() => FakeFileEnumerator.FilesInFolder(A<string>.Ignored)).Returns(TwoSingleProperKontoplanFiles_And_ThreeNotKontoplanFiles());
            A.CallTo(() => FakeDraravoContext.FactoryDataPath).Returns("");
            // Checks the fixture itself: there are five inputs, so the later count of 2 proves
            // that three were filtered out.
            Assert.AreEqual( 5, TwoSingleProperKontoplanFiles_And_ThreeNotKontoplanFiles().Count() );

            KontoplanfileFinder kontoplanFinder = new KontoplanfileFinder(FakeFileEnumerator, FakeDraravoContext);
            List<FileInfo> foundFileInfo = kontoplanFinder.KontoplanFiles().ToList();
            Assert.AreEqual(2, foundFileInfo.Count());
            // Rules out the finder returning the same proper file twice, which the matching loop
            // below would not catch on its own.
            Assert.AreNotEqual(foundFileInfo[0].FullName, foundFileInfo[1].FullName);

            var properFiles = TwoSingleProperKontoplanFiles();
            foreach (FileInfo foundFile in foundFileInfo) { // Much weaker than Assert.AreEqual(TwoSingleProperKontoplanFiles(), foundFiles);
                                                            // When we in this test is using file names, and its not the structure of the list that matters.
                bool found = false;
                foreach (FileInfo realFile in properFiles) {
                    // CompareTo returns 0 for equal strings, so each found file must have the full
                    // path of one proper file, in any order.
                    if (realFile.FullName.CompareTo(foundFile.FullName) == 0) {
                        found = true;
                    }
                }
                if (!found) {
                    Assert.Fail();
                }
            }
        }

        private IEnumerable<FileInfo> TwoSingleProperKontoplanFiles() {
            FileInfo kontoplanFile1 = new FileInfo(@"W:\TestingTesting\proper.kpl");
            // The mixed-case .KpL extension means the finder is expected to match the extension
            // without regard to case.
            FileInfo kontoplanFile2 = new FileInfo(@"W:\TestingTesting\alsoAProper.KpL");
            return new FileInfo[] { kontoplanFile1, kontoplanFile2 };
        }

        private IEnumerable<FileInfo> ThreeNotKontoplanFiles() {
            var notK0 = new FileInfo(@"W:\TestingTesting\notAKontoplanFile0.not");
            // The .kkk extension starts with the same letter as kpl but must still be rejected.
            var notK1 = new FileInfo(@"W:\TestingTesting\notAKontoplanFile1.kkk");
            var notK2 = new FileInfo(@"W:\TestingTesting\notAKontoplanFile2.not");
            return new FileInfo[] { notK0, notK1, notK2 };
        }

        private IEnumerable<FileInfo> TwoSingleProperKontoplanFiles_And_ThreeNotKontoplanFiles() {
            return TwoSingleProperKontoplanFiles().Concat(ThreeNotKontoplanFiles());
        }
    }
}
