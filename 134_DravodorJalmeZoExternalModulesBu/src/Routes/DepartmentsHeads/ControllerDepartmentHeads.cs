/*
 * Keeps the department-head records in step with departments by reacting to object events. The
 * event arrays arrive in parallel and are read by index. A modified department whose head or
 * display name changed is re-evaluated. The record is then created, renamed, or handed to cleanup.
 * A head link added to or removed from a department also triggers this re-evaluation. A department
 * removed from the dictionary folder is queued for cleanup with link removal. The four injected
 * collaborators do the record work.
 */
using System;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
	class ControllerDepartmentHeads : Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events.EventControllerBase
	{
		#region Fields

		IRecordCreator _RecordCreator;
		IRecordFinder _RecordFinder;
		IRecordUpdater _RecordUpdater;
		IRecordGarbageCollector _GarbageCollector;

		#endregion

		#region Constructor

		/// <summary>
		/// A null collaborator is rejected with ArgumentNullException. The base class receives the
		/// session, the name "ControllerDepartmentHeads" and the Routes trace source.
		/// </summary>
		public ControllerDepartmentHeads(ISession session, IRecordCreator recordCreator, IRecordFinder recordFinder, IRecordUpdater recordUpdater, IRecordGarbageCollector garbageCollector)
			: base(session, "ControllerDepartmentHeads", TraceSources.Routes.Instance)
		{
			_RecordCreator = recordCreator ?? throw new ArgumentNullException(nameof(recordCreator));
			_RecordFinder = recordFinder ?? throw new ArgumentNullException(nameof(recordFinder));
			_RecordUpdater = recordUpdater ?? throw new ArgumentNullException(nameof(recordUpdater));
			_GarbageCollector = garbageCollector ?? throw new ArgumentNullException(nameof(garbageCollector));

			TraceSources.Routes.Instance.TraceInformation("Routes.DepartmentsHeads.ControllerDepartmentHeads started");
		}

		#endregion
		#region EventControllerBase

		protected override bool _AutoSubscribeByBusinessLogic { get { return false; } }


		/// <summary>
		/// The arrays are indexed together, so objectOIDs[i], objectCategoryOIDs[i],
		/// modifiedTags[i] and events[i] describe one change. Only eObjectModified events on
		/// Department objects are examined. For example, if tags is {DisplayName}, the name flag is
		/// set and the department is re-evaluated. If tags is null or empty, nothing happens.
		/// </summary>
		protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{
			for (int i = 0; i < objectOIDs.Length; ++i)
			{
				OID category = objectCategoryOIDs[i];
				DS.Events._Event e = events[i];

				if (e.Info.Discriminator == DS.Events.EventTypeEnum.eObjectModified && category.IsEquals(Department.Category.OID))
				{
					TPropertyTag[] tags = modifiedTags[i];

					bool isObjectHeadModified = false;
					bool isDisplayNameModified = false;

					if (tags != null && tags.Length > 0)
					{
						foreach (var tag in tags)
						{
							if (tag.IsEquals(ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag))
								isObjectHeadModified = true;
							if (tag.IsEquals(PropertyTags.DisplayName))
								isDisplayNameModified = true;
						}
					}

					// Both flags lead to the same handler, because it rereads both the head and
					// the display name and decides from their current values.
					if (isObjectHeadModified || isDisplayNameModified)
						_ProcessDepartmentHeadChanged(objectOIDs[i]);
					}
				}
			}

		/// <summary>
		/// Additions and deletions share one handler. The event discriminator and container tag
		/// tell them apart.
		/// </summary>
		protected override void _OnRowsAdded(
			OID[] parentOIDs, OID[] parentCategoryOIDs, 
			TPropertyTag[] containerTags, 
			OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, /* <- */ DS.Events._Event[] events)
		{
			_ProcessAddAndDelete(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
		}

		protected override void _OnRowsDeleted(
			OID[] parentOIDs, OID[] parentCategoryOIDs, 
			TPropertyTag[] containerTags, 
			OID[] objectOIDs, OID[] objectCategoryOIDs, /* -> */DS.Events._Event[] events)
		{
			_ProcessAddAndDelete(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
		}

		#endregion

		/// <summary>
		/// The loop runs over parentCategoryOIDs.Length, so the other arrays must be at least that
		/// long. A change in the DepartmentHead container of a Department is handled first and ends
		/// that iteration. A change in the AllDepartments container counts only when the event is
		/// eChildRemoved and the parent is the department dictionary folder. Additions to the
		/// dictionary are ignored.
		/// </summary>
		private void _ProcessAddAndDelete(
			OID[] parentOIDs, OID[] parentCategoryOIDs, 
			TPropertyTag[] containerTags, 
			OID[] objectOIDs, OID[] objectCategoryOIDs,
			/* -> or <- */DS.Events._Event[] events)
		{
			for (int i = 0; i < parentCategoryOIDs.Length; ++i)
			{
				TPropertyTag tag = containerTags[i];
				OID category = parentCategoryOIDs[i];

				if (tag.IsEquals(ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag) && category.IsEquals(Department.Category.OID))
				{
					// Должностное лицо подразделения назначено или отменено (внешний контейнер = подразделение):
						_ProcessDepartmentHeadChanged(parentOIDs[i]);
						continue;
					}

				if (tag.IsEquals(DepartmentDictionary.Attributes.AllDepartments.Tag))
				{
					// Для справочника подразделений.

						DS.Events._Event e = events[i];

					// Only a removal from the dictionary folder itself counts as deleting a
					// department. Any other parent or event type falls through without action.
					if (e.Info.Discriminator == DS.Events.EventTypeEnum.eChildRemoved &&
						parentOIDs[i].IsEquals(DepartmentDictionary.Folder.OID))
						{
						// Подразделение удаляется.

							OID objectID = objectOIDs[i];
							_ProcessDepartmentRemoved(objectID);
							continue;
						}
					}
				}
			}

		/// <summary>
		/// Reads the head tag and DisplayName for the department, and an empty or null result does
		/// nothing. If the first returned property is the head tag, the record is looked up. A
		/// missing record is created, and an existing one is renamed when DisplayName came back
		/// second. If the first property is not the head tag, cleanup is queued without removing
		/// the link. For example, if the result is [DisplayName "Sales"], detach cleanup is queued.
		/// </summary>
		private void _ProcessDepartmentHeadChanged(OID departmentID)
		{
			var properties = _Obj.GetProperties(
				departmentID,
				new[] {
					ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag,
					PropertyTags.DisplayName
				});

			if (null == properties || properties.Length == 0)
				return;

			if (properties[0].PropertyTag.IsEquals(ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag))
			{
				OID recordID = _RecordFinder.FindRecord(departmentID);

				if (recordID.IsEmptyOrUnspecified())
				{
					_RecordCreator.CreateRecord(departmentID);
					return;
				}

				if (properties.Length > 1 && properties[1].PropertyTag.IsEquals(PropertyTags.DisplayName))
				{
					string departmentName = properties[1].Value.GetstrVal();
					_RecordUpdater.UpdateRecord(departmentName, recordID);
					return;
				}
			}
			else
			{
				_GarbageCollector.CleanUpAfterDepartmentHeadUserDetached(departmentID);
			}
		}

		/// <summary>
		/// Queued cleanup for a removed department also deletes the record's link to that
		/// department.
		/// </summary>
		private void _ProcessDepartmentRemoved(OID departmentID)
		{
			_GarbageCollector.CleanUpAfterDepartmentRemoved(departmentID);
			}
		}
	}
