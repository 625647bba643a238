/*
 * Tests organisation number checking, formatting and unformatting through Orgnr, and the Luhn
 * checksum on its own. Each test gives the object a new validation dictionary and then reads the
 * errors it collected, so an assertion on LastErrorMessage or MessageCount sees only that test's
 * messages.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Sputnik.Utils.Validation;

namespace Sputnik.Utils.Tests
{
    [TestClass]
    public class OrgnrTest
    {
        [TestMethod]
        public void ValidNumber_IsFormattedAndUnformatted()
        {
            var validation = new DefaultValidationDictionary();
            var orgnr = new Orgnr(validation);

            // Under Luhn weights 2,1,2,... the first nine digits 556036079 give 1+5+3+0+6+6+0+7+9
            // = 37, so the check digit must be 3, which this number has.
            Assert.IsTrue(orgnr.ValidateOrgnr("556036-0793"));
            // Formatting puts the hyphen after the sixth of the ten digits.
            Assert.AreEqual("556036-0793", orgnr.FormatOrgnr("5560360793"));
            // Unformatting also strips a space, not only a hyphen.
            Assert.AreEqual("5560360793", orgnr.UnFormatOrgnr("556036 0793"));
            // None of the three calls recorded an error.
            Assert.IsTrue(validation.IsValid);
        }

        [TestMethod]
        public void WrongCheckDigit_IsRejectedByLuhnChecksum()
        {
            var validation = new DefaultValidationDictionary();
            var orgnr = new Orgnr(validation);

            // The same nine digits need check digit 3, so 4 fails.
            Assert.IsFalse(orgnr.ValidateOrgnr("556036-0794"));
            Assert.AreEqual("Felaktigt nummer (kontrollsiffran stämmer inte).", validation.LastErrorMessage);
            // Formatting an invalid number gives null rather than the input.
            Assert.IsNull(orgnr.FormatOrgnr("556036-0794"));
        }

        [TestMethod]
        public void WrongLength_IsRejectedBeforeTheChecksum()
        {
            var validation = new DefaultValidationDictionary();

            Assert.IsFalse(new Orgnr(validation).ValidateOrgnr("556036-079"));
            Assert.AreEqual("Felaktigt antal tecken. Skriv numret med 10 siffror i formen 000000-0000.", validation.LastErrorMessage);
            // One message only: a wrong length stops validation before the checksum can add a
            // second.
            Assert.AreEqual(1, validation.MessageCount);
        }

        [TestMethod]
        public void Empty_IsValidAndFormatsToEmpty()
        {
            var validation = new DefaultValidationDictionary();
            var orgnr = new Orgnr(validation);

            // An empty number counts as valid and is formatted to empty, while unformatting null
            // gives null.
            Assert.IsTrue(orgnr.ValidateOrgnr(""));
            Assert.AreEqual("", orgnr.FormatOrgnr(""));
            Assert.IsNull(orgnr.UnFormatOrgnr(null));
            Assert.IsTrue(validation.IsValid);
        }

        [TestMethod]
        public void LuhnChecksum_RejectsANonDigit()
        {
            var validation = new DefaultValidationDictionary();

            // The letter at the sixth position fails the digit check before any checksum is
            // computed.
            Assert.IsFalse(new LuhnChecksum(validation).ValidateChecksum("55603a0793"));
            Assert.AreEqual("Får endast innehålla siffror.", validation.LastErrorMessage);
        }
    }
}
