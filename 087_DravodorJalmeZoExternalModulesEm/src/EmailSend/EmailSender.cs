using System;
using System.IO;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using TaskPropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Library = Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Library;
using DS;
using OID = DS.OID;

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
    internal class EmailSender : IEmailSender
    {
        /// <summary>
        /// Address type written on the recipient object of every outgoing message; both Send and
        /// SendExistEmail mark the single "To" recipient as an SMTP address.
        /// </summary>
        private const string _SMTP = "SMTP";
        /// <summary>
        /// Macro placeholders replaced verbatim in subject and body. Replacement is case-sensitive
        /// and exact, so a template must contain these spellings for substitution to happen.
        /// </summary>
        private const string TemplateTaskType       = "[[TASK_TYPE]]";
        private const string TemplateAuthorName     = "[[AUTHOR_NAME]]";
        private const string TemplateTaskContent    = "[[TASK_CONTENT]]";
        private const string TemplateLinkOnTask     = "[[LINK_ON_TASK]]";
        private const string TemplateTerm           = "[[TERM]]";
        private const string TemplateFolderName     = "[[FOLDER_NAME]]";
        private const string TemplateLinkedDocumentName = "[[LINKED_DOCUMENT_NAME]]";

        /// <summary>
        /// Base session; each send works on a clone so the act-as switch and transaction stay off
        /// the caller's session.
        /// </summary>
        private ISession _Session;

        /// <summary>
        /// Конструктор класса для отправки писем.
        /// </summary>
        public EmailSender(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        /// <summary>
        /// Отправка письма
        /// </summary>
        /// <param name="recipientEmailAddress">Адрес получателя письма</param>
        /// <param name="subject">Тема письма</param>
        /// <param name="messageHtmlBody">Тело письма</param>
        public DS.OID Send(string recipientEmailAddress, string subject, string messageHtmlBody)
        {
            // The clone is disposed on every path, including the early returns that yield
            // ApplicationServer.Converters.OID.Unspecified.
            using (var session = _Session.Clone())
            {
                // Everything below runs as the notification service account, so the sender address
                // and the Outgoing folder are that account's, not the caller's. EndActAs in the
                // finally block must stay paired with this call.
                session.AccessControlManager.RoleManager.BeginActAs(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID);
                try
                {
                    // A null default address means the service account cannot send; the method
                    // returns ApplicationServer.Converters.OID.Unspecified instead of throwing, so callers must check the
                    // result.
                    var addressDescription = session.MessagingManager.GetCurrentUserDefaultAddressDescription();
                    if (addressDescription == null)
                    {
                        return ApplicationServer.Converters.OID.Unspecified;
                    }

                    DS.OID messageGalleyDir;
                    if (!session.MessagingManager.TryGetSpecialMessagingFolder(SpecialMessagingFolder.Outbox, out messageGalleyDir))
                    {
                        TraceSources.Main
                                    .Instance
                                    .TraceError("User " + DS.OIDExtensions.ToStringRepresentation(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID) + " has no Outgoing messaging folder!");
                        return ApplicationServer.Converters.OID.Unspecified;
                    }

                    // Создаем письмо
                    DS.OID messageOID;
                    // Joins an existing transaction if there is one; transaction is then null and
                    // committing is left to the outer owner, which is why Commit is guarded.
                    using (var transaction = session.TransactionManager.BeginTransactionIfNotExist())
                    {
                        // вначале создаем объект-письмо
                        var dataManager = session.ObjectDataManager;
                        // The body is stored as UTF-8 bytes, and PR_INTERNET_CPID below records
                        // the matching code page so readers decode with the same encoding.
                        var body = Encoding.UTF8.GetBytes(messageHtmlBody);
                        messageOID = dataManager.CreateObject(messageGalleyDir, MessagesFolder.PR_CONTAINER_CONTENTS, ObjectPropertyBuilder.Create(OutboundMessage.CategoryOID, PropertyTags.ObjectCategoryOID),
                            ObjectPropertyBuilder.Create(addressDescription.Type, Message.PR_SENDER_ADDRTYPE), ObjectPropertyBuilder.Create(addressDescription.Address, Message.PR_SENDER_EMAIL_ADDRESS),
                            ObjectPropertyBuilder.Create(addressDescription.Name, Message.PR_SENDER_NAME), ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT), ObjectPropertyBuilder.Create(body, Signature.Attributes.Body.Tag),
                            ObjectPropertyBuilder.Create(Encoding.UTF8.CodePage, Message.PR_INTERNET_CPID));

                        // затем в объекте-письме объект-получатель данного письма в роли "Кому"
                        dataManager.CreateObject(messageOID, Message.PR_MESSAGE_RECIPIENTS, ObjectPropertyBuilder.Create(Recipient.CategoryOID, PropertyTags.ObjectCategoryOID),
                            ObjectPropertyBuilder.Create(recipientEmailAddress, Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create(_SMTP, Address.PR_ADDR_TYPE), ObjectPropertyBuilder.Create(recipientEmailAddress, PropertyTags.DisplayName),
                            ObjectPropertyBuilder.Create(recipientEmailAddress, Recipient.PR_RECIPIENT_DISPLAY_NAME), ObjectPropertyBuilder.Create(1 /*MAPI_TO*/, Recipient.PR_RECIPIENT_TYPE));

                        if (transaction != null)
                        {
                            transaction.Commit();
                        }
                    }

                    // Submitted only after the message and its recipient are committed; if an
                    // outer transaction owns the work, submission happens before that transaction
                    // commits.
                    session.MessagingManager.SubmitMessage(messageOID);

                    return messageOID;
                }
                finally
                {
                    session.AccessControlManager.RoleManager.EndActAs();
                }
            }
        }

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
        /// <param name="objectOID">Идентификатор объекта, по которому происходит вызов </param>
        public DS.OID SendExistEmail(DS.OID templateOID, string subject, string recipientEmailAddress, string folderName,
                                     string authorName, string linkedDocumentName, string taskContent,
                                     string term, string hyperLinkOnTask, DS.OID taskTypeID, DS.OID objectOID)
        {
            // Same session, act-as and early-return rules as Send.
            using (var session = _Session.Clone())
            {
                session.AccessControlManager.RoleManager.BeginActAs(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID);
                try
                {
                    var addressDescription = session.MessagingManager.GetCurrentUserDefaultAddressDescription();
                    if (addressDescription == null)
                    {
                        return ApplicationServer.Converters.OID.Unspecified;
                    }

                    DS.OID messageGalleyDir;
                    if (!session.MessagingManager.TryGetSpecialMessagingFolder(SpecialMessagingFolder.Outbox, out messageGalleyDir))
                    {
                        TraceSources.Main
                                    .Instance
                                    .TraceError("User " + DS.OIDExtensions.ToStringRepresentation(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID) + " has no Outgoing messaging folder!");
                        return ApplicationServer.Converters.OID.Unspecified;
                    }

                    // Создаем письмо
                    DS.OID messageOID;
                    using (var transaction = session.TransactionManager.BeginTransactionIfNotExist())
                    {
                        var dataManager = session.ObjectDataManager;

                        // Copies the template into the Outgoing folder, skipping the listed
                        // represented-sender tags and the subject, which are set afresh below from
                        // the service account and the filled subject.
                        messageOID = session.ObjectDataManager.CopyObject(templateOID, messageGalleyDir, MessagesFolder.PR_CONTAINER_CONTENTS,
                            Message.PR_SENT_REPRESENTING_NAME, Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS, Message.PR_SENT_REPRESENTING_ADDRTYPE,
                            Message.PR_SENT_REPRESENTING_OID, Message.PR_SUBJECT);

                        // The subject comes from the caller, not from the template, and is filled
                        // before being written to the copy. A null subject here would throw.
                        subject = _ReplaceInSubject(subject, folderName, authorName, linkedDocumentName, taskContent,
                            term, hyperLinkOnTask, taskTypeID);

                        //поля сообщения Body и Subject заполняются из шаблона
                        _FillTempalteBody(dataManager, messageOID, folderName, authorName, linkedDocumentName, taskContent,
                                          term, hyperLinkOnTask, taskTypeID, objectOID);

                        dataManager.SetProperties(messageOID, ObjectPropertyBuilder.Create(addressDescription.Type, Message.PR_SENDER_ADDRTYPE),
                            ObjectPropertyBuilder.Create(addressDescription.Address, Message.PR_SENDER_EMAIL_ADDRESS),
                            ObjectPropertyBuilder.Create(addressDescription.Name, Message.PR_SENDER_NAME), ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT));

                        // затем в объекте-письме объект-получатель данного письма в роли "Кому"
                        dataManager.CreateObject(messageOID, Message.PR_MESSAGE_RECIPIENTS, ObjectPropertyBuilder.Create(Recipient.CategoryOID, PropertyTags.ObjectCategoryOID),
                            ObjectPropertyBuilder.Create(recipientEmailAddress, Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create(_SMTP, Address.PR_ADDR_TYPE), ObjectPropertyBuilder.Create(recipientEmailAddress, PropertyTags.DisplayName),
                            ObjectPropertyBuilder.Create(recipientEmailAddress, Recipient.PR_RECIPIENT_DISPLAY_NAME), ObjectPropertyBuilder.Create(1 /*MAPI_TO*/, Recipient.PR_RECIPIENT_TYPE));

                        if (transaction != null)
                        {
                            transaction.Commit();
                        }
                    }

                    session.MessagingManager.SubmitMessage(messageOID);

                    return messageOID;
                }
                finally
                {
                    session.AccessControlManager.RoleManager.EndActAs();
                }
            }
        }

        /// <summary>
        /// Заменяет параметры в Subject шаблонного письма
        /// </summary>
        /// <param name="subject">Тема письма</param>
        /// <param name="folderName">Имя папки из которой было запущено событие</param>
        /// <param name="authorName">Имя автора</param>
        /// <param name="linkedDocumentName">Имя документа связанного с папкой</param>
        /// <param name="taskContent">Содержимое задачи</param>
        /// <param name="term">Текст на срок выполнения задачи</param>
        /// <param name="hyperLinkOnTask">Ссылка на задачу, которая породила письмо</param>
        /// <param name="taskTypeID">Идентификатор внутреннего типа задачи</param>
        private string _ReplaceInSubject(string subject, string folderName, string authorName, string linkedDocumentName,
                                          string taskContent, string term, string hyperLinkOnTask, DS.OID taskTypeID)
        {
            var objectDataManager = _Session.ObjectDataManager;

            // taskName is computed but never read; only isNotification affects the output.
            string taskName = string.Empty;
            var isNotification = false;

            if (!DS.OIDExtensions.IsEmptyOrUnspecified(taskTypeID))
            {
                taskName = objectDataManager.GetObjectDisplayName(taskTypeID);

                var awrs = objectDataManager.GetProperties(taskTypeID, TaskPropertyTags.TaskSubsystem_TaskType.Notification);
                // Only the first returned property is checked. If the type lacks the Notification
                // flag, isNotification stays false and the wording falls back to Resources.Task.
                if (awrs != null && awrs.Length > 0 && DS.TPropertyTagExtensions.IsEquals(awrs[0].PropertyTag, TaskPropertyTags.TaskSubsystem_TaskType.Notification))
                {
                    isNotification = awrs[0].Value.GetbVal();
                }
            }

            var typeOfTask = Resources.Task;
            if (isNotification)
            {
                typeOfTask = Resources.Notification;
            }

            subject = subject.Replace(TemplateTaskType, typeOfTask);
            subject = subject.Replace(TemplateAuthorName, authorName);
            subject = subject.Replace(TemplateTaskContent, taskContent);
            // The link is wrapped through Resources.HrefText before substitution, so the subject
            // receives formatted link text rather than the raw URL.
            subject = subject.Replace(TemplateLinkOnTask, string.Format(Resources.HrefText, hyperLinkOnTask));
            subject = subject.Replace(TemplateTerm, term);

            subject = subject.Replace(TemplateFolderName, folderName);
            subject = subject.Replace(TemplateLinkedDocumentName, linkedDocumentName);

            return subject;
        }

        /// <summary>
        /// Заменяет параметры в теле письма
        /// </summary>
        /// <param name="dataManager">Данные сессии отправки, в транзакции которой создана копия письма</param>
        /// <param name="messageOID">Сообщение OID</param>
        /// <param name="folderName">Имя папки</param>
        /// <param name="authorName">Имя автора</param>
        /// <param name="linkedDocumentName">Имя документа</param>
        /// <param name="taskContent">Содержимое задачи</param>
        /// <param name="term">Текст в сообщении о сроке</param>
        /// <param name="hyperLinkOnTask">Ссылка на задачу, породившую событие</param>
        /// <param name="taskTypeID">Идентификатор внутреннего типа задачи</param>
        /// <param name="objectOID">Идентификатор объекта, по которому происходит событие </param>
        private void _FillTempalteBody(IObjectDataManager dataManager, DS.OID messageOID, string folderName, string authorName, string linkedDocumentName,
                                          string taskContent, string term, string hyperLinkOnTask, DS.OID taskTypeID, DS.OID objectOID)
        {
            var objectDataManager = _Session.ObjectDataManager;

            string taskName = string.Empty;
            var isNotification = false;

            if (!DS.OIDExtensions.IsEmptyOrUnspecified(taskTypeID))
            {
                taskName = objectDataManager.GetObjectDisplayName(taskTypeID);

                var awrs = objectDataManager.GetProperties(taskTypeID, TaskPropertyTags.TaskSubsystem_TaskType.Notification);
                if (awrs != null && awrs.Length > 0 && DS.TPropertyTagExtensions.IsEquals(awrs[0].PropertyTag, TaskPropertyTags.TaskSubsystem_TaskType.Notification))
                {
                    isNotification = awrs[0].Value.GetbVal();
                }
            }

            var typeOfTask = Resources.Task;
            if (isNotification)
            {
                typeOfTask = Resources.Notification;
            }

            var body = string.Empty;
            var bodyTag = PropertyTag.Empty;

            // All three properties are requested together. Any result other than exactly three
            // entries leaves the body unfilled, with no error.
            var awrs_message = dataManager.GetProperties(messageOID, Message.PR_INTERNET_CPID, Message.PR_BODY, Message.PR_HTML);
            if (awrs_message == null || awrs_message.Length != 3)
            {
                return;
            }

            Encoding codePage = null;
            if (DS.TPropertyTagExtensions.IsEquals(awrs_message[0].PropertyTag, Message.PR_INTERNET_CPID))
            {
                // A stored code page decides the branch below: bytes are decoded and re-encoded
                // with this encoding. Without it, StreamReader and StreamWriter defaults are used.
                codePage = Encoding.GetEncoding(awrs_message[0].Value.GetlVal());
            }

            var isHtmlMessage = false;
            // A plain-text body wins when both PR_BODY and PR_HTML are present; HTML encoding of
            // values applies only when just PR_HTML matches.
            if (DS.TPropertyTagExtensions.IsEquals(awrs_message[1].PropertyTag, Message.PR_BODY))
            {
                bodyTag = Message.PR_BODY;
            }
            else if(DS.TPropertyTagExtensions.IsEquals(awrs_message[2].PropertyTag, Message.PR_HTML))
            {
                isHtmlMessage = true;
                bodyTag = Message.PR_HTML;
            }

            if (DS.TPropertyTagExtensions.IsEquals(bodyTag, PropertyTag.Empty))
            {
                return;
            }

            if (codePage != null)
            {
                try
                {
                    using (var sourceDataStream = dataManager.UpdateBinaryStream(messageOID, bodyTag, BinaryStreamAccessMode.Read))
                    {
                        byte[] buffer = new byte[sourceDataStream.Length];
                        int offset = 0, read;
                        while (offset < buffer.Length && (read = sourceDataStream.Read(buffer, offset, buffer.Length - offset)) > 0)
                            offset += read;
                        body = codePage.GetString(buffer, 0, offset);
                    }
                }
                catch (Exception ex)
                {
                    // A read failure is traced and rethrown, so no message is sent.
                    TraceSources.Main.Instance.TraceError(ex.Message);
                    throw;
                }

                if (!string.IsNullOrEmpty(body))
                {
                    // Values are HTML-encoded only for HTML bodies, so characters such as '<' or
                    // '&' in names cannot break markup. Encoding happens before substitution, so
                    // the template's own markup is left untouched.
                    if (isHtmlMessage)
                    {
                        typeOfTask = _HtmlEncode(typeOfTask);
                        authorName = _HtmlEncode(authorName);
                        taskContent = _HtmlEncode(taskContent);
                        hyperLinkOnTask = _HtmlEncode(hyperLinkOnTask);
                        term = _HtmlEncode(term);
                        folderName = _HtmlEncode(folderName);
                        linkedDocumentName = _HtmlEncode(linkedDocumentName);
                    }

                    // Standard Replacer macros are expanded before the task-specific ones.
                    body = Replacer.ReplaceTextByMacros(_Session.ObjectDataManager, body, objectOID);

                    body = body.Replace(TemplateTaskType, typeOfTask);
                    body = body.Replace(TemplateAuthorName, authorName);
                    body = body.Replace(TemplateTaskContent, taskContent);
                    body = body.Replace(TemplateLinkOnTask, string.Format(Resources.HrefText, hyperLinkOnTask));
                    body = body.Replace(TemplateTerm, term);
                    body = body.Replace(TemplateFolderName, folderName);
                    body = body.Replace(TemplateLinkedDocumentName, linkedDocumentName);
                }

                try
                {
                    // CreateAlways truncates the body stream. SetLength afterwards trims leftovers
                    // if the new text is shorter than the old.
                    using (var targetDataStream = dataManager.UpdateBinaryStream(messageOID, bodyTag, BinaryStreamAccessMode.CreateAndReadWrite))
                    {
                        byte[] buffer = codePage.GetBytes(body);

                        targetDataStream.Write(buffer, 0, buffer.Length);
                        targetDataStream.SetLength(buffer.Length);
                        targetDataStream.Flush();
                    }
                }
                catch
                { throw; }
            }
            else
            {
                try
                {
                    using (var sourceDataStream = dataManager.UpdateBinaryStream(messageOID, bodyTag, BinaryStreamAccessMode.Read))
                    using (var sourceStreamReader = new StreamReader(sourceDataStream))
                    {
                        body = sourceStreamReader.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError(ex.Message);
                    throw;
                }

                if (!string.IsNullOrEmpty(body))
                {
                    if (isHtmlMessage)
                    {
                        typeOfTask = _HtmlEncode(typeOfTask);
                        authorName = _HtmlEncode(authorName);
                        taskContent = _HtmlEncode(taskContent);
                        hyperLinkOnTask = _HtmlEncode(hyperLinkOnTask);
                        term = _HtmlEncode(term);
                        folderName = _HtmlEncode(folderName);
                        linkedDocumentName = _HtmlEncode(linkedDocumentName);
                    }

                    body = Replacer.ReplaceTextByMacros(_Session.ObjectDataManager, body, objectOID);

                    body = body.Replace(TemplateTaskType, typeOfTask);
                    body = body.Replace(TemplateAuthorName, authorName);
                    body = body.Replace(TemplateTaskContent, taskContent);
                    body = body.Replace(TemplateLinkOnTask, string.Format(Resources.HrefText, hyperLinkOnTask));
                    body = body.Replace(TemplateTerm, term);
                    body = body.Replace(TemplateFolderName, folderName);
                    body = body.Replace(TemplateLinkedDocumentName, linkedDocumentName);
                }

                try
                {
                    using (var targetDataStream = dataManager.UpdateBinaryStream(messageOID, bodyTag, BinaryStreamAccessMode.CreateAndReadWrite))
                    using (var memoryStream = new MemoryStream())
                    using (var textWriter = new StreamWriter(memoryStream))
                    {
                        textWriter.Write(body);
                        textWriter.Flush();

                        memoryStream.Position = 0;
                        // Copies in 131072-byte (128 KB) chunks from the buffered text into the
                        // message stream.
                        StreamCopy.Perform(memoryStream, targetDataStream, 131072);

                        targetDataStream.SetLength(memoryStream.Length);
                    }
                }
                catch { throw; }
            }
        }

        // Нельзя использовать для русского языка System.Web.HttpUtility.HtmlEncode().
        private string _HtmlEncode(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            // After standard HTML encoding, every char above 127 becomes a decimal entity, so the
            // result is pure ASCII regardless of the body's code page. For example, 'Ж' (1046)
            // becomes "&#1046;". A surrogate pair yields two separate entities, one per UTF-16
            // unit.
            string source = System.Web.HttpUtility.HtmlEncode(text);
            // Capacity guess of length plus 10%; for 20 chars this gives 22, and the builder grows
            // if entities need more.
            var sb = new StringBuilder(text.Length + (int)(text.Length * 0.1));
            // iso-8859-1 encode
            foreach (char c in source.ToCharArray())
            {
                int val = Convert.ToInt32(c);
                if (val > 127) // Не ASCII
                    sb.AppendFormat("&#{0};", val);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
