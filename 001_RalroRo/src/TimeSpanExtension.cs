/*
 * TimeSpan text for countdowns.
 */
using System;

// ReSharper disable once CheckNamespace
public static class TimeSpanExtension
{
    /// <summary>
    /// "h:mm:ss" from one hour up, else "mm:ss"; a negative span shows as "00:00".
    /// </summary>
    public static string GetFormattedTime(this TimeSpan timeSpan)
    {
        if (timeSpan < TimeSpan.Zero)
        {
            timeSpan = TimeSpan.Zero;
        }

        int hours = (int)timeSpan.TotalHours;
        if (hours > 0)
        {
            return string.Format("{0}:{1:00}:{2:00}", hours, timeSpan.Minutes, timeSpan.Seconds);
        }

        return string.Format("{0:00}:{1:00}", timeSpan.Minutes, timeSpan.Seconds);
    }
}
