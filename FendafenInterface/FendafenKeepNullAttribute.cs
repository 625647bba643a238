/*
 * Marks a string property that keeps a null row value instead of Record's empty-string default.
 */
using System;

namespace FendafenInterface
{
	[AttributeUsage(AttributeTargets.Property)]
	public class FendafenKeepNullAttribute : Attribute
	{
	}
}
