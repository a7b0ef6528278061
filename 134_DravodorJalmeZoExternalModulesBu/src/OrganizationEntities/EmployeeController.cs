/*
 * Keeps group membership in step with the departments an employee is linked to. When a department
 * reference is copied into an employee's Department container, the employee is added to the
 * department's linked group, and two notification properties are removed from the employee. When
 * such a reference is deleted, the employee is removed from that group.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities
{
	/// <summary>Event listener, establishes the link between the user and the group</summary>
	public class EmployeeController : IObjectContainerNotifierEx, IDisposable
	{
		private ISession _Session;
		
		public EmployeeController (ISession session)
		{
			_Session = session;
		}
		
		#region IObjectContainerNotifierEx Members
		
		public void OnRowsAdded (DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
			// Each event has its own try block, so a failure for one employee is logged and the
			// remaining events are still processed.
			for (int e = 0; e < events.Length; e++)
			{
				try
				{
					if (events[e].Info.Discriminator != DS.Events.EventTypeEnum.eChildRefCopied)
						continue;
					if (!containerTags[e].IsEquals (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag))
						continue;
					// The employee is the destination parent of the copied reference, and the
					// department is the referenced object.
					DS.Events.ChildRefCopied info = events[e].Info.GetaChildRefCopied ();
					DS.OID employeeOID = info.DestinationParentObjectId;
					DS.OID oid = info.ObjectId;
					DS.ObjectProperty[] prop = _Session.ObjectDataManager.GetProperties (oid, new DS.TPropertyTag[] { Department.Attributes.LinkedGroup.Tag });
					// A department with no LinkedGroup value is skipped; the variable named
					// department holds the linked group's OID.
					if (prop == null || !prop[0].PropertyTag.IsEquals (Department.Attributes.LinkedGroup.Tag))
						continue;
					DS.OID department = prop[0].Value.GetoidVal ();
					_Session.AccessControlManager.GroupManagment.AddUsers (department, new DS.OID[] { employeeOID });
					// Deletes the employee's notification Settings and the flag for having loaded
					// them from administrative settings.
					_Session.ObjectDataManager.DeleteProperties (new DS.OID[] { employeeOID }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Notification.Attributes.AllReadyLoadedFromAdministrativeSettings.Tag, Notification.Attributes.Settings.Tag } });
				}
				catch (Exception e1)
				{
					TraceSources.Main.Instance.TraceError ("OrganizationEntities.EmployeeController.OnRowsAdded:" + e1.ToString ());
				}
			}
		}
		
		public void OnRowsDeleted (DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
			for (int e = 0; e < events.Length; e++)
			{
				try
				{
					if (events[e].Info.Discriminator != DS.Events.EventTypeEnum.eChildRefDeleted)
						continue;
					if (!containerTags[e].IsEquals (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag))
						continue;
					DS.Events.ChildRefDeleted info = events[e].Info.GetaChildRefDeleted();
					DS.OID oid = info.ObjectId;
					// For a deleted reference the employee is the parent object, whereas the copy
					// event uses the destination parent.
					DS.OID employeeOID = info.ParentObjectId;
					DS.ObjectProperty[] prop = _Session.ObjectDataManager.GetProperties (oid, new DS.TPropertyTag[] { Department.Attributes.LinkedGroup.Tag });
					if (prop == null || !prop[0].PropertyTag.IsEquals (Department.Attributes.LinkedGroup.Tag))
						continue;
					DS.OID department = prop[0].Value.GetoidVal ();
					_Session.AccessControlManager.GroupManagment.RemoveActors (department, new DS.OID[] { employeeOID });
				}
				catch (Exception e1)
				{
					TraceSources.Main.Instance.TraceError ("OrganizationEntities.EmployeeController.OnRowsDeleted:" + e1.ToString ());
				}
			}
		}
		
		public void OnRowsModified (DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{
		}
		
		#endregion
		
		#region IDisposable Members
		
		public void Dispose ()
		{
		}
		#endregion
	}
}
