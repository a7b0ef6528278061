/*
 * Parses and rebuilds slash-separated route strings whose parts are keyed C, ADMD, PRMD, ORG, OU
 * and PN, keeping the parsed parts in a dictionary. Assigning FullAddress splits the string into
 * key:value pairs. Each level getter reads the dictionary, and each level setter stores its value
 * and then regenerates the string through GalviNorAddressGenerator, which writes the six levels in
 * fixed order and stops at the first empty one. The static helpers wrap a throwaway instance,
 * clear or fill levels through those setters, and return the regenerated string.
 */
namespace Dravodor.JalmeZo.VelveLin.Address.Converters
{
    using System;
    using System.Collections.Generic;

    using Dravodor.GalviNor.Provider;

    public class GalviNorAddressBuilder
    {
        /// <summary>
        /// These are the dictionary keys for the six levels. Lookups are case-sensitive, so a part
        /// written as "c:UA" is stored but never returned by C.
        /// </summary>
        public static readonly string keyC = "C";
        public static readonly string keyADMD = "ADMD";
        public static readonly string keyPRMD = "PRMD";
        public static readonly string keyORG = "ORG";
        public static readonly string keyOU = "OU";
        public static readonly string keyPN = "PN";

        #region CtorDtor
        /// <summary>
        /// Parses the string without regenerating it, so FullAddress keeps the given text verbatim
        /// until some level setter runs.
        /// </summary>
        public GalviNorAddressBuilder(string address)
        {
            FullAddress = address;
        }
        /// <summary>
        /// Each assignment regenerates the string from the levels set so far. After the last one,
        /// FullAddress holds the generated form, or an empty string when addressC is empty.
        /// </summary>
        public GalviNorAddressBuilder(string addressC,
                              string addressADMD,
                              string addressPRMD,
                              string addressORG,
                              string addressOU,
                              string addressPN)
        {
            C = addressC;
            ADMD = addressADMD;
            PRMD = addressPRMD;
            ORG = addressORG;
            OU = addressOU;
            PN = addressPN;
        }
        #endregion

        /// <summary>
        /// Gives the same result as calling GalviNorAddressGenerator directly; for example "UA",
        /// "X", "", "O", "U", "N" yields "C:UA/ADMD:X", since the empty PRMD ends the string.
        /// </summary>
        public static string GeneratorAddress(
                              string addressC,
                              string addressADMD,
                              string addressPRMD,
                              string addressORG,
                              string addressOU,
                              string addressPN)
        {
            var addressBuilder = new GalviNorAddressBuilder(addressC,
                                                            addressADMD,
                                                            addressPRMD,
                                                            addressORG,
                                                            addressOU,
                                                            addressPN);
            return addressBuilder.FullAddress;
        }

        public string LastRoutLevelValue { get { return GetRoutLevelValue(LastRoutLevel); } }

        /// <summary>
        /// Any value other than the six levels, such as RouteLevel.Unknown, gives an empty string.
        /// </summary>
        public string GetRoutLevelValue(RouteLevel routLevel)
        {
            switch (routLevel)
            {
                case RouteLevel.C:      return C;
                case RouteLevel.ADMD:   return ADMD;
                case RouteLevel.PRMD:   return PRMD;
                case RouteLevel.ORG:    return ORG;
                case RouteLevel.OU:     return OU;
                case RouteLevel.PN:     return PN;
            }
            return String.Empty;
        }

        /// <summary>
        /// Walks from C downward and returns the level before the first empty one, which matches
        /// how far the generated string reaches. For C "UA", ADMD empty and PRMD "P" the result is
        /// C, and an empty C gives Unknown.
        /// </summary>
        public RouteLevel LastRoutLevel
        {
            get
            {
                if (String.IsNullOrEmpty(C))
                    return RouteLevel.Unknown;

                if (String.IsNullOrEmpty(ADMD))
                    return RouteLevel.C;

                if (String.IsNullOrEmpty(PRMD))
                    return RouteLevel.ADMD;

                if (String.IsNullOrEmpty(ORG))
                    return RouteLevel.PRMD;

                if (String.IsNullOrEmpty(OU))
                    return RouteLevel.ORG;

                if (String.IsNullOrEmpty(PN))
                    return RouteLevel.OU;

                return RouteLevel.PN;
            }
        }

        /// <summary>
        /// Recomputed on every read by parsing FullAddress again, so it reflects the current string
        /// rather than levels stored past a gap.
        /// </summary>
        public string AddressPrefix { get { return AddressSubLastLevel(FullAddress); } }

