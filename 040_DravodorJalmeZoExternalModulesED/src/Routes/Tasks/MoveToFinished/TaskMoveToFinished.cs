/*
 * Moves a closed task point out of the working folders of its author, executor and co-executors.
 * MoveToFinished first asks the review checker whether to leave the point alone. Otherwise it
 * removes the point from a department executor's incoming or member inbox folders, moves it from
 * the author's outbox to the finished outbox, and marks it read and moves it for an employee
 * executor. It then repeats the inbox step for each co-executor. MoveToFinishedForExecutor does
 * only the inbox step for one user. Each move happens only when the source folder's
 * Move_The_Closed_Tasks_In_The_Folder_Finished property is true.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.UsersInbox;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Folders;
using Dravodor.TemplateLibrary;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished
{
	internal class TaskMoveToFinished : ITaskMoveToFinished
	{
		private UsersCache _UsersCache;
		private DepartmentsCache _DepartmentsCache;
		/// <summary>
		/// _Session does the folder reads and moves. It is cloned whenever the read mark must be
		/// written while acting as another user.
		/// </summary>
		private ApplicationServer.ISession _Session;
		private ITaskTypeManager _TaskTypeManager;
		private IUsersInboxFolders _UsersInboxFolders;
		private ITaskMoveToFinishedReviewNonBlocking _TaskMoveToFinishedReviewNonBlocking;
		
		public TaskMoveToFinished(UsersCache usersCache, DepartmentsCache departmentsCache, ApplicationServer.ISession session, 
			ITaskTypeManager taskTypeManager, IUsersInboxFolders usersInboxFolders,ITaskMoveToFinishedReviewNonBlocking taskMoveToFinishedReviewNonBlocking)
		{
			_UsersCache = usersCache ?? throw new ArgumentNullException("usersCache");
            _DepartmentsCache = departmentsCache ?? throw new ArgumentNullException("departmentsCache");
            _Session = session ?? throw new ArgumentNullException("session");
            _TaskTypeManager = taskTypeManager ?? throw new ArgumentNullException("taskTypeManager");
            _UsersInboxFolders = usersInboxFolders ?? throw new ArgumentNullException("usersInboxFolders");
            _TaskMoveToFinishedReviewNonBlocking = taskMoveToFinishedReviewNonBlocking ?? throw new ArgumentNullException("taskMoveToFinishedReviewNonBlocking");			
		}
		
        public void MoveToFinished(DS.OID taskPointID, DS.OID taskTypeID,  
            DS.OID authorID, DS.OID executorID, DS.OID originalExecutorID,
			params DS.OID[] coExecutors)
        {
			// True for review points still waiting for an executor report; then no folder of the
			// author, executor or co-executors is changed.
			if (_TaskMoveToFinishedReviewNonBlocking.CheckReviewPointMoveToFinishedProcessing(taskPointID))
			{
				return;
			}

            // executor holds the user found by authorID. Only its TaskOutBox and
            // TaskOutBoxFinished are used, for the author outbox move below.
            IUser executor = _UsersCache.GetUser(authorID);
            IObjectDataManager obj = _Session.ObjectDataManager;
            IManager categoryManager = obj.CategoriesManager;

            // For a department executor, the point is removed from the department's incoming
            // folder. When reading IncomingToDepartment throws KeyNotFoundException, it is removed
            // instead from the inbox folders of the department users picked for delivery.
            if (categoryManager.IsObjectBelongsToCategory(executorID, Department.Category.OID, true))
            {
                TraceSources.Main.Instance
                    .TraceInformation("MoveToFinished executorID={0} - department", OID.ToString(executorID));
                IDepartment department = _DepartmentsCache.GetDepartment(executorID);
                // Keys are the folders to clear, compared with the OID comparer, so a folder added
                // twice is cleared once.
                var executors = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);
                try
                {
                    var incomingID = department.IncomingToDepartment;
                    executors[incomingID] = incomingID;
                }
                catch (KeyNotFoundException)
                {
                    var departmentUsers = new DepartmentUsers(department);
                    DS.OID dutyUsers;
					var departmentUsersIDs = departmentUsers.GetExecutersForDeliverTaskInDepartment(out dutyUsers);
					// A null or empty user list leaves the dictionary empty, and no folder is
					// touched.
					if (departmentUsersIDs != null && departmentUsersIDs.Length > 0)
                    {
                        var executorsInbox = _UsersInboxFolders.GetUsersInboxFolders(departmentUsersIDs, null);
                        // Whatever keys the dictionary holds after this call are taken as the
                        // folders to clear.
                        executors.FillDictionary(executorsInbox);
                    }
                }
                DS.OID[] folders = executors.GetKeyArray();
                if (folders != null && folders.Length > 0)
                {
                    // RemoveChildren2 pairs folders[i] with taskID[i]. For 3 folders, taskID is 3
                    // one-element arrays, each holding taskPointID, so the point leaves every
                    // folder's Documents list.
                    var taskID = new DS.OID[folders.Length][];
                    for (int i = 0; i < folders.Length; i++)
                    {
                        taskID[i] = new[] { taskPointID };
                    }
                    obj.RemoveChildren2(folders, Folder.Attributes.Documents.Tag, taskID);
                }
            }
            // The author's outbox pair is read for every task type, though the outbox move below
            // runs only for non-notifications.
            DS.OID taskOutBoxAuthor = executor.TaskOutBox;
            DS.OID taskOutBoxFinishedAuthor = executor.TaskOutBoxFinished;
            TraceSources.Main.Instance
                .TraceInformation(
                    "MoveToFinished taskID={0}, authorTasksOutBox={1}, authorTasksOutBoxFinished={2} ",
                    OID.ToString(taskPointID), OID.ToString(taskOutBoxAuthor), OID.ToString(taskOutBoxFinishedAuthor));

            //если тип не уведомление
            if (_TaskTypeManager.TaskTypeIsNotification(taskTypeID) == false)
            {
                // Stays false unless the author's outbox returns the move property under the
                // expected tag, so a null result keeps the task in the outbox.
                bool authorMoveTaskToFinished = false;
                var outboxFolderPropertys = obj.GetProperties(taskOutBoxAuthor, new[]
                {
                    TasksOutgoingFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished
                });
                if ((outboxFolderPropertys != null)
                    &&
                    PropertyTag.Equals(outboxFolderPropertys[0].PropertyTag,
                        TasksOutgoingFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished))
                {
                    authorMoveTaskToFinished = outboxFolderPropertys[0].Value.GetbVal();
                }
                
                if (authorMoveTaskToFinished)
                {
                    TraceSources.Main.Instance
                        .TraceInformation("MoveToFinished - MoveChildren from taskOutBoxAuthor to taskOutBoxFinishedAuthor");
                    // Moves only taskPointID, from the outbox Documents list into the finished
                    // outbox Documents list.
                    obj.MoveChildren(taskOutBoxAuthor, Folder.Attributes.Documents.Tag,
                        taskOutBoxFinishedAuthor, Folder.Attributes.Documents.Tag, taskPointID);
                }
            }

            //обработка входящих
            if (categoryManager.IsObjectBelongsToCategory(executorID, BusinessLogic.Schema.Employee.Category.OID, true))
            {
                // For an employee executor, the executor's own inbox and finished inbox are used,
                // whether or not the department branch above also ran.
                IUser user = _UsersCache.GetUser(executorID);

                DS.OID taskInboxExecutor = user.TaskInbox;
                DS.OID taskInboxFinished = user.TaskInboxFinished;

                TraceSources.Main.Instance
                    .TraceInformation(
                    "MoveToFinished - executor={0} - is employee, taskInboxExecutor={1}, taskInboxFinishedExecutor={2}",
                    OID.ToString(executorID), OID.ToString(taskInboxExecutor), OID.ToString(taskInboxFinished));

                // Notifications are removed from the inbox outright, without a read mark or a move
                // to the finished inbox.
                if (_TaskTypeManager.TaskTypeIsNotification(taskTypeID))
                {
                    TraceSources.Main.Instance.TraceInformation("MoveToFinished - RemoveChild - TaskType is notification");
                    obj.RemoveChild(taskInboxExecutor, Folder.Attributes.Documents.Tag, taskPointID);
                }
                else
                {
                    // The move flag is read with the caller's session before the read mark is
                    // written, and it only decides the move that follows.
                    bool moveToFinished = _GetTaskInboxMoveToFinishedMode(obj, taskInboxExecutor);
					// The read mark is written through a clone that ignores object locks and acts
					// as the executor. The using blocks scope both, and the finally ends the
					// act-as even if SetProperties throws.
					using (var adminSession = _Session.Clone())
					{
						using (adminSession.ObjectDataManager.BeginIgnoreObjectLocks())
						{
							//установить свойство объекта "в работе" false (прочитано)
							DS.ObjectProperty objReaded = new DS.ObjectProperty();
							objReaded.PropertyTag = ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded;
							objReaded.Value.SetbVal(true);
							adminSession.AccessControlManager.RoleManager.BeginActAs(user.ID);
							try
							{
								adminSession.ObjectDataManager.SetProperties(taskPointID, new[] { objReaded });
							}
							finally
							{
								adminSession.AccessControlManager.RoleManager.EndActAs();
							}
						}
					}
					// Without the inbox move flag, the task stays in the inbox but is still marked
					// read.
					if (moveToFinished)
                    {
                        TraceSources.Main.Instance.TraceInformation(
                            "MoveToFinished - MoveChildren taskID={0} from taskInboxExecutor={1} to taskInboxFinishedExecutor={2}",
                            taskPointID.ToStringRepresentation(), taskInboxExecutor.ToStringRepresentation(), 
                            taskInboxFinished.ToStringRepresentation());
                        obj.MoveChildren(taskInboxExecutor, Folder.Attributes.Documents.Tag,
                                    taskInboxFinished, Folder.Attributes.Documents.Tag, taskPointID);
                    }
                }
            }


            //обработка рассылки
            if (coExecutors != null && coExecutors.Length > 0)
            {
                // Each co-executor has its own try, so a failure for one is traced and the loop
                // goes on. Steps already done for the author and executor stay done.
                for (int i = 0; i < coExecutors.Length; i++)
                {
                    DS.OID coExecutorID = coExecutors[i];
                    try
                    {
                        IUser coExecutor = _UsersCache.GetUser(coExecutorID);

                        DS.OID taskInboxExecutor = coExecutor.TaskInbox;
                        DS.OID taskInboxFinished = coExecutor.TaskInboxFinished;

                        // A co-executor whose inbox move flag is off gets neither the read mark
                        // nor the move.
                        bool moveToFinished = _GetTaskInboxMoveToFinishedMode(obj, taskInboxExecutor);
                        if (moveToFinished)
                        {
                            //если ит же исполнитель, в папке inbox происходит автоматический перевод объекта в состояние прочитанный
                            if (DS.OIDExtensions.IsEquals(coExecutorID, originalExecutorID) == false)
                            {
								// This is the same read-mark write as for the executor, done as
								// this co-executor. It is skipped when the co-executor is
								// originalExecutorID.
								using (var adminSession = _Session.Clone())
								{
									using (adminSession.ObjectDataManager.BeginIgnoreObjectLocks())
									{
										//установить свойство объекта "в работе" false (прочитано)
										DS.ObjectProperty objReaded = new DS.ObjectProperty();
										objReaded.PropertyTag = ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded;
										objReaded.Value.SetbVal(true);
										adminSession.AccessControlManager.RoleManager.BeginActAs(coExecutor.ID);
										try
										{
											adminSession.ObjectDataManager.SetProperties(taskPointID, new[] { objReaded });
										}
										finally
										{
											adminSession.AccessControlManager.RoleManager.EndActAs();
										}
									}
								}
							}
                            TraceSources.Main.Instance
                                .TraceInformation(
                                    "MoveToFinished - MoveChildren taskID={0} from taskInboxExecutor={1} to taskInboxFinishedExecutor={2}",
                                    OID.ToString(taskPointID), OID.ToString(taskInboxExecutor),
                                    OID.ToString(taskInboxFinished));
                            // Runs whether or not the read mark was written above.
                            obj.MoveChildren(taskInboxExecutor, Folder.Attributes.Documents.Tag,
                                taskInboxFinished, Folder.Attributes.Documents.Tag, taskPointID);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the co-executor and the full exception text, then continues with
                        // the next one.
                        TraceSources.Main.Instance
                            .TraceError(
                                "MoveToFinished coExecutor {0} {1}", coExecutorID.ToStringRepresentation(), ex.ToString());
                    }
                }
            }
        }

	    /// <summary>
	    /// Inbox-only variant for one user, with no review check, no read mark and no notification
	    /// handling. It returns without moving when the inbox move flag is off.
	    /// </summary>
	    public void MoveToFinishedForExecutor(DS.OID taskID, DS.OID executorID)
	    {
		    IUser executor = _UsersCache.GetUser(executorID);
			DS.OID taskInboxFolderID = executor.TaskInbox;
			IObjectDataManager obj = _Session.ObjectDataManager;
		    if(_GetTaskInboxMoveToFinishedMode(obj, taskInboxFolderID)==false)
				return;
			DS.OID taskInboxFinishedFolderID = executor.TaskInboxFinished;
		    TraceSources.Main.Instance.TraceInformation("MoveToFinishedForExecutor - MoveChildren taskID="
			    + taskID.ToStringRepresentation() + " from taskInboxID=" + taskInboxFolderID.ToStringRepresentation()
			    + " to taskInboxFinishedID=" + taskInboxFinishedFolderID.ToStringRepresentation());
		    obj.MoveChildren(taskInboxFolderID, Folder.Attributes.Documents.Tag
				, taskInboxFinishedFolderID, Folder.Attributes.Documents.Tag, taskID);
	    }

	    /// <summary>
	    /// Reads the folder's TasksFolder move flag. It is false when GetProperties returns null or
	    /// the first property has another tag; otherwise it is that property's boolean value.
	    /// </summary>
	    private bool _GetTaskInboxMoveToFinishedMode(IObjectDataManager obj, DS.OID taskInboxFolderID)
	    {
			var moveToFinished = false;
		    DS.TPropertyTag moveToFinishedPropertyTag = 
				TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished;
		    var outboxFolderPropertys = obj.GetProperties(taskInboxFolderID, new[]
		    {
			    moveToFinishedPropertyTag
		    });
		    if ((outboxFolderPropertys != null)
		        &&DS.TPropertyTagExtensions.IsEquals(
				    outboxFolderPropertys[0].PropertyTag, moveToFinishedPropertyTag ))
		    {
			    moveToFinished = outboxFolderPropertys[0].Value.GetbVal();
		    }
		    return moveToFinished;
	    }
    }

}
