/*
 * Keeps employee-related data in step as object-store events arrive. It copies a user's
 * organization from the user's department, renames a user's entry and auxiliary folders when the
 * display name changes, and deletes a user's folders when an employee is removed from the actors
 * dictionary. The base class delivers batches to _OnRowsDeleted, _OnRowsModified and _OnRowsAdded,
 * and each hands single events to a _Process method that reads and writes through the session's
 * object data manager. The delete and modify handlers skip events written by this instance's own
 * session, so changes made here are not handled a second time.
 */
using System.Collections.Generic;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
	internal class EmployeeDataUpdater :
		EventControllerBaseNoSubscribe
	{
		/// <summary>
		/// The session id and the two managers are cached once; the handlers compare the session id
		/// with each event's author.
		/// </summary>
		public EmployeeDataUpdater(ApplicationServer.ISession session)
			: base(session, "EmployeeDataUpdater", Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance)
		{
			this._USID = this._Session.USID;
			this._ObjectDataManager = session.ObjectDataManager;
			this._CategoryManager = session.ObjectDataManager.CategoriesManager;
		}

		protected override void _OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
		{
			// Each event runs inside its own try block, so a failure is traced and the rest of the
			// batch is still handled. The array parameters are not read; everything comes from
			// each event's Info.
			for (int i = 0; i < events.Length; i++)
			{
				try
				{
					if (ApplicationServer.Converters.OID.Equals(events[i].AuthorSessionID, this._USID))
					{
						continue;
					}

					// Discriminators other than these three are ignored. A child moved away is
					// treated like a deleted reference, using the source parent and the old
					// container tag. Only a removed child carries the object's properties, and
					// _ProcessEmployeeDeleted reads those instead of querying the object.
					switch (events[i].Info.Discriminator)
					{
						case EventTypeEnum.eChildRefDeleted:
							{
								ChildRefDeleted childRefDeleted = events[i].Info.GetaChildRefDeleted();
								this._ProcessReferenceDeleted(
									childRefDeleted.ParentObjectId,
									childRefDeleted.ContainerPropertyTag,
									childRefDeleted.ObjectId,
									childRefDeleted.ObjectCategory);
								break;
							}

						case EventTypeEnum.eChildRemoved:
							{
								ChildRemoved childRemoved = events[i].Info.GetaChildRemoved();
								this._ProcessEmployeeDeleted(
									childRemoved.ParentObjectId,
									childRemoved.ContainerPropertyTag,
									childRemoved.ObjectId,
									childRemoved.ObjectCategory,
									childRemoved.ObjectProperties);
								break;
							}

						case EventTypeEnum.eChildMovedFrom:
							{
								ChildMoved childMovedFrom = events[i].Info.GetaChildMovedFrom();
								this._ProcessReferenceDeleted(
									childMovedFrom.SourceParentObjectId,
									childMovedFrom.OldParentContainerPropertyTag,
									childMovedFrom.ObjectId,
									childMovedFrom.ObjectCategory);
								break;
							}
					}
				}
				catch (System.Exception ex)
				{
					TraceSources.Main.Instance.TraceError("EmployeeDataUpdater.OnRowsDeleted :" + ex.ToString());
				}
			}
		}

		protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
		{
			for (int i = 0; i < events.Length; i++)
			{
				try
				{
					if (ApplicationServer.Converters.OID.Equals(events[i].AuthorSessionID, this._USID))
					{
						continue;
					}

					if (events[i].Info.Discriminator != EventTypeEnum.eObjectModified)
					{
						continue;
					}

					// modifiedTags, objectOIDs and objectCategoryOIDs are indexed by the event's
					// position, so they must run parallel to events.
					TPropertyTag[] modifiedProperties = modifiedTags[i];

					if (modifiedProperties == null || modifiedProperties.Length == 0)
					{
						continue;
					}

					// Every modified tag is checked, so an event that carries both a display name
					// change and a department change runs both updates; continue only moves on to
					// the next tag.
					for (int j = 0; j < modifiedProperties.Length; j++)
					{
						if (modifiedProperties[j].IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
						{
							if (this._IsOrInheritedFromUser(objectCategoryOIDs[i]))
							{
								this._ProcessUserNameChanged(objectOIDs[i]);
							}
							continue;
						}

						if (modifiedProperties[j].IsEquals(Schema.Employee.Attributes.Department.Tag))
						{
							if (this._IsOrInheritedFromUser(objectCategoryOIDs[i]))
							{
								this._ProcessUserDepartmentChanged(objectOIDs[i]);
							}
							continue;
						}
					}
				}
				catch (System.Exception ex)
				{
					TraceSources.Main.Instance.TraceError("EmployeeDataUpdater.OnRowsModified: " + ex.ToString());
				}
			}
		}


		protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
		{
			// This handler has no author filter and no try block, so an exception from an update
			// leaves the loop and goes to the caller. A row added under a user-category parent's
			// department container counts as a department change of that parent.
			for (int i = 0; i < parentOIDs.Length; i++)
			{
				if (containerTags[i].IsEquals(Schema.Employee.Attributes.Department.Tag) && this._IsOrInheritedFromUser(parentCategoryOIDs[i]))
				{
					this._ProcessUserDepartmentChanged(parentOIDs[i]);
				}
			}
		}

		/// <summary>
		/// Copies the organization of the user's department onto the user. It reads the department
		/// OID from the user, then that department's organization OID, then writes the organization
		/// under the employee organization tag. It returns without writing if either read gives
		/// null or a first entry whose tag differs from the one asked for.
		/// </summary>
		void _ProcessUserDepartmentChanged(OID userID)
		{
			// Get Department
			ObjectProperty[] properties = this._ObjectDataManager.GetProperties(userID, new TPropertyTag[] { Schema.Department.Attributes.Department.Tag });
			if (properties == null || !properties[0].PropertyTag.IsEquals(Schema.Department.Attributes.Department.Tag))
			{
				return;
			}
			OID departmentOID = properties[0].Value.GetoidVal();

			//	Get organization
			properties = this._ObjectDataManager.GetProperties(departmentOID, new TPropertyTag[] { Schema.Department.Attributes.Organization.Tag });
			if (properties == null || !properties[0].PropertyTag.IsEquals(Schema.Department.Attributes.Organization.Tag))
			{
				return;
			}
			ObjectProperty organizationProp = ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(properties[0].Value.GetoidVal(), Schema.Employee.Attributes.Organization.Tag);

			//	Set value
			this._ObjectDataManager.SetProperties(userID, new ObjectProperty[] { organizationProp });
		}


		/// <summary>
		/// Pushes the user's display name to the user's folders: the entry-point folder gets the
		/// name as it is, and the auxiliary folder gets it passed through the AuxilaryFolderFormat
		/// resource. Results are read at indexes 0, 1 and 2 in the order the tags are requested, so
		/// that order must be kept.
		/// </summary>
		void _ProcessUserNameChanged(OID userID)
		{
			// Get user name and folders
			ObjectProperty[] properties = this._ObjectDataManager.GetProperties(
				userID,
				new TPropertyTag[] {
					ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
					ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint,
					ApplicationServer.AccessControl.Schema.PropertyTags.UserAuxilaryPoint
				});

			if (properties == null)
			{
				return;
			}
			// An error-valued name counts as empty, so the entry folder gets an empty name and the
			// auxiliary folder gets the format alone.
			string userDisplayName = properties[0].Value.Discriminator == DS.ptError.ConstVal
				? string.Empty
				: properties[0].Value.GetstrVal();

			// oidList and propsList are filled in step, one entry per folder, and sent in one
			// batched SetProperties. A folder whose reference is error-valued is left out, and if
			// neither folder is present nothing is written.
			List<OID> oidList = new List<OID>(properties.Length - 1);
			List<ObjectProperty[]> propsList = new List<ObjectProperty[]>(properties.Length - 1);
			if (properties[1].Value.Discriminator != DS.ptError.ConstVal)
			{
				oidList.Add(properties[1].Value.GetoidVal());
				propsList.Add(
					new ObjectProperty[] {
						ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(
							userDisplayName,
							ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName)
					});
			}

			if (properties[2].Value.Discriminator != DS.ptError.ConstVal)
			{
				oidList.Add(properties[2].Value.GetoidVal());
				propsList.Add(
					new ObjectProperty[] {
						ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(
							string.Format(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.AuxilaryFolderFormat, userDisplayName),
							ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName)
					});
			}

			if (oidList.Count == 0)
			{
				return;
			}

			this._ObjectDataManager.SetProperties(oidList.ToArray(), propsList.ToArray());
		}

		/// <summary>
		/// Handles an employee removed from the actors dictionary, using the properties the event
		/// carries. It traces the user's name, keeps only the entry, private entry and auxiliary
		/// point properties, and deletes the folders they point to. A null property set or a
		/// removal that is not an employee does nothing.
		/// </summary>
		void _ProcessEmployeeDeleted(OID parentOID, TPropertyTag hierarchyTag, OID userID, TValueCategory category, ObjectProperty[] properties)
		{
			if (properties == null)
			{
				return;
			}

			if (!this._IsRemovedEmployee(parentOID, hierarchyTag, category))
			{
				//	Skip non employee objects deletion
				return;
			}

			string userName;
			this._GetUserDisplayName(userID, properties, out userName);
			TraceSources.Main.Instance.TraceInformation(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.UserObjectHasBeenDeleted, userName);


			List<ObjectProperty> deletedProps = new List<ObjectProperty>(properties.Length);
			for (int i = 0; i < properties.Length; i++)
			{
				if (properties[i].PropertyTag.IsEquals(ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint)
					|| properties[i].PropertyTag.IsEquals(ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint)
					|| properties[i].PropertyTag.IsEquals(ApplicationServer.AccessControl.Schema.PropertyTags.UserAuxilaryPoint))
				{
					deletedProps.Add(properties[i]);
				}
			}

			// A failure while deleting folders is traced as a warning here and does not reach the
			// per-event handler.
			try
			{
				this._DeleteEmployeeFolders(userName, deletedProps.ToArray());
			}
			catch (System.Exception ex)
			{
				TraceSources.Main.Instance.TraceWarning("_ProcessEmployeeDeleted._DeleteEmployeeFolders: " + ex.ToString());
			}
		}

		/// <summary>
		/// Returns the name used in trace messages, which starts as the OID string. When userProps
		/// is given, the first display-name entry turns it into "\"name\" (oid)"; for example, name
		/// N and OID string X give "\"N\" (X)", and the result is then always true. When userProps
		/// is null, the display name is only read to learn whether the object still exists: the
		/// result is false if that read gives null, and the name stays the OID string.
		/// </summary>
		bool _GetUserDisplayName(OID userID, ObjectProperty[] userProps, out string userName)
		{
			bool propertiesExists = true;
			userName = userID.ToStringRepresentation();

			if (userProps == null)
			{
				ObjectProperty[] userAllProps = this._ObjectDataManager.GetProperties(
					userID,
					new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });

				if (userAllProps == null)
				{
					propertiesExists = false;
				}
			}
			else
			{
				for (int i = 0; i < userProps.Length; i++)
				{
					ObjectProperty objProp = userProps[i];
					if (objProp.PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
					{
						userName =
							string.Format(
								"\"{0}\" ({1})",
								objProp.Value.GetstrVal(),
								userID.ToStringRepresentation());
						break;
					}
				}
			}

			return propertiesExists;
		}



		/// <summary>
		/// Tags of the three user folder references read in _ProcessReferenceDeleted;
		/// _DeleteEmployeeFolders picks values by type, not by position, so nothing relies on this
		/// order.
		/// </summary>
		private static readonly TPropertyTag[] _USER_FOLDERS_TAGS =
			new TPropertyTag[] {
				ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint,
				ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint,
				ApplicationServer.AccessControl.Schema.PropertyTags.UserAuxilaryPoint
				};


		// List to exclude from removal objects of user folders
		private static readonly
			Dictionary<TPropertyTag, object> _TagsNotForRemoveChildren =
				new Dictionary<TPropertyTag, object>(ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance)
			{
				{ ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint, null },
				{ ApplicationServer.AccessControl.Schema.PropertyTags.UserAuxilaryPoint, null },
				{ ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint, null },
				{ ApplicationServer.ObjectDataManagment.Schema.PropertyTags.LockOwner, null },
				{ ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, null },
				{ ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, null },
				{ ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID, null },
				{ ApplicationServer.AccessControl.Schema.PropertyTags.ExpicitDenyToReadObjects, null },
				{ ApplicationServer.AccessControl.Schema.PropertyTags.ExpicitAllowToReadObjects, null },
			};


		/// <summary>
		/// Handles an employee reference deleted from, or moved out of, the actors dictionary's
		/// user container while the user object may still exist. If the object is gone, it only
		/// traces. Otherwise it reads the folder references, deletes every container property of
		/// the user except those in _TagsNotForRemoveChildren, and then deletes the referenced
		/// folders. That set compares tags by value, and its null values are never read.
		/// </summary>
		void _ProcessReferenceDeleted(OID parentOID, TPropertyTag hierarchyTag, OID userID, TValueCategory category)
		{
			if (!this._IsRemovedEmployee(parentOID, hierarchyTag, category))
			{
				//	Skip non employee objects deletion
				return;
			}

			bool userObjectExists;
			string userName;

			userObjectExists = this._GetUserDisplayName(userID, null, out userName);

			TraceSources.Main.Instance.TraceInformation(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.UserReferenceHasBeenRemovedFromUD, userName);

			if (!userObjectExists)
			{
				//	User profile has been removed
				TraceSources.Main.Instance.TraceInformation("User object not exists: userName " + userName);
				return;
			}

			//	The employee wasn't deleted! Some ADs track logic fire this scenario.
			//	Remove reference properties and trigger AD to update user folders
			//	We don't want to remove entire subtrees as reference might be virtualized/cross realm
			//	Let AD logic do its part of job



			//	Get user reference folders
			ObjectProperty[] properties = this._ObjectDataManager.GetProperties(
				userID,
				_USER_FOLDERS_TAGS);

			TraceSources.Main.Instance.TraceInformation(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.ClearingUserReferenceProperties, userName);

			// Only the first row is used because just one OID was asked for. A null result or null
			// row skips the property deletion, but folder deletion still follows.
			TPropertyTag[][] allContainerTags = _ObjectDataManager.GetContainerPropertiesTags(new OID[] { userID });
			if (allContainerTags != null && allContainerTags.Length != 0)
			{
				TPropertyTag[] containerTags = allContainerTags[0];
				if (containerTags != null)
				{
					List<TPropertyTag> containerPropertiesTags = new List<TPropertyTag>();
					for (int i = 0; i < containerTags.Length; i++)
					{
						TPropertyTag tag = containerTags[i];
						if (!_TagsNotForRemoveChildren.ContainsKey(tag))
						{
							containerPropertiesTags.Add(tag);
						}
					}

					// DeleteProperties is never called with an empty tag list.
					if (containerPropertiesTags.Count != 0)
					{
						//only container tags don't related to reference folders mean sub all actor children containers
						_ObjectDataManager.DeleteProperties(
							new OID[] { userID },
							new TPropertyTag[][] { containerPropertiesTags.ToArray() });
					}
				}
			}
			


			TraceSources.Main.Instance.TraceInformation(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.ClearingUserReferencePropertiesDone, userName);

			// if properties == null then folders will not delete
			this._DeleteEmployeeFolders(userName, properties);
		}

		/// <summary>
		/// Collects each OID-typed value that is neither empty nor unspecified; other values,
		/// errors included, are skipped. The folder names are read for the trace before
		/// DeleteObjects runs, and a blank line is traced at the end in both branches.
		/// </summary>
		void _DeleteEmployeeFolders(string userName, ObjectProperty[] properties)
		{
			if (properties == null)
			{
				//	Nothing to remove
				return;
			}

			List<OID> folderOIDs = new List<OID>(properties.Length);
			for (int i = 0; i < properties.Length; i++)
			{
				if (properties[i].Value.Discriminator == DS.ptOID.ConstVal)
				{
					OID folderOID = properties[i].Value.GetoidVal();
					if (!folderOID.IsEmptyOrUnspecified())
					{
						folderOIDs.Add(folderOID);
					}
				}
			}

			if (folderOIDs.Count != 0)
			{
				OID[] folders = folderOIDs.ToArray();
				
				TraceSources.Main.Instance.TraceInformation(
					Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.NextFoldersWillBeDeleted,
					userName, System.Environment.NewLine, this._GetObjectsNames(folders));

				this._ObjectDataManager.DeleteObjects(folders);

				TraceSources.Main.Instance.TraceInformation(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.FolderDeletionDone, userName);
			}
			else
			{
				TraceSources.Main.Instance.TraceInformation(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.UserHadNotFolders, userName);
			}

			TraceSources.Main.Instance.TraceInformation(System.Environment.NewLine);
		}

		/// <summary>
		/// Formats one entry per object that returned properties: "\"name\" (oid)", or only
		/// "\"oid\"" when the name is error-valued. Entries are split by line breaks, with none
		/// after the last index. The code relies on the result rows matching oids by index.
		/// </summary>
		string _GetObjectsNames(OID[] oids)
		{
			ObjectProperty[][] values = this._ObjectDataManager.GetProperties(
				oids,
				new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });

			System.Text.StringBuilder retVal = new System.Text.StringBuilder();
			for (int i = 0; i < values.Length; i++)
			{
				ObjectProperty[] objProps = values[i];
				if (objProps != null)
				{
					string oidStr = oids[i].ToStringRepresentation();
					string objString = objProps[0].Value.Discriminator == DS.ptError.ConstVal
						? string.Format("\"{0}\"", oidStr)
						: string.Format("\"{0}\" ({1})", objProps[0].Value.GetstrVal(), oidStr);

					if (i == values.Length - 1)
					{
						retVal.Append(objString);
					}
					else
					{
						retVal.AppendLine(objString);
					}
				}
			}


			return retVal.ToString();
		}


		/// <summary>
		/// True only when the removal comes from the actors dictionary's user container and the
		/// object's category is present and passes _IsOrInheritedFromEmployee. The order of the
		/// &amp;&amp; tests means GetValueCategory is never called when no category is carried.
		/// </summary>
		bool _IsRemovedEmployee(OID parentOID, TPropertyTag hierarchyTag, TValueCategory category)
		{
			return
				category.Discriminator
				&& Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(hierarchyTag, ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer)
				&& Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(parentOID, ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID)
				&& this._IsOrInheritedFromEmployee(category.GetValueCategory());
		}


		#region Categories Helpers
		bool _IsOrInheritedFromUser(OID categoryOID)
		{
			return this._CategoryManager.IsOrInheritedFrom(
				categoryOID,
				ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID);
		}

		bool _IsOrInheritedFromEmployee(OID categoryOID)
		{
			return this._CategoryManager.IsOrInheritedFrom(
				categoryOID,
				ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID);
		}
		#endregion


		private ApplicationServer.ObjectDataManagment.IObjectDataManager _ObjectDataManager;
		private IManager _CategoryManager;
		/// <summary>
		/// Session id compared with each event's AuthorSessionID so this session's own changes are
		/// skipped.
		/// </summary>
		OID _USID;
	}
}
