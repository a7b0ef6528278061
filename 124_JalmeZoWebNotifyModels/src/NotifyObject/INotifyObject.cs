using System;

namespace JalmeZo.Web.Notify.Models.NotifyObject {
    /// <summary>
    /// Implementations are disposed once their last open subscriber is gone, which detaches them
    /// from their event source.
    /// </summary>
    public interface INotifyObject : IDisposable {
        /// <summary>
        /// Унікальнаэ. ім'я обєкта, з якого відбулась подія (перевірки лише при створенні об'єкта)
        /// </summary>
        string UniqueName {
            get;
        }

        /// <summary>
        /// Sum of per-connection subscription counts, not the number of distinct connections.
        /// </summary>
        int SubscribersCount {
            get;
        }

        /// <summary>
        /// Добвити нового підписчика на подію
        /// </summary>
        /// <param name="connectionId">Ід добаляємого підключення до WebSocket</param>
        bool AddSubscriber(NotifyObjectInfo notifyObjectInfo);

        /// <summary>
        /// Видалити підписчика події
        /// </summary>
        /// <param name="connectionId">Ід видаляємого підключення до WebSocket</param>
        void RemoveSubscriber(NotifyObjectInfo notifyObjectInfo);


        /// <summary>
        /// При переході між сторінками зчитуємо всі не закриті підключення, а потім оновляємо
        /// </summary>
        void SubscriberCorrection(string connectionId, NotifyObjectInfo[] notifyObjectInfos);
    }
}
