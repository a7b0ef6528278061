using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
	/// <summary>
	/// Base of the startup schema validators (access control, categories): holds the administrative
	/// connection, the internal access manager and the set of objects whose properties are to be
	/// (re)written, and creates the well-known schema objects that are missing.
	/// </summary>
	/// <remarks>
	/// An object created here is added to the set of objects whose properties are validated, so the
	/// validator writes its full properties (and, for the root, its rights) once; an object that was
	/// already there keeps its properties unless the caller asks for them.
	/// </remarks>
	internal abstract class SchemaValidatorBase : IDisposable
	{
		protected IUserConnection _Connection;
		protected IAccessControlManagerInternal _AccessControlManager;
		protected Dictionary<DS.OID, object> _ObjectOIDsToValidateProperties;
		protected ILocalizationController _LocalizationController;

		/// <exception cref="ArgumentNullException">connection, manager, objectOIDsToValidateProperties or
		/// localizationController is null.</exception>
		protected SchemaValidatorBase(IUserConnection connection, IAccessControlManagerInternal manager, Dictionary<DS.OID, object> objectOIDsToValidateProperties, ILocalizationController localizationController)
		{
			_Connection = connection ?? throw new ArgumentNullException("connection");
			_AccessControlManager = manager ?? throw new ArgumentNullException("manager");
			_ObjectOIDsToValidateProperties = objectOIDsToValidateProperties ?? throw new ArgumentNullException("objectOIDsToValidateProperties");
			_LocalizationController = localizationController ?? throw new ArgumentNullException("localizationController");
		}

		/// <summary>
		/// Creates the object, with no parent, no properties and its own rights, when it does not exist yet; a created
		/// object joins the set of objects whose properties are validated. An object that stands without rights was made
		/// bare (at a first start the lock removal's write makes the administrator so): it is set up as a new one.
		/// </summary>
		protected void _TryCreateObject(DS.OID objectOID)
		{
			bool created = false;
			using (var locker = new TransactionLocker(_Connection, LockType.Write))
			{
				bool exists = locker.Connection.GetObjectsExistance(new[] { objectOID })[0];
				if (!exists || locker.Connection.GetACLInfos(new[] { objectOID })[0] == null)
				{
					if (!exists)
						_AccessControlManager.CreateObject(null, null, objectOID, new List<UserProperty>());
					// Its rights: owned by the validating user, inheriting from the parent it is given later.
					new ObjectInformation(InheritanceModificationFlags.Set, locker.Connection.UserOID, Schema.Objects.UnspecifiedObjectOID)
						.ACLs.Serialize(objectOID, locker.Connection);
					created = true;
				}
				locker.CommitTransaction();
			}
			if (created)
				_ObjectOIDsToValidateProperties[objectOID] = null;
		}

		/// <summary>
		/// Places the object in the container of its parent and writes the properties given, when the
		/// object is among those whose properties are validated.
		/// </summary>
		protected void _ValidateObject(DS.OID parentOID, DS.TPropertyTag containerTag, DS.OID objectOID, List<UserProperty> properties)
		{
			_ValidateObject(parentOID, containerTag, objectOID, properties, false);
		}

		/// <summary>
		/// Places the object in the container of its parent (its parent, when it has none yet) and writes the properties given: always when
		/// <paramref name="validateExistingProperties"/> is set, otherwise only for an object whose
		/// properties are validated (one created by this validator or unlocked before it ran).
		/// </summary>
		protected void _ValidateObject(DS.OID parentOID, DS.TPropertyTag containerTag, DS.OID objectOID, List<UserProperty> properties, bool validateExistingProperties)
		{
			if (!_Exists(objectOID))
				_TryCreateObject(objectOID);

			using (var locker = new TransactionLocker(_Connection, LockType.Write))
			{
				Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> children =
					locker.Connection.GetChildObjects(new[] { parentOID }, new[] { containerTag }, false);
				if (!_Contains(children, parentOID, objectOID))
				{
					locker.Connection.AddObjectReferences(
						new[] { parentOID },
						new[] { new[] { containerTag } },
						new[] { new[] { new[] { objectOID } } });
				}
				locker.CommitTransaction();
			}

			// An object made by _TryCreateObject has no parent yet: the container it is placed in is its parent.
			var accessManager = (AccessControl.IManager)_AccessControlManager;
			if (Converters.OID.IsEmptyOrUnspecified(accessManager.GetParent(objectOID)))
				accessManager.SetParent(objectOID, parentOID);

			if (properties != null && properties.Count != 0 &&
				(validateExistingProperties || _ObjectOIDsToValidateProperties.ContainsKey(objectOID)))
			{
				_AccessControlManager.WriteObjectProperties(objectOID, new List<UserProperty>(properties));
			}
		}

		private bool _Exists(DS.OID objectOID)
		{
			using (var locker = new TransactionLocker(_Connection, LockType.Read))
			{
				return locker.Connection.GetObjectsExistance(new[] { objectOID })[0];
			}
		}

		private static bool _Contains(Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> children, DS.OID parentOID, DS.OID objectOID)
		{
			if (children == null)
				return false;
			Dictionary<DS.TPropertyTag, List<DS.OID>> byTag;
			if (!children.TryGetValue(parentOID, out byTag) || byTag == null)
				return false;
			foreach (List<DS.OID> oids in byTag.Values)
			{
				if (oids == null)
					continue;
				foreach (DS.OID oid in oids)
					if (Converters.OID.Equals(oid, objectOID))
						return true;
			}
			return false;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				_Connection = null;
				_AccessControlManager = null;
				_LocalizationController = null;
			}
		}
	}
}
