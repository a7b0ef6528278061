/*
 * Describes one attribute of a category: its names, tag, format and inheritance flag, plus OIDs
 * linking it to its attribute, parent, contained, view, dictionary and attribute-category objects.
 * The longest constructor assigns every field, and the shorter ones chain down to it, filling the
 * missing OIDs with defaults from UserPropertyTag, Schema.Objects and Schema.Categories. Equals
 * compares the descriptions in full. EqualsIfSpecified treats the empty fields of this instance as
 * wildcards. ApplyFieldMask builds a reduced copy driven by the Fields flags, and the hash code
 * depends only on AttributeOID.
 */
#region

using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using FFS = Dravodor.JalmeZo.ApplicationServer.Converters;
using DST = DS.TPropertyTagExtensions;

#endregion

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
    [Serializable]
    public class AttributeDescription
    {
        /// <summary>
        /// Bit flags, combined with |, that tell ApplyFieldMask which fields to copy; AttributeOID
        /// has no flag because ApplyFieldMask copies it in every case.
        /// </summary>
        [Flags]
        public enum Fields
        {
            None = 0,
            Name = 1,
            DisplayName = 1 << 1,
            Description = 1 << 2,
            Inheritable = 1 << 3,
            Tag = 1 << 4,
            Format = 1 << 5,
            ContainedCategoryOID = 1 << 6,
            ViewCategoryOID = 1 << 7,
            DictionaryOID = 1 << 8,
            [Obsolete("Всегда используется. В маске указывать не обязательно.")]
            ParentCategoryOID = 1 << 9,
            AttributeCategoryOID = 1 << 10,
            /// <summary>
            /// 1535 is 511 + 1024, which sets bits 0 through 8 plus bit 10, so All leaves out the
            /// ParentCategoryOID bit (512); ApplyFieldMask copies ParentCategoryOID without
            /// checking the mask anyway.
            /// </summary>
            All = 1535
        }

        #region Fields

        public string Name;

        public string DisplayName;

        public string Description;

        public InheritanceInfo Inheritable;

        public DS.TPropertyTag Tag;

        public DS.OID ParentCategoryOID;

        public DS.OID ContainedCategoryOID;

        public DS.OID AttributeOID;

        /// <summary>
        /// Numeric format code; ToString shows it by its AttributeFormat name when the cast gives
        /// one, and EqualsIfSpecified treats 0 as unspecified.
        /// </summary>
        public int Format;

        public DS.OID ViewCategoryOID;

        public DS.OID DictionaryOID;

        public DS.OID AttributeCategoryOID;

        #endregion

        #region Constructors

        public AttributeDescription()
        {
        }

        /// <summary>
        /// Copies each of the twelve fields from the source by plain assignment; a null source
        /// throws NullReferenceException on the first read.
        /// </summary>
        public AttributeDescription(AttributeDescription attributeDescription)
        {
            AttributeCategoryOID = attributeDescription.AttributeCategoryOID;
            AttributeOID = attributeDescription.AttributeOID;
            ContainedCategoryOID = attributeDescription.ContainedCategoryOID;
            Description = attributeDescription.Description;
            DictionaryOID = attributeDescription.DictionaryOID;
            DisplayName = attributeDescription.DisplayName;
            Format = attributeDescription.Format;
            Inheritable = attributeDescription.Inheritable;
            Name = attributeDescription.Name;
            ParentCategoryOID = attributeDescription.ParentCategoryOID;
            Tag = attributeDescription.Tag;
            ViewCategoryOID = attributeDescription.ViewCategoryOID;
        }

        /// <summary>
        /// Uses UserPropertyTag.DefaultUserOID as the attribute OID and passes everything else on
        /// to the nine-argument overload.
        /// </summary>
        public AttributeDescription(string name, string displayName, string description, bool inheritable, DS.TPropertyTag tag, int format, DS.OID containedCategoryOID, DS.OID parentCategoryOID)
            : this(name, displayName, description, inheritable, tag, format, containedCategoryOID, parentCategoryOID, UserPropertyTag.DefaultUserOID)
        {
            
        }

        /// <summary>
        /// Fills the view-category and dictionary OIDs with Objects.UnspecifiedObjectOID and the
        /// attribute-category OID with Schema.Categories.CategoryAttributeOID, then delegates to
        /// the full constructor.
        /// </summary>
        public AttributeDescription(string name,
                                    string displayName,
                                    string description,
                                    bool inheritable,
                                    DS.TPropertyTag tag,
                                    int format,
                                    DS.OID containedCategoryOID,
                                    DS.OID parentCategoryOID,
                                    DS.OID attributeOID)
            : this(name, displayName, description, inheritable, tag, format,
                    containedCategoryOID, ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID, ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID,
                    parentCategoryOID, attributeOID, Schema.Categories.CategoryAttributeOID)
        {
        }

        /// <summary>
        /// Like the nine-argument overload, but takes explicit view-category and dictionary OIDs
        /// and sets the attribute OID to Objects.UnspecifiedObjectOID instead.
        /// </summary>
        public AttributeDescription(string name,
                                    string displayName,
                                    string description,
                                    bool inheritable,
                                    DS.TPropertyTag tag,
                                    int format,
                                    DS.OID containedCategoryOID,
                                    DS.OID viewCategoryOID,
                                    DS.OID dictionaryOID,
                                    DS.OID parentCategoryOID)
            : this(name, displayName, description, inheritable, tag, format,
                    containedCategoryOID, viewCategoryOID, dictionaryOID,
                    parentCategoryOID, ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID, Schema.Categories.CategoryAttributeOID)
        {
        }

        public AttributeDescription(string name,
                                    string displayName,
                                    string description,
                                    bool inheritable,
                                    DS.TPropertyTag tag,
                                    int format,
                                    DS.OID containedCategoryOID,
                                    DS.OID viewCategoryOID,
                                    DS.OID dictionaryOID,
                                    DS.OID parentCategoryOID,
                                    DS.OID attributeOID,
                                    DS.OID attributeCategoryOID)
        {
            Name = name;
            DisplayName = displayName;
            Description = description;
            // The bool is turned into InheritanceInfo: true gives Inherited and false gives
            // NotInherited.
            Inheritable = inheritable ? InheritanceInfo.Inherited : InheritanceInfo.NotInherited;
            Tag = tag;
            ParentCategoryOID = parentCategoryOID;
            AttributeOID = attributeOID;
            ContainedCategoryOID = containedCategoryOID;
            Format = format;
            ViewCategoryOID = viewCategoryOID;
            DictionaryOID = dictionaryOID;
            AttributeCategoryOID = attributeCategoryOID;
        }

        #endregion

        #region Public funcs

        /// <summary>
        /// Compares the names, description, format, inheritance, tag and five OIDs, while
        /// AttributeCategoryOID takes no part. The OIDs go through FFS.OID.EqualsOrUnspecified and
        /// the strings use ordinal ==. A null argument throws NullReferenceException.
        /// </summary>
        public bool Equals(AttributeDescription another)
        {
            return Name == another.Name 
                && DisplayName == another.DisplayName 
                && Description == another.Description 
                && Format == another.Format
                && Inheritable == another.Inheritable
                && FFS.PropertyTag.Equals(Tag, another.Tag)
                && FFS.OID.EqualsOrUnspecified(AttributeOID, another.AttributeOID) 
                && FFS.OID.EqualsOrUnspecified(ContainedCategoryOID, another.ContainedCategoryOID)
                && FFS.OID.EqualsOrUnspecified(ParentCategoryOID, another.ParentCategoryOID)
                && FFS.OID.EqualsOrUnspecified(ViewCategoryOID, another.ViewCategoryOID)
                && FFS.OID.EqualsOrUnspecified(DictionaryOID, another.DictionaryOID)
                ;
        }

        /// <summary>
        /// Treats this instance as a pattern: a null string, a Format of 0, an empty tag or an
        /// empty or unspecified OID on this side matches anything in another, while Inheritable is
        /// always compared. For example, if this has Name "Code", Inheritable NotInherited and
        /// every other field null, 0 or empty, it matches any NotInherited attribute named "Code".
        /// The check is one-sided, so a.EqualsIfSpecified(b) can differ from
        /// b.EqualsIfSpecified(a).
        /// </summary>
        public bool EqualsIfSpecified(AttributeDescription another)
        {
            return (Name == null || Name == another.Name)
                && (DisplayName == null || DisplayName == another.DisplayName)
                && (Description == null || Description == another.Description)
                && (Format == 0 || Format == another.Format)
                && Inheritable==another.Inheritable
                && (FFS.PropertyTag.IsEmpty(Tag) || FFS.PropertyTag.Equals(Tag, another.Tag))
                && (FFS.OID.IsEmptyOrUnspecified(AttributeOID) || FFS.OID.Equals(AttributeOID, another.AttributeOID))
                && (FFS.OID.IsEmptyOrUnspecified(ContainedCategoryOID) || FFS.OID.Equals(ContainedCategoryOID, another.ContainedCategoryOID))
                && (FFS.OID.IsEmptyOrUnspecified(ParentCategoryOID) || FFS.OID.Equals(ParentCategoryOID, another.ParentCategoryOID))
                && (FFS.OID.IsEmptyOrUnspecified(ViewCategoryOID) || FFS.OID.Equals(ViewCategoryOID, another.ViewCategoryOID))
                && (FFS.OID.IsEmptyOrUnspecified(DictionaryOID) || FFS.OID.Equals(DictionaryOID, another.DictionaryOID))
            ;
        }

        /// <summary>
        /// The hash depends only on AttributeOID, so descriptions that differ in any other field
        /// still share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return FFS.OID.GetHashCode(AttributeOID);
        }

        /// <summary>
        /// Builds a new description holding only the fields whose flag is set in fieldMask; the
        /// rest keep their defaults, such as null strings and Format 0. For example, Fields.Name |
        /// Fields.Tag yields a copy with only Name, Tag, AttributeOID and ParentCategoryOID filled.
        /// </summary>
        public AttributeDescription ApplyFieldMask(Fields fieldMask)
        {
            var result = new AttributeDescription();
            if ((fieldMask & Fields.AttributeCategoryOID) != 0)
            {
                result.AttributeCategoryOID = AttributeCategoryOID;
            }
            // AttributeOID is copied whatever the mask holds, so the reduced copy still identifies
            // its attribute and keeps the same hash code.
            result.AttributeOID = AttributeOID;
            if ((fieldMask & Fields.ContainedCategoryOID) != 0)
            {
                result.ContainedCategoryOID = ContainedCategoryOID;
            }
            if ((fieldMask & Fields.Description) != 0)
            {
                result.Description = Description;
            }
            if ((fieldMask & Fields.DictionaryOID) != 0)
            {
                result.DictionaryOID = DictionaryOID;
            }
            if ((fieldMask & Fields.DisplayName) != 0)
            {
                result.DisplayName = DisplayName;
            }
            if ((fieldMask & Fields.Format) != 0)
            {
                result.Format = Format;
            }
            if ((fieldMask & Fields.Inheritable) != 0)
            {
                result.Inheritable = Inheritable;
            }
            if ((fieldMask & Fields.Name) != 0)
            {
                result.Name = Name;
            }
            // ParentCategoryOID is copied whatever the mask holds, matching its omission from All.
            result.ParentCategoryOID = ParentCategoryOID;
            if ((fieldMask & Fields.Tag) != 0)
            {
                result.Tag = Tag;
            }
            if ((fieldMask & Fields.ViewCategoryOID) != 0)
            {
                result.ViewCategoryOID = ViewCategoryOID;
            }
            return result;
        }

        public override string ToString()
        {
            string formatString = string.Empty;
            // Casting an int to an enum does not throw, and ToString on a value with no named
            // member gives its digits, so a code with no AttributeFormat member prints as its
            // number.
            try { formatString = ((AttributeFormat)Format).ToString(); } catch {}
            if (string.IsNullOrEmpty(formatString))
            {
                formatString = Format.ToString();
            }

            // The placeholders are not in argument order: {2:X8} is the tag as an eight-digit hex
            // number, {3} is Inheritable, {4} is the attribute OID and {5} is the format text, so
            // keep indices and arguments in step when editing.
            return string.Format("{0} ({1}). Tag='0x{2:X8}'. Format='{5}'. Inheritable='{3}'. Id='{4}'",
                                 Name,
                                 DisplayName,
                                 FFS.PropertyTag.ToInt32(Tag),
                                 Inheritable,
                                 
                                 FFS.OID.ToString(AttributeOID),
                                 formatString
                                 );
        }
        #endregion
    }
}
