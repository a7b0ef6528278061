/*
 * XML type for a writer, holding an organization with its official persons and a private person,
 * both plain properties set through XML serialization.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Writer
    {
        /// <summary>
        /// 	Сведения об организации
        /// </summary>
        public TypeOrganization_OPerson Organization { get; set; }


        /// <summary>
        /// Сведения о сотруднике
        /// </summary>
        public PrivatePerson PrivatePerson { get; set; }
    }
}
