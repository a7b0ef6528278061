/*
 * Caches each object's category OID in memory and loads misses in batches from the object data
 * manager. Initialize must supply the manager before the first lookup that misses. Each
 * ProcessQueue run evicts entries older than four hours, measured by Environment.TickCount, and
 * RemoveFromCache drops single entries. All access to the dictionary goes through one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.ObjectsCategoryCache
{
	/// <summary>
	/// Pairs a cached OID with the Environment.TickCount, in milliseconds, at which the record was
	/// created.
	/// </summary>
	class OIDWithCacheDate
	{
		public OIDWithCacheDate(OID id)
		{
			this.ID = id;
			this.CacheTick = Environment.TickCount;
		}

		public OID ID { get; private set; }

		public Int32 CacheTick { get; private set; }

		/// <summary>
		/// Example: with the 14,400,000 ms limit, a record created at tick 1,000 is old from tick
		/// 14,401,001 on. Math.Abs makes a current tick lower than the stored one count by its
		/// distance too.
		/// </summary>
		public Boolean IsOldRecord(Int32 currentTick, Int32 maxLifeTimeTicks)
		{
			if (Math.Abs(currentTick - this.CacheTick) > maxLifeTimeTicks) return true;
			return false;
		}
	}

	class ObjectToCategoryCache : IObjectToCategoryCache, IQueueProcessing
	{
		/// <summary>
		/// Four hours expressed as 14,400 seconds.
		/// </summary>
		public const Int32 CACHE_CLEANUP_INTERVAL_SECONDS = 4 /*hours*/
				* 60 /*minutes*/
				* 60 /*seconds*/;
		/// <summary>
		/// Four hours as 14,400,000 milliseconds, the unit of Environment.TickCount and CacheTick.
		/// </summary>
		public const Int32 MAX_LIFETIME_TICKS = 4 /*hours*/
				* 60 /*minutes*/
				* 60 /*seconds*/
				* 1000;

		/// <summary>
		/// Ten minutes expressed as 600 seconds.
		/// </summary>
		public const Int32 CACHE_CLEANUP_INITIAL_START_SECONDS = 10 /*minutes*/
				* 60 /*seconds*/;

		private IObjectDataManager _Obj = null;

		private readonly Object _LockRoot = new Object();
		private readonly Dictionary<OID, OIDWithCacheDate> _ObjectCategoryOIDs = new Dictionary<OID, OIDWithCacheDate>(Converters.OID.EqualityComparer.Instance);

		public ObjectToCategoryCache()
		{
		}

		public void Initialize(IObjectDataManager obj)
		{
			_Obj = obj ??
				throw new ArgumentNullException("obj");

			TraceSource.Instance.TraceInformation(Resource.ObjectCategoryCacheInitialized);
		}

		/// <summary>
		/// Returns one category OID per input position; objects with no category stay
		/// Converters.OID.Unspecified. Misses are loaded in one batch while the lock is held.
		/// </summary>
		public OID[] GetCachedCategoryOIDs(OID[] objectOIDs)
		{
			var result = OIDExtensions.CreateArray(Converters.OID.Unspecified, objectOIDs.Length);
			var notExistsObjectOIDs = new OIDSet();
			// Maps every missed input position to its OID, while the set above holds each missing
			// OID once, so a duplicate input is fetched only once.
			var notExistsIndexes = new Dictionary<Int32, OID>();
			lock (this._LockRoot)
			{
				for (var i = 0; i < objectOIDs.Length; i++)
				{
					OIDWithCacheDate value;
					if (!this._ObjectCategoryOIDs.TryGetValue(objectOIDs[i], out value))
					{
						var obj_oid = objectOIDs[i];
						notExistsObjectOIDs.Add(obj_oid);
						notExistsIndexes[i] = obj_oid;
					}
					else result[i] = value.ID;
				}
				if (notExistsObjectOIDs.Count > 0)
				{
					var notExistsObjectOIDsArray = notExistsObjectOIDs.ToArray();
					var realGetCategoryIDs = this._RealGetCachedCategoryOIDs(notExistsObjectOIDsArray);
					for (var i = 0; i < notExistsObjectOIDsArray.Length; i++)
					{
						var categoryOID = realGetCategoryIDs[i];
						// Objects without a category are not cached, so they are queried again on
						// every lookup.
						if (!categoryOID.IsEmptyOrUnspecified())
						{
							var value = new OIDWithCacheDate(categoryOID);
							this._ObjectCategoryOIDs[notExistsObjectOIDsArray[i]] = value;
						}
					}
					// Results are filled by looking up the dictionary again, so positions whose
					// object had no category keep Converters.OID.Unspecified.
					foreach (var iter in notExistsIndexes)
					{
						var resultIndex = iter.Key;
						var resultObjectOID = iter.Value;
						OIDWithCacheDate cachedRecord;
						if (this._ObjectCategoryOIDs.TryGetValue(resultObjectOID, out cachedRecord))
						{
							result[resultIndex] = cachedRecord.ID;
						}
					}
				}
			}
			return result;
		}

		public void RemoveFromCache(OID objectID)
		{
			lock (this._LockRoot)
			{
				this._ObjectCategoryOIDs.Remove(objectID);
			}
		}

		/// <summary>
		/// Treats each entry of the GetProperties result as belonging to the OID at the same index.
		/// An entry that is null, or whose first property is not ObjectCategoryOID, leaves
		/// Objects.UnspecifiedObjectOID in place.
		/// </summary>
		private OID[] _RealGetCachedCategoryOIDs(OID[] objectOIDs)
		{
			if (_Obj == null) throw new ApplicationException("ObjectToCategoryCache.Initialize must be called before any operations");
			var result = OIDExtensions.CreateArray(Objects.UnspecifiedObjectOID, objectOIDs.Length);
			var properties = _Obj.GetProperties(objectOIDs, new[] { PropertyTags.ObjectCategoryOID });
			for (var i = 0; i < properties.Length; i++)
			{
				var prop = properties[i];
				if (prop != null && prop[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
				{
					result[i] = prop[0].Value.GetoidVal();
				}
			}
			return result;
		}

		public void ProcessQueue()
		{
			lock (this._LockRoot)
			{
				List<OID> oldRecords = null;

				Int32 currentTick = Environment.TickCount;
				TraceSource.Instance.TraceInformation("Object category cache processing cleanup start, currently cached: {0}", this._ObjectCategoryOIDs.Count);
				// Expired keys are gathered first and removed afterwards, because a Dictionary
				// cannot be changed while it is being enumerated. The list is created only if
				// something has expired.
				foreach (var iter in this._ObjectCategoryOIDs)
				{
					if (iter.Value.IsOldRecord(currentTick, MAX_LIFETIME_TICKS))
					{
						if (oldRecords == null)
						{
							oldRecords = new List<OID>();
						}
						oldRecords.Add(iter.Key);
					}
				}

				var removedCount = 0;
				if (oldRecords != null)
				{
					removedCount = oldRecords.Count;
					foreach (var iter in oldRecords)
					{
						this._ObjectCategoryOIDs.Remove(iter);
					}
				}

				if (removedCount > 0)
				{
					TraceSource.Instance.TraceInformation(Resource.ObjectCategoryCacheCleanUp, removedCount, this._ObjectCategoryOIDs.Count);
				}
			}
		}
	}
}
