using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Recipient of a document: an organization, a private person or both. The type attribute gives
    /// the kind of addressee.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Addressee
    {
        /// <summary>
        /// Сведения об организации
        /// </summary>
        public TypeOrganization_OPerson Organization { get; set; }


        /// <summary>
        /// 	Сведения о частном лице
        /// </summary>
        public PrivatePerson PrivatePerson { get; set; }

        /// <summary>
        /// СправДокВести
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Referred")]
        public Referred[] Referred { get; set; }


        /// <summary>
        /// 	Тип адресата
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DocType type { get; set; }
    }
}
