using System;

namespace Dravodor.JalmeZo.ExternalModules.History
{
    ///<summary>Formats times for trace messages.</summary>
    internal class EventFormatter
    {
        /// <summary> current time as string </summary>
        public static string Time
        {
            get
            {
                // UTC file time; FormatTime converts it to local time.
                return FormatTime(DateTime.UtcNow.ToFileTimeUtc());
            }
        }

        /// <summary> string representation of time </summary>
        public static string FormatTime(long timeStamp)
        {
            return FormatTime(timeStamp, false);
        }

        /// <summary> string representation of time </summary>
        public static string FormatTime(long timeStamp, bool fixedOrdinalFormat)
        {
            // FromFileTime yields local time, so the text shows local time together with its
            // offset.
            DateTime dt = DateTime.FromFileTime(timeStamp);
            // Only whole hours are kept, so an offset of +05:30 prints as GMT+05:00.
            int tzDiff = TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours;
            if (fixedOrdinalFormat)
                return dt.ToString("yyyy.MM.dd HH:mm:ss") + " (GMT" + ((tzDiff >= 0) ? "+" : "-") + Math.Abs(tzDiff).ToString("D2") + ":00)";
            else
                return dt.ToString() + " (GMT" + ((tzDiff >= 0) ? "+" : "-") + Math.Abs(tzDiff).ToString("D2") + ":00)"; ;
        }
    }
}
