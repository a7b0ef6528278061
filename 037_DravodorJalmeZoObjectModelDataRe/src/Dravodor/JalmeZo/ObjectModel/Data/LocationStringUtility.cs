using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Security.Cryptography;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    /// <summary>
    /// This class provides the routines that support the location strings in
    /// the presentations 
    /// </summary>
    public static class LocationStringUtility
    {
        /// <summary>
        /// Retrieves OID of the object by it's location string
        /// </summary>
        public static DS.OID GetOID(string locationString)
        {
            // A null location string is rejected here, while TryGetOID turns null and empty into a
            // false result instead.
            if (locationString == null)
            {
                throw new ArgumentNullException("locationString");
            }
            // Only the part after the last path separator is parsed as the OID, so any prefix
            // (including the ".../" written by FromOID) is ignored.
            string fileName = System.IO.Path.GetFileName(locationString);
            return OID.FromString(fileName);
        }

        /// <summary>
        /// Tries to retrieve OID of the object by it's location string
        /// </summary>
        public static bool TryGetOID(string locationString, out DS.OID oid)
        {
            // Null and empty strings are answered without calling GetOID, so no exception is
            // raised for them.
            if (string.IsNullOrEmpty(locationString))
            {
                oid = Objects.UnspecifiedObjectOID;
                return false;
            }
            // Any exception from parsing is swallowed; on every false result the out value is the
            // unspecified object OID.
            try
            {
                oid = GetOID(locationString);
            }
            catch
            {
                oid = Objects.UnspecifiedObjectOID;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Retrieves OIDs of the objects by they location strings
        /// </summary>
        public static DS.OID[] GetOIDs(params string[] locationStrings)
        {
            if (locationStrings == null)
            {
                throw new ArgumentNullException("locationStrings");
            }
            // The result has exactly one entry per input string and keeps its order; one string
            // that cannot be parsed aborts the whole call.
            int n = locationStrings.Length;
            DS.OID[] oids = new DS.OID[n];
            for (int i = 0; i != n; ++i)
            {
                oids[i] = GetOID(locationStrings[i]);
            }
            return oids;
        }

        /// <summary>
        /// Retrieves location string representation of given object OID
        /// </summary>
        public static string FromOID(DS.OID oid)
        {
            // The ".../" prefix is followed by the OID text, which GetOID later recovers as the
            // file name part.
            string str = OID.ToString(oid);
            str = @".../" + str;
            return str;
        }

        /// <summary>
        /// Makes the collection of the strings looks more exact according of the another one
        /// </summary>
        public static void MakeLocationStringsMoreExact(string[] locationStringsToMakeExact, string[] sampleLocationStrings)
        {
            // An empty sample set returns before the target is checked, so a null target is only
            // rejected when samples exist.
            if ((sampleLocationStrings == null) || (sampleLocationStrings.Length == 0))
                return;

            if (locationStringsToMakeExact == null)
                throw new ArgumentNullException("locationStringsToMakeExact");

            if (locationStringsToMakeExact.Length == 0)
                return;

            // Building a mapping: OID --> descritpion
            Dictionary<DS.OID, string> oidToDescriptionMap = new Dictionary<DS.OID, string>(sampleLocationStrings.Length, OID.EqualityComparer.Instance);
            DS.OID oid;
            foreach (string s in sampleLocationStrings)
            {
                // Samples that cannot be parsed are skipped; when two samples share an OID, the
                // later one wins.
                if (TryGetOID(s, out oid))
                {
                    oidToDescriptionMap[oid] = s;
                }
            }

            // Correcting the descriptions
            for (int i = 0, n = locationStringsToMakeExact.Length; i != n; ++i)
            {
                string locationStringToMakeExact = locationStringsToMakeExact[i];
                // Entries are replaced in place only when their OID matches a sample; all other
                // entries, including unparsable ones, stay unchanged.
                if (TryGetOID(locationStringToMakeExact, out oid)
                    && oidToDescriptionMap.TryGetValue(oid, out locationStringToMakeExact))
                {
                    locationStringsToMakeExact[i] = locationStringToMakeExact;
                }
            }
        }

        /// <summary>
        /// Makes the collection of the strings looks more exact according of the another one
        /// </summary>
        public static void MakeLocationStringsMoreExact(string[] locationStringsToMakeExact, string sampleLocationStrings)
        {
            if (string.IsNullOrEmpty(sampleLocationStrings))
                return;

            // Samples may be separated by CR, LF or ';', and the empty pieces left by "\r\n" are
            // dropped.
            string[] sampleLocationStringsSplitted = sampleLocationStrings.Split(
                                                            new char[] { '\r', '\n', ';' },
                                                            StringSplitOptions.RemoveEmptyEntries);

            MakeLocationStringsMoreExact(locationStringsToMakeExact, sampleLocationStringsSplitted);
        }

        public static string ConvertToGeneric(string locationString)
        {
            // Everything before the first '/' is cut off and the slash is kept, so "a/b/c" becomes
            // "/b/c"; a string without '/' is returned as is.
            int workindex = locationString.IndexOf('/');
            if (workindex != -1)
                locationString = locationString.Substring(workindex);
            return locationString;
        }
    }
}
