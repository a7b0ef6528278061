// Stand-in for the property list of a DDay.iCal component (Event.Properties), written from its callers
// (parts 037, 167): looks properties up by name in the Ical.Net component's property list.
namespace DDay.iCal
{
    public class iCalPropertyList
    {
        private readonly Ical.Net.CalendarPropertyList _Inner;

        internal iCalPropertyList(Ical.Net.CalendarPropertyList inner)
        {
            _Inner = inner;
        }

        public bool ContainsKey(string name)
        {
            return _Inner.ContainsKey(name);
        }

        /// <summary>
        /// The first property of that name, or null when there is none.
        /// </summary>
        public iCalProperty this[string name]
        {
            get
            {
                Ical.Net.ICalendarProperty property = _Inner[name];
                return property == null ? null : new iCalProperty(property);
            }
        }
    }
}
