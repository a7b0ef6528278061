/*
 * When a user finishes working with a document, records the review time on the document and adds a
 * link to it in a folder under the user's document entry folder. _OnEndWork chains the three
 * caches. The document's category gives recent-folder names, the user gives a document root
 * folder, and the root plus a name give the destination folder. Any null or unspecified result
 * ends processing without error. The public callbacks wrap the private ones and trace any
 * exception instead of passing it on.
 */
using System.Linq;
using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments
{
  /// <summary>
  /// Модуль ведения недавних документов
  /// </summary>
  internal class RecentDocumentManager : IWorkCallback
  {
    private ISession _Session;
    private IDocTypesRecentFoldersCache _DocTypesRecentFoldersCache;
    private IUserEntryFoldersCache _UserEntryFoldersCache;
    private IDestinationFoldersCache _DestinationFoldersCache;

    /// <summary>
    /// Создает новый экземпляр класса 
    /// </summary>
    /// <param name="session">Сессия</param>
    /// <param name="docTypesRecentFoldersCache">Кэш папок недавних документов в разрезе вида документов</param>
    /// <param name="userEntryFoldersCache">Кэш папок документов и папок с ссылками</param>
    /// <param name="destinationFoldersCache">Кэш папок назначения (в которые должны копироваться ссылки на документы)</param>
    public RecentDocumentManager(ISession session, IDocTypesRecentFoldersCache docTypesRecentFoldersCache,
                                  IUserEntryFoldersCache userEntryFoldersCache, IDestinationFoldersCache destinationFoldersCache)
    {
      // Every dependency is checked before it is assigned, so a constructed instance holds four
      // non-null references.
      if (session == null)
        throw new ArgumentNullException("session");
      _Session = session;

      if (docTypesRecentFoldersCache == null)
        throw new ArgumentNullException("docTypesRecentFoldersCache");
      _DocTypesRecentFoldersCache = docTypesRecentFoldersCache;

      if (userEntryFoldersCache == null)
        throw new ArgumentNullException("userEntryFoldersCache");
      _UserEntryFoldersCache = userEntryFoldersCache;

      if (destinationFoldersCache == null)
        throw new ArgumentNullException("destinationFoldersCache");
      _DestinationFoldersCache = destinationFoldersCache;
    }

    #region implementation of IWorkCallback

    void _OnBeginWork(UserIdentity user, OID parentOID, OID documentOID, OID categoryOID)
    {
    }

    void _OnEndWork(UserIdentity user, OID documentOID)
    {
      IObjectDataManager _Obj = _Session.ObjectDataManager;
      IManager _Categories = _Obj.CategoriesManager;

      OID documentCategoryID = _Categories.GetObjectCategory(documentOID);
      // Documents that do not belong to DocumentType are ignored, so the caches below are only
      // consulted for document types.
      if (!_Categories.IsObjectBelongsToCategory(documentCategoryID, DocumentType.Category.OID, true))
        return;

      Set<string> recencFoldersUniqNames = _DocTypesRecentFoldersCache.GetRecentFolders(documentCategoryID);
      // Null means the category's settings could not be read, and an empty set means it names no
      // folders. Either case ends processing.
      if (recencFoldersUniqNames == null || recencFoldersUniqNames.Count == 0) 
        return;

      //asuming that only 1 folder specified
      string recencFoldersUniqName = recencFoldersUniqNames.ToArray()[0];

      UserEntryFolders userFolders = _UserEntryFoldersCache.GetUserFolders(user.UserOID);
      // Null when the user's entry-point properties could not be read.
      if (userFolders == null)
        return;
      
      OID documentRootFolderOID = userFolders.DocumentFoldersRootID;
      // Unspecified when the user has no UserEntryPoint value.
      if (documentRootFolderOID.IsEmptyOrUnspecified())
        return;

      // Looks up the root's child folder with this unique name. The cache stores the answer even
      // when it is Unspecified, so a missing folder is remembered until the cache entry is
      // removed.
      OID destinationFolderOID = _DestinationFoldersCache.GetFolderByUniqName(documentRootFolderOID, recencFoldersUniqName);
      if (destinationFolderOID.IsEmptyOrUnspecified())
        return;

      DateTime time = DateTime.UtcNow;
      ObjectProperty time_property = new ObjectProperty();
      time_property.PropertyTag = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Tag;
      // Stores the current time as a Windows file time, i.e. 100-nanosecond intervals since 1601
      // UTC. ToUniversalTime leaves a value that is already UTC unchanged.
      time_property.Value.SettVal(time.ToUniversalTime().ToFileTime());  
      OID docOwner;

      // If TryGetLockObjectInfo reports a lock owner, the write goes through a cloned session
      // acting as that owner. Otherwise the current session writes directly.
      if (_Obj.TryGetLockObjectInfo(documentOID, out docOwner))
      {
        using (ISession systemSession = _Session.Clone())
        {
          systemSession.AccessControlManager.RoleManager.BeginActAs(docOwner);
          try
          {
            systemSession.ObjectDataManager.SetProperties(documentOID, new ObjectProperty[] { time_property });
          }
          finally
          {
            // Ending the act-as in finally restores the clone's identity even if SetProperties
            // throws, before using disposes the clone.
            systemSession.AccessControlManager.RoleManager.EndActAs(); 
          }
        }
      }
      else
      {
        _Obj.SetProperties(documentOID, new ObjectProperty[] { time_property });
      }
      // A failed AddChild is traced, not thrown, so the review time written above stays even when
      // no link is added.
      try
      {
        _Obj.AddChild(destinationFolderOID, Folder.Attributes.Documents.Tag, documentOID);
      }
      catch (Exception exc)
      {
        // Это исключение возможно если ссылка на документ уже лежит в папке.
        TraceSources.Main.Instance.TraceError(WorkStatistics.Resources.AdviseOnBeginWorkError, exc.ToString());
      }

    }

    public void OnBeginWork(UserIdentity user, OID parentOID, OID documentOID, OID categoryOID)
    {
      try
      {
        // _OnBeginWork is empty, so this call currently has no effect.
        _OnBeginWork(user, parentOID, documentOID, categoryOID);
      }
      catch (Exception exc)
      {
        TraceSources.Main.Instance.TraceError(WorkStatistics.Resources.AdviseOnBeginWorkError, exc.ToString());
      }
    }

    public void OnEndWork(UserIdentity user, OID documentOID)
    {
      try
      {
        // Any exception from the cache lookups, the property write or the category checks ends
        // here and is only traced.
        _OnEndWork(user, documentOID);
      }
      catch (Exception exc)
      {
        TraceSources.Main.Instance.TraceError(WorkStatistics.Resources.AdviseOnBeginWorkError, exc);
      }
    }

    #endregion
  }
}
