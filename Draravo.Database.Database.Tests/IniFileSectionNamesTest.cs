/*
 * Writes keys to an INI file in a fresh temporary folder through IniFile. It checks that
 * SectionNames lists each section once, in the order it was first written, and that ReadString
 * finds a section and key whatever their case.
 */
namespace Draravo.Database.Database.Tests
{
    using System.IO;

    using global::Draravo.Repositories.Fendafen;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class IniFileSectionNamesTest
    {
        [TestMethod]
        public void SectionNames_ListsTheSectionsWritten_AndKeysMatchWithoutRegardToCase()
        {
            // The random folder name keeps runs from sharing one Foretag.ini.
            var folder = Path.Combine(Path.GetTempPath(), "IniFileTest_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var iniFile = new IniFile();
            var path = folder + @"\Foretag.ini";

            Assert.IsTrue(iniFile.WriteString(path, "IKONTON", "Fbet_kost", "1710"));
            Assert.IsTrue(iniFile.WriteString(path, "MOMSKONTON", "IngMoms", "2641"));
            // Writing the same key in an existing section replaces its value without adding a
            // second IKONTON section, so 1790 is read back.
            Assert.IsTrue(iniFile.WriteString(path, "IKONTON", "Fbet_kost", "1790"));

            CollectionAssert.AreEqual(new[] { "IKONTON", "MOMSKONTON" }, iniFile.SectionNames(path));
            Assert.AreEqual("1790", iniFile.ReadString(path, "ikonton", "FBET_KOST"));
            Directory.Delete(folder, true);
        }
    }
}
