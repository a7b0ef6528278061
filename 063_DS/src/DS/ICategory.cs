/*
 * Extends IObject with a category's schema: its name, the property definitions it owns or
 * references, its parent categories and the tag for its container. A property definition is added
 * by name together with a tag, a value category and an inheritable flag, or linked by OID through
 * AddPropertyInfoReference. Definitions are read back through GetPropertyInfo or the name, tag and
 * OID lookups. Parent links are edited one OID at a time, and CloseParentCategories,
 * AllParentCategories and IsChildOf read the resulting hierarchy.
 */
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop;
using omg.org.CORBA;

namespace DS {
#region Interface
#region IDL-to-C# Adapter
    /// <summary>
    /// Inherits DS.IObject, so a category reference also answers every IObject operation.
    /// </summary>
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    [RepositoryIDAttribute("IDL:DS/ICategory:1.0")] 
    public interface ICategory : DS.IObject, Ch.Elca.Iiop.Idl.IIdlEntity {
        /// <summary>
        /// Name is a read-write wstring attribute. The param: markers on the setter make the
        /// incoming value marshal as wstring; the return: markers cover only the getter.
        /// </summary>
        [WideChar(true)][FromIdlNameAttribute("Name")]
        [StringValue()]
        string Name
        {
            [FromIdlNameAttribute("_get_Name")]
            [return: StringValue()][return: WideChar(true)]
            get;
            [FromIdlNameAttribute("_set_Name")]
            [param: StringValue()][param: WideChar(true)]
            set;
        }

        /// <summary>
        /// The four name lists that follow (PropertyNames, SimplePropertyNames,
        /// ObjectivePropertyNames and AllPropertyNames) are each a readonly sequence of wstrings.
        /// The order of their attributes differs but does not change marshalling.
        /// </summary>
        [FromIdlNameAttribute("PropertyNames")]
        [IdlSequence(0)][StringValue()][WideChar(true)]
        string[] PropertyNames
        {
            [FromIdlNameAttribute("_get_PropertyNames")]
            [return: StringValue()][return: WideChar(true)]
            [return: IdlSequence(0)]
            get;
        }

        [WideChar(true)][IdlSequence(0)][StringValue()]
        [FromIdlNameAttribute("SimplePropertyNames")]
        string[] SimplePropertyNames
        {
            [FromIdlNameAttribute("_get_SimplePropertyNames")]
            [return: StringValue()][return: WideChar(true)]
            [return: IdlSequence(0)]
            get;
        }

        [FromIdlNameAttribute("ObjectivePropertyNames")]
        [IdlSequence(0)][StringValue()][WideChar(true)]
        string[] ObjectivePropertyNames
        {
            [FromIdlNameAttribute("_get_ObjectivePropertyNames")]
            [return: StringValue()][return: WideChar(true)]
            [return: IdlSequence(0)]
            get;
        }

        [StringValue()][WideChar(true)][IdlSequence(0)]
        [FromIdlNameAttribute("AllPropertyNames")]
        string[] AllPropertyNames
        {
            [FromIdlNameAttribute("_get_AllPropertyNames")]
            [return: WideChar(true)][return: IdlSequence(0)]
            [return: StringValue()]
            get;
        }

        [FromIdlNameAttribute("GetPropertyInfo")]
        DS.IPropertyInfo GetPropertyInfo(
    [StringValue()][WideChar(true)]string PropertyName);


        /// <summary>
        /// Returns the new IPropertyInfo reference. NewPropInheritableFlag is the last argument, so
        /// it is easy to misplace among the positional parameters.
        /// </summary>
        [FromIdlNameAttribute("AddPropertyInfo")]
        DS.IPropertyInfo AddPropertyInfo(
    [StringValue()][WideChar(true)]string NewPropertyName, 
    DS.TPropertyTag NewPropertyTag, 
    DS.TValueCategory NewPropertyValueCategory, 
    bool NewPropInheritableFlag);


