/*
 * Declares the remote entry point for settings. It opens the caller's own settings with no
 * argument, or another user's settings chosen by a UserId wstring.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IUserSettingsManager
  
  
  /// <summary>Interface mapping for IDL interface 'IUserSettingsManager'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IUserSettingsManager:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IUserSettingsManager : Ch.Elca.Iiop.Idl.IIdlEntity {
    
    [FromIdlNameAttribute("OpenCurrentUserSettings")]
    CallaTia.IUserSettings OpenCurrentUserSettings();
    
    /// <summary>
    /// UserId here has the same wstring mapping as IReservedNumber.UserId.
    /// </summary>
    [FromIdlNameAttribute("OpenUserSettings")]
    CallaTia.IUserSettings OpenUserSettings([StringValueAttribute()] [WideCharAttribute(true)] string UserId);
  }
  #endregion
  #endregion
}
