using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ObjectModel.Data;

using JalmeZo.Web.Logs;
using JalmeZo.Web.Modules.SessionObjects;
using JalmeZo.Web.Notify.Hubs;

using Microsoft.AspNet.SignalR;

namespace JalmeZo.Web.Notify.Models.NotifyObject
{
  /// <summary>
  /// Holds every notify object of one user session, keyed by object type and then by unique name,
  /// and pushes their events to SignalR connections.
  /// </summary>
  public class NotifyObjectManager : INotifyObjectManager, IDisposable
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="jalmeZoSession">Полный сессионный объект для текущей сессии</param>
    /// <param name="webClientSettings">Настройки для творческого объекта доступные из веб-клиента</param>
    /// <param name="sessionObjectsManager">Менеджер сессионных объектов сервера</param>
    public NotifyObjectManager(IJalmeZoSession jalmeZoSession, WebClientSettings webClientSettings, ISessionObjectsManager sessionObjectsManager)
    {
      JalmeZoSession = jalmeZoSession;
      WebClientSettings = webClientSettings;
      SessionObjectsManager = sessionObjectsManager;
    }

    #region Реализация [NotifyObjectBuilder]

    /// <summary>
    /// Полный сессионный объект для текущей сессии
    /// </summary>
    public IJalmeZoSession JalmeZoSession { get; private set; }

    /// <summary>
    /// Настройки для творческого объекта ([SessionObject]) доступные из веб-клиента
    /// </summary>
    public WebClientSettings WebClientSettings { get; private set; }

    /// <summary>
    /// Unlike the two properties above, this one has a public setter, so it can be replaced after
    /// construction.
    /// </summary>
    public ISessionObjectsManager SessionObjectsManager { get; set; }

    #endregion

    /// <summary>
    /// Оповещаемые объекты: тип объекта → [имя уникальности] → объект оповещения
    /// </summary>
    private readonly Dictionary<String, Dictionary<String /*имя уникальности*/, INotifyObject>>
      _NotifyObject = new Dictionary<String, Dictionary<String, INotifyObject>>(StringComparer.CurrentCultureIgnoreCase);

    /// <summary>
    /// Добавление объекта для уведомлений
    /// </summary>
    /// <param name="notifyObjectsInfos">Информация о объектах уведомления</param>
    public void AddSubscriber(params NotifyObjectInfo[] notifyObjectsInfos)
    {
      // Logged before the null checks, so the entry appears even when nothing is added.
      Logger.Debug("NotifyObjectManager.AddSubscriber");
      // Once Dispose has cleared the session, every public entry point returns without doing
      // anything.
      if (notifyObjectsInfos == null || JalmeZoSession == null)
        return;

      foreach (var notifyObjectInfo in notifyObjectsInfos)
        _AddSubscriber(notifyObjectInfo);
    }
    private void _AddSubscriber(NotifyObjectInfo notifyObjectInfo)
    {
      // Entries without a connection id or a type are skipped, because events could not be
      // routed to any browser for them.
      if (notifyObjectInfo == null || String.IsNullOrWhiteSpace(notifyObjectInfo.ConnectionId) || notifyObjectInfo.Type == null || JalmeZoSession == null)
        return;
      Logger.Debug("NotifyObjectManager._AddSubscriber, NOI: " + notifyObjectInfo);

      // Получить оповещаемые объекты (если нет - создать):
      Dictionary<String, INotifyObject> objectSubscribers;
      // The outer dictionary compares types by current culture, ignoring case, while the inner one
      // below uses the invariant culture.
      if (!_NotifyObject.TryGetValue(notifyObjectInfo.Type, out objectSubscribers))
      {
        objectSubscribers = new Dictionary<string, INotifyObject>(StringComparer.InvariantCultureIgnoreCase);
        _NotifyObject[notifyObjectInfo.Type] = objectSubscribers;
      }

      // Найти существующий и добавить в него подписчика:
      INotifyObject notifyObject;
      // If the existing object refuses the subscriber, or the slot holds null, a new object is
      // built and replaces the old one under the same name; the old one is disposed when replaced.
      if (objectSubscribers.TryGetValue(notifyObjectInfo.UniqueName, out notifyObject) && notifyObject != null && notifyObject.AddSubscriber(notifyObjectInfo))
        return; // {поиск такого объекта и добавление подписанта прошло успешно}

      Logger.Debug("NotifyObjectManager._AddSubscriber, CreateNotifyObject");
      // A null result means no object can be built for this description, and the request is
      // silently dropped.
      notifyObject = NotifyObjectBuilder.CreateNotifyObject(this, notifyObjectInfo);
      if (notifyObject != null)
      {
        INotifyObject oldNotifyObject;
        if (objectSubscribers.TryGetValue(notifyObject.UniqueName, out oldNotifyObject) && oldNotifyObject != null && oldNotifyObject != notifyObject)
          oldNotifyObject.Dispose();
        objectSubscribers[notifyObject.UniqueName] = notifyObject;
      }
    }



