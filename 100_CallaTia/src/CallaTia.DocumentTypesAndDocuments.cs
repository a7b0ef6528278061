/*
 * Declares the CORBA interfaces, mapped through IIOP.NET attributes, that a client uses to work
 * with CallaTia document types, templates, field descriptions, document collections and
 * enumerators. Each interface carries a repository ID, and each member carries its IDL name, so a
 * call on a proxy goes over the wire as the IDL operation, for example _get_Number rather than the
 * .NET property getter. Objects are addressed by location strings. The listing properties return
 * those strings, or string and name pairs, Open methods turn one string into an object reference,
 * and Delete methods take the same string. IDocumentType extends IDocumentTemplateCollection, so a
 * document type reference also exposes the template operations.
 */
using System;

using Ch.Elca.Iiop.Idl;
		
namespace CallaTia {
  /// <summary>
  /// The repository ID has to match the server's IDL exactly, including the 1.0 suffix, because
  /// CORBA uses it to type-check and narrow object references. Renaming the .NET interface is
  /// harmless, but editing this string breaks interoperability.
  /// </summary>
  [RepositoryIDAttribute("IDL:CallaTia/IDocumentTemplate:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
  public interface IDocumentTemplate : DS.IStorable, INameable, FD.XInterface, IIdlEntity {
    /// <summary>
    /// WideChar(false) marshals this value as a narrow IDL string, while the other strings in this
    /// file go out as wstring. Flipping the flag changes the wire type, so it must stay in step
    /// with the server's IDL.
    /// </summary>
    [FromIdlNameAttribute("DocumentTemplateId")]
    [StringValue]
    [WideChar(false)]
    System.String DocumentTemplateId { [FromIdlNameAttribute("_get_DocumentTemplateId")] [return: StringValue] [return: WideChar(false)] get; [FromIdlNameAttribute("_set_DocumentTemplateId")] [param: WideChar(false)] [param: StringValue] set; }
    /// <summary>
    /// Each property here maps to a pair of IDL attribute operations, _get_ and _set_, so every
    /// read or assignment is a separate remote call.
    /// </summary>
    [FromIdlNameAttribute("SubdocumentsType")]
    [StringValue]
    [WideChar(true)]
    System.String SubdocumentsType { [FromIdlNameAttribute("_get_SubdocumentsType")] [return: StringValue] [return: WideChar(true)] get; [FromIdlNameAttribute("_set_SubdocumentsType")] [param: StringValue] [param: WideChar(true)] set; }
    /// <summary>
    /// The access mode is supplied on each call, and the body is reached through the returned
    /// iterator reference rather than passed back as a value.
    /// </summary>
    [FromIdlNameAttribute("GetBodyStreamIterator")]
    DS.IStreamIterator GetBodyStreamIterator(DS.IObject_package.PropertyAccessMode AccessMode);
  }}

namespace CallaTia {
  /// <summary>
  /// Inherits only IIdlEntity, unlike the other interfaces here, and IDocumentType reuses these
  /// members through inheritance.
  /// </summary>
  [RepositoryIDAttribute("IDL:CallaTia/IDocumentTemplateCollection:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
  public interface IDocumentTemplateCollection : IIdlEntity {
    /// <summary>
    /// Takes no arguments and returns only the new template reference, so the new template's
    /// location string does not come back from this call.
    /// </summary>
    [FromIdlNameAttribute("CreateDocumentTemplate")]
    IDocumentTemplate CreateDocumentTemplate();
    /// <summary>
    /// Expects a location string of the kind listed in DocumentTemplateLocationStrings. Delete
    /// below takes the same key.
    /// </summary>
    [FromIdlNameAttribute("OpenDocumentTemplate")]
    IDocumentTemplate OpenDocumentTemplate(
      [StringValue, WideChar(true)] System.String LocationString
    );
    [FromIdlNameAttribute("DeleteDocumentTemplate")]
    void DeleteDocumentTemplate(
      [StringValue, WideChar(true)] System.String LocationString
    );
    /// <summary>
    /// IdlSequence(0L) marks an unbounded sequence, so the array can be of any length, including
    /// empty. Each read of the property is a remote call that returns a fresh array, so copy it to
    /// a local variable before looping instead of indexing the property on every pass.
    /// </summary>
    [FromIdlNameAttribute("DocumentTemplateLocationStrings")]
    [IdlSequence(0L)]
    [StringValue]
    [WideChar(true)]
    System.String[] DocumentTemplateLocationStrings { [FromIdlNameAttribute("_get_DocumentTemplateLocationStrings")] [return: StringValue] [return: WideChar(true)] [return: IdlSequence(0L)] get; }
    /// <summary>
    /// Returns each template's location paired with its name in one call, which saves opening every
    /// template just to show its name.
    /// </summary>
    [FromIdlNameAttribute("DocumentTemplateLocationStringsAndNames")]
    [IdlSequence(0L)]
    TLocationStringAndName[] DocumentTemplateLocationStringsAndNames { [FromIdlNameAttribute("_get_DocumentTemplateLocationStringsAndNames")] [return: IdlSequence(0L)] get; }
  }}

namespace CallaTia {
  /// <summary>
  /// Combines naming, commenting and storage with the template collection operations. The
  /// repository ID rules described for IDocumentTemplate apply here as well.
  /// </summary>
  [RepositoryIDAttribute("IDL:CallaTia/IDocumentType:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
  public interface IDocumentType : INameableCommentableStorable, CallaTia.IDocumentTemplateCollection, FD.XInterface, IIdlEntity {
    /// <summary>
    /// IDocumentTypesDictionary.OpenDocumentTypeByDocumentClass takes this same value, so a change
    /// here changes how the type is found through that call.
    /// </summary>
    [FromIdlNameAttribute("DocumentClass")]
    [StringValue]
    [WideChar(true)]
    System.String DocumentClass { [FromIdlNameAttribute("_get_DocumentClass")] [return: StringValue] [return: WideChar(true)] get; [FromIdlNameAttribute("_set_DocumentClass")] [param: StringValue] [param: WideChar(true)] set; }
    /// <summary>
    /// These three flags are plain IDL booleans. Each get or set is its own round trip, so setting
    /// all three costs three remote calls.
    /// </summary>
    [FromIdlNameAttribute("DocumentHistoryEnabled")]
    System.Boolean DocumentHistoryEnabled { [FromIdlNameAttribute("_get_DocumentHistoryEnabled")] get; [FromIdlNameAttribute("_set_DocumentHistoryEnabled")] set; }
    [FromIdlNameAttribute("DocumentRegistrationEnabled")]
    System.Boolean DocumentRegistrationEnabled { [FromIdlNameAttribute("_get_DocumentRegistrationEnabled")] get; [FromIdlNameAttribute("_set_DocumentRegistrationEnabled")] set; }
    [FromIdlNameAttribute("DocumentAttachedFilesControlEnabled")]
    System.Boolean DocumentAttachedFilesControlEnabled { [FromIdlNameAttribute("_get_DocumentAttachedFilesControlEnabled")] get; [FromIdlNameAttribute("_set_DocumentAttachedFilesControlEnabled")] set; }
    /// <summary>
    /// Follows the same per-call access mode and iterator pattern as
    /// IDocumentTemplate.GetBodyStreamIterator, applied to the script body.
    /// </summary>
    [FromIdlNameAttribute("GetScriptBodyStreamIterator")]
    DS.IStreamIterator GetScriptBodyStreamIterator(DS.IObject_package.PropertyAccessMode AccessMode);
    [FromIdlNameAttribute("CreateDocumentFieldDescription")]
    IDocumentFieldDescription CreateDocumentFieldDescription();
    /// <summary>
    /// Takes the location string of an existing field description and returns nothing. The caller
    /// has to read the listing properties afterwards to find the added entry.
    /// </summary>
    [FromIdlNameAttribute("AddDocumentFieldDescriptionCopy")]
    void AddDocumentFieldDescriptionCopy(
      [StringValue, WideChar(true)] System.String FieldDescriptionLocationString
    );
    [FromIdlNameAttribute("OpenDocumentFieldDescription")]
    IDocumentFieldDescription OpenDocumentFieldDescription(
      [WideChar(true), StringValue] System.String LocationString
    );
    /// <summary>
    /// This method and the four after it convert between the three keys a field description has:
    /// location string, field name and property tag. Any one of them can be turned into another
    /// without opening the description.
    /// </summary>
    [FromIdlNameAttribute("GetDocumentFieldDescriptionLocationStringByPropertyTag")]
    [return: StringValue]
    [return: WideChar(true)]
    System.String GetDocumentFieldDescriptionLocationStringByPropertyTag(DS.TPropertyTag Tag);
    [FromIdlNameAttribute("GetDocumentFieldDescriptionLocationStringByName")]
    [return: StringValue]
    [return: WideChar(true)]
    System.String GetDocumentFieldDescriptionLocationStringByName(
      [WideChar(true), StringValue] System.String FieldName
    );
    [FromIdlNameAttribute("GetDocumentFieldDescriptionNameByPropertyTag")]
    [return: WideChar(true)]
    [return: StringValue]
    System.String GetDocumentFieldDescriptionNameByPropertyTag(DS.TPropertyTag Tag);
    [FromIdlNameAttribute("GetDocumentFieldDescriptionPropertyTagByLocationString")]
    DS.TPropertyTag GetDocumentFieldDescriptionPropertyTagByLocationString(
      [StringValue, WideChar(true)] System.String LocationString
    );
    [FromIdlNameAttribute("GetDocumentFieldDescriptionPropertyTagByName")]
    DS.TPropertyTag GetDocumentFieldDescriptionPropertyTagByName(
      [StringValue, WideChar(true)] System.String FieldName
    );
    [FromIdlNameAttribute("DeleteDocumentFieldDescription")]
    void DeleteDocumentFieldDescription(
      [WideChar(true), StringValue] System.String LocationString
    );
    /// <summary>
    /// Unbounded sequence, re-fetched on every read. Use it together with
    /// OpenDocumentFieldDescription and DeleteDocumentFieldDescription, which take these strings.
    /// </summary>
    [FromIdlNameAttribute("DocumentFieldDescriptionLocationStrings")]
    [IdlSequence(0L)]
    [WideChar(true)]
    [StringValue]
    System.String[] DocumentFieldDescriptionLocationStrings { [FromIdlNameAttribute("_get_DocumentFieldDescriptionLocationStrings")] [return: StringValue] [return: IdlSequence(0L)] [return: WideChar(true)] get; }
    [FromIdlNameAttribute("DocumentFieldDescriptionLocationStringsAndNames")]
    [IdlSequence(0L)]
    TLocationStringAndName[] DocumentFieldDescriptionLocationStringsAndNames { [FromIdlNameAttribute("_get_DocumentFieldDescriptionLocationStringsAndNames")] [return: IdlSequence(0L)] get; }
    /// <summary>
    /// Pairs with OpenFieldsCardSettings, which, like the body methods, hands back an iterator
    /// reference for a given access mode.
    /// </summary>
    [FromIdlNameAttribute("PublicFieldsCardSettings")]
    System.Boolean PublicFieldsCardSettings { [FromIdlNameAttribute("_get_PublicFieldsCardSettings")] get; [FromIdlNameAttribute("_set_PublicFieldsCardSettings")] set; }
    [FromIdlNameAttribute("OpenFieldsCardSettings")]
    DS.IStreamIterator OpenFieldsCardSettings(DS.IObject_package.PropertyAccessMode AccessMode);
    /// <summary>
    /// CORBA sequences travel by value, so editing an element of the array returned by the getter
    /// changes nothing remotely. The whole array has to be assigned back through the setter, which
    /// replaces it in one call.
    /// </summary>
    [FromIdlNameAttribute("DocumentFieldDescriptionsInformation")]
    [IdlSequence(0L)]
    CallaTia.IDocumentFieldDescription_package.TInformation[] DocumentFieldDescriptionsInformation { [FromIdlNameAttribute("_get_DocumentFieldDescriptionsInformation")] [return: IdlSequence(0L)] get; [FromIdlNameAttribute("_set_DocumentFieldDescriptionsInformation")] [param: IdlSequence(0L)] set; }
    /// <summary>
    /// The Information struct also crosses the wire by value. Modify a local copy and assign the
    /// whole struct back for the change to take effect.
    /// </summary>
    [FromIdlNameAttribute("Information")]
    CallaTia.IDocumentType_package.TInformation Information { [FromIdlNameAttribute("_get_Information")] get; [FromIdlNameAttribute("_set_Information")] set; }
  }}

namespace CallaTia {
  /// <summary>
  /// Holds the document types: create, open by location, class or name, delete, and list.
  /// </summary>
  [RepositoryIDAttribute("IDL:CallaTia/IDocumentTypesDictionary:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
  public interface IDocumentTypesDictionary : INameableCommentableStorable, FD.XInterface, IIdlEntity {
    [FromIdlNameAttribute("CreateDocumentType")]
    IDocumentType CreateDocumentType();
    [FromIdlNameAttribute("OpenDocumentType")]
    IDocumentType OpenDocumentType(
      [StringValue, WideChar(true)] System.String LocationString
    );
    /// <summary>
    /// Looks a type up by its DocumentClass value instead of its location string.
    /// </summary>
    [FromIdlNameAttribute("OpenDocumentTypeByDocumentClass")]
    IDocumentType OpenDocumentTypeByDocumentClass(
      [WideChar(true), StringValue] System.String DocumentClass
    );
    /// <summary>
    /// Looks a type up by its name. The name comes from the naming members IDocumentType inherits.
    /// </summary>
    [FromIdlNameAttribute("OpenDocumentTypeByName")]
    IDocumentType OpenDocumentTypeByName(
      [WideChar(true), StringValue] System.String DocumentTypeName
    );
    [FromIdlNameAttribute("DeleteDocumentType")]
    void DeleteDocumentType(
      [StringValue, WideChar(true)] System.String LocationString
    );
    [FromIdlNameAttribute("DocumentTypeLocationStrings")]
    [IdlSequence(0L)]
    [WideChar(true)]
    [StringValue]
    System.String[] DocumentTypeLocationStrings { [FromIdlNameAttribute("_get_DocumentTypeLocationStrings")] [return: StringValue] [return: WideChar(true)] [return: IdlSequence(0L)] get; }
    [FromIdlNameAttribute("DocumentTypeLocationStringsAndNames")]
    [IdlSequence(0L)]
    TLocationStringAndName[] DocumentTypeLocationStringsAndNames { [FromIdlNameAttribute("_get_DocumentTypeLocationStringsAndNames")] [return: IdlSequence(0L)] get; }
    /// <summary>
    /// Filters by an Int32 search priority and returns the same location and name pairs as
    /// DocumentTypeLocationStringsAndNames. The result can be empty.
    /// </summary>
    [FromIdlNameAttribute("GetDocumentTypeLocationStringsAndNamesBySearchPriority")]
    [return: IdlSequence(0L)]
    TLocationStringAndName[] GetDocumentTypeLocationStringsAndNamesBySearchPriority(
      System.Int32 SearchPriority
    );
  }}

namespace CallaTia {
  /// <summary>
  /// Exposes only a read-only property tag, which is fetched remotely on each read.
  /// </summary>
  [RepositoryIDAttribute("IDL:CallaTia/IDocumentTypesManager:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
  public interface IDocumentTypesManager : IIdlEntity {
    [FromIdlNameAttribute("DocumentTypeDocumentClassPropertyTag")]
    DS.TPropertyTag DocumentTypeDocumentClassPropertyTag { [FromIdlNameAttribute("_get_DocumentTypeDocumentClassPropertyTag")] get; }
  }}

namespace CallaTia {
  /// <summary>
  /// Documents are created against a document type, given by location string or by name, and are
  /// otherwise addressed by their own location strings.
  /// </summary>
  [RepositoryIDAttribute("IDL:CallaTia/IDocumentsCollection:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
  public interface IDocumentsCollection : IIdlEntity, FD.XInterface {
    /// <summary>
    /// The argument is a document type's location string, for example one taken from
    /// CreatableDocumentTypeLocationStrings, not a document's location.
    /// </summary>
    [FromIdlNameAttribute("CreateDocument")]
    IDocument CreateDocument(
      [StringValue, WideChar(true)] System.String DocumentTypeLocationString
    );
    [FromIdlNameAttribute("CreateDocumentByName")]
    IDocument CreateDocumentByName(
      [WideChar(true), StringValue] System.String DocumentTypeName
    );
    /// <summary>
    /// Reference and copy are separate operations with separate singular and sequence forms. Each
    /// plural form takes an unbounded sequence and sends all the strings in one remote call.
    /// </summary>
    [FromIdlNameAttribute("AddDocumentReference")]
    void AddDocumentReference(
      [WideChar(true), StringValue] System.String DocumentLocationString
    );
    [FromIdlNameAttribute("AddDocumentReferences")]
    void AddDocumentReferences(
      [StringValue, WideChar(true), IdlSequence(0L)] System.String[] DocumentLocationStrings
    );
    [FromIdlNameAttribute("AddDocumentCopy")]
    void AddDocumentCopy(
      [StringValue, WideChar(true)] System.String DocumentLocationString
    );
    [FromIdlNameAttribute("AddDocumentCopies")]
    void AddDocumentCopies(
      [WideChar(true), StringValue, IdlSequence(0L)] System.String[] DocumentLocationStrings
    );
    [FromIdlNameAttribute("OpenDocument")]
    IDocument OpenDocument(
      [StringValue, WideChar(true)] System.String DocumentLocationString
    );
    [FromIdlNameAttribute("DeleteDocument")]
    void DeleteDocument(
      [WideChar(true), StringValue] System.String DocumentLocationString
    );
    /// <summary>
    /// Sends the whole sequence of locations in one call, in place of calling DeleteDocument once
    /// per item.
    /// </summary>
    [FromIdlNameAttribute("DeleteDocuments")]
    void DeleteDocuments(
      [IdlSequence(0L), WideChar(true), StringValue] System.String[] DocumentLocationStrings
    );
    /// <summary>
    /// The by-type variant below narrows the table to the document types whose location strings are
    /// passed in the sequence.
    /// </summary>
    [FromIdlNameAttribute("GetDocumentContainerTable")]
    DS.IContainerTable GetDocumentContainerTable();
    [FromIdlNameAttribute("GetDocumentContainerTableByDocumentType")]
    DS.IContainerTable GetDocumentContainerTableByDocumentType(
      [WideChar(true), StringValue, IdlSequence(0L)] System.String[] RequiredDocumentTypeLocationStrings
    );
    /// <summary>
    /// This list, its name pairs, and the Add, Open and Remove methods below all use document type
    /// location strings as keys.
    /// </summary>
    [FromIdlNameAttribute("CreatableDocumentTypeLocationStrings")]
    [WideChar(true)]
    [StringValue]
    [IdlSequence(0L)]
    System.String[] CreatableDocumentTypeLocationStrings { [FromIdlNameAttribute("_get_CreatableDocumentTypeLocationStrings")] [return: WideChar(true)] [return: StringValue] [return: IdlSequence(0L)] get; }
    [FromIdlNameAttribute("CreatableDocumentTypeLocationStringsAndNames")]
    [IdlSequence(0L)]
    TLocationStringAndName[] CreatableDocumentTypeLocationStringsAndNames { [FromIdlNameAttribute("_get_CreatableDocumentTypeLocationStringsAndNames")] [return: IdlSequence(0L)] get; }
    [FromIdlNameAttribute("AddCreatableDocumentType")]
    void AddCreatableDocumentType(
      [StringValue, WideChar(true)] System.String DocumentTypeLocationString
    );
    [FromIdlNameAttribute("OpenCreatableDocumentType")]
    IDocumentType OpenCreatableDocumentType(
      [StringValue, WideChar(true)] System.String DocumentTypeLocationString
    );
    [FromIdlNameAttribute("RemoveCreatableDocumentType")]
    void RemoveCreatableDocumentType(
      [WideChar(true), StringValue] System.String DocumentTypeLocationString
    );
    /// <summary>
    /// Read-only Int32, re-read remotely on every access, so the value may change between two
    /// reads.
    /// </summary>
    [FromIdlNameAttribute("UnreadDocumentsCount")]
    System.Int32 UnreadDocumentsCount { [FromIdlNameAttribute("_get_UnreadDocumentsCount")] get; }
    [FromIdlNameAttribute("DocumentLocationStrings")]
    [WideChar(true)]
    [StringValue]
    [IdlSequence(0L)]
    System.String[] DocumentLocationStrings { [FromIdlNameAttribute("_get_DocumentLocationStrings")] [return: WideChar(true)] [return: StringValue] [return: IdlSequence(0L)] get; }
    [FromIdlNameAttribute("DocumentLocationStringsAndNames")]
    [IdlSequence(0L)]
    TLocationStringAndName[] DocumentLocationStringsAndNames { [FromIdlNameAttribute("_get_DocumentLocationStringsAndNames")] [return: IdlSequence(0L)] get; }
  }}

namespace CallaTia {
  /// <summary>
  /// Opens a document directly by its location string, without going through an
  /// IDocumentsCollection.
  /// </summary>
  [RepositoryIDAttribute("IDL:CallaTia/IDocumentsManager:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
  public interface IDocumentsManager : IIdlEntity {
    [FromIdlNameAttribute("DocumentClassPropertyTag")]
    DS.TPropertyTag DocumentClassPropertyTag { [FromIdlNameAttribute("_get_DocumentClassPropertyTag")] get; }
    [FromIdlNameAttribute("OpenDocument")]
    IDocument OpenDocument(
      [WideChar(true), StringValue] System.String DocumentLocationString
    );
  }}

namespace CallaTia {
  /// <summary>
  /// Inside the CallaTia namespace this name hides System.Collections.IEnumerator, so files that
  /// also import System.Collections must qualify whichever one they mean.
  /// </summary>
  [RepositoryIDAttribute("IDL:CallaTia/IEnumerator:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
  public interface IEnumerator : INameableCommentableStorable, FD.XInterface, IIdlEntity {
    /// <summary>
    /// Plain read-write Int32, with one remote call per get or set.
    /// </summary>
    [FromIdlNameAttribute("Number")]
    System.Int32 Number { [FromIdlNameAttribute("_get_Number")] get; [FromIdlNameAttribute("_set_Number")] set; }
    /// <summary>
    /// Priority numbers and reserved numbers each follow the same set of members: a list of
    /// location strings, a list of location and name pairs, Create with no arguments, and Open and
    /// Delete by location string.
    /// </summary>
    [FromIdlNameAttribute("PriorityNumberLocationStrings")]
    [IdlSequence(0L)]
    [WideChar(true)]
    [StringValue]
    System.String[] PriorityNumberLocationStrings { [FromIdlNameAttribute("_get_PriorityNumberLocationStrings")] [return: IdlSequence(0L)] [return: StringValue] [return: WideChar(true)] get; }
    [FromIdlNameAttribute("PriorityNumberLocationStringsAndNames")]
    [IdlSequence(0L)]
    TLocationStringAndName[] PriorityNumberLocationStringsAndNames { [FromIdlNameAttribute("_get_PriorityNumberLocationStringsAndNames")] [return: IdlSequence(0L)] get; }
    [FromIdlNameAttribute("CreatePriorityNumber")]
    IPriorityNumber CreatePriorityNumber();
    [FromIdlNameAttribute("OpenPriorityNumber")]
    IPriorityNumber OpenPriorityNumber(
      [StringValue, WideChar(true)] System.String LocationString
    );
    [FromIdlNameAttribute("DeletePriorityNumber")]
    void DeletePriorityNumber(
      [StringValue, WideChar(true)] System.String LocationString
    );
    /// <summary>
    /// Unbounded sequence that is fetched again on each read. Its strings are the keys
    /// OpenReservedNumber and DeleteReservedNumber take.
    /// </summary>
    [FromIdlNameAttribute("ReservedNumberLocationStrings")]
    [IdlSequence(0L)]
    [WideChar(true)]
    [StringValue]
    System.String[] ReservedNumberLocationStrings { [FromIdlNameAttribute("_get_ReservedNumberLocationStrings")] [return: WideChar(true)] [return: StringValue] [return: IdlSequence(0L)] get; }
    [FromIdlNameAttribute("ReservedNumberLocationStringsAndNames")]
    [IdlSequence(0L)]
    TLocationStringAndName[] ReservedNumberLocationStringsAndNames { [FromIdlNameAttribute("_get_ReservedNumberLocationStringsAndNames")] [return: IdlSequence(0L)] get; }
    [FromIdlNameAttribute("CreateReservedNumber")]
    IReservedNumber CreateReservedNumber();
    [FromIdlNameAttribute("OpenReservedNumber")]
    IReservedNumber OpenReservedNumber(
      [StringValue, WideChar(true)] System.String LocationString
    );
    [FromIdlNameAttribute("DeleteReservedNumber")]
    void DeleteReservedNumber(
      [StringValue, WideChar(true)] System.String LocationString
    );
  }}
