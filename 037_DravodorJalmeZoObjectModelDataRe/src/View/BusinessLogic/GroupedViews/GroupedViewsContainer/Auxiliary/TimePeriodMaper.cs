/*
 * Defines the period values used for grouping and converts between period names, period values and
 * localized display texts. A stored name is parsed back to the enum and turned into resource text,
 * and a display text can be matched back to its period and name. The text conversions cover every
 * period except Tomorrow, which maps to "Unknown" in one direction and is not recognized in the
 * other.
 */
using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.Auxiliary
{
    public static class TimePeriodMaper
    {

        #region Work Section

        /// <summary>
        /// Unknown is -1 and the rest count up from 0, so ToDay is 0 and Old is 14.
        /// </summary>
        public enum TimePeriodEnum
        {
            Unknown = -1,
            ToDay,
            Tomorrow,
            Yesterday,
            Sunday,
            Saturday,
            Friday,
            Thursday,
            Wednesday,
            Tuesday,
            Monday,
            LastWeek,
            TwoWeeksAgo,
            ThreeWeeksAgo,
            LastMounth,
            Old
        }

        public static string GetTimePeriodTextRepresentation(string value)
        {
            // Enum.Parse is case-sensitive here and also accepts a numeric string, such as "3" for
            // Sunday; any other unknown text throws ArgumentException.
            return GetTimePeriodTextRepresentation((TimePeriodEnum)Enum.Parse(typeof(TimePeriodEnum), value));
        }


        public static string GetTimePeriodTextRepresentation(TimePeriodEnum value)
        {
            switch (value)
            {
                case TimePeriodEnum.ToDay:
                    return Resource.ToDayText;

                case TimePeriodEnum.Yesterday:
                    return Resource.YesterdayText;

                case TimePeriodEnum.Sunday:
                    return Resource.SundayText;

                case TimePeriodEnum.Monday:
                    return Resource.MondayText;

                case TimePeriodEnum.Tuesday:
                    return Resource.TuesdayText;

                case TimePeriodEnum.Wednesday:
                    return Resource.WednesdayText;

                case TimePeriodEnum.Thursday:
                    return Resource.ThursdayText;

                case TimePeriodEnum.Friday:
                    return Resource.FridayText;

                case TimePeriodEnum.Saturday:
                    return Resource.SaturdayText;

                case TimePeriodEnum.LastWeek:
                    return Resource.LastWeekText;

                case TimePeriodEnum.TwoWeeksAgo:
                    return Resource.TwoWeeksAgoText;

                case TimePeriodEnum.ThreeWeeksAgo:
                    return Resource.ThreeWeeksAgoText;

                case TimePeriodEnum.LastMounth:
                    return Resource.LastMounthText;

                case TimePeriodEnum.Old:
                    return Resource.OldTetx;


                // Unknown and Tomorrow both reach this default, which returns the literal
                // "Unknown" instead of resource text.
                default:
                    return "Unknown";

            }
        }

        public static string GetTimePeriodString(string timePeriod)
        {
            // Enum ToString gives the member name, so the text for last week becomes "LastWeek"
            // and any unmatched text becomes "Unknown".
            return GetTimePeriodIndex(timePeriod).ToString();
        }

        public static TimePeriodEnum GetTimePeriodIndex(string timePeriod)
        {
            // Comparison is exact ordinal string equality and the first match wins; if two
            // resources held the same text, the earlier period would be returned.
            if (timePeriod == Resource.ToDayText)
            {
                return TimePeriodEnum.ToDay;
            }
            if (timePeriod == Resource.YesterdayText)
            {
                return TimePeriodEnum.Yesterday;
            }
            if (timePeriod == Resource.SundayText)
            {
                return TimePeriodEnum.Sunday;
            }
            if (timePeriod == Resource.MondayText)
            {
                return TimePeriodEnum.Monday;
            }
            if (timePeriod == Resource.TuesdayText)
            {
                return TimePeriodEnum.Tuesday;
            }
            if (timePeriod == Resource.WednesdayText)
            {
                return TimePeriodEnum.Wednesday;
            }
            if (timePeriod == Resource.ThursdayText)
            {
                return TimePeriodEnum.Thursday;
            }
            if (timePeriod == Resource.FridayText)
            {
                return TimePeriodEnum.Friday;
            }
            if (timePeriod == Resource.SaturdayText)
            {
                return TimePeriodEnum.Saturday;
            }
            if (timePeriod == Resource.LastWeekText)
            {
                return TimePeriodEnum.LastWeek;
            }
            if (timePeriod == Resource.TwoWeeksAgoText)
            {
                return TimePeriodEnum.TwoWeeksAgo;
            }
            if (timePeriod == Resource.ThreeWeeksAgoText)
            {
                return TimePeriodEnum.ThreeWeeksAgo;
            }
            if (timePeriod == Resource.LastMounthText)
            {
                return TimePeriodEnum.LastMounth;
            }
            if (timePeriod == Resource.OldTetx)
            {
                return TimePeriodEnum.Old;
            }

            // Text that matches none of the fourteen compared resources ends here.
            return TimePeriodEnum.Unknown;
        }

        #endregion
    }
}
