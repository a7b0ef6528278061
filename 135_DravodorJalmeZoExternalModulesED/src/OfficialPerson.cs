using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Сведения о должностном лице организации
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OfficialPerson_Sign))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OfficialPerson
    {
        /// <summary>
        /// 	Сведения о представляемом лице, фамилия и имя
        /// </summary>
        public Name Name { get; set; }

        /// <summary>
        /// 	Сведения о должности 
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Official")]
        public Official[] Official { get; set; }

        /// <summary>
        /// АвторДолжность
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Rank")]
        public Rank[] Rank { get; set; }

        /// <summary>
        /// Адрес места жительства участника электронного взаимодействия  
        /// </summary>
        public Address Address { get; set; }

        /// <summary>
        /// Способ связи — специальный справочник «Штамп применен. Тип штампа. Способ доставки»,
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Econtact")]
        public Econtact[] Econtact { get; set; }
    }
}
