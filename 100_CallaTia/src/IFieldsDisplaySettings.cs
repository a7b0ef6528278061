/*
 * Describes a remote, nameable and storable set of field display settings that refers to field
 * descriptions by location string. Callers read the referenced location strings or the
 * TInformation records, add or remove a reference by location string, and open a referenced
 * IDocumentFieldDescription. Every string argument and result crosses the wire as an IDL wstring.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IFieldsDisplaySettings
  
  
  /// <summary>Interface mapping for IDL interface 'IFieldsDisplaySettings'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IFieldsDisplaySettings:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IFieldsDisplaySettings : CallaTia.INameableCommentableStorable {
    
    /// <summary>
    /// The element type TInformation is declared in the IDocumentFieldDescription_package
    /// namespace, and the bound of 0 makes the sequence unbounded.
    /// </summary>
    [FromIdlNameAttribute("FieldDescriptionsInformation")]
    [IdlSequenceAttribute(((long)(0)))]
    CallaTia.IDocumentFieldDescription_package.TInformation[] FieldDescriptionsInformation {
      [FromIdlNameAttribute("_get_FieldDescriptionsInformation")]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
    
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("FieldDescriptionLocationStrings")]
    string[] FieldDescriptionLocationStrings {
      [FromIdlNameAttribute("_get_FieldDescriptionLocationStrings")]
      [return: WideCharAttribute(true)]
      [return: StringValueAttribute()]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
    
    /// <summary>
    /// Adding and removing are separate IDL operations mapped to void, so a failure can only reach
    /// the caller as a CORBA exception.
    /// </summary>
    [FromIdlNameAttribute("AddFieldDescriptionReference")]
    void AddFieldDescriptionReference([StringValueAttribute()] [WideCharAttribute(true)] string FieldDescriptionLocationString);
    
    [FromIdlNameAttribute("OpenDocumentFieldDescription")]
    CallaTia.IDocumentFieldDescription OpenDocumentFieldDescription([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);
    
    [FromIdlNameAttribute("RemoveDocumentFieldDescriptionReference")]
    void RemoveDocumentFieldDescriptionReference([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);
  }
  #endregion
  #endregion
}
