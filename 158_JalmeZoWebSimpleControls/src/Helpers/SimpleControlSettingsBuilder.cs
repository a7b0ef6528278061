/*
 * Builds the SimpleControlSettings model that SimpleControlHelper renders, from a
 * PartialFormModel. Each Create overload copies the object OID and prefix, looks up the current
 * value and sets the posted field name. The overloads differ in how the field is identified: by
 * attribute description, by a partial form's unique name plus a tag, or by that name plus a custom
 * property name and type. The fourth overload reuses the attribute-based one and then swaps in the
 * partial-form value and name. CreateMultiStringEditorSettings builds a standalone multi-string
 * editor that is not tied to any form property.
 */
using DS;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using JalmeZo.Web.SimpleControls.Model;
using JalmeZo.Web.Extenders;


namespace JalmeZo.Web.SimpleControls.Helpers
{
    public class SimpleControlSettingsBuilder
    {
        public static SimpleControlSettings Create(PartialFormModel partialFormModel, AttributeDescription attributeDescription, Dravodor.JalmeZo.ObjectModel.Data.AttributeDescription2 attributeDescription2)
        {
            // Sub-document and multi-OID attributes get the ObjectReferenceEditControlSettings
            // subclass. Its dictionary fields are left null here, so
            // ObjectReferenceEditControlHelper falls back to the attribute description.
            var simpleControlSettings = attributeDescription.Tag.Type == DsPropertyType.PT_SUB_DOCUMENT || attributeDescription.Tag.Type == DsPropertyType.PT_MV_OID ?
            new ObjectReferenceEditControlSettings() : new SimpleControlSettings();

            object value;
            // When the key is missing, TryGetValue leaves value null. The tag-string key is tried
            // only if the lookup by name yields null, which also happens when an entry exists but
            // holds null.
            partialFormModel.Properties.TryGetValue(attributeDescription.Name, out value);
            if (value == null) partialFormModel.Properties.TryGetValue(attributeDescription.Tag.ToStringRepresentation(), out value);

            // A multi-value time property is expected as a string array, and only its first
            // element is edited. For example, ["a","b"] becomes "a". An empty array, or a value of
            // any other type, becomes an empty string.
            if (attributeDescription.Tag.Type == DsPropertyType.PT_MV_SYSTIME)
            {
                var valuedata = value as string[];
                value = valuedata != null && valuedata.Length > 0 ? valuedata[0] : string.Empty;
            }


            simpleControlSettings.ObjectOID = partialFormModel.ObjectOID;
            simpleControlSettings.CategoryOID = attributeDescription.ContainedCategoryOID.ToStringRepresentation();
            simpleControlSettings.AttributeDescription = attributeDescription;
            simpleControlSettings.AttributeDescription2 = attributeDescription2;
            simpleControlSettings.Property = value;
            // The posted name addresses the same Properties entry by the attribute name, even when
            // the value was found under the tag-string key.
            simpleControlSettings.PropertyName = string.Format("Properties[{0}]", attributeDescription.Name);
            // The prefix is kept separately and is prepended later when EditorControlID is built.
            simpleControlSettings.Prefix = partialFormModel.Prefix;

            return simpleControlSettings;
        }

        public static SimpleControlSettings Create(PartialFormModel partialFormModel, string formInfoUniqueName, TPropertyTag tag)
        {
            var simpleControlSettings = new SimpleControlSettings();

            var value = partialFormModel.GetPartialPropertyValue(formInfoUniqueName, tag.ToStringRepresentation());

            simpleControlSettings.ObjectOID = partialFormModel.ObjectOID;
            simpleControlSettings.Property = value;
            // Type is set explicitly here because there is no AttributeDescription for the Type
            // and Format getters to fall back on.
            simpleControlSettings.PropertyName = string.Format("PartialProperties[{0}][{1}]", formInfoUniqueName, tag.ToStringRepresentation());
            simpleControlSettings.Tag = tag;
            simpleControlSettings.Type = tag.Type;
            simpleControlSettings.Prefix = partialFormModel.Prefix;

            return simpleControlSettings;
        }

        /// <summary>
        /// No tag or AttributeDescription is set, so Tag resolves to empty and EditorControlID uses
        /// CustomName. For example, ObjectOID "X" and propertyName "Name" give "X_Name".
        /// </summary>
        public static SimpleControlSettings Create(PartialFormModel partialFormModel, string formInfoUniqueName, string propertyName, short fieldType)
        {
            var simpleControlSettings = new SimpleControlSettings();

            var value = partialFormModel.GetPartialPropertyValue(formInfoUniqueName, propertyName);

            simpleControlSettings.ObjectOID = partialFormModel.ObjectOID;
            simpleControlSettings.Property = value;
            simpleControlSettings.PropertyName = string.Format("PartialProperties[{0}][{1}]", formInfoUniqueName, propertyName);
            simpleControlSettings.CustomName = propertyName;
            simpleControlSettings.Type = fieldType;
            simpleControlSettings.Prefix = partialFormModel.Prefix;

            return simpleControlSettings;
        }

        public static SimpleControlSettings Create(PartialFormModel partialFormModel, string formInfoUniqueName, string propertyName, AttributeDescription attributeDescription, Dravodor.JalmeZo.ObjectModel.Data.AttributeDescription2 attributeDescription2)
        {
            // This call still chooses the subclass and fills in the attribute fields. Its value
            // lookup is discarded, though, so the first-element reduction for multi-value time
            // properties does not apply to the partial value.
            var simpleControlSettings = Create(partialFormModel, attributeDescription, attributeDescription2);

            var value = partialFormModel.GetPartialPropertyValue(formInfoUniqueName, propertyName);

            simpleControlSettings.Property = value;
            simpleControlSettings.PropertyName = string.Format("PartialProperties[{0}][{1}]", formInfoUniqueName, propertyName);

            return simpleControlSettings;
        }

        public static SimpleControlSettings CreateMultiStringEditorSettings(string prefix)
        {
            var simpleControlSettings = new SimpleControlSettings();

            // The synthetic description carries the MULTI_STRING format and unspecified dictionary
            // and category OIDs, so the editor has a tag and format without any real attribute.
            var val = new AttributeDescription(string.Empty, string.Empty, string.Empty, false, PropertyTag.FromString("0x0000001e"), DsClassFormat.MULTI_STRING, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified);

            // The prefix is stored as ObjectOID, not as Prefix, so it forms the leading part of
            // EditorControlID.
            simpleControlSettings.ObjectOID = prefix;
            simpleControlSettings.AttributeDescription = val;
            simpleControlSettings.Property = string.Empty;
            simpleControlSettings.PropertyName = "none";

            return simpleControlSettings;
        }
    }
}
