using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// История регистрации документа
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Reghistory
    {
        /// <summary>
        /// Serialized as a child element named after the property. The idnumber attribute
        /// identifies this row in acknowledgement replies.
        /// </summary>
        public Organization Organization { get; set; }
        /// <summary>
        /// Входящего регистрационного номера.
        /// </summary>
        public RegNumber RegNumber { get; set; }

        /// <summary>
        /// 	Идентификатор строки для ответа об успешной записи строки «История регистрации документа»
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string idnumber { get; set; }
    }
}
