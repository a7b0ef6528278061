/*
 * XML model of the card settings that DocumentFields.SortFields reads: a root element named root
 * holding item elements whose attributes describe one field each. SortFields uses Id and Order.
 */
using System.Xml.Serialization;

namespace JalmeZo.WebApi.Data.Documents
{
    #region Сложный тип

    [XmlRoot("root")]
    public class FieldSettings
    {
        [XmlElement("item")]
        public InnerElement[] itemArray;
    }

    public class InnerElement
    {
        [XmlAttribute(AttributeName = "order")]
        public int Order;

        [XmlAttribute(AttributeName = "required")]
        public bool Required;

        /// <summary>
        /// XML names are case-sensitive, so this attribute must be written Width with a capital W.
        /// </summary>
        [XmlAttribute(AttributeName = "Width")]
        public int Width;

        [XmlAttribute(AttributeName = "name")]
        public string Name = "";

        [XmlAttribute(AttributeName = "selected")]
        public bool Selected = true;

        [XmlAttribute(AttributeName = "id")]
        public string Id = "";
    }

    #endregion
}
