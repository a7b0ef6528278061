/*
 * Declares remote, storable per-user settings that hold three folder location strings: public
 * folders root, private folders root and inbox. Each string is a read-write attribute, and each is
 * followed by an Open method that takes no arguments and returns an IFolder. It derives from
 * DS.IStorable rather than from the name-and-comment base used by the dictionaries.
 */
using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IUserSettings
  
  
  /// <summary>Interface mapping for IDL interface 'IUserSettings'.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/IUserSettings:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IUserSettings : DS.IStorable {
    
    /// <summary>
    /// Both accessors are marked as wstring on return and on param, so the value crosses the wire
    /// as wide characters in both directions.
    /// </summary>
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [FromIdlNameAttribute("PublicFoldersRootLocationString")]
    string PublicFoldersRootLocationString {
      [FromIdlNameAttribute("_get_PublicFoldersRootLocationString")]
      [return: WideCharAttribute(true)]
      [return: StringValueAttribute()]
      get;

      [FromIdlNameAttribute("_set_PublicFoldersRootLocationString")]
      [param: WideCharAttribute(true)]
      [param: StringValueAttribute()]
      set;
    }
    
    [FromIdlNameAttribute("OpenPublicFoldersRoot")]
    CallaTia.IFolder OpenPublicFoldersRoot();
    
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [FromIdlNameAttribute("PrivateFoldersRootLocationString")]
    string PrivateFoldersRootLocationString {
      [FromIdlNameAttribute("_get_PrivateFoldersRootLocationString")]
      [return: WideCharAttribute(true)]
      [return: StringValueAttribute()]
      get;

      [FromIdlNameAttribute("_set_PrivateFoldersRootLocationString")]
      [param: WideCharAttribute(true)]
      [param: StringValueAttribute()]
      set;
    }
    
    [FromIdlNameAttribute("OpenPrivateFoldersRoot")]
    CallaTia.IFolder OpenPrivateFoldersRoot();
    
    /// <summary>
    /// InboxFolderLocationString follows the same get and set mapping as the two root strings
    /// above.
    /// </summary>
    [WideCharAttribute(true)]
    [StringValueAttribute()]
    [FromIdlNameAttribute("InboxFolderLocationString")]
    string InboxFolderLocationString {
      [FromIdlNameAttribute("_get_InboxFolderLocationString")]
      [return: WideCharAttribute(true)]
      [return: StringValueAttribute()]
      get;

      [FromIdlNameAttribute("_set_InboxFolderLocationString")]
      [param: WideCharAttribute(true)]
      [param: StringValueAttribute()]
      set;
    }
    
    [FromIdlNameAttribute("OpenInboxFolder")]
    CallaTia.IFolder OpenInboxFolder();
  }
  #endregion
  #endregion
}
