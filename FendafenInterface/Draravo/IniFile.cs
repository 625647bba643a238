/*
 * Parses a simple INI file into an ordered list of sections of key/value pairs. The constructor
 * reads all lines. A line starting with '[' opens a new section, named by the trimmed text between
 * its first and last characters, so "[Main]" gives "Main". Later lines containing '=' are added to
 * the most recent section. Empty lines and lines without '=' are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Draravo
{
	public class IniFileSection
	{
		private Dictionary<string, string> _keyValuePairs;
		public IniFileSection(string name)
		{
			this._keyValuePairs = new Dictionary<string, string>();
			this.Name = name;
		}

		public string Name { get; private set; }

		public void Add(string key, string value)
		{
			// Dictionary.Add throws ArgumentException when a key repeats within one section.
			this._keyValuePairs.Add(key, value);
		}

		[IndexerName("key")]
		public string this[string id]
		{
			// A key that is not in the section throws KeyNotFoundException; there is no fallback
			// value.
			get { return this._keyValuePairs[id]; }
		}
	}

	public class IniFile
	{
		public List<IniFileSection> Sections;

		public IniFile(string fileName)
		{
			this.Sections = new List<IniFileSection>();
			string[] data = File.ReadAllLines(fileName);
			IniFileSection section = null;

			foreach (string s in data)
			{
				if (s.Length == 0)
					continue;

				if (s.Substring(0, 1) == "[")
				{
					string name = s.Substring(1, s.Length - 2).Trim();
					section = new IniFileSection(name);
					this.Sections.Add(section);
					continue;
				}

				// Splits at the first '=' only, so "a = b=c" yields key "a" and value "b=c".
				int i = s.IndexOf("=", StringComparison.InvariantCulture);
				if (i != -1)
				{
					string key = s.Substring(0, i).Trim();
					string value = s.Substring(i + 1).Trim();
					section.Add(key, value);
				}
			}
		}
	}
}
