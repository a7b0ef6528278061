using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// 	Сведения об авторе документа
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaskAuthor
    {
        /// <summary>
        /// 	Сведения об организации, которая является адресатом документа
        /// </summary>
        public TypeOrganization_OPerson_Sign Organization { get; set; }
    }
}
