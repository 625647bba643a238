/*
 * Each test reads a chart through AccountPlanFactory.CreateFromFile with a faked context and looks
 * up the resulting rows by Kontonr1, or reads the plan type through KontoplanCreatorStandard.
 * Hand-written charts go into a fresh temp folder per test, and the shipped charts come from
 * TestServices. A malformed account number is expected to throw AccountPlanException, and a bad
 * option value or missing type data AccountPlanConfigurationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Implementations.Utils;
using Draravo.ServiceLayer.Domain.Types;
using FakeItEasy;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.ServiceLayer.Domain.Tests
{
    /// <summary>
    /// Reading the shipped chart files: options, company-form and Stor filters, the number rules of
    /// K10..K13, the errors, and the plan type named on line 2.
    /// </summary>
    [TestClass]
    public class AccountPlanFactoryTest
    {
        private string tempDir;

        [TestInitialize]
        public void OnSetup()
        {
            // A GUID per test keeps the fixed file name test.kpl from being shared between tests.
            tempDir = Path.Combine(Path.GetTempPath(), "AccountPlanFactoryTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempDir);
        }

        [TestCleanup]
        public void OnTeardown()
        {
            Directory.Delete(tempDir, true);
        }

        private string WriteChart(string accountLines)
        {
            var path = Path.Combine(tempDir, "test.kpl");
            // "Test" on the second line is not a type key, which the last test relies on. Each
            // account line is the number, a tab and the name, optionally followed by a tab and
            // comma-separated Key:Value options.
            File.WriteAllText(path, "Test\nTest\n/ header\n" + accountLines);
            return path;
        }

        private static DraravoRow Find(List<DraravoRow> plan, string id)
        {
            // SingleOrDefault also fails the test if a number appears twice in the plan.
            return plan.SingleOrDefault(r => (string) r["Kontonr1"] == id);
        }

        /// <summary>
        /// Only the Accounts list of the result is used, and the faked context is all
        /// CreateFromFile needs here.
        /// </summary>
        private static List<DraravoRow> Read(KontoplansTyp typ, ForetagsForm form, KontoplansInnehall innehall, string path)
        {
            return new AccountPlanFactory(A.Fake<Interfaces.IDraravoContext>())
                .CreateFromFile(typ, form, innehall, path).Accounts;
        }

        [TestMethod]
        public void CreateFromFile_ShippedChart_FiltersByFormAndSizeAndReadsOptions()
        {
            var ab = Read(KontoplansTyp.EUBas97, ForetagsForm.AktieBolag, KontoplansInnehall.Normal, TestServices.StandardChart);
            Assert.IsNotNull(Find(ab, "2081"));
            Assert.IsNull(Find(ab, "2010"), "Fform:EFHBKBEB leaves an AB out");
            Assert.IsNull(Find(ab, "1250"), "Ftyp:Stor only in a Stor plan");

            var sales = Find(ab, "3001");
            Assert.AreEqual("Försäljning inom Sverige, 25 %", sales["Namn"]);
            // The test compares against boxed shorts, so these row values must be stored as short;
            // a boxed int would not be equal.
            Assert.AreEqual((short) KontoTyp.Intäkt, sales["Typ"]);
            Assert.AreEqual((short) NormalKontering.Credit, sales["NK"]);
            Assert.AreEqual((short) NormalKontering.Credit, sales["NormSaldo"]);
            Assert.AreEqual((short) 5, sales["Momsrad"]);
            var rent = Find(ab, "5010");
            // Ikonto1 and Ikonto2 hold account numbers as strings, and so does Motkonto.
            Assert.AreEqual("1710", rent["Ikonto1"]);
            Assert.AreEqual("2990", rent["Ikonto2"]);
            Assert.AreEqual("1220", Find(ab, "1229")["Motkonto"]);
            Assert.AreEqual((short) NormalKontering.Both, Find(ab, "1630")["NormSaldo"], "no NS gives DK");

            // Sole trader with Stor content turns each filter of the AB read around: 2010 is in,
            // 2081 is out and 1250 is in.
            var efStor = Read(KontoplansTyp.EUBas97, ForetagsForm.EnskildFirma, KontoplansInnehall.Stor, TestServices.StandardChart);
            Assert.IsNotNull(Find(efStor, "2010"));
            Assert.IsNull(Find(efStor, "2081"));
            Assert.IsNotNull(Find(efStor, "1250"));
        }

        [TestMethod]
        public void CreateFromFile_WithoutOptions_UsesNumberRulesOfK10ToK13()
        {
            // Neither line has options, so type and NK must come from the plan type's number
            // rules.
            var path = WriteChart("3740\tÖresutjämning\n8110\tResultat från andelar\n");

            var k10 = Read(KontoplansTyp.K10, ForetagsForm.AktieBolag, KontoplansInnehall.Normal, path);
            // Under K10, 8110 is a cost with debit NK and 3740 gets Both. Under K11 the same
            // number is an income, so the rules differ by plan type.
            Assert.AreEqual((short) KontoTyp.Kostnad, Find(k10, "8110")["Typ"]);
            Assert.AreEqual((short) NormalKontering.Debit, Find(k10, "8110")["NK"]);
            Assert.AreEqual((short) NormalKontering.Both, Find(k10, "3740")["NK"]);

            var k11 = Read(KontoplansTyp.K11, ForetagsForm.AktieBolag, KontoplansInnehall.Normal, path);
            Assert.AreEqual((short) KontoTyp.Intäkt, Find(k11, "8110")["Typ"]);

            // The standard plan types have no number rules: every row needs Ktyp and NK.
            Assert.ThrowsException<AccountPlanConfigurationException>(() =>
                Read(KontoplansTyp.EUBas97, ForetagsForm.AktieBolag, KontoplansInnehall.Normal, path));
        }

        [TestMethod]
        public void CreateFromFile_BadNumberOrUnknownOptionValue_Throws()
        {
            // A letter in the account number is an error in the account itself. An unknown Ktyp or
            // NK value is a configuration error instead.
            Assert.ThrowsException<AccountPlanException>(() => Read(KontoplansTyp.EUBas97, ForetagsForm.AktieBolag,
                KontoplansInnehall.Normal, WriteChart("19x0\tKassa\tKtyp:T, NK:DK\n")));
            Assert.ThrowsException<AccountPlanConfigurationException>(() => Read(KontoplansTyp.EUBas97, ForetagsForm.AktieBolag,
                KontoplansInnehall.Normal, WriteChart("1910\tKassa\tKtyp:X, NK:DK\n")));
            Assert.ThrowsException<AccountPlanConfigurationException>(() => Read(KontoplansTyp.EUBas97, ForetagsForm.AktieBolag,
                KontoplansInnehall.Normal, WriteChart("1910\tKassa\tKtyp:T, NK:X\n")));
        }

        [TestMethod]
        public void GetKontoplansTyp_ReadsTheTypeKeyOnLine2()
        {
            var reporter = A.Fake<IFatalErrorReporter>();
            // Real FileReader and FileSystem objects are used, so the type comes from the file on
            // disk.
            Func<string, KontoplansTyp> typeOf = path =>
                new KontoplanCreatorStandard(reporter, new FileReader(), new FileSystem(), KontoplansInnehall.Normal, path)
                    .GetKontoplansTyp();

            Assert.AreEqual(KontoplansTyp.EUBas97, typeOf(TestServices.StandardChart));
            Assert.AreEqual(KontoplansTyp.BasK1, typeOf(TestServices.K1Chart));
            A.CallTo(reporter).MustNotHaveHappened();

            // A chart whose second line is no type key falls back to EUBas97 and reports 12021
            // exactly once.
            Assert.AreEqual(KontoplansTyp.EUBas97, typeOf(WriteChart("")));
            A.CallTo(() => reporter.FatalError(12021, A<string>._, A<FatalErrorType>._)).MustHaveHappenedOnceExactly();
        }
    }
}
