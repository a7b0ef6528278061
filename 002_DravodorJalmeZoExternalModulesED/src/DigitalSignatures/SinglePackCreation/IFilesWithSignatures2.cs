/*
 * Prepares single-pack file entries from sign record OIDs, given a destination folder path.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SinglePackCreation
{
    internal interface IFilesWithSignatures2
    {
        FileSinglePackSign[] PrepareFilesForSinglePackFromRecords(OID[] signRecords, string destinationFolder);
    }
}
