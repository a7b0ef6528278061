using DS;

using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments
{
  /// <summary>
  /// Контроллер недавних документов.
  /// </summary>
  internal class RecentController : EventControllerBase2
  {
    private IDocTypesRecentFoldersCache _Cache;
    private IUserEntryFoldersCache _UserEntryFoldersCache;
    private IDestinationFoldersCache _DestinationFoldersCache;

    /// <summary>
    /// Инициализирует экземпляр класса
    /// </summary>
    /// <param name="session">Сессия</param>
    /// <param name="cache">Кэш папок недавних документов в разрезе вида документов</param>
    /// <param name="userEntryFoldersCache">Кэш папок документов и папок с ссылками</param>
    /// <param name="destinationFoldersCache">Кэш папок назначения (в которые должны копироваться ссылки на документы)</param>
    public RecentController(ISession session, IDocTypesRecentFoldersCache cache, IUserEntryFoldersCache userEntryFoldersCache, IDestinationFoldersCache destinationFoldersCache)
      : base(session, "RecentDocuments", TraceSources.Main.Instance)
    {
      if (cache == null)
        throw new ArgumentNullException("cache");
      if (userEntryFoldersCache == null)
        throw new ArgumentNullException("userEntryFoldersCache");
      if (destinationFoldersCache == null)
        throw new ArgumentNullException("destinationFoldersCache");

      _Cache = cache;
      _UserEntryFoldersCache = userEntryFoldersCache;
      _DestinationFoldersCache = destinationFoldersCache;
}

    /// <summary>
    /// Подписываться на события автоматически, по данным из модуля BusinessLogic
    /// </summary>
    protected override bool _AutoSubscribeByBusinessLogic
    {
      // Subscriptions are not derived automatically from the BusinessLogic module data.
      get { return false; }
    }

    #region Event Handlers
    /// <summary>
    /// Обрабатывает событие RowsModified
    /// </summary>
    /// <param name="objectOIDs">Массив OID объектов, которые модифицируются</param>
    /// <param name="objectCategoryOIDs">Массив OID категорий объектов</param>
    /// <param name="modifiedTags">Массив массивов измененных свойств объектов</param>
    /// <param name="events">Массив событий</param>
    protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
    {
      // All arrays are indexed in parallel: entry i of each describes the same object.
      for (int objectIndex = 0; objectIndex < objectOIDs.Length; objectIndex++)
      {
        TPropertyTag[] tags = modifiedTags[objectIndex];
        if (tags != null && tags.Length != 0)
        {
          for (int tagIndex = 0; tagIndex < tags.Length; tagIndex++)
          {
            TPropertyTag tag = tags[tagIndex];
            // The recent folders setting is only dropped from the cache for objects of the
            // document type category itself.
            if (tag.IsEquals(DocumentType.Attributes.ReсentFolders.Tag) &&
                objectCategoryOIDs[objectIndex].IsEquals(DocumentType.Category.OID))
            {
              _Cache.RemoveFromCache(objectOIDs[objectIndex]);
            }

            if (tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint) ||
                tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint))
            {
              _UserEntryFoldersCache.RemoveFromCache(objectOIDs[objectIndex]);
            }

            // A folder's unique name changed, so every cached lookup under its home folder may now
            // be stale.
            if (tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
            {
              _DestinationFoldersCache.RemoveFolderFromCache(objectOIDs[objectIndex]);
            }

          }
        }
      }
    }

    /// <summary>
    /// Обрабатывает событие RowsAdded
    /// </summary>
    /// <param name="parentOIDs">Массив OID родительских объектов</param>
    /// <param name="parentCategoryOIDs">Массив OID категорий родительских объектов категорий</param>
    /// <param name="containerTags">Массив тегов контейнера</param>
    /// <param name="newObjectOIDs">Массив OID добавленных объектов</param>
    /// <param name="newObjectCategoryOIDs">Массив OID категорий добавленных объектов</param>
    /// <param name="events">Массив событий</param>
    protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
    {
      for (int i = 0; i < newObjectOIDs.Length; i++)
      {
        // A folder added under a parent's folder list may satisfy a lookup that was cached as not
        // found, so the parent's entry is dropped.
        if (containerTags[i].IsEquals(Folder.Attributes.Folders.Tag))
        {
          _DestinationFoldersCache.RemoveRootFolderFromCache(parentOIDs[i]);
        }

      }
    }

    /// <summary>
    /// Обрабатывает событие RowsDeleted
    /// </summary>
    /// <param name="parentOIDs">Массив OID родительских объектов</param>
    /// <param name="parentCategoryOIDs">Массив OID категорий родительских объектов категорий</param>
    /// <param name="containerTags">Массив тегов контейнера</param>
    /// <param name="objectOIDs">Массив OID объектов, которые были удалены</param>
    /// <param name="objectCategoryOIDs">Массив OID категорий объектов, которые были удалены</param>
    /// <param name="events">Массив событий</param>
    protected override void _OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, DS.Events._Event[] events)
    {
      for (int objectIndex = 0; objectIndex < objectOIDs.Length; objectIndex++)
      {
        DS.Events._Event _event = events[objectIndex];
        // The user cache is only cleared when the object itself is deleted, not when it is just
        // removed from a container.
        if (_event.Info.Discriminator == DS.Events.EventTypeEnum.eChildRemoved)
        {
            _UserEntryFoldersCache.RemoveFromCache(objectOIDs[objectIndex]);
        }

        if (containerTags[objectIndex].IsEquals(Folder.Attributes.Folders.Tag))
        {
          _DestinationFoldersCache.RemoveRootFolderFromCache(parentOIDs[objectIndex]);
        }
      }
    }
    #endregion
  }
}
