// Stand-in for DDay.iCal.Components.Occurrence of the DDay.iCal library, written from its callers
// (parts 037, 134, 167): one occurrence of an event, with its period and the event it comes from.
using System;
using System.Collections.Generic;
using DDay.iCal.DataTypes;

namespace DDay.iCal.Components
{
    public class Occurrence
    {
        internal Occurrence(Period period, Event component)
        {
            Period = period;
            Component = component;
        }

        public Period Period { get; private set; }

        public Event Component { get; private set; }

        /// <summary>
        /// Takes Ical.Net's occurrences (ordered by start) that start from start up to end; a date-only end
        /// counts up to the end of its day.
        /// </summary>
        internal static List<Occurrence> Window(IEnumerable<Ical.Net.DataTypes.Occurrence> occurrences,
            iCalDateTime start, iCalDateTime end, Func<Ical.Net.CalendarComponents.IRecurrable, Event> owner)
        {
            DateTime limit = end.HasTime ? end.Value : end.Value.Date.AddDays(1);
            List<Occurrence> result = new List<Occurrence>();
            foreach (Ical.Net.DataTypes.Occurrence occurrence in occurrences)
            {
                Ical.Net.DataTypes.CalDateTime startTime = occurrence.Period.StartTime;
                if (startTime.Value > limit || (!end.HasTime && startTime.Value == limit))
                    break;
                if (startTime.Value < start.Value)
                    continue;
                Ical.Net.DataTypes.CalDateTime endTime = occurrence.Period.EffectiveEndTime;
                TimeSpan duration = endTime == null ? TimeSpan.Zero : endTime.Value - startTime.Value;
                result.Add(new Occurrence(
                    new Period(iCalDateTime.FromCalDateTime(startTime), new Duration(duration)),
                    owner(occurrence.Source)));
            }
            return result;
        }
    }
}
