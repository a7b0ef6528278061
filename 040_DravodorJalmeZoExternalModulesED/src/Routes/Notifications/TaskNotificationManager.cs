/*
 * Offers three ways to create a notification task directly. Each uses the acting user of the user
 * session as author and passes an unspecified route, so the task carries no route link. All three
 * go straight to CreateNotificationInternal, bypassing the notification-mode rule, and return the
 * created task OID. The variants differ only in task type and in an optional container form name
 * to activate.
 */
using DS;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.TemplateLibrary;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;

using SchemaTasks = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications
{
    internal class TaskNotificationManager :
        DisposableMarshalByRefObject, ITaskNotificationManager
    {
        /// <summary>
        /// Only notificationCreator is checked for null. The author is read from userSession each
        /// time a Create method runs, so that session is needed then.
        /// </summary>
        public TaskNotificationManager(
            ISession userSession,
            ISession adminSession,
            Tasks.TaskInternalManager taskInternalManager,
            INotificationCreator notificationCreator)
        {
            _UserSession = userSession;
            _Session = adminSession;

            _TaskInternalManager = taskInternalManager;
            
            if (notificationCreator == null)
                throw new System.ArgumentNullException("notificationCreator");

            _NotificationCreator = notificationCreator;
        }


        /// <summary>
        /// Пользовательская сессия
        /// </summary>
        private ISession _UserSession;
        /// <summary>
        /// Сессия учётной записи администратора
        /// </summary>
        private ISession _Session;

        private Tasks.TaskInternalManager _TaskInternalManager;

        /// <summary>
        /// Создаёт уведомление
        /// </summary>
        private INotificationCreator _NotificationCreator;


        #region ITaskNotificationManager Members

        public OID CreateNotificationTask(OID linkedDocument, OID executor, string content)
        {
            OID author = _UserSession.AccessControlManager.RoleManager.ActAsUserOID;
            return _NotificationCreator.CreateNotificationInternal(
                Converters.OID.Unspecified, linkedDocument, author, executor, content);
        }

        /// <summary>
        /// Same as CreateNotificationTask but with a caller-chosen task type and no container.
        /// </summary>
        public OID CreateNotificationTask2(OID linkedDocument, OID executor, string content, OID taskType)
        {
            OID author = _UserSession.AccessControlManager.RoleManager.ActAsUserOID;
            return _NotificationCreator.CreateNotificationInternal(
                Converters.OID.Unspecified, linkedDocument, author, executor, content, taskType, null);
        }

        /// <summary>
        /// Uses the Notification task type and passes the named container form to activate. A null
        /// or empty name adds nothing.
        /// </summary>
        public OID CreateNotificationTask3(
            OID linkedDocument, string activateContainerUniqueName, OID executor, string content)
        {
            OID author = _UserSession.AccessControlManager.RoleManager.ActAsUserOID;
            return _NotificationCreator.CreateNotificationInternal(
                Converters.OID.Unspecified, linkedDocument, author, executor, content,
                SchemaTasks.TaskType.Notification, activateContainerUniqueName
            );
        }

        #endregion
    }
}
