/*
 * Checks and converts between the dashed and plain forms of a ten-digit number. Dashes and spaces
 * are stripped, the length must be 10, and LuhnChecksum, sharing this instance's validation
 * dictionary, decides the rest. FormatOrgnr and UnFormatOrgnr both validate first and return null
 * for an invalid number.
 */
using Sputnik.Utils.Validation;

namespace Sputnik.Utils
{
    /// <summary>
    /// Organisationsnummer, also known as corporate identity number, organization number or company registration number
    /// http://en.wikipedia.org/wiki/Organisation_number
    /// </summary>
    public class Orgnr
    {
        readonly IValidationDictionary validation;

        public Orgnr(IValidationDictionary validation = null)
        {
            this.validation = validation;
        }

        public bool ValidateOrgnr(string orgnr)
        {
            // Null or empty counts as valid, so an unfilled field passes; FormatOrgnr then gives
            // "" for "".
            if (string.IsNullOrEmpty(orgnr))
                return true;

            var orgnrWithoutDash = orgnr.Replace("-", "");
            orgnrWithoutDash = orgnrWithoutDash.Replace(" ", ""); // in case someone puts in a space ...

            if (orgnrWithoutDash.Length != 10)
            {
                if (validation != null)
                    validation.AddError("", "Felaktigt antal tecken. Skriv numret med 10 siffror i formen 000000-0000.");
                return false;
            }

            var luhnChecksum = new LuhnChecksum(validation);
            return luhnChecksum.ValidateChecksum(orgnrWithoutDash);
        }

        public string FormatOrgnr(string orgnr)
        {
            string unFormattedOrgnr = UnFormatOrgnr(orgnr);

            if (unFormattedOrgnr == null)
                return null;

            if (unFormattedOrgnr.Length == 0)
                return "";

            // Inserts the dash before the last four digits: "1234567890" becomes "123456-7890".
            return unFormattedOrgnr.Insert(unFormattedOrgnr.Length - 4, "-");
        }

        public string UnFormatOrgnr(string orgnr)
        {
            if (orgnr == null)
                return null;

            // Wrong length or a bad check digit yields null here rather than a stripped string.
            if (!ValidateOrgnr(orgnr))
                return null;

            return orgnr.Replace("-", "").Replace(" ", "");
        }
    }
}
