using System;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// 	Описывает Папку исходящего документа
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Folder
    {
        /// <summary>
        /// 	Информация о передаваемом документе: тип документа, характеристика документа и др.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DocTransfer")]
        public DocTransfer[] DocTransfer { get; set; }


        /// <summary>
        /// 	Примечания
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Note")]
        public string[] Note { get; set; }


        /// <summary>
        /// 	Описывает параметры документа, формируемые в папке. 
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Document")]
        public TypeDocument_Link[] Document { get; set; }
        
        
        /// <summary>
        /// 	Способ формирования папки
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Add_type add_type { get; set; }

        /// <summary>
        /// Прикрепление к карточке документа файла с примечанием от интегратора
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="fileName">Имя файла примечания, по имени и расширению определяется тип файла</param>
        /// <param name="documentID"></param>
        public void CreateNoteFile(IObjectDataManager obj, string fileName, DS.OID documentID)
        {
            // Nothing is attached when there are no notes.
            if (this.Note == null || Note.Length == 0)
            {
                return;
            }

            var docTransfer = new DocTransfer();
            docTransfer.description = fileName;
            // The file type is taken from the extension of fileName, including the leading dot.
            // Example: "note.txt" gives ".txt".
            docTransfer.type = Path.GetExtension(fileName);
            using (var stream = new MemoryStream())
            using (var writer = new StreamWriter(stream))
            {
                // One line per note, written with StreamWriter's default UTF-8 encoding.
                foreach (var noteString in Note)
                {
                    writer.WriteLine(noteString);
                }
                // Flush before ToArray, otherwise buffered text would be missing from the bytes.
                writer.Flush();

                docTransfer.Value = stream.ToArray();
                docTransfer.Create(obj, documentID);
            }
        }
    }
}
