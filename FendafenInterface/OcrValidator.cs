/*
 * Validates OCR numbers with a mod-10 check digit and returns Swedish error text through
 * errorText. OcrValidator treats null or empty as valid and requires 2 to 25 characters. It then
 * defers to LuhnChecksum, which compares the computed check digit with the last character.
 */
using System.Globalization;

namespace FendafenInterface
{
	public static class LuhnChecksum
	{
		public static bool Validate(string number, out string errorText)
		{
			errorText = "";
			int sum = 0;

			// Walks leftwards from the second-to-last character, doubling every digit at an even
			// distance from the end and adding the digits of the result. For "18", the 1 doubles
			// to 2, the check digit is (10 - 2) % 10 = 8, and it matches. A non-digit before the
			// last character fails with the first error; a non-digit last character fails the
			// comparison.
			for (var i = number.Length - 2; i >= 0; i--)
			{
				int n;
				if (!int.TryParse(number.Substring(i, 1), out n))
				{
					errorText = "Får endast innehålla siffror.";
					return false;
				}

				if ((number.Length - i)%2 == 0)
					n = n*2;

				sum += n%10;
				sum += (n/10);
			}
			sum = (10 - (sum%10))%10;

			if (string.CompareOrdinal(sum.ToString(CultureInfo.InvariantCulture), number.Substring(number.Length - 1, 1)) != 0)
			{
				errorText = "Felaktigt nummer. (Stämmer inte med sin kontrollsiffra)";
				return false;
			}
			return true;
		}
	}

	public static class OcrValidator
	{
		public static bool Validate(string ocr, out string errorText)
		{
			errorText = "";

			if (string.IsNullOrEmpty(ocr))
			{
				return true;
			}

			if (ocr.Length < 2 || ocr.Length > 25)
			{
				errorText = "Felaktigt antal tecken.";
				return false;
			}
			return LuhnChecksum.Validate(ocr, out errorText);
		}
	}
}
