/*
 * Caches, per document-type category, the set of trimmed folder names read from that category's
 * recent-folders property, loading each category on first request through the object data manager.
 * GetRecentFolders looks up the entry under a read lock, then takes the write lock, rechecks,
 * loads and stores it. RemoveFromCache drops an entry so the next request reloads it. When a
 * category's properties come back null, nothing is cached and null is returned on every request.
 */
using DS;

using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments
{
  /// <summary>
  /// Кэш папок для помещения в них недавних документов для вида документов
  /// </summary>
  internal class DocTypesRecentFoldersCache : IDocTypesRecentFoldersCache
  {
    private IObjectDataManager _Obj;
    /// <summary>
    /// Keyed by category OID, compared with the platform's OID equality comparer.
    /// </summary>
    private Dictionary<OID, Set<string>> _CategoryToRecentUniqNames = new Dictionary<OID, Set<string>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

    /// <summary>
    /// Reads share this lock; loads and removals take it exclusively.
    /// </summary>
    private System.Threading.ReaderWriterLockSlim _Lock = new System.Threading.ReaderWriterLockSlim();

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="obj">Менеджер объектов</param>
    public DocTypesRecentFoldersCache(IObjectDataManager obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");
      _Obj = obj;
    }

    #region Implementation of IDocTypesRecentFoldersCache

    /// <summary>
    /// Получить набор папок с названиями которые необходимо поместить в недавние документы
    /// </summary>
    /// <param name="categoryID">Вид документов</param>
    /// <returns>Идентификационные имена папок</returns>
    public Set<string> GetRecentFolders(OID categoryID)
    {
      _Lock.EnterReadLock();
      try
      {
        Set<string> uniqNames;
        if (_CategoryToRecentUniqNames.TryGetValue(categoryID, out uniqNames))
          return uniqNames;
      }
      finally
      {
        _Lock.ExitReadLock();
      }

      // The read lock is released first because a default ReaderWriterLockSlim cannot be upgraded.
      // Another thread may add the entry in that gap, which is why the lookup is repeated.
      _Lock.EnterWriteLock();
      try
      {
        Set<string> uniqNames;
        if (_CategoryToRecentUniqNames.TryGetValue(categoryID, out uniqNames))
          return uniqNames;
        // A failed load leaves the cache unchanged and falls through to return null once the lock
        // is released.
        if (_LoadSettingsFromCategory(categoryID, out uniqNames))
        {
          _AddToCache(categoryID, uniqNames);
          return uniqNames;
        }
      }
      finally
      {
        _Lock.ExitWriteLock();
      }
      return null;
    }

    /// <summary>
    /// Удаляет информацию о виде документов из кэша (например, при переименовании)
    /// </summary>
    /// <param name="categoryID">Вид документов</param>
    public void RemoveFromCache(OID categoryID)
    {
      // Removing a category that is not cached does nothing.
      _Lock.EnterWriteLock();
      try
      {
        _CategoryToRecentUniqNames.Remove(categoryID);
      }
      finally
      {
        _Lock.ExitWriteLock();
      }
    }

    #endregion

    private void _AddToCache(OID categoryID, Set<string> uniqNames)
    {
      // Keeps null out of the dictionary, so a hit always means an earlier load succeeded.
      if (uniqNames == null)
        throw new ArgumentNullException("uniqNames");
      _CategoryToRecentUniqNames[categoryID] = uniqNames;
    }

    private bool _LoadSettingsFromCategory(OID categoryID, out Set<string> uniqNames)
    {
      uniqNames = null;
      // Requests only the recent-folders property. A null result counts as a failed load.
      ObjectProperty[] properties = _Obj.GetProperties(categoryID, new TPropertyTag[] { DocumentType.Attributes.ReсentFolders.Tag });
      if (properties == null)
        return false;

      // An empty set still counts as a success. If the first returned property is not the
      // requested tag, or it holds no usable names, the category is cached with no folders.
      uniqNames = new Set<string>();
      if (properties[0].PropertyTag.IsEquals(DocumentType.Attributes.ReсentFolders.Tag))
      foreach (string name in properties[0].Value.GetMVstrVal())
      {
        // Blank and whitespace-only entries are skipped and the rest are trimmed, e.g. "  Archive
        // " is stored as "Archive".
        if (!string.IsNullOrWhiteSpace(name))
        {
          string trimmedName = name.Trim();
          uniqNames.Add(trimmedName);
        }
      }

      return true;
    }
  }
}
