using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Сведения об организации
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TypeOrganization_OPerson_Sign))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TypeOrganization_OPerson))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Organization
    {
        /// <summary>
        /// 	Наименование организации в родительном падеже.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fullname { get; set; }

        /// <summary>
        /// 	Сокращенное наименование организации в родительном падеже.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortname { get; set; }
        /// <summary>
        /// Форма собственности.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ownership { get; set; }

        /// <summary>
        /// State registration number and taxpayer number of the organization, as attributes.
        /// Task.CreatePoints matches executors by ogrn.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ogrn { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string inn { get; set; }

        /// <summary>
        /// Способ связи — специальный справочник «Штамп применен. Тип штампа. Способ доставки»,
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Econtact")]
        public Econtact[] Econtact { get; set; }

        /// <summary>
        /// Адрес организации.
        /// </summary>
        public Address Address { get; set; }
    }
}
