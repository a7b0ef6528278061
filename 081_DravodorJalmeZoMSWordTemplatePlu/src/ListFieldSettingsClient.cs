/*
 * Extends ListFieldSettings with an attribute reference that is left out of XML serialization;
 * setting that reference copies its display name and name into the inherited fields.
 */
using System;
using Dravodor.JalmeZo.Reporting.Templates;
using System.Xml.Serialization;



namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    [Serializable]
    [XmlInclude(typeof(ListFieldSettings))]
    public class ListFieldSettingsClient : ListFieldSettings
    {
        ObjectModel.Data.IAttributeDescriptionHolder _Attribute;

        [XmlIgnore]
        public ObjectModel.Data.IAttributeDescriptionHolder Attribute
        {
            get
            {
                return _Attribute;
            }
            // The value must not be null, because the setter reads its members.
            set
            {
                _Attribute = value;
                DisplayName = _Attribute.DisplayName;
                Name = _Attribute.Name;
            }
        }
    }
}
