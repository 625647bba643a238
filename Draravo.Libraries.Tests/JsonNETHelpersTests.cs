/*
 * Pins down the exact JSON text that JsonNETHelpers.Serialisera writes for a sample Rad and what
 * Deserialisera reads back, both in the default mode and in the form mode. Rad mixes an int, a
 * nullable decimal, an enum, MvcHtmlString, HtmlString and a list, so each conversion rule is hit.
 * Exempel builds the same instance for every test.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Draravo.Helpers.JsonNETHelpersNs;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Libraries.Tests
{
	[TestClass]
	public class JsonNETHelpersTests
	{
		public enum Slag { Ingen = 0, Faktura = 2 }

		public class Rad
		{
			public int Antal { get; set; }
			public decimal? Belopp { get; set; }
			public Slag Slag { get; set; }
			public string Text { get; set; }
			public MvcHtmlString Mvc { get; set; }
			public HtmlString Html { get; set; }
			/// <summary>
			/// Deserialisera creates a Rad whose Lista already holds 1 and 2. The round trip
			/// expects exactly [3], so the list read from JSON must replace this one, not be added
			/// to it.
			/// </summary>
			public List<int> Lista { get; set; } = new List<int> { 1, 2 };
		}

		private static Rad Exempel()
		{
			return new Rad { Antal = 5, Belopp = null, Slag = Slag.Faktura, Text = "a", Mvc = MvcHtmlString.Create("<b>x</b>"), Html = new HtmlString("<i>y</i>"), Lista = new List<int> { 3 } };
		}

		[TestMethod]
		public void SerialiseraAndDeserialiseraRoundTripHtmlStrings()
		{
			var json = JsonNETHelpers.Serialisera(Exempel());
			// Default mode writes both HTML string types as plain JSON strings, the null decimal
			// as null and the enum as its number, 2.
			Assert.AreEqual("{\"Antal\":5,\"Belopp\":null,\"Slag\":2,\"Text\":\"a\",\"Mvc\":\"<b>x</b>\",\"Html\":\"<i>y</i>\",\"Lista\":[3]}", json);

			var back = JsonNETHelpers.Deserialisera<Rad>(json);
			Assert.AreEqual(5, back.Antal);
			Assert.AreEqual(Slag.Faktura, back.Slag);
			Assert.IsInstanceOfType(back.Mvc, typeof(MvcHtmlString));
			Assert.AreEqual("<b>x</b>", back.Mvc.ToString());
			Assert.AreEqual("<i>y</i>", back.Html.ToString());
			CollectionAssert.AreEqual(new[] { 3 }, back.Lista);
		}

		[TestMethod]
		public void FormModeWritesEverySimpleValueAsAString()
		{
			var json = JsonNETHelpers.Serialisera(Exempel(), forForm: true);
			// Form mode writes numbers and the enum as strings and the null decimal as an empty
			// string. The list of ints stays a JSON array.
			Assert.AreEqual("{\"Antal\":\"5\",\"Belopp\":\"\",\"Slag\":\"2\",\"Text\":\"a\",\"Mvc\":\"<b>x</b>\",\"Html\":\"<i>y</i>\",\"Lista\":[3]}", json);

			// Reading in form mode turns "7" into an int, an empty string into a null decimal and
			// the lower-case enum name into Faktura. An empty string for Mvc gives an empty
			// MvcHtmlString, not null.
			var back = JsonNETHelpers.Deserialisera<Rad>("{\"Antal\":\"7\",\"Belopp\":\"\",\"Slag\":\"faktura\",\"Mvc\":\"\",\"Html\":\"<i>z</i>\"}", true);
			Assert.AreEqual(7, back.Antal);
			Assert.IsNull(back.Belopp);
			Assert.AreEqual(Slag.Faktura, back.Slag);
			Assert.AreEqual("", back.Mvc.ToString());
			Assert.AreEqual("<i>z</i>", back.Html.ToString());
		}

		[TestMethod]
		public void FormModeRoundTripsANullableNumberWithAValue()
		{
			var rad = Exempel();
			rad.Belopp = 27.57m;

			// This is the non-empty side of the empty-string rule: 27.57 written as a string must
			// come back as the same decimal.
			var back = JsonNETHelpers.Deserialisera<Rad>(JsonNETHelpers.Serialisera(rad, forForm: true), true);
			Assert.AreEqual(27.57m, back.Belopp);
		}

		[TestMethod]
		public void DeserialiseraRejectsUnknownMembersAndNullInput()
		{
			// A null argument gives null back from both calls, without throwing.
			Assert.IsNull(JsonNETHelpers.Serialisera<Rad>(null));
			Assert.IsNull(JsonNETHelpers.Deserialisera<Rad>(null));
			// Members that Rad does not have are refused rather than dropped. ThrowsException
			// requires this exact exception type, not a subclass.
			Assert.ThrowsException<Newtonsoft.Json.JsonSerializationException>(() => JsonNETHelpers.Deserialisera<Rad>("{\"Okand\":1}"));
			// The JSON text "null" is not treated like a null argument: it throws, and the
			// exception must be exactly System.Exception.
			Assert.ThrowsException<Exception>(() => JsonNETHelpers.Deserialisera<Rad>("null"));
		}
	}
}
