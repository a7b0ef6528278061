// Part of the stand-in for the DDay.iCal library (namespace DDay.iCal.Serialization.iCalendar.Components, which
// the callers in parts 037 and 167 import), written from those callers: reads and writes iCalendar text with Ical.Net.
using System.IO;
using System.Text;

namespace DDay.iCal.Serialization.iCalendar.Components
{
    internal static class CalendarText
    {
        internal static Ical.Net.Calendar Read(Stream stream)
        {
            string text;
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
                text = reader.ReadToEnd();
            return string.IsNullOrWhiteSpace(text) ? null : Ical.Net.Calendar.Load(text);
        }

        internal static void Write(Ical.Net.Calendar calendar, Stream stream, Encoding encoding)
        {
            string text = new Ical.Net.Serialization.CalendarSerializer().SerializeToString(calendar);
            byte[] bytes = encoding.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
