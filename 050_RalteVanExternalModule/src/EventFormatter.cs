using System;

namespace RalteVan.ExternalModule
{
  internal class EventFormatter
  {
    public static string Time
    {
      get
      { 
        return FormatTime(DateTime.UtcNow.ToFileTimeUtc());
      }
    }

    public static string FormatTime(long timeStamp)
    {
      return FormatTime(timeStamp, false);
    }

    public static string FormatTime(long timeStamp, bool fixedOrdinalFormat)
    {
      var time = DateTime.FromFileTime(timeStamp);
      // Only the whole-hour part of the offset is used, so a zone at UTC+05:30 prints as
      // "GMT+05:00". A zero offset prints as "GMT+00:00" because a zero or positive offset gets a
      // plus sign.
      var offsetHour = TimeZone.CurrentTimeZone.GetUtcOffset(time).Hours;
      // The fixed format gives the same text on every culture, for example "2024.03.05 14:07:09".
      // The other branch follows the current culture.
      if (fixedOrdinalFormat)
        return time.ToString("yyyy.MM.dd HH:mm:ss") + " (GMT" + (offsetHour >= 0 ? "+" : "-") + Math.Abs(offsetHour).ToString("D2") + ":00)";
      return time.ToString() + " (GMT" + (offsetHour >= 0 ? "+" : "-") + Math.Abs(offsetHour).ToString("D2") + ":00)";
    }
  }
}
