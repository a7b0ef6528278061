/*
 * Sorts dates into relative periods and builds the matching search restrictions and display text
 * for grouped views. The reference moment comes from DateTime.Now on first access and is then
 * cached. Each boundary property is computed lazily from the one before it: this week's Monday,
 * then 7, 14 and 21 days earlier, then one calendar month before that. Because every value is
 * cached, one instance keeps the same idea of now for its whole life, and GetTimePeriod and
 * GetRestriction agree on the same bands. A new instance is needed to pick up a later current
 * time.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.Auxiliary
{
    public class DateTimeHelper
    {
        private DateTime? _Now;
        public DateTime Now
        {
            get
            {
                // Captured once; every later read returns the same moment even after the clock has
                // moved on.
                if (_Now == null)
                {

                    _Now = DateTime.Now;
                }
                return (DateTime)_Now;
            }
        }

        private DateTime? _ThisWeekStartDay;
        public DateTime ThisWeekStartDay
        {
            get
            {
                if (_ThisWeekStartDay == null)
                {
                    // DayOfWeek counts Sunday as 0, so subtracting 1 gives the days since Monday,
                    // and Sunday's -1 is turned into 6. Example: Wednesday (3) gives 2, so the
                    // week starts two days back, while Sunday goes back six days. .Date then drops
                    // the time of day.
                    int daysFromMonday = (int)Now.DayOfWeek - 1;
                    if (daysFromMonday < 0)
                    {
                        daysFromMonday = 6;
                    }
                    _ThisWeekStartDay = Now.AddDays(-daysFromMonday).Date;
                }
                return (DateTime)_ThisWeekStartDay;
            }
        }

        private DateTime? _LastWeekStartDay;
        public DateTime LastWeekStartDay
        {
            get
            {
                if (_LastWeekStartDay == null)
                {
                    DateTime _date = ThisWeekStartDay;
                    // Example with Now on a Wednesday: this week starts 2 days back, last week 9,
                    // two weeks 16 and three weeks 23 days back.
                    _date = _date.AddDays(-7);
                    _LastWeekStartDay = _date.Date;
                }
                return (DateTime)_LastWeekStartDay;
            }
        }

        private DateTime? _TwoWeeksStartDay;
        public DateTime TwoWeeksStartDay
        {
            get
            {

                if (_TwoWeeksStartDay == null)
                {
                    DateTime _date = LastWeekStartDay;
                    _date = _date.AddDays(-7);
                    _TwoWeeksStartDay = _date.Date;
                }
                return (DateTime)_TwoWeeksStartDay;
            }
        }

        private DateTime? _ThreeWeeksStartDay;
        public DateTime ThreeWeeksStartDay
        {
            get
            {
                if (_ThreeWeeksStartDay == null)
                {
                    DateTime _date = TwoWeeksStartDay;
                    _date = _date.AddDays(-7);
                    _ThreeWeeksStartDay = _date.Date;
                }
                return (DateTime)_ThreeWeeksStartDay;
            }
        }

        private DateTime? _LastMounthStartDay;
        public DateTime LastMounthStartDay
        {
            get
            {
                if (_LastMounthStartDay == null)
                {
                    DateTime _date = ThreeWeeksStartDay;
                    // The last-month band ends where the three-weeks band begins and reaches one
                    // calendar month further back, so its length depends on the month.
                    _date = _date.AddMonths(-1);
                    _LastMounthStartDay = _date.Date;
                }
                return (DateTime)_LastMounthStartDay;
            }
        }

        /// <summary>
        /// Maps each DayOfWeek member to the period of the same name; any other value gives
        /// Unknown.
        /// </summary>
        public TimePeriodMaper.TimePeriodEnum GetInnerDay(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Friday:
                    return TimePeriodMaper.TimePeriodEnum.Friday;

                case DayOfWeek.Monday:
                    return TimePeriodMaper.TimePeriodEnum.Monday;

                case DayOfWeek.Saturday:
                    return TimePeriodMaper.TimePeriodEnum.Saturday;

                case DayOfWeek.Sunday:
                    return TimePeriodMaper.TimePeriodEnum.Sunday;

                case DayOfWeek.Thursday:
                    return TimePeriodMaper.TimePeriodEnum.Thursday;

                case DayOfWeek.Tuesday:
                    return TimePeriodMaper.TimePeriodEnum.Tuesday;

                case DayOfWeek.Wednesday:
                    return TimePeriodMaper.TimePeriodEnum.Wednesday;

                default:
                    return TimePeriodMaper.TimePeriodEnum.Unknown;
            }
        }


        /// <summary>
        /// Checks run in order and the first match wins. Today, tomorrow and yesterday match only
        /// by exact equality with a midnight date, so a value carrying a time of day skips them.
        /// Tomorrow is tested before the week bands, so it wins even when it falls in next week.
        /// Other dates from this week's Monday on, later future dates included, get their weekday.
        /// Earlier dates fall into the first band whose start they reach. Example: with Now on
        /// Wednesday, Monday gives Monday and Tuesday gives Yesterday.
        /// </summary>
        internal TimePeriodMaper.TimePeriodEnum? GetTimePeriod(DateTime value)
        {
            if (value == Now.Date)
            {
                return TimePeriodMaper.TimePeriodEnum.ToDay;
            }
            else if (value == Now.AddDays(1).Date)
            {
                return TimePeriodMaper.TimePeriodEnum.Tomorrow;
            }
            else if (value >= ThisWeekStartDay)
            {
                // Yesterday is reported only inside the current week; on a Monday, yesterday comes
                // before ThisWeekStartDay and falls into LastWeek.
                if (value == Now.AddDays(-1).Date)
                {
                    return TimePeriodMaper.TimePeriodEnum.Yesterday;
                }
                else
                {
                    return GetInnerDay(value.DayOfWeek);
                }
            }
            else if (value < ThisWeekStartDay && value >= LastWeekStartDay)
            {
                return TimePeriodMaper.TimePeriodEnum.LastWeek;
            }
            else if (value < LastWeekStartDay && value >= TwoWeeksStartDay)
            {
                return TimePeriodMaper.TimePeriodEnum.TwoWeeksAgo;
            }
            else if (value < TwoWeeksStartDay && value >= ThreeWeeksStartDay)
            {
                return TimePeriodMaper.TimePeriodEnum.ThreeWeeksAgo;
            }
            else if (value < ThreeWeeksStartDay && value >= LastMounthStartDay)
            {
                return TimePeriodMaper.TimePeriodEnum.LastMounth;
            }
            else if (value < LastMounthStartDay)
            {
                return TimePeriodMaper.TimePeriodEnum.Old;
            }
            return null;
        }

        /// <summary>
        /// Day-like periods use the date stored in value. Band periods ignore value and use the
        /// cached boundaries, so value may be anything for them. Old builds its restriction from
        /// LastMounthStartDay through the property and table helpers, and Unknown returns null.
        /// </summary>
        public TableRestriction? GetRestriction(IPropertyValueHolder value, TimePeriodMaper.TimePeriodEnum timePeriod, TPropertyTag tag)
        {
            switch (timePeriod)
            {
                case TimePeriodMaper.TimePeriodEnum.ToDay:
                case TimePeriodMaper.TimePeriodEnum.Tomorrow:
                case TimePeriodMaper.TimePeriodEnum.Yesterday:
                case TimePeriodMaper.TimePeriodEnum.Sunday:
                case TimePeriodMaper.TimePeriodEnum.Saturday:
                case TimePeriodMaper.TimePeriodEnum.Friday:
                case TimePeriodMaper.TimePeriodEnum.Thursday:
                case TimePeriodMaper.TimePeriodEnum.Wednesday:
                case TimePeriodMaper.TimePeriodEnum.Tuesday:
                case TimePeriodMaper.TimePeriodEnum.Monday:
                    {
                        PropertyValue _propertyValue = value.Property;
                        // The property is read as a file time and converted with
                        // DateTime.FromFileTime, which gives local time; .Date then takes that
                        // day's midnight.
                        DateTime _tm = DateTime.FromFileTime(_propertyValue.GettVal());
                        DateTime _GmtDate = _tm.Date;
                        // 24 * 60 * 60 - 1 is 86399 seconds, so the range runs from midnight to
                        // 23:59:59 of the same day.
                        return JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchLineRestrictionBuilder.BuildSimpleDateRestrict(_GmtDate, _GmtDate.Add(TimeSpan.FromSeconds(24 * 60 * 60 - 1)), tag, false);
                    }

                case TimePeriodMaper.TimePeriodEnum.LastWeek:
                    {

                        // Each band ends one second before the start of the next newer band, so
                        // neighbouring bands do not overlap.
                        return JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchLineRestrictionBuilder.BuildSimpleDateRestrict(LastWeekStartDay, ThisWeekStartDay.Add(TimeSpan.FromSeconds(-1)), tag, false);
                    }

                case TimePeriodMaper.TimePeriodEnum.TwoWeeksAgo:
                    {
                        return JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchLineRestrictionBuilder.BuildSimpleDateRestrict(TwoWeeksStartDay, LastWeekStartDay.Add(TimeSpan.FromSeconds(-1)), tag, false);
                    }
                case TimePeriodMaper.TimePeriodEnum.ThreeWeeksAgo:
                    {
                        return JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchLineRestrictionBuilder.BuildSimpleDateRestrict(ThreeWeeksStartDay, TwoWeeksStartDay.Add(TimeSpan.FromSeconds(-1)), tag, false);
                    }
                case TimePeriodMaper.TimePeriodEnum.LastMounth:
                    {
                        return JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchLineRestrictionBuilder.BuildSimpleDateRestrict(LastMounthStartDay, ThreeWeeksStartDay.Add(TimeSpan.FromSeconds(-1)), tag, false);
                    }
                case TimePeriodMaper.TimePeriodEnum.Old:
                    {
                        PropertyRestrictionHelper _propertyRestrictionHelper = new PropertyRestrictionHelper(tag, LastMounthStartDay, 0);
                        return new TableRestrictionHelper(0, _propertyRestrictionHelper).GetTableRestriction();
                    }

                case TimePeriodMaper.TimePeriodEnum.Unknown: break;
            }
            return null;
        }

        /// <summary>
        /// Reading .Value throws InvalidOperationException when the argument is null. Unlike the
        /// text method of TimePeriodMaper, this one has a Tomorrow case and returns an empty string
        /// for Unknown.
        /// </summary>
        internal string GetTimePeriodStringRepresantation(TimePeriodMaper.TimePeriodEnum? _TimePeriod)
        {
            switch (_TimePeriod.Value)
            {
                case TimePeriodMaper.TimePeriodEnum.ToDay:
                    return Resource.ToDayText;


                case TimePeriodMaper.TimePeriodEnum.Tomorrow:
                    return Resource.TomorrowText;

                case TimePeriodMaper.TimePeriodEnum.Yesterday:
                    return Resource.YesterdayText;

                case TimePeriodMaper.TimePeriodEnum.Sunday:
                    return Resource.SundayText;


                case TimePeriodMaper.TimePeriodEnum.Saturday:
                    return Resource.SaturdayText;

                case TimePeriodMaper.TimePeriodEnum.Friday:
                    return Resource.FridayText;

                case TimePeriodMaper.TimePeriodEnum.Thursday:
                    return Resource.ThursdayText;

                case TimePeriodMaper.TimePeriodEnum.Wednesday:
                    return Resource.WednesdayText;

                case TimePeriodMaper.TimePeriodEnum.Tuesday:
                    return Resource.TuesdayText;

                case TimePeriodMaper.TimePeriodEnum.Monday:
                    return Resource.MondayText;


                case TimePeriodMaper.TimePeriodEnum.LastWeek:
                    return Resource.LastWeekText;

                case TimePeriodMaper.TimePeriodEnum.TwoWeeksAgo:
                    return Resource.TwoWeeksAgoText;

                case TimePeriodMaper.TimePeriodEnum.ThreeWeeksAgo:
                    return Resource.ThreeWeeksAgoText;

                case TimePeriodMaper.TimePeriodEnum.LastMounth:
                    return Resource.LastMounthText;

                case TimePeriodMaper.TimePeriodEnum.Old:
                    return Resource.OldTetx;

                case TimePeriodMaper.TimePeriodEnum.Unknown:
                default:
                    return "";

            }
        }
    }
}
