using System;
using Ch.Elca.Iiop.Idl;

namespace CallaTia.IDocumentFieldDescription_package {
  #region Enum Type
  #region IDL enum TType
  
  /// <summary>Enum mapping for IDL enum 'TType'.</summary>
  [IdlEnumAttribute()]
  [RepositoryIDAttribute("IDL:CallaTia/IDocumentFieldDescription/TType:1.0")]
  [SerializableAttribute()]
  public enum TType {
    /// <summary>Corresponds to IDL enum literal 'eEdit'</summary>
    eEdit,
    
    /// <summary>Corresponds to IDL enum literal 'eTextMultiLine'</summary>
    eTextMultiLine,
    
    /// <summary>Corresponds to IDL enum literal 'eDate'</summary>
    eDate,
    
    /// <summary>Corresponds to IDL enum literal 'eTime'</summary>
    eTime,
    
    /// <summary>Corresponds to IDL enum literal 'eDateTime'</summary>
    eDateTime,
    
    /// <summary>Corresponds to IDL enum literal 'eLong'</summary>
    eLong,
    
    /// <summary>Corresponds to IDL enum literal 'eDouble'</summary>
    eDouble,
    
    /// <summary>Corresponds to IDL enum literal 'eCurrency'</summary>
    eCurrency,
    
    /// <summary>Corresponds to IDL enum literal 'eBoolean'</summary>
    eBoolean,
    
    /// <summary>Corresponds to IDL enum literal 'eDictionary'</summary>
    eDictionary,
    
    /// <summary>Corresponds to IDL enum literal 'eAction'</summary>
    eAction,
    
    /// <summary>Corresponds to IDL enum literal 'eBinaryString'</summary>
    eBinaryString,
    
    /// <summary>Corresponds to IDL enum literal 'eBinaryStringMV'</summary>
    eBinaryStringMV,
    
    /// <summary>Corresponds to IDL enum literal 'eEditMV'</summary>
    eEditMV,
    
    /// <summary>Corresponds to IDL enum literal 'eDateMV'</summary>
    eDateMV,
    
    /// <summary>Corresponds to IDL enum literal 'eTimeMV'</summary>
    eTimeMV,
    
    /// <summary>Corresponds to IDL enum literal 'eDateTimeMV'</summary>
    eDateTimeMV,
    
    /// <summary>Corresponds to IDL enum literal 'eLongMV'</summary>
    eLongMV,
    
    /// <summary>Corresponds to IDL enum literal 'eDoubleMV'</summary>
    eDoubleMV,
    
    /// <summary>Corresponds to IDL enum literal 'eCurrencyMV'</summary>
    eCurrencyMV,
    
    /// <summary>Corresponds to IDL enum literal 'eDictionaryMV'</summary>
    eDictionaryMV,
    
    /// <summary>Corresponds to IDL enum literal 'eSubdocuments'</summary>
    eSubdocuments,
    
    /// <summary>Corresponds to IDL enum literal 'eDocumentReferences'</summary>
    eDocumentReferences,
    
    /// <summary>Corresponds to IDL enum literal 'eParentDocumentType'</summary>
    eParentDocumentType,
    
    /// <summary>Corresponds to IDL enum literal 'eTimeSpan'</summary>
    eTimeSpan,
    
    /// <summary>Corresponds to IDL enum literal 'eInformationSize'</summary>
    eInformationSize,

    /// <summary>Corresponds to IDL enum literal 'eCustom'</summary>
    eCustom,
  }
  #endregion
  #endregion
}
