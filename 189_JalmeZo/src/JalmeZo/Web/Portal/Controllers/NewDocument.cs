using System.Xml.Serialization;

namespace JalmeZo.Web.Portal.Controllers
{
    /// <summary>
    /// Uses the same "DocType" root as Document, so the root name alone does not tell the two
    /// formats apart.
    /// </summary>
    [XmlRoot("DocType")]
    public class NewDocument
    {
        /// <summary>
        /// ідентифікатор який використовує відправник документа
        /// унікальність цього значення перевіряється на кожному федеральному від
        /// правнику
        /// </summary>
        [XmlAttribute("id")]
        public string ID { get; set; }
        /// <summary>
        /// інформація про відправника документа
        /// </summary>
        [XmlElement("author")]
        public NewDocumentAuthor AuthorInfo { get; set; }
        /// <summary>
        /// інформація про отримувача документа
        /// </summary>
        [XmlElement("recipient")]
        public NewDocumentRecipient RecipientInfo { get; set; }
        /// <summary>
        /// Інформація про сам документ
        /// </summary>
        [XmlElement("document")]
        public NewDocumentInfo DocumentInfo { get; set; }
        /// <summary>
        /// Інформація про всі файли документа
        /// </summary>
        [XmlArray("files")]
        [XmlArrayItem(typeof(NewDocumentFile), ElementName = "file")]
        public NewDocumentFile[] Files { get; set; }
    }
}
