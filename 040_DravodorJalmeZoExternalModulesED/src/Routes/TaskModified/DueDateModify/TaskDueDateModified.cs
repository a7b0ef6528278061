using System;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ObjectIsUser;

using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified.DueDateModify
{
	/// <summary>
	/// Marks a viewed, open task as unread for its executor when its deadline or content is changed
	/// by someone else.
	/// </summary>
	internal class TaskDueDateModified : ITaskDueDateModified
	{
		#region Static Fields

		/// <summary>Список тегов, за которы должно порождаться уведомление о обновлении срока маршрутного задания.</summary>
		public static readonly HashSet<TPropertyTag> TASK_TERM_CHANGE_MONITORED_TAGS = new HashSet<TPropertyTag>(
				ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance)
				{
					EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
					EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT
				};

		#endregion


		/// <summary>Свойство, помечающее маршрутное задание как непрочитанное.</summary>
		private readonly ObjectProperty _NotReadProperty;

		/// <summary>Сессия, в случае необходимости неявно клонируется.</summary>
		private ApplicationServer.ISession _Session;

		/// <summary>Объект, с помощью которого можно обнаружить принадлежит ли пользователь группе сотрудников(объекту рассылки).</summary>
		private IBelongToUser _BelongToUser;


		public TaskDueDateModified(JalmeZo.ApplicationServer.ISession session, IBelongToUser belongToUser)
		{
			_Session = session ?? throw new ArgumentNullException(nameof(session));
			_BelongToUser = belongToUser ?? throw new ArgumentNullException(nameof(belongToUser));

			_NotReadProperty = new ObjectProperty() { PropertyTag = PropertyTags.ObjectReaded };
			_NotReadProperty.Value.SetbVal(false);
		}


		public void ProcessTaskTermChange(EventHolderModified2 holder)
		{
			// The agent of the event author is taken as the user who made the change.
			OID actingUserID = holder.ServerEvent.AuthorInfo.AgentId;
			OID taskID = holder.ObjectID;

			//Если задание закрыто или не просмотрено, то не нужно ничего менять.
			TaskPointEx point = new TaskPointEx(_Session.ObjectDataManager, taskID);
			// Closed or not yet viewed tasks have no read state worth resetting.
			if (point.IsClosed)
				return;
			if (!point.IsExamined)
				return;

			OID executorOID = point.Executor;
			//Если событие порождено пользователем который изменил этот срок, то пропускать событие.
			if (actingUserID.IsEquals(executorOID))
				return;

			//Если исполнитель не является пользователем(не имеет прав доступа к системе), то пропускать его.
			if (!_BelongToUser.IsUser(executorOID))
				return;

			//Исполнитель является пользователем и не является инициатором изменения срока выполнения.

			using (var secondSession = _Session.Clone())
			using (secondSession.EventsManager.CreateEventsMarker("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.EventBasedManagement"))
			{
				var obj = secondSession.ObjectDataManager;

				// Locks are ignored so that a task held by another user can still be marked
				// unread.
				using (obj.BeginIgnoreObjectLocks())
				{
					// Acting as the executor makes the unread flag apply to the executor's own
					// read state. EndActAs is not called here; the cloned session is disposed
					// right after.
					secondSession.AccessControlManager.RoleManager.BeginActAs(executorOID);
					//Пометить маршрутное задание как непрочитанное.
					obj.SetProperties(taskID, new ObjectProperty[]{_NotReadProperty});
				}
			}
		}


	}
}
