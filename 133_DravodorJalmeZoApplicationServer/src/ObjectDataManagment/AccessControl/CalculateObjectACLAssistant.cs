/*
 * Finds the objects below a root object that inherit their ACL, and batches their recalculated
 * ACLs for storage. ObjectsRelation loads the child relation once, using a provider-specific fast
 * query when the provider offers one and a generic parent traversal otherwise, and fills the
 * processed-object set along the way. Callers hand each computed ACL to SerializeObjectACL, which
 * buffers it and writes a batch to the ACL cache and the connection whenever the buffer fills.
 * FlushAll must be called at the end to write the entries still buffered.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	class CalculateObjectACLAssistant
	{
		/// <summary>
		/// Built once per type in the static constructor; it restricts the fallback traversal by
		/// the InheritACLFromParent property.
		/// </summary>
		static readonly TableRestriction _RestrictionACLInheritedChildren;

		Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> _ObjectsRelation = null;
		/// <summary>
		/// Filled by whichever relation query runs; its keys become the OIDs passed to
		/// GetObjectACLs.
		/// </summary>
		Dictionary<OID, Object> _ProcessedObjects = new Dictionary<OID, Object>(Converters.OID.EqualityComparer.Instance);

		OID _RootObjectOID;
		IConnection _Connection = null;
		Manager _AccessControlManager = null;

		Boolean _NeedSerializeObjectACLs = true;
		Dictionary<OID, ObjectInformation> _ObjectACLs = new Dictionary<OID, ObjectInformation>(Converters.OID.EqualityComparer.Instance);

		public CalculateObjectACLAssistant(IConnection connection, Manager accessControlManager, OID rootObjectOID)
		{
			this._AccessControlManager = accessControlManager;
			this._RootObjectOID = rootObjectOID;
			this._Connection = connection;
		}

		static CalculateObjectACLAssistant()
		{
			var restrictionHelperLevel = new TableRestrictionHelper(
				4,
				new PropertyRestrictionHelper(Schema.PropertyTags.InheritACLFromParent, 0, 5)
			);
			_RestrictionACLInheritedChildren = restrictionHelperLevel.GetTableRestriction();
		}


		public Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> ObjectsRelation
		{
			get
			{
				if (_ObjectsRelation == null)
				{
					var faster = _Connection.Provider.Features.FastObjectsRealtionForACL;
					if (faster)
					{
						// A SqlException from the fast query clears the flag, so the generic
						// traversal below runs instead.
						try
						{
							_ObjectsRelation = _Connection.GetChildObjectsWithInheritedACL(_RootObjectOID, _ProcessedObjects);
						}
						catch (System.Data.SqlClient.SqlException)
						{
							faster = false;
						}
					}

					if (!faster)
					{
						_ObjectsRelation = _Connection.GetParentObjectsWithDeepLevel(
							new[] { _RootObjectOID },
							new[] { Schema.PropertyTags.ParentObjectOID },
							_RestrictionACLInheritedChildren,
							true,
							0,
							_ProcessedObjects
						);
					}

					OID[] cacheOids = Sets.GetKeyArray(_ProcessedObjects);
					// At most MAX_SIZE, that is 131072, of the collected OIDs are passed on;
					// Array.Resize keeps the first 131072 entries of the key array.
					if (cacheOids.Length > MAX_SIZE)
					{
						Array.Resize(ref cacheOids, MAX_SIZE);
					}

					GetObjectACLs(cacheOids);
				}
				return _ObjectsRelation;
			}
		}

		internal ObjectInformation[] GetObjectACLs(OID[] objectOIDs)
		{
			return _AccessControlManager.GetObjectACLs(objectOIDs);
		}

		internal Boolean NeedSerializeObjectACLs
		{
			get
			{
				return _NeedSerializeObjectACLs;
			}
			set
			{
				_NeedSerializeObjectACLs = value;
			}
		}

		internal void SerializeObjectACL(ObjectInformation childUserGroupsInformation, OID objectOID)
		{
			if (!this.NeedSerializeObjectACLs) return; // save memory

			this._ObjectACLs[objectOID] = childUserGroupsInformation;

			// With CACHE_MAX_SIZE at 18888, the 18888th distinct object triggers a flush. A
			// repeated OID overwrites its entry and does not grow the buffer.
			if (this._ObjectACLs.Count >= CACHE_MAX_SIZE)
			{
				this._FlushObjectACLs();
			}
		}

		public void FlushAll()
		{
			this._FlushObjectACLs();
		}

		private const int CACHE_MAX_SIZE = 18888;
		private const int MAX_SIZE = 128 * 1024;

		private void _FlushObjectACLs()
		{
			if (_ObjectACLs.Count == 0) return;

			// oids and acls are parallel arrays: index i holds an object and its serialized ACLs.
			var acls = new Byte[_ObjectACLs.Count][];
			var oids = new OID[_ObjectACLs.Count];

			Int32 i = 0;

			foreach (var iter in this._ObjectACLs)
			{
				oids[i] = iter.Key;

				using (var ms = new System.IO.MemoryStream(512))
				{
					ObjectACLsSerializationFactory.Serialize(iter.Value.ACLs, ms);
					// ToArray copies only the bytes written, without the unused buffer capacity.
					acls[i] = ms.ToArray();
				}
				i++;
			}

			foreach (var iter in this._ObjectACLs)
			{
				this._AccessControlManager.ACLCache.StoreObjectACLs(iter.Key, iter.Value);
			}

			// The buffer is cleared only after SetACLInfos returns, so if that call throws, the
			// entries stay buffered.
			_Connection.SetACLInfos(oids, acls);

			this._ObjectACLs.Clear();
		}
	}
}
