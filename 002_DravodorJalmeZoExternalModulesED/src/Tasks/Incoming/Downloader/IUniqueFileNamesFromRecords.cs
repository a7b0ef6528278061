/*
 * Looks up unique file names for an array of record OIDs, returning them as RecordWithUniq
 * entries.
 */
using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.UserGroup;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader
{
    internal interface IUniqueFileNamesFromRecords
    {
        RecordWithUniq[] GetRecordUniqueNames(OID[] recordIDs);

    }
}
