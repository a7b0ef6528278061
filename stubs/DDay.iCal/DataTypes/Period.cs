// Stand-in for DDay.iCal.DataTypes.Period of the DDay.iCal library, written from its callers (parts 037, 134, 167):
// the start and length of one occurrence.
namespace DDay.iCal.DataTypes
{
    public class Period
    {
        internal Period(iCalDateTime startTime, Duration duration)
        {
            StartTime = startTime;
            Duration = duration;
        }

        public iCalDateTime StartTime { get; private set; }

        public Duration Duration { get; private set; }
    }
}
