/*
 * Extension methods that turn ints, floats and strings into display strings with digit grouping or
 * currency, using the current culture.
 */
using System;

public static class FormatExtension
{
    /// <summary>
    /// The custom pattern has no required digits, so 1234567 gives 1,234,567 with the culture's
    /// separator, while 0 gives an empty string.
    /// </summary>
    public static string ToFormattedString(this int i)
    {
        return String.Format("{0:###,###}", i);
    }

    public static string ToCoinFormattedString(this int i)
    {
        // Zero is handled apart because the grouping pattern would render it as an empty string;
        // 2500 gives 2,500.
        return i == 0 ? i.ToString() : String.Format("{0:###,###}", i);
    }

    public static string ToCurrencyFormattedString(this int i)
    {
        // C2 uses the current culture's currency symbol with two decimals, so 5 becomes $5.00
        // under en-US.
        return String.Format("{0:C2}", i);
    }

    public static string ToFixedDecimal(this float i, int dec)
    {
        return string.Format(string.Format("{{0:F{0}}}", dec), i);
    }

    public static string ToFormattedString(this float i)
    {
        // The pattern rounds floats to whole numbers: 1234.6 gives 1,235.
        return String.Format("{0:###,###}", i);
    }

    public static string ToCoinFormattedString(this float i)
    {
        return i == 0 ? i.ToString() : String.Format("{0:#,##0}", i);
    }

    public static string ToCurrencyFormattedString(this float i)
    {
        return String.Format("{0:C2}", i);
    }

    public static string ToFixedDecimal(this int i, int dec)
    {
        return string.Format(string.Format("{{0:D{0}}}", dec), i);
    }

    public static string ToFormattedString(this string i)
    {
        return String.Format("{0:###,###}", ParseNumber(i));
    }

    public static string ToCoinFormattedString(this string i)
    {
        return i == "0" ? i : String.Format("{0:#,##0}", ParseNumber(i));
    }

    public static string ToCurrencyFormattedString(this string i)
    {
        return String.Format("{0:C2}", ParseNumber(i));
    }

    public static string ToFixedDecimal(this string i, int dec)
    {
        return string.Format(string.Format("{{0:F{0}}}", dec), ParseNumber(i));
    }

    private static object ParseNumber(string i)
    {
        decimal d;
        return decimal.TryParse(i, out d) ? (object)d : i;
    }
}
