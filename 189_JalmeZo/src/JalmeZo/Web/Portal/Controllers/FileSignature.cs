using System;
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    /// <summary>
    /// The author and signature body are written as child elements, not as attributes.
    /// </summary>
    [Serializable]
    public class FileSignature
    {
        /// <summary>
        /// Кому належить сігнатура
        /// </summary>
        [XmlElement("author")]
        public string SignatureAuthor { get; set; }

        /// <summary>
        /// Значення сігнатури
        /// </summary>
        [XmlElement("sign_body")]
        public string SignatureBody { get; set; }
    }
}
