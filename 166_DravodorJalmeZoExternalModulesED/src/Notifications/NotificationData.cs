using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications
{
    /// <summary>
    /// Информация об уведомлении
    /// </summary>
    [Serializable]
    public class NotificationInfo
    {
        /// <summary>
        /// Идентификатор пользователя кому отправляется уведомление
        /// </summary>
        public DS.OID UserID { get; set; }

        /// <summary>
        /// Идентификатор объекта у которого меняется состояние
        /// </summary>
        public DS.OID ObjectID { get; set; }

        /// <summary>
        /// Идентификатор объекта - категории
        /// </summary>
        public DS.OID CategoryObjectID { get; set; }

        /// <summary>
        /// Время отправки уведомления
        /// </summary>
        public NotificationType TypeOfNotification { get; set; }

        /// <summary>
        /// Информация о задаче при создании
        /// </summary>
        public NotificationTaskInformation Task { get; set; }

        /// <summary>
        /// Идентификатор объекта для которого устанавливается сообщение
        /// (Этот объект является владельцем объекта ObjectID при установке характеристики)
        /// </summary>
        public DS.OID ParentOID { get; set; }
    }

    /// <summary>
    /// Предоставляет отдельные данные о задаче
    /// </summary>
    [Serializable]
    public class NotificationTaskInformation
    {
        /// <summary>
        /// Идентификатор автора
        /// </summary>
        public DS.OID AuthorID { get; set; }

        /// <summary>
        /// Идентификатор исполнителя
        /// </summary>
        public DS.OID ExecutorID { get; set; }

        /// <summary>
        /// Идентификатор категории исполнителя
        /// </summary>
        public DS.OID ExecutorCategoryID { get; set; }

        /// <summary>
        /// Идентификаторы соисполнителей
        /// </summary>
        public DS.OID[] CoExecutors { get; set; }

        /// <summary>
        /// Идентификатор тип задачи
        /// </summary>
        public DS.OID TaskTypeOID { get; set; }

        /// <summary>
        /// Срок задачи
        /// </summary>
        public DateTime TaskTermDate { get; set; }

        /// <summary>
        /// Идентификатор связанного документа
        /// </summary>
        public DS.OID LinkedDocumentOID { get; set; }

        /// <summary>
        /// Содержимое задачи
        /// </summary>
        public string TaskContent { get; set; }
    }
}
