using DS;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.EmailSend
{
    /// <summary>
    /// Сервис отправки электронных писем
    /// </summary>
    /// <remarks>
    /// <para>
    /// Объект "Сервис отправки электронных писем" задан "Точкой расширения", то есть данный сервис можно модифицировать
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
    /// <para>b) метод Send</para>
    /// <description>метод отправляет письмо с заданными параметрами. Назначение параметров метода:
    /// <para>
    /// - <i>recipientEmailAddress</i> - Адрес получателя письма.
    /// </para>
    /// <para>
    /// - <i>subject</i> - Тема письма.
    /// </para>
    /// <para>
    /// - <i>messageHtmlBody</i> - Тело письма.
    /// </para>
    /// <para>
    /// Метод должен возвращать идентификатор созданного письма.
    /// </para>
    /// </description>
    ///
    /// <para>
    /// c) метод SendExistEmail - отправляет существующий email по указанному шаблону и заменяет параметры в письме
    /// на указанные, либо (в случае, если параметры не указаны) заменяет параметры в стандартных макросах,
    /// используемых при отправке уведомлений в пользователям. (см. Replacer)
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
    /// Body и Subject, иначе символы замены будут отображаться. - <i>subject</i> - тема письма, которая будет
    /// отправлена. - <i>recipientEmailAddress</i> - Адрес получателя письма. - <i>folderName</i> - Имя папки,
    /// которая будет заменять параметр [[FOLDER_NAME]] - <i>authorName</i> - Имя автора, которое будет заменять
    /// параметр [[AUTHOR_NAME]] - <i>linkedDocumentName</i> - Имя документа, которое будет заменять параметр
    /// [[LINKED_DOCUMENT_NAME]] - <i>taskContent</i> - Содержимое задачи - <i>taskTypeID</i> - Идентификатор типа задачи
    /// - <i>objectOID</i> - Идентификатор объекта, по которому происходит событие.
    /// </para>
    /// <para>
    /// - <i>term</i> - Строка с сообщением о сроках выполнения задачи - <i>hyperLinkOnTask</i> Ссылка, ведущая на
    /// задачу который породила событие - <i>taskTypeID</i> - Идентификатор внутреннего типа задачи.
    /// </para>
    /// <para>
    /// - <i>objectOID</i> - Идентификатор объекта, по которому происходит вызов.
    /// </para>
    /// <para>
    /// Примечание: Любой из параметров metoda SendExistEmail может быть null, если параметры замены не указаны,
    /// то будут использоваться стандартные, указанные в классе Replacer. По умолчанию в письме будут использованы
    /// параметры [[SERVER_NAME]], [[CURRENT_DATE]], если указан <i>objectOID</i>, то будут использоваться
    /// все параметры.
    /// </para>
    /// </description>
    /// </remarks>
    /// <seealso cref="InternalEmailSend"/>
    internal interface IEmailSender
    {
        /// <summary>
        /// Отправить новое письмо
        /// </summary>
        /// <param name="recipientEmailAddress">Адрес получателя письма</param>
        /// <param name="subject">Тема письма</param>
        /// <param name="messageHtmlBody">Тело письма</param>
        DS.OID Send(string recipientEmailAddress, string subject, string messageHtmlBody);

        /// <summary>
        /// Отправить существующий email по указанному шаблону
        /// </summary>
        /// <param name="templateOID">Идентификатор шаблона</param>
        /// <param name="subject">Тема письма</param>
        /// <param name="recipientEmailAddress">Адрес получателя письма</param>
        /// <param name="folderName">Имя папки из которой было запущено событие</param>
        /// <param name="authorName">Имя автора вызвавшего событие</param>
        /// <param name="linkedDocumentName">Имя документа, связанного с папкой из которой было запущено событие</param>
        /// <param name="taskContent">Содержимое задачи, которая породила событие</param>
        /// <param name="term">Строка с сообщением о сроках выполнения задачи</param>
        /// <param name="hyperLinkOnTask">Ссылка, ведущая на задачу который породила событие</param>
        /// <param name="taskTypeID">Идентификатор внутреннего типа задачи</param>
        /// <param name="objectOID">Идентификатор объекта, по которому происходит вызов</param>
        DS.OID SendExistEmail(DS.OID templateOID, string subject, string recipientEmailAddress, string folderName, string authorName,
                               string linkedDocumentName, string taskContent, string term, string hyperLinkOnTask, DS.OID taskTypeID, DS.OID objectOID);
    }
}
