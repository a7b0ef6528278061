using System.Xml.Serialization;

namespace JalmeZo.Web.Oblero.Controllers
{
    /// <summary>
    /// Maps the message with the signatures made on the portal: the record the document was sent under and
    /// its files, each with its signatures (the file entries of the other request types).
    /// </summary>
    [XmlRoot("Document")]
    public class SignatureFromPortal
    {
        [XmlElement("dravodor_id")] // тег id
        public string RecordID { get; set; }

        [XmlArray("files")]
        [XmlArrayItem(typeof(NewDocumentFile), ElementName = "file")]
        public NewDocumentFile[] Files { get; set; }
    }
}
