/*
 * Translates a .NET date format pattern into jQuery UI datepicker notation through ordered string
 * replacements. By default it uses the current thread culture's short date pattern.
 */
namespace JalmeZo.Web.Helpers
{
	using System;
	using System.Linq;
	using System.Threading;
	using System.Web.Mvc;

	public static class JQueryUIDatePickerHelper
	{
		public static string ConvertDateFormat(this HtmlHelper html)
		{
			return ConvertDateFormat(html, Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern);
		}
		
		public static string ConvertDateFormat(this HtmlHelper html, string format)		
		{
			string jQueryUIFormatPattern = format;
			// "dddd" must be replaced before "ddd"; in the other order "dddd" would turn into
			// "Dd".
			jQueryUIFormatPattern = jQueryUIFormatPattern.Replace("dddd", "DD");
			jQueryUIFormatPattern = jQueryUIFormatPattern.Replace("ddd", "D");
			// Only one month branch runs, checked from the longest token down. For "MM/dd/yyyy"
			// the "MM" branch gives "mm/dd/yyyy", and the year step below then gives "mm/dd/yy".
			if (jQueryUIFormatPattern.Contains("MMMM")) 
			{
				jQueryUIFormatPattern = jQueryUIFormatPattern.Replace("MMMM", "MM");
			}
			else if (jQueryUIFormatPattern.Contains("MMM"))
			{
				jQueryUIFormatPattern = jQueryUIFormatPattern.Replace("MMM", "M");
			}
			else if (jQueryUIFormatPattern.Contains("MM")) 
			{
				jQueryUIFormatPattern = jQueryUIFormatPattern.Replace("MM", "mm");
			}
			else 
			{
				jQueryUIFormatPattern = jQueryUIFormatPattern.Replace("M", "m");
			}
			// A four-digit year becomes "yy"; otherwise "yy" shrinks to "y". So "d. M. yyyy" ends
			// as "d. m. yy".
			jQueryUIFormatPattern = jQueryUIFormatPattern.Contains("yyyy") ? jQueryUIFormatPattern.Replace("yyyy", "yy") : jQueryUIFormatPattern.Replace("yy", "y");

			if (jQueryUIFormatPattern.Contains("HH")) 
			{
				jQueryUIFormatPattern = jQueryUIFormatPattern.Replace("HH", "hh");
			}
			// After "HH" has become "hh", no "H" is left, so this branch only affects a pattern
			// with a single "H".
			if (jQueryUIFormatPattern.Contains("H")) 
			{
				jQueryUIFormatPattern = jQueryUIFormatPattern.Replace("H", "h");
			}

			return jQueryUIFormatPattern;
		}
	}
}
