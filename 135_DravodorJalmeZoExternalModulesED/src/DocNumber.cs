using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// 	Номер документа
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DocNumber
    {
        /// <summary>
        /// Условное наименование учётной формы документа (Письмо об отказе в приёме к рассмотрению, Уведомление о направлении запроса, Уведомление о представлении заявления об исправлении технической ошибки).
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string kind { get; set; }

        /// <summary>
        /// Сведения об организации, от имени которой обязательно создание документа
        /// </summary>
        public TypeOrganization_OPerson_Sign Organization { get; set; }

        /// <summary>
        /// 	Регистрационный номер документа
        /// </summary>
        public RegNumber RegNumber { get; set; }
    }
}
