/*
 * Builds the IDocumentProperties view for one document, identified by its OID.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document
{
    internal interface IDocumentPropertiesFactory
    {
        IDocumentProperties GetDocumentInfo(OID documentID);
    }
}
