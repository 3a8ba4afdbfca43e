using System;
using UnityEngine;

public static class LongExtension
{          
    /// <summary>
    /// Parameters are copies, so every method returns the new value; the caller must assign it
    /// back. bitIndex is expected to be 0–63.
    /// </summary>
    public static long AddBit(this long flags, int bitIndex)
    {
        return flags |= (1L << bitIndex);
    }

    public static long RemoveBit(this long flags, int bitIndex)
    {
        return flags = flags & ~(1L << bitIndex);
    }

    public static bool HasBit(this long flags, int bitIndex)
    {
        return (flags & (1L << bitIndex)) != 0;
    }

    /// <summary>
    /// Returns -1 when no bit is set. Otherwise it wraps around the 64 bits and counts set bits
    /// until it reaches a random target, then returns the last set bit found.
    /// </summary>
    public static int RandomBit(this long bits)
    {
        if (bits == 0)
        {
            return -1;
        }

        var first = 0;
        var target = RandomExtension.Range(0, 64);

        var count = 0;
        for (var i = 0; i < 64; i++)
        {
            if ((bits & (1L << i)) != 0)
            {
                count++;
                first = i;
            }

            if (i == 63)
            {
                i = -1;
            }

            if (count > 0 && count >= target)
            {
                break;
            }
        }

        return first;
    }
}
