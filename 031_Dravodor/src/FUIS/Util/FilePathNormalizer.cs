using System;
using System.Text;

namespace Dravodor.FUIS.Util
{
    /// <summary>
    /// Makes file names that come from documents and mail attachments usable with System.IO.Path.
    /// </summary>
    public static class FilePathNormalizer
    {
        /// <summary>
        /// The characters Windows refuses in a path ('"', '&lt;', '&gt;', '|' and the control
        /// characters), fixed here so a name is treated alike on every platform.
        /// </summary>
        private static readonly char[] _InvalidPathChars = _BuildInvalidPathChars();

        private static char[] _BuildInvalidPathChars()
        {
            StringBuilder chars = new StringBuilder("\"<>|");
            for (char c = (char)0; c < (char)32; c++)
            {
                chars.Append(c);
            }
            return chars.ToString().ToCharArray();
        }

        /// <summary>
        /// Replaces every character that is invalid in a path with '_'. Null and empty strings are
        /// returned as they are; directory separators are kept.
        /// </summary>
        public static string NormalizePath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(_InvalidPathChars) < 0)
            {
                return path;
            }
            StringBuilder result = new StringBuilder(path);
            for (int i = 0; i < result.Length; i++)
            {
                if (Array.IndexOf(_InvalidPathChars, result[i]) >= 0)
                {
                    result[i] = '_';
                }
            }
            return result.ToString();
        }
    }
}
