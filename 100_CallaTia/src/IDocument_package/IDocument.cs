using System;
using Ch.Elca.Iiop.Idl;

namespace CallaTia.IDocument_package {
  #region Enumeration IDocument.TFieldValueType
  #region IDL enum IDocument/TFieldValueType
  
  /// <summary>Enum mapping for IDL enum 'TFieldValueType'.</summary>
  [IdlEnumAttribute()]
  [RepositoryIDAttribute("IDL:CallaTia/IDocument/TFieldValueType:1.0")]
  [SerializableAttribute()]
  public enum TFieldValueType {
    
    /// <summary>Specifies that the value of the field is a simple one</summary>
    eSimpleValue,
    
    /// <summary>Indicates that the field contains subdocuments</summary>
    eSubdocumentsValue,

    /// <summary>Indicates that the field contains document references</summary>
    eDocumentRefsValue,
  }
  #endregion
  #endregion
}
