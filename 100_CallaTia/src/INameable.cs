/*
 * Declares a single read-write Name attribute for remote objects.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface INameable
  
  
  /// <summary>Interface mapping for IDL interface 'INameable'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/INameable:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface INameable : Ch.Elca.Iiop.Idl.IIdlEntity {
    
    /// <summary>
    /// The getter and setter map to the CORBA operations _get_Name and _set_Name. Through the
    /// return and param attribute targets, each is marked to carry the value as an IDL wstring.
    /// </summary>
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [FromIdlNameAttribute("Name")]
    string Name {
      [FromIdlNameAttribute("_get_Name")]
      [return: WideCharAttribute(true)]
      [return: StringValueAttribute()]
      get;

      [FromIdlNameAttribute("_set_Name")]
      [param: StringValueAttribute()]
      [param: WideCharAttribute(true)]
      set;
    }
  }
  #endregion
  #endregion
}
