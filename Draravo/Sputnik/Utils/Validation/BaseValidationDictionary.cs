/*
 * Turns lambdas that select a property into string keys, optionally prefixed, and forwards them to
 * the abstract string-keyed AddError and GetErrorsFromKey that subclasses implement.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Sputnik.Utils.Reflection;

namespace Sputnik.Utils.Validation
{
	public abstract class BaseValidationDictionary: IValidationDictionary
	{
		public void AddError<T>(Expression<Func<T>> propertyNameExp, string errorMessage, string keyPrefix = null)
		{
			var key = "";

			// Prefix "Address" with () => Street gives key "Address.Street"; an empty prefix still
			// adds the dot, giving ".Street".
			if (keyPrefix != null)
				key = keyPrefix + ".";

			key += PropertyNameExtractor.GetPropertyName(propertyNameExp);

			AddError(key, errorMessage);
		}

		public abstract void AddError(string key, string errorMessage);

		public List<string> GetErrorsFromKey<T>(Expression<Func<T>> propertyNameExp, string keyPrefix = null)
		{
			var key = PropertyNameExtractor.GetPropertyName(propertyNameExp);

			if (keyPrefix != null)
				key = keyPrefix + "." + key;

			return GetErrorsFromKey(key);
		}

		public abstract List<string> GetErrorsFromKey(string key);


		public abstract bool IsValid { get; }
	}
}
