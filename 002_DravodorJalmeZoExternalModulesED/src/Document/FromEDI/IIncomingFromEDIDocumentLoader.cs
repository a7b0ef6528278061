/*
 * Loads an IncomingFromEDIDocument for one document, identified by its OID.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI
{
    internal interface IIncomingFromEDIDocumentLoader
    {
        IncomingFromEDIDocument Load(OID documentID);
    }
}
