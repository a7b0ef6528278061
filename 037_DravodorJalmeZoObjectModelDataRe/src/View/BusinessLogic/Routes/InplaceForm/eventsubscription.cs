using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers;
using Dravodor.TemplateLibrary;
using _Event = DS.Events._Event;
using System;
using System.Collections.Generic;
using System.Linq;
using ApplicationServerConverters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm
{
  /// <summary>
  /// Server event subscriber for the route panel. It keeps only events that concern the current
  /// document, its routes, route points and rows already shown. Every change to the holder is
  /// queued through SynchronizeInvoker on its SyncInvoke target. Only reads (ReadyForUpdates,
  /// RowsContainsKey, DocumentID) run on the calling thread.
  /// </summary>
  internal class EventSubscription : MarshalByRefObject, IEventSubscriber, IObjectContainerNotifierEx
  {
    #region Constructor

    /// <summary>
    ///   Инициализирует новый экземпляр класса EventSubscription.
    /// </summary>
    /// <param name="categoriesManager">Менеджер классов.</param>
    /// <param name="dataHolderUpdate">Обработчик событий.</param>
    public EventSubscription(ICategoriesManagerHolder categoriesManager, IDataHolderRouteUpdate dataHolderUpdate)
    {
      if (categoriesManager == null)
        throw new ArgumentNullException("categoriesManager");
      if (dataHolderUpdate == null)
        throw new ArgumentNullException("dataHolderUpdate");
      this._Categories = categoriesManager;
      this._DataHolderUpdate = dataHolderUpdate;
    }

    #endregion

    #region Поля и свойства

    /// <summary>
    ///   Обработчик событий.
    /// </summary>
    private readonly IDataHolderRouteUpdate _DataHolderUpdate;

    /// <summary>
    /// Менеджер классов.
    /// </summary>
    private readonly ICategoriesManagerHolder _Categories;

    #endregion

    #region Реализация IObjectContainerNotifierEx

    #region Реализация IEventSubscriber

    /// <summary>
    /// Обработка события.
    /// </summary>
    /// <param name="events">Список событий.</param>
    public void OnEvent(_Event[] events)
    {
      var processedEvents = new List<_Event>();

      // Must run before translation: it takes out the link events it consumes, and only the
      // remainder is translated. If nothing remains, Translate is not called.
      ProcessPointLinksChanged(events, processedEvents);

      if (processedEvents.Count != 0)
        EventTranslator.Translate(processedEvents.ToArray(), this);
    }

    #endregion

    /// <summary>
    /// Обработка сообщения об изменении порядка связанных точек.
    /// </summary>
    /// <param name="events">Список событий.</param>
    /// <param name="eventsToProcess">Список событий, которые должны быть обработаны.</param>
    private void ProcessPointLinksChanged(_Event[] events, List<_Event> eventsToProcess)
    {
      // Used as a set keyed by OID with the server comparer, so a point touched by several link
      // events in one batch is refreshed once.
      Dictionary<DS.OID, Object> pointsOIDsToUpdate = new Dictionary<DS.OID, object>(ApplicationServerConverters.OID.EqualityComparer.Instance);

      for (Int32 i = 0; i < events.Length; i++)
      {
        switch (events[i].Info.Discriminator)
        {
          case DS.Events.EventTypeEnum.eChildRefCopied:
            var childRefCopiedEventData = events[i].Info.GetaChildRefCopied();
            // A link change between two shown route points is handled here as a point refresh and
            // kept away from EventTranslator. Any other event, including these types when a
            // condition fails, falls through to be translated. The Discriminator flags are tested
            // before GetValueCategory is read, relying on && short-circuiting.
            if (childRefCopiedEventData.DestinationParentObjectCategory.Discriminator
              && childRefCopiedEventData.ObjectCategory.Discriminator
              && ApplicationServerConverters.PropertyTag.Equals(childRefCopiedEventData.NewParentContainerPropertyTag, RoutePoint.Attributes.NextRoutePoints.Tag)
              && Array.TrueForAll(this._Categories.IsOrInheritedFrom(new DS.OID[] {childRefCopiedEventData.DestinationParentObjectCategory.GetValueCategory(),
                childRefCopiedEventData.ObjectCategory.GetValueCategory()}, new DS.OID[] { RoutePoint.Category.OID, RoutePoint.Category.OID }),
                delegate (Boolean b)
                {
                  return b;
                })
              && this._DataHolderUpdate.RowsContainsKey(childRefCopiedEventData.ObjectId)
              && this._DataHolderUpdate.RowsContainsKey(childRefCopiedEventData.DestinationParentObjectId))
            {
              // Both the point and its parent are refreshed. The continue skips the Add below, so
              // the event is consumed here.
              pointsOIDsToUpdate[childRefCopiedEventData.ObjectId] = null;
              pointsOIDsToUpdate[childRefCopiedEventData.DestinationParentObjectId] = null;
              continue;
            }
            break;

          case DS.Events.EventTypeEnum.eChildRefDeleted:
            var childRefDeletedEventData = events[i].Info.GetaChildRefDeleted();
            if (childRefDeletedEventData.ParentObjectCategory.Discriminator
              && childRefDeletedEventData.ObjectCategory.Discriminator
              && ApplicationServerConverters.PropertyTag.Equals(childRefDeletedEventData.ContainerPropertyTag, RoutePoint.Attributes.NextRoutePoints.Tag)
              && Array.TrueForAll(this._Categories.IsOrInheritedFrom(new DS.OID[] {childRefDeletedEventData.ObjectCategory.GetValueCategory(),
                childRefDeletedEventData.ParentObjectCategory.GetValueCategory()}, new DS.OID[] { RoutePoint.Category.OID, RoutePoint.Category.OID }),
                delegate (Boolean b)
                {
                  return b;
                })
              && this._DataHolderUpdate.RowsContainsKey(childRefDeletedEventData.ObjectId)
              && this._DataHolderUpdate.RowsContainsKey(childRefDeletedEventData.ParentObjectId))
            {
              pointsOIDsToUpdate[childRefDeletedEventData.ObjectId] = null;
              pointsOIDsToUpdate[childRefDeletedEventData.ParentObjectId] = null;
              continue;
            }
            break;
        }
        eventsToProcess.Add(events[i]);
      }

      if (pointsOIDsToUpdate.Count != 0)
        SynchronizeInvoker.InvokeAsync(this._DataHolderUpdate.SyncInvoke, new SynchronizeInvoker.VoidInvoker(delegate ()
          {
            // Passes true here, while the attribute refresh in _UpdateRoutesAndPoints passes false
            // to the same method.
            this._DataHolderUpdate.UpdatePoints(true, Sets.GetKeyArray<DS.OID, Object>(pointsOIDsToUpdate));
        }));
    }

    #region Обработка добавления объектов

    /// <summary>
    /// Обработка добавления точек в маршруты.
    /// </summary>
    /// <param name="parentOIDs">Идентификаторы родителей.</param>
    /// <param name="parentCategoryOIDs">Идентификаторы категорий родителей.</param>
    /// <param name="containerTags">Теги свойств маршрутов, в которые добавлены точки.</param>
    /// <param name="objectOIDs">Идентификаторы добавленных точек.</param>
    /// <param name="objectCategoryOIDs">Идентификаторы категорий добавленных точек.</param>
    /// <param name="events">Список событий.</param>
    /// <param name="routePointsOIDs">Список идентификаторов точек, фильтрованный по родителям.</param>
    private void _FilterPointsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, _Event[] events, out DS.OID[] routePointsOIDs)
    {
      List<DS.OID> rPointsOIDs = new List<DS.OID>();

      // The arrays are parallel: index i of each describes the same object, and every array read
      // here must be at least as long as parentOIDs.
      for (Int32 i = 0; i < parentOIDs.Length; i++)
      {
        // Only points placed in a Route's RoutePoints property are taken. Unlike removal, the
        // parent route's row is not required to be shown.
        if (ApplicationServerConverters.PropertyTag.Equals(containerTags[i], Route.Attributes.RoutePoints.Tag) && this._Categories.IsOrInheritedFrom(parentCategoryOIDs[i], Route.Category.OID))
          rPointsOIDs.Add(objectOIDs[i]);
      }
      routePointsOIDs = rPointsOIDs.ToArray();
    }

    /// <summary>
    /// Обработка удаления точек из маршрутов.
    /// </summary>
    /// <param name="parentOIDs">Идентификаторы родителей.</param>
    /// <param name="parentCategoryOIDs">Идентификаторы категорий родителей.</param>
    /// <param name="containerTags">Теги свойств маршрутов, из которых удалены точки.</param>
    /// <param name="objectOIDs">Идентификаторы удаленных точек.</param>
    /// <param name="objectCategoryOIDs">Идентификаторы категорий удаленных точек.</param>
    /// <param name="events">Список событий.</param>
    /// <param name="routePointsOIDs">Список идентификаторов точек, фильтрованный по родителям.</param>
    private void _FilterPointsRemoved(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, _Event[] events, out DS.OID[] routePointsOIDs)
    {
      List<DS.OID> rPointsOIDs = new List<DS.OID>();

      // Parallel arrays as in _FilterPointsAdded; events is also read by index i, so it must line
      // up with parentOIDs.
      for (Int32 i = 0; i < parentOIDs.Length; i++)
      {
        if (this._DataHolderUpdate.RowsContainsKey(objectOIDs[i]))
        {
          // An eChildRemoved event removes a shown point whatever its container. A plain unlink
          // counts only when it leaves the RoutePoints of a route whose row is shown.
          if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.eChildRemoved ||
            (ApplicationServerConverters.PropertyTag.Equals(containerTags[i], Route.Attributes.RoutePoints.Tag)
            && this._DataHolderUpdate.RowsContainsKey(parentOIDs[i])
            && this._Categories.IsOrInheritedFrom(parentCategoryOIDs[i], Route.Category.OID)))
          {
            rPointsOIDs.Add(objectOIDs[i]);
          }
        }
      }
      routePointsOIDs = rPointsOIDs.ToArray();
    }

    /// <summary>
    /// Обработка добавления маршрутов в документ.
    /// </summary>
    /// <param name="parentOIDs">Идентификаторы родителей.</param>
    /// <param name="parentCategoryOIDs">Идентификаторы категорий родителей.</param>
    /// <param name="containerTags">Теги свойств, в которые добавлены маршруты.</param>
    /// <param name="objectOIDs">Идентификаторы добавленных маршрутов.</param>
    /// <param name="objectCategoryOIDs">Идентификаторы категорий добавленных маршрутов.</param>
    /// <param name="events">Список событий.</param>
    /// <param name="routeOIDs">Список идентификаторов маршрутов, фильтрованный по родителям.</param>
    private void _FilterRoutes(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, _Event[] events, out DS.OID[] routeOIDs)
    {
      Dictionary<DS.OID, Object> rOIDs = new Dictionary<DS.OID, object>(ApplicationServerConverters.OID.EqualityComparer.Instance);

      for (Int32 i = 0; i < parentOIDs.Length; i++)
        if (ApplicationServerConverters.OID.Equals(parentOIDs[i], this._DataHolderUpdate.DocumentID)
          && ApplicationServerConverters.PropertyTag.Equals(containerTags[i], Document.Attributes.Routes.Tag)
          && this._Categories.IsOrInheritedFrom(objectCategoryOIDs[i], Route.Category.OID))
          rOIDs[objectOIDs[i]] = null;
      routeOIDs = Sets.GetKeyArray<DS.OID, Object>(rOIDs);
    }

    /// <summary>
    /// Обработка сообщения о добавлении объектов.
    /// </summary>
    /// <param name="parentOIDs">Идентификаторы родителей.</param>
    /// <param name="parentCategoryOIDs">Идентификаторы категорий родителей.</param>
    /// <param name="containerTags">Теги свойств, в которые были добавлены объекты.</param>
    /// <param name="newObjectOIDs">Идентификаторы добавленных объектов.</param>
    /// <param name="newObjectCategoryOIDs">Идентификаторы категорий добавленных объектов.</param>
    /// <param name="events">Список событий.</param>
    public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, _Event[] events)
    {
      try
      {
        // Events that arrive before the holder is ready are dropped, not kept for later.
        if (!this._DataHolderUpdate.ReadyForUpdates) return;

        DS.OID[] rOIDs = null, pOIDs = null;
        this._FilterRoutes(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events, out rOIDs);
        this._FilterPointsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events, out pOIDs);
        // Filtering runs on the calling thread. The UI changes are queued asynchronously, with
        // routes applied before points in the same call.
        SynchronizeInvoker.InvokeAsync(this._DataHolderUpdate.SyncInvoke, new SynchronizeInvoker.VoidInvoker(
          delegate ()
              {
                if (rOIDs != null && rOIDs.Length > 0)
                  this._DataHolderUpdate.AddRoutes(rOIDs);
                if (pOIDs != null && pOIDs.Length > 0)
                  this._DataHolderUpdate.AddPoints(pOIDs);
        }));
        // Row checks in _UpdateRoutesAndPoints run now on this thread, possibly before the add
        // queued above has executed.
        this._UpdateRoutesAndPoints(newObjectOIDs, newObjectCategoryOIDs);
      }
      catch (Exception) { }
    }

    #endregion

    #region Обработка удаления объектов

    /// <summary>
    /// Обработка сообщения об удалении объектов.
    /// </summary>
    /// <param name="parentOIDs">Идентификаторы родителей.</param>
    /// <param name="parentCategoryOIDs">Идентификаторы категорий родителей.</param>
    /// <param name="containerTags">Теги свойств, из которых были удалены объекты.</param>
    /// <param name="objectOIDs">Идентификаторы удаленных объектов.</param>
    /// <param name="objectCategoryOIDs">Идентификаторы категорий удаленных объектов.</param>
    /// <param name="events">Список событий.</param>
    public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, _Event[] events)
    {
      try
      {
        if (!this._DataHolderUpdate.ReadyForUpdates) return;

        DS.OID[] routeOIDs = null, routePointsOIDs = null;
        this._FilterRoutes(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events, out routeOIDs);
        this._FilterPointsRemoved(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events, out routePointsOIDs);
        SynchronizeInvoker.InvokeAsync(this._DataHolderUpdate.SyncInvoke, new SynchronizeInvoker.VoidInvoker(
          delegate ()
              {
                if (routeOIDs != null && routeOIDs.Length > 0)
                  this._DataHolderUpdate.RemoveRoutes(routeOIDs);
                if (routePointsOIDs != null && routePointsOIDs.Length > 0)
                  this._DataHolderUpdate.RemovePoints(routePointsOIDs);
        }));
        this._UpdateRoutesAndPoints(objectOIDs, objectCategoryOIDs);
      }
      catch (Exception) { }
    }

    #endregion

    /// <summary>
    /// Обработка сообщения об изменении атрибутов объектов.
    /// </summary>
    /// <param name="objectOIDs">Идентификаторы измененных объектов.</param>
    /// <param name="objectCategoryOIDs">Идентификаторы категорий измененных объектов.</param>
    /// <param name="modifiedTags">Теги измененных объектов.</param>
    /// <param name="events">Список событий.</param>
    public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, _Event[] events)
    {
      try
      {
        if (!this._DataHolderUpdate.ReadyForUpdates) return;

        this._UpdateRoutesAndPoints(objectOIDs, objectCategoryOIDs);
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Обработка изменения представлений и маршрутов.
    /// </summary>
    /// <param name="objectOIDs">Идентификаторы объектов.</param>
    /// <param name="objectCategoryOIDs">Идентификаторы категорий объектов.</param>
    private void _UpdateRoutesAndPoints(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs)
    {
      Dictionary<DS.OID, Object> routesOIDs = new Dictionary<DS.OID, object>(ApplicationServerConverters.OID.EqualityComparer.Instance);
      Dictionary<DS.OID, Object> pointsOIDs = new Dictionary<DS.OID, object>(ApplicationServerConverters.OID.EqualityComparer.Instance);

      for (Int32 i = 0; i < objectOIDs.Length; i++)
      {
        // Only rows already shown are refreshed. Any category not derived from Route is treated as
        // a point.
        if (this._DataHolderUpdate.RowsContainsKey(objectOIDs[i]))
        {
          if (this._Categories.IsOrInheritedFrom(objectCategoryOIDs[i], Route.Category.OID))
            routesOIDs[objectOIDs[i]] = null;
          else
            pointsOIDs[objectOIDs[i]] = null;
        }
      }

      // Routes and points are queued as two separate calls, routes first, and each is skipped when
      // its set is empty.
      if (routesOIDs.Count != 0)
        SynchronizeInvoker.InvokeAsync(this._DataHolderUpdate.SyncInvoke, new SynchronizeInvoker.VoidInvoker(delegate ()
        {
          this._DataHolderUpdate.UpdateRoutes(Sets.GetKeyArray<DS.OID, Object>(routesOIDs));
        }));

      if (pointsOIDs.Count != 0)
        SynchronizeInvoker.InvokeAsync(this._DataHolderUpdate.SyncInvoke, new SynchronizeInvoker.VoidInvoker(delegate ()
          {
            this._DataHolderUpdate.UpdatePoints(false, Sets.GetKeyArray<DS.OID, Object>(pointsOIDs));
        }));
    }

    #endregion

    #region Переопределение MarshalByRefObject

    /// <summary>
    /// Returning null gives an infinite lease, so remoting never disconnects this subscriber while
    /// the server still holds a reference to it. With the default lease, event callbacks would fail
    /// once the lease ran out.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      return null;         // Бессрочная аренда.
    }

    #endregion
  }
}
