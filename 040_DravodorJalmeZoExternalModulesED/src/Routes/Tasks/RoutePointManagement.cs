/*
 * Moves a route point into execution by the user the user session acts as. The point is read
 * through the user session; locking, the caches and all writes go through the admin session. The
 * method first checks that the point is active, has an executor and has co-executors, then locks
 * the point for up to one minute. It then rewrites the point's executor data, delivers the task to
 * the accepting user, and unlinks the point from the other executors' inbox folders, all inside
 * one transaction on a cloned admin session. The lock is released in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.Accept;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.UsersInbox;
using Dravodor.TemplateLibrary;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    /// <summary>
    /// Расширение RoutePointBase из объектной модели заданий
    /// </summary>
    internal class RoutePointManagement : IRoutePointManagement
    {
        #region Const of fields

        public const string BUSINESS_LOGIC = "Business logic";

        #endregion

        #region Safe fields

        /// <summary>
        /// Безопасное получение объекта Session.
        /// </summary>
        private ISession _Session;

        /// <summary>
        /// Безопасное получение объекта SessionUser.
        /// </summary>
        private ISession _SessionUser;

        /// <summary>
        /// Безопасное получение объекта UsersInboxFolder.
        /// </summary>
        private IUsersInboxFolders _UsersInboxFolder;

        /// <summary>
        /// Безопасное получение объекта <see cref="_TaskDeliveryInternal"/>.
        /// </summary>
        /// <value>
        ///Внутренний объект для доставки задания или сообщения
        ///коллоекции документов.
        /// </value>
        private ITaskDeliveryInternal _TaskDeliveryInternal;

        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор <see cref="RoutePointManagement"/>
        /// </summary>
        public RoutePointManagement(ISession userSession, ISession adminSession, 
                                  ITaskDeliveryInternal taskDeliveryInternal,
                                  IUsersInboxFolders usersInboxFolder)
        {
            // Each dependency is checked for null here, so the methods below never test these
            // fields again.
            _SessionUser = (userSession == null) ? throw new ArgumentNullException("userSession") : userSession;
            _Session = (adminSession == null) ? throw new ArgumentNullException("adminSession") : adminSession;
            _TaskDeliveryInternal = (taskDeliveryInternal == null) ? throw new ArgumentNullException("taskDeliveryInternal") : 
                                                                     taskDeliveryInternal;
            _UsersInboxFolder = (usersInboxFolder == null) ? throw new ArgumentNullException("usersInboxFolder") : usersInboxFolder;
        }

        #endregion

        #region IRoutePointManagement Members

        /// <summary>
        /// All validation happens before the lock is taken, so a rejected point never stays locked;
        /// every step after a successful lock runs inside the try/finally that unlocks.
        /// </summary>
        public void AcceptRoutePointToExecution2(OID routePointOID)
        {
            TaskPointEx3 taskPt = new TaskPointEx3(_SessionUser.ObjectDataManager, routePointOID);
            if (!taskPt.Active)
            {
                TraceSources.Main.Instance.TraceInformation(
                    "RoutePointBase.AcceptRoutePointToExecution2 - point not active!");
                throw new JalmeZoException(Resources.AcceptToExecutionRoutePointNotActive);
            }

            OID executor = taskPt.Executor;
            if (executor.IsEmptyOrUnspecified())
            {
                TraceSources.Main.Instance.TraceInformation(
                    "RoutePointBase.AcceptRoutePointToExecution2 - executor not found!");
                throw new JalmeZoException(Resources.AcceptToExecutionExecutorNotFound);
            }

            // The set may be null at this point; the person branch and the check below both test
            // for that before it is used.
            var executorsSet = taskPt.Executors;

            bool executorIsDepartment = false;

            if (!_SessionUser.ObjectDataManager.CategoriesManager.
                IsObjectBelongsToCategory(executor, Department.Category.OID, true))
            {
                // если executor не принадлежит к отделам, значит он сотрудник,
                // значит он обязан быть указан в списке соисполнителей.
                // (Warning: если он все-таки не указан в списке соисполнителей,
                // не получится отдать ему задание; если не указать сотрудника
                // в списке соисполнителей, задание до сотрудника не дойдет!)
                if (executorsSet == null || executorsSet.Count == 0)
                {
                    string exName = _Session.ObjectDataManager.GetObjectDisplayName(executor);
                    TraceSources.Main.Instance.TraceInformation(
                        "RoutePointBase.AcceptRoutePointToExecution2 - Category executor " +
                        "{0} not inherited from department and co-executors not specified!", exName);
                    throw new JalmeZoException(
                        string.Format(Resources.AcceptToExecutionExecutorIsNotDepartmentAndCoExecutorsNotSpecified,
                                      exName));
                }
                // A person executor joins the co-executors, so their inbox is also looked up at
                // the GetUsersInboxFolders call. For example, executor Alice with co-executors
                // {Bob} becomes {Bob, Alice}.
                executorsSet.Add(executor);
            }
            else
            {
                // A department executor is not added to the set; its parent department is resolved
                // after locking instead.
                executorIsDepartment = true;
            }

            // Only a department executor can reach this check with an empty or null set, because
            // the person branch has already thrown for that case.
            if (executorsSet == null || executorsSet.Count == 0)
            {
                throw new JalmeZoException(Resources.AcceptToExecutionCoExecutorsNotSpecified);
            }

            OID lockOwnerOID;
            // The lock times out after one minute. On failure nothing was locked, so the throw
            // sits outside the try/finally and no unlock is attempted; the lock owner's display
            // name goes into both the trace and the message.
            if (!_Session.ObjectDataManager.TryLockObject2(routePointOID,
                                                           out lockOwnerOID,
                                                           new TimeSpan(0, 1, 0)))
            {
                string lockOwnerDisplayName = _Session.ObjectDataManager.GetObjectDisplayName(lockOwnerOID);
                string msg = string.Format(
                    "RoutePointBase.AcceptRoutePointToExecution2 - cannot accept - " +
                    "routePointOID={0} locked by user={1} {2}",
                    OIDConverter.ToString(routePointOID),
                    OIDConverter.ToString(lockOwnerOID),
                    lockOwnerDisplayName);
                TraceSources.Main.Instance.TraceInformation(msg);

                throw new JalmeZoException(
                    String.Format(Resources.AcceptToExecutionPointLockedByUser,
                                  lockOwnerDisplayName));
            }
            try
            {
                OID departmentParent = OIDConverter.Unspecified;
                DepartmentsCache departmentsCache = DepartmentsCache.GetCurrentInstance(_Session);
                if (executorIsDepartment)
                {
                    IDepartment depInfo = departmentsCache.GetDepartment(executor);
                    try
                    {
                        // If this read fails, departmentParent stays Unspecified, so no parent
                        // entry is added to the folder dictionary below.
                        departmentParent = depInfo.IncomingToDepartment;
                    }
                    catch (Exception)
                    {
                        // не-не! сбой в получении вышестоящего отдела НЕ должен служить причиной
                        // отказа в приеме задания! Поэтому - просто молча продолжаем.
                    }
                }

                UsersCache usersCache = UsersCache.GetCurrentInstance(_Session);
                // The accepting user is the identity the user session acts as, not the executor
                // stored on the point, which may be a department.
                OID executorUserOID = _SessionUser.AccessControlManager.RoleManager.ActAsUserOID;
                TraceSources.Main.Instance.TraceInformation("RoutePointBase.AcceptRoutePointToExecution2 - actAsUserID=" +
                                                            OIDConverter.ToString(executorUserOID));
                var executorUserObj = usersCache.GetUser(executorUserOID);
                var executorUserTaskInboxID = (OID) executorUserObj.TaskInbox;

                // Keys are the folders the route point will be unlinked from. The OID comparer
                // makes equal folder OIDs fall into one entry, so each folder is processed once.
                Dictionary<OID, OID> folderOnUserInboxes = new Dictionary<OID, OID>(OIDConverter.EqualityComparer.Instance);
                var inboxesOnUserInboxes = _UsersInboxFolder.GetUsersInboxFolders(executorsSet.ToArray(), null);
                if (inboxesOnUserInboxes != null && inboxesOnUserInboxes.Length > 0)
                {
                    folderOnUserInboxes.FillDictionary(inboxesOnUserInboxes);
                }
                if (!OIDConverter.IsEmptyOrUnspecified(departmentParent))
                {
                    // The parent department OID is used as both key and value, so it is unlinked
                    // along with the inbox folders.
                    folderOnUserInboxes[departmentParent] = departmentParent;
                }
                // The accepting user's own task inbox is dropped from the set, so the point stays
                // there. With inboxes {Bob, Alice} and Alice accepting, only Bob's inbox is
                // cleared.
                if (folderOnUserInboxes.ContainsKey(executorUserTaskInboxID))
                {
                    folderOnUserInboxes.Remove(executorUserTaskInboxID);
                }

                // All writes go through a clone of the admin session, which is disposed when this
                // block ends.
                using (ISession serverSession = _Session.Clone())
                {
                    string msg2 = string.Format(
                        "RoutePointBase.AcceptRoutePointToExecution2 - serverSession userID={0}",
                        OIDConverter.ToString(serverSession.AccessControlManager.CurrentUserOID));
                    TraceSources.Main.Instance.TraceInformation(msg2);

                    var objb = serverSession.ObjectDataManager;
                    // The writes run in an ignore-locks scope while the point is still locked.
                    using (objb.BeginIgnoreObjectLocks())
                    using (ITransaction transaction = serverSession.TransactionManager.BeginTransactionIfNotExist())
                    {
                        List<ObjectProperty> properties = new List<ObjectProperty>();

                        // MinValue marks an examination date that was never set, so the first
                        // acceptance stamps it with the server's UTC time converted to local time,
                        // and later acceptances keep it.
                        if (taskPt.ExaminationDate == DateTime.MinValue)
                        {
                            var now = _Session.UTCTime.ToLocalTime();
                            properties.Add(ObjectPropertyBuilder.Create(now, RoutePoint.Attributes.ExecutorExaminationDate.Tag));
                        }
                        // Every Executors child is deleted, and only the original executor, if
                        // there is one, is added back. After acceptance, the co-executor list
                        // holds at most that one entry.
                        objb.DeleteProperties(new[] { routePointOID }, _EXECUTORS_TAGS_FOR_DEL_PROPS);
                        OID taskPointExecutorOriginalExecutor = taskPt.OriginalExecutor;
                        if (!taskPointExecutorOriginalExecutor.IsEmptyOrUnspecified())
                        {
                            objb.AddChild(routePointOID, RoutePoint.Attributes.Executors.Tag, taskPointExecutorOriginalExecutor);
                        }
                        OID currentUserID = executorUserObj.ID;
                        var currentUserInfo = executorUserObj;
                        string msg3 = string.Format(
                            "RoutePointBase.AcceptRoutePointToExecution2 - currentUserID={0}, {1}, routePointOID={2}",
                            OIDConverter.ToString(currentUserID), currentUserInfo.Name, OIDConverter.ToString(routePointOID));
                        TraceSources.Main.Instance.TraceInformation(msg3);

                        properties.Add(ObjectPropertyBuilder.Create(currentUserID, RoutePoint.Attributes.Executor.Tag));
                        // The examination date, when added, and the new Executor are written in
                        // one call before delivery.
                        objb.SetProperties(routePointOID, properties.ToArray());
                        // Delivery comes after the executor property is set to the accepting user.
                        _TaskDeliveryInternal.DeliverToAcceptedExecutor(routePointOID, currentUserID);
                        OID[] foldersToIndexesOfTasks = folderOnUserInboxes.GetKeyArray();
                        if (foldersToIndexesOfTasks != null && foldersToIndexesOfTasks.Length > 0)
                        {
                            // RemoveChildren2 takes one child array per parent folder, so each row
                            // holds only this route point. Three folders give three rows of
                            // {routePointOID}.
                            OID[][] tmp = new OID[foldersToIndexesOfTasks.Length][];
                            for (int i = 0; i < foldersToIndexesOfTasks.Length; i++)
                            {
                                tmp[i] = new[] { routePointOID };
                            }
                            objb.RemoveChildren2(foldersToIndexesOfTasks, Folder.Attributes.Documents.Tag, tmp);
                        }
                        // A null transaction means none was started here, so committing is left to
                        // the outer owner.
                        if (transaction != null)
                        {
                            transaction.Commit();
                        }
                        TraceSources.Main.Instance.TraceInformation(
                            "RoutePointBase.AcceptRoutePointToExecution2 - done.");
                    }
                }
            }
            finally
            {
                try
                {
                    // The unlock runs whether acceptance succeeded or threw. A failed unlock is
                    // only traced, so it cannot hide the original exception.
                    _Session.ObjectDataManager.UnlockObject(routePointOID);
                    string msg = string.Format(
                        "RoutePointBase.AcceptRoutePointToExecution2 - routePointOID={0} " +
                        "lock released successfully.", OIDConverter.ToString(routePointOID));
                    TraceSources.Main.Instance.TraceInformation(msg);
                }
                catch (Exception ex)
                {
                    string msg = string.Format(
                        "RoutePointBase.AcceptRoutePointToExecution2 - routePointOID={0} lock release FAILED ",
                        OIDConverter.ToString(routePointOID));
                    TraceSources.Main.Instance.TraceError(msg + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Always throws, whatever the input; AcceptRoutePointToExecution2 is the implemented
        /// acceptance path in this class.
        /// </summary>
        public bool AcceptRoutePointToExecution(OID routePointOID)
        {
            throw new NotImplementedException(
                "AcceptRoutePointToExecution deprecated, contact developers");
        }

        #endregion

        #region Const for implementation initialization

        /// <summary>
        /// One row of tags per object passed to DeleteProperties; there is a single row because
        /// only routePointOID is passed, and it names only the Executors tag.
        /// </summary>
        private static readonly TPropertyTag[][] _EXECUTORS_TAGS_FOR_DEL_PROPS = new[] { new TPropertyTag[] { RoutePoint.Attributes.Executors.Tag } };

        #endregion
    }
}
