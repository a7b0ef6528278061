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
            // Hours and minutes are kept, so an offset of +05:30 prints as GMT+05:30.
            TimeSpan tzOffset = TimeZone.CurrentTimeZone.GetUtcOffset(dt);
            int tzDiff = tzOffset.Hours;
            if (fixedOrdinalFormat)
                return dt.ToString("yyyy.MM.dd HH:mm:ss") + " (GMT" + ((tzOffset >= TimeSpan.Zero) ? "+" : "-") + Math.Abs(tzDiff).ToString("D2") + ":" + Math.Abs(tzOffset.Minutes).ToString("D2") + ")";
            else
                return dt.ToString() + " (GMT" + ((tzOffset >= TimeSpan.Zero) ? "+" : "-") + Math.Abs(tzDiff).ToString("D2") + ":" + Math.Abs(tzOffset.Minutes).ToString("D2") + ")"; ;
        }
    }
}
