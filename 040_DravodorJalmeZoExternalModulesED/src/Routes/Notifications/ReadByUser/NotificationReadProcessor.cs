/*
 * Handles modified objects, given as event holders and object IDs matched by index. For each
 * object it looks up the task type from the object's document-type property and adds objects of a
 * notification type to the caller's ID set. The task point is closed through ITaskPointClose only
 * when all of these hold: the type allows deleting after reading, the read flag was changed, the
 * change was made by the task's executor, and the flag was not already set. TaskPoint reads the
 * executor.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ApplicationServer;

using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskTypes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.Close;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using BaseSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks;
using DS;

#endregion Using Directives

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.ReadByUser
{
	/// <summary>
	/// ќбрабатывает уведомлени€, прочитанные одним из индивидуальных исполнителей.
	/// </summary>
	internal class NotificationReadProcessor :
		INotificationReadProcessor
	{
		#region Constructor

		/// <exception cref="ArgumentNullException">session == null</exception>
		/// <exception cref="ArgumentNullException">taskTypeManager == null</exception>
		/// <exception cref="ArgumentNullException">taskPointClose == null</exception>
		public NotificationReadProcessor(ISession session, ITaskTypeManager taskTypeManager, ITaskPointClose taskPointClose)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			if (taskTypeManager == null)
				throw new ArgumentNullException("taskTypeManager");
			if (taskPointClose == null)
				throw new ArgumentNullException("taskPointClose");

			_Session = session;
			_TaskTypeManager = taskTypeManager;
			_TaskPointClose = taskPointClose;
		}

		#endregion Constructor

		#region INotificationReadProcessor members

		/// <summary>
		/// ¬ыполн€ет обработку уведомлений.
		/// </summary>
		/// <param name="objectIDsList">список »дентификаторов объектов, которые были прочитаны. соответствуют по индексу eventHolders.</param>
		/// <param name="notificationsIDs">—писок идентификаторов уведомлений, каковые объекты требуют удалени€</param>
		public void ProcessNotifications(IList<EventHolderModified2> eventHolders, IList<DS.OID> objectIDsList, ref OIDSet notificationsIDs)
		{
			// With no event holders the call returns at once and leaves notificationsIDs
			// unchanged.
			if (eventHolders == null || eventHolders.Count == 0)
				return; //- nothing

			var objectIDs = objectIDsList.ToArray();
			IObjectDataManager obj = _Session.ObjectDataManager;

			var allProps = obj.GetProperties(objectIDs, PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE);
			// The loop runs over the object IDs and reads eventHolders at the same index, so
			// eventHolders must be at least as long.
			for (int i = 0; i < objectIDs.Length; ++i)
			{
				var oProps = allProps[i];
				if (oProps == null)
					continue; //- документ был удален?

				var eventHolder = eventHolders[i];

				if (oProps[0].PropertyTag.IsEquals(PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE))
				{
					var docType = oProps[0].Value.GetoidVal();
					TaskType type;
					// A type value with no record is logged and its object skipped, so that object
					// is neither collected nor closed.
					if(!_TaskTypeManager.TaskTypeRecords.TryGetValue(docType, out type))
					{
						TraceSources.Main.Instance.TraceError("Unknown task type value: {0}", docType.ToStringRepresentation());
						continue;
					}

					//- удалить это уведомление, если в этом есть потребность
					if( type.Notification)
					{
						// The set is created only when first needed. Because it is passed by ref,
						// the caller sees it, and it stays null if no object is a notification.
						if (notificationsIDs == null)
							notificationsIDs = new OIDSet();

						var objectID = objectIDs[i];
						notificationsIDs.Add(objectID);

						// The object was already collected above whatever this flag says; the flag
						// only decides whether reading closes the task point.
						if (!type.DontDeleteNotificationAfterRead)
						{
							//- если модифицирован флаг "прочитано", необходимо тут же закрыть точку
							if(eventHolder.IsOneOfTagsModified(BaseSchema.PropertyTags.ObjectReaded))
							{
								var taskPoint = new TaskPoint(obj, objectID);
								var agentId = eventHolder.ServerEvent.AuthorInfo.AgentId;

								var storeReaded = true;
								// Only the executor's own read closes the point.
								if (taskPoint.Executor.IsEquals(agentId))
								{
									var modifiedField = eventHolder.ServerEvent.Info.GetaObjectModified().OldAffectedPropertyValues;
									if(modifiedField != null)
									{
										foreach (var item in modifiedField)
										{
											// An old read-flag value of true means the object had
											// been read before, so it is not closed again. Old
											// false with new true closes it; old true leaves it
											// open.
											if (item.PropertyTag.IsEquals(BaseSchema.PropertyTags.ObjectReaded)
												&& item.Value.GetbVal())
											{
												storeReaded = false;
											}
										}
									}
									if(storeReaded)
									{
										_TaskPointClose.Close(_Session, objectID);
									}								
								}
							}
						}
					}
				}
			}//~for
		}

		#endregion INotificationReadProcessor members

		#region Internal data

		private ISession _Session;
		private ITaskTypeManager _TaskTypeManager;
		private ITaskPointClose _TaskPointClose;

		#endregion Internal data
	}//~class NotificationReadProcessor
}
