/*
 * Grants read rights on objects newly linked into monitored containers, copying them from the
 * parent's effective actors. The constructor fills the skip set, then CheckingProperty reads or
 * migrates the settings and the enable flag, then _LoadMonitoredTags reads the watched container
 * tags. _OnRowsAdded filters copied child references by flag, container tag and parent category
 * and calls SetACLIfNeed, which writes the ACLs while acting as the event's author.
 * _OnRowsModified re-reads the flag when it changes on the server settings object. _LockRoot
 * guards the flag between event threads.
 */
using System;

using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.AutomaticAccessRights
{
	using PropTagComparer = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer;
	///основной класс логики автоматического назначения прав.
	public class Controller : EventControllerBaseNoSubscribe
	{
		/// <summary>
		/// Settings schema version: a stored 2 means nothing to migrate, a stored 1 triggers
		/// _RemoveOldInheritance, and any other value, including an absent one read as 0, only
		/// rewrites the defaults.
		/// </summary>
		private const int _Version = 2;

		#region Ctors

		public Controller(ISession session)
			: base(session, "AutomaticAccessRights.Controller", TraceSources.Main.Instance)
		{
			// Tags in this set are never processed by _OnRowsAdded even when they are also
			// monitored; the values are unused, so the dictionary acts as a set.
			_SkipContainerTags[Registration.Schema.Document.Attributes.RegistrationRecords.Tag] = null;
			_SkipContainerTags[PropertyTag.FromUInt32(1627397888u)] = null;

			_SkipContainerTags[Routes.Schema.Document.Attributes.Routes.Tag] = null;
			_SkipContainerTags[PropertyTag.FromUInt32(2217156352u)] = null;

			_SkipContainerTags[Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Tag] = null;
			_SkipContainerTags[PropertyTag.FromUInt32(1719213824u)] = null;

			// The flag must be settled before events are handled; until CheckingProperty sets it,
			// the field's default false keeps _OnRowsAdded inert.
			CheckingProperty();
			_LoadMonitoredTags();
		}

		private void CheckingProperty()
		{
			ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID,
				new TPropertyTag[] {
					Schema.AutomaticAccessRightsSettings.Attributes.Version.Tag,
					Schema.AutomaticAccessRightsSettings.Attributes.AutomaticGrantTheRight.Tag});
			if (properties == null)
			{
				return;
			}

            int ver = 0;
			// When the first returned tag is not the requested Version tag, the value is treated
			// as absent and ver stays 0.
			if (properties[0].PropertyTag.IsEquals(Schema.AutomaticAccessRightsSettings.Attributes.Version.Tag))
			{
				ver = properties[0].Value.GetlVal();
			}
			// Example: stored 2 loads the flag and returns; stored 1 cleans up old inheritance and
			// then resets; stored 0 or missing goes straight to the reset below.
			if (ver == _Version)
			{
				if (properties[1].PropertyTag.IsEquals(Schema.AutomaticAccessRightsSettings.Attributes.AutomaticGrantTheRight.Tag))
				{
					lock (_LockRoot)
					{
						_AutomaticGrantTheRight = properties[1].Value.GetbVal();
					}
				}
				return;
			}
			if (ver == 1)
			{
				_RemoveOldInheritance();
			}

			// Every migration or first run writes the flag as false together with the current
			// version, so automatic granting stays off until the setting is enabled, which
			// _OnRowsModified then picks up.
			_Session.ObjectDataManager.SetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID, 
				new ObjectProperty[]{
					ObjectPropertyBuilder.Create(false, Schema.AutomaticAccessRightsSettings.Attributes.AutomaticGrantTheRight.Tag),
					ObjectPropertyBuilder.Create(_Version, Schema.AutomaticAccessRightsSettings.Attributes.Version.Tag)
				});

			lock (_LockRoot)
			{
				_AutomaticGrantTheRight = false;
			}
		}

		/// <summary>
		/// Detaches the AutomaticAccessRights category from the Document category, then strips
		/// unknown actors from the ACLs of every child in five storages.
		/// </summary>
		private void _RemoveOldInheritance()
		{
			_Session.ObjectDataManager.CategoriesManager.RemoveParentCategories(Schema.Document.Category.OID, new OID[] { Schema.AutomaticAccessRights.Category.OID });
			_TraceInfo(Resource.StartedACLOptimization);


			// parentObjects and containerTags are parallel arrays read by the same index, so they
			// must keep equal length and matching order.
			OID[] parentObjects = new OID[]{
					Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Object.OID,
					Registration.Schema.EntryStorage.OID,
					Routes.Schema.RoutesStorage.OID,
					ApplicationServer.Converters.OID.FromString("00000000F0DCEF2517B84B00AA35E78D6E4D976C"),
					ApplicationServer.Converters.OID.FromString("00000000B49A0FE789A04D798DE05124D0D4EAC3")
				};
			TPropertyTag[] containerTags = new TPropertyTag[]{
					Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Attributes.Entries.Tag,
					Registration.Schema.EntryStorage.Attributes.Entries.Tag,
					Routes.Schema.RoutesStorage.Attributes.Routes.Tag,
					PropertyTag.FromUInt32(2153324288u),
					PropertyTag.FromUInt32(2153324288u)
				};

			for (int i = 0; i < parentObjects.Length; i++)
			{
				_OptimizeObjects(parentObjects[i], containerTags[i]);
			}

			_TraceInfo(Resource.FinishedACLOptimization);
		}

		/// <summary>
		/// A parent that does not exist is skipped silently. Progress is traced every 100 children:
		/// with 250 children, lines appear after 100 and 200, then "finished".
		/// </summary>
		private void _OptimizeObjects(OID parentObjectID, TPropertyTag containerTag)
		{
			if (!_Session.ObjectDataManager.GetExistance(parentObjectID))
			{
				return;
			}

			string parentDisplayName = _Session.ObjectDataManager.GetObjectDisplayName(parentObjectID);
			_TraceInfo("{0} - start", parentDisplayName);

			OID[] objectIDs = _Session.ObjectDataManager.GetChildren(parentObjectID, containerTag);
			if (objectIDs != null && objectIDs.Length > 0)
			{
				int portionSize = 0;
				for (int i = 0; i < objectIDs.Length; i++)
				{
					_OptimizeACL(objectIDs[i]);
					portionSize++;

					if (portionSize >= 100)
					{
						_TraceInfo("ACL optimized for objects {0} from {1}", i + 1, objectIDs.Length);
						portionSize = 0;
					}
				}
			}
			_TraceInfo("{0} - finished", parentDisplayName);
		}

		/// <summary>
		/// Removes from one object's ACL every actor that WhatAre reports as Unknown, reading its
		/// results by the same index as actors. Any error is traced and swallowed, so one bad
		/// object does not stop the batch loop.
		/// </summary>
		private void _OptimizeACL(OID objectID)
		{
			try
			{
				OID[] actors = _Session.ObjectDataManager.AccessControlManager.GetActors(objectID);
				if (actors == null || actors.Length == 0)
				{
					return;
				}
				ActorIdentity[] actorIdentity = _Session.AccessControlManager.WhatAre(actors);

				System.Collections.Generic.List<OID> identitiesToRemove = new System.Collections.Generic.List<OID>();
				for (int i = 0; i < actors.Length; i++)
				{
					if (actorIdentity[i] == ActorIdentity.Unknown)
					{
						identitiesToRemove.Add(actors[i]);
					}
				}
				if (identitiesToRemove.Count > 0)
				{
					_Session.ObjectDataManager.AccessControlManager.RemoveActors(objectID, identitiesToRemove.ToArray());
				}
			}
			catch (Exception deadnessOfProgrammer)
			{
				_TraceError("ACL optimization error for object {0}: {1}", objectID.ToStringRepresentation(), deadnessOfProgrammer.ToString());
			}
		}

		/// <summary>
		/// Each stored string is parsed into a tag; strings that fail to parse are dropped without
		/// a trace. When the setting is absent, only the Mailing tag is monitored and that default
		/// is written back. A null result leaves the set empty, so _OnRowsAdded matches nothing.
		/// </summary>
		private void _LoadMonitoredTags()
		{
			ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID,
				new TPropertyTag[] { Schema.AutomaticAccessRightsSettings.Attributes.MonitoredContainerTags.Tag });
			if (properties == null)
			{
				return;
			}

			string[] tags;
			if (properties[0].PropertyTag.IsEquals(Schema.AutomaticAccessRightsSettings.Attributes.MonitoredContainerTags.Tag))
			{
				tags = properties[0].Value.GetMVstrVal();

				for (int i = 0; i < tags.Length; i++)
				{
					try
					{
						TPropertyTag tag = PropertyTag.FromString(tags[i]);
						_MonitoredContainerTags[tag] = null;
					}
					catch (Exception)
					{
					}
				}
			}
			else
			{
				tags = new string[] { ApplicationServer.Messaging.Schema.ObjectWithMailing.Attributes.Mailing.Tag.ToStringRepresentation() };
				_MonitoredContainerTags[ApplicationServer.Messaging.Schema.ObjectWithMailing.Attributes.Mailing.Tag] = null;
				_Session.ObjectDataManager.SetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID,
					new ObjectProperty[] { ObjectPropertyBuilder.Create(tags, Schema.AutomaticAccessRightsSettings.Attributes.MonitoredContainerTags.Tag) });
			}
		}

		#endregion

		#region _OnRowsAdded & _OnRowsModified

		/// <summary>
		/// All arrays are parallel by index. The flag is read under the lock, and the lock is
		/// released before the slow per-row work. Only eChildRefCopied events into a multi-value
		/// container that is monitored and not skipped are handled, and only when the parent's
		/// category is or inherits AutomaticAccessRights. An error on one row is traced and the
		/// loop continues.
		/// </summary>
		protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
		{
			lock (_LockRoot)
			{
				if (!_AutomaticGrantTheRight)
				{
					return;
				}
			}
			for (int i = 0; i < parentOIDs.Length; i++)
			{
				if (events[i].Info.Discriminator == EventTypeEnum.eChildRefCopied)
				{
					TPropertyTag parentContainerTag = containerTags[i];
					if (parentContainerTag.IsMultiValue()
						&& !_SkipContainerTags.ContainsKey(parentContainerTag)
						&& _MonitoredContainerTags.ContainsKey(parentContainerTag))
					{
						try
						{
							if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(parentCategoryOIDs[i], Schema.AutomaticAccessRights.Category.OID))
							{
								continue;
							}
							SetACLIfNeed(parentOIDs[i], newObjectOIDs[i], events[i].AuthorInfo.AgentId);
						}
						catch (Exception deadnessOfProgrammer)
						{
							_TraceError("_OnRowsAdded: {0}", deadnessOfProgrammer.ToString());
						}
					}
				}
			}
		}

		/// <summary>
		/// The built-in Administrator is skipped. Rights are granted only if the author may modify
		/// access rights on the new object. Each effective actor of the parent that cannot yet read
		/// the new object gets one Read-allowed entry. For example, a parent with actors A, B and C
		/// where only B can already read gives ACLs for A and C.
		/// </summary>
		private void SetACLIfNeed(OID parentOID, OID newObjectOID, OID actingUser)
		{
			if (actingUser.IsEquals(ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
			{
				return;
			}
			bool isAdministratorPrivileged = _Session.ObjectDataManager.AccessControlManager.CanModifyAccessRights(actingUser, new OID[] { newObjectOID })[0];
			if (!isAdministratorPrivileged)
			{
				return;
			}
			OID[] inheritedActors = _Session.ObjectDataManager.AccessControlManager.GetEffectiveActors(parentOID);
			if (inheritedActors == null || inheritedActors.Length == 0)
			{
				return;
			}

			System.Collections.Generic.List<OID> actorsWithoutACL = new System.Collections.Generic.List<OID>();
			for (int i = 0; i < inheritedActors.Length; i++)
			{
				bool hasACL = _Session.ObjectDataManager.AccessControlManager.CanReadObjects(inheritedActors[i], new OID[] { newObjectOID })[0];
				if (!hasACL)
				{
					actorsWithoutACL.Add(inheritedActors[i]);
				}
			}
			if (actorsWithoutACL.Count == 0)
			{
				return;
			}

			ACL[] acls = new ACL[actorsWithoutACL.Count];
			ACL.Fields[] fields = new ACL.Fields[actorsWithoutACL.Count];

			// One ACL instance is shared by every entry; the Read field mask limits each write to
			// the Read permission.
			ACL acl = new ACL();
			acl.Read = PermissionState.Allowed;

			ACL.Fields aclField = ACL.Fields.Read;
			for (int i = 0; i < actorsWithoutACL.Count; i++)
			{
				acls[i] = acl;
				fields[i] = aclField;
			}

			// The write runs in a session clone acting as the event's author. EndActAs and Dispose
			// sit in finally blocks, so the clone is released even when SetACLs throws. If
			// BeginActAs throws, only Dispose runs.
			ISession actingSession = _Session.Clone();
			try
			{
				actingSession.AccessControlManager.RoleManager.BeginActAs(actingUser);
				try
				{
					actingSession.ObjectDataManager.AccessControlManager.SetACLs(newObjectOID, actorsWithoutACL.ToArray(), acls, fields);
				}
				finally
				{
					actingSession.AccessControlManager.RoleManager.EndActAs();
				}
			}
			finally
			{
				actingSession.Dispose();
			}
		}

		/// <summary>
		/// Reacts only when the AutomaticGrantTheRight tag changes on the server settings object.
		/// It then re-reads the value; a result returned under another tag turns the flag off, and
		/// a null result leaves it unchanged. An error is traced per row.
		/// </summary>
		protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
		{
			for (int i = 0; i < modifiedTags.Length; i++)
			{
				if (modifiedTags[i] == null)
				{
					continue;
				}

				try
				{
					for (int j = 0; j < modifiedTags[i].Length; j++)
					{
						if (PropertyTag.Equals(modifiedTags[i][j], Schema.AutomaticAccessRightsSettings.Attributes.AutomaticGrantTheRight.Tag)
							&& objectOIDs[i].IsEquals(ApplicationServer.ServerSettings.Schema.Settings.ObjectID))
						{
							ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(objectOIDs[i],
								new TPropertyTag[] { Schema.AutomaticAccessRightsSettings.Attributes.AutomaticGrantTheRight.Tag });
							if (properties != null)
							{
								if (PropertyTag.Equals(properties[0].PropertyTag, Schema.AutomaticAccessRightsSettings.Attributes.AutomaticGrantTheRight.Tag))
								{
									lock (_LockRoot)
									{
										_AutomaticGrantTheRight = properties[0].Value.GetbVal();
									}
								}
								else
								{
									lock (_LockRoot)
									{
										_AutomaticGrantTheRight = false;
									}
								}
							}
						}
					}
				}
				catch (Exception deadnessOfProgrammer)
				{
					_TraceError("_OnRowsModified:{0}", deadnessOfProgrammer.ToString());
				}
			}
		}

		#endregion

		#region Fields

		/// <summary>
		/// Whether _OnRowsAdded grants rights at all; written under _LockRoot.
		/// </summary>
		bool _AutomaticGrantTheRight;

		readonly object _LockRoot = new object();

		/// <summary>
		/// Both dictionaries act as tag sets compared with the property tag equality comparer.
		/// </summary>
		System.Collections.Generic.Dictionary<TPropertyTag, object> _SkipContainerTags = new System.Collections.Generic.Dictionary<TPropertyTag, object>(PropTagComparer.Instance);
		System.Collections.Generic.Dictionary<TPropertyTag, object> _MonitoredContainerTags = new System.Collections.Generic.Dictionary<TPropertyTag, object>(PropTagComparer.Instance);

		#endregion
	}
}
