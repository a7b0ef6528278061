using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.Xml;
using DS;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Расширяет стандартны Хидер МОРЕQ НБУ их кадрового агенства
    /// </summary>
    public class MOREQ_OBTELIX
    {
        /// <summary>
        /// Наименование интегрируемой системы  которой послано сообщение
        /// </summary>
        public const string STANDART_MOREQ_OBTELIX = "MOREQ";

        private string _ProductVersion;

        /// <summary>
        /// Наименование подразделения отправителя сообщения
        /// </summary>
        public string FromDepartment { get; set; }

        /// <summary>
        /// The product version is required. A null or empty string throws.
        /// </summary>
        public MOREQ_OBTELIX(string productVersion)
        {
            if (String.IsNullOrEmpty(productVersion))
            {
                throw new ArgumentNullException("productVersion");
            }
            _ProductVersion = productVersion;
        }

        /// <summary>
        /// метод применяется для стандартизации xml-сообщений по выгруженным документам 
        /// готовит файлы(DocTransfer) для печати - проставляет признак что их печатать не нужно
        /// уставнавливает наименование стандарта и все остальные поля в соответствии со стандартом МОРЕQ-НБУ
        /// </summary>
        public void ApplyStandart(Header message)
        {
            // Overwrites the standard, version and sender/receiver system ids set by Header_Base
            // with values for this standard.
            message.standart = MOREQ_OBTELIX.STANDART_MOREQ_OBTELIX;
            message.version = "1.0";
            message.from_system = "JALMEZO";
            message.from_sys_id = "00000000";
            message.to_system = "WEB_FD";
            message.to_sys_id = "00000001";

            // Если устновлено, то сохраняем МОРЕQ+НБУ ля отправки данных
            if (this.FromDepartment != null)
            {
                message.from_department = this.FromDepartment;
            }

            // готовит время документов
            if (message.Document != null && message.Document.DocTransfer != null)
            {
                foreach (var doc in message.Document.DocTransfer)
                {
                    // DateTime.MinValue means no modification time, and time_original stays unset.
                    if (doc.ModificationTime != DateTime.MinValue) // если время указано
                    {
                        doc.time_original = XmlConvert.ToString(doc.ModificationTime, XmlDateTimeSerializationMode.Local);
                    }
                    // The file name is always copied from the description, regardless of the time.
                    doc.file_name = doc.description;
                }
            }

            var expansion = message.Expansion;
            if (expansion != null)
            { // указываем в расширениях информацию о версии
                // The version goes into the header extensions only when they are present.
                expansion.exp_ver = this._ProductVersion;
            }
        }
    }
}
