/*
 * Looks up one entry in a string-keyed dictionary of property values and converts it to a typed
 * value. Each typed getter hands the lookup to GetPropertyValue and the conversion to the matching
 * WebTypeConverter method. The rules for one-element string arrays, OID lists and invariant
 * decimals therefore live only in the converter.
 */
namespace JalmeZo.Web.Helpers
{
	using System.Collections.Generic;

	using DS;

	/// <summary>
	/// Práca so stringovym dictionary
	/// </summary>
	public static class StringDictionaryHelper
	{
		public static OID[] GetPropertyOIDsValue(Dictionary<string, object> partialPoperties, string valueName)
		{
			return WebTypeConverter.ToOIDs(GetPropertyValue(partialPoperties, valueName));
		}

		public static OID? GetPropertyOIDValue(Dictionary<string, object> partialPoperties, string valueName)
		{
			return WebTypeConverter.ToOID(GetPropertyValue(partialPoperties, valueName));
		}

		public static System.DateTime? GetPropertyDateTimeValue(Dictionary<string, object> partialPoperties, string valueName)
		{
			return WebTypeConverter.ToDateTime(GetPropertyValue(partialPoperties, valueName));
		}

		public static decimal? GetPropertyDecimalValue(Dictionary<string, object> partialPoperties, string valueName)
		{
			return WebTypeConverter.ToDecimal(GetPropertyValue(partialPoperties, valueName));
		}

		public static long? GetPropertyLongValue(Dictionary<string, object> dictionary, string valueName)
		{
			return WebTypeConverter.ToLong(GetPropertyValue(dictionary, valueName));
		}

		public static short? GetPropertyShortValue(Dictionary<string, object> dictionary, string valueName)
		{
			return WebTypeConverter.ToShort(GetPropertyValue(dictionary, valueName));
		}

		public static bool? GetPropertyBoolValue(Dictionary<string, object> dictionary, string valueName)
		{
			return WebTypeConverter.ToBool(GetPropertyValue(dictionary, valueName));
		}

		public static int? GetPropertyIntValue(Dictionary<string, object> dictionary, string valueName)
		{
			return WebTypeConverter.ToInt(GetPropertyValue(dictionary, valueName));
		}

		public static string GetPropertyStringValue(Dictionary<string, object> dictionary, string valueName)
		{
			return WebTypeConverter.ToString(GetPropertyValue(dictionary, valueName));
		}

		/// <summary>
		/// Vrypocita property hodnootu z dictionary
		/// </summary>
		/// <param name="dictionary"></param>
		/// <param name="valueName"></param>
		/// <returns></returns>
		public static object GetPropertyValue(Dictionary<string, object> dictionary, string valueName) 
		{
			if (dictionary == null || string.IsNullOrEmpty(valueName))
			{
				// A null dictionary or an empty name yields an empty string, not null. Fed to the
				// converters, this gives an empty string from ToString, null from ToOIDs (nothing
				// survives the split), and null from the numeric, date and bool converters. ToOID
				// passes the empty string on to the string ToOID extension.
				return string.Empty;
			}

			object propertyValue;
			// A missing key leaves propertyValue null, which differs from the empty-string case
			// above. Every converter returns null for null except ToString, which returns an empty
			// string.
			dictionary.TryGetValue(valueName, out propertyValue);
			return propertyValue;
		}
	}
}
