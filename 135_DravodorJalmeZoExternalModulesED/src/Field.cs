using Dravodor.JalmeZo.ApplicationServer.Converters;
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Дополнительное расширяемое поле любого документа.
    /// Может существовать также для вложенных объектов, например, tr_director
    /// </summary>
    [Serializable]
    public class Field
    {
        /// <summary>
        /// Parameterless constructor required by XmlSerializer.
        /// </summary>
        public Field()
        {
        }

        /// <summary>
        /// Fills the display name and the unique name; Value and valueID stay null.
        /// </summary>
        public Field(string fieldDisplayName, string fieldUniqueName)
        {
            this.name = fieldDisplayName;
            this.uniqueName = fieldUniqueName;
        }

        /// <summary>
        /// Текстовое описание поля. Оно может отличаться от того,
        /// какое видит получающая система: они могут вообще не содержать 
        /// дополнительных полей, и тогда эта информация используется только для 
        /// хранения в БД сервера
        /// </summary>
        [XmlAttribute]
        public string name { get; set; }

        /// <summary>
        /// Уникальное имя этого поля, которое может быть зложе чем имя пола
        /// для какого-либо вложенного пола.
        /// Для получающей системы этот параметр есть ссылка на другой объект,
        /// который послужил генератором этого поля.
        /// </summary>
        [XmlAttribute]
        public string uniqueName { get; set; }

        /// <summary>
        /// Значение поля. Тег вынесен в отдельное поле, чтобы поддерживать сериализацию
        /// </summary>
        [XmlText]
        public string Value { get; set; }

        /// <summary>
        /// Идентификатор значения в справочнике. Устанавливается только у тех полей, у которых есть
        /// значения из предустановленного списка. Используется как перечислимый тип аналогично статусу документа.
        /// Если же это поле не установлено, то работаем с содержимым поля Value
        /// </summary>
        [XmlAttribute]
        public string valueID { get; set; }

        /// <summary>
        /// Returns the directory value id, or Unspecified when none is usable.
        /// </summary>
        internal DS.OID GetValueID()
        {
            var ret = ApplicationServer.Converters.OID.Unspecified;
            // Only a non-blank value of exactly 40 characters is parsed. Any other length gives
            // Unspecified without an error, and the field then falls back to Value.
            if (!string.IsNullOrWhiteSpace(this.valueID) && this.valueID.Length == 40)
            {
                ret = ApplicationServer.Converters.OID.FromString( valueID);
            }
            return ret;
        }
    }
}
