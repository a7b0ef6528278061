/*
 * Decides whether a route notification should be sent and, if so, creates and delivers a
 * notification task. CreateNotification first asks NeedSendNotificationByMode, which weighs the
 * point's notification mode against its coordination result. It then passes the point as the
 * linked document to CreateNotificationInternal. That method swaps any author or executor in the
 * recipient category for the guest user, builds a TaskInfo, creates the task and delivers it.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Security.Encoding;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Components;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
    using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents;
    using DS;
    using EDMS_Routes_BasePoint = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint;
    using Task = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task;

    internal class NotificationsHelper
    {
        /// <summary>
        /// Идент. гостя.
        /// </summary>
        public static OID GUEST_USER_ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000CF64ADF47C9741DDA26DAC68EAF0F7D5");

        /// <summary>
        /// Returns true unless both properties carry the expected tags and the mode rules out the
        /// given result; a mismatched tag on either property means the notification is sent.
        /// </summary>
        public static bool NeedSendNotificationByMode(ObjectProperty propNotificationMode, ObjectProperty propCoordinationResult)
        {
            // Defaults to sending, so any property with an unexpected tag falls through to true.
            var sendNotification = true;
            // Для простых маршрутов в зависимости от режима оповестения и результата согласования
            // принимается решение отправлять или не отправлять оповещение.
            if (propNotificationMode.PropertyTag.IsEquals(EDMS_Routes_BasePoint.NotificationMode))
            {
                var sendOnApproved = propNotificationMode.Value.GetbVal();
                if (propCoordinationResult.PropertyTag.IsEquals(RoutePoint.Attributes.CoordinationResult.Tag))
                {
                    var cooordinationResultOID = propCoordinationResult.Value.GetoidVal();
                    // With the mode set to false, only a NotAgree result is notified: for example,
                    // an agreeing result clears the flag, while NotAgree keeps it true.
                    if (!sendOnApproved)
                    {
                        if (!cooordinationResultOID.IsEquals(Result.NotAgreeOID))
                        {
                            sendNotification = false;
                        }
                    }
                    else
                    {
                        // With the mode set to true, every result except NotAgree is notified.
                        if (cooordinationResultOID.IsEquals(Result.NotAgreeOID))
                        {
                            sendNotification = false;
                        }
                    }
                }
            }

            return sendNotification;
        }

        /// <summary>
        /// Назначает гостя в качестве пользователя по категории.
        /// </summary>
        /// <param name="originalUserID">Идент исходного пользователя.</param>
        /// <param name="catMngr">Менеджер категорий.</param>
        /// <param name="props">Свойства категории.</param>
        /// <returns>Идент ответственного.</returns>
        private static OID _CheckGuest(OID originalUserID, 
            IManager catMngr, 
            ObjectProperty[] props)
        {
            // Falls back to the original user when no category properties were returned or the
            // first one is not the category OID.
            OID result = originalUserID;
            // Only the first property of the set is examined.
            if (props != null
                && props[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
            {
                var catID = props[0].Value.GetoidVal();
                // Проверка на участника маршрута категории "Получатель".
                // Для получателей не вычисляется пользовательский индекс его подразделения,
                // это гарантированно будет вызывать исключение при создании задания и вычислении его пользовательского индекса.
                var isRecipient = catMngr.IsOrInheritedFrom(catID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.CategoryOID);
                if (isRecipient)
                {
                    result = GUEST_USER_ID;
                }
            }

            return result;
        }

        /// <summary>
        /// The result of CreateNotificationInternal is discarded here, and pointOID becomes the
        /// task's linked document.
        /// </summary>
        public static void CreateNotification(ISession session, 
            TaskInternalManager taskInternalManager, 
            OID routeOID, 
            OID pointOID, 
            OID author, 
            OID executor, 
            string contents,
            ObjectProperty propNotificationMode,
            ObjectProperty propCoordinationResult)
        {
            using (var trace = new ExecutionTimeTrace(TraceSources.Main.Instance, "EDMS.Routes.Notifications.Processor._CreateNotification"))
            {
                // Проверка необходимости отправки оповещения.
                var sendNotification = NeedSendNotificationByMode(propNotificationMode, propCoordinationResult);

                // Returning inside the using block still disposes the trace, so skipped
                // notifications are timed too.
                if (!sendNotification)
                {
                    return;
                }

                // Called only after NeedSendNotificationByMode has returned true.
                CreateNotificationInternal(session, taskInternalManager, routeOID, pointOID, author, executor, contents);
            }
        }

        /// <summary>
        /// Returns the OID of the created task, after that task has already been delivered through
        /// taskInternalManager.
        /// </summary>
        internal static OID CreateNotificationInternal(
            ISession session,
            TaskInternalManager taskInternalManager,
            OID routeOID, 
            OID linkedDocument,
            OID author, 
            OID executor, 
            string contents)
        {
            OID authorID = author;
            OID executorID = executor;

            var catMngr = session.ObjectDataManager.CategoriesManager;

            // Назначение получателей присланных заметок.
            var ownersIDs = new [] { authorID, executorID };

            // A single call fetches the categories of both users, and the order of ownersIDs
            // matters: index 0 belongs to the author and index 1 to the executor.
            var ownersCatProps = session.ObjectDataManager.GetProperties(ownersIDs, PropertyTags.ObjectCategoryOID);

            // Получатель может быть иным, нежели пользователь заметки - ему может быть назначен гость (для отчета о присутствии и т.д.)
            authorID = _CheckGuest(authorID, catMngr, ownersCatProps[0]);
            executorID = _CheckGuest(executorID, catMngr, ownersCatProps[1]);

            // Создание задания на отображение оповещения.
            var taskInfo = new TaskInfo();
            taskInfo.TaskType = Task.TaskType.Notification;
            taskInfo.Author = authorID;
            taskInfo.Executor = executorID;
            taskInfo.Subject = Resources.Subject;
            taskInfo.Text = contents;

            // Документ, которому посвящена заметка
            taskInfo.LinkedDocument = linkedDocument;
            
            // An empty or unspecified route leaves RouteID at whatever TaskInfo sets by default,
            // so notifications can exist outside a route.
            if (!routeOID.IsEmptyOrUnspecified())
            {
                taskInfo.RouteID = routeOID;
            }

            // The start date is stamped with local time at creation and passed to CreateTask as an
            // extra property.
            var propStartDate = ObjectPropertyBuilder.Create(DateTime.Now, RoutePoint.Attributes.StartDate.Tag);

            // The task is created in the task archive folder under the documents attribute, before
            // any delivery takes place.
            var taskID = taskInfo.CreateTask(
                session,
                Task.TaskArchiveFolder,
                Folder.Attributes.Documents.Tag,
                propStartDate);

            // Loads the task's standard properties so DeliverTask can work from the freshly
            // created object.
            var taskRequest = new PropertiesRequest(taskID, session, Tasks.Task.TaskProperties);

            // Отсылка задания
            Tasks.Task.DeliverTask(session, taskID, taskRequest, taskInternalManager);

            // Callers get the ID even though delivery has already happened, so they must not
            // deliver it again.
            return taskID;
        }
    }
}
