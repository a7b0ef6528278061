using System;
using String = System.String;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsStatisticsByPeriod.ReportSettings
{
    /// <summary>
    /// Данные для формирования отчета, содержащие настройки и шаблон.
    /// </summary>
    [Serializable]
    public class ReportData
    {
        /// <summary>
        /// Статический экземпляр сериализатора для настройки.
        /// </summary>
        static XmlSerializer _Serializer = new XmlSerializer(typeof(ReportData));

        /// <summary>
        /// Список разрешенных типов, в список включаются сами документы, а также всё,
        /// что является потомками этих типов документов.
        /// </summary>
        public string[] DocumentTypes { get; set; }

        /// <summary>
        /// Сериализирует данный объект в xml-файл.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        public void Serialize(string fileName)
        {
            // Overwrites any existing file and writes a UTF-8 byte order mark, matching the
            // readers below.
            using (StreamWriter writer = new StreamWriter(fileName, false, new UTF8Encoding(true)))
            {
                _Serializer.Serialize(writer, this);
            }
        }

        /// <summary>
        /// Читает экземпляр объекта из xml-файла.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        /// <returns>Экземпляр объекта.</returns>
        public static ReportData Deserialize(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName, new UTF8Encoding(true)))
            {
                return (ReportData)_Serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Читает данные из массива байтов.
        /// </summary>
        /// <param name="body">Массив байтов.</param>
        /// <returns>Данные для генерации отчета.</returns>
        public static ReportData Deserialize(byte[] body)
        {
            using (MemoryStream ms = new MemoryStream(body))
            {
                // UTF8Encoding(true) only controls whether a BOM is emitted on write; a reader
                // still detects a BOM if one is present, so files with or without one both load.
                using (StreamReader reader = new StreamReader(ms, new UTF8Encoding(true)))
                {
                    return (ReportData)_Serializer.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Возвращает указанные типы документов. Поскольку тип документа входит в
        /// тип документа, то внутренний список может не точно соответствовать бызе данных.
        /// </summary>
        /// <returns>Словарь документов.</returns>
        internal Dictionary<OID, object> GetDocumentTypes()
        {
            // Values are always null; the dictionary is used as a set of type identifiers.
            Dictionary<OID, Object> dict = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            if (DocumentTypes != null && DocumentTypes.Length > 0)
            {
                foreach (string strid in DocumentTypes)
                {
                    // Entries that are blank or not exactly 40 characters are skipped silently
                    // instead of failing the whole list.
                    if (String.IsNullOrWhiteSpace(strid) || strid.Length != 40)
                    {
                        continue;
                    }
                    OID docid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(strid);
                    // An indexer assignment rather than Add, so duplicate identifiers in the
                    // settings do not throw.
                    dict[docid] = null;
                }
            }
            // Returns an empty dictionary when no types are configured.
            return dict;
        }
    }
}
