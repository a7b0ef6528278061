/*
 * Handles batches of modification events for route tasks. Events of the task category go first to
 * the read-notification processor, which may report which objects it fully handled. Remaining
 * events whose category is or inherits from the route-point category are sorted by modified tags
 * into a modification list and a due-date list, and each holder is handled in isolation.
 * Modification handling works in a cloned session inside an events marker, impersonating the
 * reader, executor, author or employee for each write and always ending the impersonation in a
 * finally block.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified.DueDateModify;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.RemovedBy;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.Close;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.ReadByUser;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;

using Dravodor.TemplateLibrary;

using ApplicationServer = Dravodor.JalmeZo.ApplicationServer;
using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Trace = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources.Main;
using System.Diagnostics;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified
{
	/// <summary> Обработчик измененного маршрутного задания </summary>
	internal class TaskModifiedProcessor : Disposable, ITaskModifiedProcessor
	{
		#region Constants

		/// <summary>
		/// Prepended with a dot to every trace line, e.g.
		/// "TaskModifiedProcessor._ProcessThird._ProcessTaskModification ...".
		/// </summary>
		private const string _LogPrefix = @"TaskModifiedProcessor";

		#endregion


		#region Static Fields

		/// <summary> Фильтр обрабатываемых событий Events.Modified2 с тегами, которые могли бы
		/// отслеживаться обработчиком задач </summary>
		public static readonly ObjectModifiedTagsFilter RowsModifiedTagsFilter
			= new ObjectModifiedTagsFilter(new[]
			{
				PropertyTags.ObjectModificationTime,
				PropertyTags.ObjectSize,
				PropertyTags.ObjectSizeOwn,
				PropertyTags.UnlockTime,
				PropertyTags.ObjectCreationTime,
				PropertyTags.LockOwner
			});


		/// <summary> Отслеживаемые в маршрутном задании подпроцессами теги </summary>
		private static readonly HashSet<TPropertyTag> _TASK_MODIFICATION_MONITORED_TAGS =
			new HashSet<TPropertyTag>(
				ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance)
				{
					#region Теги задания, предусматривающие обработку события

					EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL,
					EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
					BusinessLogic.Routes.Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag,
					PropertyTags.ObjectReaded,

					#endregion
				};


		/// <summary>
		/// Категории исполнителя: сотрудник или получатель.
		/// </summary>
		private static readonly DS.OID[] _EXECUTOR_CATEGORIES = new DS.OID[] { BusinessLogic.Schema.Employee.Category.OID, ApplicationServer.Messaging.Schema.Recipient.CategoryOID };
		#endregion


		/// <summary> Session </summary>
		private ApplicationServer.ISession _Session;

		/// <summary> Менеджер типов задач </summary>
		private ITaskTypeManager _TaskTypeManager;

		/// <summary> Контроллер уведомлений о маршрутном задании </summary>
		private NotificationsController _NotificationsController;
		
		/// <summary>
		/// Handles holders whose modified tags include a due-date tag and none from the
		/// modification set.
		/// </summary>
		private ITaskDueDateModified _TaskDueDateModified;
		private INotificationReadProcessor _NotificationReadProcessor;
		private ITaskPointClose _TaskPointClose;
		private ITaskRemovedByUser _TaskRemovedByUser;
		/// <summary>
		/// Decides whether reading a task should set its examination date and whether it should
		/// then move to finished.
		/// </summary>
		private IReviewPointNonBlocking _ReviewPointNonBlocking;

		/// <summary>
		/// Called only when the review check reports moveToFinished for a task whose examination
		/// date was just set.
		/// </summary>
		private ITaskMoveToFinished _TaskMoveToFinished;


		/// <summary> Конструктор обработчика измененных маршрутных заданий </summary>
		/// <param name="session"> Сессия </param>
		/// <param name="taskTypeManager"> Менеджер сервисов для работы с типами маршрутных заданий </param>
		/// <param name="notificationsController"> Инициализированный контроллер уведомлений </param>
		/// <param name="taskDueDateModified">Объект для обработки изменения срока задания.</param>
		/// <param name="notificationReadProcessor">Объект для обработки прочитанных уведомлений.</param>
		/// <param name="taskPointClose">Объект, с помощью которого осуществляется закрытие маршрутных заданий.</param>
		public TaskModifiedProcessor(ApplicationServer.ISession session, ITaskTypeManager taskTypeManager
, NotificationsController notificationsController
, ITaskDueDateModified taskDueDateModified
, INotificationReadProcessor notificationReadProcessor
, ITaskPointClose taskPointClose
, ITaskRemovedByUser taskRemovedByUser
, IReviewPointNonBlocking reviewPointNonBlocking
, ITaskMoveToFinished taskMoveToFinished)
		{
			// Every collaborator is mandatory; a null throws here so later event handling never
			// meets a null field.
			_Session = session ?? throw new ArgumentNullException(nameof(session));
			_TaskTypeManager = taskTypeManager ?? throw new ArgumentNullException(nameof(taskTypeManager));
			_NotificationsController = notificationsController ?? throw new ArgumentNullException(nameof(notificationsController));
			_TaskDueDateModified = taskDueDateModified ?? throw new ArgumentNullException(nameof(taskDueDateModified));
			_NotificationReadProcessor = notificationReadProcessor ?? throw new ArgumentNullException(nameof(notificationReadProcessor));
			_TaskPointClose = taskPointClose ?? throw new ArgumentNullException(nameof(taskPointClose));
			_TaskRemovedByUser = taskRemovedByUser ?? throw new ArgumentNullException(nameof(taskRemovedByUser));
			_ReviewPointNonBlocking = reviewPointNonBlocking ?? throw new ArgumentNullException(nameof(reviewPointNonBlocking));
			_TaskMoveToFinished = taskMoveToFinished ?? throw new ArgumentNullException(nameof(taskMoveToFinished));
		}


		/// <summary> Обработать измененные маршрутные задания </summary>
		public void Process(IList<EventHolderModified2> eventHolders)
		{
			// An empty or null batch is a no-op.
			if (eventHolders == null || eventHolders.Count == 0)
				return;

			//Обработка прочитанных маршрутных заданий
			List<EventHolderModified2> tasks = new List<EventHolderModified2>(eventHolders.Count);
			// Holds each collected task's object ID at the same index as its holder in tasks.
			List<OID> taskCategories = new List<OID>(eventHolders.Count);

			foreach (EventHolderModified2 holder in eventHolders)
			{
				OID objectCategory = holder.ObjectCategoryID;
				// Exact category equality here, unlike the inheritance check used for route points
				// below.
				if (objectCategory.IsEquals(EDMS.Schema.CA_Task.CategoryId))
				{
					tasks.Add(holder);
					taskCategories.Add(holder.ObjectID);
				}
			}


			// Stays null unless the read processor assigns it through ref; null means no object is
			// treated as already handled.
			OIDSet processedObjectIds = null;
			if (tasks.Count > 0)
			{
				_NotificationReadProcessor.ProcessNotifications(tasks, taskCategories, ref processedObjectIds);
			}


			//Обработка еще не обработанных р.м.з.
			bool[] executionCategories = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(

				eventHolders.Select(x => x.ObjectCategoryID).ToArray(), OIDExtensions.CreateArray(BusinessLogic.Routes.Schema.RoutePoint.Category.OID, eventHolders.Count));


			List<EventHolderModified2> unprocessed = null;
			// executionCategories comes from one batched call comparing each holder's category
			// with the route-point category repeated Count times, so index i matches
			// eventHolders[i].
			for (int i = 0; i < eventHolders.Count; ++i)
			{

				if (executionCategories[i])
				{
					EventHolderModified2 holder = eventHolders[i];
					// Objects the read processor already handled are not processed twice.
					if (processedObjectIds == null || !processedObjectIds.ContainsKey(holder.ObjectID))
					{
						// Allocated lazily, so a batch with no eligible route points never builds
						// a list.
						if (unprocessed == null)
							unprocessed = new List<EventHolderModified2>(eventHolders.Count);
						unprocessed.Add(holder);
					}
				}
			}


			if (unprocessed != null && unprocessed.Count > 0)
			{
				_ProcessThird(unprocessed);
			}

		}

		/// <summary>
		/// Splits route-point events by modified tags and runs every modification check before any
		/// due-date check.
		/// </summary>
		private void _ProcessThird(IList<EventHolderModified2> eventHolders)
		{
			if (eventHolders == null || eventHolders.Count == 0)
				return;


			List<EventHolderModified2> checkModified = null;
			List<EventHolderModified2> checkTaskTerm = null;


			foreach (EventHolderModified2 holder in eventHolders)
			{

				HashSet<TPropertyTag> tags = holder.ModifiedTags;
				// Holders with a null or empty tag set are dropped.
				if (tags != null && tags.Count > 0)
				{
					bool checkTaskModification = false;
					bool checkTaskTermChange = false;

					foreach (TPropertyTag tag in tags)
					{
						// The else means a tag in the modification set is never tested against the
						// due-date set, yet a holder still reaches both lists through different
						// tags, e.g. {report date, finish deadline}.
						if (_TASK_MODIFICATION_MONITORED_TAGS.Contains(tag))
						{
							checkTaskModification = true;
						}
						else if (TaskDueDateModified.TASK_TERM_CHANGE_MONITORED_TAGS.Contains(tag))
						{
							checkTaskTermChange = true;
						}

						// Once both flags are set, further tags cannot change the outcome.
						if ((checkTaskModification) && (checkTaskTermChange))
							break;
					}

					if (checkTaskModification)
					{
						if (checkModified == null)
							checkModified = new List<EventHolderModified2>(eventHolders.Count);
						checkModified.Add(holder);
					}

					if (checkTaskTermChange)
					{
						if (checkTaskTerm == null)
							checkTaskTerm = new List<EventHolderModified2>(eventHolders.Count);
						checkTaskTerm.Add(holder);
					}
				}
			}




			if (checkModified != null && checkModified.Count > 0)
			{

				foreach (EventHolderModified2 holder in checkModified)
				{
					try
					{
						// Each holder gets its own try so one failing task is logged and the rest
						// of the batch still runs.
						_ProcessTaskModification(holder);
					}
					catch (Exception ex)
					{
						_TraceError("_ProcessThird._ProcessTaskModification {0}", ex.ToString());
					}
				}
			}

			if (checkTaskTerm != null && checkTaskTerm.Count > 0)
			{
				foreach (EventHolderModified2 holder in checkTaskTerm)
				{
					try
					{
						// Errors are caught per holder, the same as for modifications.
						_TaskDueDateModified.ProcessTaskTermChange(holder);
					}
					catch (Exception ex)
					{
						_TraceError("_ProcessThird._ProcessTaskTermChange {0}", ex.ToString());
					}
				}
			}

		}




		/// <summary>
		/// Applies the business reactions to one modified route task: examination date on first
		/// read, acting executor on report, report-date notifications, removal messages for tasks
		/// closed without a report, and closing of examined or auto-close tasks.
		/// </summary>
		private void _ProcessTaskModification(EventHolderModified2 holder)
		{
			OID userId = holder.UserID;			
			OID actingUserId = holder.ActingUserID;
			// An acting user equal to the user, or the administrator, counts as none, so no acting
			// executor is recorded and the trace leaves it out.
			if (userId.IsEquals(actingUserId) || actingUserId.IsEquals(AccessControl.Schema.Objects.AdministratorUserOID))
				actingUserId = ApplicationServer.Converters.OID.Unspecified;


			// Tags are joined with ';' only for the trace line.
			string[] tagStrings = holder.ModifiedTags.Select(tag => tag.ToStringRepresentation()).ToArray();

			string tagStringsString = string.Join(";", tagStrings);
			string actingUserIDString = actingUserId.IsEmptyOrUnspecified() ? string.Empty : "actingUserID=" + actingUserId.ToStringRepresentation();

			_TraceInfo("_ProcessTaskModification: taskID={0}, userID={1}  {2} tags: {3}", holder.ObjectID.ToStringRepresentation(), userId.ToStringRepresentation(), actingUserIDString, tagStringsString);

			ApplicationServer.ObjectDataManagment.Categories.IManager catManager = _Session.ObjectDataManager.CategoriesManager;

			// Acting users are also dropped for categories not derived from
			// PointWithActingInformation, and when the licence does not allow storing them.
			if (!catManager.IsOrInheritedFrom(holder.ObjectCategoryID, PointWithActingInformation.Category.ID))
			{
				actingUserId = ApplicationServer.Converters.OID.Unspecified;
			}
			else if (!Licensing.ActingUsersInWorkflowPoints.StoreActingUsersInWorkflowPointsAllowed(_Session.LicensingManager))
			{
				actingUserId = ApplicationServer.Converters.OID.Unspecified;
			}


			OID taskId = holder.ObjectID;

			// All writes go through a cloned session opened under the events marker; both are
			// disposed when this block ends, including on the early returns.
			using (var secondSession = _Session.Clone())
			using (secondSession.EventsManager.CreateEventsMarker("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.EventBasedManagement"))
			{
				var obj = secondSession.ObjectDataManager;
				var roleManager = secondSession.AccessControlManager.RoleManager;


				//----==== Обработка для исполнителя ======-----
				TaskPointEx2 point = new TaskPointEx2(obj, taskId);
				bool isClosed = false;
				try
				{
					// Reading IsClosed is where a deleted task surfaces as ObjectNotExists; that
					// case is logged and the rest is skipped.
					isClosed = point.IsClosed;
				}
				catch (JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists)
				{
					_TraceInfo("_ProcessTaskModification: taskID={0} not exists", holder.ObjectID.ToStringRepresentation());
					return;
				}
				bool isExamined = point.IsExamined;



				//Обработка просмотра 
				//--------------

				bool setExaminationDate = false;

				if (holder.IsOneOfTagsModified(PropertyTags.ObjectReaded))
				{
					bool tagReadedValue = false;
					// The old values from the event show whether the task was already read; a
					// previous true means this change is not a first read.
					ObjectProperty[] oldPropertyValues = holder.ServerEvent.Info.GetaObjectModified().OldAffectedPropertyValues;
					if (oldPropertyValues != null)
					{
						for (int i = 0; i < oldPropertyValues.Length; i++)
						{
							if (oldPropertyValues[i].PropertyTag.IsEquals(PropertyTags.ObjectReaded) &&
								oldPropertyValues[i].Value.GetbVal())
							{
								tagReadedValue = true;
								break;
							}
						}
					}
					if (!tagReadedValue)
					{
						// Only a reader who is the executor, or one of the executors, can set the
						// examination date.
						if (userId.IsEquals(point.Executor) || point.UserInExecutors(userId))
						{
							if (!isExamined)
							{
								bool moveToFinished;
								// && binds before ||, so this is NeedSetExamineDate(...) ||
								// (Activated && !IsClosed); moveToFinished is filled by the out
								// call before the || is evaluated.
								if (_ReviewPointNonBlocking.NeedSetExamineDate(point.ID, out moveToFinished) || point.Activated && !point.IsClosed)
								{



									// The date is written as the reader; EndActAs in finally
									// restores identity even if the write or the move throws.
									roleManager.BeginActAs(userId);
									try
									{
										// Server UTC time converted to local time is stored as the
										// examination date.
										DateTime now = _Session.UTCTime.ToLocalTime();

										obj.SetProperties(
															taskId,
															new ObjectProperty[]
															{
																ObjectPropertyBuilder.Create(now, BusinessLogic.Routes.Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag)
															});
										// Updating isExamined lets the closing step below see the
										// new state. setExaminationDate keeps the executor section
										// from being skipped when neither report date nor
										// examination date was among the changed tags.
										isExamined = true;
										setExaminationDate = true;

										if (moveToFinished)
										{
											
											_TaskMoveToFinished.MoveToFinishedForExecutor(taskId, userId);
										}

									}
									finally
									{
										roleManager.EndActAs();
									}
								}
							}
						}
					}



				}




				//Обработка установки фактической даты выполнения
				if (holder.IsOneOfTagsModified(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE) && point.TaskType.IsEquals(EDMS.Schema.Documents.Task.TaskType.Execution))
				{

					// The acting executor is recorded only when the executor reported and an
					// acting user survived the clearing rules above.
					bool hasPermission = point.Executor.IsEquals(userId) && !actingUserId.IsEmptyOrUnspecified();
					if (hasPermission)
					{
						ObjectProperty[] objProp = obj.GetProperties(taskId, new[] { PointWithActingInformation.Attributes.ActingExecutor.Tag });
						// A null reply is treated as a deleted task and thrown as ObjectNotExists.
						if (objProp == null)
							throw new ObjectNotExists(taskId.ToStringRepresentation());

						// Written only when the reply's tag differs from the requested one, so an
						// existing acting executor is not overwritten.
						if (!objProp[0].PropertyTag.IsEquals(PointWithActingInformation.Attributes.ActingExecutor.Tag))
						{
							obj.SetProperties(taskId, new ObjectProperty[] { ObjectPropertyBuilder.Create(actingUserId, PointWithActingInformation.Attributes.ActingExecutor.Tag) });
						}

					}
				}


				//Уведомление об изменении даты отчета закрытого задания
				if (isClosed && holder.IsOneOfTagsModified(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE) && !point.Executor.IsEquals(point.Author))
				{
					// isClosed is the state read at the start, before any closing done later in
					// this call.
					_NotificationsController.OnBasicPointModifiedReportDate(taskId);
				}

				// Order matters: the notification is sent before the closed-notification flag is
				// reset, because the controller returns without notifying when that flag is false.
				if (point.IsReported && !point.IsClosed && !point.IsAutoClose(_TaskTypeManager) && holder.IsOneOfTagsModified(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE)
					&& !point.Executor.IsEquals(point.Author))
				{
					//Уведомление 1
					_NotificationsController.OnBasicPointModifiedReportDate(taskId);

					//Сброс признака уведомления о закрытии
					obj.SetProperties(taskId, new ObjectProperty[] { ObjectPropertyBuilder.Create(false, EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification) });
				}

				// A task closed without a report, by anyone but the administrator and not through
				// a read change, produces a removal message.
				if (isClosed && !point.IsReported && 
					!holder.IsOneOfTagsModified(PropertyTags.ObjectReaded) &&  
					!userId.IsEquals(AccessControl.Schema.Objects.AdministratorUserOID))
				{
					bool ownExecutor = userId.IsEquals(point.Executor);

					// When the author's finish-deadline field is set, it alone decides: e.g. a
					// deadline value equal to the executor means ownExecutor is true even if
					// someone else made the change.
					if (!point.AuthorFinishDeadline.IsEmptyOrUnspecified())
					{
						ownExecutor = point.AuthorFinishDeadline.IsEquals(point.Executor);
					}

					if (ownExecutor)
					{
						// The executor-closed message is sent as the executor; otherwise, only for
						// an examined task, the other-person message is sent as the author.
						roleManager.BeginActAs(point.Executor);
						try
						{
							_TaskRemovedByUser.SendTaskClosedByExecutor(point, secondSession, userId);
						}
						finally
						{
							roleManager.EndActAs();
						}
					}
					else if (isExamined) //перемещать в остальное только если маршрутное задание может быть в статусе "Просмотрено исполнителем"
					{
						OID authorID = point.Author;

						roleManager.BeginActAs(authorID);
						try
						{
							_TaskRemovedByUser.SendTaskClosedByOtherPerson(point, secondSession, userId);
						}
						finally
						{
							roleManager.EndActAs();
						}
					}
				}

				// The executor section runs only if this call set the examination date, or the
				// report date or examination date tag changed.
				if (!setExaminationDate && !holder.IsOneOfTagsModified(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE, BusinessLogic.Routes.Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag))
					return;



				//----==== Обработка для исполнителя и исполнителя-сотрудника ======-----



				OID roleId = point.Executor;
				OID roleCategoryID = point.ExecutorCategory;


				// The executor category is passed twice and compared with the two executor
				// categories: index 0 is employee, index 1 is recipient. An employee is acted as
				// directly. A recipient needs the changing user among the executors and acts as
				// that user. Any other category stops here.
				bool[] execCategories = catManager.IsOrInheritedFrom(OIDExtensions.CreateArray(roleCategoryID, 2), _EXECUTOR_CATEGORIES);
				if (!execCategories[0])
				{
					if (!execCategories[1])
						return;

					//Проверить исполнителя-сотрудника
					if (!point.UserInExecutors(userId))
						return;

					roleId = userId;
				}





				// Closing runs as the chosen role; finally always ends the impersonation.
				roleManager.BeginActAs(roleId);
				try
				{
					//Закрытие просмотренного задания
					if (!isClosed && isExamined)
					{
						// A successful examination close sets isClosed so the auto-close below is
						// skipped.
						if (_TaskPointClose.CloseExaminationTask(secondSession, taskId, point.TaskType, actingUserId))
						{
							isClosed = true;
						}
					}


					//Автоматическое закрытие исполненного задания
					if (!isClosed && point.IsAutoClose(_TaskTypeManager) && point.IsReported)
					{
						// Auto-close needs an open, reported task of a type the manager marks for
						// auto-closing.
						_TaskPointClose.Close(secondSession, taskId, false, actingUserId);
					}
				}
				finally
				{
					roleManager.EndActAs();
				}
			}
		}


		#region Trace

		/// <summary> Вывод сообщения уровня error </summary>
		/// <param name="message"> Сообщение </param>
		/// <param name="args"> Параметры формата </param>
		protected void _TraceError(string message, params object[] args)
		{
			// message is a composite format string, so literal braces in it must be doubled.
			Trace.Instance.TraceEvent(TraceEventType.Error, 0, _LogPrefix + '.' + string.Format(message, args));
		}


		/// <summary> Вывод сообщения уровня info </summary>
		/// <param name="message"> Сообщение </param>
		/// <param name="args"> Параметры формата </param>
		protected void _TraceInfo(string message, params object[] args)
		{
			Trace.Instance.TraceEvent(TraceEventType.Information, 0, _LogPrefix + '.' + string.Format(message, args));
		}


		#endregion


		#region Disposable Support

		/// <summary>
		/// Releases nothing of its own; the injected session and collaborators are not disposed
		/// here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion
	}
}