    /// <summary>
    /// Переподписка на объекты с заданными параметрами
    /// </summary>
    /// <param name="notifyObjectInfo">Информация о объектах уведомления</param>
    public void ResubscribeEvents(NotifyObjectInfo[] notifyObjectInfo)
    {
      // Unlike AddSubscriber, an empty array also returns early here.
      if (notifyObjectInfo == null || notifyObjectInfo.Length == 0 || JalmeZoSession == null)
        return;
      Logger.Debug("NotifyObjectManager.ResubscribeEvents: " + String.Join(", ",
        notifyObjectInfo.Select(item => item.ToString()).ToArray()));

      // Доступ по клиентам:
      var noiDictionary = new Dictionary<string, List<NotifyObjectInfo>>(StringComparer.CurrentCultureIgnoreCase);
      // Entries are grouped first by connection id, so each browser connection is corrected once
      // with all of its entries.
      foreach (var notifyObjectInfoItem in notifyObjectInfo)
      {
        if (notifyObjectInfoItem.ConnectionId == null)
          continue;
        List<NotifyObjectInfo> noiList;
        if (!noiDictionary.TryGetValue(notifyObjectInfoItem.ConnectionId, out noiList))
        {
          noiList = new List<NotifyObjectInfo>();
          noiDictionary[notifyObjectInfoItem.ConnectionId] = noiList;
        }
        noiList.Add(notifyObjectInfoItem);
      }

      // Корректировка списка подписанных объектов для указанных пользователей:
      foreach (var keyValue in noiDictionary)
        _ResubscribeEvents(keyValue.Key, keyValue.Value);
    }
    private void _ResubscribeEvents(String connectionId, List<NotifyObjectInfo> value)
    {
      // Groups whose key is blank are dropped as a whole.
      if (String.IsNullOrWhiteSpace(connectionId) || value == null || value.Count == 0 || JalmeZoSession == null)
        return;

      // Для пользователя: доступ по уникальному имени:
      var noiDictionary = new Dictionary<string, List<NotifyObjectInfo>>(StringComparer.CurrentCultureIgnoreCase);
      // Within one connection, entries are grouped by unique name, so each notify object gets a
      // single correction call.
      foreach (var notifyObjectInfoItem in value)
      {
        var uniqueName = notifyObjectInfoItem.UniqueName;
        List<NotifyObjectInfo> noiList;
        if (!noiDictionary.TryGetValue(uniqueName, out noiList))
        {
          noiList = new List<NotifyObjectInfo>();
          noiDictionary[uniqueName] = noiList;
        }
        noiList.Add(notifyObjectInfoItem);
      }

      // Корректировка списка подписанных объектов для указанного пользователя:
      foreach (var keyValue in noiDictionary)
        _SubscriberCorrection(connectionId, keyValue.Value);
    }
    private void _SubscriberCorrection(String connectionId, List<NotifyObjectInfo> notifyObjectsInfos)
    {
      if (notifyObjectsInfos == null || notifyObjectsInfos.Count == 0 || String.IsNullOrWhiteSpace(connectionId) || JalmeZoSession == null)
        return;

      // Only the first entry decides the type and unique name; the other entries in the group are
      // assumed to share them.
      var notifyObjectInfo = notifyObjectsInfos.FirstOrDefault();
      if (notifyObjectInfo == null || notifyObjectInfo.Type == null)
        return;
      Logger.Debug("NotifyObjectManager._SubscriberCorrection, NOI: " + notifyObjectInfo);

      // Получить оповещаемые объекты (если нет - создать):
      Dictionary<String, INotifyObject> objectSubscribers;
      if (!_NotifyObject.TryGetValue(notifyObjectInfo.Type, out objectSubscribers))
      {
        objectSubscribers = new Dictionary<string, INotifyObject>(StringComparer.InvariantCultureIgnoreCase);
        _NotifyObject[notifyObjectInfo.Type] = objectSubscribers;
      }

      // Корректировка списка подписанных объектов для пользователя:
      INotifyObject notifyObject;
      // An existing object adjusts the subscriber set of this connection to the full list given.
      if (objectSubscribers.TryGetValue(notifyObjectInfo.UniqueName, out notifyObject) && notifyObject != null)
        notifyObject.SubscriberCorrection(connectionId, notifyObjectsInfos.ToArray());
      else
      {
        // The connection id of the group is written back into the first entry, changing the
        // caller's object before it is passed to the builder.
        notifyObjectInfo.ConnectionId = connectionId;
        notifyObject = NotifyObjectBuilder.CreateNotifyObject(this, notifyObjectInfo);
        if (notifyObject != null)
        {
          notifyObject.SubscriberCorrection(connectionId, notifyObjectsInfos.ToArray());
          // The object is stored only after the correction, under the name from the request rather
          // than the object's own UniqueName.
          objectSubscribers[notifyObjectInfo.UniqueName] = notifyObject;
        }
      }
    }

