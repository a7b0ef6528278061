// Stand-in for System.TimeOnly of the Portable.System.DateTimeOnly package, written from the members that
// Ical.Net.dll calls: a time of day kept as ticks since midnight.
namespace System
{
    public readonly struct TimeOnly : IEquatable<TimeOnly>
    {
        private readonly long _Ticks;

        public TimeOnly(int hour, int minute, int second)
        {
            _Ticks = new TimeSpan(hour, minute, second).Ticks;
        }

        private TimeOnly(long ticks)
        {
            _Ticks = ticks;
        }

        public static TimeOnly MinValue { get { return default(TimeOnly); } }

        public static TimeOnly FromDateTime(DateTime dateTime)
        {
            return new TimeOnly(dateTime.TimeOfDay.Ticks);
        }

        public int Hour { get { return new TimeSpan(_Ticks).Hours; } }
        public int Minute { get { return new TimeSpan(_Ticks).Minutes; } }
        public int Second { get { return new TimeSpan(_Ticks).Seconds; } }

        public bool Equals(TimeOnly other) { return _Ticks == other._Ticks; }
        public override bool Equals(object obj) { return obj is TimeOnly && Equals((TimeOnly)obj); }
        public override int GetHashCode() { return _Ticks.GetHashCode(); }
    }
}
