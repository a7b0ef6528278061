/*
 * Moves a document type field's settings between the stored properties of an object holder and an
 * in-memory pair of attribute descriptions, and bundles such fields with a category into a
 * document type description. FromObjectHolder reads each property only when it exists and
 * otherwise keeps the description's defaults. FillObjectHolder writes the values back through
 * overloaded _SetValue helpers, which delete the stored property when a value is null, empty or
 * unspecified, so an absent value stays absent after a round trip. The attribute, category and
 * parent OIDs and the links flag are only read, never written back. FillObjectHolder can also
 * change the description it is given, by filling in a default maximum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using OID=DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.Data.DocumentType
{
    /// <summary>
    /// Contains informations about document's field in the merged view.
    /// </summary>
    public class DocumentTypeFieldDescription
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public DocumentTypeFieldDescription()
        {
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="documentTypeFieldDescription"></param>
        public DocumentTypeFieldDescription(DocumentTypeFieldDescription documentTypeFieldDescription)
        {
            // Each part gets a new instance built from the source's part, so the copy and the
            // source hold distinct description objects; a null source throws
            // NullReferenceException here.
            AttributeDescription = new AttributeDescription(documentTypeFieldDescription.AttributeDescription);
            AttributeDescription2 = new AttributeDescription2(documentTypeFieldDescription.AttributeDescription2);
        }
        /// <summary>
        /// Gets or sets attribute description.
        /// </summary>
        /// <value>Attribute description.</value>
        public AttributeDescription AttributeDescription { get; set; }

        /// <summary>
        /// Gets or sets attribute advanced description.
        /// </summary>
        /// <value>Attribute advanced description.</value>
        public AttributeDescription2 AttributeDescription2 { get; set; }

        ///<summary>
        /// Converts object to string.
        ///</summary>
        ///<returns>
        /// A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        ///</returns>
#pragma warning disable 659
        public override string ToString()
#pragma warning restore 659
        {
            // A description made with the default constructor has no AttributeDescription, so it
            // falls back to the type name from object.ToString.
            if (AttributeDescription != null)
            {
                return AttributeDescription.ToString();
            }
            return base.ToString();
        }

        #region From and to conversion

        ///<summary>
        /// Create new instance of object DocumentTypeFieldDescription from object holder.
        ///</summary>
        ///<param name="objectHolder">Object holder</param>
        public static DocumentTypeFieldDescription FromObjectHolder(IObjectHolder objectHolder)
        {
            // A null holder yields null rather than an exception, so callers must check the
            // result.
            if (objectHolder==null)
            {
                return null;
            }
            // Both parts are created up front so that every later assignment has a target, even
            // when the holder has none of the properties.
            DocumentTypeFieldDescription documentTypeFieldDescription = new DocumentTypeFieldDescription();
            documentTypeFieldDescription.AttributeDescription = new AttributeDescription();
            documentTypeFieldDescription.AttributeDescription2 = new AttributeDescription2();
            
            // variables

            if (objectHolder[PropertyTags.DisplayName].Exists)
            {
                documentTypeFieldDescription.AttributeDescription.DisplayName = objectHolder[PropertyTags.DisplayName].StringValue;
            }
            if (objectHolder[CategoryPropertyTags.UniqueName].Exists)
            {
                documentTypeFieldDescription.AttributeDescription.Name = objectHolder[CategoryPropertyTags.UniqueName].StringValue;
            }
            if (objectHolder[PropertyTags.Description].Exists)
            {
                documentTypeFieldDescription.AttributeDescription.Description = objectHolder[PropertyTags.Description].StringValue;
            }
            if (objectHolder[CategoryPropertyTags.Format].Exists)
            {
                documentTypeFieldDescription.AttributeDescription.Format = objectHolder[CategoryPropertyTags.Format].IntValue;
            }
            // Both parts of the tag start at zero, so a tag is always built; for example a holder
            // with PropertyId 5 and no PropertyType gives TPropertyTag(0, 5), with the type passed
            // first.
            short id = 0;
            short type = 0;
            if (objectHolder[CategoryPropertyTags.PropertyId].Exists)
            {
                id = objectHolder[CategoryPropertyTags.PropertyId].ShortValue;
            }
            if (objectHolder[CategoryPropertyTags.PropertyType].Exists)
            {
                type = objectHolder[CategoryPropertyTags.PropertyType].ShortValue;
            }
            documentTypeFieldDescription.AttributeDescription.Tag = new TPropertyTag(type, id);

            // When a category or dictionary property is absent, the matching OID keeps whatever
            // value the new AttributeDescription starts with.
            if (objectHolder[CategoryPropertyTags.ContainedCategory].Exists)
            {
                documentTypeFieldDescription.AttributeDescription.ContainedCategoryOID = objectHolder[CategoryPropertyTags.ContainedCategory].OID;
            }
            if (objectHolder[CategoryPropertyTags.ViewCategory].Exists)
            {
                documentTypeFieldDescription.AttributeDescription.ViewCategoryOID = objectHolder[CategoryPropertyTags.ViewCategory].OID;
            }
            if (objectHolder[CategoryPropertyTags.Dictionary].Exists)
            {
                documentTypeFieldDescription.AttributeDescription.DictionaryOID = objectHolder[CategoryPropertyTags.Dictionary].OID;
            }
            // Three states: stored true gives Inherited, stored false gives NotInherited, and
            // absent gives Unspecified. FillObjectHolder reverses this, deleting the
            // property for Unspecified.
            if (objectHolder[CategoryPropertyTags.Inheritable].Exists)
            {
                if (objectHolder[CategoryPropertyTags.Inheritable].BoolValue)
                {
                    documentTypeFieldDescription.AttributeDescription.Inheritable = InheritanceInfo.Inherited;
                }
                else
                {
                    documentTypeFieldDescription.AttributeDescription.Inheritable = InheritanceInfo.NotInherited;
                }
            }
            else
            {
                documentTypeFieldDescription.AttributeDescription.Inheritable = InheritanceInfo.Unspecified;
            }
            // OID-s
            documentTypeFieldDescription.AttributeDescription.AttributeOID = objectHolder.Id;
            // Category and ACLParent are dereferenced without null checks, and FillObjectHolder
            // never writes these three OIDs back.
            documentTypeFieldDescription.AttributeDescription.AttributeCategoryOID = objectHolder.Category.Id;
            documentTypeFieldDescription.AttributeDescription.ParentCategoryOID = objectHolder.ACLParent.Id;

            // When absent these flags keep their defaults, but FillObjectHolder always writes them
            // as explicit booleans, so they exist after any save.
            if (objectHolder[CategoryPropertyTags.Hidden].Exists)
            {
                documentTypeFieldDescription.AttributeDescription2.Hidden = objectHolder[CategoryPropertyTags.Hidden].BoolValue;
            }
            if (objectHolder[CategoryPropertyTags.ReadOnly].Exists)
            {
                documentTypeFieldDescription.AttributeDescription2.ReadOnly = objectHolder[CategoryPropertyTags.ReadOnly].BoolValue;
            }
            if (objectHolder[CategoryPropertyTags.ValueRequired].Exists)
            {
                documentTypeFieldDescription.AttributeDescription2.ValueRequired = objectHolder[CategoryPropertyTags.ValueRequired].BoolValue;
            }
            if (objectHolder[CategoryPropertyTags.ModificationActors].Exists)
            {
                // The OIDs array from the holder is assigned as it is returned; FillObjectHolder
                // deletes the property again if this array is null or empty.
                documentTypeFieldDescription.AttributeDescription2.UsersThatCanModify = objectHolder[CategoryPropertyTags.ModificationActors].OIDs;
            }

            if (objectHolder[CurrencySymbol.Tag].Exists)
            {
                documentTypeFieldDescription.AttributeDescription2.CurrencySymbol = objectHolder[CurrencySymbol.Tag].StringValue;
            }
            if (objectHolder[Max.Tag].Exists)
            {
                documentTypeFieldDescription.AttributeDescription2.Maximum = objectHolder[Max.Tag].DoubleValue;
            }
            if (objectHolder[Min.Tag].Exists)
            {
                documentTypeFieldDescription.AttributeDescription2.Minimum = objectHolder[Min.Tag].DoubleValue;
            }
            if (objectHolder[NumberOfDecimalPlaces.Tag].Exists)
            {
                documentTypeFieldDescription.AttributeDescription2.NumberOfDecimalPlaces = objectHolder[NumberOfDecimalPlaces.Tag].IntValue;
            }
            if (objectHolder[CategoryPropertyTags.ShowObjectModelForm].Exists)
            {
                documentTypeFieldDescription.AttributeDescription2.ShowObjectModelForm = objectHolder[CategoryPropertyTags.ShowObjectModelForm].BoolValue;
            }
            // LinksExists is set to false explicitly when the flag is missing, and
            // FillObjectHolder never writes it, so only other code changes the stored flag.
            if (objectHolder[LinksExist.Tag].Exists)
            {
                documentTypeFieldDescription.AttributeDescription2.LinksExists= objectHolder[LinksExist.Tag].BoolValue;
            }
            else
            {
                documentTypeFieldDescription.AttributeDescription2.LinksExists= false;
            }
            return documentTypeFieldDescription;
        }
        ///<summary>
        /// Saves content of Document type field description to object holder.
        ///</summary>
        ///<param name="objectHolder">Object holder</param>
        ///<param name="documentTypeFieldDescription">Document type field description</param>
        ///<param name="ignoreModificationActors"></param>
        public static void FillObjectHolder(IObjectHolder objectHolder,DocumentTypeFieldDescription documentTypeFieldDescription, bool ignoreModificationActors)
        {
            // Both AttributeDescription and AttributeDescription2 must be non-null here, or the
            // first access throws.
            _SetValue(objectHolder, PropertyTags.DisplayName, documentTypeFieldDescription.AttributeDescription.DisplayName);
            _SetValue(objectHolder, CategoryPropertyTags.UniqueName, documentTypeFieldDescription.AttributeDescription.Name);
            _SetValue(objectHolder, PropertyTags.Description, documentTypeFieldDescription.AttributeDescription.Description);
            _SetValue(objectHolder, CategoryPropertyTags.Format, documentTypeFieldDescription.AttributeDescription.Format);
            _SetValue(objectHolder, CategoryPropertyTags.PropertyId, documentTypeFieldDescription.AttributeDescription.Tag.Id);
            _SetValue(objectHolder, CategoryPropertyTags.PropertyType, documentTypeFieldDescription.AttributeDescription.Tag.Type);
            _SetValue(objectHolder, CategoryPropertyTags.ContainedCategory, documentTypeFieldDescription.AttributeDescription.ContainedCategoryOID);
            _SetValue(objectHolder, CategoryPropertyTags.ViewCategory, documentTypeFieldDescription.AttributeDescription.ViewCategoryOID);
            _SetValue(objectHolder, CategoryPropertyTags.Dictionary, documentTypeFieldDescription.AttributeDescription.DictionaryOID);
            // The Inheritable value goes through the switch overload, which stores a stored true,
            // a stored false or no property at all, mirroring the three states read in
            // FromObjectHolder.
            _SetValue(objectHolder, CategoryPropertyTags.Inheritable, documentTypeFieldDescription.AttributeDescription.Inheritable);
            // general attribute description 2
            _SetValue(objectHolder, CategoryPropertyTags.Hidden, documentTypeFieldDescription.AttributeDescription2.Hidden);
            _SetValue(objectHolder, CategoryPropertyTags.ReadOnly, documentTypeFieldDescription.AttributeDescription2.ReadOnly);
            _SetValue(objectHolder, CategoryPropertyTags.ValueRequired, documentTypeFieldDescription.AttributeDescription2.ValueRequired);
            // With ignoreModificationActors set, the stored ModificationActors property is neither
            // written nor deleted, so whatever the holder already has stays.
            if (ignoreModificationActors == false)
            {
                _SetValue(objectHolder, CategoryPropertyTags.ModificationActors, documentTypeFieldDescription.AttributeDescription2.UsersThatCanModify);
            }
            _SetValue(objectHolder, CurrencySymbol.Tag, documentTypeFieldDescription.AttributeDescription2.CurrencySymbol);
            // This assigns into the caller's description as well as the holder. Trace: Maximum
            // null with Format 1177 stores 448; Maximum 0 with Format 1000 also stores 448;
            // Maximum null with any other Format deletes the Max property.
            if ((documentTypeFieldDescription.AttributeDescription2.Maximum==null || documentTypeFieldDescription.AttributeDescription2.Maximum==0) && (documentTypeFieldDescription.AttributeDescription.Format==1000 || documentTypeFieldDescription.AttributeDescription.Format == 1177))
            {
                documentTypeFieldDescription.AttributeDescription2.Maximum = 448;
            }
            _SetValue(objectHolder, Max.Tag, documentTypeFieldDescription.AttributeDescription2.Maximum);
            _SetValue(objectHolder, Min.Tag, documentTypeFieldDescription.AttributeDescription2.Minimum);
            _SetValue(objectHolder, NumberOfDecimalPlaces.Tag, documentTypeFieldDescription.AttributeDescription2.NumberOfDecimalPlaces);
            _SetValue(objectHolder, CategoryPropertyTags.ShowObjectModelForm, documentTypeFieldDescription.AttributeDescription2.ShowObjectModelForm);
        }
        /// <summary>
        /// A null int removes the property instead of storing a default, so the next read leaves
        /// the field unset.
        /// </summary>
        private static void _SetValue(IObjectHolder objectHolder, TPropertyTag tag, int? value)
        {
            if (value.HasValue==false)
            {
                _DeleteValue(objectHolder, tag);
                return;
            }
            objectHolder[tag].IntValue = value.Value;
        }
        /// <summary>
        /// Same rule as the int overload: a null double deletes the property, which is how a
        /// missing Minimum or Maximum is saved.
        /// </summary>
        private static void _SetValue(IObjectHolder objectHolder, TPropertyTag tag, double? value)
        {
            if (value.HasValue == false)
            {
                _DeleteValue(objectHolder, tag);
                return;
            }
            objectHolder[tag].DoubleValue = value.Value;
        }
        /// <summary>
        /// A null array and an empty array are treated alike and both delete the property, so an
        /// empty list of users is never stored.
        /// </summary>
        private static void _SetValue(IObjectHolder objectHolder, TPropertyTag tag, OID[] objectsOIDs)
        {
            if (objectsOIDs == null || objectsOIDs.Length == 0)
            {
                _DeleteValue(objectHolder, tag);
                return;
            }
            objectHolder[tag].OIDs = objectsOIDs;
        }
        /// <summary>
        /// Booleans are always written and never deleted, so false is stored explicitly rather than
        /// as absence.
        /// </summary>
        private static void _SetValue(IObjectHolder objectHolder, TPropertyTag tag, bool value)
        {
            objectHolder[tag].BoolValue = value;
        }
        /// <summary>
        /// Any value other than the three named ones reaches the default case and leaves the stored
        /// property unchanged.
        /// </summary>
        private static void _SetValue(IObjectHolder objectHolder, TPropertyTag tag, InheritanceInfo inheritanceInfo)
        {
            switch (inheritanceInfo)
            {
                case InheritanceInfo.Unspecified:
                    _DeleteValue(objectHolder, tag);
                    break;
                case InheritanceInfo.NotInherited:
                    _SetValue(objectHolder, tag, false);
                    break;
                case InheritanceInfo.Inherited:
                    _SetValue(objectHolder, tag, true);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// An empty or unspecified OID removes the property, so when FromObjectHolder reads it back
        /// the description's OID keeps its default.
        /// </summary>
        private static void _SetValue(IObjectHolder objectHolder, TPropertyTag tag, OID objectOID)
        {
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(objectOID) == false)
            {
                objectHolder[tag].OID = objectOID;
            }
            else
            {
                _DeleteValue(objectHolder, tag);
            }
        }
        /// <summary>
        /// Short and int values have no empty state here and always overwrite the stored property.
        /// </summary>
        private static void _SetValue(IObjectHolder objectHolder, TPropertyTag tag, short value)
        {
            objectHolder[tag].ShortValue = value;
        }
        private static void _SetValue(IObjectHolder objectHolder, TPropertyTag tag, int value)
        {
            objectHolder[tag].IntValue = value;
        }
        /// <summary>
        /// An empty string is treated like null and deletes the property; for example a blank
        /// DisplayName is saved as no DisplayName at all.
        /// </summary>
        private static void _SetValue(IObjectHolder objectHolder, TPropertyTag tag, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                _DeleteValue(objectHolder, tag);
                return;
            }
            objectHolder[tag].StringValue = value;
        }
        /// <summary>
        /// Checking Exists first makes deleting an absent property a no-op, so every _SetValue
        /// overload can call this without knowing what is stored.
        /// </summary>
        private static void _DeleteValue(IObjectHolder objectHolder, TPropertyTag tag)
        {
            if (objectHolder[tag].Exists)
            {
                objectHolder[tag].DeleteValue();
            }
        }
        #endregion
        
    }

    /// <summary>
    /// Describes a document type with its category and fields.
    /// </summary>
    public class DocumentTypeDescription
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="category">Category of the document type.</param>
        /// <param name="fields">Fields of the document type.</param>
        public DocumentTypeDescription(CategoryDescription category, DocumentTypeFieldDescription[] fields)
        {
            // Category and the fields array are kept as passed, without copying, and can be
            // replaced only from this class or a subclass.
            Category = category;
            Fields = fields;
            // The library and folder type OIDs start as Unspecified rather than the OID default,
            // until a caller assigns them.
            LibraryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            FolderTypeOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        }

        /// <summary>
        /// Gets the category of the document type.
        /// </summary>
        public CategoryDescription Category { get; protected set; }

        /// <summary>
        /// Gets the fields of the document type.
        /// </summary>
        public DocumentTypeFieldDescription[] Fields { get; protected set; }

        /// <summary>
        /// Gets or sets the library OID.
        /// </summary>
        public OID LibraryOID { get; set; }

        /// <summary>
        /// Gets or sets the folder type OID.
        /// </summary>
        public OID FolderTypeOID { get; set; }
    }
}
