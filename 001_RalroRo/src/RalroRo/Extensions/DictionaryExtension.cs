/*
 * Extension methods over dictionaries. They include insertion helpers that differ in how they
 * treat an existing key, and typed lookups in a string-keyed options map with an optional map of
 * defaults. Append variants build a new merged dictionary and leave their inputs unchanged. There
 * are also predicate-driven value searches, a max-by-selector over any sequence and a debug dump.
 * Values are never cloned, so reference-type values are shared between a source and its result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RalroRo.Extensions
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// Decides what Append does when an added key already exists: Ignore keeps the existing
        /// value and Overwrite replaces it.
        /// </summary>
        public enum OnKeyCollision
        {
            Ignore = default,
            Overwrite = 1
        }

        /// <summary>
        /// An existing key keeps its value, and the new value is dropped silently.
        /// </summary>
        public static void AddOrSkip<T, W>(this Dictionary<T, W> dictionary, T key, W value)
        {
            if (!dictionary.ContainsKey(key))
                dictionary.Add(key, value);
        }

        /// <summary>
        /// For an existing key the delegates are combined, so adding A and then B makes the entry
        /// invoke A and then B.
        /// </summary>
        public static void AddOrCombine(this Dictionary<string, Action> dictionary, string key, Action value)
        {
            Action myDelegate;
            if (!dictionary.TryGetValue(key, out myDelegate))
                dictionary.Add(key, value);
            else
                dictionary[key] = myDelegate + value;
        }

        /// <summary>
        /// Adds or replaces, so the last call for a key wins.
        /// </summary>
        public static void Set<T, W>(this Dictionary<T, W> dictionary, T key, W value)
        {
            if (!dictionary.ContainsKey(key))
                dictionary.Add(key, value);
            else
                dictionary[key] = value;
        }

        /// <summary>
        /// Falls back to defaultOptions only when key is absent from options. With no defaults the
        /// result is null, but a key absent from both makes the defaults indexer throw
        /// KeyNotFoundException. A key present with a null value returns null without consulting
        /// the defaults.
        /// </summary>
        public static object GetBaseObject(this Dictionary<string, object> options,
            string key,
            Dictionary<string, object> defaultOptions = null)
        {
            object value;

            if (!options.TryGetValue(key, out value))
                return defaultOptions == null ? null : defaultOptions[key];
            return value;
        }

        /// <summary>
        /// A null result gives default(T), for example 0 for int; otherwise a direct cast is used,
        /// so a boxed int read as long throws InvalidCastException instead of converting.
        /// </summary>
        public static T GetTypeArg<T>(this Dictionary<string, object> options, string key,
            Dictionary<string, object> defaultOptions = null)
        {
            var value = options.GetBaseObject(key, defaultOptions);

            if (value == null)
                return default(T);
            return (T) value;
        }

        public static Dictionary<T, W> Append<T, W>(this Dictionary<T, W> dictionary,
            OnKeyCollision onCollision = OnKeyCollision.Ignore,
            params KeyValuePair<T, W>[] pairs)
        {
            // Builds a new dictionary, so the receiver is never changed.
            var returnDictionary = new Dictionary<T, W>();

            foreach (var keyValuePair in dictionary)
                returnDictionary.Add(keyValuePair.Key, keyValuePair.Value);

            // Pairs are applied in order, so duplicates within pairs follow the same rule: with
            // Overwrite the last pair for a key wins, and with Ignore the first one stays.
            foreach (var keyValuePair in pairs)
                if (returnDictionary.ContainsKey(keyValuePair.Key))
                {
                    switch (onCollision)
                    {
                        case OnKeyCollision.Ignore:
                            break;
                        case OnKeyCollision.Overwrite:
                            returnDictionary[keyValuePair.Key] = keyValuePair.Value;
                            break;
                    }
                }
                else
                    returnDictionary.Add(keyValuePair.Key, keyValuePair.Value);

            return returnDictionary;
        }

        /// <summary>
        /// Same merge rule as the params overload, taking entries from addDict; both inputs are
        /// left unchanged.
        /// </summary>
        public static IDictionary<T, W> Append<T, W>(this IDictionary<T, W> dictionary, IDictionary<T, W> addDict,
            OnKeyCollision onCollision = OnKeyCollision.Ignore)
        {
            var returnDictionary = new Dictionary<T, W>();

            foreach (var keyValuePair in dictionary)
                returnDictionary.Add(keyValuePair.Key, keyValuePair.Value);

            foreach (var keyValuePair in addDict)
                if (returnDictionary.ContainsKey(keyValuePair.Key))
                {
                    switch (onCollision)
                    {
                        case OnKeyCollision.Ignore:
                            break;
                        case OnKeyCollision.Overwrite:
                            returnDictionary[keyValuePair.Key] = keyValuePair.Value;
                            break;
                    }
                }
                else
                    returnDictionary.Add(keyValuePair.Key, keyValuePair.Value);

            return returnDictionary;
        }

        /// <summary>
        /// Walks the keys and looks each value up again, so every match costs a second lookup;
        /// results follow the dictionary's enumeration order.
        /// </summary>
        public static List<W> FindAllValue<T, W>(this Dictionary<T, W> dictionary, Predicate<W> match)
        {
            var retList = new List<W>();

            foreach (var objectKey in dictionary.Keys)
                if (match(dictionary[objectKey]))
                    retList.Add(dictionary[objectKey]);

            return retList;
        }

        /// <summary>
        /// Returns the first matching value in enumeration order, or default(W) when none matches,
        /// which cannot be told apart from a stored default value.
        /// </summary>
        public static W FindValue<T, W>(this Dictionary<T, W> dictionary, Predicate<W> match)
        {
            foreach (var objectKey in dictionary.Keys)
                if (match(dictionary[objectKey]))
                    return dictionary[objectKey];

            return default(W);
        }

        /// <summary>
        /// Stops at the first match; an empty dictionary gives false.
        /// </summary>
        public static bool AnyValue<T, W>(this Dictionary<T, W> dictionary, Predicate<W> match)
        {
            foreach (var objectKey in dictionary.Keys)
                if (match(dictionary[objectKey]))
                    return true;

            return false;
        }

        /// <summary>
        /// Works on any sequence. It returns the element with the largest selector key and keeps
        /// the first on ties, since only a strictly greater key replaces it; an empty sequence
        /// returns default(T). Example: selecting string length over "ab", "cd", "e" returns "ab".
        /// </summary>
        public static T Max<T, U>(this IEnumerable<T> source, Func<T, U> selector) where U : IComparable<U>
        {
            if (source == null)
                throw new ArgumentNullException("source");

            var first = true;
            var max = default(T);
            var maxKey = default(U);

            foreach (var item in source)
            {
                if (first)
                {
                    max = item;
                    maxKey = selector(max);
                    first = false;
                }
                else
                {
                    var key = selector(item);
                    if (key.CompareTo(maxKey) > 0)
                    {
                        maxKey = key;
                        max = item;
                    }
                }
            }

            return max;
        }

        /// <summary>
        /// Returns a new dictionary holding the pairs whose key and value together satisfy
        /// condition; a null dict throws ArgumentNullException.
        /// </summary>
        public static Dictionary<TKey, TValue> FindAll<TKey, TValue>(this Dictionary<TKey, TValue> dict,
            Predicate<KeyValuePair<TKey, TValue>> condition)
        {
            if (dict == null)
                throw new ArgumentNullException("source");

            var retDct = new Dictionary<TKey, TValue>();

            foreach (var keyValuePair in dict)
                if (condition(keyValuePair))
                    retDct[keyValuePair.Key] = keyValuePair.Value;

            return retDct;
        }

        /// <summary>
        /// Like the value-predicate overload, but condition sees each key and value together;
        /// results follow enumeration order.
        /// </summary>
        public static List<TValue> FindAllValue<TKey, TValue>(this Dictionary<TKey, TValue> dict,
            Predicate<KeyValuePair<TKey, TValue>> condition)
        {
            if (dict == null)
                throw new ArgumentNullException("source");

            var retList = new List<TValue>();

            foreach (var keyValuePair in dict)
                if (condition(keyValuePair))
                    retList.Add(keyValuePair.Value);

            return retList;
        }

        /// <summary>
        /// Logs one line per entry as key, a space, then value; a null value prints as empty text.
        /// </summary>
        public static void PrintDictionary(this Dictionary<string, object> dict)
        {
            foreach (var keyValuePair in dict)
                Debug.Log(keyValuePair.Key + " " + keyValuePair.Value);
        }
    }
}
