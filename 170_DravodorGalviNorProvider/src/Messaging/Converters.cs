/*
 * Converts between provider text forms and .NET values: address strings with an optional
 * recipient-type suffix become ExtendedMailAddress objects, DateTime values map to and from a
 * fixed 14-digit year-month-day-hour-minute-second string, and FPKPriority maps to and from single
 * letters. All methods are static and keep no state. TryParseTimeString wraps ParseTimeString and
 * turns any exception into a false result.
 */
using System;
using System.Globalization;

namespace Dravodor.GalviNor.Provider.Messaging
{
    public class Converters
    {
        public static Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress LoadExtendedMailAddressFromX400(string value)
        {
            Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress ret = null;

            // The suffix test is case-sensitive and value must not be null. For example,
            // "G=A/S=B/RT:CC" gives address "G=A/S=B" with recipient CC. Without a recognised
            // suffix the whole string is kept and the recipient is To.
            if (value.EndsWith("/RT:CC"))
            {
                ret = new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress(value.Substring(0, value.Length - "/RT:CC".Length), "FMAIL");
                ret.RecipientType = Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType.CC;
            }
            else if (value.EndsWith("/RT:BCC"))
            {
                ret = new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress(value.Substring(0, value.Length - "/RT:BCC".Length), "FMAIL");
                ret.RecipientType = Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType.Bcc;
            }
            else
            {
                ret = new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress(value, "FMAIL");
                ret.RecipientType = Dravodor.JalmeZo.Messaging.MailMessageAdapting.RecipientType.To;
            }

            return ret;
        }

        public static string TimeToString(DateTime value)
        {
            // Each field is zero-padded to a fixed width, so month 3 becomes "03". Milliseconds
            // and Kind are dropped, and the invariant culture keeps the digits ASCII.
            string ret = String.Format(CultureInfo.InvariantCulture,
                "{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}",
                value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
            return ret;
        }

        public static bool TryParseTimeString(string fpkTimeString, DateTimeKind dateTimeKind, out DateTime result)
        {
            try
            {
                // Null or empty input returns false without parsing. Any exception from
                // ParseTimeString, such as one from a short string, non-digits or out-of-range
                // fields, is swallowed and yields false with MinValue.
                if (!string.IsNullOrEmpty(fpkTimeString))
                {
                    result = ParseTimeString(fpkTimeString, dateTimeKind);
                    return true;
                }
            }
            catch { }

            result = DateTime.MinValue;
            return false;
        }

        public static DateTime ParseTimeString(string fpkTimeString, DateTimeKind dateTimeKind)
        {
            if (fpkTimeString == null)
                throw new ArgumentNullException("fpkTimeString");
            // Fields are read at fixed offsets, so the string needs at least 14 characters. Any
            // characters after the first 14 are ignored.
            string yearPart = fpkTimeString.Substring(0, 4);
            int year = Int32.Parse(yearPart);
            string monthPart = fpkTimeString.Substring(4, 2);
            int month = Int32.Parse(monthPart);
            string dayPart = fpkTimeString.Substring(6, 2);
            int day = Int32.Parse(dayPart);
            string hourPart = fpkTimeString.Substring(8, 2);
            int hour = Int32.Parse(hourPart);
            string minutePart = fpkTimeString.Substring(10, 2);
            int minute = Int32.Parse(minutePart);
            string secondPart = fpkTimeString.Substring(12, 2);
            int second = Int32.Parse(secondPart);
            // The constructor throws for impossible fields such as month 13. The string carries no
            // zone, so the caller supplies the Kind.
            return new DateTime(year, month, day, hour, minute, second, 0, dateTimeKind);
        }
        /// <summary>
        /// Absolute, High and Low get their own letters. Every other value, Normal included,
        /// becomes "N".
        /// </summary>
        internal static string PriorityToString(FPKPriority priority)
        {
            switch (priority)
            {
                case FPKPriority.Absolute:
                    return "A";
                case FPKPriority.High:
                    return "H";
                case FPKPriority.Low:
                    return "L";
                default:
                    return "N";
            }
        }

        /// <summary>
        /// Both letter cases are accepted. Null, empty or unknown text falls back to Normal, so
        /// Absolute, High, Low and Normal all round-trip through PriorityToString.
        /// </summary>
        internal static FPKPriority PriorityFromString(string fpkPriority)
        {
            if (String.IsNullOrEmpty(fpkPriority))
                return FPKPriority.Normal;
            switch (fpkPriority)
            {
                case "L":
                case "l":
                    return FPKPriority.Low;
                case "H":
                case "h":
                    return FPKPriority.High;
                case "A":
                case "a":
                    return FPKPriority.Absolute;
                default:
                    return FPKPriority.Normal;
            }
        }
    }
}
