/*
 * Holds connection counters and two stopwatches started at construction; rates are the count
 * divided by the time since construction, and a ban is reported once the weight reaches a fixed
 * limit.
 */
using System.Linq;
using System.Diagnostics;

namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Statistic information about connections to specified ip number service. Information is taken from service side.
    /// </summary>
    internal class ConnectionInformation
    {
        const int PermanentBanMaximumWeight= 10;

        private Stopwatch _ConnectionTimepoint = Stopwatch.StartNew();
        public Stopwatch ConnectionTimepoint { get { return _ConnectionTimepoint; } }

        private Stopwatch _LastConnectionTimepoint = Stopwatch.StartNew();
        public Stopwatch LastConnectionTimepoint { get { return _LastConnectionTimepoint; } }
        public void RenewLastConnectionTimePoint()
        {
            // A new stopwatch replaces the old one, so a reference taken earlier keeps running
            // from the old start.
            _LastConnectionTimepoint = Stopwatch.StartNew();
        }

        public int ConnectionsCount { get; set; }
        public double ConnectionsPerMilisecond
        {
            get
            {
                // This is double division: with no elapsed milliseconds, a positive count gives
                // infinity and a zero count gives NaN.
                return (double)ConnectionsCount / (double)ConnectionTimepoint.ElapsedMilliseconds;
            }
        }
        public double ConnectionsPerSecond
        {
            get { return ConnectionsPerMilisecond * 1000; }
        }

        public bool IsBlocked { get; set; }

        public int PermanentBanWeight { get; set; }
        public bool IsBaned
        {
            // A weight of 9 is not banned; 10 or more is.
            get { return PermanentBanWeight >= PermanentBanMaximumWeight; }
        }
    }
}
