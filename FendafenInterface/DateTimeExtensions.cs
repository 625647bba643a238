/*
 * Extension that turns a DateTime into whole seconds since 1970-01-01. The fraction is cut off and
 * Kind is ignored, so 1970-01-02 gives 86400. A result outside the int range throws
 * OverflowException from the checked cast.
 */
using System;

namespace FendafenInterface
{
	public static class DateTimeExtensions
	{
		public static int ToUnixTime(this DateTime dateTime)
		{
			var unixEpoch = new DateTime(1970, 1, 1);

			return checked((int) (dateTime - unixEpoch).TotalSeconds);
		}
	}
}
