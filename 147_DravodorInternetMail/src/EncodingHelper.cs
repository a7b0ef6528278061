using System;
using System.Text;

namespace Dravodor.InternetMail
{
    /// <summary>
    /// Finds the encoding a charset name stands for.
    /// </summary>
    public static class EncodingHelper
    {
        /// <summary>
        /// The encoding of the charset, or Encoding.Default when no charset is given or the name is
        /// unknown.
        /// </summary>
        public static Encoding GetEncodingOrDefault(string charset)
        {
            if (!string.IsNullOrWhiteSpace(charset))
            {
                try
                {
                    return Encoding.GetEncoding(charset.Trim().Trim('"'));
                }
                catch (ArgumentException)
                {
                }
            }
            return Encoding.Default;
        }
    }
}
