// Stand-in for DDay.iCal.iCalendar of the DDay.iCal library, written from its callers (parts 037, 134, 167):
// wraps an Ical.Net calendar and keeps one Event wrapper per VEVENT, in the calendar's order.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DDay.iCal.Serialization.iCalendar.Components;

namespace DDay.iCal
{
    public class iCalendar : iCalObject
    {
        internal readonly Ical.Net.Calendar Inner;
        private readonly List<Event> _Events = new List<Event>();

        public iCalendar() : this(new Ical.Net.Calendar())
        {
        }

        private iCalendar(Ical.Net.Calendar inner)
        {
            Inner = inner;
            foreach (Ical.Net.CalendarComponents.CalendarEvent calendarEvent in inner.Events)
                _Events.Add(new Event(calendarEvent));
            Events = new ReadOnlyCollection<Event>(_Events);
        }

        public IList<Event> Events { get; private set; }

        /// <summary>
        /// Reads the first calendar of the iCalendar text in the stream; null when the stream holds none.
        /// </summary>
        public static iCalendar LoadFromStream(Stream stream)
        {
            Ical.Net.Calendar calendar = CalendarText.Read(stream);
            return calendar == null ? null : new iCalendar(calendar);
        }

        public void RemoveChild(iCalObject child)
        {
            Event calendarEvent = child as Event;
            if (calendarEvent != null && _Events.Remove(calendarEvent))
                Inner.Events.Remove(calendarEvent.Inner);
        }

        /// <summary>
        /// Occurrences of all events that start between start and end (a date-only end takes in its whole day).
        /// </summary>
        public List<Occurrence> GetOccurrences(iCalDateTime start, iCalDateTime end)
        {
            return Occurrence.Window(Inner.GetOccurrences(start.ToCalDateTime(), null), start, end,
                source => _Events.Find(e => ReferenceEquals(e.Inner, source)));
        }

        internal void Attach(Event calendarEvent)
        {
            _Events.Add(calendarEvent);
            Inner.Events.Add(calendarEvent.Inner);
        }
    }
}
