/*
 * Declares a remote, nameable and storable script whose body is reached only through a stream
 * iterator.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IScript
  
  
  /// <summary>Interface mapping for IDL interface 'IScript'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IScript:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IScript : CallaTia.INameableCommentableStorable {
    
    /// <summary>
    /// The caller picks the AccessMode argument, of type DS.IObject_package.PropertyAccessMode,
    /// when it asks for the iterator.
    /// </summary>
    [FromIdlNameAttribute("GetScriptBodyStreamIterator")]
    DS.IStreamIterator GetScriptBodyStreamIterator(DS.IObject_package.PropertyAccessMode AccessMode);
  }
  #endregion
  #endregion
}
