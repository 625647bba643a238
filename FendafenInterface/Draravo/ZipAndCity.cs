/*
 * Splits an address line into ZIP and City. Three digits and two digits, optionally separated by a
 * space, give ZIP without the space: "123 45 Stockholm" yields "12345" and "Stockholm". Otherwise
 * two capital letters, a hyphen and digits are kept whole as ZIP. Anything else becomes City, with
 * Valid left false and ZIP null.
 */
using System.Text.RegularExpressions;

namespace Draravo
{
	public class ZipAndCity
	{
		public string City { get; set; }
		public string ZIP { get; set; }
		public bool Valid { get; set; }

		public ZipAndCity(string str)
		{
			if (str == null)
			{
				Valid = false;
				return;
			}

			// Match 123 45 Stockholm
			var regex = new Regex(@"^(\d{3}) ?(\d{2})\s?(.*)$");
			var match = regex.Match(str);
			if (match.Success)
			{
				ZIP = match.Groups[1].Value + match.Groups[2].Value;
				City = match.Groups[3].Value;
				Valid = true;
				return;
			}

			// Tillåtna format, http://sv.wikipedia.org/wiki/Postnummer
			regex = new Regex(@"^([A-Z]{2}-\d*)\s?(.*)$");
			match = regex.Match(str);
			if (match.Success)
			{
				ZIP = match.Groups[1].Value;
				City = match.Groups[2].Value;
				Valid = true;
				return;
			}

			City = str;
		}
	}
}
