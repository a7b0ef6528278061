/*
 * Caches, per user OID, the user's two entry folders, read from the UserEntryPoint and
 * UserPrivateEntryPoint properties on first request. GetUserFolders looks up the user under a read
 * lock, then takes the write lock, rechecks, loads and stores the result. RemoveFromCache drops a
 * user so that the next request reloads. When a user's properties come back null, nothing is
 * cached and null is returned.
 */
using DS;

using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments
{
  /// <summary>
  /// Кэш папок фиксированных ссылок на документы и на почту пользователей
  /// </summary>
  internal class UserEntryFoldersCache : IUserEntryFoldersCache
  {
    /// <summary>
    /// _LoadFromUser reads this order back by index, so the entry point must stay at index 0 and
    /// the private entry point at index 1.
    /// </summary>
    private static readonly TPropertyTag[] _USER_TAGS = new TPropertyTag[] { PropertyTags.UserEntryPoint, PropertyTags.UserPrivateEntryPoint };
    
    private IObjectDataManager _Obj;
    private System.Threading.ReaderWriterLockSlim _Lock = new System.Threading.ReaderWriterLockSlim();
    /// <summary>
    /// Keyed by user OID, compared with the platform's OID equality comparer.
    /// </summary>
    private Dictionary<OID, UserEntryFolders> _UserToFolders = new Dictionary<OID, UserEntryFolders>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

    /// <summary>
    /// Инициализирует новый экземпляр класса.
    /// </summary>
    /// <param name="obj">Менеджер объектов</param>
    public UserEntryFoldersCache(IObjectDataManager obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");
      _Obj = obj;
    }

    /// <summary>
    /// Попытаться получить информацию о папках пользователя
    /// </summary>
    /// <param name="userID">Пользователь</param>
    /// <returns>Папки пользователя или null если пользователь не существует</returns>
    public UserEntryFolders GetUserFolders(OID userID)
    {
      _Lock.EnterReadLock();
      try
      {
        UserEntryFolders folders;
        if (_UserToFolders.TryGetValue(userID, out folders))
          return folders;
      }
      finally
      {
        _Lock.ExitReadLock();
      }

      // Taken only after the read lock is released. The second lookup covers another thread that
      // loaded the same user in between.
      _Lock.EnterWriteLock();
      try
      {
        UserEntryFolders folders;
        if (_UserToFolders.TryGetValue(userID, out folders))
          return folders;

        if (_LoadFromUser(userID, out folders))
        {
          _AddToCache(userID, folders);
          return folders;
        }

      }
      finally
      {
        _Lock.ExitWriteLock();
      }
      // Reached only when the load failed, after the write lock has been released.
      return null;
    }

    /// <summary>
    /// Удаляет информацию о пользователе из кэша
    /// </summary>
    /// <param name="userID">Пользователь</param>
    public void RemoveFromCache(OID userID)
    {
      // Removing a user who is not cached does nothing.
      _Lock.EnterWriteLock();
      try
      {
        _UserToFolders.Remove(userID);
      }
      finally
      {
        _Lock.ExitWriteLock();
      }
    }

    private void _AddToCache(OID userID, UserEntryFolders folders)
    {
      // Keeps null out of the dictionary, so a hit always yields a folders object.
      if (folders == null)
        throw new ArgumentNullException("folders");
      _UserToFolders[userID] = folders;
    }

    private bool _LoadFromUser(OID userID, out UserEntryFolders folders)
    {
      folders = null;
      ObjectProperty[] properties = _Obj.GetProperties(userID, _USER_TAGS);
      if (properties == null)
        return false;

      // Each folder defaults to Unspecified and keeps that value when the tag at its index does
      // not match. A user who lacks either property still gets a cached entry.
      OID documentRootOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
      OID mailRootOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
      if (properties[0].PropertyTag.IsEquals(PropertyTags.UserEntryPoint))
        documentRootOID = properties[0].Value.GetoidVal();
      if (properties[1].PropertyTag.IsEquals(PropertyTags.UserPrivateEntryPoint))
        mailRootOID = properties[1].Value.GetoidVal();

      // Once properties are non-null the load always succeeds, even when both folders are
      // Unspecified.
      folders = new UserEntryFolders(documentRootOID, mailRootOID);

      return true;
    }
}
}
