/*
 * Checks that a digit string ends in a correct Luhn check digit. When a validation dictionary was
 * given, a Swedish error message is added to it under the empty key. All digits except the last
 * are summed right to left, with every other one doubled, starting next to the check digit.
 */
using Sputnik.Utils.Validation;

namespace Sputnik.Utils
{
    /// <remarks>
    /// http://en.wikipedia.org/wiki/Luhn_algorithm
    /// </remarks>
    public class LuhnChecksum
    {
        readonly IValidationDictionary validation;

        public LuhnChecksum(IValidationDictionary validation = null)
        {
            this.validation = validation;
        }

        public bool ValidateChecksum(string number)
        {
            int sum = 0;
            for (int i=number.Length-2; i >= 0; i--)
            {
                int digit;
                if(!int.TryParse(number.Substring(i, 1), out digit))
                {
                    if (validation != null)
                        validation.AddError("", "Får endast innehålla siffror.");
                    return false;
                }

                // (Length - i) is 2 for the digit next to the check digit, so that digit and every
                // second digit to its left are doubled.
                if((number.Length-i)%2 == 0)
                    digit*=2;
                
                // Adding digit%10 and digit/10 sums the digits of a doubled value: 7 doubled is
                // 14, which adds 1 + 4 = 5.
                sum+= digit%10;
                sum+= digit/10;
            }

            // Example "18": 1 doubled gives sum 2, and (10 - 2) % 10 = 8, which matches the last
            // character.
            sum = (10-(sum%10))%10; // Max 9
            // The last character is never parsed, so a non-digit there fails this string
            // comparison and not the digit check.
            if (sum.ToString().CompareTo(number.Substring(number.Length - 1, 1)) != 0)
            {
                if (validation != null)
                    validation.AddError("", "Felaktigt nummer (kontrollsiffran stämmer inte).");
                return false;
            }
            return true;
        }
    }
}
