/*
 * Maps a record OID to the OID of its parent document.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.RecordParentDocument
{
    internal interface IRecordDocument
    {
        OID GetRecordParentDocument(OID recordID);
    }
}
