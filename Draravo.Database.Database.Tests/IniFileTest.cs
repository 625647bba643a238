/*
 * Unit tests for an INI file wrapper that check a write then read round trip, that a write into a
 * missing folder returns false, that reading a missing file throws FileNotFoundException, and that
 * a missing section or key reads as an empty string. OnSetup builds both file paths before each
 * test under the user's Personal folder. Each read test writes its value first, so no test depends
 * on the order in which tests run.
 */
namespace Draravo.Database.Database.Tests
{
    using global::Draravo.Repositories.Fendafen;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using System;
    using System.IO;

    [TestClass]
    public class IniFileTest
    {
        /// <summary>
        /// MSTest creates a new test class instance for each test method, so every test gets its
        /// own IniFile.
        /// </summary>
        private readonly IniFile _classToVerifyBehaviour = new IniFile();

        private const String ExistingSection = "MySection";

        private const String ExistingKey = "MyKey";

        private const String ExistingValue = "MyValue";

        private const String NonExistingSection = "NonExistingSection";

        private const String NonExistingKey = "NonExistingKey";

        private String _anExistingFolder;

        private String _workingIniFile;

        private String _notWorkingIniFile;

        [TestInitialize]
        public void OnSetup()
        {
            _anExistingFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            _workingIniFile = _anExistingFolder + @"\Draravo_IniFileUsedDuringUnitTest.ini";
            // This path sits inside a subfolder the tests expect not to exist, so writing there
            // fails and reading there finds no file.
            _notWorkingIniFile = _anExistingFolder + @"\ThisFolderDoesntExist\Draravo_IniFileUsedDuringUnitTest.ini";

            // Removes any leftover file at the failing path so ReadString there cannot find one.
            if (File.Exists(_notWorkingIniFile))
            {
                File.Delete(_notWorkingIniFile);
            }
        }

        [TestMethod]
        public void WriteString_CreatesAFileAndWritesAString()
        {
            // Deleting first makes WriteString create the file instead of updating an existing
            // one.
            if (File.Exists(_workingIniFile))
            {
                File.Delete(_workingIniFile);
            }

            Assert.IsTrue(_classToVerifyBehaviour.WriteString(_workingIniFile, ExistingSection, ExistingKey, ExistingValue),
                "Det gick inte att skriva en sträng till INI-filen.");
        }

        [TestMethod]
        public void WriteString_WhenFailingForAnyReason_ShouldReturnsFalse()
        {
            Assert.IsFalse(_classToVerifyBehaviour.WriteString(_notWorkingIniFile, ExistingSection, ExistingKey, ExistingValue),
                "Förvånansvärt nog gick det att skriva en sträng till INI-filen, fast det inte skulle gå.");
        }

        [TestMethod]
        public void ReadString_ReadAStringFromAnExistingIniFile_ShouldReturnTheExpectedString()
        {
            // The write is asserted too, so a failed write is reported here and not as a wrong
            // read.
            Assert.IsTrue(_classToVerifyBehaviour.WriteString(_workingIniFile, ExistingSection, ExistingKey, ExistingValue));
            Assert.AreEqual(_classToVerifyBehaviour.ReadString(_workingIniFile, ExistingSection, ExistingKey), ExistingValue);
        }

        [TestMethod]
        [ExpectedException(typeof(FileNotFoundException))]
        public void ReadString_TheIniFileIsMissing_ShouldThrowException()
        {
            _classToVerifyBehaviour.ReadString(_notWorkingIniFile, ExistingSection, ExistingKey);
        }

        [TestMethod]
        public void ReadString_TheSectionIsMissing_ShouldReturnBlankString()
        {
            Assert.IsTrue(_classToVerifyBehaviour.WriteString(_workingIniFile, ExistingSection, ExistingKey, ExistingValue));
            // A missing section must give an empty string, not null; the key test below expects
            // the same.
            Assert.AreEqual(_classToVerifyBehaviour.ReadString(_workingIniFile, NonExistingSection, ExistingKey), "");
        }

        [TestMethod]
        public void ReadString_TheKeyIsMissing_ShouldReturnBlankString()
        {
            Assert.IsTrue(_classToVerifyBehaviour.WriteString(_workingIniFile, ExistingSection, ExistingKey, ExistingValue));
            Assert.AreEqual(_classToVerifyBehaviour.ReadString(_workingIniFile, ExistingSection, NonExistingKey), "");
        }
    }
}
