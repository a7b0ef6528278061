// Stand-in for DDay.iCal.Components.Event of the DDay.iCal library, written from its callers (parts 037, 167):
// a VEVENT kept in an Ical.Net CalendarEvent; created with a calendar as parent, it joins that calendar.
using System.Collections.Generic;
using DDay.iCal.DataTypes;
using IcalDuration = Ical.Net.DataTypes.Duration;

namespace DDay.iCal.Components
{
    public class Event : iCalObject
    {
        internal readonly Ical.Net.CalendarComponents.CalendarEvent Inner;

        public Event(iCalObject parent) : this(new Ical.Net.CalendarComponents.CalendarEvent())
        {
            iCalendar calendar = parent as iCalendar;
            if (calendar != null)
                calendar.Attach(this);
        }

        internal Event(Ical.Net.CalendarComponents.CalendarEvent inner)
        {
            Inner = inner;
            Properties = new iCalPropertyList(inner.Properties);
        }

        public Text UID
        {
            get { return Text.FromString(Inner.Uid); }
            set { Inner.Uid = value == null ? null : value.Value; }
        }

        public Text Summary
        {
            get { return Text.FromString(Inner.Summary); }
            set { Inner.Summary = value == null ? null : value.Value; }
        }

        public iCalDateTime Start
        {
            get { return iCalDateTime.FromCalDateTime(Inner.DtStart); }
            set { Inner.DtStart = value == null ? null : value.ToCalDateTime(); }
        }

        public iCalDateTime End
        {
            get { return iCalDateTime.FromCalDateTime(Inner.DtEnd); }
            set
            {
                // iCalendar allows DTEND or DURATION, not both: an end replaces a duration.
                Inner.Duration = null;
                Inner.DtEnd = value == null ? null : value.ToCalDateTime();
            }
        }

        /// <summary>
        /// The event's length. iCalendar allows DTEND or DURATION, not both: on an event that has an end, setting a
        /// duration moves the end to start + duration.
        /// </summary>
        public Duration Duration
        {
            get
            {
                if (Inner.Duration != null)
                    return new Duration(Inner.Duration.Value.ToTimeSpanUnspecified());
                if (Inner.DtEnd != null && Inner.DtStart != null)
                    return new Duration(Inner.DtEnd.Value - Inner.DtStart.Value);
                return null;
            }
            set
            {
                if (value != null && Inner.DtEnd != null && Inner.DtStart != null)
                    Inner.DtEnd = Inner.DtStart.Add(IcalDuration.FromTimeSpanExact(value.Value));
                else
                    Inner.Duration = value == null ? (IcalDuration?)null : IcalDuration.FromTimeSpanExact(value.Value);
            }
        }

        public iCalPropertyList Properties { get; private set; }

        public void AddProperty(string name, string value)
        {
            Inner.AddProperty(name, value);
        }

        /// <summary>
        /// Occurrences of this event that start between start and end (a date-only end takes in its whole day).
        /// </summary>
        public List<Occurrence> GetOccurrences(iCalDateTime start, iCalDateTime end)
        {
            return Occurrence.Window(Inner.GetOccurrences(start.ToCalDateTime(), null), start, end, source => this);
        }
    }
}
