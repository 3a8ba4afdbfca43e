using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Object = System.Object;

public static class ListExtension
{
    #region MISCELLANEOUS
    /// <summary>
    /// A null list gives "null" and an empty one "[]", but a filled list is joined without
    /// brackets, e.g. 1, 2, 3. Null elements throw on ToString.
    /// </summary>
    public static string ToStringFull<T>(this List<T> list, string separator = ", ")
    {
        if (list == null)
        {
            return "null";
        }
        if (list.Count <= 0)
        {
            return "[]";
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (i > 0)
            {
                sb.Append(separator);
            }
            sb.Append(list[i].ToString());
        }
        return sb.ToString();
    }

    /// <summary>
    /// Asking for at least Count items clears the list, so overshooting never throws. A zero count
    /// removes nothing; a negative count throws from RemoveRange.
    /// </summary>
    public static void RemoveLast<T>(this List<T> list, int removeCount = 1)
    {
        int count = list.Count;
        if (removeCount >= count)
        {
            list.Clear();
        }
        else if (removeCount == 1)
        {
            list.RemoveAt(count - 1);
        }
        else
        {
            list.RemoveRange(count - removeCount, removeCount);
        }
    }

    /// <summary>
    /// Returns a new list and leaves the source alone; with 3 items and skipCount 1 the copy holds
    /// the first 2.
    /// </summary>
    public static List<T> WithoutLast<T>(this List<T> list, int skipCount = 1)
    {
        // Also returns an empty list when exactly skipCount items exist, e.g. 1 item and skipCount
        // 1.
        if (list.Count < 1 + skipCount)
        {
            return new List<T>();
        }

        List<T> res = new List<T>();
        for (int i = 0; i < list.Count - skipCount; i++)
        {
            res.Add(list[i]);
        }
        return res;
    }

    public static T LastOr<T>(this List<T> list, T def)
    {
        int length = list.Count;
        if (length > 0)
        {
            return list[length - 1];
        }
        return def;
    }

    public static T LastOrDefault<T>(this List<T> list)
    {
        int length = list.Count;
        if (length > 0)
        {
            return list[length - 1];
        }
        return default(T);
    }

    /// <summary>
    /// Scans backwards, so the last match wins; no match gives default(T), which cannot be told
    /// apart from a matching default value.
    /// </summary>
    public static T LastOrDefault<T>(this List<T> list, Predicate<T> predicate)
    {
        int length = list.Count;
        if (length > 0)
        {
            for (int i = length - 1; i >= 0; i--)
            {
                if (predicate(list[i]))
                {
                    return list[i];
                }
            }
        }
        return default(T);
    }

