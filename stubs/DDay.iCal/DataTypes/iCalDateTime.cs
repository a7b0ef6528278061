// Stand-in for DDay.iCal.DataTypes.iCalDateTime of the DDay.iCal library, written from its callers
// (parts 037, 134, 167): a floating date or date-time, turned into an Ical.Net CalDateTime where needed.
using System;
using System.Reflection;
using CalDateTime = Ical.Net.DataTypes.CalDateTime;

namespace DDay.iCal.DataTypes
{
    public class iCalDateTime
    {
        // CalDateTime(DateTime, string tzId, bool hasTime). Called through reflection: the constructor overload set
        // also takes System.DateOnly, whose package is not served, so the compiler cannot weigh the overloads.
        private static readonly ConstructorInfo _CalDateTimeConstructor =
            typeof(CalDateTime).GetConstructor(new[] { typeof(DateTime), typeof(string), typeof(bool) });

        public iCalDateTime(DateTime value) : this(value, true)
        {
        }

        public iCalDateTime(int year, int month, int day) : this(new DateTime(year, month, day), false)
        {
        }

        public iCalDateTime(iCalDateTime value) : this(value.Value, value.HasTime)
        {
        }

        private iCalDateTime(DateTime value, bool hasTime)
        {
            Value = value;
            HasTime = hasTime;
        }

        public DateTime Value { get; private set; }

        public DateTime Date
        {
            get { return Value.Date; }
        }

        /// <summary>
        /// False for a date without a time of day (an iCalendar DATE value).
        /// </summary>
        internal bool HasTime { get; private set; }

        public iCalDateTime AddDays(int days) { return new iCalDateTime(Value.AddDays(days), HasTime); }
        public iCalDateTime AddHours(int hours) { return new iCalDateTime(Value.AddHours(hours), true); }
        public iCalDateTime AddMinutes(int minutes) { return new iCalDateTime(Value.AddMinutes(minutes), true); }
        public iCalDateTime AddSeconds(int seconds) { return new iCalDateTime(Value.AddSeconds(seconds), true); }

        internal CalDateTime ToCalDateTime()
        {
            string tzId = Value.Kind == DateTimeKind.Utc ? CalDateTime.UtcTzId : null;
            try
            {
                return (CalDateTime)_CalDateTimeConstructor.Invoke(new object[] { Value, tzId, HasTime });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        internal static iCalDateTime FromCalDateTime(CalDateTime value)
        {
            return value == null ? null : new iCalDateTime(value.Value, value.HasTime);
        }
    }
}
