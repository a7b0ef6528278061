/*
 * Holds two compiled, case-insensitive, culture-invariant patterns as shared static instances.
 */
using System.Text.RegularExpressions;

namespace Dravodor.JalmeZo.VelveLin.Regexs
{
    public class RegexFactory
    {
        public static class X400RegexFactory
        {
            /// <summary>
            /// Matches if any part, at the start or after a slash, begins with a known key, a colon
            /// and at least one character, so "C:UA" matches but "C:" does not.
            /// </summary>
            public static readonly Regex Instance = new Regex("(^|/)(PN|OU|ORG|PRMD|ADMD|C):.", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        public static class SMTPRegexFactory
        {
            public static readonly Regex Instance = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }
    }
}
