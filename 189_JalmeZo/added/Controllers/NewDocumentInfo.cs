// Written for this build: the "document" element of the portal's NewDocument (NewDocument.DocumentInfo) stands in
// no part. Members are those ReceiveDataController.NewDocument reads; element names follow the snake case of the
// NewDocument format's other elements (identification_code, file_id, file_body), since no part gives its schema.
using System;
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    [Serializable]
    public class NewDocumentInfo
    {
        /// <summary>
        /// Set when the document answers one sent earlier (the purchase order it refers to).
        /// </summary>
        [XmlElement("purchase_order_id")]
        public string PurchaseOrderID { get; set; }
        [XmlElement("reg_number")]
        public string RegNumber { get; set; }
        [XmlElement("reg_date")]
        public string RegDate { get; set; }
        [XmlElement("content")]
        public string Content { get; set; }
    }
}
