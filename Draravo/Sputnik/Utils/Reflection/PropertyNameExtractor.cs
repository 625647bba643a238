/*
 * Returns the member name from a lambda whose body is a member access: () => x.Name gives "Name".
 */
using System;
using System.Linq.Expressions;

namespace Sputnik.Utils.Reflection
{
  public static class PropertyNameExtractor
  {
		public static string GetPropertyName<T>(Expression<Func<T>> expression)
		{
			return ((MemberExpression)expression.Body).Member.Name;
		}
  }
}
