using System;
using System.Collections.Generic;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Set operations over arrays, lists and dictionaries used as sets of keys. A dictionary
    /// stands for the set of its keys; the values are kept but play no part in the set rules
    /// unless a method says otherwise. Results keep the order of the first argument.
    /// </summary>
    public static class Sets
    {
        public static TKey[] GetKeyArray<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            TKey[] keys = new TKey[dictionary.Count];
            dictionary.Keys.CopyTo(keys, 0);
            return keys;
        }

        public static TValue[] GetValueArray<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            TValue[] values = new TValue[dictionary.Count];
            dictionary.Values.CopyTo(values, 0);
            return values;
        }

        /// <summary>
        /// Adds every key not yet present with the default value; keys already present keep
        /// their value.
        /// </summary>
        public static void FillDictionary<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys)
        {
            // No keys (null) add nothing: 134's template manager hands in the folders of "no template yet" as null.
            if (keys == null)
                return;
            foreach (TKey key in keys)
            {
                if (!dictionary.ContainsKey(key))
                    dictionary.Add(key, default(TValue));
            }
        }

        /// <summary>
        /// Sets keys[i] to values[i]; with values null it adds the keys like the overload without
        /// values.
        /// </summary>
        public static void FillDictionary<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IList<TKey> keys, IList<TValue> values)
        {
            if (values == null)
            {
                dictionary.FillDictionary(keys);
                return;
            }
            if (keys.Count != values.Count)
                throw new ArgumentException("The key and value lists differ in length.");
            for (int i = 0; i < keys.Count; i++)
                dictionary[keys[i]] = values[i];
        }

        public static Dictionary<TKey, object> CreateDictionary<TKey>(IEnumerable<TKey> keys)
        {
            return CreateDictionary(keys, EqualityComparer<TKey>.Default);
        }

        public static Dictionary<TKey, object> CreateDictionary<TKey>(IEnumerable<TKey> keys, IEqualityComparer<TKey> comparer)
        {
            Dictionary<TKey, object> dictionary = new Dictionary<TKey, object>(comparer);
            dictionary.FillDictionary(keys);
            return dictionary;
        }

        public static Dictionary<TKey, TValue> CreateDictionary<TKey, TValue>(IList<TKey> keys, IList<TValue> values)
        {
            return CreateDictionary(keys, values, EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// Pairs keys[i] with values[i]; a repeated key takes the value of its last occurrence.
        /// </summary>
        public static Dictionary<TKey, TValue> CreateDictionary<TKey, TValue>(IList<TKey> keys, IList<TValue> values, IEqualityComparer<TKey> comparer)
        {
            if (keys.Count != values.Count)
                throw new ArgumentException("The key and value lists differ in length.");
            Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>(comparer);
            for (int i = 0; i < keys.Count; i++)
                dictionary[keys[i]] = values[i];
            return dictionary;
        }

        public static T[] Subtract<T>(this IList<T> minuend, IList<T> subtrahend)
        {
            return Subtract(minuend, subtrahend, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// The items of minuend that are not in subtrahend.
        /// </summary>
        public static T[] Subtract<T>(this IList<T> minuend, IList<T> subtrahend, IEqualityComparer<T> comparer)
        {
            Dictionary<T, object> removed = CreateDictionary(subtrahend, comparer);
            List<T> result = new List<T>(minuend.Count);
            foreach (T item in minuend)
            {
                if (!removed.ContainsKey(item))
                    result.Add(item);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Removes from target every key of subtrahend.
        /// </summary>
        public static void SubtractInto<TKey, TValue, TValue2>(this IDictionary<TKey, TValue> target, IDictionary<TKey, TValue2> subtrahend)
        {
            // A set not read (null, e.g. 134's template manager's groups of an employee without a template yet) is empty.
            if (subtrahend == null)
                return;
            SubtractInto(target, subtrahend.Keys);
        }

        public static void SubtractInto<TKey, TValue>(this IDictionary<TKey, TValue> target, IEnumerable<TKey> subtrahend)
        {
            foreach (TKey key in subtrahend)
                target.Remove(key);
        }

        /// <summary>
        /// Keeps in target only the keys that other holds too.
        /// </summary>
        public static void IntersectInto<TKey, TValue, TValue2>(this IDictionary<TKey, TValue> target, IDictionary<TKey, TValue2> other)
        {
            foreach (TKey key in target.GetKeyArray())
            {
                if (other == null || !other.ContainsKey(key))
                    target.Remove(key);
            }
        }

        public static List<T> Intersect<T>(IList<T> first, IList<T> second)
        {
            return Intersect(first, second, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// The items of first that second holds too.
        /// </summary>
        public static List<T> Intersect<T>(IList<T> first, IList<T> second, IEqualityComparer<T> comparer)
        {
            Dictionary<T, object> secondSet = CreateDictionary(second, comparer);
            List<T> result = new List<T>();
            foreach (T item in first)
            {
                if (secondSet.ContainsKey(item))
                    result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// True when the two lists share at least one item.
        /// </summary>
        public static bool Intersects<T>(IList<T> first, IList<T> second)
        {
            return Intersect(first, second).Count > 0;
        }

        public static bool Equals<T>(IList<T> first, IList<T> second)
        {
            return Equals(first, second, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// True when both lists hold the same items, whatever their order and repetitions;
        /// two nulls are equal, null and a list are not.
        /// </summary>
        public static bool Equals<T>(IList<T> first, IList<T> second, IEqualityComparer<T> comparer)
        {
            if (first == null || second == null)
                return first == null && second == null;
            return KeysEquals(CreateDictionary(first, comparer), CreateDictionary(second, comparer));
        }

        /// <summary>
        /// True when both arrays hold equal items in the same order; two nulls are equal.
        /// </summary>
        public static bool IsEquals<T>(T[] first, T[] second)
        {
            if (first == null || second == null)
                return first == null && second == null;
            if (first.Length != second.Length)
                return false;
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < first.Length; i++)
            {
                if (!comparer.Equals(first[i], second[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when both dictionaries hold the same keys.
        /// </summary>
        public static bool KeysEquals<TKey, TValue, TValue2>(IDictionary<TKey, TValue> first, IDictionary<TKey, TValue2> second)
        {
            if (first.Count != second.Count)
                return false;
            foreach (TKey key in first.Keys)
            {
                if (!second.ContainsKey(key))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when both dictionaries hold the same keys with equal values.
        /// </summary>
        public static bool IsFullIntersects<TKey, TValue>(this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second)
        {
            if (first.Count != second.Count)
                return false;
            EqualityComparer<TValue> comparer = EqualityComparer<TValue>.Default;
            foreach (KeyValuePair<TKey, TValue> pair in first)
            {
                TValue value;
                if (!second.TryGetValue(pair.Key, out value) || !comparer.Equals(pair.Value, value))
                    return false;
            }
            return true;
        }
    }
}
