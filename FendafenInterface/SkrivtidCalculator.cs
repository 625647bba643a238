using System;

namespace FendafenInterface
{
	public static class SkrivtidCalculator
	{
		/// <summary>
		/// Write time in Unix seconds, shifted forward nine hours as the table store expects.
		/// </summary>
		public static int GetSkrivtid()
		{
			return GetSkrivtid(DateTime.UtcNow);
		}

		public static int GetSkrivtid(DateTime time)
		{
			return DateTimeExtensions.ToUnixTime(time.AddHours(9)); // Just nu måste vi alltid lägga till 9 timmar in i Fendafen.
		}
	}
}
