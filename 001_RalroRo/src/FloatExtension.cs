/*
 * float comparisons.
 */
using System;

// ReSharper disable once CheckNamespace
public static class FloatExtension
{
    /// <summary>
    /// min <= value <= max.
    /// </summary>
    public static bool Between(this float value, float min, float max)
    {
        return value >= min && value <= max;
    }

    /// <summary>
    /// True when value and target differ by less than one unit of the given decimal digit
    /// (digits 2: less than 0.01).
    /// </summary>
    public static bool ApproximatelyScale(this float value, float target, int digits)
    {
        return Math.Abs(value - target) < Math.Pow(10, -digits);
    }
}
