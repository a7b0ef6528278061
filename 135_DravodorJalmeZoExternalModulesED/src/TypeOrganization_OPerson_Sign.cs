/*
 * Organization variant whose OfficialPerson array holds signer entries, with a copy constructor
 * for the identifying names and number.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Сведения о подписантах
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TypeOrganization_OPerson_Sign: Organization
    {
        /// <summary>
        /// Сведения о должностном лице организации
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OfficialPerson")]
        public OfficialPerson_Sign[] OfficialPerson { get; set; }

        public TypeOrganization_OPerson_Sign()
        {
        }

        /// <summary>
        /// Copies only shortname, fullname and ogrn; ownership, inn, contacts, address and
        /// OfficialPerson stay null in the copy.
        /// </summary>
        public TypeOrganization_OPerson_Sign(TypeOrganization_OPerson_Sign source)
        {
            this.shortname = source.shortname;
            this.fullname = source.fullname;
            this.ogrn = source.ogrn;
        }
    }
}
