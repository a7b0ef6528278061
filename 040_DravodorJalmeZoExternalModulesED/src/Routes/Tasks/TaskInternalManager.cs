/*
 * Exposes task delivery to session callers. Subscribe and unsubscribe calls go straight to the
 * delivery event controller. DeliverTask files a stored route point into its executor's inbox
 * through ITaskDeliveryInternal, and MoveToFinishedForSpecifiedUser moves the route point between
 * a user's folders. User data comes from the session's current UsersCache.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryEvents;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    internal class TaskInternalManager : DisposableMarshalByRefObject, ITaskInternalManager
    {
        private ISession _Session;
        private ITaskDeliveryInternal _TaskDeliveryInternal;
        private ITaskDeliveryEventController _TaskDeliveryEventController;
        public TaskInternalManager(ISession session
            , ITaskDeliveryInternal taskDeliveryInternal
            , ITaskDeliveryEventController taskDeliveryEventController
            )
        {
            _Session = session ?? throw new System.ArgumentNullException("session");
            _TaskDeliveryInternal = taskDeliveryInternal ?? throw new System.ArgumentNullException("taskDeliveryInternal");
            _TaskDeliveryEventController = taskDeliveryEventController ?? throw new System.ArgumentNullException("taskDeliveryEventController");
        }
        public void AdviseOnDelivery(ITaskDelivery delivery)
        {
            _TaskDeliveryEventController.AdviseOnDelivery(delivery);
        }

        public void UnadviseOnDelivery(ITaskDelivery delivery)
        {
            _TaskDeliveryEventController.UnadviseOnDelivery(delivery);
        }

        /// <summary>
        /// The executor is read from the stored route point rather than supplied by the caller, and
        /// delivery goes only to that executor.
        /// </summary>
        public void DeliverTask(OID routePointID)
        {
            UsersCache usersCache = UsersCache.GetCurrentInstance(_Session);
            DepartmentsCache depatmentsCash = DepartmentsCache.GetCurrentInstance(_Session);
            TaskPropsDirect taskPropsDirect = new TaskPropsDirect(routePointID, _Session.ObjectDataManager);
            OID taskExecutor = taskPropsDirect.Executor;

           usersCache.GetUser(taskExecutor);
            //delivery to executor.
            _TaskDeliveryInternal.DeliverToExecutorOnly(routePointID, taskPropsDirect.Executor);
        }

        /// <summary>
        /// Moves the route point from the user's TaskInbox to TaskInboxFinished, using the
        /// container contents tag on both folders.
        /// </summary>
        public void MoveToFinishedForSpecifiedUser(OID userID, OID routePointID)
        {
            var usersCache = UsersCache.GetCurrentInstance(_Session);
            var usr = usersCache.GetUser(userID);
            TPropertyTag tag = MessagesFolder.PR_CONTAINER_CONTENTS;
            _Session.ObjectDataManager.MoveChild(usr.TaskInbox, tag, usr.TaskInboxFinished, tag, routePointID);
        }

        /// <summary>
        /// Returning null gives this remoting object an unlimited lifetime lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
