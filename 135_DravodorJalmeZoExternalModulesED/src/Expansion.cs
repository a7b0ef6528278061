using System;
using System.Xml.Serialization;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using System.Xml;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Пакет с документом
    /// Смотри описание архитектуры - таблица 1 - информационное сообщение обмена
    /// </summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public class Expansion
    {
        /// <summary>
        /// Набор полей "обратная связь"
        /// </summary>
        [XmlElement("Econtact")]
        public Econtact[] Econtact { get; set; }

        /// <summary>
        /// Описание основного документа и вложений с входящим письмом от подразделений внутри компании
        /// Смотри описание архитектуры - таблица 14 - Документ для ЕСЭД
        /// </summary>      
        [XmlElement("StaticExpansion")]
        public StaticExpansionSign StaticExpansion { get; set; }

        /// <summary>
        /// Описание основного документа с согласованной правовой позицией от подразделений внутри компании
        /// Смотри описание архитектуры - таблица 21 - Документ для ЕСЭД
        /// </summary>
        [XmlElement("LegalAct")]
        public LegalActApproval LegalAct { get; set; }

        /// <summary>
        /// Формат расширения - набора полей документа
        /// Смотри описание архитектуры - таблица 11 - документ с любой формой
        /// </summary>
        [XmlElement("ExtendedDocument")]
        public ExtendedDocument ExtendedDocument { get; set; }

        /// <summary>
        /// Название организации для этого экземпляра системы
        /// </summary>
        [XmlAttribute]
        public string organization { get; set; }

        /// <summary>
        /// Версия схемы DRAVODOR_expansion - для определения поддерживаемых полей документа
        /// </summary>
        [XmlAttribute]
        public string exp_ver { get; set; }

        /// <summary>
        /// Дата публикации документа.
        /// Атрибут вынесен отдельно, чтобы поддерживать сериализацию.
        /// </summary>
        [XmlIgnore]
        internal DateTime _PublishDate;
        /// <summary>
        /// String form of _PublishDate for XmlSerializer; DateTime.MinValue stands for no date.
        /// </summary>
        public string PublishDate
        {
            get
            {
                // Returning null makes XmlSerializer omit the attribute when no date is set.
                if (_PublishDate == DateTime.MinValue)
                    return null;
                // Written in Local mode, so the text carries the local offset, while the setter
                // reads it in Utc mode.
                return XmlConvert.ToString(_PublishDate, XmlDateTimeSerializationMode.Local);
            }
            set
            {
                // Reset first, so a blank or unparsable value leaves the date unset instead of
                // keeping an earlier one. Parse errors are swallowed.
                _PublishDate = DateTime.MinValue;
                if (!string.IsNullOrWhiteSpace(value))
                    try
                    {
                        // The parsed value is converted to UTC.
                        _PublishDate = XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
                    }
                    catch (Exception)
                    {

                    }
            }
        }

    }

    /// <summary>
    /// Оповещение - таблица 44 - направление оповещения
    /// </summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public class Econtact
    {
        /// <summary>
        /// Single-letter type codes written into the exchange format: п marks an e-mail address and
        /// м a mobile phone number.
        /// </summary>
        public const string TYPE_EMAIL = "п";
        public const string TYPE_MOBILE_PHONE = "м";

        /// <summary>
        /// Тип контактной информации: контактный телефон (м), контактный e-mail (п)
        /// </summary>
        [XmlAttribute]
        public string type { get; set; }

        /// <summary>
        /// Значение телефонного номера или адреса электронной почты
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }
}