    /// <summary>
    /// Материализовать экземпляр обработчика событий по его описанию в <paramref name="notifyObjectInfo" />
    /// </summary>
    /// <param name="notifyObjectInfo">Описание обработчика событий</param>
    /// <returns>Экземпляр объекта <see cref="INotifyObject" />; <code>null</code> - нет объекта обработчика событий для него</returns>
    public INotifyObject GetNotifyObject(NotifyObjectInfo notifyObjectInfo)
    {
      if (notifyObjectInfo == null || notifyObjectInfo.Type == null)
        return null;

      // Получить оповещаемые объекты:
      Dictionary<String, INotifyObject> notifyObjects;
      // Returns null without creating anything; unlike the subscribe paths, lookups never add an
      // empty type bucket.
      if (!_NotifyObject.TryGetValue(notifyObjectInfo.Type, out notifyObjects))
        return null;

      INotifyObject notifyObject;
      notifyObjects.TryGetValue(notifyObjectInfo.UniqueName, out notifyObject);
      return notifyObject;
    }

    /// <summary>
    /// Удаление подписчика
    /// </summary>
    /// <param name="notifyObjectsInfos">Описание по удаляемым подписчикам (объектам оповещения)</param>
    public void RemoveSubscriber(params NotifyObjectInfo[] notifyObjectsInfos)
    {
      if (notifyObjectsInfos == null || notifyObjectsInfos.Length == 0 || JalmeZoSession == null)
        return;
      Logger.Debug("NotifyObjectManager.RemoveSubscriber");

      foreach (var notifyObjectInfo in notifyObjectsInfos)
        _RemoveSubscriber(notifyObjectInfo);
    }
    /// <summary>
    /// Удалить подписчика (по этому же объекту с клиента был добавлен подписчик)
    /// </summary>
    /// <param name="notifyObjectInfo">Описание объекта оповещения</param>
    private void _RemoveSubscriber(NotifyObjectInfo notifyObjectInfo)
    {
      // A blank connection id means no subscriber could have been added, so there is nothing to
      // remove.
      if (notifyObjectInfo == null || String.IsNullOrWhiteSpace(notifyObjectInfo.ConnectionId) || notifyObjectInfo.Type == null || JalmeZoSession == null)
        return;

      // Получить оповещаемые объекты:
      Dictionary<String, INotifyObject> objectSubscribers;
      if (!_NotifyObject.TryGetValue(notifyObjectInfo.Type, out objectSubscribers))
        return;
      _RemoveSubscriber(objectSubscribers, notifyObjectInfo);
    }

