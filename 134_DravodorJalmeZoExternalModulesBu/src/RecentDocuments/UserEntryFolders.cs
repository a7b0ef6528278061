using DS;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments
{
  /// <summary>
  /// Папки фиксированных ссылок на документы и на почту отдельного пользователя.
  /// </summary>
  internal class UserEntryFolders
  {
    /// <summary>
    /// Инициализирует новый экземпляр класса.
    /// </summary>
    /// <param name="documentFoldersRootID">Папка фиксированных ссылок на документы</param>
    /// <param name="mailFoldersRootID">Папка фиксированных ссылок на электронную почту</param>
    public UserEntryFolders(OID documentFoldersRootID, OID mailFoldersRootID)
    {
      // Either ID may be Unspecified when the user lacks that property.
      DocumentFoldersRootID = documentFoldersRootID;
      MailFoldersRootID = mailFoldersRootID;
    }

    /// <summary>
    /// Папка фиксированных ссылок на документы
    /// </summary>
    public OID DocumentFoldersRootID { get; private set; }

    /// <summary>
    /// Папка фиксированных ссылок на электронную почту
    /// </summary>
    public OID MailFoldersRootID { get; private set; }
  }
}
