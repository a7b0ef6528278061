/*
 * Serialized settings element carrying CLSID, Version and ColumnSizeMode attributes and an array
 * of child column entries. Through the two XmlElement attributes, each array item is written as a
 * FieldAttributes element, or as a DefaultColumnScheme element for that subtype, and read back as
 * the matching type.
 */
using System;
using System.Xml.Serialization;

using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    #region class PersistXMLObjectState

    public class PersistXMLObjectState
    {
        private string theCLSID;
        private int theVersion;
        
        [XmlElement(ElementName = "FieldAttributes", Type = typeof(FieldAttributes))]
        [XmlElement(ElementName = "DefaultColumnScheme", Type = typeof(DefaultColumnScheme))]
        public FieldAttributes[] childElementArray;

        /// <summary>
        /// Defaults for a fresh instance; deserialization overwrites them when the XML carries
        /// these attributes.
        /// </summary>
        public PersistXMLObjectState()
        {
            CLSID = "{358472D1-DF7B-430B-8C55-2D7BDFAAA14A}";
            Version = 2;
        }

        [XmlAttribute("CLSID")]
        public string CLSID
        {
            get { return theCLSID; }
            set { theCLSID = value; }
        }
 
        [XmlAttribute("Version")]
        public int Version
        {
            get { return theVersion; }
            set { theVersion = value; }
        }

        private ColumnSizeMode _ColumnSizeMode;
        /// <summary>Размер столбцов.</summary> 
        [XmlAttribute("ColumnSizeMode")]
        public ColumnSizeMode ColumnSizeMode
        {
            get { return _ColumnSizeMode; }
            set { _ColumnSizeMode = value; }
        }
    }
    #endregion
}
