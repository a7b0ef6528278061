using System;
using System.Globalization;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Address
{

    /// <summary>
    /// This class maps the ISO 3166-1 2 letters country representation
    /// to a <seealso cref="RegionInfo"/>.
    /// 
    /// The use of this class with two-letter ISO 3166-1 country/region codes
    /// may not take into account regional and language variations that are
    /// indicated by RegionInfo and CultureInfo, since the
    /// <seealso cref="CultureInfo"/> represents a language and not
    /// a region.
    /// 
    /// http://en.wikipedia.org/wiki/List_of_ISO_3166_country_codes
    /// </summary>
    internal class CountryMapper
    {
        /// <summary>
        /// All three maps are built together on first access by any of the properties and keyed by
        /// the current UI language's names where display names are used.
        /// </summary>
        private Dictionary<string,RegionInfo> _ISOToRegionInfo;	
        private Dictionary<string,RegionInfo> _DisplayNameToRegionInfo;
        private Dictionary<string,RegionInfo> _RegionalDisplayNameToRegionInfo;

        internal IDictionary<string, RegionInfo> RegionalDisplayNameToRegionInfo
        {
            get
            {
                if (_RegionalDisplayNameToRegionInfo == null)
                    _InitializeCountryMap();
                return _RegionalDisplayNameToRegionInfo;
            }
        }

        internal IDictionary<string, RegionInfo> DisplayNameToRegionInfo
        {
            get
            {
                if (_DisplayNameToRegionInfo == null)
                    _InitializeCountryMap();
                return _DisplayNameToRegionInfo;
            }
        }

        internal IDictionary<string, RegionInfo> ISOToRegionInfo
        {
            get
            {
                if (_ISOToRegionInfo == null)
                    _InitializeCountryMap();
                return _ISOToRegionInfo;
            }
        }

        /// <summary>
        /// Returns the sorted display names of all regions and, through positionInArray, the index
        /// of the given code's name, or -1 when no code is given.
        /// </summary>
        public string[] GetLocalizableCountriesNames(string twoLetterName, 
            out int positionInArray)
        {
            positionInArray = -1;
            List<string> names = new List<string>(ISOToRegionInfo.Count);
            foreach (KeyValuePair<string,RegionInfo> pair in ISOToRegionInfo)
            {
                names.Add(pair.Value.DisplayName);
            }
            names.Sort();
            if (!String.IsNullOrEmpty(twoLetterName))
            {
                // BinarySearch relies on the Sort above; for an unknown code the empty name is
                // searched, giving a negative complement index rather than -1.
                positionInArray = names.BinarySearch(
                    this.GetLocalizableNameForCountry(twoLetterName));
            }
            return names.ToArray();
        }

        private void _InitializeCountryMap()
        {
            //initiliazing RegionInfo variables
            _ISOToRegionInfo = new Dictionary<string, RegionInfo>();
            _DisplayNameToRegionInfo = new Dictionary<string, RegionInfo>();
            _RegionalDisplayNameToRegionInfo = new Dictionary<string, RegionInfo>();

            // Several specific cultures share one region, for example en-US and es-US, so later
            // cultures overwrite earlier entries with the same key.
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures );
            RegionInfo region;
            foreach (CultureInfo culture in cultures)
            {
                region = new RegionInfo(culture.Name);
                this._ISOToRegionInfo[region.TwoLetterISORegionName] = region;
                this._DisplayNameToRegionInfo[region.DisplayName] = region;
                this._RegionalDisplayNameToRegionInfo[region.NativeName] = region;
            }
        }

        /// <summary>
        /// Transform a given two letter ISO (eg. SE|US|FR...) into the display name
        /// of its <seealso cref="RegionInfo"/>.
        ///
        /// Returns empty if not fitting.
        /// </summary>
        /// <param name="twoLetterName">the ISO country</param>
        /// <returns></returns>
        public string GetLocalizableNameForCountry(string twoLetterName)
        {
            RegionInfo value = null;
            // TryGetValue throws on a null key, so callers must pass a non-null code.
            if (!ISOToRegionInfo.TryGetValue(twoLetterName, out value))
                return String.Empty;
            return value.DisplayName;
        }
    }
}
