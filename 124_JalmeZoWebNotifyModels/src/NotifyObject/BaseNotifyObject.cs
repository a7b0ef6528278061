using System;
using System.Collections.Generic;
using System.Linq;
using JalmeZo.Web.Notify.Models.SignalRConnection;

namespace JalmeZo.Web.Notify.Models.NotifyObject {
    /// <summary>
    /// Базовий клас для всіх об'єктів сповіщень
    /// </summary>
    /// <remarks>Нотифікації працюють по такому принципу. Клієнт підключається до WebSocket і кожного разу з ним є id підключення вікна
    /// Для кожного події є свій об'єкт, наприклад NotifyCommitClient, NotifyDocumentFile, NotifyPrint, NotifyUserSettings.
    /// Для кожного об'єкта реалізовано intreface IObjectEvents з функцією OnEvent .
    /// 
    /// В об'єкті, наприклад, NotifyDocumentFile.File - підписуємося на події об'єкта
    ///  _SessionObject = _SessionObjectManager.GetOrAdd(new SessionObjectInfo() { Type = DocumentFileViewServerOverLinqExtension.SessionObject.FILE_SESSIONOBJECT_NAME, OID = documentFile.OID });
    ///  _SessionObject.AddEventSubscriber(NotifyObject.UniqueName, this);
    ///  
    /// Якщо подія відбулася - вони переходять у функцію OnEvent
    ///     public void OnEvent() {
    ///         _NotifyObjectManager.OnNotifyEvent(_SessionObject.SubscriberConnectionsIds, _NotifyObjectInfo, new NotifyObjectEventData());
    ///     }
    ///     
    ///     Функція _NotifyObjectManager.OnNotifyEvent вже відправляє повідомлення на web-browser.
    /// </remarks>
    public abstract class BaseNotifyObject : INotifyObject {
        //Унікальне ім'я об'єкта
        protected string _UniqueName;

        //Інформація про об'єкт, для якого відбулася подія
        protected readonly NotifyObjectInfo _NotifyObjectInfo;

        //Менеджер, в якому зберігають події
        protected readonly INotifyObjectManager _NotifyObjectManager;

        //Об'єкт з подією, з якої виклакають OnEvent
        //Наприлад це SessionObject
        protected IDisposable _NotifyObject;

        /// <summary>
        /// The first subscriber is added without the count check, since a fresh object has no
        /// subscribers yet and would otherwise be refused.
        /// </summary>
        public BaseNotifyObject(INotifyObjectManager notifyObjectManager, NotifyObjectInfo notifyObjectInfo) {
            _NotifyObjectManager = notifyObjectManager;
            _NotifyObjectInfo = notifyObjectInfo;
            _UniqueName = notifyObjectInfo.UniqueName;
            _AddSubscriber(notifyObjectInfo.ConnectionId, false);
        }


        //Список підключень від html-page
        // key->connectionID
        // value->count subscriber
        private readonly Dictionary<string, int> _Subscribers = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Total of per-connection counts, not the number of connections: one connection subscribed
        /// twice plus another subscribed once gives 3.
        /// </summary>
        public int SubscribersCount {
            get {
                lock (_Subscribers) {
                    return _Subscribers.Select(item => {
                        return item.Value;
                    }
                    ).Sum();
                }

            }
        }

        /// <summary>
        /// Добавити нового підписника якщо підключення відбулося вперше
        /// </summary>
        /// <param name="connectionId"></param>
        public virtual bool AddSubscriber(NotifyObjectInfo notifyObjectInfo) {

            if (notifyObjectInfo == null) {
                return false;
            }

            // checkCount is true here, so an object whose subscribers were all dropped accepts no
            // new ones and reports false; the caller must then create a new object.
            return _AddSubscriber(notifyObjectInfo.ConnectionId, true);

        }

        public bool _AddSubscriber(string connectionId, bool checkCount) {
            lock (_Subscribers) {
                //Підключення не активне
                //перераховуємо всіх підписників
                if (checkCount && _Subscribers.Count == 0) {
                    return false;
                }

                int countSubscriber;
                // A missing key leaves countSubscriber at 0, so the first add stores 1 and each
                // later add from the same connection increments it.
                _Subscribers.TryGetValue(connectionId, out countSubscriber);
                countSubscriber++;
                _Subscribers[connectionId] = countSubscriber;


                Logs.Logger.Debug($"NotifyObject._AddSubscriber, ConnectionID: {connectionId}, UniqueName: {UniqueName}, checkCount: {checkCount.ToString()}, Subscribers count: {_Subscribers.Count.ToString()}");
            }
            return true;
        }



