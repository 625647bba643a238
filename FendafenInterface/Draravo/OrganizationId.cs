/*
 * Parses an organisation number or personnummer written as six digits, a hyphen and four digits.
 * The constructor sets Valid only when the pattern matches and all ten digits pass ChecksumOk. It
 * then picks a two-digit Century, and sets IsPersonnummer when the first six digits form a real
 * calendar date. ToString gives null for invalid input and prefixes Century only for personnummer.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Draravo
{
	[DataContract(Namespace = "https://api.ledger.example/api/")]
	// Ett organisationsnummer av något av typen listat här: http://www.skatteverket.se/organisationsnummer
	public class OrganizationId
	{
		/// <summary>
		/// Only Id is a DataMember, so Valid, Century and IsPersonnummer are not carried by the
		/// data contract serializer.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public string Id { get; set; } // "123456-1234"

		public bool IsPersonnummer { get; set; }
		public bool Valid { get; set; }
		public string Century { get; set; }

		public override string ToString()
		{
			if (Valid == false) return null;
			if (IsPersonnummer)
				return Century + Id;
			return Id;
		}
	
		public OrganizationId(string str)
		{
			if (str == null)
			{
				Valid = false;
				return;
			}

			// Id keeps the raw input even when validation fails below.
			Id = str;

			// Format = ÅÅMMDD-xxxx

			// Get substrings.
			var regex = new Regex(@"^(\d{2})(\d{2})(\d{2})\-(\d{4})$");
			var match = regex.Match(str);
			if (!match.Success)
			{
				Valid = false;
				return;
			}


			string year = match.Groups[1].Value;
			string month = match.Groups[2].Value;
			string day = match.Groups[3].Value;
			string fourLastDigits = match.Groups[4].Value;

			string allDigits = year + month + day + fourLastDigits;

			if (!ChecksumOk(allDigits))
			{
				Valid = false;
				return;
			}
			Valid = true;

			// The cutoff is ten below today's two-digit year. With that year at 30, "21" to "99"
			// get "19" and "00" to "20" get "20".
			if (int.Parse(year) > DateTime.Today.Year % 100 - 10)
			{
				Century = "19";
			}
			else
			{
				Century = "20";
			}

			try
			{
				// DateTime rejects impossible dates such as month 13 or 30 February with
				// ArgumentOutOfRangeException, which marks the number as not a personnummer.
				DateTime date = new DateTime(int.Parse(Century + year), int.Parse(month), int.Parse(day));
				IsPersonnummer = true;
			}
			catch (ArgumentOutOfRangeException)
			{
				IsPersonnummer = false;
			}
		}

		/// <summary>
		/// Weights run 2,1,2,1 from the first digit. Each product's digits are added separately
		/// (7×2=14 adds 1+4), and the total must be a multiple of 10. For example, 1,2,3,4 gives
		/// 2+2+6+4=14, which fails.
		/// </summary>
		bool ChecksumOk(string allDigits)
		{
			// Step 1: Multiply all integers in the 10-digit sequence with "alternating" constants that alternate between 2 and 1.

			string resultingString = "";

			for (int i = 0; i < allDigits.Length; i++)
			{
				resultingString += (((i + 1) % 2 + 1) * int.Parse(allDigits.Substring(i, 1))).ToString();
			}

			//Step 2: Add the characters

			int digitSum = 0;
			for (int i = 0; i < resultingString.Length; i++)
			{
				digitSum += int.Parse(resultingString.Substring(i, 1));
			}

			if (digitSum % 10 != 0)
			{
				// Not valid
				return false;
			}
			return true;
		}
	}
}
