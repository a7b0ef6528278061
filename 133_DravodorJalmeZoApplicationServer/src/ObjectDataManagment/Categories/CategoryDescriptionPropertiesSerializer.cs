/*
 * Turns a CategoryDescription into a flat list of schema-tagged properties by appending one entry
 * per field to a list the caller supplies. The two methods do the same job for two property forms.
 * One builds UserProperty entries through UserPropertyBuilder, and the other builds
 * DS.ObjectProperty entries through ObjectPropertyBuilder. The category OID, default container and
 * abstract flag are appended every time, while text fields are skipped when null. The methods only
 * append, so entries already in the list stay ahead of the new ones, and calling twice on one list
 * produces duplicates.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
    using System;
    using System.Collections.Generic;


    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

    using PU = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty;
    using PT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag;

    internal static class CategoryDescriptionPropertiesSerializer
    {
        /// <summary>
        /// Appends in a fixed order: category OID, display name, unique name, description, default
        /// container, abstract flag, then display attribute. Both cd and properties must be
        /// non-null, because the first statement dereferences each of them.
        /// </summary>
        public static void AddToUserPropertyList(CategoryDescription cd, IList<PU> properties)
        {
            // The category's own category is stored under the general ObjectCategoryOID tag, the
            // same tag every object uses for its category.
            properties.Add(Converters.Properties.UserPropertyBuilder.Create(cd.CategoryCategoryOID,
                                                                            ObjectDataManagment.Schema.PropertyTags.
                                                                                ObjectCategoryOID));
            // A null text field adds no entry at all rather than an empty value, so the list
            // length varies with the description's contents.
            if (cd.DisplayName != null)
            {
                properties.Add(Converters.Properties.UserPropertyBuilder.Create(cd.DisplayName,
                                                                                ObjectDataManagment.Schema.PropertyTags.
                                                                                    DisplayName));
            }
            if (cd.Name != null)
            {
                // The unqualified PropertyTags here resolves to the Categories.Schema tag set
                // imported above, whereas DisplayName and Description are qualified to the general
                // ObjectDataManagment.Schema tags.
                properties.Add(Converters.Properties.UserPropertyBuilder.Create(cd.Name,
                                                                                PropertyTags.UniqueName));
            }
            if (cd.Description != null)
            {
                properties.Add(Converters.Properties.UserPropertyBuilder.Create(cd.Description,
                                                                                ObjectDataManagment.Schema.PropertyTags.
                                                                                    Description));
            }

            // The container tag is converted with PropertyTag.ToInt32 first, so it is stored as a
            // plain integer value and not as a tag-typed property.
            properties.Add(Converters.Properties.UserPropertyBuilder.Create(Converters.PropertyTag.ToInt32(cd.DefaultCategoryContainer),
                                                                            PropertyTags.DefaultCategoryContainerTag));

            // Written even when false, so every serialized category carries an explicit abstract
            // flag.
            properties.Add(Converters.Properties.UserPropertyBuilder.Create(cd.Abstract,
                                                                            PropertyTags.Abstract));

            // No display attribute is written when the OID equals UnspecifiedObjectOID or the default
            // OID value; readers then see the property as absent.
            if (!Converters.OID.Equals(cd.DisplayAttributeOID, ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID))
            {
                if (!Converters.OID.Equals(cd.DisplayAttributeOID, default(DS.OID)))
                {
                    properties.Add(Converters.Properties.UserPropertyBuilder.Create(cd.DisplayAttributeOID, PropertyTags.DisplayAttribute));
                }
            }
        }


        /// <summary>
        /// Same layout as the user-property form, but it also writes the icon when it is set.
        /// </summary>
        public static void AddToObjectPropertyList(CategoryDescription cd, IList<DS.ObjectProperty> properties)
        {
            // Produces the wire-level DS.ObjectProperty form. Apart from Icon, the fields, tags
            // and null rules match AddToUserPropertyList, so a change to one method usually needs
            // the same change in the other.
            properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(cd.CategoryCategoryOID,
                                                                            ObjectDataManagment.Schema.PropertyTags.
                                                                                ObjectCategoryOID));
            if (cd.DisplayName != null)
            {
                properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(cd.DisplayName,
                                                                                ObjectDataManagment.Schema.PropertyTags.
                                                                                    DisplayName));
            }

            if (cd.Name != null)
            {
                properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(cd.Name,
                                                                                ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName));
            }

            if (cd.Description != null)
            {
                properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(cd.Description,
                                                                                ObjectDataManagment.Schema.PropertyTags.Description));
            }

            // Icon follows the same null rule as the text fields and is placed between Description
            // and the default container.
            if (cd.Icon != null)
            {
                properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(cd.Icon,
                                                                                ObjectDataManagment.Categories.Schema.PropertyTags.Icon));
            }

            properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(Converters.PropertyTag.ToInt32(cd.DefaultCategoryContainer),
                                                                            PropertyTags.DefaultCategoryContainerTag));
            properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(cd.Abstract,
                                                                              ObjectDataManagment.Categories.Schema.PropertyTags.Abstract));
            // Same two-sentinel test as in the user-property form: an unspecified or default
            // display attribute OID is left out.
            if (!Converters.OID.Equals(cd.DisplayAttributeOID, ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID))
            {
                if (!Converters.OID.Equals(cd.DisplayAttributeOID, default(DS.OID)))
                {
                    properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(cd.DisplayAttributeOID, PropertyTags.DisplayAttribute));
                }
            }
        }
    }
}
