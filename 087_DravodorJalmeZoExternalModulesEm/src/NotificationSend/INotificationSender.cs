using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.NotificationSend
{
    /// <summary>
    /// Сервис отправки уведомлений
    /// </summary>
    /// <remarks>
    /// <para>
    /// Объект "Сервис отправки уведомлений" задан "Точкой расширения", то есть данный сервис можно модифицировать
    /// или расширить изменением текущей реализации. У переопределенного сервиса необходимо сохранить следующие
    /// методы:
    /// </para>
    ///
    /// <para>a) конструктор с тем же набором параметров, как указано в модели;</para>
    /// <description>Конструктор должен принимать:
    /// <para>
    /// - принимать сессию доступа к серверу приложений - объект класса <see cref="ISession"/> - моделью определен
    /// отдельный reapet для сессии доступа к серверу приложений.
    /// </para>
    /// <para>
    /// Примечание: Публикация в модели предполагает, что будет как минимум одна метода, которую выполняет конструктор
    /// класса сервиса, эта метода может оказаться просто заглушкой. Формально необходимо не менять сигнатуру
    /// конструктора класса сервиса.
    /// </para>
    /// </description>
    ///
    /// <para>
    /// b) метод SendNotification - Метод отправляет автоматически заполняемые письма, в которых макросы заменяются
    /// на переданные параметры, если тема и тело письма не пустые. При успешной отправке письма из конечного
    /// получателя заменяется на email, заданный в параметрах, а затем письмо переносится из исходящих в отправленные.
    /// </para>
    /// <description>
    /// Параметры метода:
    /// <para>
    /// - <i>folderName</i> - имя папки из которой было запущено событие для отправки письма.
    /// </para>
    /// <para>
    /// - <i>authorName</i> - имя автора вызвавшего событие
    /// </para>
    /// <para>
    /// - <i>linkedDocumentName</i> - имя документа, связанного с папкой из которой было запущено событие.
    /// </para>
    /// <para>
    /// - <i>taskContent</i> - содержимое задачи, которая породила событие.
    /// </para>
    /// <para>
    /// - <i>term</i> - строка с сообщением о сроках выполнения задачи.
    /// </para>
    /// <para>
    /// - <i>hyperLinkOnTask</i> - ссылка на задачу.
    /// </para>
    /// <para>
    /// - taskTypeID - ссылка на тип задачи
    /// </para>
    /// <para>
    /// - authorID - объект OID создателя
    /// </para>
    /// <para>
    /// - userID - объект OID пользователя 
    /// </para>
    /// <para>
    /// - objectID - идентификатор объекта, по которому происходит событие 
    /// </para>
    /// </description>
    ///
    /// <para>
    /// c) метод SendNotificationByExistEmail - отправляет существующий email по указанному шаблону и заменяет
    /// параметры в письме на указанные, либо (в случае, если параметры не указаны) заменяет параметры в
    /// стандартных макросах, используемых при отправке уведомлений в пользователям. (см. Replacer)
    /// </para>
    /// <description>
    /// <para>
    /// Параметры метода:
    /// </para>
    /// <para>
    /// - <i>templateOID</i> - идентификатор шаблона из котором будут использоваться в письме. Шаблон представляет
    /// собой объект типа Email message в системе JalmeZo. В полях Body и Subject несоходимо оставить макросы, которые
    /// будут заменяться на переданные в параметрах : - [[FOLDER_NAME]] - имя папки из которой было запущено событие
    /// для отправки письма.
    /// - [[AUTHOR_NAME]] - имя автора вызвавшего событие - [[LINKED_DOCUMENT_NAME]] - имя документа, связанного с
    /// папкой из которой было запущено событие. - [[TASK_CONTENT]] - содержимое задачи, которая породила событие -
    /// [[TERM]] - срок. - [[LINK_ON_TASK]] - ссылка на задачу. Внимание: Макросы обязательно должны быть в полях
    /// Body и Subject, иначе символы замены будут отображаться. - <i>folderName</i> - Имя папки, которая будет
    /// заменять параметр [[FOLDER_NAME]] - <i>authorName</i> - Имя автора, которое будет заменять параметр [[AUTHOR_NAME]]
    /// - <i>linkedDocumentName</i> - Имя документа, которое будет заменять параметр [[LINKED_DOCUMENT_NAME]]
    /// - <i>taskContent</i> - Содержимое задачи - <i>term</i> - Строка с сообщением о сроках выполнения задачи
    /// - <i>hyperLinkOnTask</i> - Ссылка, ведущая на задачу который породила событие - <i>taskTypeID</i> - Идентификатор
    /// внутреннего типа задачи. - <i>objectOID</i> - Идентификатор объекта, по которому происходит вызов.
    /// </para>
    /// <para>
    /// Примечание: Любой из параметров metoda SendNotificationByExistEmail может быть null, если параметры замены не
    /// указаны, то будут использоваться стандартные, указанные в классе Replacer. По умолчанию в письме будут
    /// использованы параметры [[SERVER_NAME]], [[CURRENT_DATE]], если указан <i>objectOID</i>, то будут использоваться
    /// все параметры.
    /// </para>
    /// </description>
    /// </remarks>
    /// <seealso cref="NotificationsEmailSend"/>
    internal interface INotificationSender
    {
        /// <summary>
        /// Метод отправляет автоматически заполняемые письма по заданному шаблону, если тема и тело письма не пустые.
        /// При успешной отправке письма из конечного получателя заменяется на email, заданный в параметрах, а затем 
        /// письмо переносится из исходящих в отправленные.
        /// </summary>
        /// <param name="folderName">Имя папки, которая породила событие</param>
        /// <param name="authorName">Имя автора вызвавшего событие</param>
        /// <param name="linkedDocumentName">Имя документа связанного с папкой</param>
        /// <param name="taskContent">Содержимое задачи-события</param>
        /// <param name="term">Строка с сообщением о сроках выполнения задачи</param>
        /// <param name="recipientEmailAddress">Email получателя</param>
        /// <param name="notificationType">Тип уведомления, в данном случае - email</param>
        /// <param name="hyperLinkOnTask">Ссылка на задачу, которая породила событие</param>
        /// <param name="taskTypeID">Ссылка на тип задачи</param>
        /// <param name="authorID">OID создателя</param>
        /// <param name="userID">OID пользователя</param>
        /// <param name="objectID">Идентификатор объекта, по которому происходит событие</param>
        void Send(string folderName, string authorName, string linkedDocumentName,
                  string taskContent, string term, string recipientEmailAddress,
                  NotificationType notificationType, string hyperLinkOnTask, DS.OID taskTypeID, DS.OID authorID, DS.OID userID, DS.OID objectID);

        /// <summary>
        /// Метод отправляет существующий email по указанному шаблону и заменяет параметры в письме на указанные, 
        /// либо (в случае, если параметры не указаны) заменяет параметры в стандартных макросах, используемых 
        /// при отправке уведомлений в пользователям. (см. Replacer)
        /// </summary>
        /// <param name="templateOID">Идентификатор шаблона</param>
        /// <param name="notificationType">Тип уведомления, в данном случае - email</param>
        /// <param name="recipientEmailAddress">Email получателя</param>
        /// <param name="folderName">Имя папки, которая породила событие</param>
        /// <param name="authorName">Имя автора вызвавшего событие</param>
        /// <param name="linkedDocumentName">Имя документа связанного с папкой</param>
        /// <param name="taskContent">Содержимое задачи-события</param>
        /// <param name="term">Строка с сообщением о сроках выполнения задачи</param>
        /// <param name="hyperLinkOnTask">Ссылка на задачу, которая породила событие</param>
        /// <param name="taskTypeID">Ссылка на тип задачи</param>
        /// <param name="objectOID">Идентификатор объекта, по которому происходит событие</param>
        void SendExistEmail(DS.OID templateOID, NotificationType notificationType, string recipientEmailAddress, string folderName,
                               string authorName, string linkedDocumentName, string taskContent,
                               string term, string hyperLinkOnTask, DS.OID taskTypeID, DS.OID objectOID);
    }
}
