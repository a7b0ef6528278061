using System;
using System.Collections.Generic;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Helpers for arrays used as small ordered sets.
    /// </summary>
    public static class Arrays
    {
        /// <summary>
        /// True when both arrays hold equal items in the same order; two nulls are equal.
        /// </summary>
        public static bool Equals<T>(T[] first, T[] second) where T : IEquatable<T>
        {
            return Equals(first, second, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// True when both arrays hold items equal by comparer in the same order; two nulls are
        /// equal.
        /// </summary>
        public static bool Equals<T>(T[] first, T[] second, IEqualityComparer<T> comparer)
        {
            if (first == null || second == null)
                return first == null && second == null;
            if (first.Length != second.Length)
                return false;
            for (int i = 0; i < first.Length; i++)
            {
                if (!comparer.Equals(first[i], second[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Appends all items to the array (a null array counts as empty).
        /// </summary>
        public static void AddRange<T>(ref T[] array, T[] items)
        {
            List<T> result = new List<T>(array ?? new T[0]);
            result.AddRange(items);
            array = result.ToArray();
        }

        /// <summary>
        /// Removes the item at index; the later items move up one place.
        /// </summary>
        public static void Remove<T>(ref T[] array, int index)
        {
            List<T> result = new List<T>(array);
            result.RemoveAt(index);
            array = result.ToArray();
        }

        public static T[] Uniquize<T>(T[] array)
        {
            return Uniquize(array, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// The array without repeated items; the first occurrence of each keeps its place.
        /// </summary>
        public static T[] Uniquize<T>(T[] array, IEqualityComparer<T> comparer)
        {
            Dictionary<T, object> seen = new Dictionary<T, object>(comparer);
            List<T> result = new List<T>(array.Length);
            foreach (T item in array)
            {
                if (!seen.ContainsKey(item))
                {
                    seen.Add(item, null);
                    result.Add(item);
                }
            }
            return result.ToArray();
        }

        public static void Merge<T>(ref T[] target, T[] source)
        {
            Merge(ref target, source, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// Appends to target the items of source it does not hold yet (a union); a null target
        /// counts as empty, a null source adds nothing.
        /// </summary>
        public static void Merge<T>(ref T[] target, T[] source, IEqualityComparer<T> comparer)
        {
            if (source == null || source.Length == 0)
                return;
            List<T> result = new List<T>(target ?? new T[0]);
            Dictionary<T, object> present = Sets.CreateDictionary(result, comparer);
            foreach (T item in source)
            {
                if (!present.ContainsKey(item))
                {
                    present.Add(item, null);
                    result.Add(item);
                }
            }
            target = result.ToArray();
        }
    }
}
