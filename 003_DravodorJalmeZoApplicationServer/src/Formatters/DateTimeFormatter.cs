/*
 * Turns timestamps into display strings, taking either DateTime values or Windows FILETIME longs.
 * The FILETIME overloads read the number as UTC, shift it to local time when asked, and pass it to
 * the DateTime overload. That overload gives an explicit format string priority over the attribute
 * format. The array overload joins the formatted values with semicolons.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Formatters
{
    using System;
    using System.Text;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

	public class DateTimeFormatter
	{
		public DateTimeFormatter()
		{
		}

        #region ToString

        public static string ToString(long filetimeValue, bool convertUTCToLocalTime, AttributeFormat attributeFormat, string format, IFormatProvider formatProvider)
        {
            // Only the flag decides the conversion to local time. DateUTC and TimeUTC print
            // exactly like Date and Time in the overload below.
            return ToString(convertUTCToLocalTime ? DateTime.FromFileTimeUtc(filetimeValue).ToLocalTime() : DateTime.FromFileTimeUtc(filetimeValue), attributeFormat, format, formatProvider);
        }

        public static string ToString(DateTime value, AttributeFormat attributeFormat)
        {
            return ToString(value, attributeFormat, null, null);
        }

        public static string ToString(DateTime value, AttributeFormat attributeFormat, string format, IFormatProvider formatProvider)
        {
            if (format != null)
                return value.ToString(format, formatProvider);
            switch (attributeFormat)
            {
	            case AttributeFormat.Date:
	            case AttributeFormat.DateUTC:
		            return value.ToShortDateString();
	            case AttributeFormat.Time:
	            case AttributeFormat.TimeUTC:
		            return value.ToShortTimeString();
	            default:
	            {
		            // Any value that falls exactly on a whole minute at midnight shows as a date
		            // alone, because milliseconds are not checked. For example, 00:00:00.5 still
		            // prints as a bare date.
		            if (value.Hour == 0 && value.Minute == 0 && value.Second == 0)
			            return value.ToShortDateString();
		            return value.ToString();
	            }
            }
        }

        public static string ToString(long[] filetimeValues, bool convertUTCToLocalTime, AttributeFormat attributeFormat, string format, IFormatProvider formatProvider)
        {
            StringBuilder builder = new StringBuilder();
            int count = filetimeValues.Length;
            for (int counter = 0; counter < count; counter++)
            {
                builder.Append(ToString(filetimeValues[counter], convertUTCToLocalTime, attributeFormat, format, formatProvider));
                // The separator goes only between items, so three values give "a;b;c" and an empty
                // array gives an empty string.
                if (counter < count - 1)
                    builder.Append(";");
            }
            return builder.ToString();
        }
        #endregion

	}
}
