/*
 * Root object for the XML form of the field settings. It carries DisplayName and DesignID as
 * attributes and a single child element. DocumentFieldSettingsCollectionEx reads the default
 * scheme and the column entries from that child's array on Load and refills the array before Save.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.Aspects.Enums.ContentsViewSettings;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    /// <summary>
    /// The root element name is the fixed GUID text, so only documents whose root element has
    /// exactly that name deserialize.
    /// </summary>
    [XmlRoot(DataType = "string", IsNullable = false, ElementName = "F7F4FCF1-97CB-4289-BBD8-D842916B93EB")]
    public class RootElementEx
    {
        #region Attributes
        private string theDisplayName;
        private string theDesignID;

        #endregion

        /// <summary>
        /// The child element is created here so that Save can fill its array on a root that was
        /// never loaded.
        /// </summary>
        public RootElementEx()
        {
            DisplayName = "";
            DesignID = "{1323DA0C-2137-4A6A-B6FB-0A3ED4C2035A}";
            childElement = new PersistXMLObjectState();
        }
        #region Properties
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

        #endregion
        #region Child elements

        /// <summary>
        /// Both element names bind to this one field. Reading accepts either name. Writing picks
        /// the name from the runtime type of the object, so a ContentsViewSettings instance is
        /// written as "ContentsViewSettings".
        /// </summary>
        [XmlElement(ElementName = "PersistXMLObjectState", Type = typeof(PersistXMLObjectState))]
        [XmlElement(ElementName = "ContentsViewSettings", Type = typeof(ContentsViewSettings))]
        public PersistXMLObjectState childElement;

        #endregion
    }
}
