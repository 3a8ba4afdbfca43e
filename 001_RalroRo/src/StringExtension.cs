/*
 * string helpers.
 */
using System;

// ReSharper disable once CheckNamespace
public static class StringExtension
{
    public static int ToInt32(this string value)
    {
        return Convert.ToInt32(value);
    }

    /// <summary>
    /// Ordinal search (no culture rules); caseSensitive false ignores case.
    /// </summary>
    public static bool ContainsFast(this string source, string value, bool caseSensitive = true)
    {
        return source.IndexOf(value, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
