/*
 * Declares a remote storable object that pairs a read-write integer Number with a read-write
 * UserId wide string.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IReservedNumber
  
  
  /// <summary>Interface mapping for IDL interface 'IReservedNumber'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IReservedNumber:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IReservedNumber : CallaTia.INameableCommentableStorable {
    
    /// <summary>
    /// Number maps to an IDL long, which is a 32-bit C# int.
    /// </summary>
    [FromIdlNameAttribute("Number")]
    int Number {
      [FromIdlNameAttribute("_get_Number")]
      get;

      [FromIdlNameAttribute("_set_Number")]
      set;
    }

    /// <summary>
    /// UserId carries the wstring mapping on the property and on both accessors, through the return
    /// and param targets.
    /// </summary>
    [FromIdlNameAttribute("UserId")]
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    string UserId {
      [FromIdlNameAttribute("_get_UserId")]
      [return: StringValueAttribute()]
      [return: WideCharAttribute(true)]
      get;

      [FromIdlNameAttribute("_set_UserId")]
      [param: StringValueAttribute()]
      [param: WideCharAttribute(true)]
      set;
    }
  }
  #endregion
  #endregion
}
