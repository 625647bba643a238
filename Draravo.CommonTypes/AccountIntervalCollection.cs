/*
 * Holds a set of non-overlapping account-number intervals, ordered by each interval's Start
 * string, and supports parsing a comma-separated list, overlap tests, matching an account ID and
 * subtraction. Every insertion goes through AddInterval, which runs CheckOverlap against the
 * intervals already held before storing, so an overlap throws InvalidIntervalException.
 * Subtraction builds new collections from the pieces Interval's minus operator returns.
 * Enumeration yields the sorted list's values in key order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draravo.CommonTypes
{
	public class AccountIntervalCollection : IEnumerable<Interval>
	{
		public string Start
		{
			// Start of the first interval in key order; throws on an empty collection.
			get { return _accountIntervals.Values[0].Start; }
		}

		public string End
		{
			// Throws when the collection is empty, since there is no last interval.
			get { return _accountIntervals.Values[_accountIntervals.Count - 1].End; }
		}

		private SortedList<string, Interval> _accountIntervals { get; } = new SortedList<string, Interval>();

		//
		// Konstruktorer
		//

		public AccountIntervalCollection()
		{
		}

		/// <summary>
		/// Null or empty input leaves the collection empty and blank pieces are skipped, so
		/// "1910-1930, ,2440" gives two intervals, each parsed by Interval(string).
		/// </summary>
		public AccountIntervalCollection(string accounts)
		{
			if (string.IsNullOrEmpty(accounts))
				return;

			foreach (var i in accounts.Split(','))
			{
				if (!string.IsNullOrWhiteSpace(i))
					AddInterval(new Interval(i));
			}
		}

		public AccountIntervalCollection(AccountIntervalCollection other)
		{
			// Each interval goes through the Interval copy constructor, so the two collections do
			// not share Interval instances.
			foreach (var i in other)
				AddInterval(new Interval(i));
		}

		public void AddInterval(Interval i)
		{
			CheckOverlap(i);
			_accountIntervals.Add(i.Start, i);
		}

		public bool Empty
		{
			get { return _accountIntervals.Count == 0; }
		}

		//
		// Privata funktioner
		//

		private void CheckOverlap(Interval interval)
		{
			// Linear scan, so adding n intervals one by one costs quadratic time.
			foreach (var i in this)
			{
				if (i.Overlaps(interval))
					throw new InvalidIntervalException(string.Format("Interval \"{0}\" overlaps \"{1}\".", interval, i));
			}
		}


		/// <summary>
		/// True if any interval of other overlaps any interval here; an empty other gives false.
		/// </summary>
		public bool Overlaps(AccountIntervalCollection other)
		{
			foreach (var i in other)
			{
				if (Overlaps(i))
					return true;
			}

			return false;
		}


		public bool Overlaps(Interval other)
		{
			foreach (var i in _accountIntervals.Values)
			{
				if (i.Overlaps(other))
					return true;
			}

			return false;
		}

		public bool Match(string accountID)
		{
			// An empty collection matches nothing.
			return this.Any(i => i.Match(accountID));
		}

		// Subtraktion

		public static AccountIntervalCollection operator -(AccountIntervalCollection x, Interval other)
		{
			// x is not changed; each interval contributes zero, one or two remaining pieces to the
			// new collection.
			var result = new AccountIntervalCollection();

			foreach (var i in x)
			{
				foreach (var j in i - other)
					result.AddInterval(j);
			}

			return result;
		}


		public static AccountIntervalCollection operator -(AccountIntervalCollection x, AccountIntervalCollection other)
		{
			// Copying x first lets each -= build a new collection without touching x; each step
			// removes one interval of other from all remaining pieces.
			var result = new AccountIntervalCollection(x);

			foreach (var i in other)
				result -= i;

			return result;
		}


		//
		// Presentation
		//

		public override string ToString()
		{
			if (_accountIntervals.Count == 0)
				return "";

			var list = new List<string>();

			foreach (var i in this)
				list.Add(i.ToString());

			// Example output: "1910–1930, 2440".
			return string.Join(", ", list);
		}


		//
		// Interna funktioner
		//

		public IEnumerator<Interval> GetEnumerator()
		{
			foreach (var i in _accountIntervals.Values)
				yield return i;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
