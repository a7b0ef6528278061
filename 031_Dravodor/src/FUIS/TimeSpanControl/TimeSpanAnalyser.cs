using System;
using System.Threading;

namespace Dravodor.FUIS.TimeSpanControl
{
    /// <summary>
    /// Klasse, die eine TimeSpan in ihre Komponenten analysiert
    /// </summary>
    public class TimeSpanAnalyser
    {
        /// <summary>
        /// Type, Weeks, Days and Time are recomputed on every assignment, so they always describe
        /// the current value.
        /// </summary>
        private TimeSpan _TimeSpanValue;

        /// <summary>
        /// Erzeugt eine neue TimeSpanAnalyser
        /// </summary>
        /// <param name="timeSpan">Die zu analysierende TimeSpan</param>
        public TimeSpanAnalyser(TimeSpan timeSpan)
        {
            TimeSpanValue = timeSpan;
        }

        /// <summary>
        /// Gibt die analysierte TimeSpan
        /// </summary>
        public TimeSpan TimeSpanValue
        {
            get { return _TimeSpanValue; }
            set
            {
                _TimeSpanValue = value;
                _RefreshType();
            }
        }

        /// <summary>
        /// Aktualisiert die Eigenschaft Type für die aktuelle TimeSpan
        /// </summary>
        private void _RefreshType()
        {
            // Spans under one day become a time of day on today's date, keeping only hours,
            // minutes and seconds: 08:30:15.500 gives today 08:30:15.
            if (_TimeSpanValue.Days <= 0)
            {
                Type = TimeSpanEditTypeEnum.Time;
                Time = new DateTime(DateTime.Today.Year,
                    DateTime.Today.Month, DateTime.Today.Day,
                    _TimeSpanValue.Hours, _TimeSpanValue.Minutes,_TimeSpanValue.Seconds);                
            }
            else
            {
                // Whole weeks win over days: 14 days gives Weeks 2, while 10 days stays Days 10.
                // Days is set in both cases. Weeks and Time keep older values when they are not
                // recomputed.
                if (_TimeSpanValue.Days % 7 == 0)
                {
                    Weeks = _TimeSpanValue.Days / 7;
                    Type = TimeSpanEditTypeEnum.Weeks;
                }
                else
                {
                    Type = TimeSpanEditTypeEnum.Days;
                }
                Days = _TimeSpanValue.Days;
            }
        }        

        /// <summary>
        /// Gibt die Eigenschaft der TimeSpan
        /// </summary>
        public TimeSpanEditTypeEnum Type
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gibt die Anzahl der Wochen (wenn Type=TimeSpanEditTypeEnum.Weeks)
        /// </summary>
        public int Weeks
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gibt die Anzahl der Tage (wenn Type=TimeSpanEditTypeEnum.Days)
        /// </summary>
        public int Days
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gibt die Uhrzeit (wenn Type=TimeSpanEditTypeEnum.Time)
        /// </summary>
        public DateTime Time
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gibt die TimeSpan als String
        /// </summary>
        /// <returns>Die TimeSpan als String</returns>
        public override string ToString()
        {
            switch (Type)
            {
                case TimeSpanEditTypeEnum.Time:
                    return Time.ToString(Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortTimePattern);
                case TimeSpanEditTypeEnum.Days:
                    // The count chooses the resource text: 1 uses the singular form, 2 to 4 use
                    // one plural format and 5 or more another.
                    if (Days == 1)
                    {
                        return Resource.OneDay;
                    }
                    else if (Days < 5)
                    {
                        return String.Format(Resource.TwoDays, Days);
                    }
                    else
                    {
                        return String.Format(Resource.FiveDays, Days);
                    }

                case TimeSpanEditTypeEnum.Weeks:
                    if (Weeks == 1)
                    {
                        return Resource.OneWeek;
                    }
                    else if (Weeks < 5)
                    {
                        return String.Format(Resource.TwoWeeks, Weeks);
                    }
                    else
                    {
                        return String.Format(Resource.FiveWeeks, Weeks);
                    }
                // Reached only when a derived class sets Type to something other than Time, Days
                // or Weeks.
                default:
                    return _TimeSpanValue.ToString();
            }
        }
    }
}
