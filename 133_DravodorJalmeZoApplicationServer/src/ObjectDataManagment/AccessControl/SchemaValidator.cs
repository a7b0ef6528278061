/*
 * Ensures that a fixed set of base objects exists in the database and has its expected names,
 * categories, links and access rights: the root object, the system and service dictionaries, the
 * actors dictionary with its groups and administrator user, and the task, external-module and
 * schema dictionaries. Validate is the single public entry point. It calls _ValidateObjects and
 * then _ValidateRoot, runs a chain of base-class _ValidateObject calls that reuse one property
 * list, adds membership references inside write transactions, and finally adjusts ACLs through the
 * IManager and the group and user management interfaces. Fields inherited from the base class
 * (_Connection, _AccessControlManager, _ObjectOIDsToValidateProperties) are shared by every step.
 * The OID dictionary passed to the constructor decides whether the root gets its full ACL setup
 * and whether the administrator's password and account options are written. Any failure is wrapped
 * in a JalmeZoException.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Objects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	/// <summary>
	/// Checks database on existance of common objects described in schema module.
	/// </summary>
	class SchemaValidator : SchemaValidatorBase
	{
		#region Constructor
		/// <summary>
		/// Initialize class instance.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="connection"/> - is null or has invalid identifier of user connection.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="manager"/> - is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="aclManager"/> - is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="groupManagment"/> - is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="userManagment"/> - is null.</exception>
		/// <exception cref="ArgumentException"><paramref name="objectOIDsToValidateProperties"/> - contains invalid key (null or empty string).</exception>
		/// <exception cref="ArgumentNullException"><paramref name="localizationController"/> - is null.</exception>
		public SchemaValidator(DatabaseProviderGlue.IUserConnection connection, IAccessControlManagerInternal manager, IManager aclManager, Dravodor.JalmeZo.ApplicationServer.AccessControl.IGroupManagment groupManagment, Dravodor.JalmeZo.ApplicationServer.AccessControl.IUserManagment userManagment, Dictionary<OID, object> objectOIDsToValidateProperties, ILocalizationController localizationController)
			: base(connection, manager, objectOIDsToValidateProperties, localizationController)
		{
			// The base constructor checks connection, manager, the OID dictionary and the
			// localization controller; only the three extra dependencies used by Validate are
			// null-checked here, each throwing with its own parameter name.
			this._ACLManager = aclManager ?? throw new ArgumentNullException("aclManager");
			this._GroupManagment = groupManagment ?? throw new ArgumentNullException("groupManagment");
			this._UserManagment = userManagment ?? throw new ArgumentNullException("userManagment");
		}
		#endregion

		#region Members
		/// <summary>
		/// Validate objects existences.
		/// </summary>
		void _ValidateObjects()
		{
			// Each OID is passed to the base-class _TryCreateObject in the listed order, with the
			// root first. Validate runs this before _ValidateRoot and before any _ValidateObject
			// call, so the later steps can refer to these OIDs.
			this._TryCreateObject(Objects.RootObjectOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.SystemDictionariesOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema.Objects.ExternalModulesDictionary);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.TaskDictionaryOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Categories.SchemaDictionary);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaDictionary);

			// The second block covers the category OIDs for sessions, locked objects, groups,
			// users, actors, objects, attributes, categories, virtual container filters and
			// external modules, mixed with the actor objects themselves.
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.UserSessionOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.UserSessionsDictionaryOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Categories.CategoryLockedObjectDictionaryOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryActorsDictionaryOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoriesStorageOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.Categories.CategoryVirtualContainerFilterOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema.Categories.CategoryExternalModuleOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema.Categories.CategoryExternalModulesDictionaryOID);

			// The last block adds the task categories and the publishing editor, shared folder
			// editor and guests groups. Validate later fills these groups through _ValidateObject
			// and links two of them to the administrators group.
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Categories.TaskCategoryOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Categories.TaskDictionaryCategoryOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.PublishingEditorGroupOID);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.SharedFolderEditorGroupOID
			);
			this._TryCreateObject(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.GuestsGroupOID);
		}

		/// <summary>
		/// Validate root directory object.
		/// </summary>
		void _ValidateRoot()
		{
			// When the root OID is not among the objects whose properties are to be validated, the
			// root only has its display name written and the method returns. No ACL or explicit
			// read reference is touched in that case.
			if (!this._ObjectOIDsToValidateProperties.ContainsKey(Objects.RootObjectOID))
			{
				// The outer array holds one entry per object OID and the inner array holds that
				// object's properties, so index 0 of both refers to the root. The trailing false
				// is passed through to WriteObjectProperties as is.
				this._AccessControlManager.WriteObjectProperties(new DS.OID[] { Objects.RootObjectOID },
					new UserProperty[][] { new UserProperty[] {
						UserPropertyBuilder.Create(Resource.DataStorageSource, PropertyTags.DisplayName)}
					},
				false);
				return;
			}

			// A full root setup starts from an ObjectInformation with its inheritance reset, the
			// administrator user as the OID passed alongside, and the root as the target. The
			// administrators group is then given AllowAll in the explicit group ACLs.
			ObjectInformation root = new ObjectInformation(InheritanceModificationFlags.Reset,
				ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID, Objects.RootObjectOID);
			root.ACLs.ExplicitActorsACLs.GroupACLs[ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID].AllowAll();
			// The ACL-derived properties come first, and the display name and the object category
			// are appended. The whole list is written to the root later, inside the transaction.
			var propertyValues = root.ToUserProperty();
			propertyValues.Add(UserPropertyBuilder.Create(Resource.DataStorageSource, PropertyTags.DisplayName));
			propertyValues.Add(UserPropertyBuilder.Create(Categories.Schema.Categories.CategoryObjectOID, PropertyTags.ObjectCategoryOID));
			using (TransactionLocker transactionLocker = new TransactionLocker(this._Connection, LockType.Write))
			{
				// Each single-tag array and the one-element destination array are built once and
				// shared by every list entry that follows, since every reference points at the
				// same root object.
				TPropertyTag[] expicitDenyToReadObjectsTag = new TPropertyTag[] { AccessControl.Schema.PropertyTags.ExpicitDenyToReadObjects };
				TPropertyTag[] expicitAllowToReadObjectsTags = new TPropertyTag[] { AccessControl.Schema.PropertyTags.ExpicitAllowToReadObjects };
				OID[][] objectOIDs = new OID[][] { new OID[] { Objects.RootObjectOID } };

				// The three lists in each set are parallel: entry i of the OID list, entry i of
				// the tag list and entry i of the destination list describe one reference. They
				// must always be added to together, or AddObjectReferences would receive
				// misaligned arrays.
				List<OID> denyReadingGroupOIDs = new List<OID>();
				List<OID[][]> destinationObjectsOIDs = new List<OID[][]>();
				List<TPropertyTag[]> propertyTags = new List<TPropertyTag[]>();

				List<OID> allowReadingGroupOIDs = new List<OID>();
				List<OID[][]> allowArrayOIDs = new List<OID[][]>();
				List<TPropertyTag[]> allowPropertyTags = new List<TPropertyTag[]>();

				if (root.ACLs.ExplicitActorsACLs.GroupACLs != null)
				{
					foreach (var group in root.ACLs.ExplicitActorsACLs.GroupACLs)
					{
						// Only Read is examined. An entry whose Read is neither Denied nor Allowed
						// adds nothing, and the two checks exclude each other, so one actor yields
						// at most one entry.
						if (group.Value.ACL.Read == PermissionState.Denied)
						{
							denyReadingGroupOIDs.Add(group.Key);
							destinationObjectsOIDs.Add(objectOIDs);
							propertyTags.Add(expicitDenyToReadObjectsTag);
						}

						if (group.Value.ACL.Read == PermissionState.Allowed)
						{
							allowReadingGroupOIDs.Add(group.Key);
							allowArrayOIDs.Add(objectOIDs);
							allowPropertyTags.Add(expicitAllowToReadObjectsTags);
						}
					}
				}

				// User ACL entries go through the same Denied and Allowed checks and are appended
				// to the same lists as the group entries.
				if (root.ACLs.ExplicitActorsACLs.UserACLs != null)
				{
					foreach (var user in root.ACLs.ExplicitActorsACLs.UserACLs)
					{
						if (user.Value.ACL.Read == PermissionState.Denied)
						{
							denyReadingGroupOIDs.Add(user.Key);
							destinationObjectsOIDs.Add(objectOIDs);
							propertyTags.Add(expicitDenyToReadObjectsTag);
						}

						if (user.Value.ACL.Read == PermissionState.Allowed)
						{
							allowReadingGroupOIDs.Add(user.Key);
							allowArrayOIDs.Add(objectOIDs);
							allowPropertyTags.Add(expicitAllowToReadObjectsTags);
						}
					}
				}

				// Each AddObjectReferences call is skipped when its list is empty. For example, if
				// only the administrators group has Read allowed, one allow reference from that
				// group to the root is added and no deny call is made.
				if (allowReadingGroupOIDs.Count > 0)
				{
					transactionLocker.Connection.AddObjectReferences(allowReadingGroupOIDs.ToArray(), allowPropertyTags.ToArray(), allowArrayOIDs.ToArray());
				}

				if (denyReadingGroupOIDs.Count > 0)
				{
					transactionLocker.Connection.AddObjectReferences(denyReadingGroupOIDs.ToArray(), propertyTags.ToArray(), destinationObjectsOIDs.ToArray());
				}

				// The properties and the serialized ACLs are written after the references, all
				// inside the same write lock taken on _Connection.
				this._AccessControlManager.WriteObjectProperties(Objects.RootObjectOID, propertyValues);
				root.ACLs.Serialize(Objects.RootObjectOID, transactionLocker.Connection);
			}
		}

		/// <summary>
		/// Initiate checking of objects.
		/// </summary>
		/// <exception cref="JalmeZoException">An error caused during checking of objects existence.</exception>
		public void Validate()
		{
			try
			{
				//Проверяем существование корневой директории

				this._ValidateObjects();
				// This order matters: _ValidateObjects runs first, then _ValidateRoot, then the
				// chained _ValidateObject calls, so the parents named in each call are handled
				// before their children.
				this._ValidateRoot();

				// One list is reused for every object. It is cleared after each _ValidateObject
				// call, so the next object does not inherit the previous object's properties.
				List<UserProperty> propertyValues = new List<UserProperty>();

				//Проверка словаря "Системных справочников
				propertyValues.Add(UserPropertyBuilder.Create(Resource.ServiceDictionaries, PropertyTags.DisplayName));

				// Arguments are the parent OID, the tag that links parent to child, the child OID
				// and the child's properties. Here the service dictionaries are placed under the
				// root through ObjectHierarchy.
				this._ValidateObject(Objects.RootObjectOID, PropertyTags.ObjectHierarchy, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID, propertyValues);
				propertyValues.Clear();

				// Проверка словаря "Элементы хранения данных программы"
				propertyValues.Add(UserPropertyBuilder.Create(Resource.SystemDictionaries, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create(Categories.Schema.Categories.CategoryObjectOID, PropertyTags.ObjectCategoryOID));

				this._ValidateObject(Objects.RootObjectOID, PropertyTags.ObjectHierarchy, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.SystemDictionariesOID, propertyValues);
				propertyValues.Clear();

				// Проверка словаря пользователей и групп
				propertyValues.Add(UserPropertyBuilder.Create(Resource.UsersAndGroups, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryActorsDictionaryOID, PropertyTags.ObjectCategoryOID));

				// The actors dictionary sits under the system dictionaries, and the groups and the
				// administrator user below are linked to it.
				this._ValidateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.SystemDictionariesOID, PropertyTags.ObjectHierarchy, ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, propertyValues);
				propertyValues.Clear();

				// Проверка словаря внешних модулей
				propertyValues.Add(UserPropertyBuilder.Create(Resource.ExternalModules, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema.Categories.CategoryExternalModulesDictionaryOID, PropertyTags.ObjectCategoryOID));

				this._ValidateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.SystemDictionariesOID, PropertyTags.ObjectHierarchy, Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema.Objects.ExternalModulesDictionary, propertyValues);
				propertyValues.Clear();

				//Проверка группы администраторов

				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupStartedText, Resource.Administrators));

				propertyValues.Add(UserPropertyBuilder.Create(Resource.Administrators, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create(Resource.AdministratorsDecription, PropertyTags.Description));
				propertyValues.Add(UserPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID, PropertyTags.ObjectCategoryOID));

				// Groups are attached to the actors dictionary through GroupContainer rather than
				// ObjectHierarchy. This list is not cleared here; it is cleared before the
				// administrator user's properties are built.
				this._ValidateObject(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, AccessControl.Schema.PropertyTags.GroupContainer, ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, propertyValues);

				// This block adds a GroupContainer reference from the actors dictionary to itself.
				// Any exception thrown while adding it is discarded, so validation continues with
				// the administrator user.
				using (TransactionLocker linker = new TransactionLocker(this._Connection, LockType.Write))
				{
					try
					{
						// Shape of the arguments: one source OID, one tag array per source, and
						// for each tag an array of destination OIDs.
						linker.Connection.AddObjectReferences(new OID[] { ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
						new TPropertyTag[][] { new TPropertyTag[] { AccessControl.Schema.PropertyTags.GroupContainer } },
						new OID[][][] { new OID[][] { new OID[] { ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID } } }
							);
					}
					catch
					{
					}
				}

				// Display name, login, password and account options are collected for the
				// administrator user before its single _ValidateObject call.
				string administratorName = Resource.Administrator;

				propertyValues.Clear();
				propertyValues.Add(UserPropertyBuilder.Create(administratorName, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create("Administrator", AccessControl.Schema.PropertyTags.UserLogin));
				// The password and the UserCannotChangePassword option, cast to int, are added
				// only when the administrator user's OID is among the objects whose properties are
				// to be validated. Otherwise they are left out of the list.
				if (this._ObjectOIDsToValidateProperties.ContainsKey(ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
				{
					propertyValues.Add(UserPropertyBuilder.Create("<DEFAULT_ADMIN_PASSWORD_HASH>", AccessControl.Schema.PropertyTags.UserPassword));
					propertyValues.Add(UserPropertyBuilder.Create((int)ApplicationServer.AccessControl.AccountOptions.UserCannotChangePassword, AccessControl.Schema.PropertyTags.AccountOptions));
				}
				propertyValues.Add(UserPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID, PropertyTags.ObjectCategoryOID));

				// This is the only _ValidateObject call here with the extra true argument, and the
				// user is linked to the actors dictionary through UserContainer.
				this._ValidateObject(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, AccessControl.Schema.PropertyTags.UserContainer, ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID, propertyValues, true);
				propertyValues.Clear();

				//Проверка словаря задач
				propertyValues.Add(UserPropertyBuilder.Create(Resource.Tasks, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Categories.TaskDictionaryCategoryOID, PropertyTags.ObjectCategoryOID));

				this._ValidateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.SystemDictionariesOID, PropertyTags.ObjectHierarchy, Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Objects.TaskDictionaryOID, propertyValues);
				propertyValues.Clear();

				//Проверка словаря схем"
				propertyValues.Add(UserPropertyBuilder.Create(Resource.SchemeDictionaryName, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Categories.SchemaDictionary, PropertyTags.ObjectCategoryOID));

				this._ValidateObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.SystemDictionariesOID, PropertyTags.ObjectHierarchy, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaDictionary, propertyValues);
				propertyValues.Clear();

				// The "finished" trace for the administrators group is written only after the
				// administrator user, task dictionary and schema dictionary are handled, so those
				// steps fall inside the administrators trace span.
				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupFinishedText, Resource.Administrators));


				//Проверка группы Editor_PublishingManagement (Режим "Публикации")

				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupStartedText, Resource.PublishingEditorGroupName));

				// The list was cleared after the schema dictionary call, so it holds only this
				// group's values.
				propertyValues.Add(UserPropertyBuilder.Create(Resource.PublishingEditorGroupName, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create(Resource.PublishingEditorGroupNameDescription, PropertyTags.Description));
				propertyValues.Add(UserPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID, PropertyTags.ObjectCategoryOID));

				this._ValidateObject(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, AccessControl.Schema.PropertyTags.GroupContainer, ApplicationServer.AccessControl.Schema.Objects.PublishingEditorGroupOID, propertyValues);

				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupFinishedText, Resource.PublishingEditorGroupName));


				//Проверка группы Editor_SharedFolders

				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupStartedText, Resource.SharedFolderEditorGroupName));

				// The list is cleared here because it still holds the publishing editor group's
				// values; the same holds at the guests group below.
				propertyValues.Clear();
				propertyValues.Add(UserPropertyBuilder.Create(Resource.SharedFolderEditorGroupName, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create(Resource.SharedFolderEditorGroupNameDescription, PropertyTags.Description));
				propertyValues.Add(UserPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID, PropertyTags.ObjectCategoryOID));

				this._ValidateObject(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, AccessControl.Schema.PropertyTags.GroupContainer, ApplicationServer.AccessControl.Schema.Objects.SharedFolderEditorGroupOID, propertyValues);

				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupFinishedText, Resource.SharedFolderEditorGroupName)); 

				//Проверка группы гости

				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupStartedText, Resource.GuestsGroupName));

				propertyValues.Clear();
				propertyValues.Add(UserPropertyBuilder.Create(Resource.GuestsGroupName, PropertyTags.DisplayName));
				propertyValues.Add(UserPropertyBuilder.Create(Resource.GuestsGroupNameDescription, PropertyTags.Description));
				propertyValues.Add(UserPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID, PropertyTags.ObjectCategoryOID));
				// The guests group alone gets DenyRemove set to true among its properties.
				propertyValues.Add(UserPropertyBuilder.Create(true, ObjectDataManagment.SchemaManagement.Schema.PropertyTags.DenyRemove));

				this._ValidateObject(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, AccessControl.Schema.PropertyTags.GroupContainer, ApplicationServer.AccessControl.Schema.Objects.GuestsGroupOID, propertyValues);

				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupFinishedText, Resource.GuestsGroupName));

				// These three references run under one write lock and are committed together. The
				// administrator user goes into the administrators group through UserContainer, and
				// the administrators group goes into both editor groups through GroupContainer.
				using (TransactionLocker transactionLocker = new TransactionLocker(this._Connection, LockType.Write))
				{
					transactionLocker.Connection.AddObjectReferences(new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID },
						new TPropertyTag[][] { new TPropertyTag[] { AccessControl.Schema.PropertyTags.UserContainer } },
						new OID[][][] { new OID[][] { new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID } } }
					);

					transactionLocker.Connection.AddObjectReferences(new OID[] { ApplicationServer.AccessControl.Schema.Objects.PublishingEditorGroupOID },
						new TPropertyTag[][] { new TPropertyTag[] { AccessControl.Schema.PropertyTags.GroupContainer } },
						new OID[][][] { new OID[][] { new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID } } }
					);

					transactionLocker.Connection.AddObjectReferences(new OID[] { ApplicationServer.AccessControl.Schema.Objects.SharedFolderEditorGroupOID },
						new TPropertyTag[][] { new TPropertyTag[] { AccessControl.Schema.PropertyTags.GroupContainer } },
						new OID[][][] { new OID[][] { new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID } } }
					);

					transactionLocker.CommitTransaction();
				}


				//Изменение прав на доступ к каталогу 'Словарь пользователей и групп'				

				ACL rootAccessControlList = this._ACLManager.GetACL(Objects.RootObjectOID, ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);

				// The ACL for the root and the actors dictionary is rewritten only when it differs
				// from the target: Read Allowed and the seven other rights Unspecified. A matching
				// ACL causes no write.
				if (rootAccessControlList.Read != PermissionState.Allowed ||
					rootAccessControlList.ChangeOwner != PermissionState.Unspecified ||
					rootAccessControlList.CreateChildren != PermissionState.Unspecified ||
					rootAccessControlList.Delegate != PermissionState.Unspecified ||
					rootAccessControlList.Delete != PermissionState.Unspecified ||
					rootAccessControlList.DeleteChildren != PermissionState.Unspecified ||
					rootAccessControlList.Modify != PermissionState.Unspecified ||
					rootAccessControlList.ModifyAccessRights != PermissionState.Unspecified
				)
				{
					TraceSource.Instance.TraceInformation(Resource.SettingRightsForRootDocumentStorageStartedText);

					// Every right is set explicitly even though a new ACL may already default some
					// of them, so the object matches the target compared above field by field.
					ACL newAccessControlList = new ACL();

					newAccessControlList.Read = PermissionState.Allowed;
					newAccessControlList.ChangeOwner = PermissionState.Unspecified;
					newAccessControlList.CreateChildren = PermissionState.Unspecified;
					newAccessControlList.Delegate = PermissionState.Unspecified;
					newAccessControlList.Delete = PermissionState.Unspecified;
					newAccessControlList.DeleteChildren = PermissionState.Unspecified;
					newAccessControlList.Modify = PermissionState.Unspecified;
					newAccessControlList.ModifyAccessRights = PermissionState.Unspecified;


					// All makes SetACL write every field, including those set to None. This
					// clears any right granted earlier.
					ACL.Fields flags = ACL.Fields.All;

					// The same two OIDs used for GetACL are used for SetACL, so the pair just
					// checked is the pair that gets overwritten.
					this._ACLManager.SetACL(Objects.RootObjectOID, ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, newAccessControlList, flags);

					TraceSource.Instance.TraceInformation(Resource.SettingRightsForRootDocumentStorageFinishedText);
				}


				// Проверка группы SchemaChangingGoup
				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupStartedText, Resource.SchemaOperatorsGroupName));
				// The schema group is created with its resource name and description when its OID
				// is neither a group nor a user. Otherwise its info is read back and changed only
				// if the name or description differs.
				if (!this._AccessControlManager.IsGroupOrUser(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaGroup))
				{
					this._GroupManagment.CreateEx(
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaGroup,
						Resource.SchemaOperatorsGroupName,
						Resource.SchemaOperatorsGroupDescription
					);
				}
				else
				{
					// The lookup passes a single OID and takes element 0 of the result.
					Dravodor.JalmeZo.ApplicationServer.AccessControl.GroupInfo groupInfo = this._GroupManagment.GetGroupInfos(
					new OID[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaGroup })[0];
					if (groupInfo.Name != Resource.SchemaOperatorsGroupName || groupInfo.Description != Resource.SchemaOperatorsGroupDescription)
					{
						this._GroupManagment.ChangeInfo(
							Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaGroup,
							Resource.SchemaOperatorsGroupName,
							Resource.SchemaOperatorsGroupDescription
						);
					}
				}

				// Проверка занесения группы "Администраторы" в группу SchemaChangingGoup
				if (!this._UserManagment.IsUserInGroup(ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaGroup))
				{
					this._GroupManagment.AddUsers(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaGroup, new OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID });
				}
				TraceSource.Instance.TraceInformation(string.Format(Resource.ValidationGroupFinishedText, Resource.SchemaOperatorsGroupName));

				//Проверка папки Словарь схем
				TraceSource.Instance.TraceInformation(Resource.AssignmentRightsForDirectorySchemesStartedText);
				// When GetInheritance reports true for the schema dictionary, its inheritance is
				// changed with Reset before its own ACL for the schema group is read.
				if (this._ACLManager.GetInheritance(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaDictionary))
				{
					this._ACLManager.ChangeInheritance(
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaDictionary,
						InheritanceModificationFlags.Reset
					);
				}

				// isChanged starts false and only _CheckAccessRight can set it. For example, if
				// only Delete comes back Denied, that one field is set to Allowed, isChanged
				// becomes true, and one SetACL with all fields follows. When all eight rights are
				// already Allowed, nothing is written.
				bool isChanged = false;
				ACL objectSchemaACL = this._ACLManager.GetACL(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaDictionary, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaGroup);

				// The fields are passed by ref, so each call changes objectSchemaACL in place, and
				// the final SetACL writes those changed values.
				this._CheckAccessRight(ref objectSchemaACL.ChangeOwner, PermissionState.Allowed, ref isChanged);
				this._CheckAccessRight(ref objectSchemaACL.CreateChildren, PermissionState.Allowed, ref isChanged);
				this._CheckAccessRight(ref objectSchemaACL.Delegate, PermissionState.Allowed, ref isChanged);
				this._CheckAccessRight(ref objectSchemaACL.Delete, PermissionState.Allowed, ref isChanged);
				this._CheckAccessRight(ref objectSchemaACL.DeleteChildren, PermissionState.Allowed, ref isChanged);
				this._CheckAccessRight(ref objectSchemaACL.Modify, PermissionState.Allowed, ref isChanged);
				this._CheckAccessRight(ref objectSchemaACL.ModifyAccessRights, PermissionState.Allowed, ref isChanged);
				this._CheckAccessRight(ref objectSchemaACL.Read, PermissionState.Allowed, ref isChanged);
				if (isChanged) this._ACLManager.SetACL(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaDictionary, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaGroup, objectSchemaACL, ACL.Fields.All);

				TraceSource.Instance.TraceInformation(Resource.AssignmentRightsForDirectorySchemesFinishedText);

			}
			catch (Exception ex)
			{
				// Any exception from any step is wrapped with a resource message, the original is
				// kept as the inner exception, both are printed to the console, and the wrapper is
				// thrown. Steps that ran before the failure are not undone here.
				JalmeZoException jalmeZoException = new JalmeZoException(
					Resource.SMDBShemaCheckingDone,
					ex);

				Console.WriteLine(jalmeZoException.Message);
				Console.WriteLine(ex.ToString());

				throw jalmeZoException;
			}
		}

		/// <summary>
		/// Sets a right to the required state and raises aclChanged when they differ. The flag is
		/// never reset to false, so one flag can collect the result of several calls.
		/// </summary>
		void _CheckAccessRight(ref PermissionState checkingAccessRight, PermissionState validAccessRight, ref bool aclChanged)
		{
			if (checkingAccessRight != validAccessRight)
			{
				checkingAccessRight = validAccessRight;
				aclChanged = true;
			}
		}
		#endregion

		#region Fields
		/// <summary>
		/// Used to read and write the ACLs and inheritance of the root, the actors dictionary and
		/// the schema dictionary.
		/// </summary>
		IManager _ACLManager;
		/// <summary>
		/// Used to create the schema group, update its info and add members to it.
		/// </summary>
		Dravodor.JalmeZo.ApplicationServer.AccessControl.IGroupManagment _GroupManagment;
		/// <summary>
		/// Used only to check whether the administrator user is already in the schema group.
		/// </summary>
		Dravodor.JalmeZo.ApplicationServer.AccessControl.IUserManagment _UserManagment;
		#endregion
	}
}
