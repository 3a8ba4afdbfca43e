/*
 * Extension methods on arrays cover formatting, maximum search, LINQ-like lookups with plain
 * loops, copying, counting, and random or weighted picks through UnityEngine.Random. Most methods
 * read Length directly, so they need a non-null array; only the Max family, MaxIndex and
 * LengthSafe handle null themselves. Weighted picks walk the weights in order, subtracting each
 * from a random number until it falls inside one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class ArrayExtension
{
    /// <summary>
    /// Returns "null" for a null array and "[]" for an empty one, but joins other arrays without
    /// brackets, so {1,2,3} gives "1, 2, 3". A null element throws, because ToString is called on
    /// it.
    /// </summary>
    public static string ToStringFull<T>(this T[] array, string separator = ", ")
    {
        if (array == null) return "null";
        if (array.Length == 0) return "[]";

        var builder = new StringBuilder();
        for (int i = 0, n = array.Length; i < n; i++)
        {
            if (i > 0)
                builder.Append(separator);

            builder.Append(array[i].ToString());
        }

        return builder.ToString();
    }

    public static int Max(this int[] array)
    {
        // A null or empty array returns -1.
        if (array == null || array.Length == 0)
            return -1;

        if (array.Length == 1)
            return array[0];

        // The strict comparison keeps the first maximum; for {3, 7, 2}, m ends as 7.
        int m = array[0];
        for (int i = 1, n = array.Length; i < n; i++)
        {
            if (array[i] > m)
                m = array[i];
        }

        return m;
    }

    /// <summary>
    /// The selector runs once per element, and the result is the largest selected value, not the
    /// element itself.
    /// </summary>
    public static int Max<T>(this T[] array, Func<T, int> selector)
    {
        if (array == null || array.Length == 0)
            return -1;

        if (array.Length == 1)
            return selector(array[0]);

        int m = selector(array[0]);
        for (int i = 1, n = array.Length; i < n; i++)
        {
            int v = selector(array[i]);
            if (v > m)
                m = v;
        }

        return m;
    }

    public static float Max(this float[] array)
    {
        if (array == null || array.Length == 0)
            return -1;

        if (array.Length == 1)
            return array[0];

        float m = array[0];
        for (int i = 1, n = array.Length; i < n; i++)
        {
            if (array[i] > m)
                m = array[i];
        }

        return m;
    }

    public static float Max<T>(this T[] array, Func<T, float> selector)
    {
        if (array == null || array.Length == 0)
            return -1;

        if (array.Length == 1)
            return selector(array[0]);

        float m = selector(array[0]);
        for (int i = 1, n = array.Length; i < n; i++)
        {
            float v = selector(array[i]);
            if (v > m)
                m = v;
        }

        return m;
    }

    /// <summary>
    /// Ties resolve to the lowest index, because only a strictly larger value moves it, so {1, 5,
    /// 5} gives 1. A null or empty array returns -1.
    /// </summary>
    public static int MaxIndex(this float[] array)
    {
        if (array == null || array.Length == 0)
            return -1;

        if (array.Length == 1)
            return 0;

        int index = 0;
        for (int i = 1, n = array.Length; i < n; i++)
        {
            if (array[i] > array[index])
                index = i;
        }

        return index;
    }

    public static int MaxIndex<T>(this T[] array, Func<T, float> selector)
    {
        if (array == null || array.Length == 0)
            return -1;

        if (array.Length == 1)
            return 0;

        int index = 0;
        for (int i = 1, n = array.Length; i < n; i++)
        {
            // The selector is called twice per step: once for the candidate and once for the
            // current best.
            if (selector(array[i]) > selector(array[index]))
                index = i;
        }

        return index;
    }

    /// <summary>
    /// Copies the elements into a list whose capacity is exactly the array length.
    /// </summary>
    public static List<T> ToList<T>(this T[] array)
    {
        var list = new List<T>(array.Length);
        for (int i = 0, n = array.Length; i < n; i++)
        {
            list.Add(array[i]);
        }
        return list;
    }

    public static T LastOrDefault<T>(this T[] array)
    {
        return array.Length > 0 ? array[array.Length - 1] : default(T);
    }

    /// <summary>
    /// Searches from the end, so the last matching element wins; returns default(T) when nothing
    /// matches.
    /// </summary>
    public static T LastOrDefault<T>(this T[] array, Predicate<T> predicate)
    {
        for (int i = array.Length - 1; i >= 0; i--)
        {
            if (predicate(array[i]))
                return array[i];
        }

        return default(T);
    }

    public static T FirstOrDefault<T>(this T[] array)
    {
        return array.Length > 0 ? array[0] : default(T);
    }

    /// <summary>
    /// Starts at startIndex and returns the first match, with the same logic as Find.
    /// </summary>
    public static T FirstOrDefault<T>(this T[] array, Predicate<T> predicate, int startIndex = 0)
    {
        for (int i = startIndex, n = array.Length; i < n; i++)
        {
            if (predicate(array[i]))
                return array[i];
        }

        return default(T);
    }

    public static T Find<T>(this T[] array, Predicate<T> predicate, int startIndex = 0)
    {
        for (int i = startIndex, n = array.Length; i < n; i++)
        {
            if (predicate(array[i]))
                return array[i];
        }

        return default(T);
    }

    /// <summary>
    /// Calls Equals on each element, so reaching a null element throws before later elements are
    /// checked.
    /// </summary>
    public static bool Contains<T>(this T[] array, T element)
    {
        for (int i = 0, n = array.Length; i < n; i++)
        {
            if (array[i].Equals(element))
                return true;
        }

        return false;
    }

    public static List<T> FindAll<T>(this T[] array, Predicate<T> match, int index = 0)
    {
        List<T> list = new List<T>();

        for (int i = index, n = array.Length; i < n; i++)
        {
            if (match(array[i]))
                list.Add(array[i]);
        }

        return list;
    }

    /// <summary>
    /// Returns -1 when nothing matches from index onward.
    /// </summary>
    public static int FindIndex<T>(this T[] array, Predicate<T> match, int index = 0)
    {
        for (int i = index, n = array.Length; i < n; i++)
        {
            if (match(array[i]))
                return i;
        }

        return -1;
    }

    public static int LengthSafe<T>(this T[] sourceArray)
    {
        return sourceArray != null ? sourceArray.Length : 0;
    }

    /// <summary>
    /// Copies the first length elements into the start of destinationArray. Below 36 elements it
    /// uses an element loop, otherwise Array.Copy. A zero or negative length does nothing.
    /// </summary>
    public static void Copy<T>(this T[] sourceArray, T[] destinationArray, int length)
    {
        if (length <= 0)
            return;

        if (length < 36)
        {
            for (int i = 0; i < length; i++)
            {
                destinationArray[i] = sourceArray[i];
            }
        }
        else
        {
            Array.Copy(sourceArray, destinationArray, length);
        }
    }

    /// <summary>
    /// A non-positive length falls into the loop, which then runs zero times. When source and
    /// destination are the same array and sourceIndex is greater than destinationIndex, the forward
    /// loop reads each slot before overwriting it; ArrayUtility.RemoveAt relies on this.
    /// </summary>
    public static void Copy<T>(this T[] sourceArray, int sourceIndex, T[] destinationArray, int destinationIndex, int length)
    {
        if (length < 36)
        {
            for (int i = 0; i < length; i++)
            {
                destinationArray[i + destinationIndex] = sourceArray[i + sourceIndex];
            }
        }
        else
        {
            Array.Copy(sourceArray, sourceIndex, destinationArray, destinationIndex, length);
        }
    }

    public static int Count<T>(this T[] array, Predicate<T> predicate)
    {
        var c = 0;
        for (int i = 0, n = array.Length; i < n; i++)
        {
            if (predicate(array[i]))
                c++;
        }

        return c;
    }

    public static void ForEach<T>(this T[] array, Action<T> action)
    {
        for (int i = 0, n = array.Length; i < n; i++)
        {
            action(array[i]);
        }
    }

    /// <summary>
    /// from and to may be equal, which leaves the array unchanged.
    /// </summary>
    public static void Swap<T>(this T[] array, int from, int to)
    {
        T value = array[from];
        array[from] = array[to];
        array[to] = value;
    }

    /// <summary>
    /// Returns true for an empty array.
    /// </summary>
    public static bool All<T>(this T[] array, Predicate<T> predicate)
    {
        for (int i = 0, n = array.Length; i < n; i++)
        {
            if (!predicate(array[i]))
                return false;
        }

        return true;
    }

    public static bool Any<T>(this T[] array, Predicate<T> match)
    {
        for (int i = 0, n = array.Length; i < n; i++)
        {
            if (match(array[i]))
                return true;
        }

        return false;
    }

    /// <summary>
    /// An empty array yields index 0, and the access then throws.
    /// </summary>
    public static T Random<T>(this T[] array)
    {
        return array[array.RandomIndex()];
    }
    
    public static int RandomIndex<T>(this T[] array)
    {
        // The integer Range excludes its upper bound, so the result is 0..Length-1.
        return UnityEngine.Random.Range(0, array.Length);
    }

    /// <summary>
    /// Swaps swapcount random pairs (Length by default) in place within startIndex..end. A pair may
    /// be the same index. The same array is returned for chaining.
    /// </summary>
    public static T[] Randomize<T>(this T[] array, int swapcount = 0, int startIndex = 0)
    {
        if (swapcount <= 0)
            swapcount = array.Length;

        var current = default(T);
        var length = array.Length;
        var r1 = 0;
        var r2 = 0;
        for (var i = 0; i < swapcount; ++i)
        {
            r1 = UnityEngine.Random.Range(startIndex, length);
            r2 = UnityEngine.Random.Range(startIndex, length);
            current = array[r1];
            array[r1] = array[r2];
            array[r2] = current;
        }

        return array;
    }

    public static int Sum(this int[] array)
    {
        var c = 0;
        for (int i = 0, n = array.Length; i < n; i++)
        {
            c += array[i];
        }

        return c;
    }

    public static int Sum<T>(this T[] array, Func<T, int> converter)
    {
        var c = 0;
        for (int i = 0, n = array.Length; i < n; i++)
        {
            c += converter(array[i]);
        }

        return c;
    }

    /// <summary>
    /// Picks index i with probability weight/total. For weights {2, 0, 3}, the total is 5 and rnd
    /// falls in 0..4. With rnd 3: it is not below 2, so it becomes 1; it is not below 0; it is
    /// below 3, giving index 2. Zero-weight elements are never picked, and with a zero total no
    /// element passes, so the result is -1. The selector runs up to twice per element, plus once
    /// inside Sum.
    /// </summary>
    public static int RandomIndexByWeight<T>(this T[] array, Func<T, int> weightSelector)
    {
        int w = array.Sum(weightSelector);

        int rnd = UnityEngine.Random.Range(0, w);
        int index = -1;

        for (int i = 0, n = array.Length; i < n; i++)
        {
            if (rnd < weightSelector(array[i]))
            {
                index = i;
                break;
            }
            else
            {
                rnd -= weightSelector(array[i]);
            }
        }

        return index;
    }

    /// <summary>
    /// The same walk, using the array values themselves as weights.
    /// </summary>
    public static int RandomIndexByWeight(this int[] array)
    {
        int w = array.Sum();

        int rnd = UnityEngine.Random.Range(0, w);
        int index = -1;

        for (int i = 0, n = array.Length; i < n; i++)
        {
            if (rnd < array[i])
            {
                index = i;
                break;
            }
            else
            {
                rnd -= array[i];
            }
        }

        return index;
    }

    /// <summary>
    /// Works as above but uses the supplied total. If elementsSum exceeds the real sum, rnd can
    /// pass every element and the result is -1.
    /// </summary>
    public static int RandomIndexByWeight(this int[] array, int elementsSum)
    {
        int w = elementsSum;

        int rnd = UnityEngine.Random.Range(0, w);
        int index = -1;

        for (int i = 0, n = array.Length; i < n; i++)
        {
            if (rnd < array[i])
            {
                index = i;
                break;
            }
            else
            {
                rnd -= array[i];
            }
        }

        return index;
    }

    /// <summary>
    /// Returns default(T) when no index was picked, for example when all weights are zero.
    /// </summary>
    public static T RandomElementByWeight<T>(this T[] array, Func<T, int> weightSelector)
    {
        var index = array.RandomIndexByWeight(weightSelector);

        return index != -1 ? array[index] : default(T);
    }
}
