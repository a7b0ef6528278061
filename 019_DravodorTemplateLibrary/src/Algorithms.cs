using System;

namespace Dravodor.TemplateLibrary
{
    public static class Algorithms
    {
        public static void Swap<T>(ref T first, ref T second)
        {
            T temp = first;
            first = second;
            second = temp;
        }

        /// <summary>
        /// The greater of the two; the first when they are equal.
        /// </summary>
        public static T Max<T>(T first, T second) where T : IComparable<T>
        {
            return first.CompareTo(second) >= 0 ? first : second;
        }
    }
}
