// Stand-in for DDay.iCal.Serialization.iCalObjectSerializer of the DDay.iCal library, written from its callers
// (part 167): writes an iCalendar object to a stream.
using System.IO;
using System.Text;

namespace DDay.iCal.Serialization
{
    public abstract class iCalObjectSerializer
    {
        public abstract void Serialize(Stream stream, Encoding encoding);
    }
}
