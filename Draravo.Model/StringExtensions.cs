/*
 * Length-limited substring helpers that return the whole string when it already fits.
 */
namespace Draravo.Model
{
    public static class StringExtensions
    {
        /// <summary>
        /// Keeps the last numberOfCharacters characters, e.g. "12345".Right(3) is "345".
        /// </summary>
        public static string Right(this string str, int numberOfCharacters)
        {
            if (str.Length <= numberOfCharacters)
            {
                return str;
            }

            return str.Substring(str.Length - numberOfCharacters);
        }

        public static string Left(this string str, int numberOfCharacters)
        {
            if (str.Length <= numberOfCharacters)
            {
                return str;
            }

            return str.Substring(0, numberOfCharacters);
        }

        /// <summary>
        /// The suffix counts toward the limit: "Leverantör AB" with 8 and "..." gives "Lever...";
        /// numberOfCharacters must be at least the suffix length.
        /// </summary>
        public static string Left(this string str, int numberOfCharacters, string endCharsWhenCutting)
        {
            if (str.Length <= numberOfCharacters)
            {
                return str;
            }

            return str.Left(numberOfCharacters - endCharsWhenCutting.Length) + endCharsWhenCutting;
        }
    }
}
