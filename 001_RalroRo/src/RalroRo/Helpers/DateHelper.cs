/*
 * Current time as UTC ticks; GetTimeStamp gives the same as a string, which readers parse back
 * with Convert.ToInt64.
 */
using System;

namespace RalroRo.Helpers
{
    public static class DateHelper
    {
        public static long GetCurrentUTCTimeTicks
        {
            get { return DateTime.UtcNow.Ticks; }
        }

        public static string GetTimeStamp()
        {
            return GetCurrentUTCTimeTicks.ToString();
        }
    }
}
