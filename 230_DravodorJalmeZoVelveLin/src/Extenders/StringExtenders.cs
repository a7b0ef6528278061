/*
 * Joins a list of strings into one string, with ", " as the default separator.
 */
using System.Collections.Generic;
using System.Text;

namespace Dravodor.JalmeZo.VelveLin.Extenders
{
    public static class StringExtenders
    {
        public static string Concat(this IList<string> value)
        {
            return value.Concat(", ");
        }

        public static string Concat(this IList<string> value, string separator)
        {
            // Each item is appended followed by the separator, and the trailing separator is
            // removed afterwards. Example: ["a","b"] becomes "a, b, " and then "a, b". An empty
            // list yields "".
            StringBuilder sb = new StringBuilder(1024);
            for (int i = 0; i < value.Count; i++)
            {
                sb.Append(value[i] + separator);
            }
            if (sb.Length >= separator.Length)
                sb.Remove(sb.Length - separator.Length, separator.Length);
            return sb.ToString();
        }
    }
}
