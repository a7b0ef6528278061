/*
 * Remote service for managing categories. It lists their names and OIDs; opens, creates and
 * removes categories; and resolves property names or short tag ids into PropertyInfoDescription
 * records or TPropertyTag values. OpenCategory and both Create operations return ICategory object
 * references, and further edits of a category go through those. Names are marshalled as wstrings,
 * so non-ASCII names cross the wire intact.
 */
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop;
using omg.org.CORBA;

namespace DS {
#region Interface
#region IDL-to-C# Adapter
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    [RepositoryIDAttribute("IDL:DS/ICategoriesManager:1.0")] 
    public interface ICategoriesManager : Ch.Elca.Iiop.Idl.IIdlEntity {
        [FromIdlNameAttribute("GetCategoryIdByName")]
        DS.OID GetCategoryIdByName(
    [StringValue()][WideChar(true)]string sCategoryName);


        /// <summary>
        /// Takes property ids as short, the same width used for ContainerTagId in CreateCategory.
        /// </summary>
        [FromIdlNameAttribute("PropertyDescFromPropertyIds")]
        [return: IdlSequence(0)]
        DS.PropertyInfoDescription[] PropertyDescFromPropertyIds(
    [IdlSequence(0)]short[] seqPropertyIds);


        [FromIdlNameAttribute("PropertyDescFromPropertyNames")]
        [return: IdlSequence(0)]
        DS.PropertyInfoDescription[] PropertyDescFromPropertyNames(
    [IdlSequence(0)][StringValue()][WideChar(true)]string[] seqPropertyNames);


        /// <summary>
        /// Like PropertyDescFromPropertyNames, but it also takes a sequence of category OIDs to
        /// look the names up in.
        /// </summary>
        [FromIdlNameAttribute("CategoryPropertyDescFromPropertyNames")]
        [return: IdlSequence(0)]
        DS.PropertyInfoDescription[] CategoryPropertyDescFromPropertyNames(
    [IdlSequence(0)]DS.OID[] oidCategories, 
    [IdlSequence(0)][StringValue()][WideChar(true)]string[] seqPropertyNames);


        [FromIdlNameAttribute("CategoryNames")]
        [IdlSequence(0)][StringValue()][WideChar(true)]
        string[] CategoryNames
        {
            [FromIdlNameAttribute("_get_CategoryNames")]
            [return: StringValue()][return: WideChar(true)]
            [return: IdlSequence(0)]
            get;
        }

        [FromIdlNameAttribute("CategoryOIDs")]
        [IdlSequence(0)]
        DS.OID[] CategoryOIDs
        {
            [FromIdlNameAttribute("_get_CategoryOIDs")]
            [return: IdlSequence(0)]
            get;
        }

        [FromIdlNameAttribute("OpenCategory")]
        DS.ICategory OpenCategory(
    DS.OID CategoryID);


        [FromIdlNameAttribute("CreateCategory")]
        DS.ICategory CreateCategory(
    [StringValue()][WideChar(true)]string sCategoryName, 
    short ContainerTagId);


        /// <summary>
        /// Same as CreateCategory, except that the caller supplies the OID of the new category in
        /// oidNewCategory.
        /// </summary>
        [FromIdlNameAttribute("CreateCategoryWithOID")]
        DS.ICategory CreateCategoryWithOID(
    [StringValue()][WideChar(true)]string sCategoryName, 
    short ContainerTagId, 
    DS.OID oidNewCategory);


        /// <summary>
        /// This is the only operation in this interface that declares user exceptions,
        /// DS.AccessDenied and DS.CategoryNotExist.
        /// </summary>
        [FromIdlNameAttribute("RemoveCategory")]
        [ThrowsIdlException(typeof(DS.AccessDenied))]
        [ThrowsIdlException(typeof(DS.CategoryNotExist))]
        void RemoveCategory(
    DS.OID CategoryID);


        /// <summary>
        /// Resolves a property through both a category name and a property name.
        /// ICategory.GetPropertyTagFromName needs only the property name.
        /// </summary>
        [FromIdlNameAttribute("GetPropertyTagFromName")]
        DS.TPropertyTag GetPropertyTagFromName(
    [StringValue()][WideChar(true)]string CategoryName, 
    [StringValue()][WideChar(true)]string PropertyName);


        [FromIdlNameAttribute("GetCategoryContainerTagFromName")]
        DS.TPropertyTag GetCategoryContainerTagFromName(
    [StringValue()][WideChar(true)]string CategoryName);


        /// <summary>
        /// Returns an IStreamIterator for the named category's icon. PropertyAccessMode is passed
        /// through to choose how the stream is opened.
        /// </summary>
        [FromIdlNameAttribute("OpenCategoryIcon")]
        DS.IStreamIterator OpenCategoryIcon(
    [StringValue()][WideChar(true)]string CategoryName, 
    DS.IObject_package.PropertyAccessMode PropertyAccessMode);

    }
#endregion IDL-to-C# Adapter
#endregion Interface
}
