/*
 * int helpers: cached number strings, the bit helpers of LongExtension for int flags, and a
 * stepping index.
 */
using System;

// ReSharper disable once CheckNamespace
public static class IntExtension
{
    private const int CACHE_MIN = -1000;
    private const int CACHE_MAX = 10000;

    private static readonly string[] cache = new string[CACHE_MAX - CACHE_MIN + 1];

    /// <summary>
    /// The same text as ToString(); strings of small numbers are made once and reused. With a
    /// format, that text is put into it at {0}.
    /// </summary>
    public static string ToStringFast(this int value, string format = null)
    {
        string text;
        if (value >= CACHE_MIN && value <= CACHE_MAX)
        {
            int index = value - CACHE_MIN;
            text = cache[index];
            if (text == null)
            {
                text = value.ToString();
                cache[index] = text;
            }
        }
        else
        {
            text = value.ToString();
        }

        return format == null ? text : string.Format(format, text);
    }

    /// <summary>
    /// As the long versions: the value is a copy, so the caller assigns the result back. bitIndex
    /// is expected to be 0-31.
    /// </summary>
    public static int AddBit(this int flags, int bitIndex)
    {
        return flags | (1 << bitIndex);
    }

    public static int RemoveBit(this int flags, int bitIndex)
    {
        return flags & ~(1 << bitIndex);
    }

    public static bool HasBit(this int flags, int bitIndex)
    {
        return (flags & (1 << bitIndex)) != 0;
    }

    /// <summary>
    /// The index of one of the set bits, each equally likely; -1 when no bit is set.
    /// </summary>
    public static int RandomBit(this int bits)
    {
        int count = 0;
        for (int i = 0; i < 32; i++)
        {
            if ((bits & (1 << i)) != 0)
            {
                count++;
            }
        }

        if (count == 0)
        {
            return -1;
        }

        int target = RandomExtension.Range(0, count);
        for (int i = 0; i < 32; i++)
        {
            if ((bits & (1 << i)) != 0)
            {
                if (target == 0)
                {
                    return i;
                }
                target--;
            }
        }

        return -1;
    }

    /// <summary>
    /// True when every bit of flag is set in value.
    /// </summary>
    public static bool HasFlag(this int value, int flag)
    {
        return (value & flag) == flag;
    }

    /// <summary>
    /// value + step, starting again from 0 once it passes max (cycles through 0..max).
    /// </summary>
    public static int IncrementCeil(this int value, int max, int step)
    {
        value += step;
        return value > max ? 0 : value;
    }
}
