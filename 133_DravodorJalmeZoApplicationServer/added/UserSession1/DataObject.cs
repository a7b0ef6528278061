using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using TagHelper = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using ODMPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ApplicationServer.UserSession1
{
	/// <summary>
	/// A stored object handed to IDL clients of a user session (UserSession1.OpenObject,
	/// CreateObject, ...): every call goes to the session's object data manager, access control
	/// manager and virtual containers manager for the object's OID.
	/// </summary>
	/// <remarks>
	/// Property changes follow the IDL modification cycle: BeginModification locks the object,
	/// SetProperties/DeleteProperties collect the changes, SaveChanges writes them (a new object is
	/// created then, under the parent and container it was created for), CommitChanges saves and
	/// unlocks, RollbackChanges drops unsaved changes and unlocks. Changes outside the cycle throw
	/// DS.EntityModNotStarted. Group, User, PropertyInfo and Category build on this class with
	/// their own interfaces.
	/// </remarks>
	internal class DataObject : Implementation.XInterface, DS.IDataStorage
	{
		protected UserSession1 _UserSession1;
		protected DS.OID _OID;
		protected DS.OID _ParentOID;
		protected DS.TPropertyTag _ContainerTag;

		private readonly object _Sync = new object();
		private bool _New;
		private bool _Modifying;
		// Created by SaveChanges: in modification without a lock.
		private bool _Created;
		private DataObject _Parent;
		private readonly Dictionary<DS.TPropertyTag, DS.ObjectProperty> _ChangedProperties =
			new Dictionary<DS.TPropertyTag, DS.ObjectProperty>(TagHelper.EqualityComparer.Instance);
		private readonly Dictionary<DS.TPropertyTag, object> _DeletedProperties =
			new Dictionary<DS.TPropertyTag, object>(TagHelper.EqualityComparer.Instance);

		/// <param name="parentOID">Parent the object is (or is to be) contained in; empty when the object is opened alone.</param>
		/// <param name="containerTag">Container of the parent holding the object.</param>
		/// <param name="newObject">True for an object that is created by SaveChanges.</param>
		/// <param name="properties">Properties a new object starts with; may be null.</param>
		public DataObject(UserSession1 userSession1, DS.OID parentOID, DS.TPropertyTag containerTag, DS.OID oid, bool newObject, DS.ObjectProperty[] properties)
		{
			_UserSession1 = userSession1 ?? throw new ArgumentNullException("userSession1");
			_ParentOID = parentOID;
			_ContainerTag = containerTag;
			_OID = oid;
			_New = newObject;
			if (properties != null)
				foreach (DS.ObjectProperty property in properties)
					_ChangedProperties[property.PropertyTag] = property;
		}

		private IObjectDataManager _Manager
		{
			get { return _UserSession1.ObjectDataManager; }
		}

		private ObjectDataManagment.AccessControl.IManager _Access
		{
			get { return _UserSession1.ObjectDataManager.AccessControlManager; }
		}

		private void _EnsureModificationStarted()
		{
			if (!_New && !_Modifying)
				throw new DS.EntityModNotStarted();
		}

		#region IObjectIdentification

		public DS.OID Id
		{
			get { return _OID; }
		}

		public string LocationString
		{
			get
			{
				return _Manager.GetObjectLocationStrings(new[] { _OID },
					new[] { LocationStringDetection.DetectBySingleContainers })[0];
			}
		}

		#endregion

		#region ITransactiveEntity

		public void BeginModification()
		{
			lock (_Sync)
			{
				if (_New || _Modifying)
					return;
				_Manager.LockObject(_OID);
				_Modifying = true;
			}
		}

		public void EndModification()
		{
			lock (_Sync)
			{
				if (!_Modifying)
					return;
				_Modifying = false;
				if (!_Created)
					_Manager.UnlockObject(_OID);
				_Created = false;
			}
		}

		public void SaveChanges()
		{
			lock (_Sync)
			{
				// Nothing left to save (e.g. 182's transport saves its inbound message after the site committed it): no cycle needed.
				if (!_New && !_Modifying && _ChangedProperties.Count == 0 && _DeletedProperties.Count == 0)
					return;
				_EnsureModificationStarted();
				var properties = new List<DS.ObjectProperty>(_ChangedProperties.Values);
				if (_New)
				{
					// A child saved under a new object: the parent is created first, as OpenProperty does for its streams.
					if (_Parent != null && _Parent._New)
						_Parent.SaveChanges();
					_Manager.CreateObjectWithOID(_ParentOID, _ContainerTag, _OID, properties.ToArray());
					_New = false;
					// The created object stays in modification until CommitChanges or EndModification, unlocked: under the caller's
					// transaction it is not yet there for the persistent lock's writer, which writes on a connection of its own.
					_Created = _Modifying = true;
				}
				else
				{
					if (_DeletedProperties.Count != 0)
						_Manager.DeleteProperties(new[] { _OID },
							new[] { new List<DS.TPropertyTag>(_DeletedProperties.Keys).ToArray() });
					if (properties.Count != 0)
						_Manager.SetProperties(_OID, properties.ToArray());
				}
				_ChangedProperties.Clear();
				_DeletedProperties.Clear();
			}
		}

		public void CommitChanges()
		{
			SaveChanges();
			EndModification();
		}

		public void RollbackChanges()
		{
			lock (_Sync)
			{
				_ChangedProperties.Clear();
				_DeletedProperties.Clear();
			}
			EndModification();
		}

		public DS.ITransactiveEntity_package.Info TransactionStatus()
		{
			var info = new DS.ITransactiveEntity_package.Info();
			lock (_Sync)
			{
				if (_New)
				{
					info.SetoidUserID(_UserSession1.UserConnection.UserOID, DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusNew);
					return info;
				}
				if (_Modifying)
				{
					info.SetoidUserID(_UserSession1.UserConnection.UserOID, DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusOnModification);
					return info;
				}
			}
			DS.OID lockingUser;
			if (_Manager.TryGetLockObjectInfo(_OID, out lockingUser))
				info.SetoidUserID(lockingUser, OIDHelper.Equals(lockingUser, _UserSession1.UserConnection.UserOID)
					? DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusOnModification
					: DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusOnModificationByAnotherUser);
			else
				info.SetoidUserID(lockingUser, DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusFree);
			return info;
		}

		#endregion

		#region Properties

		public DS.TPropertyTag ParentObjectContainerTag
		{
			get { return _ContainerTag; }
		}

		public DS.OID CategoryId
		{
			get
			{
				lock (_Sync)
				{
					DS.ObjectProperty pending;
					if (_ChangedProperties.TryGetValue(ODMPropertyTags.ObjectCategoryOID, out pending))
						return pending.Value.GetoidVal();
					if (_New)
						return OIDHelper.Unspecified;
				}
				return _Manager.CategoriesManager.GetObjectsCategory(_OID)[0];
			}
			set
			{
				SetProperty(Converters.Properties.ObjectPropertyBuilder.Create(value, ODMPropertyTags.ObjectCategoryOID));
			}
		}

		public bool IsA(DS.OID CategoryId)
		{
			return _Manager.CategoriesManager.IsOrInheritedFrom(this.CategoryId, CategoryId);
		}

		public DS.TPropertyTag[] PropertyTags
		{
			get
			{
				var tags = new List<DS.TPropertyTag>();
				if (!_New)
					tags.AddRange(_Manager.GetAllPropertiesTags(_OID)[0]);
				lock (_Sync)
				{
					tags.RemoveAll(t => _DeletedProperties.ContainsKey(t));
					foreach (DS.TPropertyTag tag in _ChangedProperties.Keys)
						if (!tags.Exists(t => TagHelper.Equals(t, tag)))
							tags.Add(tag);
				}
				return tags.ToArray();
			}
		}

		/// <summary>
		/// The stored values, overlaid by the changes not saved yet.
		/// </summary>
		public DS.ObjectProperty[] GetProperties(DS.TPropertyTag[] PropertyTags)
		{
			if (PropertyTags == null)
				throw new DS.InvalidParameter();
			DS.ObjectProperty[] result = _New
				? new DS.ObjectProperty[PropertyTags.Length]
				: _Manager.GetProperties(_OID, PropertyTags);
			lock (_Sync)
			{
				for (int i = 0; i < PropertyTags.Length; i++)
				{
					DS.ObjectProperty pending;
					if (_ChangedProperties.TryGetValue(PropertyTags[i], out pending))
						result[i] = pending;
					else if (_New || _DeletedProperties.ContainsKey(PropertyTags[i]))
						result[i] = _NotFound(PropertyTags[i]);
				}
			}
			return result;
		}

		private static DS.ObjectProperty _NotFound(DS.TPropertyTag tag)
		{
			var property = new DS.ObjectProperty();
			property.PropertyTag = tag;
			property.PropertyTag.Type = DS.ptError.ConstVal;
			property.Value.SetlVal(PropertyErrors.NotFound);
			return property;
		}

		private static bool _IsError(DS.ObjectProperty property)
		{
			return property.PropertyTag.Type == DS.ptError.ConstVal;
		}

		public DS.ObjectProperty GetProperty(DS.TPropertyTag PropertyTag)
		{
			DS.ObjectProperty property = GetPropertyNoThrow(PropertyTag);
			if (_IsError(property))
				throw new DS.PropertyNotExist();
			return property;
		}

		public DS.ObjectProperty GetPropertyNoThrow(DS.TPropertyTag PropertyTag)
		{
			return GetProperties(new[] { PropertyTag })[0];
		}

		public DS.TPropertyTag GetPropertyTagByName(string PropertyName)
		{
			DS.TPropertyTag[] tags = _Manager.CategoriesManager.GetPropertyTags(CategoryId, new[] { PropertyName }, true);
			if (tags == null || tags.Length == 0)
				throw new DS.PropertyNotExist();
			return tags[0];
		}

		public DS.IStreamIterator OpenProperty(DS.TPropertyTag PropertyTag, DS.IObject_package.PropertyAccessMode AccessMode)
		{
			if (AccessMode != DS.IObject_package.PropertyAccessMode.eRead)
				_EnsureModificationStarted();
			// A new object is created first (with the properties set so far): the server holds no stream of an object it does not hold.
			if (_New && AccessMode != DS.IObject_package.PropertyAccessMode.eRead)
				SaveChanges();
			return _Manager.UpdateBinaryStream(_OID, PropertyTag,
				AccessMode == DS.IObject_package.PropertyAccessMode.eRead ? BinaryStreamAccessMode.Read
				: AccessMode == DS.IObject_package.PropertyAccessMode.eWrite ? BinaryStreamAccessMode.ReadAndWrite
				: BinaryStreamAccessMode.CreateAndReadWrite);
		}

		public void SetProperties(DS.ObjectProperty[] Properties)
		{
			if (Properties == null)
				throw new DS.InvalidParameter();
			lock (_Sync)
			{
				_EnsureModificationStarted();
				foreach (DS.ObjectProperty property in Properties)
				{
					_DeletedProperties.Remove(property.PropertyTag);
					_ChangedProperties[property.PropertyTag] = property;
				}
			}
		}

		public void SetProperty(DS.ObjectProperty _Property)
		{
			SetProperties(new[] { _Property });
		}

		public void DeleteProperties(DS.TPropertyTag[] PropertyTags)
		{
			DeletePropertiesWithInfo(PropertyTags);
		}

		public void DeleteProperty(DS.TPropertyTag PropertyTag)
		{
			DeletePropertiesWithInfo(new[] { PropertyTag });
		}

		/// <summary>
		/// Marks the properties deleted and returns their values before the deletion.
		/// </summary>
		public DS.ObjectProperty[] DeletePropertiesWithInfo(DS.TPropertyTag[] PropertyTags)
		{
			if (PropertyTags == null)
				throw new DS.InvalidParameter();
			lock (_Sync)
				_EnsureModificationStarted();
			DS.ObjectProperty[] old = GetProperties(PropertyTags);
			lock (_Sync)
			{
				foreach (DS.TPropertyTag tag in PropertyTags)
				{
					_ChangedProperties.Remove(tag);
					if (!_New)
						_DeletedProperties[tag] = null;
				}
			}
			return old;
		}

		public void CopyProperties(DS.TPropertyTag[] PropertyTagsToCopy, DS.OID[] ObjectsToCopyPropertiesIn, DS.IProgressCallback ProgressCallback)
		{
			if (PropertyTagsToCopy == null || ObjectsToCopyPropertiesIn == null)
				throw new DS.InvalidParameter();
			DS.ObjectProperty[] values = GetProperties(PropertyTagsToCopy);
			var properties = new List<DS.ObjectProperty>();
			foreach (DS.ObjectProperty value in values)
				if (!_IsError(value))
					properties.Add(value);
			_Manager.SetProperties(ObjectsToCopyPropertiesIn, properties.ToArray());
		}

		#endregion

		#region Child objects

		public DS.IObject OpenParentObject()
		{
			DS.OID parentOID = OIDHelper.IsEmpty(_ParentOID) ? ParentObjectOID : _ParentOID;
			return new DataObject(_UserSession1, new DS.OID(), new DS.TPropertyTag(), parentOID, false, null);
		}

		public DS.OID CopyTo(DS.OID oidDestinationObject, DS.TPropertyTag DestContainerPropertyTag, DS.TPropertyTag[] PropertyTagsToExclude, DS.IProgressCallback ProgressCallback)
		{
			return _Manager.CopyObject(_OID, oidDestinationObject, DestContainerPropertyTag, PropertyTagsToExclude ?? new DS.TPropertyTag[0]);
		}

		public DS.IObject CreateObject(DS.TPropertyTag ContainerPropertyTag)
		{
			return new DataObject(_UserSession1, _OID, ContainerPropertyTag, OIDHelper.NewOID(_OID._base), true, null) { _Parent = this };
		}

		public DS.IObject OpenObject(DS.TPropertyTag ContainerPropertyTag, DS.OID oidObject)
		{
			if (!_Manager.GetExistance(oidObject))
				throw new DS.ObjectNotExist();
			return new DataObject(_UserSession1, _OID, ContainerPropertyTag, oidObject, false, null);
		}

		public void DeleteObjects(DS.OID[] Objects, DS.TPropertyTag ContainerPropertyTag, DS.IProgressCallback progress)
		{
			if (Objects == null)
				throw new DS.InvalidParameter();
			_Manager.DeleteObjects(Objects);
		}

		public void DeleteObject(DS.OID oidObject, DS.TPropertyTag ContainerPropertyTag)
		{
			DeleteObjects(new[] { oidObject }, ContainerPropertyTag, null);
		}

		public DS.IContainerTable GetContainerTable(DS.TPropertyTag ContainerPropertyTag)
		{
			return _UserSession1.GetMultiParentContainerTable(new[] { _OID }, ContainerPropertyTag);
		}

		public DS.IContainerTable GetObjects(DS.TPropertyTag[] ContainerPropertyTags, DS.IObject_package.NestingLevel Destination)
		{
			if (ContainerPropertyTags == null || ContainerPropertyTags.Length == 0)
				throw new DS.InvalidParameter();
			DS.OID[] parents = new[] { _OID };
			if (Destination == DS.IObject_package.NestingLevel.eFullHierarchy)
			{
				// Every object below this one through the given containers is a parent of the table.
				var all = new List<DS.OID>(parents);
				var seen = new HashSet<DS.OID>(OIDHelper.EqualityComparer.Instance) { _OID };
				for (int i = 0; i < all.Count; i++)
					foreach (DS.OID child in _Manager.GetChildren(new[] { all[i] }, ContainerPropertyTags, default(DS.TableRestriction), default(DS.SortOrderSet)))
						if (seen.Add(child))
							all.Add(child);
				parents = all.ToArray();
			}
			return _UserSession1.GetMultiParentContainerTable(parents, ContainerPropertyTags[0]);
		}

		public void MoveObjects(DS.OID[] ObjectsToMove, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.IProgressCallback progress)
		{
			if (ObjectsToMove == null)
				throw new DS.InvalidParameter();
			_Manager.MoveChildren(new[] { _OID }, new[] { SourceContainerPropertyTag }, new[] { oidDestinationObject }, new[] { DestinationContainerPropertyTag }, new[] { ObjectsToMove });
		}

		public void MoveObject(DS.OID ObjectToMove, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag)
		{
			_Manager.MoveChild(_OID, SourceContainerPropertyTag, oidDestinationObject, DestinationContainerPropertyTag, ObjectToMove);
		}

		public DS.OID[] CopyObjects(DS.OID[] ObjectsToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.TPropertyTag[] PropertyTagsToExclude, DS.IProgressCallback progress)
		{
			if (ObjectsToCopy == null)
				throw new DS.InvalidParameter();
			return _Manager.CopyObjects(ObjectsToCopy, oidDestinationObject, DestinationContainerPropertyTag, PropertyTagsToExclude ?? new DS.TPropertyTag[0]);
		}

		public DS.OID CopyObject(DS.OID ObjectToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.TPropertyTag[] PropertyTagsToExclude)
		{
			return _Manager.CopyObject(ObjectToCopy, oidDestinationObject, DestinationContainerPropertyTag, PropertyTagsToExclude ?? new DS.TPropertyTag[0]);
		}

		/// <summary>
		/// Adds references to the objects in the destination container; the objects themselves are not copied.
		/// </summary>
		public void CopyObjectRefs(DS.OID[] ObjectsToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.IProgressCallback progress)
		{
			if (ObjectsToCopy == null)
				throw new DS.InvalidParameter();
			var references = new List<DS.ObjectProperty>();
			foreach (DS.OID oid in ObjectsToCopy)
				references.Add(Converters.Properties.ObjectPropertyBuilder.Create(oid, DestinationContainerPropertyTag));
			_Manager.SetProperties(oidDestinationObject, references.ToArray());
		}

		public void CopyObjectRef(DS.OID ObjectToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag)
		{
			CopyObjectRefs(new[] { ObjectToCopy }, SourceContainerPropertyTag, oidDestinationObject, DestinationContainerPropertyTag, null);
		}

		public DS.OID[] GetObjectOIDsByPropertyTag(DS.TPropertyTag PropertyTag)
		{
			return _Manager.GetChildren(_OID, PropertyTag);
		}

		public string[] GetObjectLocationStringsByPropertyTag(DS.TPropertyTag PropertyTag)
		{
			DS.OID[] oids = GetObjectOIDsByPropertyTag(PropertyTag);
			var detection = new LocationStringDetection[oids.Length];
			return _Manager.GetObjectLocationStrings(oids, detection);
		}

		public DS.ObjectProperty[][] GetChildObjectProperties(DS.OID[] Objects, DS.TPropertyTag[] PropertyTags)
		{
			return _Manager.GetProperties(Objects, PropertyTags);
		}

		#endregion

		#region IDataStorage

		public DS.IContainerTable GetMultiParentContainerTable(DS.OID[] Parents, DS.TPropertyTag ContainerPropertyTag)
		{
			return _UserSession1.GetMultiParentContainerTable(Parents, ContainerPropertyTag);
		}

		/// <summary>
		/// The full data search table, limited to this storage.
		/// </summary>
		public DS.IContainerTable GetSearchFullTable()
		{
			return new ContainerTable(_UserSession1, new[] { _OID }, null, ContainerTable.DataProviderType.eFullSearchTable);
		}

		#endregion

		#region ISerializable

		/// <summary>
		/// Export writes the object to an XML stream; import is not offered here, as for the session
		/// itself (UserSession1.Serialize).
		/// </summary>
		public DS.IStreamIterator Serialize(DS.ISerializable_package.SerializeEnum SerializationDirection)
		{
			if (SerializationDirection == DS.ISerializable_package.SerializeEnum.eExport)
				return _Manager.XmlObjectDeployer.Export2(new[] { _OID }, 0, XmlObjectDeployerFlags.AllWithoutScheme);
			throw new JalmeZoException("The method or operation is not implemented.");
		}

		#endregion

		#region IACLObject

		public DS.OID OwnerOID
		{
			get { return _Access.GetOwner(_OID); }
			set { _Access.SetOwner(_OID, value); }
		}

		public DS.OID ParentObjectOID
		{
			get { return _Access.GetParent(_OID); }
			set { _Access.SetParent(_OID, value); }
		}

		public bool ACLInherited
		{
			get { return _Access.GetInheritance(_OID); }
		}

		public DS.OID[] ParticipatingGroups
		{
			get { return _Access.GetGroups(_OID); }
		}

		public DS.OID[] ParticipatingUsers
		{
			get { return _Access.GetUsers(_OID); }
		}

		public DS.OID[] Delegators
		{
			get { return _Access.GetAllDelegators(_OID); }
		}

		public DS.OID[] DelegateesGroups
		{
			get { return _SplitDelegatees(true); }
		}

		public DS.OID[] DelegateesUsers
		{
			get { return _SplitDelegatees(false); }
		}

		private DS.OID[] _SplitDelegatees(bool groups)
		{
			var allGroups = new HashSet<DS.OID>(_UserSession1.AccessControlManager.GroupManagment.Groups, OIDHelper.EqualityComparer.Instance);
			var result = new List<DS.OID>();
			foreach (DS.OID delegatee in _Access.GetAllDelegatees(_OID))
				if (allGroups.Contains(delegatee) == groups)
					result.Add(delegatee);
			return result.ToArray();
		}

		public void ACLInheritedReset(DS.IACLObject_package.ACLInheritedResetEnum ResetFlag)
		{
			_Access.ChangeInheritance(_OID,
				ResetFlag == DS.IACLObject_package.ACLInheritedResetEnum.eSetInheritedACL ? InheritanceModificationFlags.Set
				: ResetFlag == DS.IACLObject_package.ACLInheritedResetEnum.eCopyInheritedACL ? InheritanceModificationFlags.ResetAndCopy
				: InheritanceModificationFlags.Reset);
		}

		public void RemoveParticipatingUser(DS.OID oidUser)
		{
			_Access.RemoveActor(_OID, oidUser);
		}

		public void RemoveParticipatingGroup(DS.OID oidGroup)
		{
			_Access.RemoveActor(_OID, oidGroup);
		}

		public void RemoveDelegatee(DS.OID oidDelegatee, DS.OID oidDelegator)
		{
			_Access.RemoveDelegatee(_OID, oidDelegator, oidDelegatee);
		}

		public void GetACL(DS.OID oidAgent, bool RetrieveOnlyInherited, out DS.ACLAccessInfo[] AllowedRights, out DS.ACLAccessInfo[] DeniedRights)
		{
			ACL acl = RetrieveOnlyInherited ? _Access.GetInheritedACL(_OID, oidAgent) : _Access.GetACL(_OID, oidAgent);
			Converters.ACLs.FillAccessRights(acl, out AllowedRights, out DeniedRights);
		}

		public void SetACL(DS.OID oidAgent, DS.ACLAccessInfo[] AllowedRights, DS.ACLAccessInfo[] DeniedRights)
		{
			_Access.SetACL(_OID, oidAgent, _ToACL(AllowedRights, DeniedRights), ACL.Fields.All);
		}

		public void GetDelegatedACL(DS.OID oidDelegator, DS.OID oidDelegatee, bool RetrieveOnlyInherited, out DS.ACLAccessInfo[] DelegatedRights)
		{
			DS.ACLAccessInfo[] denied;
			Converters.ACLs.FillAccessRights(_Access.GetDelegatedACL(_OID, oidDelegator, oidDelegatee), out DelegatedRights, out denied);
		}

		public void SetDelegatedACL(DS.OID oidDelegator, DS.OID oidDelegatee, DS.ACLAccessInfo[] DelegatedRights)
		{
			_Access.SetDelegatedACL(_OID, oidDelegator, oidDelegatee, _ToACL(DelegatedRights, null));
		}

		/// <summary>
		/// The reverse of Converters.ACLs.FillAccessRights: a right listed as allowed is Allowed, one
		/// listed as denied is Denied, any other stays Unspecified.
		/// </summary>
		private static ACL _ToACL(DS.ACLAccessInfo[] allowed, DS.ACLAccessInfo[] denied)
		{
			var acl = new ACL();
			if (allowed != null)
				foreach (DS.ACLAccessInfo right in allowed)
					_SetRight(acl, right, PermissionState.Allowed);
			if (denied != null)
				foreach (DS.ACLAccessInfo right in denied)
					_SetRight(acl, right, PermissionState.Denied);
			return acl;
		}

		private static void _SetRight(ACL acl, DS.ACLAccessInfo right, PermissionState state)
		{
			switch (right)
			{
				case DS.ACLAccessInfo.Reading: acl.Read = state; break;
				case DS.ACLAccessInfo.Writing: acl.Modify = state; break;
				case DS.ACLAccessInfo.WritingAccessRights: acl.ModifyAccessRights = state; break;
				case DS.ACLAccessInfo.Deleting: acl.Delete = state; break;
				case DS.ACLAccessInfo.Delegating: acl.Delegate = state; break;
				case DS.ACLAccessInfo.ChangingOwner: acl.ChangeOwner = state; break;
				case DS.ACLAccessInfo.CreatingChilds: acl.CreateChildren = state; break;
				case DS.ACLAccessInfo.DeletingChilds: acl.DeleteChildren = state; break;
			}
		}

		#endregion

		#region IFilter, IFiltersCollection

		private ObjectDataManagment.VirtualContainers.IManager _Filters
		{
			get { return _Manager.VirtualContainersManager; }
		}

		public DS.TFilterSource[] FilterSources
		{
			get
			{
				FilterSource[] sources = _Filters.GetFilterInfo(_OID).Sources ?? new FilterSource[0];
				var result = new DS.TFilterSource[sources.Length];
				for (int i = 0; i < sources.Length; i++)
					result[i] = new DS.TFilterSource(sources[i].SourceOID, sources[i].ProcessChildren);
				return result;
			}
		}

		public DS.TableRestriction FilterRestriction
		{
			get { return _Filters.RestrictionFromContent(_Filters.GetFilterInfo(_OID).RestrictionContent, _UserSession1); }
			set
			{
				FilterInfo info = _Filters.GetFilterInfo(_OID);
				info.RestrictionContent = new RestrictionContent(RestrictionContent.RestrictionFormat.Table, value);
				_Filters.ChangeFilter(info);
			}
		}

		public DS.TPropertyTag FilterRestrictedContainerTag
		{
			get { return _Filters.GetFilterInfo(_OID).ContainerTag; }
			set
			{
				FilterInfo info = _Filters.GetFilterInfo(_OID);
				info.ContainerTag = value;
				_Filters.ChangeFilter(info);
			}
		}

		public void AddFilterSource(DS.OID SourceObjectOID, bool ProcessSubObjects)
		{
			_Filters.AddFilterSource(_OID, SourceObjectOID, ProcessSubObjects);
		}

		public void RemoveFilterSource(DS.OID SourceObjectOID)
		{
			_Filters.RemoveFilterSource(_OID, SourceObjectOID);
		}

		public DS.OID[] FilterOIDs
		{
			get { return _Filters.GetFilterOIDs(_OID); }
		}

		public void AddFilter(DS.OID FilterOID)
		{
			_Filters.AddFilter(_OID, FilterOID);
		}

		public void RemoveFilter(DS.OID FilterOID)
		{
			_Filters.RemoveFilter(_OID, FilterOID);
		}

		#endregion

		public override string ToString()
		{
			return OIDHelper.ToString(_OID);
		}
	}
}
