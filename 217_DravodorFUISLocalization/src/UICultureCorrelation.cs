/*
 * The static constructor builds a fixed, read-only-referenced table that maps twelve two-letter
 * language codes, each to an array holding only "ru". The table is filled once, before first use
 * of the type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dravodor.FUIS.Localization
{
    internal class UICultureCorrelation
    {
        #region Fields

        const String _EsperantoLanguage = "en";
        /// <summary>
        /// Keys use the default string comparer, so lookups are ordinal and case-sensitive: "uk"
        /// matches but "UK" does not.
        /// </summary>
        static readonly Dictionary<String, String[]> _LanguageCorrelationMap;

        #endregion

        #region Constructors

        static UICultureCorrelation()
        {
            // All entries share this one code, but each gets its own array, so changing one
            // entry's array leaves the others unchanged.
            const String ru = "ru";
            _LanguageCorrelationMap = new Dictionary<String, String[]>()
            {
                {"et", new String[]{ru}},
                {"tt", new String[]{ru}},
                {"uk", new String[]{ru}},
                {"uz", new String[]{ru}},
                {"lt", new String[]{ru}},
                {"lv", new String[]{ru}},
                {"ky", new String[]{ru}},
                {"kk", new String[]{ru}},
                {"ka", new String[]{ru}},
                {"be", new String[]{ru}},
                {"az", new String[]{ru}},
                {"hy", new String[]{ru}},
            };
       }

        #endregion

        #region Methods

        private Dictionary<String, CultureInfo> _CompileLanguageCorrelationMap(params CultureInfo[] supportedCultures)
        {
            Dictionary<String, CultureInfo> result = new Dictionary<String, CultureInfo>();
            return result;
        }

        #endregion
    }
}