        /// <summary>
        /// Видаляємо підписника, коли connection закривається
        /// </summary>
        /// <param name="connectionId"></param>
        public virtual void RemoveSubscriber(NotifyObjectInfo notifyObjectInfo) {

            if (notifyObjectInfo == null) {
                return;
            }

            string connectionId = notifyObjectInfo.ConnectionId;

            lock (_Subscribers) {

                Logs.Logger.Debug($"NotifyObject.RemoveSubscriber, ConnectionID: {connectionId}, Subscribers count: {_Subscribers.Count.ToString()}");

                //Можливо ми не добавили йього в список, а він вже закрився
                if (!_Subscribers.ContainsKey(connectionId)) {
                    return;
                }

                int countSubscriber;
                _Subscribers.TryGetValue(connectionId, out countSubscriber);
                countSubscriber--;
                //Це останній дохідний пункт
                if (countSubscriber < 1) {
                    _Subscribers.Remove(connectionId);
                } else {
                    _Subscribers[connectionId] = countSubscriber;
                }
            }

            // Called outside the lock; the sweep locks again by itself.
            _RemovedInactiveConnections();
        }

        public virtual string UniqueName => _UniqueName;

        public virtual void OnEvent() {
        }


        private string[] SubscriberConnectionsIds {
            get {
                lock (_Subscribers) {
                    // Copied into an array under the lock so callers can iterate without holding
                    // it.
                    return _Subscribers.Select(item => item.Key).ToArray();
                }
            }
        }

        /// <summary>
        /// Повідомляємо браузер, що відбулася одна з подій
        /// </summary>
        protected virtual void _OnNotifyEvent(NotifyObjectEventData notifyObjectEventData) {

            // Inactive connections are pruned first, so notices go only to connections that are
            // still open.
            var subscribersIds = _GetActiveConnectionsOrDisposeObject();

            //Після перебору, видалення непідключених bit-socket можливо взагалі нікого не залишилося
            if (subscribersIds == null || subscribersIds.Length == 0) {
                return;
            }
            // The manager is called outside the lock, so sending to the browser does not block
            // subscriber changes.
            _NotifyObjectManager.OnNotifyEvent(subscribersIds, _NotifyObjectInfo, notifyObjectEventData);
        }


        /// <summary>
        /// Получаєм відкриті підключення до SignalR
        /// </summary>
        protected string[] _GetActiveConnectionsOrDisposeObject() {

            //Закриваємо не відкриті підключення
            _RemovedInactiveConnections();
            var subscribersIds = SubscriberConnectionsIds;
            //Можливо всі підключення вони не відкриті
            if (subscribersIds.Length > 0) {
                return subscribersIds;
            }

            //Якщо в нас немає жадных відкритих підключень, то видаляємо даний об'єкт з пам'яті
            Dispose();
            return null;
        }

        /// <summary>
        /// Видаляемо з списку відкиті підключення для даного обєкта.
        /// В даного обєкта є список підключень, яким треба про нього повідомляти
        /// </summary>
        private void _RemovedInactiveConnections() {
            //Список всіх активних підключень для цього объекта
            //(див.опис Коектів до див. NotifyObject). В іншому разі ми будемо перебирати незадіяні Connections
            var allConnections = SubscriberConnectionsIds;
            if (allConnections.Length == 0) {
                return;
            }

            //Перевіряемо яки із цих підключень відкриті
            var activeConnections = ActiveConnectionsManager.IsConnectionsActive(allConnections);
            List<string> inactiveConnections = new List<string>();
            for (int i = 0; i < allConnections.Length; i++) {
                //Активне підключення
                if (activeConnections[i] == true) {
                    continue;
                }
                inactiveConnections.Add(allConnections[i]);
            }
            _RemovedInactiveConnections(inactiveConnections);
        }

        protected virtual void _RemovedInactiveConnections(List<string> inactiveConnection) {
            if (inactiveConnection == null || inactiveConnection.Count == 0) {
                return;
            }

            lock (_Subscribers) {
                Logs.Logger.Debug($"NotifyObject.RemovedInactiveConnections: {string.Join(", ", inactiveConnection)}");

                foreach (var connectionId in inactiveConnection) {
                    // The whole entry is removed whatever its count, because a closed connection
                    // can no longer receive any notice.
                    _Subscribers.Remove(connectionId);
                }
            }

        }


        /// <summary>
        /// Can be called more than once: the event source is nulled after disposal, and clearing an
        /// empty dictionary is harmless.
        /// </summary>
        public virtual void Dispose() {
            //Відписуємося від об'єкту
            if (_NotifyObject != null) {

                Logs.Logger.Debug($"NotifyObject.Dispose. _NotifyObject: {_NotifyObject.ToString()}");

                _NotifyObject.Dispose();
                _NotifyObject = null;
            }

            lock (_Subscribers) {

                //Видаляємо всі підключення
                _Subscribers.Clear();
            }
        }

        public virtual void SubscriberCorrection(string connectionId, NotifyObjectInfo[] notifyObjectInfos) {

            if (notifyObjectInfos == null || notifyObjectInfos.Length == 0) {
                return;
            }

            var count = notifyObjectInfos.Length;

            lock (_Subscribers) {
                Logs.Logger.Debug($"NotifyObject.SubscriberCorrection. ConnectionID: {connectionId}, count: {count.ToString()}"); 
                // Overwrites the count with the number of infos the page reported as still open,
                // instead of adding to it.
                _Subscribers[connectionId] = count;
            }
        }

        public override string ToString() {
            return UniqueName;
        }
    }

}
