/*
 * Marker attribute for properties; it carries no data.
 */
using System;

namespace FendafenInterface
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PeriodAttribute : Attribute
	{
	}
}
