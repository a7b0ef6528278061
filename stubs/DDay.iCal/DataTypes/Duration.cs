// Stand-in for DDay.iCal.DataTypes.Duration of the DDay.iCal library, written from its callers
// (parts 037, 134, 167): a length of time.
using System;

namespace DDay.iCal.DataTypes
{
    public class Duration
    {
        public Duration(TimeSpan value)
        {
            Value = value;
        }

        public TimeSpan Value { get; private set; }
    }
}