        public string FullAddress
        {
            get { return _Address; }
            set
            {
                // Clearing first keeps the levels of a previous string from surviving a new
                // assignment.
                _AddressesChunks.Clear();

                if (String.IsNullOrEmpty(value))
                    _Address = String.Empty;
                else
                    _Address = value;

                // A key seen twice keeps its last value, so "C:UA/OU:a/OU:b" leaves OU as "b".
                // Keys outside the six are stored too, but they are never read back or
                // regenerated.
                foreach (var addressChunks in _Address.Split('/'))
                {
                    var chunks = addressChunks.Split(':');
                    // Parts with no colon, with more than one colon, or with an empty key are
                    // skipped; "OU:" is kept with an empty value.
                    if (chunks.Length == 2 && !String.IsNullOrEmpty(chunks[0]))
                        _AddressesChunks[chunks[0]] = chunks[1];
                }
            }
        }

        /// <summary>
        /// An absent key yields an empty string, but a null stored through a setter is returned as
        /// null.
        /// </summary>
        private string _GetAddressChunkValue(string key)
        {
            string retVal;
            if (!_AddressesChunks.TryGetValue(key, out retVal))
                return String.Empty;

            return retVal;
        }

        /// <summary>
        /// Only the six levels feed the new string, so unknown keys and any level after the first
        /// empty one drop out of FullAddress while staying in the dictionary.
        /// </summary>
        private void _GenerationAddress()
        {
            _Address = GalviNorAddressGenerator.GeneratorAddressString(C, ADMD, PRMD, ORG, OU, PN);
        }

        /// <summary>
        /// All six level properties share this pattern: the setter does not check the value and
        /// always rebuilds FullAddress, so setting several levels costs one regeneration each.
        /// </summary>
        public string PN
        {
            get { return _GetAddressChunkValue(keyPN); }
            set
            {
                _AddressesChunks[keyPN] = value;
                _GenerationAddress();
            }
        }

        public string OU
        {
            get { return _GetAddressChunkValue(keyOU); }
            set
            {

                _AddressesChunks[keyOU] = value;
                _GenerationAddress();
            }
        }

        public string ORG
        {
            get { return _GetAddressChunkValue(keyORG); }
            set
            {

                _AddressesChunks[keyORG] = value;
                _GenerationAddress();
            }
        }

        public string PRMD
        {
            get { return _GetAddressChunkValue(keyPRMD); }
            set
            {
                _AddressesChunks[keyPRMD] = value;
                _GenerationAddress();
            }
        }

        public string ADMD
        {
            get { return _GetAddressChunkValue(keyADMD); }
            set
            {
                _AddressesChunks[keyADMD] = value;
                _GenerationAddress();
            }
        }

        public string C
        {
            get { return _GetAddressChunkValue(keyC); }
            set
            {
                _AddressesChunks[keyC] = value;
                _GenerationAddress();
            }
        }

        /// <summary>
        /// Overwrites the chosen level rather than appending to it; RouteLevel.Unknown or any other
        /// value leaves the address untouched.
        /// </summary>
        public void AddToLevel(string value, RouteLevel routeLevel)
        {
            switch (routeLevel)
            {
                case RouteLevel.C:      C = value; break;
                case RouteLevel.ADMD:   ADMD = value; break;
                case RouteLevel.PRMD:   PRMD = value; break;
                case RouteLevel.ORG:    ORG = value; break;
                case RouteLevel.OU:     OU = value; break;
                case RouteLevel.PN:     PN = value; break;
            }
        }

