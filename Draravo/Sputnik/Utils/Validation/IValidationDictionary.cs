/*
 * Contract for collecting validation errors under string keys, with overloads that take the key
 * from a lambda's property name.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Sputnik.Utils.Validation
{
  public interface IValidationDictionary
  {
    void AddError<T>(Expression<Func<T>> propertyNameExp, string errorMessage, string keyPrefix = null);

    void AddError(string key, string errorMessage);

		bool IsValid { get; }

		List<string> GetErrorsFromKey<T>(Expression<Func<T>> propertyNameExp, string keyPrefix = null);

		List<string> GetErrorsFromKey(string key);
  }
}
