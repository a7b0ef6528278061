/*
 * Relays changes of the lock policy object to the web lock manager. Of the notifier methods, only
 * row modification does any work; additions and deletions are ignored. For each modification event
 * that touches the policy object, the current Enabled and TimeoutInMinutes values are read back
 * from the session and pushed into the lock manager.
 */
using System;
using DS;
using Sch = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.LockUI.Schema;

using M = Dravodor.JalmeZo.ApplicationServer.Managment;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	internal class Controller : FD.Utilities.Events.IObjectContainerNotifierEx, FD.Utilities.Events.IObjectContainerNotifierBase, IDisposable
	{
		FD.ISession _Session;

		IWebLockManager _WebLockManager;

		public Controller(FD.ISession session, IWebLockManager webLockManager)
		{
			this._Session = session;
			this._WebLockManager = webLockManager;
		}
		public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
		}
		public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
		}
		/// <summary>
		/// The events and modifiedTags arrays are walked by the same index, so entry i of
		/// modifiedTags belongs to event i. An event whose tags are null is skipped.
		/// </summary>
		public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{
			for (int i = 0; i < events.Length; i++)
			{
				if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.eObjectModified)
				{
					if (modifiedTags[i] != null && events[i].Info.GetaObjectModified().ObjectId.IsEquals(Sch.Policy.ObjectID))
					{
						var objProperties = this._Session.ObjectDataManager.GetProperties(Sch.Policy.ObjectID
							, new DS.TPropertyTag[] { Sch.Policy.Attributes.Enabled.Tag, Sch.Policy.Attributes.TimeoutInMinutes.Tag });
						bool policyEnabled = false;
						int timeInMinutes = 0;
						// If the read does not return exactly two properties, or a tag sits in the
						// wrong position, the defaults stay and the policy is pushed as disabled
						// with a zero timeout. For example, Enabled true with 15 minutes gives
						// SetUseLockPolicy(true, 15).
						if (objProperties != null && objProperties.Length == 2)
						{
							if (objProperties[0].PropertyTag.IsEquals(Sch.Policy.Attributes.Enabled.Tag))
								policyEnabled = objProperties[0].Value.GetbVal();
							if (objProperties[1].PropertyTag.IsEquals(Sch.Policy.Attributes.TimeoutInMinutes.Tag))
								timeInMinutes = objProperties[1].Value.GetlVal();
						}
						this._WebLockManager.SetUseLockPolicy(policyEnabled, timeInMinutes);
					}
				}
			}
		}

		public void Dispose()
		{
		}
	}

}
