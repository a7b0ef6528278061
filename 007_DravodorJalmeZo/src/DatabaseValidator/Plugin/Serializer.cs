/*
 * XML wrappers for category and attribute descriptions: each struct holds the real description in
 * an XmlIgnore field and exposes its values as strings for XmlSerializer. Getters turn OIDs, tags
 * and booleans into text through SerializationHelper, and setters parse them back into the wrapped
 * description. Some getters return null for default or unspecified values, and XmlSerializer
 * writes no element for a null string, so those values are left out of the XML. Each wrapper also
 * carries a Remove flag, and the category wrapper keeps one flag per attribute beside its
 * attribute array.
 */
using System;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using System.Globalization;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
    [Serializable]
    public struct AttributeDescriptionXml {
        [XmlIgnore]
        public AttributeDescription AttributeDescription;

        public AttributeDescriptionXml(AttributeDescription attributeDescription) {
            AttributeDescription = attributeDescription;
            // A new wrapper starts with the removal mark cleared.
            RemoveValue = false;
        }
        public string Name {
            get { return AttributeDescription.Name; }
            set { AttributeDescription.Name = value; }
        }

        public string DisplayName {
            get { return AttributeDescription.DisplayName; }
            set { AttributeDescription.DisplayName = value; }
        }

        public string Comment {
            get { return AttributeDescription.Description; }
            set { AttributeDescription.Description = value; }
        }

        public string Inheritable {
            // Left out of the XML when the value is Unspecified or the attribute is marked for
            // removal; text is parsed by enum name, and null or empty reads back as Unspecified.
            get { if(AttributeDescription.Inheritable == InheritanceInfo.Unspecified || RemoveValue) return null; return AttributeDescription.Inheritable.ToString(); }
            set { AttributeDescription.Inheritable = string.IsNullOrEmpty(value) ? InheritanceInfo.Unspecified : (InheritanceInfo) Enum.Parse(typeof(InheritanceInfo), value); }
        }

        public string Tag {
            get { return SerializationHelper.ToString(AttributeDescription.Tag); }
            set { AttributeDescription.Tag = SerializationHelper.TagFromString(value); }
        }

        public string ParentCategoryOID {
            get { return SerializationHelper.ToString(AttributeDescription.ParentCategoryOID); }
            set { AttributeDescription.ParentCategoryOID = SerializationHelper.OIDFromString(value); }
        }

        public string ContainedCategoryOID {
            get { return SerializationHelper.ToString(AttributeDescription.ContainedCategoryOID); }
            set { AttributeDescription.ContainedCategoryOID = SerializationHelper.OIDFromString(value); }
        }

        public string AttributeOID {
            get { return SerializationHelper.ToString(AttributeDescription.AttributeOID); }
            set { AttributeDescription.AttributeOID = SerializationHelper.OIDFromString(value); }
        }

        public string Format {
            // Written as decimal and left out when 0. Text read back may be hex with a 0x prefix
            // or decimal, so "0x1F" and "31" both give 31, which is then written back as "31".
            get { if(AttributeDescription.Format == 0) return null; return AttributeDescription.Format.ToString(); }
            set {
                if(string.IsNullOrEmpty(value)) { AttributeDescription.Format = 0; return; }
                if(value.StartsWith(@"0x"))
                    AttributeDescription.Format =int.Parse( value.Substring(2), NumberStyles.HexNumber);
                else AttributeDescription.Format = int.Parse(value);
            }
        }

        public string ViewCategoryOID {
            get { return SerializationHelper.ToString(AttributeDescription.ViewCategoryOID); }
            set { AttributeDescription.ViewCategoryOID = SerializationHelper.OIDFromString(value); }
        }

        public string DictionaryOID {
            get { return SerializationHelper.ToString(AttributeDescription.DictionaryOID); }
            set { AttributeDescription.DictionaryOID = SerializationHelper.OIDFromString(value); }
        }

        public string AttributeCategoryOID {
            // Left out when the value equals the schema's default attribute category OID.
            get { if(Converters.OID.Equals(AttributeDescription.AttributeCategoryOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)) return null; 
                return SerializationHelper.ToString(AttributeDescription.AttributeCategoryOID); }
            set { AttributeDescription.AttributeCategoryOID = SerializationHelper.OIDFromString(value); }
        }

        [XmlIgnore]
        public bool RemoveValue;
        public string Remove {
            get { return SerializationHelper.ToString(RemoveValue); }
            set { RemoveValue = SerializationHelper.BoolFromString(value); }
        }
    }

    [Serializable]
    public struct CategoryDescriptionXml {
        [XmlIgnore]
        public CategoryDescription CategoryDescription;
        [XmlIgnore]
        private bool[] _AttributesToRemove;
        public CategoryDescriptionXml(CategoryDescription categoryDescription) {
            CategoryDescription = categoryDescription;
            RemoveValue = false;
            // The flags are sized to the attribute array, all false, or left null when there are
            // no attributes.
            if(categoryDescription.Attributes != null)
                _AttributesToRemove = new bool[categoryDescription.Attributes.Length];
            else _AttributesToRemove = null;
        }

        public string Name {
            get { return CategoryDescription.Name; }
            set { CategoryDescription.Name = value; }
        }

        public string DisplayName {
            get { return CategoryDescription.DisplayName; }
            set { CategoryDescription.DisplayName = value; }
        }

        public string Comment {
            get { return CategoryDescription.Description; }
            set { CategoryDescription.Description = value; }
        }

        public string Abstract {
            get { return SerializationHelper.ToString(CategoryDescription.Abstract); }
            set { CategoryDescription.Abstract = SerializationHelper.BoolFromString(value); }
        }

        public string DisplayAttributeOID {
            get { return SerializationHelper.ToString(CategoryDescription.DisplayAttributeOID); }
            set { CategoryDescription.DisplayAttributeOID = SerializationHelper.OIDFromString(value); }
        }

        public string CategoryOID {
            get { return SerializationHelper.ToString(CategoryDescription.CategoryOID); }
            set { CategoryDescription.CategoryOID = SerializationHelper.OIDFromString(value); }
        }

        public string DefaultCategoryContainer {
            get { return SerializationHelper.ToString(CategoryDescription.DefaultCategoryContainer); }
            set { CategoryDescription.DefaultCategoryContainer = SerializationHelper.TagFromString(value); }
        }

        public string CategoryCategoryOID {
            // Left out when the value equals the schema's default category category OID.
            get { if(Converters.OID.Equals(CategoryDescription.CategoryCategoryOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID)) return null; return SerializationHelper.ToString(CategoryDescription.CategoryCategoryOID); }
            set { CategoryDescription.CategoryCategoryOID = SerializationHelper.OIDFromString(value); }
        }

        public string[] ParentCategoryOIDs {
            // Null passes through both ways, so a missing list stays null rather than becoming
            // empty.
            get { if(CategoryDescription.ParentCategoryOIDs != null) return Converters.OID.ToStrings(CategoryDescription.ParentCategoryOIDs); return null; }
            set { if(value != null) CategoryDescription.ParentCategoryOIDs = Converters.OID.FromStrings(value); else CategoryDescription.ParentCategoryOIDs = null; }
        }

        public AttributeDescriptionXml[] Attributes {
            get {
                if(CategoryDescription.Attributes == null) return null;
                // Each read builds new wrappers and copies each attribute's removal flag into them
                // by index; changes made to the returned wrappers reach the category only through
                // the setter.
                AttributeDescriptionXml[] tmp = new AttributeDescriptionXml[CategoryDescription.Attributes.Length];
                for(int i = 0; i < CategoryDescription.Attributes.Length; i++) {
                    tmp[i] = new AttributeDescriptionXml(CategoryDescription.Attributes[i]);
                    tmp[i].RemoveValue = _AttributesToRemove[i];
                }
                return tmp;
            }
            set {
                if(value != null) {
                    // The setter replaces both arrays together, so attributes and removal flags
                    // stay the same length and in step.
                    CategoryDescription.Attributes = new AttributeDescription[value.Length];
                    _AttributesToRemove = new bool[value.Length];
                    for(int i = 0; i < value.Length; i++) {
                        CategoryDescription.Attributes[i] = value[i].AttributeDescription;
                        _AttributesToRemove[i] = value[i].RemoveValue;
                    }
                }else {
                    CategoryDescription.Attributes = null; _AttributesToRemove = null;
                }
            }
        }

        public byte[] Icon {
            get { return CategoryDescription.Icon; }
            set { CategoryDescription.Icon = value; }
        }

        [XmlIgnore]
        public bool RemoveValue;
        /// <summary>
        /// Text form of RemoveValue, converted through SerializationHelper in both directions.
        /// </summary>
        public string Remove {
            get { return SerializationHelper.ToString(RemoveValue); }
            set { RemoveValue = SerializationHelper.BoolFromString(value); }
        }
    }
}
