using System;
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    /// <summary>
    /// Written as an identification_code child of the author element.
    /// </summary>
    [Serializable]
    public class NewDocumentAuthor
    {
        /// <summary>
        /// Ідентифікаційний код типу "EDRPOU"
        /// ДРФО шифр від JalmeZo.Web
        /// </summary>
        [XmlElement("identification_code")]
        public string IdentificationCode { get; set; }
    }
}
