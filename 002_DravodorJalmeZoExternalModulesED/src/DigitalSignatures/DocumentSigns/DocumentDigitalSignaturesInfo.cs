/*
 * Carries a document's signature data: signers, locally viewable files, other files and each
 * file's signature records.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.DocumentSigns {
    internal class DocumentDigitalSignaturesInfo {
        public UserSignature[] SignAuthors { get; set; }

        public ViewFile[] ViewFiles { get; set; }
        public GenericFile[] OtherFiles { get; set; }
        public FileSignsLoader.FileSignatureInfo[] FilesAndSigns { get; set; }
    }
}
