/*
 * Keeps a client-side cache of object property values, keyed by object OID and then by property
 * tag, and fills gaps from either a remote ICacheManager or the session's IObjectDataManager.
 * GetProperties finds or creates an ObjectValues per OID, works out which tags are missing or
 * marked dead, sends one batched request and merges the answers into the existing holders. Server
 * events arrive through OnEvent and only mark the affected tags dead; a dead PropertyValueHolder
 * refetches every dead tag of its object the next time its Property is read. Most shared state is
 * guarded by locking the CacheManager or ObjectValues instance, and Dispose nulls the maps so that
 * later calls throw ObjectDisposedException.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Security.Principal;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using ObjectDataSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ObjectAccessControlSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer;

using DS;
using OID = DS.OID;
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Events;

namespace Dravodor.JalmeZo.ObjectModel.Data.Cache
{
	#region CacheManager

	/// <summary>
	/// Owns every cached ObjectValues and is the only component that talks to the server, so reads,
	/// event-driven invalidation and refetching all pass through this instance's lock.
	/// </summary>
	internal class CacheManager : DisposableMarshalByRefObject, IEventSubscriber, ICacheManager
	{
		/// <summary>
		/// Compared with the number of dictionary entries in _CheckCacheSizeAndClear before each
		/// lookup or insert.
		/// </summary>
		private const int MaxCachedObjectsCount = 999999;

		/// <summary>
		/// Set only by the remote constructor; when it is non-null it is preferred over
		/// _ObjectDataManager for every fetch.
		/// </summary>
		readonly ICacheManager _RemoteCacheManager;
		/// <summary>
		/// Set only by the session constructor; used as the data source when no remote cache
		/// manager exists.
		/// </summary>
		IObjectDataManager _ObjectDataManager;
		IEventManager _EventManager;
		/// <summary>
		/// Map from OID to its cached ObjectValues; nulled by Dispose, and that null is what
		/// _CheckNotDisposed and OnEvent test.
		/// </summary>
		Dictionary<OID, WeakReference<ObjectValues>> _Properties = 
			new Dictionary<OID, WeakReference<ObjectValues>>(OIDHelper.EqualityComparer.Instance);
		/// <summary>
		/// Per-object tags that the next matching event must leave alive; each entry is consumed by
		/// the first event that names it.
		/// </summary>
		Dictionary<OID, Dictionary<TPropertyTag, object>> _UnrespondableOnEventsProperties =
			new Dictionary<OID, Dictionary<TPropertyTag, object>>(OIDHelper.EqualityComparer.Instance);

		#region .ctor

		/// <summary>
		/// Both public constructors chain here, so every instance subscribes to events before
		/// either data source is assigned.
		/// </summary>
		private CacheManager(IEventManager eventManager)
		{
			_EventManager = eventManager;
			_EventManager.AddSubscriber(this);
		}


		/// <summary>
		/// Builds a cache that fetches directly through the session's object data manager.
		/// </summary>
		public CacheManager(IJalmeZoSession jalmeZoSession)
			: this(jalmeZoSession.EventManager)
		{
			_ObjectDataManager = jalmeZoSession.ObjectDataManager;
		}

		/// <summary>
		/// Builds a cache that forwards misses to another ICacheManager instead of an object data
		/// manager.
		/// </summary>
		public CacheManager(ICacheManager remoteCacheManager, IEventManager eventManager)
			: this(eventManager)
		{
			_RemoteCacheManager = remoteCacheManager;
		}

		#endregion

		# region IObjectManager Members

		/// <summary>
		/// Overload resolution picks the GetProperties(OID[], TPropertyTag[]) overload here,
		/// because it applies in normal form, so dead holders are refetched too; the single result
		/// is element 0.
		/// </summary>
		public ObjectValues GetProperties(OID oid, params TPropertyTag[] tags)
		{
			_CheckNotDisposed();
			return GetProperties(new OID[] { oid }, tags)[0];
		}

		/// <summary>
		/// Per-object tag lists must line up with oids by index. Objects that are new get every
		/// requested tag fetched; for cached objects only tags with no holder at all are fetched,
		/// while a dead holder counts as present and refreshes itself when its Property is read.
		/// </summary>
		public ObjectValues[] GetProperties(OID[] oids, params TPropertyTag[][] tags)
		{
			if (oids == null)
				throw new ArgumentNullException("oids");
			if (tags == null)
				throw new ArgumentNullException("tags");
			if (tags.Length != oids.Length)
				throw new ArgumentException("tags.Length != oids.Length");

			List<OID> filteredOIDs = new List<OID>(oids.Length);
			List<int> filteredOIDsIndexes = new List<int>(oids.Length);
			List<TPropertyTag[]> filteredTags = new List<TPropertyTag[]>(tags.Length);

			ObjectValues[] values = new ObjectValues[oids.Length];
			for (int i = 0; i < oids.Length; ++i)
			{
				bool wasCreated;
				ObjectValues objectValues = _GetORCreateObjectValues(oids[i], out wasCreated);
				values[i] = objectValues;

				if (wasCreated)
				{
					filteredOIDsIndexes.Add(i);
					filteredOIDs.Add(oids[i]);
					filteredTags.Add(tags[i]);
				}
				else
				{
					// Collect only the tags whose holder is missing, keeping their order so that
					// the server answer can be paired with them by index.
					List<TPropertyTag> tagsToGetFromServer = new List<TPropertyTag>(tags[i].Length);
					List<PropertyValueHolder> cachedProperties = objectValues.GetProperties(tags[i]);

					for (int k = 0; k < cachedProperties.Count; k++)
					{
						if (cachedProperties[k] == null)
						{
							tagsToGetFromServer.Add(tags[i][k]);
						}
					}

					if (tagsToGetFromServer.Count != 0)
					{
						filteredOIDsIndexes.Add(i);
						filteredOIDs.Add(oids[i]);
						filteredTags.Add(tagsToGetFromServer.ToArray());
					}
				}
			}

			// Nothing is sent when every requested tag already has a holder.
			if (filteredOIDs.Count != 0)
			{
				ObjectProperty[][] properties = null;
                if (_RemoteCacheManager != null)
					properties = _RemoteCacheManager.GetObjectsProperties(filteredOIDs.ToArray(), filteredTags.ToArray());
				else if (_ObjectDataManager != null)
					properties = _ObjectDataManager.GetProperties(filteredOIDs.ToArray(), filteredTags.ToArray());

				// Neither data source is set, or the source returned nothing.
				if (properties == null) throw new InvalidOperationException();

				for (int i = 0; i < properties.Length; ++i)
				{
					// properties[i] corresponds to filteredOIDs[i], so filteredOIDsIndexes maps it
					// back to the caller's slot and filteredTags[i] gives the tags that the answer
					// was requested for.
					values[filteredOIDsIndexes[i]].UpdateProperties(properties[i], filteredTags[i]);
				}
			}

			return values;
		}
		#endregion

		/// <summary>
		/// Returns, as the keys of a dictionary with null values, the requested tags that are
		/// missing or dead in any of the objects. For example, with tags {T0,T1}, where A holds T1
		/// dead and B was never cached, A adds T1 and B returns {T0,T1} at once. Objects whose
		/// entry holds a null target add nothing.
		/// </summary>
		public Dictionary<TPropertyTag, object> GetUncachedTagsForObjects(OID[] oids, TPropertyTag[] tags)
		{
			Dictionary<TPropertyTag, object> retVal = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
			foreach(OID oid in oids)
			{
				WeakReference<ObjectValues> cachedObject;
				lock(this)
				{
					// An object never seen makes every tag uncached, so the scan ends early.
					if (!_Properties.TryGetValue(oid, out cachedObject))
					{
						foreach (TPropertyTag tag in tags)
							retVal[tag] = null;
						return retVal;
					}
				}
				ObjectValues target = cachedObject.Target;
				if (target != null)
				{
					foreach (TPropertyTag tag in tags)
					{
						PropertyValueHolder thevalue = target.GetProperty(tag);
						if (thevalue == null || thevalue.IsDead)
						{
							retVal[tag] = null;
							// Once every tag is in the set, later objects cannot add anything.
							if (retVal.Count == tags.Length)
							{
								return retVal;
							}
						}
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// This overload of the function will make the GetProperties smart enough to return cached values for already cached properties and request 
		/// for the uncached ones only. When possible it will also make sure that multiple repeated requests for the properties are grouped in one 
		/// to make it more dtcp transmission friendly.
		/// </summary>
		public ObjectValues[] GetProperties(OID[] oids, params TPropertyTag[] tags)
		{
			// Removes duplicate tags so that each is requested and indexed only once; a null tags
			// array ends up as an empty list.
			Dictionary<TPropertyTag, object> dTags = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);

			if (tags != null)
			{
				foreach (TPropertyTag t in tags)
				{
					if (!dTags.ContainsKey(t))
						dTags[t] = null;
				}
			}
			// From here on, flag indexes refer to positions in this deduplicated array.
			tags = Dravodor.TemplateLibrary.Sets.GetKeyArray<TPropertyTag, object>(dTags);
			TagFlags firstResultPropertiesAskedFor = null;
			_CheckNotDisposed();
			ObjectValues[] values = new ObjectValues[oids.Length];
			List<int> filteredOIDsIndexes = new List<int>(oids.Length);
			List<OID> filteredOIDs = new List<OID>(oids.Length);
			List<TPropertyTag[]> filteredTags = new List<TPropertyTag[]>(oids.Length);
			bool tagsHaveSameFlags = true;
			TagFlags tagFlagsOfSameFlagTyeps = null;
			for (int i = 0; i < oids.Length; ++i)
			{
				bool wasCreated;
				ObjectValues objectValues = _GetORCreateObjectValues(oids[i], out wasCreated);
				values[i] = objectValues;
				// Records which positions of tags this object needs; two objects with equal sets
				// can share one request tag list.
				TagFlags askingTagsFlags = new TagFlags();
				if (wasCreated)
				{
					if (firstResultPropertiesAskedFor == null)
					{
						firstResultPropertiesAskedFor = new TagFlags();
						for (int k = 0; k < tags.Length; k++)
						{
							firstResultPropertiesAskedFor.Add(k);
						}
					}
					// Every new object needs all positions, so new objects share one full set
					// built on first use.
					askingTagsFlags = firstResultPropertiesAskedFor;
					filteredTags.Add(tags);
				}
				else
				{
					List<TPropertyTag> tagsToGetFromServer = new List<TPropertyTag>();
					for (int k = 0; k < tags.Length; k++)
					{
						PropertyValueHolder thevalue = objectValues.GetProperty(tags[k]);
						if (thevalue == null || thevalue.IsDead)
						{
							tagsToGetFromServer.Add(tags[k]);
							// After one mismatch the batch is split anyway, so indexes are no
							// longer recorded.
							if (tagsHaveSameFlags)
								askingTagsFlags.Add(k);
						}
					}

					if (tagsToGetFromServer.Count == 0)
						continue;
					filteredTags.Add(tagsToGetFromServer.ToArray());
				}
				// Compares this object's needed positions with the first object's. Example with
				// tags {T0,T1}: A new gives {0,1}, B cached with only T1 dead gives {1}, they
				// differ, and the request is sent per object. If B were also new, both would give
				// {0,1}.
				if (tagsHaveSameFlags)
				{
					if (tagFlagsOfSameFlagTyeps == null)
					{
						tagFlagsOfSameFlagTyeps = askingTagsFlags;
					}
					else if (!tagFlagsOfSameFlagTyeps.Equals(askingTagsFlags))
						tagsHaveSameFlags = false;
				}
				filteredOIDsIndexes.Add(i);
				filteredOIDs.Add(oids[i]);
			}
			if (filteredOIDs.Count != 0 && filteredTags.Count != 0)
			{
				ObjectProperty[][] properties = null;
				// Mixed needs: each object is sent its own tag list.
				if (!tagsHaveSameFlags)
				{
					if (_RemoteCacheManager != null)
						properties = _RemoteCacheManager.GetObjectsProperties(filteredOIDs.ToArray(), filteredTags.ToArray());
					else if (_ObjectDataManager != null)
						properties = _ObjectDataManager.GetProperties(filteredOIDs.ToArray(), filteredTags.ToArray());
					if (properties == null) throw new InvalidOperationException();
					for (int i = 0; i < properties.Length; ++i)
					{
						values[filteredOIDsIndexes[i]].UpdateProperties(properties[i], filteredTags[i]);
					}
				}
				else
				{
					// All objects need the same positions, so the first list is valid for all of
					// them and a single flat tag list is sent.
					TPropertyTag[] newTag = filteredTags[0];
					if (_RemoteCacheManager != null)
						properties = _RemoteCacheManager.GetObjectsProperties(filteredOIDs.ToArray(), newTag);
					else if (_ObjectDataManager != null)
						properties = _ObjectDataManager.GetProperties(filteredOIDs.ToArray(), newTag);
					if (properties == null) throw new InvalidOperationException();
					for (int i = 0; i < properties.Length; ++i)
					{
						values[filteredOIDsIndexes[i]].UpdateProperties(properties[i], newTag);
					}
				}
			}
			return values;
		}

		/// <summary>
		/// Under the cache lock, runs the size check and then returns the object's ObjectValues.
		/// wasCreated is true whenever no values were cached, either for a brand-new entry or for
		/// an entry whose target was null, and the callers then fetch every tag.
		/// </summary>
		private ObjectValues _GetORCreateObjectValues(OID objectOID, out bool wasCreated)
		{
			lock (this)
			{
				wasCreated = false;
				_CheckCacheSizeAndClear();
				WeakReference<ObjectValues> cachedObject;
				ObjectValues objectValues;
				if (!_Properties.TryGetValue(objectOID, out cachedObject))
				{
					wasCreated = true;
					objectValues = new ObjectValues(this, objectOID);
					_Properties[objectOID] = new WeakReference<ObjectValues>(objectValues);
					return objectValues;
				}
				// The entry is kept and its target is refilled, so the dictionary count does not
				// grow.
				objectValues = cachedObject.Target;
				if (objectValues == null)
				{
					wasCreated = true;
					objectValues = cachedObject.Target = new ObjectValues(this, objectOID);
				}
				return objectValues;
			}
		}

		private void _CheckCacheSizeAndClear()
		{
			lock (this)
			{
				// The limit counts entries, live or not. At or above it, the cached values of
				// every entry are marked dead, so they are read again on next use; the entries
				// stay in the dictionary, so the count does not shrink.
				if (_Properties.Count < MaxCachedObjectsCount)
					return;
				foreach (KeyValuePair<OID, WeakReference<ObjectValues>> pair in _Properties)
					pair.Value.Target.ClearAllProperties();
			}
		}

		/// <summary>
		/// Marks cached values dead for one object; with no tags, every value of the object is
		/// marked. The object is looked up first and the protection map is checked under a second
		/// lock, because the marking itself takes the ObjectValues lock.
		/// </summary>
		private void _ClearCachedProperties(OID oid, params TPropertyTag[] tags)
		{
			ObjectValues objectValues;
			lock (this)
			{
				WeakReference<ObjectValues> cachedObject;
				if (!_Properties.TryGetValue(oid, out cachedObject))
					return;
				objectValues = cachedObject.Target;
				if (objectValues == null)
					return;
			}
			// When the object has protected tags, only the tags not protected are marked dead
			// here, and ClearProperties below is skipped.
			bool exempted = false;
			lock (this)
			{
				Dictionary<TPropertyTag, object> unrespondableTags;
				// Protection applies only to tag-specific clears; a whole-object clear (empty
				// tags) ignores the protected set. Example: after AddUnrespondableToEventTag(G,
				// UserContainer), the next user-added event on G leaves UserContainer alive,
				// removes the protection, and the following event clears it.
				if (tags != null && tags.Length != 0
					&& _UnrespondableOnEventsProperties.TryGetValue(oid, out unrespondableTags))
				{
					objectValues.ClearPropertiesExceptSome(unrespondableTags, tags);
					// An empty protected set is dropped so that later events take the plain
					// ClearProperties path.
					if (unrespondableTags.Count == 0)
						_UnrespondableOnEventsProperties.Remove(oid);
					exempted = true;
				}
			}
			if (!exempted)
				objectValues.ClearProperties(tags);
		}

		/// <summary>
		/// Protects one tag of one object from the next event that would clear it; adding the same
		/// tag twice still protects it only once.
		/// </summary>
		public void AddUnrespondableToEventTag(OID oid, TPropertyTag tag)
		{
			_CheckNotDisposed();
			Dictionary<TPropertyTag, object> unrespondableTags;
			lock (this)
			{
				if (!_UnrespondableOnEventsProperties.TryGetValue(oid, out unrespondableTags))
				{
					_UnrespondableOnEventsProperties[oid] = unrespondableTags =
						new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
				}
				unrespondableTags[tag] = null;
			}
		}

		/// <summary>
		/// Turns each server event into cache invalidation only; nothing is fetched here, and
		/// values reload lazily when read.
		/// </summary>
		public void OnEvent(DS.Events._Event[] events)
		{
			// A disposed cache has a null map, and events that arrive afterwards are ignored.
			lock (this)
			{
				if (_Properties == null)
					return;
			}
			for (int i = 0; i < events.Length; ++i)
			{
				// Errors are swallowed per event, so one event that fails to decode or clear does
				// not stop the rest of the batch.
				try
				{
					switch (events[i].Info.Discriminator)
					{
						case DS.Events.EventTypeEnum.eChildCopied:
							{
								DS.Events.ChildCopied info = events[i].Info.GetaChildCopied();
								// Only the destination parent's container tag changes; the copied
								// child is new and has no cache entry.
								_ClearCachedProperties(info.DestinationParentObjectId, info.NewParentContainerPropertyTag);
								break;
							}
						case DS.Events.EventTypeEnum.eChildCreated:
							{
								DS.Events.ChildCreated info = events[i].Info.GetaChildCreated();
								// Creation changes the parent's container list and may replace any
								// stale data held under the child's OID, so the child is cleared
								// whole.
								_ClearCachedProperties(info.ParentObjectId, info.ContainerPropertyTag);
								_ClearCachedProperties(info.ObjectId);
								break;
							}
						case DS.Events.EventTypeEnum.eChildMovedTo:
							{
								DS.Events.ChildMoved info = events[i].Info.GetaChildMovedTo();
								_ClearCachedProperties(info.SourceParentObjectId, info.OldParentContainerPropertyTag);
								_ClearCachedProperties(info.DestinationParentObjectId, info.NewParentContainerPropertyTag);
								break;
							}
						case DS.Events.EventTypeEnum.eChildRefCopied:
							{
								DS.Events.ChildRefCopied info = events[i].Info.GetaChildRefCopied();
								_ClearCachedProperties(info.DestinationParentObjectId, info.NewParentContainerPropertyTag);
								break;
							}
						case DS.Events.EventTypeEnum.eChildRefDeleted:
							{
								DS.Events.ChildRefDeleted info = events[i].Info.GetaChildRefDeleted();
								_ClearCachedProperties(info.ParentObjectId, info.ContainerPropertyTag);
								break;
							}
						case DS.Events.EventTypeEnum.eChildRemoved:
							{
								DS.Events.ChildRemoved info = events[i].Info.GetaChildRemoved();
								_ClearCachedProperties(info.ParentObjectId, info.ContainerPropertyTag);
								_ClearCachedProperties(info.ObjectId);
								break;
							}
						case DS.Events.EventTypeEnum.eGroupChildGroupAdded:
							_ClearCachedProperties(events[i].Info.GetaGroupChildGroupAdded().ParentGroupInfo.AgentId, AccessControlSchema.PropertyTags.GroupContainer);
							break;
						case DS.Events.EventTypeEnum.eGroupChildGroupRemoved:
							_ClearCachedProperties(events[i].Info.GetaGroupChildGroupRemoved().ParentGroupInfo.AgentId, AccessControlSchema.PropertyTags.GroupContainer);
							break;
						case DS.Events.EventTypeEnum.eGroupChildUserAdded:
							_ClearCachedProperties(events[i].Info.GetaGroupChildUserAdded().ParentGroupInfo.AgentId, AccessControlSchema.PropertyTags.UserContainer);
							break;
						case DS.Events.EventTypeEnum.eGroupChildUserRemoved:
							_ClearCachedProperties(events[i].Info.GetaGroupChildUserRemoved().ParentGroupInfo.AgentId, AccessControlSchema.PropertyTags.UserContainer);
							break;
						case DS.Events.EventTypeEnum.eGroupCreated:
							// Groups and users are listed under the actors dictionary object, so
							// its group or user container is cleared along with the agent itself.
							_ClearCachedProperties(AccessControlSchema.Objects.ActorsDictionaryOID, AccessControlSchema.PropertyTags.GroupContainer);
							_ClearCachedProperties(events[i].Info.GetaGroupCreated().GroupInfo.AgentId);
							break;
						case DS.Events.EventTypeEnum.eGroupModified:
							{
								DS.Events.GroupModified info = events[i].Info.GetaGroupModified();
								_ClearCachedProperties(info.GroupInfo.AgentId, info.AffectedProperties);
								break;
							}
						case DS.Events.EventTypeEnum.eGroupRemoved:
							_ClearCachedProperties(AccessControlSchema.Objects.ActorsDictionaryOID, AccessControlSchema.PropertyTags.GroupContainer);
							_ClearCachedProperties(events[i].Info.GetaGroupRemoved().GroupInfo.AgentId);
							break;
						case DS.Events.EventTypeEnum.eObjectModificationFinished:
							{
								DS.Events.ObjectModificationFinished info = events[i].Info.GetaObjectModificationFinished();
								// Starting or finishing a modification changes the object's lock
								// owner and the dictionary that lists locked objects, so both are
								// cleared.
								_ClearCachedProperties(info.AffectedObjectId, ObjectDataSchema.PropertyTags.LockOwner);
								_ClearCachedProperties(ObjectDataSchema.Objects.LockedObjectDictionaryOID, ObjectDataSchema.PropertyTags.LockedObjectHierarchy);
								break;
							}
						case DS.Events.EventTypeEnum.eObjectModificationStarted:
							{
								DS.Events.ObjectModificationStarted info = events[i].Info.GetaObjectModificationStarted();
								_ClearCachedProperties(info.AffectedObjectId, ObjectDataSchema.PropertyTags.LockOwner);
								_ClearCachedProperties(ObjectDataSchema.Objects.LockedObjectDictionaryOID, ObjectDataSchema.PropertyTags.LockedObjectHierarchy);
								break;
							}
						case DS.Events.EventTypeEnum.eObjectModified:
							{
								DS.Events.ObjectModified info = events[i].Info.GetaObjectModified();
								_ClearCachedProperties(info.ObjectId, info.ObjectPropertyTags);
								break;
							}
						case DS.Events.EventTypeEnum.eObjectOwnerChanged:
							{
								DS.Events.ObjectOwnerChanged info = events[i].Info.GetaObjectOwnerChanged();
								_ClearCachedProperties(info.AffectedObjectId, ObjectAccessControlSchema.PropertyTags.ObjectOwnerOID);
								break;
							}
						case DS.Events.EventTypeEnum.eObjectParentChanged:
							_ClearCachedProperties(events[i].Info.GetaObjectParentChanged().AffectedObjectId, ObjectAccessControlSchema.PropertyTags.ParentObjectOID);
							break;
						case DS.Events.EventTypeEnum.eUserCreated:
							_ClearCachedProperties(AccessControlSchema.Objects.ActorsDictionaryOID, AccessControlSchema.PropertyTags.UserContainer);
							_ClearCachedProperties(events[i].Info.GetaUserCreated().UserInfo.AgentId);
							break;
						case DS.Events.EventTypeEnum.eUserModified:
							{
								DS.Events.UserModified info = events[i].Info.GetaUserModified();
								_ClearCachedProperties(info.UserInfo.AgentId, info.AffectedProperties);
								break;
							}
						case DS.Events.EventTypeEnum.eUserRemoved:
							{
								DS.Events.UserRemoved info = events[i].Info.GetaUserRemoved();
								_ClearCachedProperties(AccessControlSchema.Objects.ActorsDictionaryOID, AccessControlSchema.PropertyTags.UserContainer);
								_ClearCachedProperties(info.UserInfo.AgentId);
								break;
							}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The inner _CheckNotDisposed throws on a second call, and the catch swallows it, so
		/// repeated Dispose only reaches base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					_CheckNotDisposed();
					try
					{
						// Unsubscribing first keeps OnEvent from working on maps that are being
						// torn down; a failure here does not stop disposal.
						_EventManager.RemoveSubscriber(this);
					}
					catch
					{
					}
					lock (this)
					{
						if (_Properties != null)
						{
							foreach (KeyValuePair<OID, WeakReference<ObjectValues>> pair in _Properties)
							{
								ObjectValues objectValues = pair.Value.Target;
								if (objectValues != null)
									objectValues.Dispose();
							}
							_Properties.Clear();
						}
						// Nulling the maps is the disposed marker that _CheckNotDisposed and
						// OnEvent test.
						_Properties = null;
						_EventManager = null;
						_ObjectDataManager = null;
						_UnrespondableOnEventsProperties = null;
					}
				}
				catch
				{
				}
			}
			base.Dispose(disposing);
		}

		private void _CheckNotDisposed()
		{
			if (_Properties == null)
				throw new ObjectDisposedException(ToString());
		}

		/// <summary>
		/// Passes the request to the same invalidation path that events use, so protected tags and
		/// the extra time and size tags apply here too.
		/// </summary>
		public void ResetProperties(OID objectOID, params TPropertyTag[] propertyTags)
		{
			_ClearCachedProperties(objectOID, propertyTags);
		}

		public void UpdateProperties(OID objectOID, ObjectProperty[] properties)
		{
			UpdateProperties(new OID[] { objectOID }, new ObjectProperty[][] { properties });
		}

		/// <summary>
		/// Pushes values into objects that are already cached; OIDs with no entry or a null target
		/// are skipped and nothing is created. properties must have one array per OID, by index.
		/// </summary>
		public void UpdateProperties(OID[] objectOIDs, ObjectProperty[][] properties)
		{
			if (objectOIDs == null)
				throw new ArgumentNullException("objectOIDs");
			if (properties == null)
				throw new ArgumentNullException("properties");

			lock (this)
			{
				for (int i = 0; i < objectOIDs.Length; ++i)
				{
					WeakReference<ObjectValues> cachedObject;
					if (!_Properties.TryGetValue(objectOIDs[i], out cachedObject))
						continue;
					ObjectValues objectValues = cachedObject.Target;
					if (objectValues == null)
						continue;
					// Each value is stored under the tag carried by its own ObjectProperty.
					TPropertyTag[] tags = new TPropertyTag[properties[i].Length];
					for (int k = 0; k < tags.Length; ++k)
					{
						tags[k] = properties[i][k].PropertyTag;
					}
					objectValues.UpdateProperties(properties[i], tags);
				}
			}
		}

		/// <summary>
		/// Exposes the cache through the same ICacheManager call that GetProperties makes on
		/// _RemoteCacheManager, answering with one ObjectProperty per requested tag, in request
		/// order.
		/// </summary>
		public ObjectProperty[][] GetObjectsProperties(OID[] objectOIDs, params TPropertyTag[] propertyTags)
		{
			if (objectOIDs == null)
				throw new ArgumentNullException("objectOIDs");
			if (propertyTags == null)
				throw new ArgumentNullException("propertyTags");

			ObjectValues[] values = GetProperties(objectOIDs, propertyTags);
			ObjectProperty[][] result = new ObjectProperty[objectOIDs.Length][];
			for (int i = 0; i < result.Length; ++i)
			{
				result[i] = new ObjectProperty[propertyTags.Length];
				for (int k = 0; k < propertyTags.Length; ++k)
				{
					result[i][k].PropertyTag = propertyTags[k];
					// Reading Property refetches any dead tags of the object before the value is
					// returned.
					result[i][k].Value = values[i].GetProperty(propertyTags[k]).Property;
					// Error-valued entries get the error type written into their tag, so that the
					// tag type matches the value.
					if (result[i][k].Value.Discriminator == DS.ptError.ConstVal)
						result[i][k].PropertyTag.Type = DS.ptError.ConstVal;
				}
			}
			return result;
		}

		/// <summary>
		/// Same as the flat overload, but each object's tag list comes from propertyTags[i], and
		/// misses are fetched by the per-object GetProperties.
		/// </summary>
		public ObjectProperty[][] GetObjectsProperties(OID[] objectOIDs, params TPropertyTag[][] propertyTags)
		{
			if (objectOIDs == null)
				throw new ArgumentNullException("objectOIDs");
			if (propertyTags == null)
				throw new ArgumentNullException("propertyTags");

			ObjectValues[] values = GetProperties(objectOIDs, propertyTags);
			ObjectProperty[][] result = new ObjectProperty[objectOIDs.Length][];
			for (int i = 0; i < result.Length; ++i)
			{
				result[i] = new ObjectProperty[propertyTags[i].Length];
				for (int k = 0; k < propertyTags[i].Length; ++k)
				{
					result[i][k].PropertyTag = propertyTags[i][k];
					result[i][k].Value = values[i].GetProperty(propertyTags[i][k]).Property;
					if (result[i][k].Value.Discriminator == DS.ptError.ConstVal)
						result[i][k].PropertyTag.Type = DS.ptError.ConstVal;
				}
			}
			return result;
		}

		/// <summary>
		/// A null lease lets this remoted object live until disposed, instead of expiring under
		/// remoting's default lifetime.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Ordered set of tag positions, used only to test whether two objects need the same
		/// positions of the deduplicated tag array.
		/// </summary>
		private class TagFlags
		{
			private readonly SortedDictionary<int, object> _SortedItems = new SortedDictionary<int, object>();
			internal void Add(int tag)
			{
				_SortedItems[tag] = null;
			}

			public override int GetHashCode()
			{
				return _SortedItems.GetHashCode();
			}

			public override bool Equals(Object obj)
			{
				if (obj == null) return false;
				TagFlags tf = (TagFlags)obj;
				if (_SortedItems.Count != tf._SortedItems.Count) return false;

				// both collections are sorted so if the corresponding items from each collection are equal then collections are equal for sure
				SortedDictionary<int, object>.Enumerator itrThis = _SortedItems.GetEnumerator(),
														 itrOther = tf._SortedItems.GetEnumerator();
				// Counts are already equal, so walking both ordered sets in step is enough.
				// Example: {0,2} and {0,1} match on 0 and differ on 2 against 1, giving false.
				while (itrThis.MoveNext() && itrOther.MoveNext())
				{
					if (itrThis.Current.Key != itrOther.Current.Key)
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Holder with a settable Target; the cache treats a null Target as "not cached" and
		/// refills it.
		/// </summary>
		internal class WeakReference<T>
		{
			public WeakReference(T target)
			{
				Target = target;
			}

			public T Target { get; set; }
		}

		/// <summary>
		/// All cached values of one object. Holders stay in the map once added, and are updated in
		/// place or marked dead, so references that callers already hold keep seeing current data.
		/// </summary>
		public class ObjectValues : IDisposable
		{
			private readonly CacheManager _CacheManager;
			private readonly OID _ObjectOID;
			/// <summary>
			/// Nulled by Dispose; every method checks for null and returns early.
			/// </summary>
			private Dictionary<TPropertyTag, PropertyValueHolder> _Values = new Dictionary<TPropertyTag, PropertyValueHolder>(PropertyTag.EqualityComparer.Instance);

			#region .ctor

			public ObjectValues(CacheManager cacheManager, OID objectOID)
			{
				_ObjectOID = objectOID;
				_CacheManager = cacheManager;
			}

			#endregion
			internal OID ObjectOID
			{
				get { 
					return _ObjectOID;
				}
			}

			internal CacheManager CacheManager
			{
				get
				{
					return _CacheManager;
				}
			}

			#region GetProperty

			/// <summary>
			/// Merges a fetched value into the map. A new tag stores the holder itself; an equal
			/// value only revives the existing holder; a different value is copied into the
			/// existing holder and the new holder is disposed.
			/// </summary>
			public void UpdateProperty(PropertyValueHolder newValue, TPropertyTag tag)
			{
				PropertyValueHolder oldValue;
				lock (this)
				{
					if (_Values == null)
						return;
					if (!_Values.TryGetValue(tag, out oldValue))
					{
						_Values[tag] = newValue;
						return;
					}
				}

				// The comparison runs outside the lock, and the old holder's own lock guards its
				// value.
				if (Object.Equals(oldValue, newValue))
				{
					oldValue.SetDead(false);
				}
				else
				{
					// Copying keeps the old holder's identity, and the fresh holder's false dead
					// flag is copied with it.
					newValue.DetachTo(oldValue);
					newValue.Dispose();
				}
			}

			/// <summary>
			/// Returns the holder even when it is dead; callers that care check IsDead.
			/// </summary>
			public PropertyValueHolder GetProperty(TPropertyTag tag)
			{
				PropertyValueHolder retVal;
				lock (this)
				{
					if (_Values == null)
						return null;
					if (!_Values.TryGetValue(tag, out retVal))
						return null;
				}
				return retVal;
			}

			/// <summary>
			/// Snapshot of all holders with tags in matching order; returns null, with tags null,
			/// after Dispose.
			/// </summary>
			public List<PropertyValueHolder> GetAllProperties(out TPropertyTag[] tags)
			{
				tags = null;
				lock (this)
				{
					if (_Values == null) return null;
					List<TPropertyTag> tg = new List<TPropertyTag>();
					List<PropertyValueHolder> retVal = new List<PropertyValueHolder>(_Values.Count);
					foreach (KeyValuePair<TPropertyTag, PropertyValueHolder> pair in _Values)
					{
						tg.Add(pair.Key);
						retVal.Add(pair.Value);
					}
					tags = tg.ToArray();
					return retVal;
				}
			}

			/// <summary>
			/// Result is index-aligned with tags and holds null where no holder exists; returns
			/// null for null tags or after Dispose.
			/// </summary>
			public List<PropertyValueHolder> GetProperties(TPropertyTag[] tags)
			{
				if (tags == null)
					return null;

				lock (this)
				{
					if (_Values == null)
						return null;

				}
				
				List<PropertyValueHolder> retVal = new List<PropertyValueHolder>(tags.Length);
				for(int i = 0; i < tags.Length; ++i)
				{
					PropertyValueHolder property = null;
					lock (this)
					{
						// Locked per tag so that concurrent updates cannot modify the map while it
						// is read.
						_Values.TryGetValue(tags[i], out property);
					}
					retVal.Add(property);
				}
				return retVal;
			}
			#endregion

			/// <summary>
			/// Pairs properties[i] with tags[i], the caller's tag list, rather than with the tag
			/// stored in each property.
			/// </summary>
			public void UpdateProperties(ObjectProperty[] properties, TPropertyTag[] tags)
			{
				// A null answer stores one fixed error value under every requested tag, so the
				// holders exist and later reads are not forced to fetch again.
				if (properties == null)
				{
					PropertyValue err;
					err = new PropertyValue();
					err.SetlErr(unchecked((int)0x8004010F));
					for (int i = 0; i < tags.Length; ++i)
					{
						UpdateProperty(err, tags[i]);
					}
					return;
				}
				for (int i = 0; i < properties.Length; ++i)
				{
					UpdateProperty(properties[i].Value, tags[i]);
				}
			}

			public void UpdateProperty(PropertyValue propertyValue, TPropertyTag tag)
			{
				UpdateProperty(new PropertyValueHolder(propertyValue, this), tag);
			}

			/// <summary>
			/// Removes the entries outright, unlike ClearAllProperties, which only marks them dead.
			/// </summary>
			public void RealClearProperties()
			{
				lock (this)
				{
					if (_Values == null)
						return;
					_Values.Clear();
				}
			}
			/// <summary>
			/// Marking holders dead, without removing them, keeps references that callers hold
			/// valid and lets them refetch on next read.
			/// </summary>
			public void ClearAllProperties()
			{
				lock (this)
				{
					if (_Values == null) return;
					foreach (KeyValuePair<TPropertyTag, PropertyValueHolder> pair in _Values)
						pair.Value.SetDead(true);
				}
			}
			public void ClearProperties(params TPropertyTag[] tags)
			{
				// No tags means the whole object is stale.
				if (tags == null || tags.Length == 0)
				{
					ClearAllProperties();
					return;
				}
				
				for (int i = 0; i < tags.Length; ++i)
				{
					_ClearProperty(tags[i]);					
				}
				// Always clear the modification time and size properties
				_ClearProperty(ObjectDataSchema.PropertyTags.ObjectModificationTime);
				_ClearProperty(ObjectDataSchema.PropertyTags.ObjectSize);
				_ClearProperty(ObjectDataSchema.PropertyTags.ObjectSizeOwn);
	
			}

			private void _ClearProperty(TPropertyTag tag)
			{
				_ClearProperty(tag, true);
			}

			/// <summary>
			/// Marks one tag dead. When the tag is a string type, it also marks the same tag with
			/// the other string type (8-bit versus Unicode), keeping the flag bits, so that a value
			/// cached under either type is invalidated.
			/// </summary>
			private void _ClearProperty(TPropertyTag tag, bool checkStringTag)
			{
				PropertyValueHolder oldValue = null;
				lock (this)
				{
					if (_Values == null)
						return;
					_Values.TryGetValue(tag, out oldValue);
				}
				if (oldValue != null)
					oldValue.SetDead(true);

				// The second call passes false, which stops the type flip from bouncing back.
				if (!checkStringTag)
					return;

				switch (PropertyTag.TypeRemoveFlags(tag.Type))
				{
					case DS.ptString8.ConstVal:
						tag.Type = (short)(tag.Type & ~DS.ptString8.ConstVal | DS.ptUnicodeString.ConstVal);
						break;
					case DS.ptUnicodeString.ConstVal:
						tag.Type = (short)(tag.Type & ~DS.ptUnicodeString.ConstVal | DS.ptString8.ConstVal);
						break;
					default:
						return;
				}
				_ClearProperty(tag, false);
			}

			/// <summary>
			/// This method should be used from operations which can receive any type of events. This operations are the only ones that know 
			/// exactly what is the value of the tag that they request so they are the only ones that can decide what caches should be left untouched
			/// when al kinds of events occur on server site. Normally when for example a structural event occurs on some container the cache is 
			/// cleared of that container but sometimes this is unacceptable because due to same events on the server the client may change state. eg. 
			/// In the Distribution Group Browser you automatically update the group if you are its members by just asking the browser to do so. For 
			/// this all members of that group should be requested from the server when the button Ok is pressed. But to know if you were previously 
			/// in the group or not you have make sure to not clear the cache of the group so that when you ask for the group members you can compare 
			/// the old and new users and respond appropriately.
			/// </summary>
			public void ClearPropertiesExceptSome(Dictionary<TPropertyTag, object> unrespondableTags, params TPropertyTag[] tags)
			{
				if (tags == null) return;

				for (int i = 0; i < tags.Length; ++i)
				{
					// A protected tag is kept alive once and its protection is consumed; this
					// changes the caller's set, and _ClearCachedProperties drops that set when it
					// becomes empty.
					if (unrespondableTags.ContainsKey(tags[i]))
						unrespondableTags.Remove(tags[i]);
					else
						_ClearProperty(tags[i]);
				}
				// Always clear the modification time and size properties, as ClearProperties does
				_ClearProperty(ObjectDataSchema.PropertyTags.ObjectModificationTime);
				_ClearProperty(ObjectDataSchema.PropertyTags.ObjectSize);
				_ClearProperty(ObjectDataSchema.PropertyTags.ObjectSizeOwn);
			}

			#region IDisposable Members

			/// <summary>
			/// Disposes every holder and then nulls the map, which puts this object into its
			/// disposed state.
			/// </summary>
			public void Dispose()
			{
				if (_Values == null) return;
				lock (this)
				{
					foreach (KeyValuePair<TPropertyTag, PropertyValueHolder> pair in _Values)
					{
						pair.Value.Dispose();
					}
					_Values = null;
				}

			}
			#endregion

			void _CheckNotDisposed()
			{
				lock (this)
				{
					if (_Values == null) throw new ObjectDisposedException(ToString());
				}
			}

			/// <summary>
			/// Refetches every dead tag of this object in one request. The map is copied under the
			/// lock so that the scan and the server call run without holding it.
			/// </summary>
			internal void UpdateDeadProperties()
			{
				Dictionary<TPropertyTag, PropertyValueHolder> clonedValues;
				lock (this)
				{
					if (_Values == null) return;
					clonedValues = new Dictionary<TPropertyTag, PropertyValueHolder>(_Values);
				}
				List<TPropertyTag> deadTags = new List<TPropertyTag>(clonedValues.Count);
				foreach (KeyValuePair<TPropertyTag, PropertyValueHolder> pair in clonedValues)
				{
					if (pair.Value.IsDead)
					{
						deadTags.Add(pair.Key);
					}
				}
				if (deadTags.Count == 0) return;
				// The answers update the existing holders in place and clear their dead flags
				// through UpdateProperty.
				_CacheManager.GetProperties(_ObjectOID, deadTags.ToArray());
			}
		}

		/// <summary>
		/// One cached value that callers can keep. The dead flag marks it stale, and reads through
		/// Property or Exists refresh it through the owning ObjectValues first.
		/// </summary>
		internal class PropertyValueHolder : DisposableMarshalByRefObject, IPropertyValueHolder, IEquatable<PropertyValueHolder>, ICloneable, IDisposable
		{
			private ObjectValues _ObjectValues;
			private PropertyValue _Property;
			/// <summary>
			/// Volatile because SetDead writes it without a lock while readers check it from other
			/// threads.
			/// </summary>
			private volatile bool _IsDead;

			public PropertyValueHolder(PropertyValue property, ObjectValues objectValues)
			{
				lock (this)
				{
					_Property = property;
				}
				_ObjectValues = objectValues;
			}
			/// <summary>
			/// Shares the other holder's PropertyValue and attaches it to the given owner; the dead
			/// flag starts as false.
			/// </summary>
			public PropertyValueHolder(PropertyValueHolder other, ObjectValues objectValues)
				: this(other._Property, objectValues)
			{
				if (other == null)
					throw new ArgumentNullException();
			}

			public PropertyValue Property 
			{
				get
				{ 
					// A dead read triggers a refetch of all dead tags of the owning object before
					// the value is returned.
					CheckNotDead();
					lock (this)
					{
						return _Property;
					}
				}
				protected set 
				{
					lock (this)
					{
						_Property = value;
					}
				}
			}

			private void CheckNotDead()
			{
				if (!IsDead)
					return;
				_ObjectValues.UpdateDeadProperties();
			}

			#region IEquatable<PropertyValue> Members

			/// <summary>
			/// Two holders are equal when they are the same instance or their PropertyValues
			/// compare equal; UpdateProperty relies on this to decide between revive and replace.
			/// </summary>
			public bool Equals(PropertyValueHolder other)
			{
				if (other == null)
					return false;

				lock (this)
				{
					lock (other)
					{
						if ((object)this == (object)other)
							return true;
				
						if ((object)other == null)
							return false;
						if (!ApplicationServer.Converters.Properties.Equals(other._Property, _Property))
							return false;
					}
				}
				return true;
			}

			public static bool operator !=(PropertyValueHolder a, PropertyValueHolder b)
			{
				return !(a == b);
			}

			/// <summary>
			/// Two nulls are equal, a null and a non-null are not, and otherwise value equality
			/// decides.
			/// </summary>
			public static bool operator ==(PropertyValueHolder a, PropertyValueHolder b)
			{
				if ((object)a == null)
				{
					if ((object)b == null)
						return true;
					return false;
				}
				return a.Equals(b);
			}

			public override int GetHashCode()
			{
				lock (this)
				{
					return _Property.GetHashCode();
				}
			}

			#endregion

			public override bool Equals(object obj)
			{
				return Equals(obj as PropertyValueHolder);
			}

			/// <summary>
			/// Overwrites the value with a fixed error code; this code differs from the one that
			/// Exists treats as present, so Exists is false afterwards.
			/// </summary>
			public void Delete()
			{
				lock (this)
				{
					_Property.SetlErr(unchecked((int)0x8004010F));
				}
			}

			/// <summary>
			/// Non-error values count as existing; an error value counts only when it carries one
			/// specific code.
			/// </summary>
			public bool Exists
			{
				get
				{
					CheckNotDead();
					lock (this)
					{
						if (_Property.Discriminator == DS.ptError.ConstVal)
						{
							if (_Property.GetlErr() == -2147220731)
								return true;
							return false;
						}
					}
					return true;
				}
			}

			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
			}


			#region SetProperty functions

			/// <summary>
			/// Each setter writes into the shared PropertyValue under this holder's lock and leaves
			/// the dead flag unchanged.
			/// </summary>
			internal void SetoidVal(OID value)
			{
				lock (this)
				{
					_Property.SetoidVal(value);
				}
			}

			internal void SetMVoidVal(OID[] value)
			{
				lock (this)
				{
					_Property.SetMVoidVal(value);
				}
			}

			/// <summary>
			/// Goes through the BinaryValue setter, which takes the same lock again; C# locks are
			/// re-entrant.
			/// </summary>
			internal void SetbinVal(byte[] value)
			{
				lock (this)
				{
					this.BinaryValue = value;
				}
			}

			internal void SetMVbinVal(byte[][] value)
			{
				lock (this)
				{
					_Property.SetMVbinVal(value);
				}
			}

			internal void SetstrVal(string value)
			{
				lock (this)
				{
					_Property.SetstrVal(value);
				}
			}

			internal void SetwstrVal(string value)
			{
				lock (this)
				{
					_Property.SetwstrVal(value);
				}
			}

			internal void SetMVstrVal(string[] value)
			{
				lock (this)
				{
					_Property.SetMVstrVal(value);
				}
			}

			internal void SetMVwstrVal(string[] value)
			{
				lock (this)
				{
					_Property.SetMVwstrVal(value);
				}
			}

			internal void SetiVal(short value)
			{
				lock (this)
				{
					_Property.SetiVal(value);
				}
			}

			internal void SetMViVal(short[] value)
			{
				lock (this)
				{
					_Property.SetMViVal(value);
				}
			}

			internal void SetlVal(int value)
			{
				lock (this)
				{
					_Property.SetlVal(value);
				}
			}

			internal void SetMVlVal(int[] value)
			{
				lock (this)
				{
					_Property.SetMVlVal(value);
				}
			}

			internal void SetliVal(long value)
			{
				lock (this)
				{
					_Property.SetliVal(value);
				}
			}

			internal void SetMVliVal(long[] value)
			{
				lock (this)
				{
					_Property.SetMVliVal(value);
				}
			}

			internal void SettVal(long value)
			{
				lock (this)
				{
					_Property.SettVal(value);
				}
			}

			internal void SetMVtVal(long[] value)
			{
				lock (this)
				{
					_Property.SetMVtVal(value);
				}
			}

			internal void SetdblVal(double value)
			{
				lock (this)
				{
					_Property.SetdblVal(value);
				}
			}

			internal void SetMVdblVal(double[] value)
			{
				lock (this)
				{
					_Property.SetMVdblVal(value);
				}
			}

			internal void SetfVal(float value)
			{
				lock (this)
				{
					_Property.SetfVal(value);
				}
			}

			internal void SetMVfVal(float[] value)
			{
				lock (this)
				{
					_Property.SetMVfVal(value);
				}
			}

			internal void SetbVal(bool value)
			{
				lock (this)
				{
					_Property.SetbVal(value);
				}
			}

			internal void SetcurVal(long value)
			{
				lock (this)
				{
					_Property.SetcurVal(value);
				}
			}

			internal void SetMVcurVal(long[] value)
			{
				lock (this)
				{
					_Property.SetMVcurVal(value);
				}
			}

			internal void SetlErr(int value)
			{
				lock (this)
				{
					_Property.SetlErr(value);
				}
			}
			#endregion


			/// <summary>
			/// Copies value and dead flag into destValue, so the holder already stored in the cache
			/// takes on this holder's state.
			/// </summary>
			internal void DetachTo(PropertyValueHolder destValue)
			{
				lock (this)
				{
					lock (destValue)
					{
						destValue._Property = _Property;
						destValue._IsDead = _IsDead;
					}
				}
			}

			/// <summary>
			/// Set by invalidation and cleared by a successful refetch.
			/// </summary>
			internal void SetDead(bool dead)
			{
				_IsDead = dead;
			}

			public bool IsDead
			{
				get
				{
					return _IsDead;
				}
			}
			#region ICloneable Members

			/// <summary>
			/// Shares the same PropertyValue and owner; the clone starts with a false dead flag.
			/// </summary>
			public object Clone()
			{
				lock (this)
				{
					return (new PropertyValueHolder(this, _ObjectValues));
				}
			}

			#endregion

			#region Utility Functions

			public byte[] BinaryValue
			{
				get
				{
					lock (this)
					{
						// Reads through Property, so a dead holder refetches first; non-binary
						// values throw InvalidOperationException.
						if (Property.Discriminator != DS.ptBinary.ConstVal)
						{
							throw new InvalidOperationException();
						}
						return Property.GetbinVal();
					}
				}
				set
				{
					lock (this)
					{
						_Property.SetbinVal(value);
					}
				}
			}
			#endregion

		}
	}
	#endregion

}
