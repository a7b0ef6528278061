using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Информация о дополнительных полях, характерных для типового документа
    /// Смотри описание архитектуры - таблица 11 - документ с любой формой
    /// </summary>
    [Serializable]
    public class ExtendedDocument
    {
        /// <summary>
        /// Набор дополнительных полей
        /// </summary>
        [XmlElement("Field")]
        public Field[] Fields { get; set; }

        /// <summary>
        /// Having no Xml attribute, this is serialized as a child element named ForcedCategoryID.
        /// </summary>
        public string ForcedCategoryID { get; set; }
    }
}
