/*
 * Converts OIDs, property tags, booleans, integers and doubles to and from the strings used in
 * deployment data. Values meaning "not set" map to a null string, and null or empty strings map
 * back to the matching "not set" value. Integers and doubles are formatted and parsed with the
 * invariant culture, so the text does not depend on the server locale. The boolean, integer and
 * double parsers use TryParse and fall back to false or null on bad text instead of throwing.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Deployer
{
    using System;
    using System.Globalization;

    using DS;

    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Profiles.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Resources;

    internal static class SerializationHelper
    {
        /// <summary>
        /// Lowercase literals. bool.TryParse compares case-insensitively, so both parsers below
        /// read these back, as well as "True" or "FALSE".
        /// </summary>
        internal const string _TrueString = "true";
        internal const string _FalseString = "false";

        /// <summary>
        /// Empty and unspecified OIDs both become null, so the two are not told apart.
        /// OIDFromString turns null back into UnspecifiedObjectOID, never into an empty OID.
        /// </summary>
        public static string ToString(OID value)
        {
			if (!Converters.OID.IsEmptyOrUnspecified(value))
			{
                return Converters.OID.ToString(value);
            }

            return null;
        }

		public static OID OIDFromString(string value)
	    {
			if (!string.IsNullOrEmpty(value))
			{
			    return Converters.OID.FromString(value);
            }

		    return ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
	    }

        /// <summary>
        /// Mirrors TagFromString: an empty tag becomes null, and a null or "" string becomes
        /// PropertyTag.Empty again.
        /// </summary>
        public static string ToString(TPropertyTag value)
        {
			if (!Converters.PropertyTag.IsEmpty(value) )
			{
                return Converters.PropertyTag.ToString(value);
            }

            return null;
        }

		public static TPropertyTag TagFromString(string value)
	    {
			if (!string.IsNullOrEmpty(value))
			{
			    return Converters.PropertyTag.FromString(value);
            }

		    return Converters.PropertyTag.Empty;
	    }
		
		/// <summary>
		/// Only true produces text. For example, false gives null, and BoolFromString(null) gives
		/// false, so an omitted value reads back correctly.
		/// </summary>
		public static string ToString(bool value)
        {
            if (!value)
                return null;

            return _TrueString;
        }

        /// <summary>
        /// TryParse leaves result false on null or unparsable input, so "yes" or "1" both give
        /// false, and the final return covers the failed parse.
        /// </summary>
        public static bool BoolFromString(string value)
        {
            bool result = false;

            if (bool.TryParse(value, out result))
            {
                return result;
            }

            return false;
        }

        /// <summary>
        /// Three-state counterpart of ToString(bool). Here false is written as "false" and only a
        /// null input yields null, so "unset" and false stay distinct.
        /// </summary>
        public static string BoolToString(bool? value)
        {
            string result = null;

            if (value != null)
            {
                result = value.Value ? _TrueString : _FalseString;
            }

            return result;
        }

        /// <summary>
        /// Blank or unparsable text gives null rather than false. For example, "  " gives null,
        /// "no" gives null and "False" gives false.
        /// </summary>
        public static bool? BoolFromString2(string value)
        {
            bool? result = null;

            if (!string.IsNullOrWhiteSpace(value))
            {
                bool resultImpl = false;

                if (bool.TryParse(value, out resultImpl))
                {
                    result = resultImpl;
                }
            }

            return result;
        }

        internal static string IntToString(int? intValue)
        {
            string returnValue = null;

            if (intValue != null)
            {
                // The invariant culture writes 1234 as "1234" with no group separator and a plain
                // '-' sign.
                returnValue = intValue.Value.ToString(CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        internal static int? IntFromString(string value)
        {
            int? returnValue = null;

            if (!string.IsNullOrWhiteSpace(value))
            {
                int parsedValue;

                // NumberStyles.Integer allows surrounding whitespace and a leading sign only. So "
                // -7 " parses to -7, while "12.5" or "3000000000" (outside Int32) yield null.
                if (Int32.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture,
                                out parsedValue))
                {
                    returnValue = parsedValue;
                }
            }

            return returnValue;
        }

        internal static string DoubleToString(double? doubleValue)
        {
            string returnValue = null;

            if (doubleValue != null)
            {
                // The invariant culture always uses '.' as the decimal point, so 0.5 becomes "0.5"
                // and never "0,5".
                returnValue = doubleValue.Value.ToString(CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

		internal static double? DoubleFromString(string value)
		{
		    double? returnValue = null;

		    if (!string.IsNullOrWhiteSpace(value))
		    {
		        double parsedValue;

		        // NumberStyles.Float accepts a decimal point, exponent, sign and whitespace, but
		        // not thousands separators. So "1.5e3" parses to 1500, while "1,000" yields null.
		        if (Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture,
		                            out parsedValue))
		        {
		            returnValue = parsedValue;
		        }
		    }

		    return returnValue;
            }
    }
}
