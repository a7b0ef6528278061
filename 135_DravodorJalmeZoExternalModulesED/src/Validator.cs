using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Anonymous XML type. DocNumber links the report to its source document when there is one.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Validator
    {
        /// <summary>
        /// 	Сведения об организации должностном лице организации либо непосредственно лице организации является получателем сообщения.
        /// </summary>
        public TypeOrganization_OPerson_Sign Organization { get; set; }

        /// <summary>
        /// Сведения о лице, является получателем сообщения.
        /// </summary>
        public PrivatePerson PrivatePerson { get; set; }

        /// <summary>
        /// Представляет исходный документ, по которому подготовлялся данный отчет, если таковой существует
        /// </summary>
        public DocNumber DocNumber { get; set; }

        /// <summary>
        /// Тип аттестации получателя
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string attestation { get; set; }
    }
}
