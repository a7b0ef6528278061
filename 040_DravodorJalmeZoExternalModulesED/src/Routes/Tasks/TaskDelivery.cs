/*
 * Builds the list of folders a task must appear in and files the task into them. Each public entry
 * point fills a TaskDeliveryInfo through _CreateDeliveryInfo and passes it to _Deliver. _Deliver
 * lets the delivery event controller and TaskRedirect rewrite it, links the task to its document
 * and adds it to every folder in one batched AddChildren call. When SendToRegistration reports
 * that a recipient's department needs a delayed send, that recipient's folder is left out and
 * linked to a registration folder instead. A failure inside Deliver marks the task as finished
 * with an error report and rethrows.
 */
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryEvents;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ReadStatus;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Coordination = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using DocumentWithTasksPanel = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions.DocumentWithTasksPanel;
using FolderAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    internal class TaskDelivery:ITaskDeliveryInternal
    {
        private DeliveryEvents.ITaskDeliveryEventController _TaskDeliveryEventController;
        private ITaskTypeManager _TaskTypeManager;
        private IObjectDataManager _Obj;
        private ApplicationServer.ITransactionManager _Trans;
        /// <summary>
        /// Resolves author and executor IDs to users, whose TaskInbox and TaskOutBox supply the
        /// delivery folders.
        /// </summary>
        private UsersCache _UsersCache;
        /// <summary>
        /// Resolves department IDs to departments, which supply IncomingToDepartment and are
        /// checked for a delayed send.
        /// </summary>
        private DepartmentsCache _DepartmentsCache;
        private ReadStatus.IReadStatusOnDelivery _ReadStatusOnDelivery;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming that
        /// parameter.
        /// </summary>
        public TaskDelivery(
            IObjectDataManager obj,
            ApplicationServer.ITransactionManager trans,
            DeliveryEvents.ITaskDeliveryEventController taskDeliveryEventController, 
            ITaskTypeManager taskTypeManager,
            Components.UserManagement.UsersCache usersCache, 
            DepartmentsCache departmentsCache, 
            ReadStatus.IReadStatusOnDelivery readStatusOnDelivery)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _Trans = trans ?? throw new ArgumentNullException("trans");
            _TaskDeliveryEventController = taskDeliveryEventController ?? throw new ArgumentNullException("taskDeliveryEventController");
            _TaskTypeManager = taskTypeManager ?? throw new ArgumentNullException("taskTypeManager");
            _UsersCache = usersCache ?? throw new ArgumentNullException("usersCache");
            _DepartmentsCache = departmentsCache ?? throw new ArgumentNullException("departmentsCache");
            _ReadStatusOnDelivery = readStatusOnDelivery ?? throw new ArgumentNullException("readStatusOnDelivery");
        }

        /// <summary>
        /// Delivers only to the executor's task inbox, with no linked document, author outbox or
        /// co-executors; Deliver uses this path for task types the type manager reports as
        /// notifications.
        /// </summary>
        public void DeliverNotification(OID taskID, OID executorID)
        {
            var exUser = _UsersCache.GetUser(executorID);
            var deliveryFolder = new TaskDeliveryFolder(exUser.ID, exUser.TaskInbox, TaskDeliveryFolderType.UserTask);
            TaskDeliveryInfo deliveryInfo = _CreateDeliveryInfo(taskID, deliveryFolder);            
            this._Deliver(taskID, Converters.OID.Unspecified, deliveryInfo);
        }

        /// <summary>
        /// Delivers a stored task to one department. The task's co-executor users are collected
        /// first, so _DeliverToDepartment adds only department members not already among them. When
        /// a delayed send diverts the department, nothing is filed.
        /// </summary>
        public void DeliverToDepartmentOnly(OID taskID, OID departmentID)
        {
            var taskPropsDirect = new TaskPropsDirect(taskID, _Obj);
            var taskPropsExecutors = new TaskExecutors(_Obj, taskPropsDirect);
            var executorsUsers = new OIDSet();
            var executorsDepartments = new OIDSet();
            taskPropsExecutors.GetCoExecutors(executorsUsers, executorsDepartments);//co executors
            var exDepartment = _DepartmentsCache.GetDepartment(departmentID);
            var deliveryFolders = _DeliverToDepartment(taskID, exDepartment, taskPropsDirect, executorsUsers);
            if(deliveryFolders != null)
                _Deliver(taskID, Converters.OID.Unspecified, _CreateDeliveryInfo(taskID, deliveryFolders));
        }

        /// <summary>
        /// Returns a one-element array holding the department's incoming folder, or null when the
        /// department needs a delayed send through registration. Members named by DepartmentUsers
        /// are added to the task's Executors children only if they are absent from executorsUsers.
        /// They are also added to that set, so the caller's set grows. Example: set {A} and members
        /// {A, B} give only B as a new executor, and the set becomes {A, B}. Executors are written
        /// before the delay check, so they are added even when null is returned.
        /// </summary>
        private TaskDeliveryFolder[] _DeliverToDepartment(OID taskID, IDepartment executorDepartment, ITaskProperties taskProps, OIDSet executorsUsers)
        {
            var exDepIncFolder = executorDepartment.IncomingToDepartment;
            var departmentFolderDelivery = new TaskDeliveryFolder() {
                FolderType = TaskDeliveryFolderType.Department,
                Folder = exDepIncFolder,
                User = executorDepartment.ID
            };

            TaskDeliveryFolder[] deliveryFolders = new[] { departmentFolderDelivery };

            List<OID> delUsers = new List<OID>();
            // Acts as a set of newly found executors keyed with the OID equality comparer; the
            // values stay null.
            var executors = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            var depUsers = new DepartmentUsers(executorDepartment);
            OID[] depExecutors = depUsers.GetExecutersForDeliverTaskInDepartment(out OID _);

            if(depExecutors!=null)
                foreach(var depUser in depExecutors)
                {
                    if(!executorsUsers.ContainsKey(depUser))
                    {
                        executors[depUser] = null;
                        executorsUsers.Add(depUser);
                    }
                }

            // Skips the AddChildren call when every department member was already an executor.
            if(executors.Count > 0)
            { 
                var executors2 = executors.GetKeyArray();
                delUsers.AddRange(executors2);
                _Obj.AddChildren(
                    taskID, 
                    RoutePoint.Attributes.Executors.Tag, 
                    executors2);
            }

            var sendToReg = new SendToRegistration(_Obj, _TaskTypeManager, taskID, taskProps);
            // On a delay the department folder is dropped, and its incoming folder is passed with
            // the target registrator and folder to MarkAsDelayAndAddLinkToRegistrationFolder.
            if(sendToReg.DelaySendRequired(executorDepartment, out OID targetRegistrator, out OID linkedFolder))
            {
                deliveryFolders = null;
                sendToReg.MarkAsDelayAndAddLinkToRegistrationFolder(targetRegistrator, linkedFolder, new[] { exDepIncFolder });
            }
            return deliveryFolders;
        }

        /// <summary>
        /// Full delivery of a task point: the author's outbox, each executor user's inbox and each
        /// executor department's incoming folder, with the task linked to linkedDocumentID. Read
        /// status is applied before the notification check, so notifications receive it too.
        /// </summary>
        public void Deliver(OID taskID, Routes.TaskModified.TaskPointEx2 taskPoint, OID pointCategoryID, OID linkedDocumentID)
        {
            try
            {
                // Passing null as the params argument leaves DeliveryFolders null until the
                // collected list is assigned near the end.
                TaskDeliveryInfo deliveryInfo = _CreateDeliveryInfo(taskID, null);
                List<TaskDeliveryFolder> deliveryFolders = new List<TaskDeliveryFolder>();
                // Author and executor are written into the delivery info and kept locally for read
                // status and tracing.
                OID taskAuthor = deliveryInfo.Task.AuthorID = taskPoint.Author;
                OID taskExecutor = deliveryInfo.Task.ExecutorID = taskPoint.Executor;
                OID taskTypeID = taskPoint.TaskType;

                _ReadStatusOnDelivery.ApplyReadStatus(taskID, taskAuthor, taskExecutor);

                bool taskTypeIsNotification = _TaskTypeManager.TaskTypeIsNotification(taskTypeID);
                // The delivery info built above is discarded on this path, because
                // DeliverNotification builds its own.
                if(taskTypeIsNotification)
                {
                    DeliverNotification(taskID, taskExecutor);
                    return;
                }

                deliveryInfo.Task.CategoryID = pointCategoryID;
                TraceSources.Main.Instance.TraceInformation("DeliverTask taskID={0}, authorID={1}, executorID={2}",
                    Converters.OID.ToString(taskID), Converters.OID.ToString(taskAuthor), Converters.OID.ToString(taskExecutor));

                IUser exUser;

                exUser = _UsersCache.GetUser(taskAuthor);
                var catManager = _Obj.CategoriesManager;

                string executorName = string.Empty;
                // The author's outbox is always the first folder in the list.
                deliveryFolders.Add(new TaskDeliveryFolder(exUser.ID, exUser.TaskOutBox, TaskDeliveryFolderType.OutgoingTask));

                //get executors
                TaskExecutorsOnTask taskPropsDirect = new TaskExecutorsOnTask(taskPoint);
                TaskExecutors taskPropsExecutors = new TaskExecutors(_Obj, taskPropsDirect);
                // Combines the point's main executor with its co-executors and splits them into
                // user and department arrays by category; either array is null when it would be
                // empty.
                taskPropsExecutors.GetExecutors(
                    out OID[] executorsUsers, out OID[] executorsDepartments, out OID _, out OID executorCategory, out executorName);

                deliveryInfo.Task.ExecutorCategoryID = executorCategory;
                deliveryInfo.Task.CoExecutors = executorsUsers;

                // These properties come from the method's arguments rather than from the stored
                // task.
                var taskProps = new TaskPropsReq(pointCategoryID, linkedDocumentID, taskTypeID);

                // Collects the users addressed directly, so department delivery below does not add
                // them again as department executors.
                OIDSet executorsUsersSet = new OIDSet();
                if(executorsUsers != null)
                {
                    //send task to users
                    var sendToReg = new SendToRegistration(_Obj, _TaskTypeManager, taskID, taskProps);

                    // Each user is checked against the delayed-send rule of their own department;
                    // a diverted user gets a registration link instead of an inbox entry.
                    foreach(OID executorID in executorsUsers)
                    {
                        executorsUsersSet.Add(executorID);
                        var curEx = _UsersCache.GetUser(executorID);
                        var depCur = _DepartmentsCache.GetDepartment(curEx.Department);
                        if(sendToReg.DelaySendRequired(depCur, out OID registrator, out OID foldar))
                        {
                            sendToReg.MarkAsDelayAndAddLinkToRegistrationFolder(registrator, foldar, new[] { curEx.TaskInbox });
                        }
                        else
                        {
                            deliveryFolders.Add(new TaskDeliveryFolder(curEx.ID, curEx.TaskInbox, TaskDeliveryFolderType.UserTask));
                        }
                    }
                }
                if(executorsDepartments != null)
                {
                    //send task to departments
                    foreach(OID executorDepartmentID in executorsDepartments)
                    {
                        var executorDepartment = _DepartmentsCache.GetDepartment(executorDepartmentID);
                        // executorsUsersSet is shared across departments, so a member of two
                        // executor departments is added as an executor only once.
                        var exDepDeliveryFolders = _DeliverToDepartment(taskID, executorDepartment, taskProps, executorsUsersSet);
                       if(exDepDeliveryFolders != null)
                            deliveryFolders.AddRange(exDepDeliveryFolders);
                    }
                }
                deliveryInfo.DeliveryFolders = deliveryFolders.ToArray();
                // The document link comes from taskProps, which holds the linkedDocumentID
                // argument.
                this._Deliver(taskID, taskProps.LinkedDocumentID, deliveryInfo);
            }
            catch(ApplicationServer.JalmeZoException exc)
            {
                // For a JalmeZoException only its message is stored, while other exceptions store
                // their full ToString text; both handlers rethrow the original after closing the
                // task.
                TraceSources.Main.Instance.TraceError(exc.ToString());
                this._CloseTaskWithException(taskID, exc.Message);
                throw;
            }
            catch(Exception exc)
            {
                TraceSources.Main.Instance.TraceError(exc.ToString());
                this._CloseTaskWithException(taskID, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Marks a failed task as finished. The error text goes into the executor report, the
        /// coordination result is set to not agreed and the finish date to now. Any error here is
        /// swallowed, so the caller's rethrow keeps the original exception.
        /// </summary>
        private void _CloseTaskWithException(OID taskID, string exception)
        {
            try
            {
                _Obj.SetProperties(taskID,
                    ObjectPropertyBuilder.Create(exception, CA_Task.EDMS_FIELD_EXECUTOR_REPORT),
                    ObjectPropertyBuilder.Create(Coordination.Result.NotAgreeOID, Coordination.CoordinatePoint.Attributes.CoordinationResult.Tag),
                    ObjectPropertyBuilder.Create(DateTime.Now, RoutePoint.Attributes.FinishDate.Tag)
                    );
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Delivers a stored task only to the given executor's inbox, without a document link;
        /// TaskInternalManager.DeliverTask calls it.
        /// </summary>
        public void DeliverToExecutorOnly(OID taskID, OID executorID)
        {
            var exUser = _UsersCache.GetUser(executorID);
            var deliveryFolder = new TaskDeliveryFolder(exUser.ID, exUser.TaskInbox, TaskDeliveryFolderType.UserTask);
            TaskDeliveryInfo deliveryInfo = _CreateDeliveryInfo(taskID, deliveryFolder);
            _Deliver(taskID, Converters.OID.Unspecified, deliveryInfo);
        }

        /// <summary>
        /// Builds the same single-inbox delivery as DeliverToExecutorOnly.
        /// </summary>
        public void DeliverToAcceptedExecutor(OID taskID, OID executorID)
        {
            var exUser = _UsersCache.GetUser(executorID);

            var deliveryFolder = new TaskDeliveryFolder(exUser.ID, exUser.TaskInbox, TaskDeliveryFolderType.UserTask);

            TaskDeliveryInfo deliveryInfo = _CreateDeliveryInfo(taskID, deliveryFolder);
            _Deliver(taskID, Converters.OID.Unspecified, deliveryInfo);
        }

        /// <summary>
        /// ExecutorCategoryID starts as Unspecified, and Deliver replaces it with the executor's
        /// category.
        /// </summary>
        private TaskDeliveryInfo _CreateDeliveryInfo(OID taskID, params TaskDeliveryFolder[] deliveryFolders)
        {
            TaskDeliveryInfo deliveryInfo = new TaskDeliveryInfo()
            {
                DeliveryFolders = deliveryFolders,
                Task = new TaskInformation() { TaskID = taskID, ExecutorCategoryID = Converters.OID.Unspecified }
            };
            return deliveryInfo;
        }

        /// <summary>
        /// The order matters. Event handlers see the folders before redirects, and TaskRedirect
        /// works on whatever the controller returned, so both steps may replace deliveryInfo.
        /// </summary>
        private void _Deliver(OID taskID, OID linkedDocumentID, TaskDeliveryInfo deliveryInfo)
        {
            deliveryInfo = this._TaskDeliveryEventController.SendTaskDeliveryEvents(deliveryInfo);

            TaskRedirect redirect = new TaskRedirect(_UsersCache, _Obj, _Trans);
            deliveryInfo = redirect.ApplyRedirects(deliveryInfo);

            List<OID> addChildContainers = new List<OID>();
            List<TPropertyTag[]> addChildTags = new List<TPropertyTag[]>();
            List<OID[][]> addChildItems = new List<OID[][]>();
            var taskIDs = new OID[] { taskID };
            // An Unspecified link, as passed by the single-recipient entry points, skips the
            // document link.
            if(!linkedDocumentID.IsEmptyOrUnspecified())
                _Obj.AddChild(linkedDocumentID, DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag, taskID);

            // Builds three parallel arrays with one entry per folder, each adding taskID under the
            // Documents tag. Example: folders f1 and f2 give containers [f1, f2], tags
            // [[Documents], [Documents]] and items [[[taskID]], [[taskID]]]. When GetFoldersIDs
            // returns null, empty arrays are passed.
            OID[] ids = TaskDeliveryFolder.GetFoldersIDs(deliveryInfo.DeliveryFolders);
            if(ids != null)
            {
                for(int i = 0; i < ids.Length; i++)
                {
                    addChildContainers.Add(ids[i]);
                    addChildTags.Add(new[] { FolderAttributes.Documents.Tag });
                    addChildItems.Add(new[] { taskIDs });
                }
            }

            OID[] _addChildContainers = addChildContainers.ToArray();
            TPropertyTag[][] _addChildTags = addChildTags.ToArray();
            OID[][][] _addChildItems = addChildItems.ToArray();

            // All folders are updated in one AddChildren call, and its result is passed to
            // ValidateSuccess.
            ObjectModificationResult2.ValidateSuccess(_Obj.AddChildren(_addChildContainers, _addChildTags, _addChildItems));
        }

        private static readonly TPropertyTag[][] _DEL_PROPS_READ = new[] {
            new[]{
                ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded
            }
        };
    }
}
