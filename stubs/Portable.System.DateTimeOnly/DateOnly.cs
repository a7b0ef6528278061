// Stand-in for System.DateOnly of the Portable.System.DateTimeOnly package, written from the members that
// Ical.Net.dll calls: a calendar date kept as a day number since 0001-01-01.
namespace System
{
    public readonly struct DateOnly : IEquatable<DateOnly>
    {
        private readonly int _DayNumber;

        public DateOnly(int year, int month, int day)
        {
            _DayNumber = (int)(new DateTime(year, month, day).Ticks / TimeSpan.TicksPerDay);
        }

        private DateOnly(long dayNumber)
        {
            _DayNumber = (int)dayNumber;
        }

        private DateTime _DateTime
        {
            get { return new DateTime(_DayNumber * TimeSpan.TicksPerDay); }
        }

        public static DateOnly FromDateTime(DateTime dateTime)
        {
            return new DateOnly(dateTime.Ticks / TimeSpan.TicksPerDay);
        }

        public int Year { get { return _DateTime.Year; } }
        public int Month { get { return _DateTime.Month; } }
        public int Day { get { return _DateTime.Day; } }

        public DateOnly AddDays(int days) { return FromDateTime(_DateTime.AddDays(days)); }
        public DateOnly AddMonths(int months) { return FromDateTime(_DateTime.AddMonths(months)); }
        public DateOnly AddYears(int years) { return FromDateTime(_DateTime.AddYears(years)); }

        public string ToString(string format, IFormatProvider provider)
        {
            return _DateTime.ToString(format, provider);
        }

        public bool Equals(DateOnly other) { return _DayNumber == other._DayNumber; }
        public override bool Equals(object obj) { return obj is DateOnly && Equals((DateOnly)obj); }
        public override int GetHashCode() { return _DayNumber; }
    }
}
