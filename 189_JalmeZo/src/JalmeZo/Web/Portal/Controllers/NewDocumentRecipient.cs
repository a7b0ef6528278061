using System;
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    /// <summary>
    /// The recipient code is written as an "id" child element, not as an attribute.
    /// </summary>
    [Serializable]
    public class NewDocumentRecipient
    {
        /// <summary>
        /// УНІКАЛЬНИЙ код ЄДРПОУ або ДРФО користувача порталу, який отримує документ
        /// </summary>
        [XmlElement("id")]
        public string ID { get; set; }
    }
}
