/*
 * Pairs a record OID with the unique XML file name read for it.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader
{
    internal class RecordWithUniq
    {
        public string UniqueFileXML { get; set; }
        public OID ID { get; set; }
    }
}
