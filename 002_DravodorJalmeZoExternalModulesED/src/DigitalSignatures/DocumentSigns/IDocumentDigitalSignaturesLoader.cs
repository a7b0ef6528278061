/*
 * Loads signed-file information for one document, identified by its OID.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.DocumentSigns
{
    internal interface IDocumentDigitalSignaturesLoader
    {
        DocumentDigitalSignaturesInfo GetDocumentSignedFiles(OID documentID);
    }
}
