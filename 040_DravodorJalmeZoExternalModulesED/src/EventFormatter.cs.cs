/*
 * Formats Windows file-time stamps as local date and time followed by a whole-hour GMT offset;
 * Time formats the current moment.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
	internal class EventFormatter
	{
		public static string Time
		{
			get
			{
				return EventFormatter.FormatTime(DateTime.Now.ToFileTime());
			}
		}

		public static string FormatTime(long timeStamp)
		{
			return EventFormatter.FormatTime(timeStamp, false);
		}

		public static string FormatTime(long timeStamp, bool fixedOrdinalFormat)
		{
			DateTime dt = DateTime.FromFileTime(timeStamp);
			int utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours;
			if (fixedOrdinalFormat)
			{
				// Example: with a +3 hour offset the result ends in " (GMT+03:00)", and a -5 hour
				// offset gives " (GMT-05:00)".
				return dt.ToString("yyyy.MM.dd HH:mm:ss") + " (GMT" + ((utcOffset >= 0) ? "+" : "-") + Math.Abs(utcOffset).ToString("D2") + ":00)";
			}
			else
			{
				return dt.ToString() + " (GMT" + ((utcOffset >= 0) ? "+" : "-") + Math.Abs(utcOffset).ToString("D2") + ":00)";
			}
		}
	}
}
