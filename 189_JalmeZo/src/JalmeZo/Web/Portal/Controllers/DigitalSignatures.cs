/*
 * Defines the XML shapes for a document's signatures: a DocID root with an id attribute, a files
 * list where each file holds an id and its signature elements, and an rcvinfo element carrying the
 * rcvedrpou value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using JalmeZo.Web.Extenders;

namespace JalmeZo.Web.Portal.Controllers
{
    [XmlRoot("DocID")]
    public class DigitalSignatures
    {
        [XmlAttribute("id")]
        public string DocumentID { get; set; }
        /// <summary>
        /// Serialized as a files element wrapping one file element per entry.
        /// </summary>
        [XmlArray("files")]
        [XmlArrayItem(typeof(DigitalSignaturesFile), ElementName = "file")]
        public DigitalSignaturesFile[] Files { get; set; }
        /// <summary>
        /// Revopou що запитує
        /// </summary>
        [XmlElement("rcvinfo")]
        public DSRcvInfo RcvInformation { get; set; }
    }
    [Serializable]
    public class DigitalSignaturesFile
    {
        [XmlElement("id")]
        public string FileID { get; set; }
        [XmlArray("signatures")]
        [XmlArrayItem(typeof(FileSignature), ElementName = "signature")]
        public FileSignature[] Signatures { get; set; }
    }

    [Serializable]
    public class DSRcvInfo
    {
        /// <summary>
        /// Revopou portal оператора,якому йде запит із портала
        /// </summary>
        [XmlElement("rcvedrpou")]
        public string RcvEdrpou { get; set; }
    }
    
}