        /// <summary>
        /// Identical to AddPropertyInfo apart from the trailing oidNewPropertyInfo, which carries a
        /// caller-chosen OID for the new definition.
        /// </summary>
        [FromIdlNameAttribute("AddPropertyInfoWithOID")]
        DS.IPropertyInfo AddPropertyInfoWithOID(
    [StringValue()][WideChar(true)]string NewPropertyName, 
    DS.TPropertyTag NewPropertyTag, 
    DS.TValueCategory NewPropertyValueCategory, 
    bool NewPropInheritableFlag, 
    DS.OID oidNewPropertyInfo);


        /// <summary>
        /// Links an existing property definition by its OID instead of creating one from a name and
        /// tag.
        /// </summary>
        [FromIdlNameAttribute("AddPropertyInfoReference")]
        void AddPropertyInfoReference(
    DS.OID PropertyInfoId);


        /// <summary>
        /// Removes a batch of definitions by name and may raise DS.PropertyInfosNotExist.
        /// </summary>
        [FromIdlNameAttribute("RemovePropertyInfos")]
        [ThrowsIdlException(typeof(DS.PropertyInfosNotExist))]
        void RemovePropertyInfos(
    [IdlSequence(0)][StringValue()][WideChar(true)]string[] PropertyNames);


        [FromIdlNameAttribute("AddParentCategory")]
        void AddParentCategory(
    DS.OID CategoryId);


        [FromIdlNameAttribute("RemoveParentCategory")]
        void RemoveParentCategory(
    DS.OID CategoryId);


        [FromIdlNameAttribute("CloseParentCategories")]
        [IdlSequence(0)]
        DS.OID[] CloseParentCategories
        {
            [FromIdlNameAttribute("_get_CloseParentCategories")]
            [return: IdlSequence(0)]
            get;
        }

        [FromIdlNameAttribute("AllParentCategories")]
        [IdlSequence(0)]
        DS.OID[] AllParentCategories
        {
            [FromIdlNameAttribute("_get_AllParentCategories")]
            [return: IdlSequence(0)]
            get;
        }

        /// <summary>
        /// Takes a category OID, matching the OID arguments of AddParentCategory and
        /// RemoveParentCategory.
        /// </summary>
        [FromIdlNameAttribute("IsChildOf")]
        bool IsChildOf(
    DS.OID CategoryId);


        [FromIdlNameAttribute("GetPropertyTagFromName")]
        DS.TPropertyTag GetPropertyTagFromName(
    [StringValue()][WideChar(true)]string PropertyName);


        /// <summary>
        /// Reverse lookup by the definition's OID; GetPropertyNameFromTagId below does the same
        /// from a short tag id.
        /// </summary>
        [FromIdlNameAttribute("GetPropertyNameFromId")]
        [return: StringValue()][return: WideChar(true)]
        string GetPropertyNameFromId(
    DS.OID PropertyInfoId);


        [FromIdlNameAttribute("GetPropertyNameFromTagId")]
        [return: StringValue()][return: WideChar(true)]
        string GetPropertyNameFromTagId(
    short PropertyId);


        /// <summary>
        /// Read-write attribute holding the OID of a property definition, sent as _get_ and _set_
        /// operations.
        /// </summary>
        [FromIdlNameAttribute("DisplayPropertyInfoId")]
        DS.OID DisplayPropertyInfoId
        {
            [FromIdlNameAttribute("_get_DisplayPropertyInfoId")]
            get;
            [FromIdlNameAttribute("_set_DisplayPropertyInfoId")]
            set;
        }

        /// <summary>
        /// Readonly here; this interface offers no way to change ContainerTag.
        /// </summary>
        [FromIdlNameAttribute("ContainerTag")]
        DS.TPropertyTag ContainerTag
        {
            [FromIdlNameAttribute("_get_ContainerTag")]
            get;
        }

        /// <summary>
        /// Opens this category's icon directly. ICategoriesManager.OpenCategoryIcon reaches the
        /// same kind of stream by category name.
        /// </summary>
        [FromIdlNameAttribute("OpenIcon")]
        DS.IStreamIterator OpenIcon(
    DS.IObject_package.PropertyAccessMode mode);

    }
#endregion IDL-to-C# Adapter
#endregion Interface
}
