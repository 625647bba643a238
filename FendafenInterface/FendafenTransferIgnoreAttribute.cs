/*
 * Properties marked with this are skipped when Record copies row values into objects, though
 * CreateRowFromFields still writes them.
 */
using System;

namespace FendafenInterface
{
	[AttributeUsage(AttributeTargets.Property)]
	public class FendafenTransferIgnoreAttribute : Attribute
	{
	}
}
