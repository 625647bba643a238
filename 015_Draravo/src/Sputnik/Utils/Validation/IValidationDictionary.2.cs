using System.Collections.Generic;
using System.Linq.Expressions;
using System;

namespace Sputnik.Utils.Validation
{
    /// <summary>
    /// Collects validation errors under keys. The generic overloads take the key from a property
    /// expression, with an optional prefix.
    /// </summary>
    public interface IValidationDictionary
    {
        bool IsValid { get; }
        void AddError(string key, string errorMessage);
        void AddError<T>(Expression<Func<T>> propertyNameExp, string errorMessage, string keyPrefix = null);

        List<string> GetErrorsFromKey(string key);
        List<string> GetErrorsFromKey<T>(Expression<Func<T>> propertyNameExp, string keyPrefix = null);
    }
}
