/*
 * Declares the client-side contract of a remote CORBA object that holds enumerators, mapped
 * through IIOP.NET attributes. Callers read the listed location strings, then pass one back to
 * OpenEnumerator or DeleteEnumerator, or call CreateEnumerator with no arguments. Name, comment
 * and storage members come from INameableCommentableStorable.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IEnumeratorsDictionary
  
  
  /// <summary>Interface mapping for IDL interface 'IEnumeratorsDictionary'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IEnumeratorsDictionary:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IEnumeratorsDictionary : CallaTia.INameableCommentableStorable {
    
    /// <summary>
    /// This attribute is read-only. WideChar together with StringValue maps each element as an IDL
    /// wstring, and a sequence bound of 0 makes the sequence unbounded.
    /// </summary>
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("EnumeratorLocationStrings")]
    string[] EnumeratorLocationStrings {
      [FromIdlNameAttribute("_get_EnumeratorLocationStrings")]
      [return: StringValueAttribute()]
      [return: WideCharAttribute(true)]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
    
    /// <summary>
    /// Each location string comes paired with a name in a TLocationStringAndName record, all in one
    /// call.
    /// </summary>
    [IdlSequenceAttribute(((long)(0)))]
    [FromIdlNameAttribute("EnumeratorLocationStringsAndNames")]
    CallaTia.TLocationStringAndName[] EnumeratorLocationStringsAndNames {
      [FromIdlNameAttribute("_get_EnumeratorLocationStringsAndNames")]
      [return: IdlSequenceAttribute(((long)(0)))]
      get;
    }
    
    [FromIdlNameAttribute("OpenEnumerator")]
    CallaTia.IEnumerator OpenEnumerator([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);
    
    [FromIdlNameAttribute("CreateEnumerator")]
    CallaTia.IEnumerator CreateEnumerator();
    
    [FromIdlNameAttribute("DeleteEnumerator")]
    void DeleteEnumerator([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);
  }
  #endregion
  #endregion
}
