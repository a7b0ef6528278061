namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications
{
    /// <summary>
    /// Содержит информацию об уведомлении.
    /// </summary>
    public interface INotification
    {
        /// <summary>
        /// Returns the info to send, so a handler may change or replace it.
        /// </summary>
        NotificationInfo SendNotification(NotificationInfo info);
    }
    public interface INotificationInternalManager
    {
        void AdviseOnDelivery(INotification notification);
        void UnadviseOnDelivery(INotification notification);
    }
    /// <summary>
    /// Определяет на какое событие происходит уведомление.
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// Zero is the default, used when no event is set.
        /// </summary>
        Unspecified,

        WorkflowPointDelivery, // Точка доставлена пользователю.
        WorkflowPointApproachingTerm, // Точка маршрута подходит к контрольному сроку.
        WorkflowPointOverdue, // Точка маршрута просрочена.

        DocumentCreated, // Новый документ

        NewEmail, // Новое входящее сообщение.

        /// <summary>
        /// A general change event, such as changed columns, for events that have no type of their
        /// own.
        /// </summary>
        DocumentGenericAction, // Мета действие для объявления изменения каких либо параметров(в основном колонок в табличном представлении).
    }
}
