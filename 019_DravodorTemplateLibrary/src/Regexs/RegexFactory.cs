using System.Text.RegularExpressions;

namespace Dravodor.TemplateLibrary.Regexs
{
    public class RegexFactory
    {
        public static class SMTPRegexFactory
        {
            /// <summary>
            /// Whole-string match on a local part and a dotted host; domain literals in square
            /// brackets are also accepted (the same pattern as the VelveLin RegexFactory).
            /// </summary>
            public static readonly Regex Instance = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }
    }
}
