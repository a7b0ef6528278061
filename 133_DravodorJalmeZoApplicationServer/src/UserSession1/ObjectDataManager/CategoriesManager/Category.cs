/*
 * Implements DS.ICategory over one category object in the user session, handing each operation to
 * the object data manager or its categories manager, keyed by _OID. Reads fetch properties or
 * attribute descriptions by tag and take the first value. They throw JalmeZoException or
 * ApplicationException when required data is absent, except Name, which returns null. Attribute
 * creation turns the caller's arguments into an AttributeDescription and wraps the returned OID in
 * a PropertyInfo. The categories manager works on arrays, so single-item calls wrap their argument
 * in a one-element array and read index zero of the result.
 */
using System;
using Ch.Elca.Iiop.Idl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.UserSession1.ObjectDataManager.CategoriesManager
{
    #region class Category

    internal class Category : DataObject, DS.ICategory
    {
        #region Constructors

        /// <summary>
        /// Only oid and newObject come from the caller; the base receives a default OID and a
        /// default tag for its second and third arguments, and null for its last one.
        /// </summary>
        public Category(UserSession1 userSession1, DS.OID oid, bool newObject) : base(userSession1, default(DS.OID), default(DS.TPropertyTag), oid, newObject, null)
        {
        }

        #endregion

        #region ICategory Members

        public void AddParentCategory(DS.OID CategoryId)
        {
            // Only one parent is sent, so only the first result flag is checked; a false flag
            // becomes a JalmeZoException.
            if (!_UserSession1.ObjectDataManager.CategoriesManager.AppendParentCategories(_OID, new DS.OID[] { CategoryId })[0])
                throw new JalmeZoException(Resource.ParentCategoryAddingError);
        }

        public DS.IPropertyInfo AddPropertyInfo(string NewPropertyName, DS.TPropertyTag NewPropertyTag, DS.TValueCategory NewPropertyValueCategory, bool NewPropInheritableFlag)
        {
            // UnspecifiedObjectOID is passed where AddPropertyInfoWithOID expects a caller-chosen
            // OID for the new attribute.
            return AddPropertyInfoWithOID(NewPropertyName, NewPropertyTag, NewPropertyValueCategory, NewPropInheritableFlag, ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID);
        }

        public void AddPropertyInfoReference(DS.OID PropertyInfoId)
        {
            // Every call throws, whatever OID is passed.
            throw new NotSupportedException();
        }

        public DS.IPropertyInfo AddPropertyInfoWithOID(string NewPropertyName, DS.TPropertyTag NewPropertyTag, DS.TValueCategory NewPropertyValueCategory, bool NewPropInheritableFlag, DS.OID oidNewPropertyInfo)
        {
            // NewPropertyName is used as both the unique name and the display name, the sync
            // language is empty, and the minimum value count is zero. The value category comes
            // from the union only when its Discriminator is set, and is UnspecifiedObjectOID
            // otherwise.
            var AD = new AttributeDescription(
                       NewPropertyName,                                      //UniqueName
                       NewPropertyName,                                      //aDisplayName
                       string.Empty,                                         //aSyncForLangID
                       NewPropInheritableFlag,                               //Inheritable
                       NewPropertyTag,                                       //TagId
                       0,                                                    //ValueMinCount
                       NewPropertyValueCategory.Discriminator ? NewPropertyValueCategory.GetValueCategory() : ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID, //ValueCategory OID, not UInt16!!!
                       _OID,                                                 //ParentCategoryOID
                       oidNewPropertyInfo                                    //OID
                       );

            // The attribute is created under this category with all description fields, and the
            // OID the manager returns is the one wrapped below.
            var OID = _UserSession1.ObjectDataManager.CategoriesManager.CreateAttribute(
                          _OID,                                              //CategoryOID
                          AD,                                                //AttributeDescription
                          AttributeDescription.Fields.All
                       );

            // The PropertyInfo is built with newObject false, since the attribute already exists
            // once CreateAttribute returns.
            var PI = new PropertyInfo(_UserSession1, OID, false);
            return PI;
        }

        public DS.OID[] AllParentCategories
        {
            get
            {
                // This passes false to GetParentCategories, while CloseParentCategories passes
                // true; the two properties differ only in that flag.
                return _UserSession1.ObjectDataManager.CategoriesManager.GetParentCategories(_OID, false);
            }
        }

        public string[] AllPropertyNames
        {
            get
            {
                // GetAttributes is called with true here, while PropertyNames passes false, and
                // unique names are then read as properties of the attribute objects.
                var attrOids = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributes(_OID, true);
                var nameProps = _UserSession1.ObjectDataManager.GetProperties(attrOids, new DS.TPropertyTag[] { Schema.PropertyTags.UniqueName });
                var Result = new string[nameProps.Length];
                // Result has one slot per returned property set, and a slot stays null when its
                // first property is missing or is not UniqueName. For example, three attributes
                // where the second has no name give [a, null, c].
                for (int Ind = 0; Ind < nameProps.Length; Ind++)
                {
                    if (nameProps[Ind] != null && nameProps[Ind].Length > 0 && PropertyTag.Equals(nameProps[Ind][0].PropertyTag, Schema.PropertyTags.UniqueName))
                        Result[Ind] = nameProps[Ind][0].Value.GetwstrVal();
                }
                return Result;
            }
        }

        public DS.OID[] CloseParentCategories
        {
            get
            {
                return _UserSession1.ObjectDataManager.CategoriesManager.GetParentCategories(_OID, true);
            }
        }

        public DS.TPropertyTag ContainerTag
        {
            get
            {
                // The container tag is stored as a 32-bit integer and converted with
                // PropertyTag.FromInt32; a missing value throws instead of returning a default.
                var Properties = _UserSession1.ObjectDataManager.GetProperties(new DS.OID[] { _OID }, new DS.TPropertyTag[] { Schema.PropertyTags.DefaultCategoryContainerTag });
                var Props = Properties[0];
                if (Props == null || Props.Length == 0)
                    throw new JalmeZoException(Resource.MissedContainerTag);
                int intContainerTag = Props[0].Value.GetlVal();
                return PropertyTag.FromInt32(intContainerTag);
            }
        }

        public DS.OID DisplayPropertyInfoId
        {
            get
            {
                // The getter throws ObjectViewMissed when no DisplayAttribute is stored and
                // otherwise returns the first value as an OID.
                var Properties = _UserSession1.ObjectDataManager.GetProperties(new DS.OID[] { _OID }, new DS.TPropertyTag[] { Schema.PropertyTags.DisplayAttribute });
                var Props = Properties[0];
                if (Props == null || Props.Length == 0)
                    throw new JalmeZoException(Resource.ObjectViewMissed);
                return Props[0].Value.GetoidVal();
            }
            set
            {
                // The setter writes the OID as a single DisplayAttribute property, replacing the
                // stored one through SetProperties.
                var PropValue = new DS.PropertyValue();
                PropValue.SetoidVal(value);
                _UserSession1.ObjectDataManager.SetProperties(
                    _OID,
                    new[] { new DS.ObjectProperty(Schema.PropertyTags.DisplayAttribute, PropValue) }
                    );
            }
        }

        public DS.IPropertyInfo GetPropertyInfo(string PropertyName)
        {
            // One category and one name are sent, with true as the last argument
            // (RemovePropertyInfos passes false). Only the first match is used.
            var PropertyOIDs = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeOIDs(new DS.OID[] { _OID },
                                                                                                  new string[][] { new string[] { PropertyName } },
                                                                                                  true);
            // An empty result at any level, or an empty or unspecified first OID, throws
            // ApplicationException with AttributeNotFound formatted with the name.
            if (PropertyOIDs == null ||
                PropertyOIDs.Length == 0 ||
                PropertyOIDs[0] == null ||
                PropertyOIDs[0].Length == 0 ||
                Converters.OID.IsEmptyOrUnspecified(PropertyOIDs[0][0]))
                throw new ApplicationException(string.Format(Resource.AttributeNotFound, PropertyName));
            var attributeOID = PropertyOIDs[0][0];
            return new PropertyInfo(_UserSession1, attributeOID, false);
        }

        public string GetPropertyNameFromId(DS.OID PropertyInfoId)
        {
            // Only the Name field is requested, and the first description is taken without
            // checking for an empty result.
            var patDescription = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new[] { PropertyInfoId },
                                                                                         AttributeDescription.Fields.Name)[0];
            return patDescription.Name;
        }

        public string GetPropertyNameFromTagId(System.Int16 PropertyId)
        {
            // FindAttributes is given one tag id. When several attributes share it, the name of
            // the first description returned wins.
            var attrOIDsByTagId = _UserSession1.ObjectDataManager.CategoriesManager.FindAttributes
                (new[] { PropertyId });

            // An empty lookup result throws ApplicationException with no message, while a result
            // with no attribute OIDs throws ArgumentException naming PropertyId.
            if (attrOIDsByTagId == null || attrOIDsByTagId.Length == 0)
                throw new ApplicationException();

            var ids = attrOIDsByTagId[0].AttributeOIDs;

            if (ids == null || ids.Length == 0)
                throw new ArgumentException("PropertyId");

            var patDescriptions = _UserSession1.ObjectDataManager.CategoriesManager
                .GetAttributeDescriptions(ids, AttributeDescription.Fields.Name);

            if (patDescriptions == null || patDescriptions.Length == 0)
                throw new ApplicationException();

            return patDescriptions[0].Name;
        }

        public DS.TPropertyTag GetPropertyTagFromName(string PropertyName)
        {
            new PropertyInfo(_UserSession1, _OID, false);
            // The tag comes from GetPropertyInfo, so an unknown name raises that method's
            // ApplicationException.
            var propertyInfo = GetPropertyInfo(PropertyName);
            return propertyInfo.Tag;
        }

        public bool IsChildOf(DS.OID CategoryId)
        {
            // The same false flag as AllParentCategories is used. A category with no parents
            // throws CategoryParentMissed instead of returning false.
            var ParentCategories = _UserSession1.ObjectDataManager.CategoriesManager.GetParentCategories(_OID, false);
            if (ParentCategories == null || ParentCategories.Length == 0)
                throw new JalmeZoException(Resource.CategoryParentMissed);
            // A linear scan compares each parent with Converters.OID.Equals, and the first match
            // returns true.
            for (int Ind = 0; Ind < ParentCategories.Length; Ind++)
            {
                if (Converters.OID.Equals(ParentCategories[Ind], CategoryId))
                    return true;
            }
            return false;
        }

        public string Name
        {
            get
            {
                // Unlike ContainerTag, a missing name, or a first property whose tag is not
                // UniqueName, returns null instead of throwing.
                var Properties = _UserSession1.ObjectDataManager.GetProperties(new DS.OID[] { _OID }, new DS.TPropertyTag[] { Schema.PropertyTags.UniqueName });

                var Props = Properties[0];

                if (Props == null || Props.Length == 0 || !DS.TPropertyTagExtensions.IsEquals(Props[0].PropertyTag, Schema.PropertyTags.UniqueName))
                    return null;
                return Props[0].Value.GetwstrVal();
            }
            set
            {
                // The setter builds a UniqueName property from the string through
                // ObjectPropertyBuilder and writes it with SetProperties.
                _UserSession1.ObjectDataManager.SetProperties(
                    _OID,
                    new[] { ObjectPropertyBuilder.Create(value, Schema.PropertyTags.UniqueName) }
                    );
            }
        }

        public string[] ObjectivePropertyNames
        {
            get
            {
                // When there are no objective attributes, an empty array is returned before any
                // description lookup is made.
                var OIDs = _UserSession1.ObjectDataManager.CategoriesManager.GetObjectiveAttributes(_OID, false);
                if (OIDs.Length == 0)
                    return new string[0];
                var Descriptions = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(OIDs,
                                                                                                              AttributeDescription.Fields.Name);
                var Result = new string[OIDs.Length];
                for (int Ind = 0; Ind < Result.Length; Ind++)
                    Result[Ind] = Descriptions[Ind].Name;
                return Result;
            }
        }

        public DS.IStreamIterator OpenIcon(DS.IObject_package.PropertyAccessMode PropertyAccessMode)
        {
            // eCreate creates the icon stream when it is missing, eRead opens only an
            // existing stream, and any other mode truncates the existing stream.
            return _UserSession1.ObjectDataManager.CategoriesManager.UpdateCategoryIconStream(_OID,
                                                                                             PropertyAccessMode == DS.IObject_package.PropertyAccessMode.eCreate
                                                                                                 ? BinaryStreamAccessMode.CreateAndReadWrite
                                                                                                 : PropertyAccessMode == DS.IObject_package.PropertyAccessMode.eRead
                                                                                                       ? BinaryStreamAccessMode.Read
                                                                                                       : BinaryStreamAccessMode.ReadAndWrite);
        }

        public string[] PropertyNames
        {
            get
            {
                // GetAttributes is called with false here, and an empty result returns early
                // without asking for descriptions.
                var OIDs = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributes(_OID, false);
                if (OIDs.Length == 0)
                    return new string[0];
                var Descriptions = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(OIDs,
                                                                                                              AttributeDescription.Fields.Name);
                var Result = new string[Descriptions.Length];
                for (int Ind = 0; Ind < Result.Length; Ind++)
                    Result[Ind] = Descriptions[Ind].Name;
                return Result;
            }
        }

        public void RemoveParentCategory(DS.OID CategoryId)
        {
            // This follows the same single-flag pattern as AddParentCategory and throws
            // ParentCategoryDeletingError when the flag is false.
            if (!_UserSession1.ObjectDataManager.CategoriesManager.RemoveParentCategories(_OID, new DS.OID[] { CategoryId })[0])
                throw new JalmeZoException(Resource.ParentCategoryDeletingError);
        }

        public void RemovePropertyInfos(string[] PropertyNames)
        {
            // A null or empty name list throws ArgumentException naming PropertyNames before any
            // lookup is made.
            if (PropertyNames == null || PropertyNames.Length == 0)
                throw new ArgumentException("PropertyNames");
            // All names are resolved against this category in one call, with false as the last
            // argument, and the OID row for this category goes to RemoveAttributes.
            var bOIDS = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeOIDs(new DS.OID[] { _OID },
                                                                                           new string[][] { PropertyNames },
                                                                                           false);
            var Results = _UserSession1.ObjectDataManager.CategoriesManager.RemoveAttributes(_OID, bOIDS[0]);
            // The flags are checked after RemoveAttributes has returned, so a false flag throws
            // AttributeDeletingError but undoes nothing in this method.
            foreach (var Result in Results)
            {
                if (!Result)
                    throw new JalmeZoException(Resource.AttributeDeletingError);
            }
        }

        public string[] SimplePropertyNames
        {
            get
            {
                // GetSimpleAttributes is called with false, and an empty result returns an empty
                // array without a description lookup.
                var OIDs = _UserSession1.ObjectDataManager.CategoriesManager.GetSimpleAttributes(_OID, false);
                if (OIDs.Length == 0)
                    return new string[0];
                var Descriptions = _UserSession1.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(OIDs,
                                                                                                              AttributeDescription.Fields.Name);
                var Result = new string[OIDs.Length];
                for (int Ind = 0; Ind < Result.Length; Ind++)
                    Result[Ind] = Descriptions[Ind].Name;
                return Result;
            }
        }

        #endregion
    }

    #endregion
}
