/*
 * Declares a remote, nameable and storable object that holds one read-write integer Number.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IPriorityNumber
  
  
  /// <summary>Interface mapping for IDL interface 'IPriorityNumber'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IPriorityNumber:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IPriorityNumber : CallaTia.INameableCommentableStorable {
    
    /// <summary>
    /// Number is an IDL long, mapped to a 32-bit C# int, and it is read and written through
    /// _get_Number and _set_Number.
    /// </summary>
    [FromIdlNameAttribute("Number")]
    int Number {
      [FromIdlNameAttribute("_get_Number")]
      get;

      [FromIdlNameAttribute("_set_Number")]
      set;
    }
  }
  #endregion
  #endregion
}
