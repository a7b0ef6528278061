/*
 * Adds a container OID and a new-document flag to the upload info. The OID is kept as formatted
 * text for serialization, and ContainerOID, which ScriptIgnore excludes, converts that text when
 * it is read or written.
 */
using System.Web.Script.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
namespace JalmeZo.Web.Attachment.Models.Attachment{
  
    public class AttachmentUploadInfoReplace : AttachmentUploadInfo {
        public string ContainerOIDText { get; set; }
        [ScriptIgnore]
        public DS.OID ContainerOID { 
            get {
                // Null, empty or whitespace text yields OID.Unspecified instead of being parsed.
                if (string.IsNullOrWhiteSpace(ContainerOIDText)) {
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                }
                return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(ContainerOIDText);
            }
            set {
                ContainerOIDText = value.ToStringRepresentation();
            }
        }
        public bool IsNewDocument { get; set; }
    }
}