        /// <summary>
        /// Clears maxRouteLevel and every deeper level, then writes routeLevelValue into the first
        /// empty level counted from C. For "C:UA/ADMD:X/PRMD:P" with value "O" and maximum PRMD,
        /// PRMD is cleared and then refilled, giving "C:UA/ADMD:X/PRMD:O". If an earlier level is
        /// already empty, the value fills that gap instead of the maximum level.
        /// </summary>
        public static string CombaineMaxLevel(string address, string routeLevelValue, RouteLevel maxRouteLevel)
        {
            var addressBuilder = new GalviNorAddressBuilder(address);

            switch(maxRouteLevel)
            {
                case RouteLevel.C:
                    {
                        addressBuilder.C = String.Empty;
                        addressBuilder.ADMD = String.Empty;
                        addressBuilder.PRMD = String.Empty;
                        addressBuilder.ORG = String.Empty;
                        addressBuilder.OU = String.Empty;
                        addressBuilder.PN = String.Empty;
                        break;
                    }
                case RouteLevel.ADMD:
                    {
                        addressBuilder.ADMD = String.Empty;
                        addressBuilder.PRMD = String.Empty;
                        addressBuilder.ORG = String.Empty;
                        addressBuilder.OU = String.Empty;
                        addressBuilder.PN = String.Empty;
                        break;
                    }
                    case RouteLevel.PRMD:
                    {
                        addressBuilder.PRMD = String.Empty;
                        addressBuilder.ORG = String.Empty;
                        addressBuilder.OU = String.Empty;
                        addressBuilder.PN = String.Empty;
                        break;
                    }
                case RouteLevel.ORG:
                    {
                        addressBuilder.ORG = String.Empty;
                        addressBuilder.OU = String.Empty;
                        addressBuilder.PN = String.Empty;
                        break;
                    }
                case RouteLevel.OU:
                    {
                        addressBuilder.OU = String.Empty;
                        addressBuilder.PN = String.Empty;
                        break;
                    }
                case RouteLevel.PN:
                    {
                        addressBuilder.PN = String.Empty;
                        break;
                    }
            }

            // An empty value returns the address truncated at the maximum level.
            if(String.IsNullOrEmpty(routeLevelValue))
                return addressBuilder.FullAddress;

            if (String.IsNullOrEmpty(addressBuilder.C))
            {
                addressBuilder.C = routeLevelValue;
                return addressBuilder.FullAddress;
            }

            if (String.IsNullOrEmpty(addressBuilder.ADMD))
            {
                addressBuilder.ADMD = routeLevelValue;
                return addressBuilder.FullAddress;
            }

            if (String.IsNullOrEmpty(addressBuilder.PRMD))
            {
                addressBuilder.PRMD = routeLevelValue;
                return addressBuilder.FullAddress;
            }

            if (String.IsNullOrEmpty(addressBuilder.ORG))
            {
                addressBuilder.ORG = routeLevelValue;
                return addressBuilder.FullAddress;
            }

            if (String.IsNullOrEmpty(addressBuilder.OU))
            {
                addressBuilder.OU = routeLevelValue;
                return addressBuilder.FullAddress;
            }

            if (String.IsNullOrEmpty(addressBuilder.PN))
            {
                addressBuilder.PN = routeLevelValue;
                return addressBuilder.FullAddress;
            }

            // Reached only when maxRouteLevel is none of the six levels, so nothing was cleared,
            // and all six levels are set. FullAddress is then the input string exactly as given.
            return addressBuilder.FullAddress;
        }

        /// <summary>
        /// Combains the specified address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <see cref="RouteLevel.PN"></see>
        /// <param name="routeLevelValue">The route level value.</param>
        public static string Combaine(string address, string routeLevelValue)
        {
            // PN is always cleared first, so the value goes into the first empty level and lands
            // at PN at the latest; "C:UA/ADMD:X" with "P" gives "C:UA/ADMD:X/PRMD:P".
            return CombaineMaxLevel(address, routeLevelValue, RouteLevel.PN);
        }

        /// <summary>
        /// Removes the deepest stored level, checking from PN upward. "C:UA/ADMD:X/PRMD:P" becomes
        /// "C:UA/ADMD:X", and "C:UA" becomes an empty string because the generator writes nothing
        /// without C.
        /// </summary>
        public static string AddressSubLastLevel(string address)
        {
            var addressBuilder = new GalviNorAddressBuilder(address);
            if (!String.IsNullOrEmpty(addressBuilder.PN))
            {
                addressBuilder.PN = String.Empty;
                return addressBuilder.FullAddress;
            }

            if (!String.IsNullOrEmpty(addressBuilder.OU))
            {
                addressBuilder.OU = String.Empty;
                return addressBuilder.FullAddress;
            }

            if (!String.IsNullOrEmpty(addressBuilder.ORG))
            {
                addressBuilder.ORG = String.Empty;
                return addressBuilder.FullAddress;
            }

            if (!String.IsNullOrEmpty(addressBuilder.PRMD))
            {
                addressBuilder.PRMD = String.Empty;
                return addressBuilder.FullAddress;
            }

            if (!String.IsNullOrEmpty(addressBuilder.ADMD))
            {
                addressBuilder.ADMD = String.Empty;
                return addressBuilder.FullAddress;
            }

            if (!String.IsNullOrEmpty(addressBuilder.C))
            {
                addressBuilder.C = String.Empty;
                return addressBuilder.FullAddress;
            }

            // An empty string, or one without any recognised level, ends up here.
            return String.Empty;
        }

        /// <summary>
        /// Holds the cached route string, which FullAddress replaces verbatim and every level
        /// setter regenerates.
        /// </summary>
        private string _Address;
        /// <summary>
        /// Holds the parsed key:value parts; the level getters read this, not _Address.
        /// </summary>
        private readonly Dictionary<string, string> _AddressesChunks = new Dictionary<string, string>();
    }
}
