using System;
using System.Linq;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings
{
    /// <summary>
    /// This class represents root element in form setting at client.
    /// </summary>
    ///<remarks>
    /// Use this class to read component from stream.
    ///</remarks>
    [XmlRoot("root")]
    public class RootElement
    {
        ///<summary>
        /// Array of items.
        ///</summary>
        [XmlElement("item")]
        public InnerElement[] itemArray;
    }
    ///<summary>
    /// This class represents inner element in form settings at client.
    ///</summary>
    ///<remarks>
    /// Use this class to read component from stream.
    ///</remarks>
    public class InnerElement
    {
        /// <summary>
        /// Order of element (column) in the grid (compared to others).
        /// </summary>
        [XmlAttribute(AttributeName = "order")]
        public int Order;
        /// <summary>
        /// true-> Column in grid is currently visible
        /// false-> Column in grid is currently hidden
        /// </summary>
        [XmlAttribute(AttributeName = "selected")]
        public bool Selected = true;
        /// <summary>
        /// Column name as used in DocumentView (used in case the DocumentType is changed after it was previously modified by the user).
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name = "";
        /// <summary>
        /// Propertytag in a number representation that represents one column. No number if it is SystemColumn.
        /// </summary>
        [XmlAttribute(AttributeName = "id")]
        public string Id = "";
        /// <summary>
        /// Required specifies whether a documenttype field is [Required] 
        /// </summary>
        [XmlAttribute(AttributeName = "required")]
        public bool Required;
        /// <summary>
        /// Width of the column as shown in the grid.
        /// </summary>
        [XmlAttribute(AttributeName = "Width")]
        public int Width;
    }
}
