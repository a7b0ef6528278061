/*
 * Describes a category: its names, abstract flag, display attribute, default container tag, parent
 * category OIDs, icon and an array of AttributeDescription. Read-only properties filter that array
 * by tag type, treating 0xF00 as the container type and 0x1000 as the multi-value flag, and return
 * either index lists or the matching elements in array order. FindAttribute keeps a
 * case-insensitive name-to-index dictionary that it builds lazily under lock(this), and the
 * Attributes setter empties it; changing array elements in place does not refresh it.
 * ApplyFieldMask makes reduced copies and can mask each attribute too.
 * CategoryDescriptionForObjects pairs a description with an OID array.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DST = DS.TPropertyTagExtensions;
using FFS = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
    #region Categories

    [Serializable]
    public class CategoryDescription
    {
        /// <summary>
        /// Flags selecting the fields ApplyFieldMask copies; CategoryOID and Attributes are copied
        /// regardless of the mask, and no member uses 1 &lt;&lt; 9.
        /// </summary>
        [Flags]
        public enum Fields
        {
            None = 0,
            Name = 1,
            DisplayName = 1 << 1,
            Description = 1 << 2,
            Abstract = 1 << 3,
            DisplayAttributeOID = 1 << 4,

            [Obsolete("This field is always returned, so mask is unneccessary for it.")]
            CategoryOID = 1 << 5,

            DefaultCategoryContainer = 1 << 6,
            CategoryCategoryOID = 1 << 7,
            ParentCategoryOIDs = 1 << 8,
            Icon = 1 << 10,
            
            /// <summary>
            /// Refers to All, which is declared below; enum members may use later members. With All
            /// as defined, this is every flag except ParentCategoryOIDs and Icon.
            /// </summary>
            AllExceptParentCategoryOIDsAndIcon = All & ~(ParentCategoryOIDs | Icon),
            AllExceptIcon = All & ~ Icon,
            /// <summary>
            /// All leaves out the obsolete CategoryOID flag.
            /// </summary>
            All = Name | DisplayName | Description | Abstract | DisplayAttributeOID | DefaultCategoryContainer 
                | CategoryCategoryOID | ParentCategoryOIDs | Icon
        }

        #region Fields

        public string Name;

        public string DisplayName;

        public string Description;

        public bool Abstract;

        public DS.OID DisplayAttributeOID;

        public DS.OID CategoryOID;

        public DS.TPropertyTag DefaultCategoryContainer;

        public DS.OID CategoryCategoryOID;

        public DS.OID[] ParentCategoryOIDs;

        /// <summary>
        /// Backing array for Attributes, read and written only through that property under
        /// lock(this).
        /// </summary>
        private AttributeDescription[] _Attributes;

        public byte[] Icon;

        /// <summary>
        /// Case-insensitive name-to-index cache for FindAttribute; being NonSerialized, it is null
        /// after deserialization and gets rebuilt on the next lookup.
        /// </summary>
        [NonSerialized] private Dictionary<string, Int32> _AttributeIndecesOnName;

        /// <summary>
        /// Tag type of a single container attribute; MultiContainerAttributesIndeces adds
        /// MultiValuePropertyFlag to it, giving the multi-valued container type 0x1F00.
        /// </summary>
        private const uint ContainerPropertyType = 0xF00;
        private const uint MultiValuePropertyFlag = 0x1000;

        #endregion

        #region Constructors

        /// <summary>
        /// CategoryOID starts as UserPropertyTag.DefaultUserOID, and every other field keeps its
        /// default.
        /// </summary>
        public CategoryDescription()
        {
            CategoryOID = UserPropertyTag.DefaultUserOID;
        }

        /// <summary>
        /// Copies Attributes and ParentCategoryOIDs into new arrays of the same length, but the
        /// AttributeDescription elements are shared with the source, and Icon refers to the same
        /// byte array. The name index is not copied and is built on the first FindAttribute call.
        /// </summary>
        public CategoryDescription(CategoryDescription categoryDescription)
        {
            Abstract = categoryDescription.Abstract;
            if (categoryDescription.Attributes != null)
            {
                Attributes = new AttributeDescription[categoryDescription.Attributes.Length];
                Array.Copy(categoryDescription.Attributes, Attributes, categoryDescription.Attributes.Length);
            }
            CategoryCategoryOID = categoryDescription.CategoryCategoryOID;
            CategoryOID = categoryDescription.CategoryOID;
            DefaultCategoryContainer = categoryDescription.DefaultCategoryContainer;
            Description = categoryDescription.Description;
            DisplayAttributeOID = categoryDescription.DisplayAttributeOID;
            DisplayName = categoryDescription.DisplayName;
            Icon = categoryDescription.Icon;
            Name = categoryDescription.Name;
            if (categoryDescription.ParentCategoryOIDs != null)
            {
                ParentCategoryOIDs = new DS.OID[categoryDescription.ParentCategoryOIDs.Length];
                Array.Copy(categoryDescription.ParentCategoryOIDs, ParentCategoryOIDs, categoryDescription.ParentCategoryOIDs.Length);
            }
        }

        /// <summary>
        /// Passes Schema.Categories.CategoryCategoryOID as categoryCategoryOID to the full
        /// constructor.
        /// </summary>
        public CategoryDescription(string name,
                                   string displayName,
                                   string description,
                                   bool abstractness,
                                   DS.TPropertyTag defaultCategoryContainer,
                                   DS.OID displayAttributeOID,
                                   DS.OID categoryOID)
            : this(name, displayName, description, abstractness, defaultCategoryContainer, displayAttributeOID, categoryOID, Schema.Categories.CategoryCategoryOID)
        {
        }

        public CategoryDescription(string name,
                                   string displayName,
                                   string description,
                                   bool abstractness,
                                   DS.TPropertyTag defaultCategoryContainer,
                                   DS.OID displayAttributeOID,
                                   DS.OID categoryOID,
                                   DS.OID categoryCategoryOID)
        {
            Name = name;
            DisplayName = displayName;
            Description = description;
            Abstract = abstractness;
            DisplayAttributeOID = displayAttributeOID;
            CategoryOID = categoryOID;
            DefaultCategoryContainer = defaultCategoryContainer;
            CategoryCategoryOID = categoryCategoryOID;
            // Parents, attributes and icon start out null; Attributes is set through its property,
            // which also empties any name index.
            ParentCategoryOIDs = null;
            Attributes = null;
            Icon = null;
        }

        /// <summary>
        /// Sets both the display attribute OID and the category OID to
        /// UserPropertyTag.DefaultUserOID.
        /// </summary>
        public CategoryDescription(string name,
                                   string displayName,
                                   string description,
                                   bool abstractedness,
                                   DS.TPropertyTag defaultCategoryContainer)
            : this(name, displayName, description, abstractedness, defaultCategoryContainer, UserPropertyTag.DefaultUserOID, UserPropertyTag.DefaultUserOID)
        {
        }

        #endregion

        /// <summary>
        /// Returns the position of the first attribute whose OID equals DisplayAttributeOID, or -1
        /// when Attributes is null or holds no such attribute; unlike DisplayAttribute, it does not
        /// throw in those cases.
        /// </summary>
        public int DisplayAttributeIndex
        {
            get
            {
                if (Attributes != null)
                {
                    for (int i = 0; i < Attributes.Length; i++)
                    {
                        if (FFS.OID.Equals(Attributes[i].AttributeOID, DisplayAttributeOID))
                        {
                            return i;
                        }
                    }
                }
                return -1; // не найден индекс элемента массива
            }
        }

        /// <summary>
        /// The getter throws JalmeZoException when there are no attributes, and
        /// ApplicationException when none has DisplayAttributeOID. The setter also requires
        /// attributes but only stores value.AttributeOID, without checking that value is in the
        /// array.
        /// </summary>
        public AttributeDescription DisplayAttribute
        {
            get
            {
                _CheckAttributes();

                foreach (AttributeDescription attr in Attributes)
                {
                    if (FFS.OID.Equals(attr.AttributeOID, DisplayAttributeOID))
                    {
                        return attr;
                    }
                }
                throw new ApplicationException("Display attribute not found.");
            }
            set
            {
                _CheckAttributes();

                DisplayAttributeOID = value.AttributeOID;
            }
        }

        /// <summary>
        /// Collects indices of attributes whose tag type, after FFS.PropertyTag.TypeRemoveFlags, is
        /// not ContainerPropertyType. ContainerAttributesIndeces uses the opposite test, so each
        /// index falls in exactly one of the two lists. Throws through _CheckAttributes when the
        /// array is null or empty.
        /// </summary>
        public Int32[] SimpleValueAttributeIndeces
        {
            get
            {
                _CheckAttributes();

                var list = new List<Int32>(Attributes.Length);

                for (Int32 i = 0; i < Attributes.Length; i++)
                {
                    if (FFS.PropertyTag.TypeRemoveFlags(Attributes[i].Tag.Type) != ContainerPropertyType)
                    {
                        list.Add(i);
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Maps SimpleValueAttributeIndeces back to attribute objects in array order; the elements
        /// are the same instances held in Attributes.
        /// </summary>
        public AttributeDescription[] SimpleValueAttribute
        {
            get
            {
                var idx = SimpleValueAttributeIndeces;
                if (idx == null) { return null; }
                if (idx.Length == 0) { return new AttributeDescription[] {}; }
                var result = new AttributeDescription[idx.Length];
                for (int i = 0; i < idx.Length; i++)
                {
                    result[i] = Attributes[idx[i]];
                }
                return result;
            }
        }

        /// <summary>
        /// Collects indices of attributes for which FFS.PropertyTag.IsMVFlagSet reports no
        /// multi-value flag on the tag type.
        /// </summary>
        public Int32[] SingleValueAttributeIndeces
        {
            get
            {
                _CheckAttributes();

                var list = new List<Int32>(Attributes.Length);

                for (Int32 i = 0; i < Attributes.Length; i++)
                {
                    if (!FFS.PropertyTag.IsMVFlagSet(Attributes[i].Tag.Type))
                    {
                        list.Add(i);
                    }
                }
                return list.ToArray();
            }
        }

        public Int32[] ContainerAttributesIndeces
        {
            get
            {
                _CheckAttributes();

                var list = new List<Int32>(Attributes.Length);

                for (Int32 i = 0; i < Attributes.Length; i++)
                {
                    if (FFS.PropertyTag.TypeRemoveFlags(Attributes[i].Tag.Type) == ContainerPropertyType)
                    {
                        list.Add(i);
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Compares the full tag type with 0xF00 exactly, without removing flags, unlike
        /// ContainerAttributesIndeces, which compares after TypeRemoveFlags.
        /// </summary>
        public Int32[] SingleContainerAttributesIndeces
        {
            get
            {
                _CheckAttributes();

                var list = new List<Int32>(Attributes.Length);

                for (Int32 i = 0; i < Attributes.Length; i++)
                {
                    if (Attributes[i].Tag.Type == ContainerPropertyType)
                    {
                        list.Add(i);
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Matches only the exact type 0xF00 + 0x1000 = 0x1F00 (7936); type 0xF00 itself goes to
        /// SingleContainerAttributesIndeces, so no index lands in both lists.
        /// </summary>
        public Int32[] MultiContainerAttributesIndeces
        {
            get
            {
                _CheckAttributes();

                var list = new List<Int32>(Attributes.Length);

                for (Int32 i = 0; i < Attributes.Length; i++)
                {
                    if (Attributes[i].Tag.Type == ContainerPropertyType + MultiValuePropertyFlag)
                    {
                        list.Add(i);
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Returns the elements for ContainerAttributesIndeces in array order;
        /// SingleContainerAttributes and MultiContainerAttributes below follow the same pattern.
        /// </summary>
        public AttributeDescription[] ContainerAttributes
        {
            get
            {
                var idx = ContainerAttributesIndeces;
                if (idx == null) { return null; }
                if (idx.Length == 0) { return new AttributeDescription[] {}; }
                var result = new AttributeDescription[idx.Length];
                for (int i = 0; i < idx.Length; i++)
                {
                    result[i] = Attributes[idx[i]];
                }
                return result;
            }
        }

        public AttributeDescription[] SingleContainerAttributes
        {
            get
            {
                var idx = SingleContainerAttributesIndeces;
                if (idx == null) { return null; }
                if (idx.Length == 0) { return new AttributeDescription[] {}; }
                var result = new AttributeDescription[idx.Length];
                for (int i = 0; i < idx.Length; i++)
                {
                    result[i] = Attributes[idx[i]];
                }
                return result;
            }
        }

        public AttributeDescription[] MultiContainerAttributes
        {
            get
            {
                var idx = MultiContainerAttributesIndeces;
                if (idx == null) { return null; }
                if (idx.Length == 0) { return new AttributeDescription[] {}; }
                var result = new AttributeDescription[idx.Length];
                for (int i = 0; i < idx.Length; i++)
                {
                    result[i] = Attributes[idx[i]];
                }
                return result;
            }
        }

        /// <summary>
        /// Both accessors lock this instance. The setter empties the FindAttribute name index so
        /// that it is rebuilt against the new array. The getter hands out the stored array itself,
        /// and changes made to it in place do not reach the index.
        /// </summary>
        public AttributeDescription[] Attributes
        {
            get { lock (this) { return _Attributes; } }
            set
            {
                lock (this)
                {
                    if (_AttributeIndecesOnName != null) { _AttributeIndecesOnName.Clear(); }
                    _Attributes = value;
                }
            }
        }

        /// <summary>
        /// Throws JalmeZoException with Resource.AttributesNotDefined when Attributes is null or
        /// has no elements, so the filtering properties throw rather than return an empty list for
        /// a category without attributes.
        /// </summary>
        private void _CheckAttributes()
        {
            if (Attributes == null || Attributes.Length == 0)
            {
                throw new JalmeZoException(Resource.AttributesNotDefined);
            }
        }

        /// <summary>
        /// Compares the names, description, abstract flag, container tag and three OIDs, while
        /// Attributes, ParentCategoryOIDs and Icon take no part. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public bool Equals(CategoryDescription another)
        {
            return Name == another.Name 
                && DisplayName == another.DisplayName 
                && Description == another.Description 
                && Abstract == another.Abstract
                && FFS.PropertyTag.Equals(DefaultCategoryContainer, another.DefaultCategoryContainer)
                && FFS.OID.EqualsOrUnspecified(CategoryOID, another.CategoryOID)
                && FFS.OID.EqualsOrUnspecified(CategoryCategoryOID, another.CategoryCategoryOID)
                && FFS.OID.EqualsOrUnspecified(DisplayAttributeOID, another.DisplayAttributeOID);
        }

        /// <summary>
        /// Treats this instance as a pattern: null strings, an empty container tag and empty or
        /// unspecified OIDs match anything, while Abstract is always compared. Like Equals, it
        /// ignores attributes, parents and icon.
        /// </summary>
        public bool EqualsIfSpecified(CategoryDescription another)
        {
            return (Name == null || Name == another.Name)
                && (DisplayName == null || DisplayName == another.DisplayName)
                && (Description == null || Description == another.Description)
                && Abstract == another.Abstract
                && (FFS.PropertyTag.IsEmpty(DefaultCategoryContainer) || FFS.PropertyTag.Equals(DefaultCategoryContainer, another.DefaultCategoryContainer))
                && (FFS.OID.IsEmptyOrUnspecified(CategoryOID) || FFS.OID.Equals(CategoryOID, another.CategoryOID))
                && (FFS.OID.IsEmptyOrUnspecified(DisplayAttributeOID) || FFS.OID.Equals(DisplayAttributeOID, another.DisplayAttributeOID))
                && (FFS.OID.IsEmptyOrUnspecified(CategoryCategoryOID) || FFS.OID.Equals(CategoryCategoryOID, another.CategoryCategoryOID))
                ;
        }

        /// <summary>
        /// Builds a reduced copy holding only the flagged fields, plus CategoryOID and Attributes
        /// in every case; Attributes is the same array, not a copy. For example, Fields.Name |
        /// Fields.Icon gives a result with Name, Icon, CategoryOID and Attributes, while
        /// DisplayName stays null and Abstract stays false.
        /// </summary>
        public CategoryDescription ApplyFieldMask(Fields fieldMask)
        {
            var result = new CategoryDescription();
            if ((fieldMask & Fields.Abstract) != 0)
            {
                result.Abstract = Abstract;
            }
            result.Attributes = Attributes;
            if ((fieldMask & Fields.CategoryCategoryOID) != 0)
            {
                result.CategoryCategoryOID = CategoryCategoryOID;
            }
            result.CategoryOID = CategoryOID;
            if ((fieldMask & Fields.DefaultCategoryContainer) != 0)
            {
                result.DefaultCategoryContainer = DefaultCategoryContainer;
            }
            if ((fieldMask & Fields.Description) != 0)
            {
                result.Description = Description;
            }
            if ((fieldMask & Fields.DisplayAttributeOID) != 0)
            {
                result.DisplayAttributeOID = DisplayAttributeOID;
            }
            if ((fieldMask & Fields.DisplayName) != 0)
            {
                result.DisplayName = DisplayName;
            }
            if ((fieldMask & Fields.Icon) != 0)
            {
                result.Icon = Icon;
            }
            if ((fieldMask & Fields.Name) != 0)
            {
                result.Name = Name;
            }
            if ((fieldMask & Fields.ParentCategoryOIDs) != 0)
            {
                result.ParentCategoryOIDs = ParentCategoryOIDs;
            }
            return result;
        }

        /// <summary>
        /// Applies fieldMask first, then handles the attributes. If attributeFieldMask equals All,
        /// the shared array is kept; if it is None, the result gets no attributes; otherwise a new
        /// array holds a masked copy of each attribute. The All test is an exact match on 1535, so
        /// a mask such as All | ParentCategoryOID (2047) takes the copying path even though it
        /// selects the same fields.
        /// </summary>
        public CategoryDescription ApplyFieldMask(Fields fieldMask, AttributeDescription.Fields attributeFieldMask)
        {
            var result = ApplyFieldMask(fieldMask);
            if (result.Attributes != null && attributeFieldMask != AttributeDescription.Fields.All)
            {
                if (attributeFieldMask == AttributeDescription.Fields.None)
                {
                    result.Attributes = null;
                }
                else
                {
                    // Reads this.Attributes, which is the same array the first call placed in
                    // result.
                    Int32 attributeCount = Attributes.Length;
                    var newAttributes = new AttributeDescription[attributeCount];
                    for (Int32 i = 0; i < attributeCount; i++)
                    {
                        newAttributes[i] = Attributes[i].ApplyFieldMask(attributeFieldMask);
                    }
                    result.Attributes = newAttributes;
                }
            }
            return result;
        }

        /// <summary>
        /// Looks up an attribute by name, ignoring case under invariant-culture rules, so "name"
        /// finds an attribute called "Name". Returns null when there are no attributes or no match,
        /// and a null attributeName makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public AttributeDescription FindAttribute(String attributeName)
        {
            lock (this)
            {
                if (Attributes == null)
                {
                    return null;
                }

                // The index is built when it is missing or has been emptied by the Attributes
                // setter; for a zero-length array it stays empty and is rebuilt on every call.
                if (_AttributeIndecesOnName == null || _AttributeIndecesOnName.Count == 0)
                {
                    _AttributeIndecesOnName = new Dictionary<String, Int32>(StringComparer.InvariantCultureIgnoreCase);
                    for (Int32 i = 0; i < Attributes.Length; i++)
                    {
                        // When two attributes share a name, ignoring case, the later index
                        // overwrites the earlier one, so the last is found; a null attribute name
                        // makes the Dictionary indexer throw ArgumentNullException.
                        _AttributeIndecesOnName[Attributes[i].Name] = i;
                    }
                }

                Int32 index;
                if (!_AttributeIndecesOnName.TryGetValue(attributeName, out index))
                {
                    return null;
                }
                return Attributes[index];
            }
        }

        /// <summary>
        /// Based only on CategoryOID, so categories that differ in any other field still share a
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            return FFS.OID.GetHashCode(CategoryOID);
        }

        public override string ToString()
        {
            return string.Format("{0} ({1}). Id='{2}'. Abstract='{3}'", 
                                    Name, DisplayName, 
                                    FFS.OID.ToString(CategoryOID), 
                                    Abstract);
        }

        /// <summary>
        /// Выбирает наименование атрибута категории по его тегу
        /// </summary>
        /// <param name="propertyTag">Тэг атрибута</param>
        /// <returns>Отображаемое наименование атрибута</returns>
        public String GetAttributeDisplayName(DS.TPropertyTag propertyTag)
        {
            // Scans linearly without the lock that FindAttribute takes. The first attribute whose
            // tag matches through DST.IsEquals wins, and a null Attributes array makes the foreach
            // throw NullReferenceException.
            foreach (var description in Attributes)
            {
                if (DST.IsEquals(description.Tag, propertyTag))
                    return description.DisplayName;
            }

            // When no attribute has the tag, the result is an empty string rather than null.
            return String.Empty;
        }

    }

    /// <summary>
    /// Pairs an array of object OIDs with one category description; the constructor stores both
    /// references as given, without copying.
    /// </summary>
    [Serializable]
    public struct CategoryDescriptionForObjects
    {
        public DS.OID[] OIDs;
        public CategoryDescription CategoryDescription;

        public CategoryDescriptionForObjects(DS.OID[] oids, CategoryDescription categoryDescription)
        {
            OIDs = oids;
            CategoryDescription = categoryDescription;
        }
    }

    #endregion
}
