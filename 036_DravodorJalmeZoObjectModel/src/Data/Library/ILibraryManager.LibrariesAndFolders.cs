using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ObjectModel.Data.Library
{
  /// <summary>
  /// Creates and renames libraries, dictionaries and folders together with their categories.
  /// </summary>
  public interface ILibraryManager
  {
    /// <summary>
    /// Get list of OIDs of library objects
    /// </summary>
    OID[] LibraryOIDs { get; }
    
    /// <summary>
    /// Create new dictionary
    /// </summary>
    OID CreateDictionary(OID libraryOID, string dictionaryName, bool createCategory);

    /// <summary>
    /// Create new dictionary category
    /// </summary>
    OID CreateDictionaryCategory(OID libraryOID, string dictionaryName, byte[]icon);

    /// <summary>
    /// Create new folder category
    /// </summary>
    /// <param name="addLinkOnCategoryUserCreatableFolder">If 'true' then added kind folder link on brevious category in chain kind folder categories </param>
    OID CreateFolderCategory(OID libraryOID, string folderName, OID containedCategoryOID, bool addLinkOnCategoryUserCreatableFolder);

    /// <summary>
    /// Rename folder category
    /// </summary>
    void RenameFolderCategory(OID folderTypeOID, string name);

    /// <summary>
    /// Create new folder, after this method just created folder must be selected
    /// </summary>
    OID CreateFolder(OID libraryOID, string folderName, bool createCategory, OID containedCategoryOID, bool addLinkOnCategoryUserCreatableFolder);
    /// <summary>
    /// This overload reuses an existing folder category instead of creating one.
    /// </summary>
    OID CreateFolder(OID libraryOID, string folderName, OID folderCategoryOID);

    /// <summary>
    /// This returns the OID of the new category that the dictionary is moved to.
    /// </summary>
    OID UpdateDictionaryToNewCategory(IObjectHolder dictionary, OID libraryOID, byte[] icon);

    void RenameDictionary(IObjectHolder dictionary, string name);

    /// <summary>
    /// Create new library with new library category
    /// </summary>
    OID UpdateLibraryToNewCategory(IObjectHolder library, byte[] icon);

    /// <summary>
    /// Renaming a library does not change its OID.
    /// </summary>
    void RenameLibrary(IObjectHolder library, string name);
    /// <summary>
    /// The OID is passed with the name, so the check can tell one library from another of the same
    /// name.
    /// </summary>
    bool IsLibraryExist(string name, OID libraryOID);
    /// <summary>
    /// Dictionary names are checked within the given library.
    /// </summary>
    bool IsDicitionaryExist(string dictionaryName, OID libraryOID);
  }
}
