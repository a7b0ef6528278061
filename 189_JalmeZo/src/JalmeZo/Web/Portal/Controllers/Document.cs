/*
 * Maps an XML DocType root: an id attribute, a fields list of tagged text values, a files list of
 * file references, and an author element.
 */
using System.Xml.Serialization;
using JalmeZo.Web.Extenders;

namespace JalmeZo.Web.Portal.Controllers
{
    [XmlRoot("DocType")]
    public class Document
    {
        [XmlAttribute("id")]
        public string ID { get; set; }
        [XmlArray("fields")]
        [XmlArrayItem(typeof(Field), ElementName = "field")]
        public Field[] FieldList { get; set; }
        [XmlArray("files")]
        [XmlArrayItem(typeof(File), ElementName = "file")]
        public File[] FileList { get; set; }
        [XmlElement("author")]
        public Author AuthorInfo { get; set; }

    }
}
