/*
 * Checks that a DraravoRow comes back from a round trip through XmlSerializer with the same keys,
 * values and runtime types. It also checks that malformed row XML is refused with a
 * FormatException, which the serializer wraps.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Draravo.Model;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Libraries.Tests
{
	[TestClass]
	public class DraravoRowTests
	{
		[TestMethod]
		public void WriteXmlThenReadXmlGivesBackTheFields()
		{
			// Six fields, one for each kind of value: string, int, decimal, DateTime, bool and
			// null. The null field still counts, so FieldCount after reading must be 6.
			var row = new DraravoRow();
			row["Konto"] = "1930";
			row["Momsrad"] = 5;
			row["Belopp"] = 12.50m;
			row["Datum"] = new DateTime(2024, 3, 1);
			row["Ofullst"] = true;
			row["Tom"] = null;

			var serializer = new XmlSerializer(typeof(DraravoRow));
			var text = new StringWriter();
			serializer.Serialize(text, row);
			var back = (DraravoRow)serializer.Deserialize(new StringReader(text.ToString()));

			Assert.AreEqual(6, back.FieldCount);
			Assert.IsTrue(row.Matches(back));
			// Matches alone would not show that the type survived, so the int field is checked
			// separately to come back as an int.
			Assert.IsInstanceOfType(back["Momsrad"], typeof(int));
			Assert.IsNull(back["Tom"]);

			// A reader that reports the indentation as whitespace reads the same row.
			var withWhitespace = (DraravoRow)serializer.Deserialize(XmlReader.Create(new StringReader(text.ToString())));
			Assert.AreEqual(6, withWhitespace.FieldCount);
			Assert.IsTrue(row.Matches(withWhitespace));
		}

		[TestMethod]
		public void ReadXmlTakesEmptyRowsAndRejectsUnknownTypesAndMissingKeys()
		{
			var serializer = new XmlSerializer(typeof(DraravoRow));
			// An element with no items reads as a row with zero fields, not as an error.
			Assert.AreEqual(0, ((DraravoRow)serializer.Deserialize(new StringReader("<DraravoRow />"))).FieldCount);

			// XmlSerializer wraps exceptions thrown while reading in InvalidOperationException, so
			// the row's own FormatException is checked as the inner exception, here for an item
			// whose type the row does not accept.
			var okand = Assert.ThrowsException<InvalidOperationException>(() => serializer.Deserialize(new StringReader("<DraravoRow><item key=\"a\" type=\"System.Uri, System\"><anyURI>x</anyURI></item></DraravoRow>")));
			Assert.IsInstanceOfType(okand.InnerException, typeof(FormatException));
			// The same wrapping applies to an item that names a type but has no key attribute.
			var utanNyckel = Assert.ThrowsException<InvalidOperationException>(() => serializer.Deserialize(new StringReader("<DraravoRow><item type=\"System.Int32\"><int>1</int></item></DraravoRow>")));
			Assert.IsInstanceOfType(utanNyckel.InnerException, typeof(FormatException));
		}
	}
}
