using System.Text;

namespace Dravodor.InternetMail.DKIM
{
    /// <summary>
    /// White space rules of DKIM relaxed canonicalization (RFC 6376).
    /// </summary>
    internal static class WhiteSpace
    {
        /// <summary>WSP: space or horizontal tab.</summary>
        internal static bool IsWhiteSpace(char c)
        {
            return c == ' ' || c == '\t';
        }

        /// <summary>Replaces every run of WSP with a single space.</summary>
        internal static string ReduceWitespace(string text)
        {
            var result = new StringBuilder(text.Length);
            bool inSpace = false;
            foreach (char c in text)
            {
                if (IsWhiteSpace(c))
                {
                    if (!inSpace)
                    {
                        result.Append(' ');
                    }
                    inSpace = true;
                }
                else
                {
                    result.Append(c);
                    inSpace = false;
                }
            }
            return result.ToString();
        }
    }
}
