// Stand-in for a DDay.iCal property (Event.Properties[name]), written from its callers (parts 037, 167):
// reads and writes the text value of the underlying Ical.Net property.
namespace DDay.iCal
{
    public class iCalProperty
    {
        private readonly Ical.Net.ICalendarProperty _Inner;

        internal iCalProperty(Ical.Net.ICalendarProperty inner)
        {
            _Inner = inner;
        }

        public string Value
        {
            get { return _Inner.Value == null ? null : _Inner.Value.ToString(); }
            set { _Inner.Value = value; }
        }
    }
}
