/*
 * Holds each file's signature records and the signers found to have signed every file.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.UserSigns {
    internal class UserSignsInfo {
        public UserSignature[] SignAuthors { get; set; }

        public FileSignsLoader.FileSignatureInfo[] FilesAndSigns { get; set; }

        public UserSignsInfo() { }
    }
}
