using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ObjectModel.Data.DocumentType
{
  /// <summary>
  /// Creates, finds and removes document types and their fields.
  /// </summary>
  public interface IDocumentTypeManager
  {
    /// <summary>
    /// With no OIDs passed, the params array is empty rather than null.
    /// </summary>
    DocumentTypeDescription[] GetDocumentTypes(params OID[] documentTypeOIDs);
    /// <summary>
    /// Fields are looked up by owning document type, unlike GetDocumentTypeFields, which looks them
    /// up by attribute OID.
    /// </summary>
    DocumentTypeFieldDescription[] GetDocumentTypeFieldsByDocumentType(OID[]documentTypeOIDs);
    OID[] ExtendedCategoriesOIDs { get; }

    /// <summary>
    /// Retrieve DocumentTypeFields object by OID
    /// </summary>
    DocumentTypeFieldDescription[] GetDocumentTypeFields(params OID[] attributesOIDs);

    /// <summary>
    /// Create new document type
    /// </summary>
    /// <param name="libraryOID">Library which must contain document type</param>
    /// <param name="createFolderInSorage">Create folder storage on creation, falsr is usual; true is resolv reinstall JalmeZo bug</param>
    /// <param name="addLinkOnCategoryUserCreatableFolder">If 'true' then added kind folder link on brevious category in chain kind folder categories</param>
    DocumentTypeDescription CreateDocumentType(CategoryDescription categoryDescription, OID libraryOID,
                                                   bool createFolderInSorage, bool addLinkOnCategoryUserCreatableFolder);

    /// <summary>
    /// Retrieve additional categories + document type category + objects OIDs
    /// </summary>
    void GetAllLinkedObjects(OID[] documentTypesOIDs, out OID[] documentTypeObjectsOIDs,
                             out OID[] objectsContanedDocumentTypesObjectsOIDs,
                             out OID[] categoriesObjectsContanedDocumentTypesObjectsOIDs);

    /// <summary>
    /// Remove DocumentTypes
    /// </summary>
    /// <param name="additionalCatigoriesOIDs">The additional categories.</param>
    void RemoveDocumentType(OID[] documentTypesOIDs, OID[] additionalCatigoriesOIDs, OID[] objectsOIDs);

    /// <summary>
    /// The OID is passed alongside the name, so the check can tell one document type from another
    /// of the same name.
    /// </summary>
    bool IsDocumentTypeExist(string Name, OID documentTypeOID);
    
    /// <summary>
    /// Create new document type fields
    /// </summary>
    /// <param name="documentTypeDescription">document type description</param>
    /// <param name="fields">property attributes</param>
    /// <returns>OIDs of new DocumentType fields</returns>
    OID[] CreateDocumentTypeFields(DocumentTypeDescription documentTypeDescription,
                                   DocumentTypeFieldDescription[] fields);

    /// <summary>
    /// Delete document type fields
    /// </summary>
    /// <param name="documentTypeDescription">document type description</param>
    /// <param name="fields">property attributes to remove</param>
    /// <returns>if can be deleted</returns>
    bool[] DeleteDocumentTypeFields(DocumentTypeDescription documentTypeDescription,
                                    DocumentTypeFieldDescription[] fields);
  
    /// <summary>
    /// This is the same name check limited to a single library, for when names need only be unique
    /// per library.
    /// </summary>
    bool IsDocumentTypeExistInLibrary(string name, OID documentTypeOID, OID libraryOID);
  }
}
