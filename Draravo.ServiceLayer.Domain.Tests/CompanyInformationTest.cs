/*
 * Runs the chart copy end to end on a TestServices data root. ACME is created from the standard
 * chart and exported, then KOPIA is created from that file through KontoplanCreatorXml, and the
 * account lists and FORETAG.INI values are compared. The XSD is placed once for the class and
 * deleted in class cleanup only if this class placed it. The second test gives the importer a
 * document the schema refuses, then a schema path with no file.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Types;
using FakeItEasy;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.ServiceLayer.Domain.Tests
{
    // FendafenDatabase brings FendafenInterface's Draravo.IniFile, which the namespace would find first.
    using IniFile = Draravo.Repositories.Fendafen.IniFile;

    /// <summary>
    /// Copying a chart from another company: export to XML, validate against the shipped XSD, and
    /// create a new company from it.
    /// </summary>
    [TestClass]
    public class CompanyInformationTest
    {
        /// <summary>
        /// Both the XSD placement and the validation test use this path.
        /// </summary>
        private static readonly string Xsd = Path.Combine(Application.StartupPath, "DraravoCompanyInformation.xsd");
        private static bool xsdPlacedByTest;

        /// <summary>
        /// KontoplanCreatorXml looks for the XSD beside the executable (Application.StartupPath),
        /// which under a test run is the test host's folder, not this project's output: the XSD
        /// shipped in the output is put there for these tests, and removed again afterwards.
        /// </summary>
        [ClassInitialize]
        public static void PlaceXsdBesideTheExecutable(TestContext context)
        {
            // An XSD already in place is left alone, and because xsdPlacedByTest stays false, it
            // is not deleted afterwards.
            if (File.Exists(Xsd))
                return;
            try
            {
                File.Copy(Path.Combine(TestServices.BinDir, "DraravoCompanyInformation.xsd"), Xsd);
                xsdPlacedByTest = true;
            }
            catch (System.Exception e)
            {
                // If the copy throws, Assert.Inconclusive reports the reason with the exception
                // message.
                Assert.Inconclusive("The XSD cannot be placed beside the executable: " + e.Message);
            }
        }

        [ClassCleanup]
        public static void RemoveXsd()
        {
            if (xsdPlacedByTest)
                File.Delete(Xsd);
        }

        private static string[] AccountIds(TestServices services, string id)
        {
            // Reads the account numbers of a company's 2601 year, sorted so that two companies
            // compare regardless of row order.
            return services.TableFactory.CreateDraravoTable(Path.Combine(services.YearDir(id, "2601"), "KONTO.EXD"), true)
                .Rows().Select(r => (string) r["Kontonr1"]).OrderBy(x => x).ToArray();
        }

        [TestMethod]
        public void ExportThenCreateFromXml_CopiesAccountsAndIniAccounts()
        {
            using (var services = new TestServices())
            {
                services.CreateStandardCompany("ACME");
                var xml = Path.Combine(services.DataRoot, "ACME_KontoPlan.xml");

                services.Exporter().ExportCompanyInformation("ACME", xml);
                var creator = new KontoplanCreatorXml(xml, services.Importer());
                // The plan type must survive the export, so the copy reads as EUBas97 like ACME.
                Assert.AreEqual(KontoplansTyp.EUBas97, creator.GetKontoplansTyp());
                // Passing a creator makes KOPIA come from the exported XML instead of the standard
                // chart.
                services.CreateStandardCompany("KOPIA", creator);

                A.CallTo(services.Reporter).MustNotHaveHappened();
                CollectionAssert.AreEqual(AccountIds(services, "ACME"), AccountIds(services, "KOPIA"));
                var ini = new IniFile();
                var kopiaIni = Path.Combine(services.YearDir("KOPIA", "2601"), "FORETAG.INI");
                // The account values that the standard company has in FORETAG.INI must reappear in
                // KOPIA's file, under sections IKONTON and MOMSKONTON.
                Assert.AreEqual("1710", ini.ReadString(kopiaIni, "IKONTON", "Fbet_kost"));
                Assert.AreEqual("2990", ini.ReadString(kopiaIni, "IKONTON", "Uppl_kost"));
                Assert.AreEqual("2641", ini.ReadString(kopiaIni, "MOMSKONTON", "IngMoms"));
                Assert.AreEqual("2650", ini.ReadString(kopiaIni, "MOMSKONTON", "Skuld"));
            }
        }

        [TestMethod]
        public void Import_XmlFailingTheXsd_IsReported()
        {
            using (var services = new TestServices())
            {
                var xml = Path.Combine(services.DataRoot, "bad.xml");
                // A minimal document that does not satisfy the schema.
                File.WriteAllText(xml, "<CompanyInformationContainer><Kontoplan Kptyp=\"4\"><Konto><Namn>Kassa</Namn></Konto></Kontoplan></CompanyInformationContainer>");

                // The import does not throw; the schema failure is reported as 12007 with
                // FatalErrorAndHalt.
                services.Importer().ImportKontoplanTyp(xml, Xsd);
                A.CallTo(() => services.Reporter.FatalError(12007, A<string>._, FatalErrorType.FatalErrorAndHalt))
                    .MustHaveHappenedOnceExactly();

                // A schema path with no file behind it gives a different code, 12006.
                services.Importer().ImportKontoplanTyp(xml, Path.Combine(services.DataRoot, "missing.xsd"));
                A.CallTo(() => services.Reporter.FatalError(12006, A<string>._, FatalErrorType.FatalErrorAndHalt))
                    .MustHaveHappenedOnceExactly();
            }
        }
    }
}
