using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Modules.SessionObjects;

namespace JalmeZo.Web.Notify.Models.NotifyObject {
    public interface INotifyObjectManager {
        IJalmeZoSession JalmeZoSession {
            get;
        }

        WebClientSettings WebClientSettings {
            get;
        }
        /// <summary>
        /// Физический SessionObjectManager где хранятся физические SessionObject
        /// </summary>
        ISessionObjectsManager SessionObjectsManager {
            get;
        }
        /// <summary>
        /// Регістрвція поточного об'єкта в сессії сервера
        /// </summary>
        /// <param name="notifyObjectInfo"></param>
        void AddSubscriber(params NotifyObjectInfo[] notifyObjectsInfos);


        /// <summary>
        /// Takes a plain array, unlike the params add and remove methods, so callers must build the
        /// array themselves.
        /// </summary>
        void ResubscribeEvents(NotifyObjectInfo[] notifyObjectInfo);

        /// <summary>
        /// Видалення підписчика з подій об'єкта
        /// </summary>
        void RemoveSubscriber(params NotifyObjectInfo[] notifyObjectsInfos);

        /// <summary>
        /// connectionsIds holds only connections the notify object found open just before calling;
        /// it is never empty here.
        /// </summary>
        void OnNotifyEvent(string[] connectionsIds, NotifyObjectInfo notifyObjectInfo, NotifyObjectEventData notifyObjectEventData);
    }
}
