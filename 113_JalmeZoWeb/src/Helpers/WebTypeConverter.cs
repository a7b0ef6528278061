/*
 * Converts loosely typed values into nullable results; such values arrive either as the target
 * type itself or as string arrays. An already typed value passes straight through. ToDateTime,
 * ToDecimal, ToLong, ToShort and ToInt parse only a one-element array. ToBool reads only the first
 * element of a non-empty array, and ToString, ToOID and ToOIDs also accept a plain string.
 * Anything unmatched or unparsable gives null, except in ToString, which gives an empty string.
 */
using System;
using DS;
using JalmeZo.Web.Extenders;

namespace JalmeZo.Web.Helpers
{
	public static class WebTypeConverter
	{
		public static bool? ToBool(object value)
		{
			if (value is bool) {
				return (bool)value;
			}
			else if (value is string[])
			{
				string[] values = value as string[];
				if (values.Length < 1)
				{
					return null;
				}

				// Extra elements are ignored, so ["true","false"] gives true. "on" in any case
				// counts as true, while "off" fails TryParse and gives null.
				if (string.Compare(values[0], "on", StringComparison.OrdinalIgnoreCase) == 0) {
					return true;
				}
				bool b;
				if (bool.TryParse(values[0], out b)) {
					return b;
				}
			}

			return null;
		}

		public static string ToString(object value)
		{
			if (value is string) {
				return value as string;
			}
			else if (value is string[])
			{
				string[] values = value as string[];
				// Several values give an empty string rather than a joined value.
				return values.Length == 1 ? values[0] : string.Empty;
			}

			return string.Empty;
		}

		public static DateTime? ToDateTime(object value)
		{
			if (value is DateTime) {
				return (DateTime)value;
			}
			else if (value is string[])
			{
				string[] values = value as string[];
				if (values.Length == 1) {
					DateTime t;
					// Parsing uses the current thread culture, unlike ToDecimal below.
					if (DateTime.TryParse(values[0], out t)) {
						return t;
					}
				}
			}

			return null;
		}

		public static decimal? ToDecimal(object value)
		{
			if (value is decimal) {
				return (decimal)value;
			}
			else if (value is string[])
			{
				string[] values = value as string[];
				if (values.Length == 1) {
					decimal t;
					// NumberStyles.Any with the invariant culture lets "1,234.5" parse as 1234.5.
					// In "1,5" the comma is a group separator, so the result is 15.
					if (decimal.TryParse(values[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out t)) {
						return t;
					}
				}
			}

			return null;
		}

		public static long? ToLong(object value)
		{
			if (value is long) {
				return (long)value;
			}
			else if (value is string[])
			{
				string[] values = value as string[];
				if (values.Length == 1) 
				{
					long t;
					if (long.TryParse(values[0], out t)) {
						return t;
					}
				}
			}

			return null;
		}

		public static short? ToShort(object value)
		{
			if (value is short) {
				return (short)value;
			}
			else if (value is string[])
			{
				string[] values = value as string[];
				if (values.Length == 1) 
				{
					short t;
					if (short.TryParse(values[0], out t)) {
						return t;
					}
				}
			}

			return null;
		}

		public static int? ToInt(object value)
		{
			if (value is int) {
				return (int)value;
			}
			else if (value is string[])
			{
				string[] values = value as string[];
				if (values.Length == 1) 
				{
					int t;
					if (int.TryParse(values[0], out t)) {
						return t;
					}
				}
			}

			return null;
		}

		public static OID? ToOID(object value)
		{
			if (value is OID) {
				return (OID)value;
			}
			else if(value is string) {
				return (value as string).ToOID();
			}
			else if (value is string[])
			{
				string[] values = value as string[];
				if (values.Length == 1) 
				{
					return values[0].ToOID();
				}
			}

			return null;
		}

		public static OID[] ToOIDs(object value)
		{
			if (value is OID[]) {
				return value as OID[];
			}

			string[] values = null;
			if (value is string) {
				values = (value as string).Split(new char[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries);
			}
			else if (value is string[]) {
				values = value as string[];
				// A single element may hold a whole list, so ["a;b,c"] splits into three entries.
				// An array of several elements is used as it is, without splitting.
				if (values.Length == 1 && values[0] != null) {
					values = values[0].Split(new char[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries);
				}
			}

			// Empty input, or nothing left after splitting, gives null rather than an empty array.
			if (values == null || values.Length == 0) {
				return null;
			}

			return values.ToOIDs();
		}
	}
}
