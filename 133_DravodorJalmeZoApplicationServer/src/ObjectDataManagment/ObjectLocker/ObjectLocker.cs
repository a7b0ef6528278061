/*
 * Adds access checks and the caller's identities to object locking, and makes sure the dictionary
 * of locked objects exists. Locker forwards each operation to the persistent lock controller,
 * passing the role manager's act-as user and acting user, the session OID and whether the events
 * manager needs events generated. Lock and unlock calls first check read access; administrators
 * skip that check on unlock and are reported to the controller. Queries about existing locks are
 * forwarded without a check. SchemaValidator creates or updates the locked-object dictionary
 * inside one write transaction.
 */
using System;
using System.Collections.Generic;
using Dravodor.DualServiceModel;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using IManager = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.IManager;
using Manager = Dravodor.JalmeZo.ApplicationServer.Events.Manager;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectLocker
{
	class Locker : IDisposable
	{
		IManager _RoleManager;

		IAccessControlManagerInternal _AccessControlManagerInternal;
		OID _USID;
		
		Manager _EventsManager;
		IPersistentLockController _LockController;
		IServerMaintainceMode _ServerMaintainceMode;
		IUserManagment _UserManagment;

		/// <summary>
		/// Every dependency except usid is checked for null; usid is stored as given.
		/// </summary>
		public Locker(Manager eventsManager, IAccessControlManagerInternal accessControlManagerInternal, OID usid, IUserManagment userManagment,
			IManager roleManager, IPersistentLockController lockController, IServerMaintainceMode serverMaintainceMode)
		{
			if (eventsManager == null)
				throw new ArgumentNullException("eventsManager");
			if (accessControlManagerInternal == null)
				throw new ArgumentNullException("accessControlManagerInternal");
			if (userManagment == null)
				throw new ArgumentNullException("userManagment");
			if (roleManager == null)
				throw new ArgumentNullException("roleManager");
			if (lockController == null)
				throw new ArgumentNullException("lockController");
			if (serverMaintainceMode == null)
				throw new ArgumentNullException("serverMaintainceMode");
    
      _EventsManager = eventsManager;
			_AccessControlManagerInternal = accessControlManagerInternal;
			_USID = usid;
			_UserManagment = userManagment;
			_RoleManager = roleManager;
			_LockController = lockController;
			_ServerMaintainceMode = serverMaintainceMode;
		}

		/// <summary>
		/// Returns without checking when the server is in maintenance mode or access control is set
		/// to ignore object locks; otherwise the controller checks the locks against the act-as
		/// user.
		/// </summary>
		public void ValidateObjectsLocked(OID[] objectOIDs)
		{
			//Skip if server maintaince mode is on
			if (_ServerMaintainceMode.InMaintainceMode || _AccessControlManagerInternal.IgnoreObjectLocks)
				return;

			_LockController.ValidateObjectsLocked(_RoleManager.ActAsUserOID, objectOIDs);
		}

		public void LockObject2(OID objectOID, TimeSpan lockTime)
		{
			// Read access is required before a lock is taken, so a caller cannot lock an object it
			// cannot read.
			_AccessControlManagerInternal.ValidateRead(new[] { objectOID });
			_LockController.LockObject2(_RoleManager.ActAsUserOID, _RoleManager.ActingUserOID, _USID, objectOID, lockTime, Manager.NeedGenerateEvents(_EventsManager));
		}

		/// <summary>
		/// Makes the same read check as LockObject2; the result and userOID come straight from the
		/// controller.
		/// </summary>
		public bool TryLockObject2(OID objectOID, out OID userOID, TimeSpan lockTime)
		{
			_AccessControlManagerInternal.ValidateRead(new[] { objectOID });
			return _LockController.TryLockObject2(_RoleManager.ActAsUserOID, _RoleManager.ActingUserOID, _USID, objectOID, Manager.NeedGenerateEvents(_EventsManager), out userOID, lockTime);
		}


		/// <summary>
		/// No access check here, so any caller can learn whether an object is locked and by whom.
		/// </summary>
		public bool TryGetLockObjectInfo(OID objectOID, out OID userOID)
		{
			return _LockController.TryGetLockObjectInfo(objectOID, out userOID);
		}

		public void GetLockObjectsInfo(out OID[] objectOIDs, out OID[] userOIDs)
		{
			_LockController.GetLockObjectsInfo(out objectOIDs, out userOIDs);
		}

		internal void UnlockObjectsByTimeout()
		{
			_LockController.UnlockObjectsByTimeout(_RoleManager.ActAsUserOID, _RoleManager.ActingUserOID, _USID, Manager.NeedGenerateEvents(_EventsManager));
		}

		public void UnlockObject(OID objectOID)
		{
			// Group membership is tested for the act-as user, not the acting user.
			bool administrator = _UserManagment.IsUserInGroup(_RoleManager.ActAsUserOID, JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID);
			if (!administrator)
				_AccessControlManagerInternal.ValidateRead(new[] { objectOID });
			// The administrator flag is passed on, so the controller can treat administrator
			// unlocks differently.
			_LockController.UnlockObject(_RoleManager.ActAsUserOID, _RoleManager.ActingUserOID, _USID, objectOID, administrator, Manager.NeedGenerateEvents(_EventsManager));
		}

		/// <summary>
		/// A null array throws ArgumentNullException and an empty array throws ArgumentException.
		/// Otherwise the per-object results from the controller are returned.
		/// </summary>
		public bool[] UnlockObjects(OID[] objectOIDs)
		{
			if (objectOIDs == null)
				throw new ArgumentNullException("objectOIDs");
			if (objectOIDs.Length == 0)
				throw new ArgumentException("objectOIDs", "objectOIDs");
			bool administrator = _UserManagment.IsUserInGroup(_RoleManager.ActAsUserOID, JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID);
			// One read check covers the whole array, so a single unreadable object fails the call
			// before anything is unlocked.
			if (!administrator)
				_AccessControlManagerInternal.ValidateRead(objectOIDs);
			return _LockController.UnlockObjects(_RoleManager.ActAsUserOID, _RoleManager.ActingUserOID, _USID, objectOIDs, administrator, Manager.NeedGenerateEvents(_EventsManager));
		}

		/// <summary>
		/// Holds no resources; the method body is empty.
		/// </summary>
		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Makes sure the locked-object dictionary exists with its category and, when needed, its
	/// localized display name.
	/// </summary>
	class SchemaValidator
	{
		IAccessControlManagerInternal _Manager;
		IUserConnection _UserConnection;

		ILocalizationController _LocalizationController;

		public SchemaValidator(IUserConnection connection, IAccessControlManagerInternal manager, ILocalizationController localizationController)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");
			if (manager == null)
				throw new ArgumentNullException("manager");
			if (localizationController == null)
				throw new ArgumentNullException("localizationController");

			_UserConnection = connection;
			_Manager = manager;
			_LocalizationController = localizationController;
		}

		void _AddLocalizableProperties(List<UserProperty> properties)
		{
			properties.Add(UserPropertyBuilder.Create(Resource.LockedObjects, PropertyTags.DisplayName));
		}

		public void Validate()
		{
			// The write lock holds the existence test, the reference update and the property write
			// or creation in one transaction.
			using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Write))
			{
				IConnection connection = transactionLocker.Connection;
				List<UserProperty> properties = new List<UserProperty>();
				// The category property is always written, whichever branch runs below.
				properties.Add(UserPropertyBuilder.Create(Schema.Categories.CategoryLockedObjectDictionaryOID, PropertyTags.ObjectCategoryOID));

				// One OID is queried, so element 0 is its existence flag.
				if (connection.GetObjectsExistance(new[] { Objects.LockedObjectDictionaryOID })[0])
				{
					// The nested arrays are parallel: one source object, one tag for it, and one
					// list of targets for that tag. They link system dictionaries to the
					// dictionary under the locked-object hierarchy tag.
					connection.AddObjectReferences(new[] { Objects.SystemDictionariesOID }, new[] { new[] { PropertyTags.LockedObjectHierarchy } }, new[] { new[] { new[] { Objects.LockedObjectDictionaryOID } } });
					// For an existing dictionary the display name is rewritten only when
					// localizable properties need revalidation.
					if (_LocalizationController.LocalizablePropertiesRevalidationRequired)
						_AddLocalizableProperties(properties);
					_Manager.WriteObjectProperties(Objects.LockedObjectDictionaryOID, properties);
				}
				else
				{
					// A new dictionary always gets its display name together with its category.
					_AddLocalizableProperties(properties);
					_Manager.CreateObject(Objects.SystemDictionariesOID, PropertyTags.ObjectHierarchy, Objects.LockedObjectDictionaryOID, properties);
				}

				// Reached only when every step above succeeded.
				transactionLocker.CommitTransaction();
			}
		}
	}
}
