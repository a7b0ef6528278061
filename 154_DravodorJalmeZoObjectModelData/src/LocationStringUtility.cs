/*
 * Converts between location strings and object OIDs. The OID is parsed from the last path segment
 * of a location, and the reverse direction builds a relative location from the OID text. The
 * MakeLocationStringsMoreExact overloads replace entries of an array in place with sample strings
 * that resolve to the same OID.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data
{
    using System;
    using System.IO;
    using System.Collections.Generic;

    using T_ = Dravodor.JalmeZo.ApplicationServer;
    using S_ = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

    public static class LocationStringUtility
    {
        /// <summary>
        /// Path.GetFileName keeps only the text after the last directory separator, so "a/b/xyz" is
        /// parsed as "xyz". Parse exceptions propagate.
        /// </summary>
        public static DS.OID GetOID(string locationString)
        {
            if (locationString == null)
            {
                throw new ArgumentNullException("locationString");
            }

            return S_.FromString(Path.GetFileName(locationString));
        }

        /// <summary>
        /// Empty input and any exception from GetOID both yield UnspecifiedObjectOID and false, so
        /// this method never throws for a bad string.
        /// </summary>
        public static bool TryGetOID(string locationString, out DS.OID oid)
        {
            if (String.IsNullOrEmpty(locationString))
            {
                oid = T_.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                return false;
            }

            try
            {
                oid = GetOID(locationString);
            }
            catch
            {
                oid = T_.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the throwing GetOID, so one bad entry fails the whole call.
        /// </summary>
        public static DS.OID[] GetOIDs(params string[] locationStrings)
        {
            if (locationStrings == null)
            {
                throw new ArgumentNullException("locationStrings");
            }

            int length = locationStrings.Length;
            DS.OID[] oids = new DS.OID[length];
            for (int i = 0; i != length; i++)
            {
                oids[i] = GetOID(locationStrings[i]);
            }

            return oids;
        }

        public static string FromOID(DS.OID oid)
        {
            string result = S_.ToString(oid);
            // Получилась относительная адресация...
            result = ".../" + result;
            return result;
        }

        /// <summary>
        /// Rewrites entries in place. With target ["x/1", "y/2"] and sample ["srv/path/1"], entry 0
        /// becomes "srv/path/1" and entry 1 is unchanged.
        /// </summary>
        public static void MakeLocationStringsMoreExact(string[] locationStringsToMakeExact, string[] sampleLocationStrings)
        {
            // This check comes before the null check, so a null target with no samples returns
            // without an exception.
            if (sampleLocationStrings == null || sampleLocationStrings.Length == 0)
                return;

            if (locationStringsToMakeExact == null)
            {
                throw new ArgumentNullException("locationStringsToMakeExact");
            }
            if (locationStringsToMakeExact.Length == 0)
            {
                return;
            }

            Dictionary<DS.OID, string> sampleDictionary = new Dictionary<DS.OID, string>(sampleLocationStrings.Length, S_.EqualityComparer.Instance);
            foreach (string current in sampleLocationStrings)
            {
                DS.OID currOID;
                if (TryGetOID(current, out currOID))
                {
                    // If several samples share an OID, the last one wins.
                    sampleDictionary[currOID] = current;
                }
            }

            int length = locationStringsToMakeExact.Length;
            for (int i = 0; i != length; i++)
            {
                string current = locationStringsToMakeExact[i];
                DS.OID currOID;
                if (TryGetOID(current, out currOID))
                {
                    // The variable current is reused as the out value. On a miss nothing is
                    // written back, so unparsable or unmatched entries stay as they were.
                    if (sampleDictionary.TryGetValue(currOID, out current))
                    {
                        locationStringsToMakeExact[i] = current;
                    }
                }
            }
        }

        public static void MakeLocationStringsMoreExact(string[] locationStringsToMakeExact, string sampleLocationStrings)
        {
            if (String.IsNullOrEmpty(sampleLocationStrings))
                return;

            // Samples may be separated by CR, LF or ';', and empty pieces are dropped.
            string[] sampleList = sampleLocationStrings.Split(new char[] { '\r', '\n', ';' }, StringSplitOptions.RemoveEmptyEntries);
            MakeLocationStringsMoreExact(locationStringsToMakeExact, sampleList);
        }

        public static string ConvertToGeneric(string locationString)
        {
            // The search is for the first '/', and the slash is kept. "srv/a/b" becomes "/a/b",
            // and a string with no '/' is returned unchanged.
            int dotIndex = locationString.IndexOf('/');
            if (dotIndex != -1)
            {
                locationString = locationString.Substring(dotIndex);
            }

            return locationString;
        }
    }
}