    /// <summary>
    /// Удаление подписчика
    /// </summary>
    /// <param name="objectSubscribers">Группа объектов-подписанных на определённый тип событий</param>
    /// <param name="notifyObjectInfo">Описание объекта оповещения</param>
    private void _RemoveSubscriber(Dictionary<string, INotifyObject> objectSubscribers, NotifyObjectInfo notifyObjectInfo)
    {
      if (objectSubscribers == null || notifyObjectInfo == null || JalmeZoSession == null)
        return;
      var uniqueName = notifyObjectInfo.UniqueName;

      // Получить оповещаемый объект:
      INotifyObject notifyObject;
      if (!objectSubscribers.TryGetValue(uniqueName, out notifyObject))
        return;

      // The entry is removed from the bucket only after the object has been disposed; an empty
      // type bucket stays in place.
      if (_RemoveSubscriber(notifyObject, notifyObjectInfo))
        objectSubscribers.Remove(uniqueName);
    }

    /// <summary>
    /// Удаление подписчика с оповещаемого объекта
    /// </summary>
    /// <param name="notifyObject">Оповещаемый объект</param>
    /// <param name="notifyObjectInfo">Описание объекта оповещения</param>
    /// <returns><code>true</code> - Объект оповещения после удаления подписчика можно удалить из группы объектов-подписанных на определённый тип событий</returns>
    private bool _RemoveSubscriber(INotifyObject notifyObject, NotifyObjectInfo notifyObjectInfo)
    {
      if (notifyObject == null || JalmeZoSession == null)
        return false;
      notifyObject.RemoveSubscriber(notifyObjectInfo);
      // The object stays alive while any subscriber remains.
      if (notifyObject.SubscribersCount > 0)
        return false;

      Logger.Debug("NotifyObjectManager._RemoveSubscriber. NOI: " + notifyObjectInfo + ", NO:" + notifyObject);
      notifyObject.Dispose();
      return true;
    }

    /// <summary>
    /// Sends the event only to the listed connections, through the NotifyHub context held by the
    /// global SignalR host.
    /// </summary>
    public void OnNotifyEvent(String[] connectionsIds, NotifyObjectInfo notifyObjectInfo, NotifyObjectEventData notifyObjectEventData)
    {
      var chubHubContext = GlobalHost.ConnectionManager.GetHubContext<NotifyHub>();
      chubHubContext.Clients.Clients(connectionsIds).OnNotifyEvent(notifyObjectInfo, notifyObjectEventData);
    }

    /// <summary>
    /// Освободить ресурсы
    /// </summary>
    public void Dispose()
    {
      // Освободить объекты-подписчиков:
      foreach (var objectSubscribers in _NotifyObject)
      {
        // Освободить объекты-подписчиков по этому объекту:
        foreach (var notifyObject in objectSubscribers.Value)
          notifyObject.Value.Dispose();
      }

      // Every object is disposed before the maps are cleared; setting the session to null
      // afterwards makes all later calls return early.
      _NotifyObject.Clear();
      JalmeZoSession = null;
    }

  }
}
