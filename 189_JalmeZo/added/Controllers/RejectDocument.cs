// Written for this build: the rejection message that ReceiveDataController deserializes (its reject action) stands
// in no part; RejectionModels.cs holds its two parts. Like DigitalSignatures, the message names the document by its
// id attribute and carries the receiver block "rcvinfo"; the comment comes in the "rejection" element.
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    [XmlRoot("DocID")]
    public class RejectDocument
    {
        [XmlAttribute("id")]
        public string ID { get; set; }
        [XmlElement("rcvinfo")]
        public RejectionRcvInfo RcvInformation { get; set; }
        [XmlElement("rejection")]
        public Rejection RejectionInfo { get; set; }
    }
}
