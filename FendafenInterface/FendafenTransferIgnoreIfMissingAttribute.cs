/*
 * Record copies a property marked with this only when the row has a column of its name; otherwise
 * the property is left as it was.
 */
using System;

namespace FendafenInterface
{
	public class FendafenTransferIgnoreIfMissingAttribute : Attribute
	{
	}
}
