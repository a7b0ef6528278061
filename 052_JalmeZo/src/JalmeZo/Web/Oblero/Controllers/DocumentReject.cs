/*
 * XML shape of a document rejection: a record identifier and rejection comment under a Document
 * root element.
 */
using System.Xml.Serialization;

namespace JalmeZo.Web.Oblero.Controllers
{
    [XmlRoot("Document")]
    public class DocumentReject
    {
        [XmlElement("dravodor_id")] // тег id
        public string RecordID { get; set; }

        [XmlElement("rejection_comment")]
        public string RejectionComment { get; set; }
    }
}
