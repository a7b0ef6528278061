/*
 * Culture helpers: Is24HourTime checks whether a culture's long time pattern uses the 24-hour
 * specifier, and CurrentBrowserCulture builds a specific culture from the first language the
 * current request accepts, or returns null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;

namespace JalmeZo.Web.Extenders
{
    public static class CultureInfoExtensions
    {
        /// <summary>
        /// Check 12/24 hour representation
        /// </summary>
        public static bool Is24HourTime(this CultureInfo culture)
        {
            return culture.DateTimeFormat.LongTimePattern.Contains("H");
        }

        static public CultureInfo CurrentBrowserCulture
        {
            get
            {
                string[] langs = HttpContext.Current.Request.UserLanguages;

                if ((langs == null) || (langs.Length == 0))
                    return null;

                try
                {
                    // Needs a current HTTP request. If the first entry names no culture,
                    // CreateSpecificCulture throws an exception derived from ArgumentException,
                    // which is caught here so the property returns null.
                    return CultureInfo.CreateSpecificCulture(langs[0].ToLowerInvariant().Trim());
                }
                catch (ArgumentException)
                {
                    return null;
                }
            }
        }
    }
}
