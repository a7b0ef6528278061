/*
 * Describes one attached file of an exchanged document and, through Create, turns it into an
 * attachment object under a parent document. Create builds the attachment's category and naming
 * properties and creates the object. It then writes the file content from the in-memory bytes or
 * from a file on disk, marks the attachment read-only, and finally applies the original
 * modification time when that can be parsed. The serializable attributes carry the file
 * description, while ModificationTime and PreloadedFileName are excluded from XML.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.Xml;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.TemplateLibrary;
using System.IO;
using System.Linq;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using StreamCopy = Dravodor.TemplateLibrary.StreamCopy;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Элемент - контейнер для вложенного файла
    /// </summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public class DocTransfer
    {
        /// <summary>
        /// Имя вложенного файла
        /// </summary>
        [XmlAttribute]
        public string os { get; set; }

        /// <summary>
        /// Тип файла 
        /// </summary>
        [XmlAttribute]
        public string type { get; set; }

        /// <summary>
        /// Время модификации файла, строка в формате ХМЛ
        /// </summary>
        [XmlAttribute]
        public string time_original { get; set; }

        /// <summary>
        /// Время модификации файла, в каркасном виде
        /// </summary>
        [XmlIgnore]
        public DateTime ModificationTime { get; set; }

        //для тех случаев, когда байты файла слишком велики, чтобы их поместить в память
        [XmlIgnore]
        public string PreloadedFileName { get; set; }

        /// <summary>
        /// Название файла
        /// </summary>
        [XmlAttribute]
        public string file_name { get; set; }

        /// <summary>
        /// Версия формата файла
        /// </summary>
        [XmlAttribute]
        public string type_ver { get; set; }

        /// <summary>
        /// Кодировка файла
        /// </summary>
        [XmlAttribute]
        public string char_set { get; set; }

        /// <summary>
        /// Описание к файлу
        /// </summary>
        [XmlAttribute]
        public string description { get; set; }

        /// <summary>
        /// Идентификатор файла
        /// </summary>
        [XmlAttribute]
        public string idnumber { get; set; }

        /// <summary>
        /// Содержимое файла
        /// </summary>
        [XmlText(DataType = "base64Binary")]
        public byte[] Value { get; set; }

        /// <summary>
        /// Создает вложение в объекте
        /// </summary>
        /// <param name="obj">Интерфейс работы с объектной БД</param>
        /// <param name="parentDocumentID">Документ, к которому добавляется вложение</param>
        public DS.OID Create(IObjectDataManager obj, DS.OID parentDocumentID)
        {
            var dseq = new List<DS.ObjectProperty>();
            // file_name is used whenever it is non-null, even if empty, and description only when
            // file_name is null. The same name becomes the short, long and display names.
            string attFileName = file_name ?? description;
            dseq.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.CategoryOID, PropertyTags.ObjectCategoryOID));
            dseq.Add(ObjectPropertyBuilder.Create(attFileName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME));
            dseq.Add(ObjectPropertyBuilder.Create(attFileName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME));
            dseq.Add(ObjectPropertyBuilder.Create(attFileName, PropertyTags.DisplayName));
            // The attachment is flagged as stored by value, matching the content written into its
            // binary property below.
            dseq.Add(ObjectPropertyBuilder.Create((int)Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.ByValue, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_METHOD));

            // Path.GetExtension keeps the leading dot, so "report.pdf" gives ".pdf". A name
            // without an extension, or a null name, adds no extension property.
            string ext = Path.GetExtension(attFileName);
            if (!string.IsNullOrWhiteSpace(ext))
                dseq.Add(ObjectPropertyBuilder.Create(ext, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_EXTENSION));

            // Creates the attachment as a child of the parent document in its message-attachments
            // collection; the returned id is used by every later call.
            var attachmentId = obj.CreateObject(parentDocumentID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS, dseq.ToArray());

            // In-memory bytes take precedence, and the preloaded file is read only when Value is
            // null or empty. With neither, the attachment exists without content.
            if (Value != null && Value.Length > 0)
                using (var s = obj.UpdateBinaryStream(attachmentId, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.ReadAndWrite))
                {
                    ((Stream)s).Position = 0;
                    using (var ms = new MemoryStream(Value))
                        StreamCopy.Copy(ms, (Stream)s);
                }
            else if (this.PreloadedFileName != null)
                using (var s = obj.UpdateBinaryStream(attachmentId, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.ReadAndWrite))
                {
                    ((Stream)s).Position = 0;
                    // The preloaded file is streamed into the binary property instead of being
                    // loaded into memory. If File.OpenRead throws, the attachment object has
                    // already been created.
                    using (var fs = File.OpenRead(this.PreloadedFileName))
                        StreamCopy.Copy(fs, (Stream)s);
                }
            // The read-only flag is set as a separate property update, after the content has been
            // written.
            var prop = ObjectPropertyBuilder.Create(true, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_READONLY);
            obj.SetProperties(attachmentId, prop);

            // time_original is parsed as an XML date-time in UTC mode. Text that cannot be parsed
            // is ignored, the modification time is left as it was, and the attachment id is still
            // returned.
            if (!string.IsNullOrWhiteSpace(time_original))
            {
                try
                {
                    var timeModtag = ObjectPropertyBuilder.Create(XmlConvert.ToDateTime(time_original, XmlDateTimeSerializationMode.Utc), Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime);
                    obj.SetProperties(attachmentId, timeModtag);
                }
                catch (Exception) { }
            }

            return attachmentId;
        }
    };
}
