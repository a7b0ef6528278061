/*
 * Caches object property values in memory, fills them on demand from another ICacheManager or from
 * the session's object data manager, and invalidates them when server events arrive. Each OID maps
 * through a weak reference to an ObjectValues, and each ObjectValues maps property tags to
 * PropertyValueHolder entries. A cleared entry is only marked dead, and it is read again the next
 * time its Property is fetched, through UpdateDeadProperties and GetProperties. Binary properties
 * can also get a StreamManager that mirrors the value into temp files under a folder unique to
 * this CacheManager, with a separate edit file that is copied back on commit or deleted on
 * rollback. Locks are taken on the CacheManager, on each ObjectValues and on each holder, and
 * Dispose tears all of them down along with the temp folder.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Event = DS.Events;

namespace Dravodor.JalmeZo.ObjectModel.Data.Cache
{
    internal class CacheManager : DisposableMarshalByRefObject, IEventSubscriber, ICacheManager
    {
        /// <summary>
        /// Value of PropertyValue.Discriminator that the code treats as carrying an error code.
        /// GetlErr is read only in that case, and GetObjectsProperties retypes such values as
        /// ptErrorCode.
        /// </summary>
        private const int _ErrorDiscriminator = 10;
        /// <summary>
        /// Discriminator value for which CreateStreamManager writes the bytes held inline by
        /// GetbinVal into the cached file, instead of opening a stream on the data source.
        /// </summary>
        private const int _BinaryDiscriminator = 258;
        /// <summary>
        /// Error code that marks a property as absent. With it, CreateStreamManager builds a
        /// manager without a cached file, and PropertyValueHolder.Delete writes it into the value.
        /// </summary>
        private const int _NotFoundError = -2147221233;
        /// <summary>
        /// Error code that Exists reports as present. CommitStream replaces _NotFoundError with it
        /// once a dirty edit is committed, so the property counts as existing even without an
        /// inline value.
        /// </summary>
        private const int _ExistsError = -2147220731;

        /// <summary>
        /// Read source that is tried first when set. Only the constructor taking another
        /// ICacheManager sets it, and reads fall back to _ObjectDataManager only when it is null.
        /// </summary>
        ICacheManager _RemoteCacheManager;
        IObjectDataManager _ObjectDataManager;
        IEventManager _EventManager;

        /// <summary>
        /// Maps each OID to a weak reference to its ObjectValues, compared with
        /// OID.EqualityComparer. Dispose sets it to null, and _CheckNotDisposed and OnEvent treat
        /// that null as the disposed state.
        /// </summary>
        Dictionary<OID, WeakReference<ObjectValues>> _Properties = new Dictionary<OID, WeakReference<ObjectValues>>(OID.EqualityComparer.Instance
            );
        /// <summary>
        /// GUID text created per instance. It names this instance's subfolder of the temp folder,
        /// so two caches never share stream files.
        /// </summary>
        string _UIID;

        /// <summary>
        /// For each OID, the tags whose next event-driven clear is skipped. The inner dictionary
        /// works as a set, with values always null, and _ClearCachedProperties removes entries as
        /// they are used up.
        /// </summary>
        Dictionary<OID, Dictionary<TPropertyTag, object>> _UnrespondableOnEventsProperties = new Dictionary<OID, Dictionary<TPropertyTag, object>>();
        /// <summary>
        /// Shared by both public constructors. It subscribes to the event manager before anything
        /// can be cached, so OnEvent starts receiving invalidations at once, and it fixes the temp
        /// subfolder name.
        /// </summary>
        private CacheManager(IEventManager eventManager)
        {
            _EventManager = eventManager;

            _EventManager.AddSubscriber(this);
            _UIID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Session-backed cache: reads go to the session's ObjectDataManager, and
        /// _RemoteCacheManager stays null.
        /// </summary>
        public CacheManager(IJalmeZoSession jalmeZoSession) : this(jalmeZoSession.EventManager)
        {
            _ObjectDataManager = jalmeZoSession.ObjectDataManager; 
        }

        /// <summary>
        /// Layered cache: values and binary streams that are not cached yet are requested from
        /// remoteCacheManager, and _ObjectDataManager stays null.
        /// </summary>
        public CacheManager(ICacheManager remoteCacheManager, IEventManager eventManager) : this(eventManager)
        {
            _RemoteCacheManager = remoteCacheManager;
        }

        /// <summary>
        /// Reads one object. The single tag array binds to the overload taking one shared tag list,
        /// because C# prefers the normal form over the params-expanded one. A null list therefore
        /// reads ObjectCategoryOID there.
        /// </summary>
        public ObjectValues GetProperties(OID oid, params TPropertyTag[] tags)
        {
            _CheckNotDisposed();
            return GetProperties(new OID[] { oid }, tags)[0];
        }

        /// <summary>
        /// Variant with a separate tag list per object, where tags[i] belongs to oids[i]. The
        /// result is aligned with oids and holds the cached ObjectValues instances, which are
        /// filled in place where a read was needed.
        /// </summary>
        public ObjectValues[] GetProperties(OID[] oids, params TPropertyTag[][] tags)
        {
            if (oids == null)
                throw new ArgumentNullException("oids");
            if (tags == null)
                throw new ArgumentNullException("tags");
            if (tags.Length != oids.Length)
                throw new ArgumentException("tags.Length != oids.Length");

            // These three lists stay index-aligned. Entry k names the result slot, the OID and the
            // tags for row k of the batched read, so reply row k can be written back to
            // result[objectIndexes[k]].
            List<OID> oidsToRead = new List<OID>(oids.Length);
            List<int> objectIndexes = new List<int>(oids.Length);

            List<TPropertyTag[]> tagsToRead = new List<TPropertyTag[]>(tags.Length);
            ObjectValues[] result = new ObjectValues[oids.Length];

            for (int i = 0; i < oids.Length; ++i)
            {
                bool wasCreated;
                // A new or recreated ObjectValues has nothing cached, so every requested tag of
                // that object is read.
                ObjectValues objectValues = _GetORCreateObjectValues(oids[i], out wasCreated);
                result[i] = objectValues;

                if (wasCreated)
                {
                    objectIndexes.Add(i);
                    oidsToRead.Add(oids[i]);
                    tagsToRead.Add(tags[i]);
                }
                else
                {
                    // Only tags with no holder at all are reread here. A holder that exists but is
                    // dead is left alone and reloads itself when its Property is next read.
                    // Example: tags [A,B,C], with B never cached and C dead, give a read of [B]
                    // only.
                    List<TPropertyTag> tagsToRedifine = new List<TPropertyTag>(tags[i].Length);
                    List<ObjectValues.PropertyValueHolder> values = objectValues.GetProperties(tags[i]);
                    for (int j = 0; j < values.Count; ++j)
                        if (values[j] == null)
                            tagsToRedifine.Add(tags[i][j]);
                    if (tagsToRedifine.Count != 0)
                    {
                        objectIndexes.Add(i);
                        oidsToRead.Add(oids[i]);

                        tagsToRead.Add(tagsToRedifine.ToArray());
                    }
                }
            }
            // All reads go out in one batched call. Example: for oids [X,Y,Z] where only Y needs
            // reading, objectIndexes is [1] and reply row 0 is stored into result[1].
            if (oidsToRead.Count != 0)
            {
                ObjectProperty[][] readedProperties = null;
                // The remote cache takes priority. If neither source is set, the read stays null
                // and the call throws InvalidOperationException, and the ObjectValues created
                // above remain in the cache without values.
                if (_RemoteCacheManager != null)
                    readedProperties = _RemoteCacheManager.GetObjectsProperties(oidsToRead.ToArray(), tagsToRead.ToArray());
                else if (_ObjectDataManager != null)
                    readedProperties = _ObjectDataManager.GetProperties(oidsToRead.ToArray(), tagsToRead.ToArray());
                if (readedProperties == null)
                    throw new InvalidOperationException();

                for (int i = 0; i < readedProperties.Length; ++i)
                {
                    result[objectIndexes[i]].UpdateProperties(readedProperties[i], tagsToRead[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns, as a set keyed by tag with null values, the tags that are missing or dead in at
        /// least one cached live object. OIDs not in the cache, or whose ObjectValues is gone, are
        /// skipped and add nothing. Example: with tags [A,B], object 1 has A dead and object 2
        /// lacks B, so {A,B} is returned as soon as it is complete.
        /// </summary>
        public Dictionary<TPropertyTag, object> GetUncachedTagsForObjects(OID[] oids, TPropertyTag[] tags)
        {
            Dictionary<TPropertyTag, object> uncachedTags = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);

            for (int oidIndex = 0; oidIndex < oids.Length; ++oidIndex)
            {

                WeakReference<ObjectValues>  w;
                // Only the dictionary lookup holds the CacheManager lock. The holder checks below
                // run outside it and rely on the per-object lock inside GetProperty.
                lock (this)
                {
                    if (!_Properties.TryGetValue(oids[oidIndex], out w))
                        continue;
                }
                ObjectValues objectValues = w.Target;
                if (objectValues == null)
                    continue;
                
                for (int tagIndex = 0; tagIndex < tags.Length; ++tagIndex)
                {
                    CacheManager.ObjectValues.PropertyValueHolder propertyValueHolder = objectValues.GetProperty(tags[tagIndex]);
                    if (propertyValueHolder == null || propertyValueHolder.IsDead)
                    {
                        uncachedTags[tags[tagIndex]] = null;
                        // Early exit once every tag is known to be uncached. If the input repeats
                        // a tag, the count cannot reach tags.Length, and the loop simply runs to
                        // the end.
                        if (uncachedTags.Count == tags.Length)
                            return uncachedTags;
                    }
                }
            }
            
            return  uncachedTags;
        }

        
        
        /// <summary>
        /// Variant with one tag list for all objects, where null means ObjectCategoryOID only.
        /// Besides refilling missing or dead tags, it sends one shared tag list instead of
        /// per-object lists whenever every object that needs reading needs the same tag positions.
        /// </summary>
        public ObjectValues[] GetProperties(OID[] oids, params TPropertyTag[]  tags)
        {
            if (tags == null)
                tags = new TPropertyTag[] { PropertyTags.ObjectCategoryOID};

            TagFlags defaultFlags = null;
            _CheckNotDisposed();
            ObjectValues[] result = new ObjectValues[oids.Length];

            List<int> objectIndexes = new List<int>(oids.Length);
            List<OID> oidsToRead = new List<OID>(oids.Length);
            List<TPropertyTag[]> tagsToRead = new List<TPropertyTag[]>(oids.Length);

            // Stays true while every object queued so far has the same set of needed tag indices.
            // Once one object differs, it becomes false for good, and later objects no longer fill
            // tagFlags.
            bool someTagsForAllAreDead = true;

            TagFlags deadFlags = null;
            for (int i = 0; i < oids.Length; ++i)
            {
                bool wasCreated;
                ObjectValues objectValues = _GetORCreateObjectValues(oids[i], out wasCreated);
                result[i] = objectValues;
                // Indices into tags that this object needs. It is compared with deadFlags to
                // choose between the shared read and the per-object read.
                TagFlags tagFlags = new TagFlags();
                if (wasCreated)
                {
                    // Every new object needs every tag, so one TagFlags holding indices 0 to
                    // tags.Length-1 is built lazily and reused for all of them.
                    if (defaultFlags == null)
                    {
                        defaultFlags = new TagFlags();
                        for (int j = 0; j < tags.Length; ++j)
                            defaultFlags.Add(j);
                    }
                    tagFlags = defaultFlags;
                    tagsToRead.Add(tags);
                }
                else
                {
                    // Unlike the per-object overload, this one treats dead holders as needing a
                    // read, together with missing ones.
                    List<TPropertyTag> deadTags = new List<TPropertyTag>();
                    for (Int32 j = 0; j < tags.Length; ++j)
                    {
                        ObjectValues.PropertyValueHolder propertyValueHolder = objectValues.GetProperty(tags[j]);
                        if(propertyValueHolder == null || propertyValueHolder.IsDead)
                        {
                            deadTags.Add(tags[j]);

                            if (someTagsForAllAreDead)
                                tagFlags.Add(j);
                        }
                    }
                    // An object whose requested tags are all live is not queued, so it takes no
                    // part in the shared-list decision.
                    if (deadTags.Count == 0)
                        continue;
                    tagsToRead.Add(deadTags.ToArray());
                }

                // Example with tags [A,B,C]: a new object has flags {0,1,2}, and a cached object
                // with only B dead has {1}. If both appear, the flags differ and the per-object
                // read is used. If every queued object has {1}, a single read of [B] covers all of
                // them.
                if (someTagsForAllAreDead)
                {
                    if (deadFlags == null)
                        deadFlags = tagFlags;
                    else if (!deadFlags.Equals(tagFlags))
                        someTagsForAllAreDead = false;
                }

                objectIndexes.Add(i);
                oidsToRead.Add(oids[i]);


            }

            if(oidsToRead.Count!=0)
            {
                ObjectProperty[][] values = null;
                // Per-object read: row k of tagsToRead matches oidsToRead[k], as in the other
                // overload.
                if (!someTagsForAllAreDead)
                {
                    
                    if (_RemoteCacheManager != null)
                        values = _RemoteCacheManager.GetObjectsProperties(oidsToRead.ToArray(), tagsToRead.ToArray());
                    else if (_ObjectDataManager != null)
                        values = _ObjectDataManager.GetProperties(oidsToRead.ToArray(), tagsToRead.ToArray());

                    if (values == null)
                        throw new InvalidOperationException();

                    for (int j = 0; j < values.Length; ++j)
                    {
                        result[objectIndexes[j]].UpdateProperties(values[j], tagsToRead[j]);
                    }
                }
                else
                {
                    // Every queued object needs the same positions, so each one's tag list equals
                    // tagsToRead[0]. That list is sent once for all OIDs and is used to store
                    // every reply row.
                    TPropertyTag[] readTags = tagsToRead[0];
                    if (_RemoteCacheManager != null)
                        values = _RemoteCacheManager.GetObjectsProperties(oidsToRead.ToArray(), readTags);
                    else if (_ObjectDataManager != null)
                        values = _ObjectDataManager.GetProperties(oidsToRead.ToArray(), readTags);


                    if (values == null)
                        throw new InvalidOperationException();

                    for (int j = 0; j < values.Length; ++j)
                    {
                        result[objectIndexes[j]].UpdateProperties(values[j], readTags);
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Returns the cached ObjectValues for the OID. A new one is created when there is no entry
        /// or when the stored reference's Target is null, and wasCreated reports both cases. The
        /// size check runs first inside the same lock, which is reentrant, so the size-based
        /// invalidation and the lookup happen as one step.
        /// </summary>
        private ObjectValues _GetORCreateObjectValues(OID objectOID, out bool wasCreated)
        {
            lock (this)
            {
                wasCreated = false;
                _CheckCacheSizeAndClear();
                WeakReference<ObjectValues> weakReference;
                if (!_Properties.TryGetValue(objectOID, out weakReference))
                {
                    wasCreated = true;
                    ObjectValues objectValues = new ObjectValues(this, objectOID);
                    _Properties[objectOID] = weakReference = new WeakReference<ObjectValues>(objectValues);
                    return objectValues;
                }
                ObjectValues result = weakReference.Target;
                if (result == null)
                {
                    wasCreated = true;
                    // The existing reference is reused with a fresh ObjectValues, so bringing back
                    // a collected object does not change the dictionary count.
                    result = weakReference.Target = new ObjectValues(this, objectOID);
                }

                return result;
            }
        }

        private void _CheckCacheSizeAndClear()
        {
            lock (this)
            {
                // Once 5000 objects are tracked, the cached values of every live object are
                // marked dead, so they are read again on next use. The dictionary entries and
                // weak references are kept, so the count itself does not go down here.
                if (_Properties.Count < 5000)
                    return;
                // Holders are marked dead rather than removed. References that callers hold stay
                // valid and refresh themselves on their next Property read.
                foreach(KeyValuePair<OID, WeakReference<ObjectValues>> pair in _Properties)
                {
                    ObjectValues objectValues = pair.Value.Target;
                    if (objectValues != null)
                        objectValues.ClearAllProperties();
                }
            }
        }

        /// <summary>
        /// Invalidates cached tags of one object after an event, and null or empty tags invalidate
        /// all of its properties. Nothing happens when the object is not cached or its ObjectValues
        /// is gone, because a later read then creates a fresh one anyway.
        /// </summary>
        private void _ClearCachedProperties(OID oid, params TPropertyTag[] tags)
        {

            WeakReference<ObjectValues> weakReference;
            ObjectValues objectValues;
            lock (this)
            {
                if (!_Properties.TryGetValue(oid, out weakReference))
                    return;
                objectValues = weakReference.Target;
                if (objectValues == null)
                    return;

            }

            Dictionary<TPropertyTag, object> unrespondableTags;
            bool exempted = false;
            // Exemptions apply only to explicit tag lists. An event that clears all properties
            // ignores them and leaves the registered tags in place for the next event.
            lock (this)
            {
                if(tags != null && tags.Length != 0
                    && _UnrespondableOnEventsProperties.TryGetValue(oid, out unrespondableTags))
                {
                    objectValues.ClearPropertiesExceptSome(unrespondableTags, tags);
                    // Once every exempted tag has been spared, the OID entry is dropped, so later
                    // events clear that object normally.
                    if (unrespondableTags.Count == 0)
                        _UnrespondableOnEventsProperties.Remove(oid);
                    exempted = true;
                }
            }
            if (!exempted)
                objectValues.ClearProperties(tags);
        }

        /// <summary>
        /// Registers a tag of an object so that its next invalidation by an event is skipped once.
        /// Registering the same tag twice still spares it only once, because the set holds it a
        /// single time.
        /// </summary>
        public void AddUnrespondableToEventTag(OID oid, TPropertyTag tag)
        {
            _CheckNotDisposed();
            Dictionary<TPropertyTag, object> tags;
            lock (this)
            {
                if (!_UnrespondableOnEventsProperties.TryGetValue(oid, out tags))
                    _UnrespondableOnEventsProperties[oid] = tags = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
                tags[tag] = null;
            }
        }

        /// <summary>
        /// Maps each handled event type to the cached properties it affects and marks those dead.
        /// Child events clear the container tag on the parent, and child creation and removal also
        /// clear every property of the child. Group and user events clear the actors dictionary
        /// container, a group's membership container or the agent's own properties. Lock-related
        /// events clear LockOwner and the locked-object hierarchy. Event types without a case leave
        /// the cache unchanged.
        /// </summary>
        public  void OnEvent(Event._Event[] events)
        {
            // A disposed cache returns here without doing anything, so notifications that arrive
            // after Dispose are ignored.
            lock (this)
            {
                if (_Properties == null)
                    return;
            }

            for (int i = 0; i < events.Length; ++i)
            {
                // Each event runs in its own try. An exception while reading one event's data or
                // clearing its properties is swallowed, and the remaining events in the batch are
                // still processed.
                try
                {
                    switch (events[i].Info.Discriminator)
                    {
                        case Event.EventTypeEnum.esChildCopied:
                            {
                                Event.ChildCopied eventValue = events[i].Info.GetaChildCopied();
                                _ClearCachedProperties(eventValue.DestinationParentObjectId, eventValue.NewParentContainerPropertyTag);
                            }
                            break;
                        case Event.EventTypeEnum.esChildCreated:
                            {
                                Event.ChildCreated eventValue = events[i].Info.GetaChildCreated();
                                _ClearCachedProperties(eventValue.ParentObjectId, eventValue.ContainerPropertyTag);
                                _ClearCachedProperties(eventValue.ObjectId);
                            }
                            break;
                        case Event.EventTypeEnum.esChildMoved:
                            {
                                Event.ChildMoved eventValue = events[i].Info.GetaChildMovedTo();
                                _ClearCachedProperties(eventValue.SourceParentObjectId, eventValue.OldParentContainerPropertyTag);
                                // A move affects both containers: the old parent loses the child
                                // and the new parent gains it.
                                _ClearCachedProperties(eventValue.DestinationParentObjectId, eventValue.NewParentContainerPropertyTag);
                            }
                            break;
                        case Event.EventTypeEnum.esChildRefCopied:
                            {
                                Event.ChildRefCopied eventValue = events[i].Info.GetaChildRefCopied();
                                _ClearCachedProperties(eventValue.DestinationParentObjectId, eventValue.NewParentContainerPropertyTag);
                            }
                            break;
                        case Event.EventTypeEnum.esChildRefDeleted:
                            {
                                Event.ChildRefDeleted eventValue = events[i].Info.GetaChildRefDeleted();
                                _ClearCachedProperties(eventValue.ParentObjectId, eventValue.ContainerPropertyTag);
                            }
                            break;
                        case Event.EventTypeEnum.esChildRemoved:
                            {
                                Event.ChildRemoved eventValue = events[i].Info.GetaChildRemoved();
                                _ClearCachedProperties(eventValue.ParentObjectId, eventValue.ContainerPropertyTag);
                                _ClearCachedProperties(eventValue.ObjectId);
                            }
                            break;
                        case Event.EventTypeEnum.esGroupChildGroupAdded:
                            {
                                Event.GroupChildGroupAdded eventValue = events[i].Info.GetaGroupChildGroupAdded();
                                _ClearCachedProperties(eventValue.ParentGroupInfo.AgentId, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.GroupContainer);
                            }
                            break;
                        case Event.EventTypeEnum.esGroupChildGroupRemoved:
                            {
                                Event.GroupChildGroupRemoved eventValue = events[i].Info.GetaGroupChildGroupRemoved();
                                _ClearCachedProperties(eventValue.ParentGroupInfo.AgentId, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.GroupContainer);
                            }
                            break;
                        case Event.EventTypeEnum.esGroupChildUserAdded:
                            {
                                Event.GroupChildUserAdded eventValue = events[i].Info.GetaGroupChildUserAdded();
                                _ClearCachedProperties(eventValue.ParentGroupInfo.AgentId, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer);
                            }
                            break;
                        case Event.EventTypeEnum.esGroupChildUserRemoved:
                            {
                                Event.GroupChildUserRemoved eventValue = events[i].Info.GetaGroupChildUserRemoved();
                                _ClearCachedProperties(eventValue.ParentGroupInfo.AgentId, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer);
                            }
                            break;
                        case Event.EventTypeEnum.esGroupCreated:
                            {
                                Event.GroupCreated eventValue = events[i].Info.GetaGroupCreated();
                                _ClearCachedProperties(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.GroupContainer);
                                _ClearCachedProperties(eventValue.GroupInfo.AgentId);
                            }
                            break;
                        case Event.EventTypeEnum.esGroupModified:
                            {
                                Event.GroupModified eventValue = events[i].Info.GetaGroupModified();
                                // AffectedProperties is passed as the tag list, so an empty list
                                // invalidates every property of the group.
                                _ClearCachedProperties(eventValue.GroupInfo.AgentId, eventValue.AffectedProperties);
                            }
                            break;
                        case Event.EventTypeEnum.esGroupRemoved:
                            {
                                Event.GroupRemoved eventValue = events[i].Info.GetaGroupRemoved();
                                _ClearCachedProperties(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.GroupContainer);
                                _ClearCachedProperties(eventValue.GroupInfo.AgentId);
                            }
                            break;

                        case Event.EventTypeEnum.esObjectModificationFinished:
                            {
                                Event.ObjectModificationFinished eventValue = events[i].Info.GetaObjectModificationFinished();
                                // Starting and finishing a modification both change lock state.
                                // Each clears the object's LockOwner and the hierarchy kept on the
                                // locked-object dictionary.
                                _ClearCachedProperties(eventValue.AffectedObjectId, PropertyTags.LockOwner);
                                _ClearCachedProperties(Objects.LockedObjectDictionaryOID, PropertyTags.LockedObjectHierarchy);
                            }
                            break;
                        case Event.EventTypeEnum.esObjectModificationStarted:
                            {
                                Event.ObjectModificationStarted eventValue = events[i].Info.GetaObjectModificationStarted();

                                _ClearCachedProperties(eventValue.AffectedObjectId, PropertyTags.LockOwner);
                                _ClearCachedProperties(Objects.LockedObjectDictionaryOID, PropertyTags.LockedObjectHierarchy);
                            }
                            break;
                        case Event.EventTypeEnum.esObjectModified:
                            {
                                Event.ObjectModified eventValue = events[i].Info.GetaObjectModified();
                                // Clears only the listed tags and honours any exemptions
                                // registered through AddUnrespondableToEventTag for this object.
                                _ClearCachedProperties(eventValue.ObjectId, eventValue.ObjectPropertyTags);
                            }
                            break;
                        case Event.EventTypeEnum.esObjectOwnerChanged:
                            {
                                Event.ObjectOwnerChanged eventValue = events[i].Info.GetaObjectOwnerChanged();

                                _ClearCachedProperties(eventValue.AffectedObjectId, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID);
                            }
                            break;
                        case Event.EventTypeEnum.esObjectParentChanged:
                            {
                                Event.ObjectParentChanged eventValue = events[i].Info.GetaObjectParentChanged();

                                _ClearCachedProperties(eventValue.AffectedObjectId, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID);
                            }
                            break;
                        case Event.EventTypeEnum.esUserCreated:
                            {
                                Event.UserCreated eventValue = events[i].Info.GetaUserCreated();
                                _ClearCachedProperties(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer);
                                _ClearCachedProperties(eventValue.UserInfo.AgentId);
                            }
                            break;
                        case Event.EventTypeEnum.esUserModified:
                            {
                                Event.UserModified eventValue = events[i].Info.GetaUserModified();
                                _ClearCachedProperties(eventValue.UserInfo.AgentId, eventValue.AffectedProperties);
                            }
                            break;
                        case Event.EventTypeEnum.esUserRemoved:
                            {
                                Event.UserRemoved eventValue = events[i].Info.GetaUserRemoved();
                                _ClearCachedProperties(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer);
                                _ClearCachedProperties(eventValue.UserInfo.AgentId);
                            }
                            break;

                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Gives a binary property a StreamManager backed by temp files, creating the ObjectValues
        /// and an empty holder if needed. The holder stored in the cache owns the manager. If the
        /// caller passed a different holder, that holder gets a second manager sharing the same
        /// cached stream through AllocateStreamManager.
        /// </summary>
        public void CreateStreamManager(OID oid, TPropertyTag tag, ObjectValues.PropertyValueHolder propertyValueHolder, Boolean prereadData)
        {
            _CheckNotDisposed();
            // The MU flag is stripped before the check, so a tag typed as binary with that flag
            // set also passes.
            if (PropertyTag.TypeRemoveMUFlag(tag.Type) != PropertyTag.ptBinary)
                throw new ArgumentException("tag.Type != ptBinary");

            bool objectWasCreated;
            ObjectValues objectValues = _GetORCreateObjectValues(oid, out objectWasCreated);
            
            ObjectValues.PropertyValueHolder propertyValue = objectValues.GetProperty(tag);
            if (propertyValue == null)
            {
                // A holder with a default PropertyValue is stored for a tag that was never read.
                // UpdateProperty adds it as is, because the tag has no entry yet.
                propertyValue = new ObjectValues.PropertyValueHolder(new PropertyValue(), objectValues);
                objectValues.UpdateProperty(propertyValue, tag);
            }

            if (!propertyValue.StreamManagerCreated)
            {
                // The property counts as existing unless its value is the not-found error. When it
                // exists, the manager opens the cached file for writing and returns that stream.
                // Otherwise the stream is null and no file is created yet.
                bool propertyExist = !(propertyValue.Property.Discriminator == _ErrorDiscriminator
                    && propertyValue.Property.GetlErr() == _NotFoundError);
                Stream stream = propertyValue.CreateStreamManager(oid, tag, _TempPath, propertyExist);

                if (propertyExist)
                {
                    if (prereadData)
                    {
                        try
                        {
                            // A value that is already held inline is written straight to the file,
                            // and the file length is set to exactly the data length. Otherwise the
                            // content is copied from the data manager's read stream, or from the
                            // first stream the remote cache opens.
                            if (propertyValue.Property.Discriminator == _BinaryDiscriminator)
                            {
                                byte[] data = propertyValue.Property.GetbinVal();
                                stream.Write(data, 0, data.Length);
                                stream.SetLength(data.Length);
                            }
                            else
                            {
                                if (_ObjectDataManager != null)
                                    using(Stream objectStream = _ObjectDataManager.UpdateBinaryStream(oid, tag, BinaryStreamAccessMode.bsamRead))
                                        StreamCopy.Perform(objectStream, stream);
                                else
                                    using (Stream objectStream = _RemoteCacheManager.OpenStreamsOnRead(new OID[] { oid }, tag)[0])
                                        StreamCopy.Perform(objectStream, stream);
                            }
                        }
                        catch
                        {
                            // After a failed copy the half-filled manager is removed. The next
                            // call then starts over instead of finding a manager with incomplete
                            // data.
                            propertyValue.RemoveStreamManager();
                            throw;
                        }
                    }
                }
            }
            // Sharing happens only when the caller's holder has no manager and is not the cached
            // holder itself. OpenStreamsOnRead normally passes the cached holder, so it skips this
            // step.
            if (!propertyValueHolder.StreamManagerCreated
                && !object.ReferenceEquals(propertyValue, propertyValueHolder))
                propertyValueHolder.AllocateStreamManager(propertyValue);
        }

        /// <summary>
        /// Folder under the system temp path that all instances share. _TempPath appends this
        /// instance's _UIID, so each cache writes to its own subfolder.
        /// </summary>
        private string _FDOMFolder
        {
            get { return System.IO.Path.GetTempPath() + @"FDOM\"; }
        }
        private string _TempPath
        {
            get { return _FDOMFolder + _UIID + @"\"; }
        }


        /// <summary>
        /// Only the disposing path does any work. Every live ObjectValues is disposed, which
        /// removes its holders' stream managers and their files, and then the fields are nulled so
        /// _CheckNotDisposed throws from then on. A second call fails that first check, and the
        /// exception is swallowed like any other here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
                try
                {
                    _CheckNotDisposed();
                    _EventManager.RemoveSubscriber(this);

                    lock (this)
                    {
                        if (_Properties != null)
                        {
                            foreach (var pair in _Properties)
                            {
                                ObjectValues  objectValues = pair.Value.Target;
                                if (objectValues != null)
                                    objectValues.Dispose();
                            }
                            _Properties.Clear();
                        }

                        _Properties = null;
                        _EventManager = null;
                        _ObjectDataManager = null;
                        _UnrespondableOnEventsProperties = null;

                        // Only this instance's subfolder of the FDOM folder is deleted here.
                        Directory.Delete(_TempPath, true);
                    }
                }
                catch
                {
                }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposal is signalled by _Properties being null. Only some public methods call this
        /// check.
        /// </summary>
        private void _CheckNotDisposed()
        {
            
            if (_Properties == null)
                throw new ObjectDisposedException(this.ToString());
        }

        #region ICacheManager Members


        /// <summary>
        /// Invalidates in the same way an event does, exemptions included. Null or empty tags mark
        /// every property dead.
        /// </summary>
        public void ResetProperties(OID objectOID, params TPropertyTag[]  propertyTags)
        {
            _ClearCachedProperties(objectOID, propertyTags);
        }


        public void UpdateProperties(OID objectOID, ObjectProperty[] properties)
        {
            OID[] oids = new OID[1] { objectOID };
            UpdateProperties(oids, new ObjectProperty[1][] { properties });
        }

        /// <summary>
        /// Pushes known values into objects that are already cached and live, and OIDs not in the
        /// cache are ignored rather than added. The tags come from each ObjectProperty itself, and
        /// the whole loop runs under the CacheManager lock.
        /// </summary>
        public void UpdateProperties(OID[] objectOIDs, ObjectProperty[][] properties)
        {
            if (objectOIDs == null)
                throw new ArgumentNullException("objectOIDs");
            if (properties == null)
                throw new ArgumentNullException("objectOIDs");

            lock (this)
            {
                for (Int32 i = 0; i < objectOIDs.Length; ++i)
                {
                    WeakReference<ObjectValues> weakReference;
                    if(_Properties.TryGetValue(objectOIDs[i], out weakReference))
                    {
                        ObjectValues objectValues = weakReference.Target;
                        if(objectValues != null)
                        {
                            TPropertyTag[] tags = new TPropertyTag[properties[i].Length];
                            for(Int32 j=0;j<tags.Length;++j)
                            {
                                tags[j] = properties[i][j].PropertyTag;
                            }
                            objectValues.UpdateProperties(properties[i], tags);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the cached holders into ObjectProperty rows, one per OID and tag, in the order
        /// given. Values are read through each holder's Property getter, so dead ones are reloaded
        /// first. An error value gets its tag type changed to ptErrorCode, so the reader can tell
        /// it from a real value.
        /// </summary>
        public ObjectProperty[][] GetObjectsProperties(OID[] objectOIDs, params TPropertyTag[]   propertyTags)
        {
            if (objectOIDs == null)
                throw new ArgumentNullException("objectOIDs");
            if (propertyTags == null)
                throw new ArgumentNullException("propertyTags");

            ObjectValues[] objectValues = GetProperties(objectOIDs, propertyTags);

            ObjectProperty[][] result = new ObjectProperty[objectOIDs.Length][];

            for (Int32 i = 0; i < result.Length; ++i)
            {
                result[i] = new ObjectProperty[propertyTags.Length];
                for (Int32 j = 0; j < propertyTags.Length; ++j)
                {
                    objectValues[i].GetProperty(propertyTags[j]);
                    result[i][j].PropertyTag = propertyTags[j];
                    result[i][j].Value = objectValues[i].GetProperty(propertyTags[j]).Property;
                    if (result[i][j].Value.Discriminator == _ErrorDiscriminator)
                        result[i][j].PropertyTag.Type = PropertyTag.ptErrorCode;
                }
            }
            return result;
        }

        /// <summary>
        /// Same conversion with a separate tag list per object, so row i has propertyTags[i].Length
        /// entries.
        /// </summary>
        public ObjectProperty[][] GetObjectsProperties(OID[] objectOIDs, params TPropertyTag[][] propertyTags)
        {
            if (objectOIDs == null)
                throw new ArgumentNullException("objectOIDs");
            if (propertyTags == null)
                throw new ArgumentNullException("propertyTags");

            ObjectValues[] objectValues = GetProperties(objectOIDs, propertyTags);

            ObjectProperty[][] result = new ObjectProperty[objectOIDs.Length][];

            for (Int32 i = 0; i < result.Length; ++i)
            {
                result[i] = new ObjectProperty[propertyTags[i].Length];
                for (Int32 j = 0; j < propertyTags[i].Length; ++j)
                {
                    objectValues[i].GetProperty(propertyTags[i][j]);
                    result[i][j].PropertyTag = propertyTags[i][j];
                    result[i][j].Value = objectValues[i].GetProperty(propertyTags[i][j]).Property;
                    if (result[i][j].Value.Discriminator == _ErrorDiscriminator)
                        result[i][j].PropertyTag.Type = PropertyTag.ptErrorCode;
                }
            }
            return result;
        }


        /// <summary>
        /// Opens read streams on one binary property of many objects, leaving null in the slot of
        /// any object where the property does not exist. The lookup passes the same tag once per
        /// OID. CreateStreamManager builds and prereads a manager only when the holder has none.
        /// </summary>
        public Stream[] OpenStreamsOnRead(OID[] objectOIDs, TPropertyTag propertyTag)
        {
            if (objectOIDs == null)
                throw new ArgumentNullException("objectOIDs");
            TPropertyTag[] tags = new TPropertyTag[objectOIDs.Length];
            Int32 i;
            for (i = 0; i < objectOIDs.Length; ++i)
                tags[i] = propertyTag;

            Stream[] streams = new Stream[objectOIDs.Length];

            ObjectValues[] objectValues = GetProperties(objectOIDs, tags);

            for (i = 0; i < objectOIDs.Length; ++i)
            {
                ObjectValues.PropertyValueHolder ph = objectValues[i].GetProperty(propertyTag);
                if (ph.Exists)
                {
                    if (!ph.StreamIsCreated)
                        CreateStreamManager(objectOIDs[i], propertyTag, ph, true);
                    // Opens a fresh handle on the edit file while an edit is pending, and on the
                    // cached file otherwise, so readers can see edits that are not yet committed.
                    streams[i] = ph.OpenStream(BinaryStreamAccessMode.bsamRead);

                }
            }
            return streams;
        }
        #endregion

        #region StreamManager
        /// <summary>
        /// Mirrors one binary property in two temp files. The cached file holds the last committed
        /// content and stays open as _CachedStream. The edit file, named with a per-manager GUID
        /// postfix, is created by OpenStream for writing. CommitModifiedStream copies the edit into
        /// the cached file, and ForgetWritableStream deletes the edit file.
        /// </summary>
        public class StreamManager : IDisposable
        {

            private const string _FileExtentension = ".tmp";
            string _StreamFileName;



            /// <summary>
            /// A new GUID per StreamManager, copies included, so managers that share a cached file
            /// never share an edit file.
            /// </summary>
            String _WritableStreamFileNamePostfix = "w" + Guid.NewGuid().ToString();
            /// <summary>
            /// Tracks whether committed content exists. _PropertyExist can run ahead of it while an
            /// edit opened with bsamCreate is pending, and it is reset from this field when the
            /// edit is dropped.
            /// </summary>
            bool _CachedPropertyExist;
            bool _PropertyExist;
            Stream _CachedStream;

           
            LocalStream _WritableStream;

            /// <summary>
            /// When the property exists, the cached file is created, truncating any old one, and
            /// kept open. Otherwise no file exists until a commit creates it.
            /// </summary>
            public StreamManager(OID oid, TPropertyTag tag, String path, bool propertyExist)
            {
                _CachedPropertyExist = _PropertyExist = propertyExist;
                _StreamFileName = _ConstructStreamFileName(oid, tag, path);
                
                if(_PropertyExist)
                    _CachedStream = _OpenFile(_CachedStreamFileName, true);
            }

            /// <summary>
            /// The copy shares the other manager's Stream object for the cached file rather than
            /// opening a new handle, and it gets no edit state. StreamManager.Move checks for this
            /// sharing before it releases a target.
            /// </summary>
            public StreamManager(StreamManager other)
            {
                _PropertyExist = _CachedPropertyExist = other._CachedPropertyExist;
                _StreamFileName = other._StreamFileName;
                _CachedStream = other._CachedStream;
            }

            public Stream CachedStream
            {
                get { return _CachedStream; }
            }

            public bool Exists
            {
                get { return _PropertyExist; }
            }

            /// <summary>
            /// Read access opens a separate read-only handle on each call. Write access hands out a
            /// single LocalStream per manager: a second writer gets AccessDenied while that stream
            /// is open, and once it is closed the same LocalStream is reopened rather than
            /// recreated.
            /// </summary>
            public Stream OpenStream(BinaryStreamAccessMode streamAccessMode)
            {
                lock (this)
                {
                    Stream result;
                    switch (streamAccessMode)
                    {
                        case BinaryStreamAccessMode.bsamRead:
                            {
                                if (!_PropertyExist)
                                    throw new InvalidOperationException();
                                if (_WritableStream != null)
                                    return _OpenFile(_WritableStreamFileName, false);
                                else
                                    return _OpenFile(_CachedStreamFileName, false);
                            }
                        case BinaryStreamAccessMode.bsamReadWrite:
                        case BinaryStreamAccessMode.bsamCreate:
                            {
                                // bsamCreate makes the property count as existing even if it did
                                // not, so the edit file can be created. ForgetWritableStream
                                // undoes this when the edit is dropped.
                                if (streamAccessMode == BinaryStreamAccessMode.bsamCreate)
                                    _PropertyExist = true;

                                if (!_PropertyExist)
                                    throw new InvalidOperationException();

                                if (_WritableStream != null)
                                {
                                    if (!_WritableStream.Closed)
                                        throw new AccessDenied();
                                    
                                    _WritableStream.Closed = false;
                                    return _WritableStream;
                                }

                                // The edit file starts as a copy of the committed content, rewound
                                // to the start, so writes change only the copy and the cached file
                                // stays untouched until commit.
                                result = _OpenFile(_WritableStreamFileName, true);
                                if (_CachedStream != null)
                                {
                                    StreamCopy.Perform(_CachedStream, result);
                                    result.Position = 0;
                                }

                                _WritableStream = new LocalStream(result);

                                return _WritableStream;
                            }

                    }
                    // Reached only for access modes other than the three handled above.
                    throw new ArgumentException("streamAccessMode"); 
                }
            }

            public bool WritableStreamIsDirty
            {
                get
                {
                    lock (this)
                    {
                        return _WritableStream != null && _WritableStream.Dirty;
                    }
                }
            }

            public bool WritableStreamIsOpened
            {
                get { lock (this) { return _WritableStream != null && !_WritableStream.Closed; } }
            }

            public bool WritableStreamWasOpened
            {
                get { lock (this) { return _WritableStream != null; } }
            }

            /// <summary>
            /// True when an edit stream exists but no cached stream does, which is the case for a
            /// property that had no committed content when editing began.
            /// </summary>
            public bool WritableStreamIsOpenedForCreate
            {
                get
                {
                    lock (this)
                    {
                        return _CachedStream == null && _WritableStream != null;
                    }
                }
            }

            

            /// <summary>
            /// Drops any pending edit: it closes the LocalStream's underlying stream, deletes the
            /// edit file and restores the existence flag to the committed state. Does nothing when
            /// there is no edit.
            /// </summary>
            public void ForgetWritableStream()
            {
                lock (this)
                {
                    if (_WritableStream != null)
                    {

                        _WritableStream.CloseDownlevelStream();
                        _TryDeleteFile(_WritableStreamFileName);
                        _WritableStream = null;
                        _PropertyExist = _CachedPropertyExist;
                    }
                }
            }

            /// <summary>
            /// Drops the pending edit and then reports the property as absent, including for
            /// content already committed.
            /// </summary>
            public void Delete()
            {
                lock (this)
                {
                    ForgetWritableStream();
                    _PropertyExist = false;
                }
            }

            /// <summary>
            /// Commits only when the edit stream reports itself dirty, so opening for write without
            /// changes leaves the cached file as it was. The edit is copied into the cached stream,
            /// which is opened first if there was no committed content, and then the edit file is
            /// discarded.
            /// </summary>
            public void CommitModifiedStream()
            {
                lock (this)
                {
                    if (!WritableStreamIsDirty)
                        return;
                    if (!WritableStreamWasOpened)
                        throw new InvalidOperationException();

                    _CopyModifiedStreamTo(ref _CachedStream, true);

                    _CachedPropertyExist = _PropertyExist = true;

                    ForgetWritableStream();
                }
            }

            private String _WritableStreamFileName
            {
                get
                {
                    return _StreamFileName + _WritableStreamFileNamePostfix + _FileExtentension;
                }
            }

            private String _CachedStreamFileName
            {
                get
                {
                    return _StreamFileName + _FileExtentension;
                }
            }

            /// <summary>
            /// Copies the pending edit into a caller-supplied stream without committing it.
            /// </summary>
            public void CopyWritableStreamTo(Stream stream)
            {
                lock (this)
                {
                    if (!WritableStreamWasOpened)
                        throw new InvalidOperationException();

                    _CopyModifiedStreamTo(ref stream, false);

                }
            }

            private void _TryDeleteFile(String fileName)
            {
                try
                {
                    if (File.Exists(fileName))
                        File.Delete(fileName);
                }
                catch
                {
                }
            }

            /// <summary>
            /// Closes the cached stream and deletes the cached file, then drops any edit along with
            /// its file.
            /// </summary>
            public void Dispose()
            {
                lock (this)
                {
                    Disposable.TryDisposeAndClear(ref _CachedStream);
                    _TryDeleteFile(_CachedStreamFileName);

                    ForgetWritableStream();
                    _TryDeleteFile(_CachedStreamFileName);
                }
            }

            /// <summary>
            /// Builds the shared base name from the temp path, the OID text, and x followed by the
            /// tag's integer form as 8 upper-case hex digits. Example: a tag whose integer form is
            /// 4106 gives ...x0000100A, and the two file names then append .tmp, or w plus a GUID
            /// plus .tmp.
            /// </summary>
            private static String _ConstructStreamFileName(OID oid, TPropertyTag tag, String path)
            {
                return path +
                       OID.ToString(oid) + String.Format("x{0:X8}", PropertyTag.ToInt32(tag));
            }
            /// <summary>
            /// Writers create or truncate the file and let others read it. Readers open an existing
            /// file and let others read and write it, so read handles can open while a writer's
            /// handle stays open.
            /// </summary>
            private static Stream _OpenFileSimply(string fileName, bool forWrite)
            {
                if (forWrite)
                    return new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                else
                {
                    return new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
            }   

            /// <summary>
            /// If the first open fails, for example because the temp subfolder does not exist yet,
            /// the folder is created and the open is tried once more. A second failure propagates.
            /// </summary>
            private static Stream _OpenFile(string fileName, bool forWrite)
            {
                try
                {
                    return _OpenFileSimply(fileName, forWrite);
                }
                catch
                {
                    _ValidatePath(fileName);
                    return _OpenFileSimply(fileName, forWrite);
                }
            }

            private static void _ValidatePath(string fileName)
            {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    }
                    catch
                    {
                    }
            }

            /// <summary>
            /// Copies the edit content into stream while the LocalStream is marked open, so the
            /// copy works even after the caller closed it. The position and the closed flag are
            /// restored in finally blocks, even when the copy throws. With cachedStream true and no
            /// cached stream yet, the cached file is opened for writing and stored through the ref.
            /// </summary>
            private void _CopyModifiedStreamTo(ref Stream stream, bool cachedStream)
            {

                bool prevClosed = _WritableStream.Closed;
                _WritableStream.Closed = false;

                try
                {
                    long pos;
                    pos = _WritableStream.Position;

                    try
                    {
                        if(cachedStream && stream==null)
                            stream = _OpenFile(_CachedStreamFileName, true);
                        StreamCopy.Perform(_WritableStream, stream);

                    }
                    finally
                    {
                        _WritableStream.Position = pos;
                    }

                }
                finally
                {
                    _WritableStream.Closed = prevClosed;
                }

            }

            /// <summary>
            /// Returns from's manager and sets from to null. The previous target is released first,
            /// as described below, whatever from holds, null included.
            /// </summary>
            internal static StreamManager Move(ref StreamManager from, StreamManager to)
            {
                if(to != null)
                {
                    // Two managers can share a cached stream, because the copy constructor shares
                    // it. When they do, only the target's edit file is dropped, so the stream and
                    // file the source still needs stay open.
                    if (from != null && object.ReferenceEquals(to._CachedStream, from._CachedStream))
                    {
                        to.ForgetWritableStream();
                    }
                    else
                        to.Dispose();
                }
                
                to = from;
                from = null;
                return to;
            }


        }
        #endregion

        #region ObjectValues
        /// <summary>
        /// Cached properties of one object, kept as a map from tag to PropertyValueHolder compared
        /// with PropertyTag.EqualityComparer. New data is copied into the existing holder rather
        /// than replacing it, so a holder that was handed out stays the cache's entry for its tag.
        /// After Dispose, _Values is null and most methods do nothing or return null.
        /// </summary>
        public class ObjectValues : IDisposable
        {
            CacheManager _CacheManager;
            OID _ObjectOID;

            Dictionary<TPropertyTag, PropertyValueHolder> _Values = new
                Dictionary<TPropertyTag, PropertyValueHolder>(PropertyTag.EqualityComparer.Instance);

            public ObjectValues(CacheManager cacheManager, OID objectOID)
            {
                _ObjectOID = objectOID;
                _CacheManager = cacheManager;
            }

            internal OID ObjectOID
            {
                get { return _ObjectOID; }
            }

            internal CacheManager CacheManager
            {
                get { return _CacheManager; }
            }

            /// <summary>
            /// Adds the holder when the tag is new. Otherwise the stored holder is kept: if
            /// newValue equals it, it is just marked live again; if not, newValue's data, dead flag
            /// and stream manager move into it and newValue is disposed. The comparison and the
            /// transfer run outside this object's lock.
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

                // Equals returns false when either side has a dirty edit stream, so in that case a
                // refreshed value always goes through DetachTo.
                if(Object.Equals(oldValue, newValue))
                {
                    oldValue.SetDead(false);
                }
                else
                {
                    newValue.DetachTo(oldValue);
                    newValue.Dispose();
                }
            }

            public PropertyValueHolder GetProperty(TPropertyTag tag)
            {
                lock (this)
                {
                    if (_Values == null)
                        return null;
                    PropertyValueHolder result;
                    if (!_Values.TryGetValue(tag, out result))
                        return null;
                    return result;
                    
                }
            }

            /// <summary>
            /// Snapshot of all entries taken under the lock. The tags and the returned list are
            /// aligned, and tags stays null if the object is disposed.
            /// </summary>
            public List<PropertyValueHolder> GetAllProperties(out TPropertyTag[] tags)
            {
                tags = null;
                lock (this)
                {
                    if (_Values == null)
                        return null;
                    List<TPropertyTag> tagsTemp = new List<TPropertyTag>();
                    List<PropertyValueHolder> propertyValues = new List<PropertyValueHolder>(_Values.Count);
                    foreach (KeyValuePair<TPropertyTag, PropertyValueHolder> pair in _Values)
                    {
                        tagsTemp.Add(pair.Key);
                        propertyValues.Add(pair.Value);
                    }
                    tags = tagsTemp.ToArray();
                    return propertyValues;
                }
            }

            /// <summary>
            /// The result is aligned with tags and holds null for each tag that has no entry. The
            /// per-object GetProperties of the CacheManager uses those nulls to pick which tags to
            /// read.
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
                List<PropertyValueHolder> result = new List<PropertyValueHolder>(tags.Length);
                for (Int32 i = 0; i < tags.Length; ++i)
                {
                    PropertyValueHolder value = null;
                    lock(this)
                    {
                        _Values.TryGetValue(tags[i], out value);
                    }
                    result.Add(value);
                }
                return result;
            }

            public void UpdateProperties(ObjectProperty[] properties, TPropertyTag[] tags)
            {
                if (properties == null)
                    return;
                for (Int32 i = 0; i < properties.Length; ++i)
                {
                    UpdateProperty(properties[i].Value, tags[i]);
                }
            }

            public void UpdateProperty(PropertyValue propertyValue, TPropertyTag tag)
            {
                UpdateProperty(new PropertyValueHolder(propertyValue, this), tag);
            }

            /// <summary>
            /// Removes entries outright, unlike ClearAllProperties, which keeps them and marks them
            /// dead.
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
            public void ClearAllProperties()
            {
                lock (this)
                {
                    if (_Values == null)
                        return;
                    foreach (KeyValuePair<TPropertyTag, PropertyValueHolder> pair in _Values)
                    {
                        pair.Value.SetDead(true);
                    }
                }
            }
            /// <summary>
            /// Null or empty tags mean every property.
            /// </summary>
            public void ClearProperties(params TPropertyTag[]  tags)
            {
                if (tags == null || tags.Length == 0)
                    ClearAllProperties();
                else
                {
                    for (Int32 i = 0; i < tags.Length; ++i)
                        _ClearProperty(tags[i]);
                }
            }

            private void _ClearProperty(TPropertyTag tag)
            {
                _ClearProperty(tag, true);
            }

            /// <summary>
            /// Marks the holder dead, then repeats once for the other string width of the same tag,
            /// because a value may be cached under either ptString or ptWString. Passing
            /// checkStringTag false on the repeat stops it from switching back. Example: a
            /// ptWString tag with other flag bits becomes a ptString tag with the same flags, and
            /// both entries are cleared.
            /// </summary>
            private void _ClearProperty(TPropertyTag tag, bool checkStringTag)
            {
                PropertyValueHolder pvh;
                lock (this)
                {
                    if (_Values == null)
                        return;
                    _Values.TryGetValue(tag, out pvh);
                }
                if (pvh != null)
                    pvh.SetDead(true);
                if (!checkStringTag)
                    return;
                switch (PropertyTag.TypeRemoveFlags(tag.Type))
                {
                    case PropertyTag.ptString:
                        tag.Type = (short)((tag.Type & ~PropertyTag.ptString) | PropertyTag.ptWString);
                        break;
                    case PropertyTag.ptWString:
                        tag.Type = (short)((tag.Type & ~PropertyTag.ptWString) | PropertyTag.ptString);
                        break;
                    default:
                        return;
                }
                _ClearProperty(tag, false);
            }

            /// <summary>
            /// Each tag found in unrespondableTags is spared once and removed from that set, and
            /// the rest are cleared. Example: set {A} with tags [A,B] clears B, keeps A and leaves
            /// the set empty. The caller passes its own dictionary, so it sees the removal.
            /// </summary>
            public void ClearPropertiesExceptSome(Dictionary<TPropertyTag, object> unrespondableTags, params TPropertyTag[] tags)
            {
                if (tags == null)
                    return;
                for (Int32 i = 0; i < tags.Length; ++i)
                {
                    if (unrespondableTags.ContainsKey(tags[i]))
                        unrespondableTags.Remove(tags[i]);
                    else
                        _ClearProperty(tags[i]);
                }
            }

            /// <summary>
            /// Disposes every holder, which removes their stream managers, and then nulls _Values
            /// so later calls on this object do nothing.
            /// </summary>
            public void Dispose()
            {
                if (_Values == null)
                    return;
                lock (this)
                {
                    foreach (KeyValuePair<TPropertyTag, PropertyValueHolder> pair in _Values)
                        pair.Value.Dispose();
                    _Values = null;
                }
            }

            private void _CheckNotDisposed()
            {
                lock (this)
                {
                    if(_Values == null)
                        throw new ObjectDisposedException(ToString());
                }
            }

            /// <summary>
            /// Called when a dead holder's value is needed. The map is copied under the lock so the
            /// scan runs without it. All dead tags are reloaded in one CacheManager.GetProperties
            /// call, which writes the new values back through UpdateProperties and revives the
            /// holders.
            /// </summary>
            internal void UpdateDeadProperties()
            {
                Dictionary<TPropertyTag, PropertyValueHolder> localValues;
                List<TPropertyTag> tags;

                lock (this)
                {
                    if (_Values == null)
                        return;
                    localValues = new Dictionary<TPropertyTag, PropertyValueHolder>(_Values);
                }
                tags = new List<TPropertyTag>(localValues.Count);
                foreach (KeyValuePair<TPropertyTag, PropertyValueHolder> pair in localValues)
                {
                    if (pair.Value.IsDead)
                        tags.Add(pair.Key);
                }
                if (tags.Count == 0)
                    return;
                _CacheManager.GetProperties(_ObjectOID, tags.ToArray());
            }

            /// <summary>
            /// Holds one cached PropertyValue and an optional StreamManager. A dead holder keeps
            /// its old value, but Property, Exists and CreateStreamManager first reload the owning
            /// object's dead tags.
            /// </summary>
            internal class PropertyValueHolder : MarshalByRefObject, IPropertyValueHolder, IEquatable<PropertyValueHolder>, ICloneable, IDisposable
            {
                private ObjectValues _ObjectValues;
                private PropertyValue _Property;
                private StreamManager _StreamManager;

                public PropertyValueHolder(PropertyValue property, ObjectValues objectValues)
                {
                    lock (this)
                    {
                        _Property = property;

                    }
                    _ObjectValues = objectValues;
                }
                /// <summary>
                /// Builds a copy that shares the other holder's cached stream through the
                /// StreamManager copy constructor; Clone uses it.
                /// </summary>
                public PropertyValueHolder(PropertyValueHolder other, ObjectValues objectValues)
                    :this(other._Property, objectValues)
                {
                    if (other == null)
                        throw new ArgumentNullException();
                    lock(this)
                    {
                        lock(other)
                        {
                            if (other._StreamManager != null)
                                _StreamManager = new StreamManager(other._StreamManager);
                        }
                    }
                }

                /// <summary>
                /// Reading runs CheckNotDead first, so a dead holder returns the refreshed value.
                /// </summary>
                public PropertyValue Property
                {
                    get
                    {
                        CheckNotDead();
                        PropertyValue result;
                        lock (this)
                        {
                            result = _Property;
                        }
                        return result;
                    }
                    protected set
                    {
                        lock (this)
                        {
                            this._Property = value;
                        }
                    }
                }
                private bool _IsDead = false; 
                private void CheckNotDead()
                {
                    if (!IsDead)
                        return;
                    _ObjectValues.UpdateDeadProperties();
                }

                public bool StreamManagerCreated
                {
                    get { lock (this) { return _StreamManager != null; } }
                }

                public bool WritableStreamIsOpened
                {
                    get { lock (this) { return (_StreamManager != null && _StreamManager.WritableStreamIsOpened); } }
                }

                public void RemoveStreamManager()
                {
                    lock (this)
                    {
                        if(_StreamManager != null)
                            Disposable.TryDisposeAndClear(ref _StreamManager);
                        
                    }
                }

                public void ForgetWritableStream()
                {
                    lock (this)
                    {
                        if (_StreamManager != null)
                            _StreamManager.ForgetWritableStream();
                    }
                }

                public Stream OpenStream(BinaryStreamAccessMode streamAccessMode)
                {
                    Stream result;
                    lock (this)
                    {
                        if (_StreamManager == null)
                            throw new InvalidOperationException();
                        result = _StreamManager.OpenStream(streamAccessMode);
                    }
                    return result;
                }

                /// <summary>
                /// Two holders match when they are the same instance, or when neither has a dirty
                /// edit stream and Properties.Equals reports equal values. Both locks are taken,
                /// this holder's first.
                /// </summary>
                public bool Equals(PropertyValueHolder other)
                {
                    if (other == null)
                        return false;
                    
                    lock (this)
                    {
                        lock (other)
                        {
                            if (object.ReferenceEquals(this, other))
                                return true;
                            if (object.ReferenceEquals(other, null))
                                return false;
                            if (_StreamManager != null && _StreamManager.WritableStreamIsDirty )
                                return false;
                            if (other._StreamManager != null && other._StreamManager.WritableStreamIsDirty )
                                return false;
                            if (!Properties.Equals(other._Property, _Property))
                                return false;
                            

                            return true;
                        }
                    }
                }

                public static bool operator !=(PropertyValueHolder a, PropertyValueHolder b)
                {
                    return !(a == b);
                }
                /// <summary>
                /// Handles null on the left and then defers to Equals, so two nulls are equal and
                /// null never equals an instance.
                /// </summary>
                public static bool operator ==(PropertyValueHolder a, PropertyValueHolder b)
                {
                    if (object.ReferenceEquals(a, null))
                    {
                        if (object.ReferenceEquals(b, null))
                            return true;
                        return false;
                    }
                    return a.Equals(b);
                }
                public override int GetHashCode()
                {
                    int value;
                    lock (this)
                    {
                        value = _Property.GetHashCode();
                    }
                    return value;
                }
                public override bool Equals(object obj)
                {
                    return Equals(obj as PropertyValueHolder);
                }

                /// <summary>
                /// Fails if a manager already exists. The returned stream is the cached file
                /// stream, or null when propertyExist is false.
                /// </summary>
                public Stream CreateStreamManager(OID oid, TPropertyTag tag, String path, bool propertyExist)
                {
                    CheckNotDead();
                    Stream result;

                    lock (this)
                    {
                        if (StreamManagerCreated)
                            throw new InvalidOperationException();

                        _StreamManager = new StreamManager(oid, tag, path, propertyExist);

                        result = _StreamManager.CachedStream;
                    }
                    return result;
                }

                /// <summary>
                /// Marks the property as absent: any stream manager drops its edit and reports not
                /// existing, and the value becomes the not-found error.
                /// </summary>
                public void Delete()
                {
                    lock (this)
                    {
                        if (_StreamManager != null)
                            _StreamManager.Delete();
                        _Property.SetlErr(_NotFoundError);
                    }
                }

                /// <summary>
                /// A non-error value always exists. For an error value, the exists code counts as
                /// present; otherwise the stream manager decides, and it reports true after an edit
                /// opened with bsamCreate.
                /// </summary>
                public bool Exists
                {
                    get
                    {
                        CheckNotDead();

                        lock (this)
                        {
                            if (_Property.Discriminator == _ErrorDiscriminator)
                            {
                                if(_Property.GetlErr() == _ExistsError)
                                    return true;
                                if (_StreamManager != null)
                                    return _StreamManager.Exists;

                                return false;
                            }
                            else
                                return true;
                        }
                    }
                }

                public bool DirtyStream
                {
                    get
                    {
                        lock (this)
                        {
                            return _StreamManager != null && _StreamManager.WritableStreamIsDirty; 
                        }
                    }
                }

                /// <summary>
                /// True only while an edit stream exists for a property that has no committed
                /// content.
                /// </summary>
                public bool StreamIsCreated
                {
                    get
                    {
                        lock (this)
                        {
                            return _StreamManager != null && _StreamManager.WritableStreamIsOpenedForCreate;
                            
                        }
                    }
                }

                public void CopyWritableStreamTo(Stream stream)
                {
                    lock (this)
                    {
                        if (stream == null)
                            throw new ArgumentException("stream");
                        if (!(_StreamManager != null && _StreamManager.WritableStreamWasOpened))
                            throw new InvalidOperationException();

                        _StreamManager.CopyWritableStreamTo(stream);
                        
                    }
                }

                /// <summary>
                /// Before committing, a not-found error value becomes the exists code when the edit
                /// is dirty. After the commit, Exists then reports true even though the value has
                /// no inline data.
                /// </summary>
                public void CommitStream()
                {
                    lock (this)
                    {
                        if (_StreamManager == null)
                            return;
                        if (_Property.Discriminator == _ErrorDiscriminator)
                        {
                            if (_Property.GetlErr() == _NotFoundError)
                            {
                                if (_StreamManager.WritableStreamIsDirty)
                                    _Property.SetlErr(_ExistsError);
                            }
                        }

                        _StreamManager.CommitModifiedStream();
                    }
                }

                /// <summary>
                /// Drops the pending edit and keeps the committed content.
                /// </summary>
                public void RollbackStream()
                {
                    lock (this)
                    {
                        if (_StreamManager == null)
                            return;
                        _StreamManager.ForgetWritableStream();
                    }
                }

                /// <summary>
                /// Gives this holder a manager that shares other's cached stream. other must
                /// already have a manager.
                /// </summary>
                public void AllocateStreamManager(PropertyValueHolder other)
                {
                    if (other == null)
                        throw new ArgumentNullException();
                    lock(this)
                    {
                        lock(other)
                        {
                            if (other._StreamManager == null)
                                throw new InvalidOperationException();
                            _StreamManager = new StreamManager(other._StreamManager);
                        }
                    }
                }


                public void Dispose()
                {
                    RemoveStreamManager();
                }
                #region IPropertyValueHolder Members

                /// <summary>
                /// MethodImplOptions.Synchronized on an instance method locks on this, the same
                /// monitor the lock(this) blocks above use, so these setters are serialized with
                /// the other members.
                /// </summary>
                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetoidVal(OID value)
                { this._Property.SetoidVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVoidVal(OID[] value)
                { this._Property.SetMVoidVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetbinVal(byte[] value)
                { this._Property.SetbinVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVbinVal(byte[][] value)
                { this._Property.SetMVbinVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetstrVal(string value)
                { this._Property.SetstrVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetwstrVal(string value)
                { this._Property.SetwstrVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVstrVal(string[] value)
                { this._Property.SetMVstrVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVwstrVal(string[] value)
                { this._Property.SetMVwstrVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetiVal(short value)
                { this._Property.SetiVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMViVal(short[] value)
                { this._Property.SetMViVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetlVal(int value)
                { this._Property.SetlVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVlVal(int[] value)
                { this._Property.SetMVlVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetliVal(long value)
                { this._Property.SetliVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVliVal(long[] value)
                { this._Property.SetMVliVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SettVal(long value)
                { this._Property.SettVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVtVal(long[] value)
                { this._Property.SetMVtVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetdblVal(double value)
                { this._Property.SetdblVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVdblVal(double[] value)
                { this._Property.SetMVdblVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetfVal(float value)
                { this._Property.SetfVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVfVal(float[] value)
                { this._Property.SetMVfVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetbVal(bool value)
                { this._Property.SetbVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetcurVal(long value)
                { this._Property.SetcurVal(value); }

                [MethodImpl(MethodImplOptions.Synchronized)]
                internal void SetMVcurVal(long[] value)
                { this._Property.SetMVcurVal(value); }
                #endregion

                /// <summary>
                /// Moves this holder's value, dead flag and stream manager into destValue.
                /// StreamManager.Move releases destValue's previous manager and leaves this holder
                /// with none, so disposing this holder afterwards does not touch the moved files.
                /// </summary>
                internal void DetachTo(PropertyValueHolder destValue)
                {
                    lock(this)
                    {
                        lock(destValue)
                        {
                            destValue._Property = _Property;
                            destValue._IsDead = _IsDead;
                            destValue._StreamManager = StreamManager.Move(ref _StreamManager, destValue._StreamManager);
                        }
                    }
                }


                /// <summary>
                /// Marking a holder dead drops its stream manager first, which releases the temp
                /// files of the stale value. Reviving it does not recreate the manager.
                /// </summary>
                internal void SetDead(bool dead)
                {
                    if(dead)
                        RemoveStreamManager();
                    _IsDead = dead;
                }

                #region IPropertyValueHolder Members

                public bool IsDead
                {
                    get { return _IsDead; }
                }

                #endregion

                #region ICloneable Members

                /// <summary>
                /// The clone is built from this holder's value and owner, with a stream manager
                /// that shares this one's cached stream when this holder has one.
                /// </summary>
                public object Clone()
                {
                    PropertyValueHolder propertyValueHolder = new PropertyValueHolder(this, _ObjectValues);
                    return propertyValueHolder;
                }

                #endregion
            }
            

        }
        #endregion


        /// <summary>
        /// Set of tag positions needed by one object, kept sorted so two sets can be compared in
        /// order. GetProperties compares these sets to check whether every queued object needs the
        /// same positions.
        /// </summary>
        private class TagFlags
        {
            SortedDictionary<Int32, object> _SortedItems = new SortedDictionary<int, object>();
            internal void Add(int tag)
            {
                _SortedItems[tag] = null;
            }

            public override int GetHashCode()
            {
                return _SortedItems.GetHashCode();
            }
            /// <summary>
            /// Two sets are equal when they hold the same number of positions and those positions
            /// match one by one in sorted order. The argument is cast directly, so it must be a
            /// TagFlags.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                TagFlags other = (TagFlags)obj;
                if (_SortedItems.Count != other._SortedItems.Count)
                    return false;
                SortedDictionary<Int32, object>.Enumerator thisPairs =
                    _SortedItems.GetEnumerator();
                SortedDictionary<Int32, object>.Enumerator otherPairs =
                    other._SortedItems.GetEnumerator();
                while (thisPairs.MoveNext() && otherPairs.MoveNext())
                {
                    KeyValuePair<Int32, object> value = thisPairs.Current;
                    if (value.Key != otherPairs.Current.Key)
                        return false;
                }

                return true;
            }   
        }


        #region MarshalByRefObject Members

        /// <summary>
        /// Returning null gives the remoted object no lease, so remoting keeps it alive as long as
        /// its application domain instead of releasing it after the default lease time.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }

        #endregion
    }
}
