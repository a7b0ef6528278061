/*
 * Dispatches a scheduled system task to the handler that matches its identifier, and lets three of
 * those handlers be stopped. The constructor keeps the session and the notification collaborators,
 * and Execute passes them to the handlers it creates. Execute compares the task OID with six known
 * identifiers in turn, builds a new handler for the first match and runs it synchronously. Any
 * other OID raises TaskNotSupportedException. The maintenance, hidden-information and overdue
 * handlers are also stored in fields, so Stop can reach whichever instance of each Execute last
 * created.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Objects;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Approach;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Overdue;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Send;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Settings;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Subscriber;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications;
using Dravodor.TemplateLibrary;
using ISession = Dravodor.JalmeZo.ApplicationServer.ISession;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks
{
    /// <summary>
    /// Обертка над системным
    /// задачами.
    /// </summary>
    internal class TaskManager : DisposableMarshalByRefObject, ITaskExecutor, ITaskExecutorStoppable
    {
        /// <summary>
        /// Handlers receive either the whole session or only its ObjectDataManager.
        /// </summary>
        private ISession _Session;
        /// <summary>
        /// These three fields are set by Execute and stay in place after the run, so Stop reaches
        /// the most recent instance of each kind. The other handlers are not kept and cannot be
        /// stopped from here.
        /// </summary>
        private MaintenanceTask _MaintenanceTask;
        private UpdatingHiddenInfoTask _UpdatingHiddenInfoTask;
        private ProcessingOverdueTasks _ProcessingOverdueTasks;
        private ISettingsLoader _SettingsLoaderForTaskNotifications;
        private IApproachRestricts _ApproachRestricts;
        private IOverdueRestricts _OverdueRestricts;
        private INotificationsSender _NotificationsSender;
        private ISelfRoutingSubscriber _SelfRoutingSubscriber;

        /// <summary>
        /// Создание обертки над системной
        /// задачей.
        /// </summary>
        /// <param name="oldSession">Сессия
        /// с ObjectDataManager'ом.</param>
        public TaskManager(FD.IUserSession oldSession, ISettingsLoader settingsLoaderForTaskNotifications, IApproachRestricts approachRestricts, IOverdueRestricts overdueRestricts, INotificationsSender notificationsSender, ISelfRoutingSubscriber selfRoutingSubscriber)
        {
            // This is an explicit cast, so an object that does not implement ISession raises
            // InvalidCastException at construction rather than inside Execute.
            _Session = (ISession)oldSession;
            // Each collaborator is required, and a null one fails construction with
            // ArgumentNullException.
            _SettingsLoaderForTaskNotifications = settingsLoaderForTaskNotifications ?? throw new ArgumentNullException("settingsLoaderForTaskNotifications");
            _ApproachRestricts = approachRestricts ?? throw new ArgumentNullException("approachRestricts");
            _OverdueRestricts = overdueRestricts ?? throw new ArgumentNullException("overdueRestricts");
            _NotificationsSender = notificationsSender ?? throw new ArgumentNullException("notificationsSender");
            _SelfRoutingSubscriber = selfRoutingSubscriber ?? throw new ArgumentNullException("selfRoutingSubscriber");
        }

        #region ITaskExecutor Members

        /// <summary>
        /// Выполняет задачу по переданному
        /// объекту задачи.
        /// </summary>
        /// <param name="taskOID">Идентификатор
        /// задачи в хранилище.</param>
        public void Execute(OID taskOID)
        {
            // Identifiers are checked in this order with IsEquals, and only the first match runs.
            if (taskOID.IsEquals(ClosingTasksWithManualProcessingOIDTaskOID))
            {
                new ClosingTasksWithManualProcessing(_Session).Execute();
            }
            else if (taskOID.IsEquals(TaskReminderSendID))
            {
                // This is the only handler that receives the task OID itself; the others run
                // without it.
                new SendingOutNotificationsOfTasks(_Session.ObjectDataManager, _NotificationsSender, _SettingsLoaderForTaskNotifications, _ApproachRestricts, _OverdueRestricts, _SelfRoutingSubscriber).Execute(taskOID);
            }
            else if (taskOID.IsEquals(WorkflowsMaintenanceTaskID))
            {
                _MaintenanceTask = new MaintenanceTask(_Session.ObjectDataManager);
                _MaintenanceTask.Execute();
            }
            else if (taskOID.IsEquals(ColorHighlightingOfTasksTaskID))
            {
                // The coloring handler is assembled from a settings loader, a color setter and a
                // TaskColors instance, all created anew for each run.
                var settingsLoader = new Coloring.SettingsLoader(_Session.ObjectDataManager);
                var colorSetter = new Coloring.ColorSetter(_Session);
                Coloring.TaskColors taskColors = new Coloring.TaskColors();
                new Coloring.ColorHighlightingOfTasks(_Session, settingsLoader, colorSetter, taskColors).Execute();
            }
            else if(taskOID.IsEquals(TaskUpdatingHiddenInforAboutDocumentID))
            {
                _UpdatingHiddenInfoTask = new UpdatingHiddenInfoTask(_Session);
                _UpdatingHiddenInfoTask.Execute();
            }
            else if (taskOID.IsEquals(TaskProcessingOverdueTasksID))
            {
                _ProcessingOverdueTasks = new ProcessingOverdueTasks(_Session);
                _ProcessingOverdueTasks.Execute();
            }
            else
            {
                // This is reached for any OID outside the six identifiers above.
                throw new TaskNotSupportedException(taskOID);
            }
        }
        #endregion

        #region ITaskExecutorStoppable Members

        /// <summary>
        /// Запрос на остановку выполнения требуемой задачи
        /// </summary>
        public void Stop()
        {
            // Each field stays null until its task has run once, which is why it is checked.
            // Calling Stop before any run does nothing.
            if (_MaintenanceTask != null)
            {
                _MaintenanceTask.Stop();
            }
            if (_UpdatingHiddenInfoTask != null)
            {
                _UpdatingHiddenInfoTask.Stop();
            }
            if (_ProcessingOverdueTasks != null)
            {
                _ProcessingOverdueTasks.Stop();
            }
        }
        #endregion
    }
}