    [Obsolete("Same as LastOrDefault with inverse condition")]
    public static T LastExcept<T>(this List<T> list, Predicate<T> match)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (!match(list[i]))
            {
                return list[i];
            }
        }
        return default(T);
    }

    public static int Count<T>(this List<T> list, Predicate<T> match)
    {
        int result = 0;
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (match(list[i]))
            {
                result++;
            }
        }
        return result;
    }

    public static void InvokeAll<T>(this List<T> list, Predicate<T> predicate, Action<T> action)
    {
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (predicate(list[i]))
            {
                action(list[i]);
            }
        }
    }

    /// <summary>
    /// The predicate runs twice per item, once here and once in RemoveAll, so it should give the
    /// same answer both times and have no side effects.
    /// </summary>
    public static void InvokeAndRemoveAll<T>(this List<T> list, Predicate<T> predicate, Action<T> action)
    {
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (predicate(list[i]))
            {
                // Actions must not add or remove items, since the loop keeps the Count it read at
                // the start.
                action(list[i]);
            }
        }
        list.RemoveAll(predicate);
    }

    public static List<int> FindAllIndex<T>(this List<T> list, Predicate<T> match)
    {
        List<int> result = new List<int>();
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (match(list[i]))
            {
                result.Add(i);
            }
        }
        return result;
    }

    public static bool TryGetValue<T>(this List<T> list, Predicate<T> predicate, out T value)
    {
        value = default(T);
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (predicate(list[i]))
            {
                value = list[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The not-found fallback defaults to 0, a valid index, so callers cannot tell a miss from a
    /// match at the front unless they pass another value.
    /// </summary>
    public static int FindIndexOr<T>(this List<T> list, Predicate<T> match, int returnIfNotFound = 0)
    {
        int index = list.FindIndex(match);
        if (index < 0)
        {
            return returnIfNotFound;
        }
        return index;
    }

    public static bool Any<T>(this List<T> list, Predicate<T> match)
    {
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (match(list[i]))
            {
                return true;
            }
        }
        return false;
    }

    public static T First<T>(this List<T> list, Predicate<T> match)
    {
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (match(list[i]))
            {
                return list[i];
            }
        }
        // Unlike FindOr and Find, this throws a plain Exception when nothing matches.
        throw new Exception("No element!");
    }

    public static T FindOr<T>(this List<T> list, Predicate<T> match, T defaultValue)
    {
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (match(list[i]))
            {
                return list[i];
            }
        }
        return defaultValue;
    }

    /// <summary>
    /// The index parameter is where the search starts, not a count of matches to skip.
    /// </summary>
    public static T Find<T>(this List<T> list, Predicate<T> match, int index = 0)
    {
        for (int i = index, length = list.Count; i < length; i++)
        {
            if (match(list[i]))
            {
                return list[i];
            }
        }
        return default(T);
    }

    public static List<W> Select<T, W>(this List<T> list, Func<T, W> converter)
    {
        List<W> result = new List<W>();
        for (int i = 0, length = list.Count; i < length; i++)
        {
            result.Add(converter(list[i]));
        }
        return result;
    }

    /// <summary>
    /// Contains makes this quadratic in the number of distinct results; order of first appearance
    /// is kept.
    /// </summary>
    public static List<W> SelectDistinct<T, W>(this List<T> list, Func<T, W> converter)
    {
        List<W> result = new List<W>();
        for (int i = 0, length = list.Count; i < length; i++)
        {
            W converted = converter(list[i]);
            if (!result.Contains(converted))
            {
                result.Add(converted);
            }
        }
        return result;
    }

    /// <summary>
    /// Picks an item with chance weight/total. With weights 1, 3 the roll 0 picks the first and 1
    /// to 3 pick the second. A zero total makes Random.Range return 0 and no item matches, so
    /// default(T) comes back. Negative weights skew the walk.
    /// </summary>
    public static T RandomElementByWeight<T>(this List<T> list, Func<T, int> weightSelector)
    {
        int totalWeight = list.Sum(weightSelector);
        int weight = UnityEngine.Random.Range(0, totalWeight);
        T result = default(T);
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (weight < weightSelector(list[i]))
            {
                result = list[i];
                break;
            }
            // The selector runs again here, so it must return the same value on every call.
            weight -= weightSelector(list[i]);
        }
        return result;
    }

    /// <summary>
    /// Picks uniformly among the items that share the top priority. An empty list gives -1 as max,
    /// and Random on the empty result then throws.
    /// </summary>
    public static T RandomByMaxPriority<T>(this List<T> sequence, Func<T, int> prioritySelector)
    {
        var maxPriorityWeight = sequence.Max(prioritySelector);
        return sequence.FindAll(t => prioritySelector(t) == maxPriorityWeight).Random();
    }

    /// <summary>
    /// Same walk as RandomElementByWeight over raw weights; returns -1 when the total is 0 or less.
    /// </summary>
    public static int RandomIndexByWeight(this List<int> sequence)
    {
        int totalWeight = sequence.Sum();
        int weight = UnityEngine.Random.Range(0, totalWeight);
        int indexResult = -1;
        for (int i = 0, count = sequence.Count; i < count; i++)
        {
            if (weight < sequence[i])
            {
                indexResult = i;
                break;
            }
            weight -= sequence[i];
        }
        return indexResult;
    }

    public static int RandomIndexByWeight<T>(this List<T> sequence, Func<T, int> weightSelector)
    {
        int totalWeight = sequence.Sum(weightSelector);
        int weight = UnityEngine.Random.Range(0, totalWeight);
        int indexResult = -1;
        for (int i = 0, count = sequence.Count; i < count; i++)
        {
            if (weight < weightSelector(sequence[i]))
            {
                indexResult = i;
                break;
            }
            weight -= weightSelector(sequence[i]);
        }
        return indexResult;
    }

    /// <summary>
    /// Adds only when no existing item matches; the match tests existing items, not the new one.
    /// </summary>
    public static bool TryToAdd<T>(this List<T> list, T item, Predicate<T> match)
    {
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (match(list[i]))
            {
                return false;
            }
        }
        list.Add(item);
        return true;
    }

    /// <summary>
    /// Empty or null returns -1, which is indistinguishable from a real maximum of -1. Same for the
    /// float and long overloads.
    /// </summary>
    public static int Max<T>(this List<T> list, Func<T, int> converter)
    {
        if (list == null || list.Count == 0)
        {
            return -1;
        }
        if (list.Count == 1)
        {
            return converter(list[0]);
        }
        int result = converter(list[0]);
        for (int i = 1, length = list.Count; i < length; i++)
        {
            int current = converter(list[i]);
            if (current > result)
            {
                result = current;
            }
        }
        return result;
    }

    public static float Max<T>(this List<T> list, Func<T, float> converter)
    {
        if (list == null || list.Count == 0)
        {
            return -1;
        }
        if (list.Count == 1)
        {
            return converter(list[0]);
        }
        float result = converter(list[0]);
        for (int i = 1, length = list.Count; i < length; i++)
        {
            float current = converter(list[i]);
            if (current > result)
            {
                result = current;
            }
        }
        return result;
    }

    public static long Max<T>(this List<T> list, Func<T, long> converter)
    {
        if (list == null || list.Count == 0)
        {
            return -1;
        }
        if (list.Count == 1)
        {
            return converter(list[0]);
        }
        long result = converter(list[0]);
        for (int i = 1, length = list.Count; i < length; i++)
        {
            long current = converter(list[i]);
            if (current > result)
            {
                result = current;
            }
        }
        return result;
    }

    /// <summary>
    /// On ties the first maximum wins because the comparison is strict; empty or null returns
    /// default(T).
    /// </summary>
    [Obsolete("MaxValueOrDefault?")]
    public static T MaxValue<T>(this List<T> list, Func<T, int> converter)
    {
        if (list == null || list.Count == 0)
        {
            return default(T);
        }
        if (list.Count == 1)
        {
            return list[0];
        }
        int maxIndex = 0;
        int maxValue = converter(list[0]);
        for (int i = 1, length = list.Count; i < length; i++)
        {
            int current = converter(list[i]);
            if (current > maxValue)
            {
                maxValue = current;
                maxIndex = i;
            }
        }
        return list[maxIndex];
    }

    public static T MaxValue<T>(this List<T> list, Func<T, long> converter)
    {
        if (list == null || list.Count == 0)
        {
            return default(T);
        }
        if (list.Count == 1)
        {
            return list[0];
        }
        int maxIndex = 0;
        long maxValue = converter(list[0]);
        for (int i = 1, length = list.Count; i < length; i++)
        {
            long current = converter(list[i]);
            if (current > maxValue)
            {
                maxValue = current;
                maxIndex = i;
            }
        }
        return list[maxIndex];
    }

    /// <summary>
    /// Plain int addition; large totals wrap around silently, which also skews the weighted picks
    /// that rely on it.
    /// </summary>
    public static int Sum(this List<int> list)
    {
        int result = 0;
        for (int i = 0, length = list.Count; i < length; i++)
        {
            result += list[i];
        }
        return result;
    }

    public static int Sum<T>(this List<T> list, Func<T, int> converter)
    {
        int result = 0;
        for (int i = 0, length = list.Count; i < length; i++)
        {
            result += converter(list[i]);
        }
        return result;
    }

    public static TimeSpan Sum<T>(this List<T> list, Func<T, TimeSpan> converter)
    {
        TimeSpan result = new TimeSpan();
        for (int i = 0, length = list.Count; i < length; i++)
        {
            result += converter(list[i]);
        }
        return result;
    }

    public static float Sum<T>(this List<T> list, Func<T, float> converter)
    {
        float result = 0;
        for (int i = 0, length = list.Count; i < length; i++)
        {
            result += converter(list[i]);
        }
        return result;
    }

    public static long Sum<T>(this List<T> list, Func<T, long> converter)
    {
        long result = 0;
        for (int i = 0, length = list.Count; i < length; i++)
        {
            result += converter(list[i]);
        }
        return result;
    }

    /// <summary>
    /// Empty or null returns -1 rather than throwing or returning NaN.
    /// </summary>
    public static float Average<T>(this List<T> list, Func<T, float> converter)
    {
        if (list == null || list.Count == 0)
        {
            return -1;
        }
        if (list.Count == 1)
        {
            return converter(list[0]);
        }
        float result = 0;
        for (int i = 0, length = list.Count; i < length; i++)
        {
            result += converter(list[i]);
        }
        return result / list.Count;
    }

    public static void Swap<T>(this List<T> list, int first, int second)
    {
        T temp = list[first];
        list[first] = list[second];
        list[second] = temp;
    }

    public static T[] ToArray<T>(this List<T> list)
    {
        var length = list.Count;
        var array = new T[length];
        for (int i = 0; i < length; i++)
        {
            array[i] = list[i];
        }
        return array;
    }

    public static Dictionary<W, T> ToDictionary<W, T>(this List<T> list, Func<T, W> keyConverter)
    {
        Dictionary<W, T> res = new Dictionary<W, T>();
        for (int i = 0, length = list.Count; i < length; i++)
        {
            // Dictionary.Add throws on a duplicate key, so keys must be unique across the list.
            res.Add(keyConverter(list[i]), list[i]);
        }
        return res;
    }

    public static bool Contains<T>(this List<T> list, Predicate<T> match, int index = 0)
    {
        for (int i = index, length = list.Count; i < length; i++)
        {
            if (match(list[i]))
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region RANDOM
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so every index is reachable; an empty list
    /// throws.
    /// </summary>
    public static T Random<T>(this IList<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static int RandomIndex<T>(this List<T> list, int startIndex = 0)
    {
        return UnityEngine.Random.Range(startIndex, list.Count);
    }

    /// <summary>
    /// Rerolls while the predicate holds, so it loops forever if every item matches and throws on
    /// an empty list.
    /// </summary>
    public static T RandomExcept<T>(this List<T> list, Predicate<T> predicate)
    {
        T result;
        int count = list.Count;
        do
        {
            result = list[UnityEngine.Random.Range(0, count)];
        }
        while (predicate(result));

        return result;
    }

    /// <summary>
    /// Does swapcount random pair swaps rather than a full shuffle; the default of 0 leaves the
    /// list unchanged. Items before startIndex never move.
    /// </summary>
    public static void Randomize<T>(this List<T> list, int swapcount = 0, int startIndex = 0)
    {
        T value = default(T);
        int count = list.Count;
        int rand1 = 0;
        int rand2 = 0;
        for (int i = 0; i < swapcount; i++)
        {
            rand1 = UnityEngine.Random.Range(startIndex, count);
            rand2 = UnityEngine.Random.Range(startIndex, count);
            value = list[rand1];
            list[rand1] = list[rand2];
            list[rand2] = value;
        }
    }
    #endregion

    #region NonAlloc
    /// <summary>
    /// Takes the state as an argument so the match can be a non-capturing lambda, which avoids a
    /// closure allocation per call.
    /// </summary>
    public static int FindIndexNonAlloc<T, W>(this List<T> list, Func<W, T, bool> match, W invoker)
    {
        for (int i = 0, count = list.Count; i < count; i++)
        {
            if (match(invoker, list[i]))
            {
                return i;
            }
        }
        return -1;
    }

    public static bool ExistsNonAlloc<T, W>(this List<T> list, Func<W, T, bool> match, W invoker)
    {
        return FindIndexNonAlloc(list, match, invoker) != -1;
    }
    #endregion
}
