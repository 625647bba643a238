/*
 * Tests standalone helpers: OCR reference validation, telling personal from organisation numbers,
 * splitting a postal code from a city, converting a date to write time, and reading an INI file.
 * Each test builds its input directly, and only the INI test touches the disk, through a temp file
 * it deletes afterwards.
 */
using System;
using System.IO;
using Draravo;
using FendafenInterface;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Fendafen.Tests
{
	[TestClass]
	public class HelpersTest
	{
		[TestMethod]
		public void OcrValidatorChecksLengthAndCheckDigit()
		{
			string error;
			// Under Luhn weights 2,1,2,... the digits 123456789 sum to 43, so 7 is the check digit
			// the valid value carries; an empty reference is accepted.
			Assert.IsTrue(OcrValidator.Validate("1234567897", out error));
			Assert.IsTrue(OcrValidator.Validate("", out error));
			Assert.IsFalse(OcrValidator.Validate("1234567890", out error));
			StringAssert.Contains(error, "kontrollsiffra");
			Assert.IsFalse(OcrValidator.Validate("1", out error));
			Assert.AreEqual("Felaktigt antal tecken.", error);
			// With a letter inside, the digit error is reported, not the length error.
			Assert.IsFalse(OcrValidator.Validate("12a4", out error));
			Assert.AreEqual("Får endast innehålla siffror.", error);
		}

		[TestMethod]
		public void OrganizationIdTellsPersonalFromOrganisationNumbers()
		{
			var person = new OrganizationId("811218-9876");
			Assert.IsTrue(person.Valid);
			Assert.IsTrue(person.IsPersonnummer);
			// ToString writes the personal number with its four-digit year.
			Assert.AreEqual("19811218-9876", person.ToString());

			var company = new OrganizationId("556036-0793");
			Assert.IsTrue(company.Valid);
			Assert.IsFalse(company.IsPersonnummer);
			Assert.AreEqual("556036-0793", company.ToString());

			Assert.IsFalse(new OrganizationId("556036-0794").Valid);
			// The ten digits are the same as the valid number above, but without the hyphen
			// ToString gives null.
			Assert.IsNull(new OrganizationId("5560360793").ToString());
		}

		[TestMethod]
		public void ZipAndCitySplitsSwedishAndForeignCodes()
		{
			// The space inside the Swedish postal code is dropped, so "123 45" becomes "12345".
			var swedish = new ZipAndCity("123 45 Stockholm");
			Assert.AreEqual("12345", swedish.ZIP);
			Assert.AreEqual("Stockholm", swedish.City);
			// A country-prefixed code is kept whole, prefix included.
			var foreign = new ZipAndCity("FI-00100 Helsingfors");
			Assert.AreEqual("FI-00100", foreign.ZIP);
			Assert.AreEqual("Helsingfors", foreign.City);
			// Without a postal code the object is not valid, yet the text is still kept as the
			// city.
			var other = new ZipAndCity("Stockholm");
			Assert.IsFalse(other.Valid);
			Assert.AreEqual("Stockholm", other.City);
		}

		[TestMethod]
		public void SkrivtidIsUnixTimeNineHoursOn()
		{
			// At the Unix epoch the result is 9 hours of seconds, 32400.
			Assert.AreEqual(9 * 3600, SkrivtidCalculator.GetSkrivtid(new DateTime(1970, 1, 1)));
			// Seconds for 2040 lie beyond the 32-bit signed range, which ends in January 2038.
			Assert.ThrowsException<OverflowException>(() => SkrivtidCalculator.GetSkrivtid(new DateTime(2040, 1, 1)));
		}

		[TestMethod]
		public void IniFileReadsSectionsAndKeys()
		{
			var path = Path.Combine(Path.GetTempPath(), "IniFileTest_" + Guid.NewGuid().ToString("N") + ".ini");
			// The comment line and the blank line must be skipped, and the spaces around "="
			// trimmed, for the assertions below to hold.
			File.WriteAllLines(path, new[] { "[Foretag]", "Namn = Exempel AB", "; kommentar", "", "[Moms]", "Konto=2640" });
			try
			{
				var ini = new IniFile(path);
				Assert.AreEqual(2, ini.Sections.Count);
				Assert.AreEqual("Foretag", ini.Sections[0].Name);
				Assert.AreEqual("Exempel AB", ini.Sections[0]["Namn"]);
				Assert.AreEqual("2640", ini.Sections[1]["Konto"]);
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
