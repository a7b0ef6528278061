/*
 * Root of the XML for a view design, with a fixed root element name given by XmlRoot. It carries
 * DisplayName and DesignID attributes, an optional Expression element and one child settings
 * element. The child is written as PersistXMLObjectState or ContentsViewSettings according to its
 * runtime type, and read back as that type.
 */
using System;
using System.Xml.Serialization;

using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    /// <summary>Корневой элемент.</summary>
    [XmlRoot(IsNullable = false, DataType = "string", ElementName = "F7F4FCF1-97CB-4289-BBD8-D842916B93EB")]
    public class RootElementEx
    {
        private string theDisplayName; 
        private string theDesignID;
        private ExpressionMetadata _Expression;

        [XmlElement(ElementName = "PersistXMLObjectState", Type = typeof(PersistXMLObjectState))]
        [XmlElement(ElementName = "ContentsViewSettings", Type = typeof(ContentsViewSettings))]
        public PersistXMLObjectState childElement;
        
        /// <summary>
        /// A fresh root has an empty name, the default design id and an empty base child, so it
        /// serializes with a child element; deserialization replaces these when the XML has them.
        /// </summary>
        public RootElementEx()
        {
            DisplayName = "";
            DesignID = "{1323DA0C-2137-4A6A-B6FB-0A3ED4C2035A}";
            childElement = new PersistXMLObjectState();
        }

        [XmlAttribute("DisplayName")]
        public string DisplayName
        {
            get { return theDisplayName; }
            set { theDisplayName = value; }
        }

        [XmlAttribute("DesignID")]
        public string DesignID
        {
            get { return theDesignID; }
            set { theDesignID = value; }
        }

        [XmlElement("Expression")]
        public ExpressionMetadata Expression
        {
            get { return _Expression; }
            set { _Expression = value; }
        }
    }
}
