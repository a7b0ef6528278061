/*
 * Returns a document's attachment OIDs and, through an out parameter, its image body attachment.
 */
using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Attaches
{
    internal interface IFilesIncomingFromEDILoader
    {
        OID[] GetAttachesFromEDI(OID documentID, out OID imageBodyAttachID);
    }
}
