/*
 * Presents a movable cursor over an ordered array of object OIDs that belong to a container
 * relation. The array is loaded lazily from the session's object data manager and kept until a
 * restriction change, a sort order change or a reload clears it. Seek and Position move the
 * cursor, GetObjectOIDs reads OIDs from it, and QueryObjects turns those OIDs into object holders
 * built from cache manager values and category descriptions, keeping them in a per-OID dictionary
 * for reuse. When the parent is an ObjectHolder, loading also asks it to correct the table with
 * locally added and removed objects and merges them into the array. The first Advise registers the
 * container with the session event manager; incoming row events update the cached array and are
 * relayed to every subscriber, and any subscriber that throws is unadvised.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary;
using Ch.Elca.Iiop.Idl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.Runtime.Remoting.Activation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

using System.Runtime.Remoting;

namespace Dravodor.JalmeZo.ObjectModel.Data
{

    internal class ObjectContainer : MarshalByRefObject, IObjectContainer, IFetchedAttributes, IDisposable, DS.IContainerTableEvents, IIdlEntity
    {
        // property type of a single relation
        private const int RelationType = 0xF00;

        // property type of a multivalued relation
        private const int MultivaluedRelationType = 0x1F00;

        /// <summary>
        /// Supplies the object data manager used for queries, the categories manager used when
        /// creating holders, and the event manager used by Advise, Unadvise and Dispose.
        /// </summary>
        private IJalmeZoSession _Session;

        // contains the oids of parent objects
        // If the container is attached to some object (parent), then _ParentObjectOIDs
        // must contain oids of this parent. If the parent is null(relation between two objects
        // has FasozRelationship without FasozRelationship.Container), then _ParentObjectOIDs
        // must be null.
        private DS.OID[] _ParentObjectOIDs;
        /// <summary>
        /// Passed to every kernel query and to the event manager; parent table correction is
        /// attempted only when this array is non-empty.
        /// </summary>
        private DS.TPropertyTag[] _ContainerTags;

        // Object manager for caching and changing objects
        private Cache.CacheManager _CacheManager;

        // if container is from parent, we should specify the flag
        private bool _QueryAsChildrenContainer;

        // attribute description, which represents the container
        private IAttributeDescriptionHolder _ContainerAttribute;

        // parent object of container. Null, if container hasn't parent.
        private IObjectHolder _ParentObject;

        // all OIDs that are in container. They are in the ascendent order.
        // if _ObjectOIDs is null, it must to be retrieved from Jalmezo Kernel. If it's an empty array, the container
        // is empty.
        private DS.OID[] _ObjectOIDs;

        // opend by query objects
        private Dictionary<DS.OID, IObjectHolder> _OpenedObjects = new Dictionary<DS.OID, IObjectHolder>(OID.EqualityComparer.Instance);

        // contains the current position
        private int _Position;

        /// <summary>
        /// Built on first access to FetchedAttributes and then kept; ReSetFetchedAttributes and
        /// QueryObjects change it in place, and Dispose clears it.
        /// </summary>
        private AttributeCollection _AttributeCollection;
        /// <summary>
        /// Set to true by the constructor; when false, _InternalGetTable uses the GetChildren or
        /// GetParents overloads that take a level flag instead of sort orders.
        /// </summary>
        private bool _OneLevelOnly;

        // current restriction for containing objects
        private DS.TableRestriction? _TableRestriction;
        /// <summary>
        /// Never assigned, so Restriction returns the struct's default value whenever no
        /// restriction has been set.
        /// </summary>
        private static DS.TableRestriction _TableRestrictionEmpty;
        /// <summary>
        /// Each rule names a column index into FetchedAttributes and a property tag that
        /// QueryObjects preloads for objects referenced from that column.
        /// </summary>
        private TableObjectRules _TableObjectRules;

        // sort orders for retrieving containing objects
        private SortOrders _SortOrders;

        // container service
        private Dictionary<DS.IContainerTableEvents, Object> _ItemsToAdvise = new Dictionary<DS.IContainerTableEvents, Object>();

        // is query objects must be closed when we advised events ?
        private bool _AutoDisposeQueryObjects = true;

        // objects added to the table by correction
        private Dictionary<DS.OID, Object> _AddedObjects = new Dictionary<DS.OID, Object>(OID.EqualityComparer.Instance);

        // objects removed from the table by correction
        private Dictionary<DS.OID, Object> _RemovedObjects = new Dictionary<DS.OID, Object>(OID.EqualityComparer.Instance);

        /// <summary>
        /// Only cacheManager is checked; every other argument may be null. Subscribing to
        /// SortOrders.Changed here means any later change to the sort orders drops the loaded OIDs.
        /// No table is loaded until the first access that needs it.
        /// </summary>
        internal ObjectContainer(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerTags,
                bool queryAsChildrenContainer,
                Cache.CacheManager cacheManager, IJalmeZoSession session,
                IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute)
        {
            if (cacheManager == null)
            {
                throw new ArgumentNullException("cacheManager");
            }

            _ContainerAttribute = containerAttribute;
            _ParentObjectOIDs = parentObjectOIDs;
            _ContainerTags = containerTags;
            _QueryAsChildrenContainer = queryAsChildrenContainer;

            _CacheManager = cacheManager;
            _ParentObject = parentObject;
            _Session = session;


            _TableObjectRules = new TableObjectRules();
            _SortOrders = new SortOrders();
            _SortOrders.Changed += new EventHandler(_SortOrders_Changed);
            _OneLevelOnly = true;
        }

        /// <summary>
        /// Runs in this order: subscribers are dropped under the lock, the container is
        /// unregistered from the session's events and detached from a parent ObjectHolder,
        /// references are released, opened holders are disposed when AutoDisposeQueryObjects is
        /// set, and finally the object is disconnected from remoting. Afterwards the rules, sort
        /// orders and opened-object dictionary are null, so this is meant as the last call on the
        /// container.
        /// </summary>
        public void Dispose()
        {
            if (_AttributeCollection != null)
            {
                _AttributeCollection.Clear();
                _AttributeCollection = null;
            }

            lock (this)
            {
                _ItemsToAdvise.Clear();
            }
            if (_Session != null)
            {
                _Session.EventManager.UnadviseFromContainerEvents(this);
            }

            var holder = _ParentObject as ObjectHolder;
            if (holder != null)
            {
                holder.DetachCorrectedTable(this);
            }
            _CacheManager = null;
            _ParentObject = null;

            _TableObjectRules = null;
            _SortOrders = null;
            _ObjectOIDs = null;
            _Position = 0;

            _ClearObjectCache();

            RemotingServices.Disconnect(this);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes each opened holder only when AutoDisposeQueryObjects is set and swallows any
        /// exception, so one failing holder does not stop the rest from being disposed. The
        /// dictionary itself is cleared and set to null in either case.
        /// </summary>
        private void _ClearObjectCache()
        {
            if (_AutoDisposeQueryObjects && _OpenedObjects != null)
            {
                IObjectHolder h;
                foreach (var item in _OpenedObjects)
                {
                    h = item.Value;
                    try
                    {
                        Disposable.TryDisposeAndClear(ref h);
                    }
                    catch
                    {
                    }
                }
            }

            if (_OpenedObjects != null)
            {
                _OpenedObjects.Clear();
                _OpenedObjects = null;
            }
        }

        #region IObjectContainer Members

        public IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                return _ContainerAttribute;
            }
        }

        /// <summary>
        /// On first access the collection is filled from the container attribute's ViewCategory
        /// attributes, falling back to ContainedCategory. It is empty when neither category exists
        /// or there is no container attribute.
        /// </summary>
        public IAttributeCollection FetchedAttributes
        {
            get
            {
                if (_AttributeCollection == null)
                {
                    ICategoryDescriptionHolder categoryDescription = null;
                    if (_ContainerAttribute != null)
                    {
                        if (_ContainerAttribute.ViewCategory != null)
                        {
                            categoryDescription = _ContainerAttribute.ViewCategory;
                        }
                        else if (_ContainerAttribute.ContainedCategory != null)
                        {
                            categoryDescription = _ContainerAttribute.ContainedCategory;
                        }
                    }

                    if (categoryDescription != null)
                    {
                        _AttributeCollection = new AttributeCollection(categoryDescription.Attributes);
                    }
                    else
                    {
                        _AttributeCollection = new AttributeCollection();
                    }
                }
                return _AttributeCollection;
            }
        }

        /// <summary>
        /// Clearing the restriction also drops the loaded OIDs, so the next access queries the
        /// kernel again without a restriction.
        /// </summary>
        public void ClearRestriction()
        {
            _TableRestriction = null;
            OnRestrictionChanged();
        }

        /// <summary>
        /// The setter always drops the loaded OIDs and resets the position, even when the new
        /// restriction equals the old one.
        /// </summary>
        public DS.TableRestriction Restriction
        {
            get
            {
                if (_TableRestriction.HasValue)
                {
                    return _TableRestriction.Value;
                }
                else
                {
                    return _TableRestrictionEmpty;
                }
            }
            set
            {
                _TableRestriction = value;
                OnRestrictionChanged();
            }
        }

        public ITableObjectRules ObjectRules
        {
            get
            {
                return _TableObjectRules;
            }
        }

        public ISortOrders SortOrders
        {
            get
            {
                return _SortOrders;
            }
        }

        /// <summary>
        /// Runs the restriction as a separate kernel query with no sort orders, then scans the
        /// cached OIDs from the origin for the first OID it returned. It returns false when that
        /// query or the container is empty, and on a match it moves Position to the found row.
        /// Example: OIDs [A,B,C], Position 1, query returns [C], Current and forward checks index 1
        /// (B), then 2 (C), and sets Position to 2.
        /// </summary>
        public bool FindObject(DS.TableRestriction restriction, SeekOrigin origin, bool directionForward)
        {
            DS.OID[] optionalOIDs = _InternalGetTable(restriction, null);
            if (optionalOIDs == null || optionalOIDs.Length == 0) { return false; }

            // Reading Count loads the container's own OIDs if they are not loaded yet.
            if (Count == 0) { return false; }

            int cur_pos;

            switch (origin)
            {
                case SeekOrigin.Begin:
                    cur_pos = 0;
                    break;
                case SeekOrigin.Current:
                    cur_pos = Position;
                    break;
                case SeekOrigin.End:
                    // A forward search from End starts one past the last row.
                    cur_pos = directionForward ? Count : Count - 1;
                    break;
                default:
                    cur_pos = 0;
                    break;
            }

            int step;

            step = directionForward ? 1 : -1;

            var currnt_OIDs = ObjectOIDs;
            // The loop starts at cur_pos and stops as soon as the index leaves the array, so from
            // SeekOrigin.End a forward search finds nothing and a backward search starts at the
            // last row. Only the first OID returned by the restriction query is searched for.
            for (int i = cur_pos; i >= 0 && i < currnt_OIDs.Length; i += step)
            {
                if (OID.Equals(currnt_OIDs[i], optionalOIDs[0]))
                {
                    Position = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each read may trigger a kernel load when the OID array has been cleared.
        /// </summary>
        public int Count
        {
            get
            {
                return ObjectOIDs.Length;
            }
        }

        /// <summary>
        /// The setter seeks from Begin, so the value is clamped to 0..Count. Example: with Count 5,
        /// setting 8 gives 5 and setting -2 gives 0.
        /// </summary>
        public int Position
        {
            get
            {
                return _Position;
            }
            set
            {
                int rowsSought;

                Seek(SeekOrigin.Begin, value, out rowsSought);
            }
        }

        public void Seek(SeekOrigin origin, int rowCount, out int rowsSought)
        {
            InternalSeek(origin, rowCount, out rowsSought, false);
        }

        /// <summary>
        /// Computes the target row from the origin plus rowCount and clamps it to 0..count;
        /// rowsSought reports how far the cursor actually moved. Example: count 10, Position 7,
        /// Current, +5 exceeds 10, so rowsSought is 3 and the target is 10. With -9 the target
        /// would be -2, so rowsSought is 7 and the target is 0. With noAdvance the result is
        /// computed but _Position is left unchanged.
        /// </summary>
        private void InternalSeek(SeekOrigin origin, int rowCount, out int rowsSought, bool noAdvance)
        {
            int count = Count,
                cur_pos;

            switch (origin)
            {
                case SeekOrigin.Begin:
                    cur_pos = 0;
                    break;
                case SeekOrigin.End:
                    // Count is one past the last row, so a positive rowCount from End is clamped
                    // at the end and a negative one moves back from it.
                    cur_pos = Count;
                    break;
                case SeekOrigin.Current:
                default:
                    cur_pos = Position;
                    break;
            }
            if (cur_pos + rowCount > count)
            {
                // rowsSought is measured from the origin, as in the other branches.
                rowsSought = count - cur_pos;

                cur_pos = count;
            }
            else if (cur_pos + rowCount < 0)
            {
                rowsSought = cur_pos;

                cur_pos = 0;
            }
            else
            {
                cur_pos += rowCount;
                rowsSought = rowCount;
            }

            if (!noAdvance)
            {
                _Position = cur_pos;
            }
        }

        /// <summary>
        /// Returns up to count OIDs starting at Position, reading forward for a positive count and
        /// backward for a negative one, and advances the cursor unless noAdvance is set. Count 0
        /// with noAdvance returns the container's own array reference rather than a copy. Example:
        /// OIDs [A,B,C,D], Position 1, count 10: rowsSought is 3, so [B,C,D] is returned and
        /// Position becomes 4.
        /// </summary>
        public DS.OID[] GetObjectOIDs(int count, bool noAdvance)
        {
            if (count == 0 && noAdvance) { return ObjectOIDs; }
            DS.OID[] local_ObjectOIDs = ObjectOIDs;

            if (local_ObjectOIDs.Length == 0) { return local_ObjectOIDs; }

            var pos = Position;

            // Count 0 with advancing means all rows from the current position to the end; at the
            // end this yields an empty array.
            if (count == 0) { count = Count - pos; }

            if (count == 0) { return new DS.OID[0]; }

            int rowsSought;
            InternalSeek(SeekOrigin.Current, count, out rowsSought, noAdvance);
            // Negative counts may yield a negative rowsSought, so its magnitude sizes the array.
            var retVal = new DS.OID[Math.Abs(rowsSought)];

            if (count > 0)
            {
                // The backward example: OIDs [A,B,C,D], Position 3, count -2 seeks to 1 with
                // rowsSought -2, and the loop below reads indexes 2 and 1, giving [C,B].
                Array.Copy(local_ObjectOIDs, pos, retVal, 0, rowsSought);
            }
            else if (count < 0)
            {
                for (var i = 0; i < retVal.Length; i++)
                {
                    // Reads backwards starting at the row before the current one, so the result is
                    // in descending order.
                    retVal[i] = local_ObjectOIDs[--pos];
                }
            }
            return retVal;
        }

        public bool OneLevelOnly
        {
            get
            {
                return _OneLevelOnly;
            }
            set
            {
                _OneLevelOnly = value;
            }
        }

        /// <summary>
        /// Returns holders in the same order as the OIDs from GetObjectOIDs, reusing any already in
        /// _OpenedObjects. For a new parent, the holders are opened through the parent. Otherwise
        /// missing holders are created from one cache manager fetch of all fetched attributes and
        /// one categories lookup, then stored for later calls. Afterwards the objects referenced
        /// from relation columns named by the table rules are fetched into the cache.
        /// </summary>
        public IObjectHolder[] QueryObjects(int count, bool noAdvance)
        {
            DS.OID[] local_ObjectOIDs = GetObjectOIDs(count, noAdvance);

            var retVal = new IObjectHolder[local_ObjectOIDs.Length];
            if (retVal.Length == 0) { return retVal; }

            // Stays true only if every requested OID already has an opened holder; then no
            // property fetch is made.
            var variousOpenedObjects = true;

            if (_ParentObject != null && _ParentObject.IsNew)
            {
                for (var i = 0; i < local_ObjectOIDs.Length; i++)
                {
                    if (!_OpenedObjects.ContainsKey(local_ObjectOIDs[i]))
                    {
                        _OpenedObjects[local_ObjectOIDs[i]] = _ParentObject.OpenObject(null, local_ObjectOIDs[i]);
                    }
                }
            }

            for (var i = 0; i < local_ObjectOIDs.Length; i++)
            {
                if (!_OpenedObjects.TryGetValue(local_ObjectOIDs[i], out retVal[i])) { variousOpenedObjects = false; }
            }

            if (!variousOpenedObjects)
            {
                // The category OID is added to FetchedAttributes permanently, so it is also
                // fetched on every later call.
                var objProp = new DS.TPropertyTag[1] { PropertyTags.ObjectCategoryOID };
                if (!FetchedAttributes.Contains(PropertyTags.ObjectCategoryOID))
                {
                    FetchedAttributes.Add(objProp);
                }

                // Values are fetched for all requested OIDs, including ones that already have
                // holders, and are read index by index alongside local_ObjectOIDs.
                var values = _CacheManager.GetProperties(local_ObjectOIDs, FetchedAttributes.ToArray());
                /* Получим oid категорий всех объектов */
                var oidsCat = new DS.OID[values.Length];
                for (var i = 0; i < values.Length; i++)
                {
                    if (retVal[i] == null)
                    {
                        var property = values[i].GetProperty(PropertyTags.ObjectCategoryOID);
                        if (property != null && property.Exists)
                        {
                            oidsCat[i] = property.Property.GetoidVal();
                        }
                        else
                        {
                            /* Хоть значения в кеше и нет, но аттрибут всегда существует -
                             * возьмем для этого объекта категорию по умолчанию.
                             */
                            oidsCat[i] = Categories.CategoryObjectOID;
                        }
                    }
                }

                // Entries for rows that already have holders stay null in oidsCat; their result is
                // not read because only rows with a null holder use categories[i].
                var categories = _Session.CategoriesManager.GetCategories(oidsCat);
                for (var i = 0; i < values.Length; i++)
                {
                    if (retVal[i] == null)
                    {
                        // The new holder is stored in _OpenedObjects, so later QueryObjects or
                        // NextObject calls return this same instance.
                        _OpenedObjects[local_ObjectOIDs[i]] = retVal[i] = new ObjectHolder((JalmeZoSession)_Session,
                            local_ObjectOIDs[i],
                                _ContainerAttribute,
                                categories[i],
                                _ParentObject,
                                values[i],
                                FetchedAttributes,
                                false);
                    }
                }
            }

            /* Predload columns */
            if (_TableObjectRules.Count != 0 && retVal != null && retVal.Length != 0)
            {
                // Collects two sets: relation columns selected by rules whose column index is
                // inside FetchedAttributes, and the tags those rules ask to preload, which always
                // include the category OID. Then every object referenced by those columns in the
                // returned holders is gathered for one fetch.
                var loadedObjects = new Dictionary<DS.OID, Object>(_TableObjectRules.Count, OID.EqualityComparer.Instance);
                var loadedTags = new Dictionary<DS.TPropertyTag, Object>(_TableObjectRules.Count,
                                                                    PropertyTag.EqualityComparer.Instance);
                var columnsToAnalize = new Dictionary<DS.TPropertyTag, Object>(_TableObjectRules.Count);
                for (var i = 0; i < _TableObjectRules.Count; i++)
                {
                    if (_TableObjectRules[i].ColumnIndex < FetchedAttributes.Count)
                    {
                        var currentTag = FetchedAttributes[_TableObjectRules[i].ColumnIndex];
                        if (PropertyTag.TypeRemoveFlags(currentTag.Type) == RelationType)
                        {
                            columnsToAnalize[currentTag] = null;
                            loadedTags[_TableObjectRules[i].RecivePropertyTag] = null;
                        }
                    }
                }
                loadedTags[PropertyTags.ObjectCategoryOID] = null;

                for (var i = 0; i < retVal.Length; i++)
                {
                    /* for this column */
                    foreach (var columnItem in columnsToAnalize)
                    {
                        var objProp = retVal[i][columnItem.Key];
                        if (objProp.Exists)
                        {
                            switch (objProp.Tag.Type)
                            {
                                case RelationType:
                                    loadedObjects[objProp.OID] = null;
                                    break;
                                case MultivaluedRelationType:
                                    {
                                        var ids = objProp.OIDs;
                                        for (var j = 0; j < ids.Length; j++)
                                        {
                                            loadedObjects[ids[j]] = null;
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }

                // The fetch's return value is ignored, so the call matters only for what the cache
                // manager keeps; it is skipped when no referenced object was found.
                if (loadedObjects.Count > 0)
                {
                    var tmp = new DS.OID[loadedObjects.Count];
                    loadedObjects.Keys.CopyTo(tmp, 0);
                    var tmp2 = new DS.TPropertyTag[loadedTags.Count];
                    loadedTags.Keys.CopyTo(tmp2, 0);
                    _CacheManager.GetProperties(tmp, tmp2);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Queries up to 100 holders without moving the cursor, then advances Position by one,
        /// clamped at Count. All those holders are opened and cached, not only the first. Example:
        /// with 5 rows and Position 4, the call returns row 4 and sets Position to 5; the next call
        /// returns null and Position stays 5.
        /// </summary>
        public IObjectHolder NextObject
        {
            get
            {
                IObjectHolder[] holder = QueryObjects(100, true);

                Position++;

                if (holder != null && holder.Length > 0)
                {
                    return holder[0];
                }
                return null;
            }

        }

        /// <summary>
        /// When false, Dispose drops the opened holders without disposing them, and OnRowsDeleted
        /// leaves the holders of deleted rows in the dictionary.
        /// </summary>
        public bool AutoDisposeQueryObjects
        {
            get
            {
                return _AutoDisposeQueryObjects;
            }
            set
            {
                _AutoDisposeQueryObjects = value;
            }
        }

        /// <summary>
        /// Only the first subscriber causes a table load, when no restriction is set, and
        /// registration with the event manager using the current OIDs. Later subscribers are only
        /// added to the dictionary, so advising the same subscriber twice keeps one entry.
        /// </summary>
        public void Advise(DS.IContainerTableEvents containerEvents)
        {
            int count;
            lock (this)
            {
                count = _ItemsToAdvise.Count;
            }
            if (count == 0)
            {
                /* turn on audit container events. Load table attribute, and only after attach events. */
                if (!_TableRestriction.HasValue)
                {
                    _InternalLoadTable();
                }
                // With a restriction set no load happens here, so the array passed to the event
                // manager may be null.
                DS.OID[] objOIDs;
                lock (this)
                {
                    objOIDs = _ObjectOIDs;
                }
                _Session.EventManager.AdviseOnContainerEvents(_ParentObjectOIDs, _ContainerTags, objOIDs, this);
            }
            lock (this)
            {
                _ItemsToAdvise[containerEvents] = null;
            }
        }

        /// <summary>
        /// Unregistering from the event manager happens whenever the subscriber dictionary ends up
        /// empty, including when the removed subscriber was not advised.
        /// </summary>
        public void Unadvise(DS.IContainerTableEvents containerEvents)
        {
            int count;
            lock (this)
            {
                _ItemsToAdvise.Remove(containerEvents);
                count = _ItemsToAdvise.Count;
            }
            if (count == 0)
            {
                _Session.EventManager.UnadviseFromContainerEvents(this);
            }
        }

        public IJalmeZoSession Session
        {
            get
            {
                return _Session;
            }
        }

        /// <summary>
        /// Keeps only rows whose tag equals the container attribute's tag, or all rows when there
        /// is no attribute; containerTags is read at the same index as rowOIDs. When the OIDs are
        /// loaded, rows already present are dropped and the rest are appended at the end. Example:
        /// [A,B] plus rows [B,C] becomes [A,B,C]. When the OIDs are not loaded, the next load
        /// fetches them anyway. Subscribers always receive the original arrays.
        /// </summary>
        public void OnRowsAdded(DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags)
        {
            Dictionary<DS.OID, Object> dictionaryAddingOIDs = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

            for (var i = 0; i < rowOIDs.Length; i++)
            {
                if (ContainerAttribute == null || PropertyTag.Equals(ContainerAttribute.Tag, containerTags[i]))
                {
                    dictionaryAddingOIDs[rowOIDs[i]] = null;
                }
            }

            lock (this)
            {
                if (_ObjectOIDs != null)
                {
                    for (var i = 0; i < _ObjectOIDs.Length; i++)
                    {
                        // Stops scanning once every new row has been found already present.
                        if (dictionaryAddingOIDs.Count == 0) { break; }
                        dictionaryAddingOIDs.Remove(_ObjectOIDs[i]);
                    }

                    if (dictionaryAddingOIDs.Count != 0)
                    {
                        var freePos = _ObjectOIDs.Length;
                        Array.Resize(ref _ObjectOIDs, _ObjectOIDs.Length + dictionaryAddingOIDs.Count);
                        foreach (var item in dictionaryAddingOIDs)
                        {
                            _ObjectOIDs[freePos] = item.Key;
                            freePos++;
                        }

                        _ChangeObjectOIDsAndPosition(_ObjectOIDs);
                    }
                }
            }
            _NotifyAdvisers(EventType.RowsAdded, rowOIDs, containerTags, null);
        }

        /// <summary>
        /// When the OIDs are loaded, the array is rebuilt without the deleted rows, keeping the
        /// order of the rest. Their opened holders are removed and disposed only when
        /// AutoDisposeQueryObjects is set. Unlike additions, rows are not filtered by tag.
        /// Subscribers are notified either way.
        /// </summary>
        public void OnRowsDeleted(DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags)
        {
            lock (this)
            {
                if (_ObjectOIDs != null)
                {
                    Dictionary<DS.OID, Object> dictionaryDeletedOIDs = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
                    for (var i = 0; i < rowOIDs.Length; i++)
                    {
                        dictionaryDeletedOIDs[rowOIDs[i]] = null;
                        IObjectHolder value;
                        if (_AutoDisposeQueryObjects && _OpenedObjects.TryGetValue(rowOIDs[i], out value))
                        {
                            _OpenedObjects.Remove(rowOIDs[i]);
                            ((IDisposable)value).Dispose();
                        }
                    }

                    List<DS.OID> listAfterDeletedOIDs = new List<DS.OID>(_ObjectOIDs.Length);

                    for (var i = 0; i < _ObjectOIDs.Length; i++)
                    {
                        if (!dictionaryDeletedOIDs.ContainsKey(_ObjectOIDs[i]))
                        {
                            listAfterDeletedOIDs.Add(_ObjectOIDs[i]);
                        }
                    }

                    _ChangeObjectOIDsAndPosition(listAfterDeletedOIDs.ToArray());
                }
            }
            _NotifyAdvisers(EventType.RowsDeleted, rowOIDs, containerTags, null);
        }

        /// <summary>
        /// Modifications do not change cached OIDs or opened holders; they are only relayed.
        /// </summary>
        public void OnRowsModified(DS.OID[] rowOIDs, DS.TPropertyTag[][] modifiedTags)
        {
            _NotifyAdvisers(EventType.RowsModified, rowOIDs, null, modifiedTags);
        }

        /// <summary>
        /// Drops the loaded OIDs and resets the position before relaying, so subscribers reacting
        /// to the event see a fresh query.
        /// </summary>
        public void OnTableReload()
        {
            _InternalClearTable();
            _NotifyAdvisers(EventType.TableReload, null, null, null);
        }

        /// <summary>
        /// Same clearing as OnTableReload but without notifying subscribers; opened holders are
        /// kept and reused after the reload.
        /// </summary>
        public virtual void Reload()
        {
            _InternalClearTable();
        }

        /// <summary>
        /// Works on a snapshot of the subscribers taken under the lock, so Unadvise can be called
        /// during the loop. A subscriber whose handler throws is unadvised, and the remaining
        /// subscribers are still notified.
        /// </summary>
        private void _NotifyAdvisers(EventType eventType, DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags,
            DS.TPropertyTag[][] modifiedTags)
        {
            DS.IContainerTableEvents[] items = _GetItemsToNotify();

            switch (eventType)
            {
                case EventType.RowsAdded:
                    {
                        for (var i = 0; i < items.Length; i++)
                        {
                            try
                            {
                                items[i].OnRowsAdded(rowOIDs, containerTags);
                            }
                            catch
                            {
                                Unadvise(items[i]);
                            }
                        }
                    }
                    break;
                case EventType.RowsDeleted:
                    {
                        for (var i = 0; i < items.Length; i++)
                        {
                            try
                            {
                                items[i].OnRowsDeleted(rowOIDs, containerTags);
                            }
                            catch
                            {
                                Unadvise(items[i]);
                            }
                        }
                    }
                    break;
                case EventType.RowsModified:
                    {
                        for (var i = 0; i < items.Length; i++)
                        {
                            try
                            {
                                items[i].OnRowsModified(rowOIDs, modifiedTags);
                            }
                            catch
                            {
                                Unadvise(items[i]);
                            }
                        }
                    }
                    break;
                case EventType.TableReload:
                    {
                        for (var i = 0; i < items.Length; i++)
                        {
                            try
                            {
                                items[i].OnTableReload();
                            }
                            catch
                            {
                                Unadvise(items[i]);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Requires a container attribute with a contained category and throws ApplicationException
        /// otherwise. FetchedAttributes is cleared before the null check, so null names leave it
        /// empty and return an empty array. Names are looked up in the contained category, not the
        /// view category; unknown names become null entries for the holder overload, whose result
        /// is returned.
        /// </summary>
        public bool[] ReSetFetchedAttributes(params string[] attributeNames)
        {
            if (_ContainerAttribute == null)
            {
                throw new ApplicationException(Resource.UnknownContainerAttribute);
            }

            ICategoryDescriptionHolder cat = _ContainerAttribute.ContainedCategory;

            if (cat == null)
            {
                throw new ApplicationException(Resource.CantObtainContainedCategoryFromContainerAttribute);
            }

            FetchedAttributes.Clear();

            if (attributeNames == null)
            {
                return new bool[0];
            }

            var result = new bool[attributeNames.Length];

            var attrsToSet = new IAttributeDescriptionHolder[attributeNames.Length];

            for (var i = 0; i < attributeNames.Length; i++)
            {
                attrsToSet[i] = cat[attributeNames[i]];
                result[i] = (attrsToSet[i] != null);
            }

            return ReSetFetchedAttributes(attrsToSet);
        }

        /// <summary>
        /// Replaces the fetched attributes with the given tags through AssignFrom.
        /// </summary>
        public void ReSetFetchedAttributes(params DS.TPropertyTag[] tags)
        {
            FetchedAttributes.AssignFrom(tags);
        }

        public bool[] ReSetFetchedAttributes(params IAttributeDescriptionHolder[] attributes)
        {
            return FetchedAttributes.AssignFrom(attributes);
        }

        #endregion

        /// <summary>
        /// Loads the table when the array is null and returns the array reference itself, so
        /// callers share it with the container. The null check and the read are separate locks, and
        /// the load runs between them.
        /// </summary>
        private DS.OID[] ObjectOIDs
        {
            get
            {
                bool isObjOIDsNull;

                lock (this)
                {
                    isObjOIDsNull = _ObjectOIDs == null;
                }

                if (isObjOIDsNull) { _InternalLoadTable(); }

                DS.OID[] oids;

                lock (this)
                {
                    oids = _ObjectOIDs;
                }

                return oids;
            }
        }

        /// <summary>
        /// The next read of ObjectOIDs or Count queries the kernel again; the opened holders are
        /// kept.
        /// </summary>
        private void _InternalClearTable()
        {
            lock (this)
            {
                _ObjectOIDs = null;
            }
            _Position = 0;
        }

        /// <summary>
        /// Chooses one of three queries: objects in the containers when there are no parent OIDs,
        /// otherwise children or parents of the parent OIDs depending on _QueryAsChildrenContainer.
        /// Sort orders are passed only in one-level mode, as an empty set when sortOrders is null,
        /// which is how FindObject calls it.
        /// </summary>
        private DS.OID[] _InternalGetTable(DS.TableRestriction restriction, ISortOrders sortOrders)
        {
            DS.OID[] retVal;
            if (_ParentObjectOIDs == null)
            {
                retVal = _Session.ObjectDataManager.GetObjectsInContainers(_ContainerTags, restriction, sortOrders != null ? sortOrders.SortOrderSet : new DS.SortOrderSet());
            }
            else
            {
                if (_QueryAsChildrenContainer)
                {
                    if (_OneLevelOnly)
                    {
                        retVal = _Session.ObjectDataManager.GetChildren(_ParentObjectOIDs, _ContainerTags, restriction, sortOrders != null ? sortOrders.SortOrderSet : new DS.SortOrderSet(), true);
                    }
                    else
                    {
                        // Here _OneLevelOnly is false, and this overload takes no sort orders.
                        retVal = _Session.ObjectDataManager.GetChildren(_ParentObjectOIDs, _ContainerTags, restriction, _OneLevelOnly, true);
                    }
                }
                else
                {
                    if (_OneLevelOnly)
                    {
                        retVal = _Session.ObjectDataManager.GetParents(_ParentObjectOIDs, _ContainerTags, restriction, sortOrders != null ? sortOrders.SortOrderSet : new DS.SortOrderSet(), true);
                    }
                    else
                    {
                        retVal = _Session.ObjectDataManager.GetParents(_ParentObjectOIDs, _ContainerTags, restriction, _OneLevelOnly, true);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Runs in two stages. Under the lock, a loaded table is only re-corrected through the
        /// parent ObjectHolder; otherwise the kernel is queried, unless the parent is new, and the
        /// parent's corrections are taken too. With a container attribute, the added and removed
        /// sets are then merged into the array. Outside the lock, when an already loaded table was
        /// corrected, subscribers are told about the rows removed and added by this correction.
        /// </summary>
        private void _InternalLoadTable()
        {
            bool correctTableResult;
            Dictionary<DS.OID, Object> addedObjects = null;
            Dictionary<DS.OID, Object> deletedObjects = null;

            var asObjectHolder = _ParentObject as ObjectHolder;
            var isCorrectedTable = false;
            var isLoaded = false;
            DS.OID[] beforeAddedOIDs = null;
            DS.OID[] beforeRemovedOIDs = null;

            lock (this)
            {
                if (_ObjectOIDs != null)
                {
                    /* table was loaded already, but we can correct table */
                    if (asObjectHolder != null)
                    {
                        if (_ContainerTags != null && _ContainerTags.Length != 0)
                        {
                            // CorrectTable's result decides whether the added and removed sets
                            // below are replaced.
                            correctTableResult = asObjectHolder.CorrectTable(out addedObjects, out deletedObjects, this);
                            isCorrectedTable = correctTableResult;
                        }
                    }

                    /* no loaded (only corrected) */
                    isLoaded = isCorrectedTable;
                }
                else
                {
                    /* try to get own OIDs */
                    DS.OID[] retOIDs = null;
                    var isQueryOwn = true;
                    if (_ParentObject != null && _ParentObject.IsNew)
                    {
                        /* we don't query own oids, if parent new */
                        isQueryOwn = false;
                    }

                    if (isQueryOwn)
                    {
                        retOIDs = _InternalGetTable(Restriction, SortOrders);
                    }
                    if (asObjectHolder != null)
                    {
                        if (_ContainerTags != null && _ContainerTags.Length != 0)
                        {
                            correctTableResult = asObjectHolder.CorrectTable(out addedObjects, out deletedObjects, this);
                            isCorrectedTable = correctTableResult;
                        }
                    }
                    // Without a query or result the container becomes empty rather than staying
                    // unloaded, so the next access does not query again.
                    if (retOIDs == null) { retOIDs = new DS.OID[0]; }
                    _ChangeObjectOIDsAndPosition(retOIDs);
                }
                var attr = ContainerAttribute;
                // Returning here also leaves the lock; without a container attribute no correction
                // is merged and no one is notified.
                if (attr == null) { return; }
                if (isCorrectedTable)
                {
                    /* get _AddedObjects and _RemovedObjects */
                    beforeAddedOIDs = new DS.OID[_AddedObjects.Count];
                    _AddedObjects.Keys.CopyTo(beforeAddedOIDs, 0);
                    beforeRemovedOIDs = new DS.OID[_RemovedObjects.Count];
                    _RemovedObjects.Keys.CopyTo(beforeRemovedOIDs, 0);

                    /* copy _AddedObjects and _RemovedObjects */
                    if (deletedObjects == null) { _RemovedObjects.Clear(); }
                    else { _RemovedObjects = deletedObjects; }
                    if (addedObjects == null) { _AddedObjects.Clear(); }
                    else { _AddedObjects = addedObjects; }

                    /* if we've opened some added by report object, we should open this object */
                    if (_AddedObjects.Count != 0)
                    {
                        foreach (var item in _AddedObjects)
                        {
                            IObjectHolder objHolder;
                            if (asObjectHolder.CreatedObjects.TryGetValue(item.Key, out objHolder))
                            {
                                // Objects created in the parent and added to this table get a
                                // clone of the parent's holder, so QueryObjects returns it instead
                                // of fetching from the cache.
                                _OpenedObjects[item.Key] = ((ObjectHolder)objHolder).InternalClone(true);
                            }
                        }
                    }
                }

                // When this load did not correct, the sets from an earlier correction are still
                // applied, so a fresh kernel result keeps earlier local changes.
                if (_RemovedObjects.Count == 0 && _AddedObjects.Count == 0) { return; }

                // Removed and added OIDs are filtered out, then added ones are appended in
                // dictionary order. Example: [A,B,C] with removed {B} and added {C,D} becomes [A]
                // followed by C and D.
                var list = new List<DS.OID>(_ObjectOIDs.Length);
                for (var i = 0; i < _ObjectOIDs.Length; i++)
                {
                    if (!_RemovedObjects.ContainsKey(_ObjectOIDs[i]) && !_AddedObjects.ContainsKey(_ObjectOIDs[i]))
                    {
                        list.Add(_ObjectOIDs[i]);
                    }
                }

                list.AddRange(_AddedObjects.Keys);
                _ChangeObjectOIDsAndPosition(list.ToArray());
            }

            if (ContainerAttribute != null)
            {
                /* If table was already loaded and we've corrected it, then prepare all _AddedObjects and _RemovedObjects
                     * and call the delegates */
                if (isLoaded)
                {
                    // The current keys are copied under the lock and compared with the previous
                    // keys through Sets.Subtract; deletions are relayed before additions, both
                    // tagged with the container attribute's tag.
                    var newAddedOIDs = new DS.OID[_AddedObjects.Count];
                    var newRemovedOIDs = new DS.OID[_RemovedObjects.Count];
                    lock (this)
                    {
                        _AddedObjects.Keys.CopyTo(newAddedOIDs, 0);
                        _RemovedObjects.Keys.CopyTo(newRemovedOIDs, 0);
                    }

                    /* get new added and new removed */
                    var newAddedSetOIDs = Sets.Subtract(newAddedOIDs, beforeAddedOIDs);
                    var newRemovedSetOIDs = Sets.Subtract(newRemovedOIDs, beforeRemovedOIDs);

                    if (newRemovedSetOIDs.Length > 0)
                    {
                        _NotifyAdvisers(EventType.RowsDeleted, newRemovedSetOIDs,
                                            new DS.TPropertyTag[] { ContainerAttribute.Tag }, null);
                    }
                    if (newAddedSetOIDs.Length > 0)
                    {
                        _NotifyAdvisers(EventType.RowsAdded, newAddedSetOIDs,
                                            new DS.TPropertyTag[] { ContainerAttribute.Tag }, null);
                    }
                }
            }
        }

        /// <summary>
        /// Installs the new array and clamps the position down to its length, so Position equal to
        /// Count means past the last row; the position is never increased.
        /// </summary>
        private void _ChangeObjectOIDsAndPosition(DS.OID[] objectOIDs)
        {
            lock (this)
            {
                _ObjectOIDs = objectOIDs;

                if (_Position > _ObjectOIDs.Length) { _Position = _ObjectOIDs.Length; }
            }
        }

        // private functions
        private void OnRestrictionChanged()
        {
            _InternalClearTable();
        }

        /// <summary>
        /// Hooked up in the constructor; any change to the sort orders drops the loaded OIDs so the
        /// next access queries with the new order.
        /// </summary>
        private void _SortOrders_Changed(object sender, EventArgs e)
        {
            _InternalClearTable();
        }

        /// <summary>
        /// Copies the subscriber keys under the lock so notifications run outside it.
        /// </summary>
        private DS.IContainerTableEvents[] _GetItemsToNotify()
        {
            DS.IContainerTableEvents[] items;
            lock (this)
            {
                items = new DS.IContainerTableEvents[_ItemsToAdvise.Count];
                _ItemsToAdvise.Keys.CopyTo(items, 0);
            }

            return items;
        }

        /// <summary>
        /// Gives "parent\attribute" when both are present, otherwise the default text.
        /// </summary>
        public override string ToString()
        {
            if (_ParentObject != null && _ContainerAttribute != null)
            {
                return String.Format("{0}\\{1}", _ParentObject.ToString(), _ContainerAttribute.ToString());
            }
            return base.ToString();
        }

        /// <summary>
        /// A null lease means the remoting lifetime never expires, so the object stays reachable
        /// until Dispose disconnects it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
