/*
 * Two XML-serializable shapes for a rejection, one holding the rcvedrpou element and one holding
 * the comment element.
 */
using System;
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    [Serializable]
    public class RejectionRcvInfo
    {
        /// <summary>
        /// The XmlSerializer matches this element name exactly, so a differently named element
        /// leaves the property null.
        /// </summary>
        [XmlElement("rcvedrpou")]
        public string RcvEdrpou { get; set; }
    }

    [Serializable]
    public class Rejection
    {
        [XmlElement("comment")]
        public string Comment { get; set; }
    }
}
