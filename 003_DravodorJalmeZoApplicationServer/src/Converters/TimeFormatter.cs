/*
 * Formats a Windows file time as local date and time followed by the local UTC offset, either in a
 * fixed culture-independent layout or in the current culture's default layout.
 */
using System;
using System.Globalization;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
	public static class TimeFormatter
	{
		public static string FormatTime(long localTimeStamp)
		{
			return FormatTime(localTimeStamp, false);
		}

		public static string FormatTime(long localTimeStamp, bool fixedOrdinalFormat)
		{
			DateTime timeStamp = DateTime.FromFileTime(localTimeStamp);

			// Only whole hours of the offset are kept, so a +05:30 zone prints (GMT+05:00) and a
			// -03:30 zone prints (GMT-03:00).
			int timeZoneDisplayOffsetValue = TimeZone.CurrentTimeZone.GetUtcOffset(timeStamp).Hours;

			if (fixedOrdinalFormat)
			{
				return timeStamp.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture) + " (GMT" + (timeZoneDisplayOffsetValue >= 0 ? "+" : "-") + Math.Abs(timeZoneDisplayOffsetValue).ToString("D2", CultureInfo.InvariantCulture) + ":00)";
			}
			else
			{
				return timeStamp.ToString() + " (GMT" + (timeZoneDisplayOffsetValue >= 0 ? "+" : "-") + Math.Abs(timeZoneDisplayOffsetValue).ToString("D2") + ":00)";
			}
		}
	}
}
