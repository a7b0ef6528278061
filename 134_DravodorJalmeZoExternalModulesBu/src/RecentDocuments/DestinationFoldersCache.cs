using DS;

using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments
{
  /// <summary>
  /// Кэш папок, созданных в папках "Полезные ссылки".
  /// </summary>
  internal class DestinationFoldersCache : IDestinationFoldersCache
  {
    private IObjectDataManager _Obj;
    /// <summary>
    /// Home (parent) folder ID to its cached subfolders, keyed by unique name without regard to
    /// case.
    /// </summary>
    private Dictionary<OID, Dictionary<string, OID>> _HomeFolderToSubFolderUniqNames = new Dictionary<OID, Dictionary<string, OID>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    /// <summary>
    /// Reverse index from a cached subfolder to the home folder it was found under, so a single
    /// folder can invalidate its whole home entry.
    /// </summary>
    private Dictionary<OID, OID> _FolderToHomeFolder = new Dictionary<OID, OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    /// <summary>
    /// One lock guards both dictionaries; they must always be updated together under the write
    /// lock.
    /// </summary>
    private System.Threading.ReaderWriterLockSlim _Lock = new System.Threading.ReaderWriterLockSlim();


    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="obj">Менеджер объектов</param>
    public DestinationFoldersCache(IObjectDataManager obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");
      _Obj = obj;
    }

    /// <summary>
    /// Возвращает идентификатор папки с категорией Folder по её идентификационному имени
    /// </summary>
    /// <param name="parentFolderID">Идентификатор родительской папки, по которому будет вестись поиск</param>
    /// <param name="folderUniqName">Идентификационное имя искомой папки</param>
    /// <param name="resultFolderID">Идентификатор найденной папки для случая когда возвращает true</param>
    /// <returns>True если папка с такими параметрами есть в кэше иначе false</returns>
    private bool _TryGetFromCache(DS.OID parentFolderID, string folderUniqName, out OID resultFolderID)
    {
      // Also serves as the result when nothing is found, so a caller never gets an uninitialised
      // value.
      resultFolderID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
      Dictionary<string, OID> homeFolderSubFoldersX;
      if (_HomeFolderToSubFolderUniqNames.TryGetValue(parentFolderID, out homeFolderSubFoldersX)
           && homeFolderSubFoldersX.TryGetValue(folderUniqName, out resultFolderID))
        return true;
      return false;
    }

    #region Implementation of IDestinationFoldersCache

    /// <summary>
    /// Возвращает идентификатор папки с категорией Folder по её идентификационному имени
    /// </summary>
    /// <param name="parentFolderID">Идентификатор родительской папки, по которому будет вестись поиск</param> 
    /// <param name="folderUniqName">Идентификационное имя искомой папки</param>
    /// <returns>Найденная папка</returns> 
    public OID GetFolderByUniqName(OID parentFolderID, string folderUniqName)
    {
      _Lock.EnterReadLock();
      try
      {
        OID resultFolderID;
        if (_TryGetFromCache(parentFolderID, folderUniqName, out resultFolderID))
          return resultFolderID;
      }
      finally
      {
        _Lock.ExitReadLock();
      }

      // ReaderWriterLockSlim cannot upgrade a read lock to a write lock, so the read lock is
      // released first and the lookup is repeated here.
      _Lock.EnterWriteLock();
      try
      {
        OID resultFolderID;
        // Another thread may have loaded the same folder between the two locks; checking again
        // avoids a second database query.
        if (_TryGetFromCache(parentFolderID, folderUniqName, out resultFolderID))
          return resultFolderID;

        // A miss is cached too: if no folder exists, Unspecified is stored and returned until this
        // home folder's entry is removed.
        resultFolderID = _LoadFolder(parentFolderID, folderUniqName);
        _AddToCache(parentFolderID, folderUniqName, resultFolderID);
        return resultFolderID;
      }
      finally
      {
        _Lock.ExitWriteLock();
      }

    }

    /// <summary>
    /// Удаляет информацию о папке из кэша (например, при изменении свойства _UniqueName или её удалении)
    /// </summary>
    /// <param name="folderID">Папка</param>
    public void RemoveRootFolderFromCache(OID folderID)
    {
      _Lock.EnterReadLock();
      try
      {
        // Fast exit under the shared lock, so events for folders not in the cache never take the
        // exclusive lock.
        if (!_HomeFolderToSubFolderUniqNames.ContainsKey(folderID))
          return;
      }
      finally
      {
        _Lock.ExitReadLock();
      }

      _Lock.EnterWriteLock();
      try
      {
        Dictionary<string, OID> subFolders;
        if (!_HomeFolderToSubFolderUniqNames.TryGetValue(folderID, out subFolders))
          return;

        // The reverse entries of every subfolder are dropped too, so the two dictionaries stay
        // consistent.
        _HomeFolderToSubFolderUniqNames.Remove(folderID);
        foreach (KeyValuePair<string,OID> pair in  subFolders)
        {
          _FolderToHomeFolder.Remove(pair.Value);
        }
      }
      finally
      {
        _Lock.ExitWriteLock();
      }
    }

    /// <summary>
    /// Удаляет информацию о папке из кэша (например, при переносе папки 2-го уровня из одной папки 1-го уровня в другую)
    /// </summary>
    /// <param name="folderID">Папка</param>
    public void RemoveFolderFromCache(OID folderID)
    {
      _Lock.EnterReadLock();
      try
      {
        if (!_FolderToHomeFolder.ContainsKey(folderID))
          return;
      }
      finally
      {
        _Lock.ExitReadLock();
      }

      _Lock.EnterWriteLock();
      try
      {
        OID homeFolderID;
        if (!_FolderToHomeFolder.TryGetValue(folderID, out homeFolderID))
        return;
      
        _FolderToHomeFolder.Remove(folderID);
        // Drops the whole home folder entry, not just this name, because the folder's old unique
        // name key is not known here.
        Dictionary<string, OID> subFolders;
        if (_HomeFolderToSubFolderUniqNames.TryGetValue(homeFolderID, out subFolders))
        {
          _HomeFolderToSubFolderUniqNames.Remove(homeFolderID);
          foreach (KeyValuePair<string, OID> pair in subFolders)
          {
            _FolderToHomeFolder.Remove(pair.Value);
          }
        }
      }
      finally
      {
        _Lock.ExitWriteLock();
      }
    }

    #endregion


    private void _AddToCache(OID parentFolderID, string folderUniqName, OID folderID)
    {
      Dictionary<string, OID> homeFolderSubFolders;
      if (!_HomeFolderToSubFolderUniqNames.TryGetValue(parentFolderID, out homeFolderSubFolders))
      {
        // The case-insensitive comparer makes "Recent" and "recent" resolve to the same cached
        // folder.
        homeFolderSubFolders = new Dictionary<string, OID>(StringComparer.OrdinalIgnoreCase);
        _HomeFolderToSubFolderUniqNames[parentFolderID] = homeFolderSubFolders;
      }
      homeFolderSubFolders[folderUniqName] = folderID;
      _FolderToHomeFolder[folderID] = parentFolderID;
    }

    private OID _LoadFolder(OID parentFolderID, string folderUniqName)
    {
      PropertyRestrictionHelper r1 = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, folderUniqName, DS.relopEQ.ConstVal);
      TableRestrictionHelper r2 = new TableRestrictionHelper(DS.resAND.ConstVal, r1);

      OID[] folders = _Obj.GetChildren(new OID[] { parentFolderID }, new TPropertyTag[] { Folder.Attributes.Folders.Tag }, r2);
      // When several subfolders share the unique name, only the first one returned is used.
      if (folders == null || folders.Length == 0)
        return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
      return folders[0];
    }
  }
}
