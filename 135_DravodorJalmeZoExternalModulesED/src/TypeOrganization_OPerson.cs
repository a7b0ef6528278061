using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Organization together with its officials. Registered via XmlInclude on Organization so it
    /// can appear where the base type is declared.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TypeOrganization_OPerson: Organization
    {
        /// <summary>
        /// Описывает должностное лицо организации, либо непосредственно лицо организации
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OfficialPerson")]
        public OfficialPerson[] OfficialPerson { get; set; }
    }
}
