/*
 * Represents an account-number range as two strings compared as text, where a short end value acts
 * as a prefix. Text input may be "a-b", "a–b" or a single value. 'x' characters are stripped, End
 * is padded with '9' to Start's length, and start ≤ end is checked. Overlap and match tests pad
 * End to 20 characters with '9', so an end covers every longer ID with that prefix. Subtraction
 * returns the remaining zero to two pieces as an AccountIntervalCollection.
 */
using System;

namespace Draravo.CommonTypes
{
	public class Interval
	{
		private const int padCount = 20;

		public string Start
		{
			get;
			set;
		}

		public string End
		{
			get;
			set;
		}

		public Interval(string i)
		{
			if (i.Contains("-") || i.Contains("–"))
			{
				// Both hyphen and en dash separate the bounds; only the first two parts are used.
				string[] startslutarray = i.Split('-', '–');
				// Stripping 'x' turns "19xx" into the prefix "19", which Match later widens to
				// cover every ID starting with 19.
				Start = startslutarray[0].Trim().Replace("x", "");
				End = startslutarray[1].Trim().Replace("x", "");
			}
			else
			{
				Start = i.Trim().Replace("x", "");
				End = i.Trim().Replace("x", "");
			}
			PadUp();
			CheckIfValid();
		}


		/// <summary>
		/// Both bounds null; Empty is true and CheckIfValid accepts this state.
		/// </summary>
		public Interval()
		{
			Start = null;
			End = null;
		}


		public Interval(Interval i)
		{
			Start = i.Start;
			End = i.End;
		}


		public Interval(string start, string end)
		{
			Start = start;
			End = end;
			PadUp();
			CheckIfValid();
		}

		internal void PadUp()
		{
			// Example: Start "1910" with End "19" gives End "1999".
			if (Start.Length > End.Length)
				End = End.PadRight(Start.Length, '9');
		}

		internal void CheckIfValid()
		{
			if (Start == null && End == null)
				return;

			// Example: "2000" to "1999" throws.
			if (string.Compare(Start, End, StringComparison.InvariantCulture) > 0)
				throw new InvalidIntervalException("Start value \"" + Start +
												   "\" is greater than end value \"" + End + "\".");
		}


		public bool Empty => string.IsNullOrEmpty(Start);

		internal bool Overlaps(Interval other)
		{
			// Disjoint when other starts past this padded end or ends before this start. Example:
			// "1910–1930" against "1931" gives false, since "1931" > "1930999…".
			if (string.Compare(other.Start, End.PadRight(padCount, '9'), StringComparison.InvariantCulture) > 0)
				return false;
			if (string.Compare(other.End.PadRight(padCount, '9'), Start, StringComparison.InvariantCulture) < 0)
				return false;
			return true;
		}

		public bool Match(string accountID)
		{
			// Example: "1935" matches interval "19", since "1935" ≥ "19" and ≤ "1999…9".
			return string.Compare(accountID, Start, StringComparison.InvariantCulture) >= 0 && string.Compare(accountID, End.PadRight(padCount, '9'), StringComparison.InvariantCulture) <= 0;
		}

		public override string ToString()
		{
			if (Empty)
				return "";

			if (Start == End)
				return Start;

			return Start + "–" + End;
		}

		// Subtraktion

		public static AccountIntervalCollection operator -(Interval x, Interval other)
		{
			var result = new AccountIntervalCollection();

			// With no overlap, the result holds x itself, not a copy.
			if (!x.Overlaps(other))
			{
				result.AddInterval(x);
				return result;
			}

			var underreStart = x.Start;

			// When other.Start only adds trailing zeros to x.Start, x.Start is zero-padded to the
			// same length. That way x "19" and other "1900" count as the same lower bound.
			if (other.Start.Length > x.Start.Length && other.Start.Substring(x.Start.Length).TrimEnd('0').Length == 0)
				underreStart = x.Start.PadRight(other.Start.Length, '0');

			// Kolla om hela intervallet ska tas bort.
			if (string.Compare(other.Start, underreStart, StringComparison.InvariantCulture) <= 0 &&
				string.Compare(other.End.PadRight(padCount, '9'), x.End.PadRight(padCount, '9'), StringComparison.InvariantCulture) >= 0)
			{
				// Hela intervallet
				return result;
			}

			// Left piece ends one below other.Start. Example: x "1900–1999" minus "1950–1959"
			// gives "1900–1949".
			if (string.Compare(other.Start, underreStart, StringComparison.InvariantCulture) > 0)
				result.AddInterval(new Interval(x.Start, Decrease(other.Start)));
			// Right piece starts one above other.End, giving "1960–1999" in that example.
			if (string.Compare(other.End.PadRight(padCount, '9'), x.End.PadRight(padCount, '9'), StringComparison.InvariantCulture) < 0)
				result.AddInterval(new Interval(Increase(other.End), x.End));

			return result;
		}

		public static AccountIntervalCollection Subtract(Interval left, Interval right)
		{
			return left - right;
		}

		private static string Decrease(string s)
		{
			// long.Parse needs digits only and drops leading zeros, so "0100" becomes "99".
			var x = long.Parse(s);
			x--;
			return x.ToString();
		}

		private static string Increase(string s)
		{
			var x = long.Parse(s);
			x++;
			return x.ToString();
		}
	}
}
