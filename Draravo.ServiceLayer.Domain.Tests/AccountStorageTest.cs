/*
 * Checks DataLayer's interim and VAT account storage against a company that TestServices creates
 * on disk. Values saved from one CompanyInformationContainer must read back into another. Refused
 * writes must reach the fatal error reporter with their codes. The account information classes
 * must count as equal when their account numbers match.
 */
using System.Collections.Generic;
using System.IO;
using CompanyInformationObjects;
using DataLayer;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using FakeItEasy;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.ServiceLayer.Domain.Tests
{
    /// <summary>
    /// DataLayer's InterimskontoStorage and VatAccountStorage on the FORETAG.INI of a company's first
    /// active year.
    /// </summary>
    [TestClass]
    public class AccountStorageTest
    {
        /// <summary>
        /// Only the id matters here, and it must match the company that CreateStandardCompany
        /// writes.
        /// </summary>
        private static readonly Company Acme = new Company("ACME", "", false);

        [TestMethod]
        public void SaveThenRead_InterimAndVatAccounts()
        {
            using (var services = new TestServices())
            {
                services.CreateStandardCompany("ACME");
                var saved = new CompanyInformationContainer();
                saved.Interimskonto.Fbet_Int = "2970";
                saved.Interimskonto.Fbet_kost = "1790";
                saved.Interimskonto.Uppl_Int = "1710";
                saved.Interimskonto.Uppl_kost = "2990";
                saved.Momskonto.Skuld = "2650";
                saved.Momskonto.Fordran = "1650";
                saved.Momskonto.Oresutj = "3740";
                saved.Momskonto.IngMoms = "2641";
                saved.Momskonto.UtgMoms1 = "2631";
                saved.Momskonto.UtgMoms2 = "2621";
                // UtgMoms3 is given 26A1, which is not a number.
                saved.Momskonto.UtgMoms3 = "26A1";

                services.InterimskontoStorage().SaveAllNonStandardInterimskonto(saved, Acme);
                services.VatAccountStorage().SaveAllNonStandardVatAccounts(saved, Acme);
                var read = new CompanyInformationContainer();
                services.InterimskontoStorage().GetAllNonStandardInterimskonto(read, Acme);
                services.VatAccountStorage().GetAllNonStandardMomskonto(read, Acme);

                // A.CallTo on the whole fake fails if any of its members was called, so neither
                // saving nor reading may report anything.
                A.CallTo(services.Reporter).MustNotHaveHappened();
                Assert.AreEqual("1790", read.Interimskonto.Fbet_kost);
                Assert.AreEqual("1710", read.Interimskonto.Uppl_Int);
                Assert.AreEqual("2631", read.Momskonto.UtgMoms1);
                Assert.AreEqual("", read.Momskonto.UtgMoms3, "a value that is not a number reads as empty");
            }
        }

        [TestMethod]
        public void Save_RefusedWrite_IsReportedWithItsCode()
        {
            using (var services = new TestServices())
            {
                services.CreateStandardCompany("ACME");
                // Without the year folder the INI file cannot be written.
                Directory.Delete(services.YearDir("ACME", "2601"), true);
                var saved = new CompanyInformationContainer();
                saved.Interimskonto.Fbet_Int = "2970";
                saved.Momskonto.Skuld = "2650";

                // The VAT save runs after the interim save has failed. Each must report once, one
                // as 12025 and one as 12028, both as NicePrintErrror.
                services.InterimskontoStorage().SaveAllNonStandardInterimskonto(saved, Acme);
                services.VatAccountStorage().SaveAllNonStandardVatAccounts(saved, Acme);

                A.CallTo(() => services.Reporter.FatalError(12025, A<string>._, FatalErrorType.NicePrintErrror))
                    .MustHaveHappenedOnceExactly();
                A.CallTo(() => services.Reporter.FatalError(12028, A<string>._, FatalErrorType.NicePrintErrror))
                    .MustHaveHappenedOnceExactly();
            }
        }

        [TestMethod]
        public void AccountInformation_EqualObjectsHashAlike_WithAccountsNotYetSet()
        {
            // The two VAT objects differ in name, rate kind and percentage but share Skuld. The
            // set must still find the second one, while the other account fields are unset on
            // both.
            var vat = new VatAccountInformation("Moms", MomsSats.Oreducerad, null, 25) { Skuld = "2650" };
            var sameAccounts = new VatAccountInformation("Moms", MomsSats.Reducerad1, null, 12) { Skuld = "2650" };
            Assert.IsTrue(new HashSet<VatAccountInformation> { vat }.Contains(sameAccounts));

            // The same holds for interim information with only Fbet_int set.
            var interim = new InterimskontoInformation { Fbet_int = "2970" };
            Assert.IsTrue(new HashSet<InterimskontoInformation> { interim }.Contains(new InterimskontoInformation { Fbet_int = "2970" }));
        }
    }
}
