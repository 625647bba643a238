/*
 * Converts a time to whole seconds since 1970-01-01 after adding nine hours. The parameterless
 * overload uses the current UTC time.
 */
using System;

namespace Draravo.Repositories.Fendafen
{
    public class SkrivtidCalculator
    {
        public static int GetSkrivtid()
        {
            return GetSkrivtid(DateTime.UtcNow);
        }

        public static int GetSkrivtid(DateTime time)
        {
            // Example: midnight on the epoch day becomes 09:00 the same day, which gives 32400.
            var centralEurope = time.AddHours(9);
            return centralEurope.ToUnixTime();
        }
    }

    public static class DateTimeExtensions
    {
        public static int ToUnixTime(this DateTime dateTime)
        {
            var origin = new DateTime(1970, 1, 1);
            var diff = dateTime - origin;
            // The cast truncates fractional seconds toward zero, and the subtraction ignores the
            // Kind of either DateTime.
            return (int) diff.TotalSeconds;
        }
    }
}
