/*
 * Declares the remote entry point for opening folders: any folder by location string, or the
 * system dictionaries folder either directly or by a name argument. It derives only from
 * IIdlEntity, so it has no name or storage members of its own.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IFoldersManager
  
  
  /// <summary>Interface mapping for IDL interface 'IFoldersManager'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IFoldersManager:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IFoldersManager : Ch.Elca.Iiop.Idl.IIdlEntity {
    
    [FromIdlNameAttribute("OpenFolder")]
    CallaTia.IFolder OpenFolder([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
    
    [FromIdlNameAttribute("OpenSystemDictionariesFolder")]
    CallaTia.IFolder OpenSystemDictionariesFolder();
    
    [FromIdlNameAttribute("OpenSystemDictionariesFolderByName")]
    CallaTia.IFolder OpenSystemDictionariesFolderByName([WideCharAttribute(true)] [StringValueAttribute()] string Name);
  }
  #endregion
  #endregion
}
