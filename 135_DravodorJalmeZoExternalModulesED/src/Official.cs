using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Сведения о должности.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Official
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string department { get; set; }
        /// <summary>
        /// Полное наименование должности участника электронного взаимодействия
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string post { get; set; }

        /// <summary>
        /// Serialized as an attribute. The person's surname and initials go as element text.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string separator { get; set; }
        /// <summary>
        /// Фамилия, инициалы участника электронного взаимодействия  
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
