/*
 * Marks a property that Record sets to null instead of failing when converting a row value
 * overflows; Dependent holds an optional string.
 */
using System;

namespace FendafenInterface
{
	[AttributeUsage(AttributeTargets.Property)]
	public class FendafenIgnoreAbnormalsAttribute : Attribute
	{
		public readonly string Dependent;

		public FendafenIgnoreAbnormalsAttribute()
		{
			Dependent = null;
		}

		public FendafenIgnoreAbnormalsAttribute(string dependent)
		{
			Dependent = dependent;
		}
	}
}
