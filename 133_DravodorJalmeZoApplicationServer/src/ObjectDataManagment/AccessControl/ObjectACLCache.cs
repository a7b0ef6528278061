/*
 * Caches per-object ACL information in memory, keyed by OID, in front of the connection's ACL
 * reads. All dictionary access happens under a lock on the dictionary. GetObjectACLs serves hits
 * from the cache and sends misses to _RealGetObjectACLs, which reads from the database outside the
 * lock. A version counter, bumped by StoreObjectACLs and ClearObjectACLs, stops results read
 * during a concurrent change from being cached. Instead of evicting single entries, the whole
 * cache is dropped once it reaches the configured size.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	internal class ObjectACLCache : IObjectACLCache
	{
		private readonly IUserConnection _Connection;
		private const int _MAXIMUMCACHESIZEIS86 = 50000;
		private const int _MAXIMUMCACHESIZEIS64 = 300000;

		/// <summary>
		/// Configuration is read on every access. A 32-bit process uses the ...86 key, which
		/// defaults to 50000; a 64-bit process uses the ...64 key, which defaults to 300000. Any
		/// value that parses is used as is, so 0 or a negative number makes _CheckClearCache clear
		/// the cache on every call.
		/// </summary>
		private int _MaximumCacheSize 
		{
			get
			{
				if (!System.Environment.Is64BitProcess)
				{
					int maxWithDefault86 = -1;
					string max86 = ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.MaximumCacheSize86"];
					if (max86 != null && int.TryParse(max86, out maxWithDefault86))
						return maxWithDefault86;
					return _MAXIMUMCACHESIZEIS86;
				}
				int maxWithDefault64 = -1;
				string max64 = ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.MaximumCacheSize64"];
				if (max64 != null && int.TryParse(max64, out maxWithDefault64))
					return maxWithDefault64;
				return _MAXIMUMCACHESIZEIS64;
			}
		}

		private readonly Dictionary<OID, ObjectInformation> _ObjectACLInformation = new Dictionary<OID, ObjectInformation>(Converters.OID.EqualityComparer.Instance);
		/// <summary>
		/// Compared before and after a database read to tell whether the cache was stored to or
		/// cleared in between.
		/// </summary>
		private long _CacheVersion;

		/// <summary>
		/// Callers must hold the lock. Reaching the limit empties the whole cache, and the version
		/// is not bumped.
		/// </summary>
		private void _CheckClearCache()
		{
			if (_ObjectACLInformation.Count >= _MaximumCacheSize)	
				_ObjectACLInformation.Clear();
		}

		public ObjectACLCache(IUserConnection session)
		{
			_Connection = session;
		}

		/// <summary>
		/// The given instance is stored without cloning and replaces any existing entry. Later
		/// changes the caller makes to it are visible in the cache.
		/// </summary>
		public void StoreObjectACLs(OID objectOID, ObjectInformation objectInformation)
		{
			lock (_ObjectACLInformation)
			{
				_CheckClearCache();
				_CacheVersion++;
				_ObjectACLInformation[objectOID] = objectInformation;
			}
		}

		/// <summary>
		/// A null argument empties the cache. Otherwise only the listed OIDs are removed, and
		/// absent ones are ignored. The version is bumped in both cases.
		/// </summary>
		public void ClearObjectACLs(params OID[] objectOIDs)
		{
			lock (_ObjectACLInformation)
			{
				_CacheVersion++;
				if (objectOIDs == null)
				{
					_ObjectACLInformation.Clear();
				}
				else
				{
					for (int i = 0; i < objectOIDs.Length; i++)
						_ObjectACLInformation.Remove(objectOIDs[i]);
				}
			}
		}

		/// <summary>
		/// Removes duplicate OIDs, reads each unique OID once, then maps the results back to input
		/// order. For example, input [A, B, A] gives correctedOids [A, B] and results [0, 1, 0].
		/// The output then holds the same instance at positions 0 and 2.
		/// </summary>
		internal ObjectInformation[] _RealGetObjectACLs(OID[] objectOIDs)
		{
			if (objectOIDs == null)
				throw new ArgumentNullException("objectOIDs");

			Dictionary<OID, object> oidMap = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
			List<OID> correctedOids = new List<OID>();
			int[] results = new int[objectOIDs.Length];

			for (int i = 0; i < objectOIDs.Length; i++)
			{
				results[i] = correctedOids.Count;
				if (oidMap.ContainsKey(objectOIDs[i]))
					results[i] = (int)oidMap[objectOIDs[i]];
				else
				{
					results[i] = correctedOids.Count;
					oidMap[objectOIDs[i]] = correctedOids.Count;
					correctedOids.Add(objectOIDs[i]);
				}
			}

			ObjectInformation[] realResults = new ObjectInformation[objectOIDs.Length];
			ObjectInformation[] tempRealResults = new ObjectInformation[correctedOids.Count];
			// From here on objectOIDs holds the unique OIDs, so i indexes unique positions.
			objectOIDs = correctedOids.ToArray();

			using (TransactionLocker lockedConnection = new TransactionLocker(_Connection, LockType.Read))
			{
				byte[][] aclInformations = lockedConnection.Connection.GetACLInfos(objectOIDs);
				for (int i = 0; i < aclInformations.Length; i++)
				{
					// A null ACL blob marks the object as not existing, and that entry has no
					// ACLs.
					if (aclInformations[i] == null)
					{
						tempRealResults[i] = new ObjectInformation();
						tempRealResults[i].ObjectNotExists = true;
						continue;
					}
					try
					{
						tempRealResults[i] = new ObjectInformation();
						tempRealResults[i].ACLs = ObjectACLsSerializationFactory.Deserialize(aclInformations[i]);
						// An empty owner is filled from the ObjectOwnerOID property. If a property
						// comes back under a different tag, the owner falls back to
						// AdministratorUserOID. If no property comes back, the owner stays empty.
						if (tempRealResults[i].ACLs.OwnerOID.IsEmptyOrUnspecified())
						{
							ObjectProperty[][] ownerProps = lockedConnection.Connection.GetObjectProperties(new OID[] { objectOIDs[i] }, new UserPropertyTag[] { new UserPropertyTag(Schema.PropertyTags.ObjectOwnerOID) });
							if (ownerProps != null && ownerProps.Length > 0 && ownerProps[0] != null && ownerProps[0].Length > 0)
							{
								if (Converters.PropertyTag.Equals(ownerProps[0][0].PropertyTag, Schema.PropertyTags.ObjectOwnerOID))
								{
									OID ownerOid = ownerProps[0][0].Value.GetoidVal();
									tempRealResults[i].ACLs.OwnerOID = ownerOid;
								}
								else
								{
									tempRealResults[i].ACLs.OwnerOID = ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID;
								}
							}
						}
						// The parent is filled the same way from ParentObjectOID. A mismatched tag
						// leaves it as Converters.OID.Empty.
						if (tempRealResults[i].ACLs.ParentOID.IsEmptyOrUnspecified())
						{
							ObjectProperty[][] parentProps = lockedConnection.Connection.GetObjectProperties(new OID[] { objectOIDs[i] }, new UserPropertyTag[] { new UserPropertyTag(Schema.PropertyTags.ParentObjectOID) });
							if (parentProps != null && parentProps.Length > 0 && parentProps[0] != null && parentProps[0].Length > 0)
							{
								if (Converters.PropertyTag.Equals(parentProps[0][0].PropertyTag, Schema.PropertyTags.ParentObjectOID))
								{
									OID parentOid = parentProps[0][0].Value.GetoidVal();
									tempRealResults[i].ACLs.ParentOID = parentOid;
								}
								else
								{
									tempRealResults[i].ACLs.ParentOID = Converters.OID.Empty;
								}
							}
						}
					}
					catch
					{
						throw;
					}
				}
			}

			for (int i = 0; i < realResults.Length; i++)
				realResults[i] = tempRealResults[results[i]];

			return realResults;
		}

		/// <summary>
		/// Hits are cloned out of the cache under the lock. Misses are collected with their
		/// positions in index and fetched with no lock held.
		/// </summary>
		public ObjectInformation[] GetObjectACLs(OID[] objectOIDs)
		{
			ObjectInformation[] result = new ObjectInformation[objectOIDs.Length];

			List<int> index = new List<int>();
			List<OID> inputObjectOIDs = new List<OID>();

			lock (_ObjectACLInformation)
			{
				for (int i = 0; i < objectOIDs.Length; i++)
				{
					ObjectInformation objectInformation;
					if (_ObjectACLInformation.TryGetValue(objectOIDs[i], out objectInformation))
						result[i] = objectInformation.Clone();
					else
					{
						index.Add(i);
						inputObjectOIDs.Add(objectOIDs[i]);
					}
				}
			}

			if (inputObjectOIDs.Count == 0)
				return result;

			long cacheVersion;
			lock (_ObjectACLInformation)
			{
				_CheckClearCache();
				// The version is captured before the unlocked read. Any Store or Clear during that
				// read makes the fetched results uncached.
				cacheVersion = _CacheVersion;
			}

			ObjectInformation[] realResults = _RealGetObjectACLs(inputObjectOIDs.ToArray());

			lock (_ObjectACLInformation)
			{
				ObjectInformation emptyInformation = new ObjectInformation();
				emptyInformation.ACLs = new ObjectACLs();
				emptyInformation.ParentOID = Converters.OID.Unspecified;
				emptyInformation.OwnerOID = Converters.OID.Unspecified;
				//максимум половину объектов кэшируем
				bool cacheObjectInformation = realResults.Length < (_MaximumCacheSize / 2) && cacheVersion == _CacheVersion;
				for (int i = 0; i < realResults.Length; i++)
				{
					if (realResults[i] == null)
					{
						// Every null slot receives the same emptyInformation instance, and it is
						// never cached.
						result[index[i]] = emptyInformation;
						continue;
					}
					// The caller gets a clone, while the cache keeps the fetched instance.
					result[index[i]] = realResults[i].Clone();
					if (cacheObjectInformation)
						_ObjectACLInformation[inputObjectOIDs[i]] = realResults[i];
				}
			}

			return result;
		}

		/// <summary>
		/// The arrays are parallel, so newParentOIDs must be at least as long as objectOIDs. Only
		/// cached entries are changed, in place, and the version is not bumped.
		/// </summary>
		public void ChangeObjectParents(OID[] objectOIDs, OID[] newParentOIDs)
		{
			lock (_ObjectACLInformation)
			{
				for (int i = 0; i < objectOIDs.Length; i++)
				{
					ObjectInformation objectInformation;
					if (_ObjectACLInformation.TryGetValue(objectOIDs[i], out objectInformation))
						objectInformation.ParentOID = newParentOIDs[i];
				}
			}
		}

		/// <summary>
		/// Does nothing when the object is not cached. Otherwise the cached entry is changed in
		/// place.
		/// </summary>
		public void ChangeOwner(OID objectOID, OID ownerOID)
		{
			lock (_ObjectACLInformation)
			{
				ObjectInformation objectInformation;
				if (!_ObjectACLInformation.TryGetValue(objectOID, out objectInformation))
					return;
				objectInformation.OwnerOID = ownerOID;
			}
		}
	}
}
