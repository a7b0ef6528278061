/*
 * Builds FileSinglePackSign entries for one send record, given a folder for downloaded files.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FullPackFromRecords
{
    internal interface IFullpackFromSendRecordLoader
    {
        FileSinglePackSign[] LoadFromRecord(OID sendRecordID, string folderForFilesDownload);
    }
}
