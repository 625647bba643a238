/*
 * Exception raised by Interval and AccountIntervalCollection when a start exceeds its end or
 * intervals overlap.
 */
using System;

namespace Draravo.CommonTypes
{
	public class InvalidIntervalException : Exception
	{
		public InvalidIntervalException(string message)
			: base(message)
		{
		}

		public InvalidIntervalException()
		{
		}

		public InvalidIntervalException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}
}
