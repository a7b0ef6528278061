/*
 * Supplies priority records for Kvt download: the loader returns a bool with the source as an out
 * value, and the source exposes XML unique file names.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader
{
    internal interface IUniqueFileNamesSource
    {
        RecordWithUniq[] XMLUniqueFileNames { get; }
    }

    internal interface IUniqueFileNamesSourceLoader
    {
        bool TryGetPriorityRecordsForDownloadKvt(DS.OID departmentID, out IUniqueFileNamesSource resultRecords);
    }
}
