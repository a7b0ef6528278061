using System;
using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    /// <summary>
    /// File body in Base64 or a server file id, plus its signatures. Any of these may be null and
    /// then not be written.
    /// </summary>
    [Serializable]
    public class NewDocumentFile
    {
        /// <summary>
        /// Назва файла яка в нього була на місці
        /// </summary>
        [XmlElement("name")]
        public string FileName { get; set; }
        /// <summary>
        /// Ідентифікатор отриманий від сервера (може бути null)
        /// який обов’язково вказується у всіх файлах які не вантажилися
        /// через (JalmeZo.Web).
        /// </summary>
        [XmlElement("file_id")]
        public string FileID { get; set; }
        /// <summary>
        /// Файл закодований у Base64 (може бути null)
        /// обов’язковий для всіх файлів які не вантажилися з (JalmeZo.Web)
        /// </summary>
        [XmlElement("file_body")]
        public string FileBody { get; set; }
        /// <summary>
        /// Обов’заковий масив із сіг-натурами для кожного файла (може бути null)
        /// </summary>
        [XmlArray("signatures")]
        [XmlArrayItem(typeof(FileSignature), ElementName = "signature")]
        public FileSignature[] Signatures { get; set; }
    }
}
