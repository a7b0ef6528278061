// Stand-in for DDay.iCal.Serialization.iCalendarSerializer of the DDay.iCal library, written from its callers
// (parts 037, 167): writes the calendar as iCalendar text, produced by Ical.Net, at the stream's position.
using System.IO;
using System.Text;
using DDay.iCal.Serialization.iCalendar.Components;

namespace DDay.iCal.Serialization
{
    public class iCalendarSerializer : iCalObjectSerializer
    {
        private readonly global::DDay.iCal.iCalendar _Calendar;

        public iCalendarSerializer(global::DDay.iCal.iCalendar calendar)
        {
            _Calendar = calendar;
        }

        /// <summary>
        /// Leaves the stream open and positioned after the text.
        /// </summary>
        public override void Serialize(Stream stream, Encoding encoding)
        {
            CalendarText.Write(_Calendar.Inner, stream, encoding);
        }
    }
}
