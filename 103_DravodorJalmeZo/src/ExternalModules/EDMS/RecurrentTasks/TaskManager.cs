/*
 * Executes scheduled recurrent-task objects by turning each one into a started business-logic
 * route with one task per recipient. Execute accepts only objects in the reminder category.
 * _CreateRecurrentTaskRoute reads the reminder's properties, resolves defaults and switches to
 * acting as the reminder's owner. _CreateReminderRouteTask then builds the route, an optional
 * approval point and the tasks inside one transaction. After the route has started, the optional
 * TaskNotifier passed to the constructor is told which tasks were created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.TemplateLibrary;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks
{
	/// <summary>
	/// TaskManager для регулярных поручений
	/// </summary>
	internal class TaskManager : DisposableMarshalByRefObject, ITaskExecutor
	{
		/// <summary>
		/// Сессия, с которой был создан этот объект
		/// </summary>
		ISession _Session;

		/// <summary>
		/// Оповещатель, может быть null
		/// </summary>
		TaskNotifier _Notifier;

		/// <summary>
		/// Конструктор
		/// </summary>
		public TaskManager(OID userID, ISession session, TaskNotifier notifier)
		{
			this._Session = session;
			this._Notifier = notifier;
		}

		/// <summary>
		/// Only the session reference is dropped. The notifier is not disposed here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this._Session = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Any failure, including an unsupported object, is logged with the task identifier and
		/// then rethrown, so the caller still sees the exception.
		/// </summary>
		public void Execute(OID taskOID)
		{
			try
			{
				// The category test with true as its last argument decides whether the object is
				// handled. Objects outside the reminder category raise TaskNotSupportedException.
				if (this._Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(
					taskOID, Schema.Reminder.Category.OID, true))
				{
					this._CreateRecurrentTaskRoute(taskOID);
				}
				else
				{
					throw new TaskNotSupportedException(taskOID);
				}
			}
			catch (Exception ex)
			{
				TraceSources.Main.Instance.TraceError(Resource.ExecuteError, taskOID.ToStringRepresentation(),
					ex.Message, Environment.NewLine + ex.ToString());
				throw;
			}
		}

		/// <summary>
		/// Метод, который создает маршрут по регулярному поручению
		/// </summary>
		private void _CreateRecurrentTaskRoute(OID taskOID)
		{
			// The planned start time comes from LastPlannedStartTime by default. It switches to
			// NextPlannedStartTime only when the library's TaskTermIsActivationDate attribute is
			// present and false.
			IObjectDataManager objectDataManager = this._Session.ObjectDataManager;
			TPropertyTag plannedStartTimePropertyTag = ApplicationServer.Managment.TaskManager.Schema.PropertyTags.LastPlannedStartTime;
			ObjectProperty[] libraryObjectArray = objectDataManager.GetProperties(Schema.Library.Objects.LibraryOID,
				Schema.Library.Attributes.TaskTermIsActivationDate.Tag);
			if (libraryObjectArray != null && libraryObjectArray.Length > 0
				&& libraryObjectArray[0].PropertyTag.IsEquals(
					Schema.Library.Attributes.TaskTermIsActivationDate.Tag)
				&& !libraryObjectArray[0].Value.GetbVal())
			{
				plannedStartTimePropertyTag = ApplicationServer.Managment.TaskManager.Schema.PropertyTags.NextPlannedStartTime;
			}
			// The returned array is read by position in the same order as this tag list. Each slot
			// is treated as missing when its tag does not equal the requested one, which is why
			// every read below compares the tag first.
			ObjectProperty[] reminderObjectArray = objectDataManager.GetProperties(taskOID, new TPropertyTag[]
				{
					Schema.Reminder.Attributes.LinkedDocument.Tag,
					Schema.Reminder.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag,
					ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID,
					Schema.Reminder.Attributes.Recipients.Tag,
					Schema.Reminder.Attributes.EDMS_FIELD_DOC_TYPE.Tag,
					plannedStartTimePropertyTag,
					Schema.Reminder.Attributes.EDMS_FIELD_SEND_TO_AUTOR.Tag,
					RoutePoint.Attributes.Author.Tag,
					Schema.Reminder.Attributes.DueDate.Tag,
					PropertyTags.DisplayName,
				});
			if (reminderObjectArray == null)
			{
				throw new ObjectNotExists(taskOID.ToStringRepresentation());
			}
			// The owner is the only required property, because it becomes the author, the acting
			// identity and the default recipient.
			if (!reminderObjectArray[2].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID))
			{
				throw new ApplicationException("Owner not found");
			}
			OID autorOID = reminderObjectArray[2].Value.GetoidVal();
			OID lincedDocumentOID = ApplicationServer.Converters.OID.Unspecified;
			// When no linked document is set, the reminder itself is used as the linked document
			// of the route and its tasks.
			if (!reminderObjectArray[0].PropertyTag.IsEquals(Schema.Reminder.Attributes.LinkedDocument.Tag))
			{
				lincedDocumentOID = taskOID;
			}
			else
			{
				lincedDocumentOID = reminderObjectArray[0].Value.GetoidVal();
			}
			// This name is taken from the owner, and it fills the
			// author slot of the starting message.
			string autorName = objectDataManager.GetObjectDisplayName(autorOID);
			string reminderName = taskOID.ToStringRepresentation();
			// When the display name is missing, the reminder is named by its identifier string in
			// the log messages.
			if (reminderObjectArray[9].PropertyTag.IsEquals(PropertyTags.DisplayName))
			{
				reminderName = reminderObjectArray[9].Value.GetstrVal();
			}
			string text = string.Empty;
			if (reminderObjectArray[1].PropertyTag.IsEquals(
				Schema.Reminder.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag))
			{
				text = reminderObjectArray[1].Value.GetstrVal();
			}
			string messageText = string.Format(Resource.TaskInfoMessageStarting,
				reminderName, taskOID.ToStringRepresentation(), text, autorName,
				lincedDocumentOID.ToStringRepresentation());
			TraceSources.Main.Instance.TraceInformation(messageText);
			string doneMessageText;
			// Route creation runs in a cloned session acting as the owner. EndActAs in finally
			// restores the identity even when creation throws.
			using (ISession session = this._Session.Clone())
			{
				// Работа от имени автора
				session.AccessControlManager.RoleManager.BeginActAs(autorOID);
				try
				{
					using (IRouteManager routeManager = (IRouteManager)session.ExternalModulesManager.GetExternalModuleInterface(
						"Business logic", typeof(IRouteManager).FullName))
					{
						// If the business-logic module does not provide a route manager, the
						// method returns at once and no route is created. The done message after
						// the using block is not logged either.
						if (routeManager == null)
						{
							return;
						}
						OID[] executorsID = null;
						if (PropertyTag.Equals(reminderObjectArray[3].PropertyTag
							, EDMS.RecurrentTasks.Schema.Reminder.Attributes.Recipients.Tag))
						{
							executorsID = reminderObjectArray[3].Value.GetMVoidVal();
						}
						// Without recipients, the owner becomes the only executor.
						if (executorsID == null)
						{
							executorsID = new OID[] { autorOID };
						}
						OID taskTypeOID = ApplicationServer.Converters.OID.Unspecified;
						if (PropertyTag.Equals(
							reminderObjectArray[4].PropertyTag, Schema.Reminder.Attributes.EDMS_FIELD_DOC_TYPE.Tag))
						{
							taskTypeOID = reminderObjectArray[4].Value.GetoidVal();
						}
						DateTime plannedTaskDeadline = DateTime.MinValue;
						if (PropertyTag.Equals(
							reminderObjectArray[5].PropertyTag, plannedStartTimePropertyTag))
						{
							// The planned start time is stored as a Windows file time and is
							// converted to local time.
							plannedTaskDeadline = DateTime.FromFileTime(reminderObjectArray[5].Value.GettVal()).ToLocalTime();
						}
						bool isSendToAutor = false;
						if (PropertyTag.Equals(reminderObjectArray[6].PropertyTag,
							Schema.Reminder.Attributes.EDMS_FIELD_SEND_TO_AUTOR.Tag))
						{
							isSendToAutor = reminderObjectArray[6].Value.GetbVal();
						}
						OID routePointAuthorOID = ApplicationServer.Converters.OID.Unspecified;
						if (PropertyTag.Equals(reminderObjectArray[7].PropertyTag,
							RoutePoint.Attributes.Author.Tag))
						{
							routePointAuthorOID = reminderObjectArray[7].Value.GetoidVal();
						}
						TimeSpan dueDate = TimeSpan.Zero;
						if (PropertyTag.Equals(reminderObjectArray[8].PropertyTag,
							Schema.Reminder.Attributes.DueDate.Tag))
						{
							// A positive due date counts days and overrides the planned deadline.
							// For example, a stored 3 gives a relative due date of three days, and
							// plannedTaskDeadline is reset to MinValue so the planned date is not
							// used. A value of zero or less leaves both unchanged.
							int dueDateInt = reminderObjectArray[8].Value.GetlVal();
							if (dueDateInt > 0)
							{
								plannedTaskDeadline = DateTime.MinValue;
								dueDate = new TimeSpan(dueDateInt, 0, 0, 0);
							}
						}
						string[] displayNamesForTasks = session.ObjectDataManager.GetObjectDisplayNames(executorsID);
						string tmpOutputValue;
						// The log shows the planned deadline when one is set, and otherwise the
						// relative due date, which is 00:00:00 when neither is set.
						if (plannedTaskDeadline != DateTime.MinValue)
						{
							tmpOutputValue = plannedTaskDeadline.ToString();
						}
						else
						{
							tmpOutputValue = dueDate.ToString();
						}
						OID tmpRouteOID = _CreateReminderRouteTask(session, taskOID, routeManager, autorOID, executorsID, displayNamesForTasks, lincedDocumentOID,
							text, taskTypeOID, plannedTaskDeadline, dueDate, isSendToAutor, routePointAuthorOID);
						TraceSources.Main.Instance.TraceInformation(Resource.TaskInfoMessageExecutorsAndDueDate,
							string.Join(";", displayNamesForTasks), tmpOutputValue, tmpRouteOID.ToStringRepresentation());
					}
				}
				finally
				{
					// Закончили работать от имени автора
					session.AccessControlManager.RoleManager.EndActAs();

				}
			}
			doneMessageText = string.Format(Resource.TaskInfoMessageDone, reminderName, taskOID.ToStringRepresentation());
			TraceSources.Main.Instance.TraceInformation(doneMessageText + Environment.NewLine);
		}

		#region _CreateReminderRouteTask
		/// <summary>
		/// Создает задачу, прикрепленную к маршруту
		/// </summary>
		/// <param name="recurrentTaskID">OID регулярного поручения</param>
		/// <param name="routeManager">Менеджер маршрутов</param>
		/// <param name="autorOID">OID Автора</param>
		/// <param name="executorsID">Исполнитель</param>
		/// <param name="lincedDocumentOID">OID</param>
		/// <param name="text">Текст</param>
		/// <param name="taskTypeOID">Тип задачи</param>
		/// <param name="plannedTaskDeadline">Планируемый срок исполнения</param>
		/// <param name="dueDate">Дополнительный срок</param>
		private OID _CreateReminderRouteTask(ISession session, OID recurrentTaskID, IRouteManager routeManager, OID autorOID, 
			OID[] executorsID, string[] displayNamesForTasks, OID lincedDocumentOID, string text, OID taskTypeOID, DateTime plannedTaskDeadline, 
			TimeSpan dueDate, bool isSendToAuthor, OID routePointAuthorOID)
		{
			// One existence query checks both the delegation group and the approval-point
			// category. The results come back in the order requested.
			bool[] result = session.ObjectDataManager.GetExistance(new OID[]
			{
				EDMS.Schema.Groups.UserGroupSendTaskBehalfAnotherPerson,
				EDMS.Schema.RoutePoint.ViseOfExecution.Category.OID
			});
			bool isGroupUserSendTaskBehalfAnotherPerson = result[0];
			bool isViseOfExecutionCategoryExists = result[1];
			// A transaction is opened only if none is active. transaction is then non-null only
			// when this method owns it, and only in that case does it commit at the end.
			using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
			{
				bool isRouteExecutorIsAnotherPerson = false;
				bool isViseExecution = false;
				// An approval step is wanted when the reminder asks to send to the author.
				// Otherwise it is wanted when the delegation group exists and the owner is not a
				// member of it.
				if (isSendToAuthor)
				{
					isViseExecution = true;
				}
				else
				{
					if (isGroupUserSendTaskBehalfAnotherPerson &&
						!session.AccessControlManager.UserManagment.IsUserInGroup(
						autorOID, EDMS.Schema.Groups.UserGroupSendTaskBehalfAnotherPerson))
					{
						isViseExecution = true;
					}
				}
				ObjectProperty[] tmpProperties = new ObjectProperty[]
				{
                    ObjectPropertyBuilder.Create(EDMS.Schema.Routes.Execution.Category.OID, PropertyTags.ObjectCategoryOID)
				};
				TPropertyTag routeElementsStorageTag = RoutesStorage.Attributes.Routes.Tag;
				OID routeElementsStorageOID = ApplicationServer.Converters.OID.Unspecified;
				// The new route is created in the route storage returned by the business-logic
				// module, with the execution route category.
				routeElementsStorageOID =
					((IRouteStorageManager)session.ExternalModulesManager.GetExternalModuleInterface(
					"Business logic", typeof(IRouteStorageManager).FullName)
					).GetRouteStorage();
				OID routeOID = session.ObjectDataManager.CreateObject(
					routeElementsStorageOID, routeElementsStorageTag, tmpProperties);
				isRouteExecutorIsAnotherPerson =
					!ApplicationServer.Converters.OID.Equals(autorOID, routePointAuthorOID) && !ApplicationServer.Converters.OID.IsEmptyOrUnspecified(
					routePointAuthorOID);
				// The approval point is created only when three conditions hold: the category
				// exists, an approval step is wanted, and the route-point author is set and
				// differs from the owner. For example, if the owner is outside the group and the
				// route-point author is another user X, the point is created with the owner as
				// worker and X as executor.
				bool isViseExecutionPointCreated = isViseOfExecutionCategoryExists && isViseExecution
					&& !ApplicationServer.Converters.OID.Equals(autorOID, routePointAuthorOID)
					&& !ApplicationServer.Converters.OID.IsEmptyOrUnspecified(routePointAuthorOID);
				OID tmpViseExecPointOID = ApplicationServer.Converters.OID.Unspecified;
				if (isViseExecutionPointCreated)
				{
					ObjectProperty[] viseExecutionPointProperties = new ObjectProperty[]
					{
						ObjectPropertyBuilder.Create(
					EDMS.Schema.RoutePoint.ViseOfExecution.Category.OID,
					PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(autorOID, Resolution.Attributes.EDMS_FIELD_WORKER.Tag),
						ObjectPropertyBuilder.Create(routePointAuthorOID, RoutePoint.Attributes.Executor.Tag),
						ObjectPropertyBuilder.Create(false, RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag)
					};
					tmpViseExecPointOID = session.ObjectDataManager.CreateObject(routeOID,
						Route.Attributes.RoutePoints.Tag, viseExecutionPointProperties);
				}
				List<OID> executorsOIDList = new List<OID>();
				for (int i = 0; i < executorsID.Length; i++)
				{
					TaskInfo taskInfo = new TaskInfo();
					// When the route-point author is another person, each task names that person
					// as author. Otherwise the owner is named.
					if (isRouteExecutorIsAnotherPerson)
					{
						if (OIDExtensions.IsEmptyOrUnspecified(routePointAuthorOID))
						{
							taskInfo.Author = autorOID;
						}
						else
						{
							taskInfo.Author = routePointAuthorOID;
						}
					}
					else
					{
						taskInfo.Author = autorOID;
					}
					taskInfo.Executor = executorsID[i];
					// Without a stored task type, tasks default to the Examination type.
					if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(taskTypeOID))
					{
						taskInfo.TaskType = Documents.Task.TaskType.Examination;
					}
					else
					{
						taskInfo.TaskType = taskTypeOID;
					}
					// An absolute planned date takes precedence over a relative due date. When
					// neither is set, the task gets no deadline.
					if (plannedTaskDeadline != DateTime.MinValue)
					{
						taskInfo.PlannedExecutionDate = plannedTaskDeadline;
					}
					else if (dueDate != TimeSpan.Zero)
					{
						taskInfo.DueDate = dueDate;
					}
					taskInfo.LinkedDocument = lincedDocumentOID;
					taskInfo.LinkedDocuments = new OID[] { lincedDocumentOID };
					taskInfo.Text = text;
					OID tmpTaskOID = ApplicationServer.Converters.OID.Unspecified;
					// Если создается согласующий пункт, то все задачи вешаем в его перечень маршрутных пунктов.
					if (isViseExecutionPointCreated)
					{
						tmpTaskOID = taskInfo.CreateTask(session, tmpViseExecPointOID,
							RoutePoint.Attributes.NextRoutePoints.Tag, new ObjectProperty[] { });
					}
					else
					{
						tmpTaskOID = taskInfo.CreateTask(session, routeOID,
							Route.Attributes.RoutePoints.Tag, new ObjectProperty[] { });
					}
					executorsOIDList.Add(tmpTaskOID);
				}
				// Добавляем список всех исполнительских пунктов в согласующий пункт
				if (isViseExecutionPointCreated)
				{
					// With an approval point, the tasks that were created under it are also added
					// as children of the route's route points.
					session.ObjectDataManager.AddChildren(routeOID, Route.Attributes.RoutePoints.Tag,
						executorsOIDList.ToArray());
				}
				// The route is validated against the linked document before it is started.
				// Subscribers are notified only after the start, and the commit comes last, so an
				// exception in any of these steps skips the commit.
				routeManager.ValidateRoute(routeOID, lincedDocumentOID);
				routeManager.StartRoutes(new OID[] { routeOID });
                // оповещение подписчиков, если это необходимо
                if ( this._Notifier != null)
                {
                    _Notifier.SendEvent(recurrentTaskID, executorsOIDList.ToArray());
                }
				if (transaction != null)
				{
					transaction.Commit();
				}
				return routeOID;
			}
		}
		#endregion
	}
}
