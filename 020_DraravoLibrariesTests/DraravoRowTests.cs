using System;
using System.IO;
using System.Xml;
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
			var row = new DraravoRow();
			row["Konto"] = "1930";
			row["Momsrad"] = 5;
			row["Belopp"] = 12.50m;
			row["Datum"] = new DateTime(2024, 3, 1);
			row["Ofullst"] = true;
			row["Tom"] = null;

			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text))
			{
				writer.WriteStartElement("row");
				row.WriteXml(writer);
				writer.WriteEndElement();
			}

			var back = new DraravoRow();
			using (var reader = XmlReader.Create(new StringReader(text.ToString())))
			{
				reader.MoveToContent();
				back.ReadXml(reader);
			}

			Assert.AreEqual(6, back.FieldCount);
			Assert.IsTrue(row.Matches(back));
			Assert.IsInstanceOfType(back["Momsrad"], typeof(int));
			Assert.IsNull(back["Tom"]);
		}
	}
}
