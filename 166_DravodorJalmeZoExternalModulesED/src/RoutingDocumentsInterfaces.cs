using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
    /// <summary>
    /// Contract for delivering route point tasks and closing them per user; delivery hooks are
    /// registered through AdviseOnDelivery and removed with UnadviseOnDelivery.
    /// </summary>
    public interface ITaskInternalManager
    {
        void AdviseOnDelivery(ITaskDelivery delivery);

        void UnadviseOnDelivery(ITaskDelivery delivery);

        void DeliverTask(DS.OID routePointID);

        /// <summary>
        /// for all condition points for specified user
        /// </summary>
        void MoveToFinishedForSpecifiedUser(DS.OID userID, DS.OID routePointID);
    }

    public interface ITaskDelivery
    {
        /// <summary>
        /// Called before a task is delivered; the returned info is what goes on, so a handler can
        /// change it rather than only observe it.
        /// </summary>
        Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TaskDeliveryInfo BeforeTaskDelivery(TaskDeliveryInfo info);
    }

    /// <summary>
    /// Zero means no folder was chosen; Inbox and Outbox map to the values 1 and 2.
    /// </summary>
    public enum TaskDeliveryFolderType
    {
        Unspecified = 0,
        InboxFolder = 1,
        OutboxFolder = 2,
        // The kinds of folder the routing module (040) records when it delivers a task; only
        // UserActionFolder entries are redirected to a user's substitute (040 TaskRedirect).
        TaskInbox = 3,
        TaskOutbox = 4,
        TaskInArchive = 5,
        UserTask = 6,
        OutgoingTask = 7,
        Department = 8,
        UserActionFolder = 9,
    }

    /// <summary>
    /// Disposable, so the caller owns the instance and must dispose it itself, since CreatePoints
    /// does not.
    /// </summary>
    public interface IApprovalAddOthersManager
        : System.IDisposable
    {
        /// <summary>
        /// Method do not call Dispose for IApprovalAddOthersManager!!!
        /// </summary>
        void CreatePoints(DS.OID documentID, DS.OID routeID, DS.OID approvalAddOthersPointID, DS.OID authorID, DS.OID[] approvalUserIDsToAdd);
    }

    /// <summary>
    /// Disposable; the caller that gets this manager must dispose it after creating its tasks.
    /// </summary>
    public interface ITaskNotificationManager
        : System.IDisposable
    {
        /// <summary>
        /// Creates a notification task.
        /// </summary>
        /// <param name="linkedDocument">The document OID.</param>
        /// <param name="executor">The task executor OID.</param>
        /// <param name="content">The notification text</param>
        /// <returns>The new task OID.</returns>
        DS.OID CreateNotificationTask(DS.OID linkedDocument, DS.OID executor, string content);

        /// <summary>
        /// Creates a notification task.
        /// </summary>
        /// <param name="linkedDocument">The document OID.</param>
        /// <param name="executor">The task executor OID.</param>
        /// <param name="content">The notification text</param>
        /// <param name="taskType">The notification task type OID</param>
        /// <returns>The new task OID.</returns>
        DS.OID CreateNotificationTask2(DS.OID linkedDocument, DS.OID executor, string content, DS.OID taskType);

        /// <summary>
        /// Creates a notification task to be activated in the specified container.
        /// </summary>
        /// <param name="linkedDocument">The document OID.</param>
        /// <param name="activateContainerUniqueName">The container to activate.</param>
        /// <param name="executor">The task executor OID.</param>
        /// <param name="content">The notification text</param>
        /// <returns>The new task OID.</returns>
        DS.OID CreateNotificationTask3(DS.OID linkedDocument, string activateContainerUniqueName, DS.OID executor, string content);
    }

    /// <summary>
    /// Callback that a subscriber passes to ITaskNotification.Advise to be told of each task it
    /// receives.
    /// </summary>
    public interface ITaskNotificable
    {
        void TaskReceived(DS.OID taskOID);
    }

    public interface ITaskNotification
    {
        void Advise(ITaskNotificable notificatable);

        void Unadvise(ITaskNotificable notificatable);
    }
}
