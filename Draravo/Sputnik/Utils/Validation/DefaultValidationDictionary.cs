/*
 * Stores validation messages in lists keyed by string, and remembers the most recent key and
 * message, which ToString returns. The dictionary is valid while no key has been added; Clear
 * resets it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sputnik.Utils.Validation
{
	public class DefaultValidationDictionary : BaseValidationDictionary
	{
		private string lastKey;
		private string lastError;

		public Dictionary<string, List<string>> Errors { get; private set; }

		public DefaultValidationDictionary()
		{
			Errors = new Dictionary<string, List<string>>();
		}

		public override void AddError(string key, string errorMessage)
		{
			if (!Errors.ContainsKey(key))
				Errors[key] = new List<string>();

			// Each call appends, so the same message added twice is listed twice.
			Errors[key].Add(errorMessage.Substring(0));

			lastKey = key.Substring(0);
			lastError = errorMessage.Substring(0);
		}

		public override bool IsValid
		{
			// A key exists only once a message was added under it, so no keys means no messages.
			get { return Errors.Count == 0; }
		}

		public string LastErrorKey
		{
			get { return lastKey; }
		}
		public string LastErrorMessage
		{
			get { return lastError; }
		}

		public int MessageCount
		{
			// Counts messages, not keys: two messages under one key and one under another give 3.
			get { return Errors.Sum(list => list.Value.Count()); }
		}

		public void Clear()
		{
			lastKey = null;
			lastError = null;
			Errors.Clear();
		}

		public override string ToString()
		{
			return lastError;
		}

		public override List<string> GetErrorsFromKey(string key)
		{
			// An unknown key gives an empty list; a known key gives a new list of copied strings,
			// so callers cannot change the stored list.
			return !Errors.ContainsKey(key) ? new List<string>() : Errors[key].Select(a => new string(a.ToCharArray())).ToList();
		}
	}
}
