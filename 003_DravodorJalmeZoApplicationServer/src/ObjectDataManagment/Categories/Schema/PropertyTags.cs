/*
 * Well-known property tags of the category schema, declared as static readonly fields without
 * initializers. The static constructor gives every one of them its Id and Type before the class is
 * first used, keeping all the values in one place. Scripts.Tag is instead parsed from a string in
 * its own nested class.
 */
using System;
using FFS = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema
{
    public static class PropertyTags
    {
        public static readonly DS.TPropertyTag CategoryStorageVersion;
        public static readonly DS.TPropertyTag DefaultCategoryContainerTag;
        public static readonly DS.TPropertyTag LastReservedTagId;
        public static readonly DS.TPropertyTag Icon;
        public static readonly DS.TPropertyTag UniqueName;
        public static readonly DS.TPropertyTag Inheritable;
        public static readonly DS.TPropertyTag PropertyId;
        public static readonly DS.TPropertyTag PropertyType;
        public static readonly DS.TPropertyTag AttributesContainer;
        public static readonly DS.TPropertyTag DisplayAttribute;
        public static readonly DS.TPropertyTag ContainedCategory;
        public static readonly DS.TPropertyTag Format;
        public static readonly DS.TPropertyTag CategoriesContainer;
        public static readonly DS.TPropertyTag ParentCategories;
        public static readonly DS.TPropertyTag Abstract;
        public static readonly DS.TPropertyTag Dictionary;
        public static readonly DS.TPropertyTag ViewCategory;
        public static readonly DS.TPropertyTag Hidden;
        public static readonly DS.TPropertyTag ReadOnly;
        public static readonly DS.TPropertyTag ValueRequired;
        public static readonly DS.TPropertyTag ModificationActors;
        public static readonly DS.TPropertyTag ShowObjectModelForm;
        public static readonly DS.TPropertyTag TemplateField;

        static PropertyTags()
        {
            ShowObjectModelForm.Id = -21284; ShowObjectModelForm.Type = 11;
            CategoryStorageVersion.Id = 16; CategoryStorageVersion.Type = 3;
            DefaultCategoryContainerTag.Id = 19; DefaultCategoryContainerTag.Type = 3;
            LastReservedTagId.Id = 10; LastReservedTagId.Type = 2;
            Icon.Id = 120; Icon.Type = 258;
            UniqueName.Id = 14391; UniqueName.Type = 31;
            Inheritable.Id = 9; Inheritable.Type = 11;
            PropertyId.Id = 7; PropertyId.Type = 2;
            PropertyType.Id = 6; PropertyType.Type = 2;
            // 3840 is 0xF00, the type that CategoryDescription treats as a single container.
            ContainedCategory.Id = 8; ContainedCategory.Type = 3840;
            // 7936 is 0xF00 + 0x1000, the exact type that MultiContainerAttributesIndeces matches,
            // so this tag, CategoriesContainer, ParentCategories and ModificationActors count as
            // multi-valued containers there.
            AttributesContainer.Id = 13839; AttributesContainer.Type = 7936;
            CategoriesContainer.Id = 13838; CategoriesContainer.Type = 7936;
            DisplayAttribute.Id = 12; DisplayAttribute.Type = 3840;
            Abstract.Id = 11; Abstract.Type = 11;
            ParentCategories.Id = 13; ParentCategories.Type = 7936;
            Format.Id = -4094; Format.Type = 3;
            // 0xF00 in hex is the same value as 3840 above, so Dictionary and ViewCategory share
            // the container type of ContainedCategory and DisplayAttribute.
            Dictionary.Id = -4095; Dictionary.Type = 0xF00;
            ViewCategory.Id = 15; ViewCategory.Type = 0xF00;
            Hidden.Id = 26240; Hidden.Type = 11;
            ReadOnly.Id = 26241; ReadOnly.Type = 11;
            ValueRequired.Id = 26242; ValueRequired.Type = 11;
            ModificationActors.Id = 26243; ModificationActors.Type = 7936;
            TemplateField.Id = -31675; TemplateField.Type = 11;
        }
        
        public static class Scripts
        {
            /// <summary>
            /// The nested static class has its own type initialization, in which
            /// FFS.PropertyTag.FromString parses the hex string independently of the outer static
            /// constructor.
            /// </summary>
            public static readonly DS.TPropertyTag Tag = FFS.PropertyTag.FromString("0x801B1F00");
        }
    }
    
}
