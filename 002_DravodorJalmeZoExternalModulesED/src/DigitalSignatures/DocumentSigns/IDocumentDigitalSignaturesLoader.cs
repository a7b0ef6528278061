using DS;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.LoadFunctions;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Repository.FilesExtraction;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Repository.Signatures;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.DocumentSigns
{
    /// <summary>
    /// Loads the signed files of a document together with their signatures.
    /// </summary>
    internal interface IDocumentDigitalSignaturesLoader
    {
        DocumentDigitalSignaturesInfo GetDocumentSignedFiles(OID documentID);
    }
}
