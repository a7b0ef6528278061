/*
 * Keeps one object of the object data store on the client side: its property values, its pending
 * child links and the children created under it, and writes all of these to the server when it is
 * saved. Property values are read lazily through the session's cache manager into per-tag holders,
 * and container properties are patched with the OIDs of children created or added locally. A child
 * created under a new parent is only queued in that parent's created set when saved; the parent's
 * own save then writes itself and then each queued child inside one transaction. Disposal,
 * progress and status travel along the same parent and child links, and a holder that still owns
 * unsaved or opened children postpones its own disposal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.Cache;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.TemplateLibrary;

using PackagePropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using ObjectValues = Dravodor.JalmeZo.ObjectModel.Data.Cache.CacheManager.ObjectValues;
using PropertyValueHolder = Dravodor.JalmeZo.ObjectModel.Data.Cache.CacheManager.PropertyValueHolder;
using DS;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Object = System.Object;
using String = System.String;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;
using StreamCopy = Dravodor.TemplateLibrary.StreamCopy;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    internal partial class ObjectHolder : Holder, IObjectHolder, IObjectHolderExtender, IProgressInfo
    {
        #region Fields
        /// <summary>
        /// Created on first use by GetMetadataValue or SetMetadataValue; an internal clone shares
        /// this dictionary, while a plain clone gets its entries copied one by one.
        /// </summary>
        private Dictionary<String, Object> _Metadata;

        /// <summary>
        /// Set when Dispose had to be postponed because the holder is ready to save or still has
        /// children; ChildDisposed and the parent's _DisposeChildObjects read it to finish the
        /// disposal later.
        /// </summary>
        private bool _NeedToDispose;
        /// <summary>
        /// True until the object exists on the server; _SaveChanges clears it after the data object
        /// is committed, and InternalSaveChanges puts the earlier value back if the save then
        /// fails.
        /// </summary>
        private bool _IsNew;
        /// <summary>
        /// True while the object waits in its parent's created set for the parent's save; Dirty
        /// reports false meanwhile, and a successful save to the server resets it.
        /// </summary>
        private bool _ReadyToSave;

        /// <summary>
        /// For an object made by CreateObject this starts as a temporary OID built from the
        /// parent's base and a fresh GUID; the first save to the server replaces it with the
        /// server's OID.
        /// </summary>
        private OID _ObjectOID;

        /// <summary>
        /// Either given to the constructor or filled lazily by _LoadObjectParent; for an existing
        /// object without one it becomes the access-control parent.
        /// </summary>
        private IObjectHolder _ParentObject;
        /// <summary>
        /// Loaded on demand by ACLParent; for a new object it is the same holder as _ParentObject.
        /// </summary>
        private IObjectHolder _ACLParentObject;

        /// <summary>
        /// The parent's container property that holds this object; read lazily through
        /// ParentContainerAttribute when not given, and used as the container tag when the object
        /// is created on the server.
        /// </summary>
        private IAttributeDescriptionHolder _ContainerAttribute;
        /// <summary>
        /// May be null until Category loads it; _LoadObjectCategory asks the server once and falls
        /// back to a fixed category.
        /// </summary>
        private ICategoryDescriptionHolder _CategoryDescription;

        /// <summary>
        /// Set by SetRoot; it makes IsRoot true without comparing the OID with the session's root
        /// object id.
        /// </summary>
        bool _IsAssignedAsRoot;

        // indicates that the Dispose method is in progress
        private bool _InDispose;

        // hash code cache
        private int _HashCode;

        /// <summary>
        /// Тут содержится локация объекта используя путь до объекта с разбиением на контейнеры
        /// </summary>
        private Dictionary<LocationStringDetection, String> _LocationString = new Dictionary<LocationStringDetection, String>();

        /// <summary>
        /// One property holder per tag, made on first access through the indexers; InternalDispose
        /// sets the field to null, and that null is what the Disposed property tests.
        /// </summary>
        private Dictionary<TPropertyTag, ObjectPropertyHolder> _TagToValues = new Dictionary<TPropertyTag, ObjectPropertyHolder>(PropertyTag.EqualityComparer.Instance);
        private HashSet<TPropertyTag> _DirtyTags = new HashSet<TPropertyTag>();
        /// <summary>
        /// While true, the next property access reloads _ObjectValues from the cache manager and
        /// merges unsaved child links into the containers; any change to child links or to the
        /// fetched attribute list sets it again.
        /// </summary>
        private bool _ForceLoadObjectValues = true;
        /// <summary>
        /// The cached values the property holders read from; _LoadObjectValues replaces it on every
        /// forced reload.
        /// </summary>
        private ObjectValues _ObjectValues;
        /// <summary>
        /// Share of the current save done so far, between 0 and 1; reset at the start of
        /// _SaveChanges and raised by _StepProgress.
        /// </summary>
        private double _CurrentProgress;
        /// <summary>
        /// Вложенные объекты, которые были открыты из текущего
        /// </summary>
        private Dictionary<OID, IObjectHolder> _OpenedChildObjects = new Dictionary<OID, IObjectHolder>(OIDConverter.EqualityComparer.Instance);
        ///<summary>
        /// Вложенные (созданные) объекты, которые должны быть сохранены в БД.
        /// Ключем является условный OID. Объекты будут заменены на актуальные OID после сохранения изменений
        /// </summary>
        private Dictionary<OID, IObjectHolder> _CreatedObjects = new Dictionary<OID, IObjectHolder>(OIDConverter.EqualityComparer.Instance);
        /// <summary>
        /// Добавляемые объекты
        /// </summary>
        internal Dictionary<TPropertyTag, Dictionary<OID, bool>> _ObjectsToAdd = new Dictionary<TPropertyTag, Dictionary<OID, bool>>(PropertyTag.EqualityComparer.Instance);
        /// <summary>
        /// Удаляемые объекты
        /// </summary>
        internal Dictionary<TPropertyTag, Dictionary<OID, bool>> _ObjectsToRemove = new Dictionary<TPropertyTag, Dictionary<OID, bool>>(PropertyTag.EqualityComparer.Instance);

        /// <summary>
        /// Used as a set: the keys are the notifiers and every value is null. Disposal sets the
        /// field to null, after which advising and unadvising do nothing and no notifier is called.
        /// </summary>
        private Dictionary<IObjectHolderEventsNotifier, object> _Subscribers = new Dictionary<IObjectHolderEventsNotifier, object>();
        /// <summary>
        /// Таблицы, которые были прочитаны и использовались в проекции объекта
        /// </summary>
        private Dictionary<TPropertyTag, Dictionary<ObjectContainer, bool>> _CorrectedTables = new Dictionary<TPropertyTag, Dictionary<ObjectContainer, bool>>(PropertyTag.EqualityComparer.Instance);

        /// <summary>
        /// Загружаемые атрибуты.
        /// </summary>
        private Collections.AttributeCollection _AttributeCollection;
        #endregion

        #region Event members
        public event BeforeSaveObjectHolderEventHandler BeforeSave;
        public event AfterSaveObjectHolderEventHandler AfterSave;

        public event EventHandler Disposing;

        /// <summary>
        /// Registering the same notifier twice keeps one entry, because the dictionary entry for
        /// that key is overwritten rather than added.
        /// </summary>
        public void AdviseOnObjectHolderEvents(IObjectHolderEventsNotifier objHolderEvents)
        {
            if (null == _Subscribers)
            {
                return;
            }
            lock (_Subscribers)
            {
                _Subscribers[objHolderEvents] = null;
            }
        }
        /// <summary>
        /// Removing a notifier that was never advised does nothing.
        /// </summary>
        public void UnadviseFromObjectHolderEvents(IObjectHolderEventsNotifier objHolderEvents)
        {
            if (null == _Subscribers)
            {
                return;
            }
            lock (_Subscribers)
            {
                _Subscribers.Remove(objHolderEvents);
            }
        }

        /// <summary>
        /// Subscribed notifiers hear about the save before the BeforeSave handlers do;
        /// savingToServer tells whether the save goes to the server or only queues the object in
        /// its parent.
        /// </summary>
        protected virtual void OnBeforeSaveChanges(bool savingToServer)
        {
            IObjectHolderEventsNotifier[] subscribers = this._GetSubscriberEventsNotifiers();
            if (null != subscribers)
            {
                foreach (IObjectHolderEventsNotifier subscriber in subscribers)
                {
                    if (null != subscriber)
                    {
                        subscriber.BeforeSaveChanges(this, savingToServer);
                    }
                }
            }
            if (null != BeforeSave)
            {
                BeforeSave(this, new BeforeSaveObjectHolderEventArgs(savingToServer));
            }
        }
        /// <summary>
        /// Called from the finally block of InternalSaveChanges, so it also runs after a failed
        /// save, with succeeded false.
        /// </summary>
        protected virtual void OnAfterSaveChanges(bool succeeded, bool savingToServer)
        {
            IObjectHolderEventsNotifier[] subscribers = this._GetSubscriberEventsNotifiers();
            if (null != subscribers)
            {
                foreach (IObjectHolderEventsNotifier subscriber in subscribers)
                {
                    if (null != subscriber)
                    {
                        subscriber.AfterSaveChanges(this, succeeded, savingToServer);
                    }
                }
            }
            if (null != AfterSave)
            {
                AfterSave(this, new AfterSaveObjectHolderEventArgs(savingToServer, succeeded));
            }
        }
        /// <summary>
        /// Raised first in InternalDispose, while the holder's fields are still set.
        /// </summary>
        protected virtual void OnDisposing(EventArgs e)
        {
            if (null != Disposing)
            {
                Disposing(this, e);
            }
        }

        /// <summary>
        /// Copies the keys under the lock so that callbacks run without holding it and may advise
        /// or unadvise meanwhile; after disposal an empty array is returned.
        /// </summary>
        private IObjectHolderEventsNotifier[] _GetSubscriberEventsNotifiers()
        {
            if (null == _Subscribers)
            {
                return new IObjectHolderEventsNotifier[0];
            }

            IObjectHolderEventsNotifier[] ret;

            lock (_Subscribers)
            {
                ret = _Subscribers.GetKeyArray();
            }
            return ret;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Values passed in objectValues are used as they are; when fetchedAttributes is null the
        /// first property access forces a load from the cache manager. For a new object with a
        /// category the category OID property is written at once, while a new object without one
        /// takes the first category found for the base object category id and writes no property.
        /// </summary>
        public ObjectHolder(JalmeZoSession sessionHolder, OID objectOID, IAttributeDescriptionHolder containerAttribute, ICategoryDescriptionHolder categoryDescription, IObjectHolder parentObject, ObjectValues objectValues, Collections.IAttributeCollection fetchedAttributes, bool newObject)
            : base(sessionHolder)
        {
            if (null == sessionHolder)
            {
                throw new ArgumentNullException("sessionHolder");
            }
            AllowSavingToServer = true;
            this._ObjectOID = objectOID;
            this._ParentObject = parentObject;
            this._ContainerAttribute = containerAttribute;
            this._CategoryDescription = categoryDescription;
            this._IsNew = newObject;
            _ObjectValues = objectValues;
            _ForceLoadObjectValues = null == fetchedAttributes;
            if (newObject)
            {
                if (null != this._CategoryDescription)
                {
                    this[PropertyTags.ObjectCategoryOID].OID = _CategoryDescription.Id;
                }
                else
                {
                    // The fallback only sets the description; no category OID property is written
                    // here.
                    _CategoryDescription = this.Session.CategoriesManager.GetCategories(Categories.CategoryObjectOID)[0];
                }
            }
            if (null != fetchedAttributes)
            {
                lock (this)
                {
                    // A new AttributeCollection is built from the given one and watched, so any
                    // change to it marks the values for reloading.
                    _AttributeCollection = new Collections.AttributeCollection(fetchedAttributes);
                    _AttributeCollection.Changed += _AttributeCollection_Changed;
                }
            }
        }
        #endregion
        #region Methods

        #region IObjectHolder Members
        /// <summary>
        /// Returns null for a key that was never set.
        /// </summary>
        public object GetMetadataValue(String key)
        {
            _InitializeMetadataStorage();
            Object retObj;
            _Metadata.TryGetValue(key, out retObj);
            return retObj;
        }


        private void _InitializeMetadataStorage()
        {
            if (_Metadata == null)
            {
                _Metadata = new Dictionary<String, Object>();
            }
        }


        public void SetMetadataValue(String key, Object value)
        {
            _InitializeMetadataStorage();
            _Metadata[key] = value;
        }

        /// <summary>
        /// False once the holder is disposed, because disposal sets both collections to null.
        /// </summary>
        private bool _HasOpenedChildren
        {
            get
            {
                if (null == _OpenedChildObjects || null == _CreatedObjects)
                {
                    return false;
                }
                return 0 != _OpenedChildObjects.Count || 0 != _CreatedObjects.Count;
            }
        }

        /// <summary>
        /// An object that exists on the server and may save to it throws NotImplementedException,
        /// pointing to the server's CopyObjects. Otherwise the own properties are copied first,
        /// then each ready-to-save created child is rebuilt under the destination with the same
        /// container attribute and category, copied the same way together with its own children,
        /// and saved, which queues it in or writes it through the destination.
        /// </summary>
        public void CopyTo(IObjectHolder destinationObject, params TPropertyTag[] tagsExclude)
        {
            if (this.AllowSavingToServer && !IsNew)
            {
                throw new NotImplementedException("CopyTo not implemented for existing objects. Use ISession.ObjectDataManagment.CopyObjects.");
            }
            PartialCopyTo(destinationObject, tagsExclude);
            // A copy of the dictionary is enumerated so that changes to _CreatedObjects during the
            // nested copies and saves cannot break the loop.
            foreach (var child in new Dictionary<OID, IObjectHolder>(_CreatedObjects))
            {
                if (((ObjectHolder)child.Value).ReadyToSave)
                {
                    var clone = destinationObject.CreateObject(((ObjectHolder)child.Value)._ContainerAttribute, ((ObjectHolder)child.Value)._CategoryDescription);
                    child.Value.CopyTo(clone, tagsExclude);
                    ((ITransactiveEntity)clone).SaveChanges();
                }
            }
        }

        /// <summary>
        /// Copies property values into destinationObject without creating any children. Values
        /// already loaded here are written first; for an existing object the remaining properties
        /// are then read from the server, ordinary ones in one batched call and binary ones through
        /// stream copies.
        /// </summary>
        public void PartialCopyTo(IObjectHolder destinationObject, params TPropertyTag[] tagsExclude)
        {
            if (null == destinationObject)
            {
                throw new ArgumentNullException("destinationObject");
            }

            // Owner, access-control settings, parent, timestamps and size always stay as they are
            // on the destination; the caller's tags are added to this set.
            Dictionary<TPropertyTag, object> excludeTags = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance)
            {
                {PackagePropertyTags.ObjectOwnerOID,null},
                {PackagePropertyTags.InheritACLFromParent,null},
                {PackagePropertyTags.ACLInfo,null},
                {PackagePropertyTags.ParentObjectOID,null},
                {PropertyTags.ObjectCreationTime,null},
                {PropertyTags.ObjectModificationTime,null},
                {PropertyTags.ObjectSize,null},
            };
            
            if (null != tagsExclude)
            {
                Sets.FillDictionary(excludeTags, tagsExclude);
            }
            Dictionary<TPropertyTag, object> replacedProp = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
            // Only holders whose value exists are copied; deleted or never-set values leave the
            // destination untouched.
            lock (this)
            {
                foreach (KeyValuePair<TPropertyTag, ObjectPropertyHolder> pair in _TagToValues)
                {
                    if (null != pair.Value && pair.Value.Exists && !excludeTags.ContainsKey(pair.Key))
                    {
                        // A container value that points at a locally created child is skipped,
                        // since CopyTo recreates that child under a new OID; for a multi-value
                        // container one such OID is enough to skip the whole property.
                        if (pair.Key.IsContainerTag() && _CreatedObjects != null && _CreatedObjects.Count > 0)
                        {
                            if (!pair.Key.IsMultiValue())
                            {
                                IObjectHolder refObj = null;
                                if (_CreatedObjects.TryGetValue(pair.Value.OID, out refObj))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                bool isContained = false;
                                for (int i = 0; i < pair.Value.OIDs.Length; i++)
                                {
                                    OID curOid = pair.Value.OIDs[i];
                                    IObjectHolder refObj = null;
                                    if (_CreatedObjects.TryGetValue(curOid, out refObj))
                                    {
                                        isContained = true;
                                        break;
                                    }
                                }
                                if (isContained)
                                {
                                    continue;
                                }
                            }
                        }
                        destinationObject[pair.Key].Value = pair.Value.Value;
                        // Remembers the tags already written so the server read below does not
                        // overwrite them.
                        replacedProp[pair.Key] = null;
                    }
                }
            }
            if (!IsNew)
            {
                // Only the first row is used because exactly one OID is asked for.
                TPropertyTag[][] allTags = Session.ObjectDataManager.GetAllPropertiesTags(new OID[] { Id });
                if (allTags != null && allTags.Length > 0 && allTags[0] != null && allTags[0].Length > 0)
                {
                    List<TPropertyTag> streamTags = new List<TPropertyTag>();
                    List<TPropertyTag> propertyTags = new List<TPropertyTag>();
                    for (int i = 0; i < allTags[0].Length; i++)
                    {
                        if (!excludeTags.ContainsKey(allTags[0][i]) && !replacedProp.ContainsKey(allTags[0][i]))
                        {
                            // Binary properties are copied through streams rather than as values.
                            if (allTags[0][i].Type == (short)DS.ptBinary.ConstVal)
                            {
                                streamTags.Add(allTags[0][i]);
                            }
                            else
                            {
                                propertyTags.Add(allTags[0][i]);
                            }
                        }
                    }
                    if (propertyTags.Count > 0)
                    {
                        IPropertyValueHolder[][] propVals = Session.GetObjectsProperties(new OID[] { Id }, propertyTags.ToArray());
                        if (propVals != null && propVals.Length > 0 && propVals[0] != null)
                        {
                            for (int i = 0; i < propVals[0].Length; i++)
                            {
                                if (propVals[0][i].Exists)
                                {
                                    // propVals[0] lines up with propertyTags by index, so entry i
                                    // is written to propertyTags[i]; properties the server reports
                                    // as missing are left unset on the destination.
                                    destinationObject[propertyTags[i]].Value = propVals[0][i].Property;
                                }
                            }
                        }
                    }
                    if (streamTags.Count > 0)
                    {
                        foreach (var streamTag in streamTags)
                        {
                            // A stream whose opening or copying raises InvalidOperationException
                            // is left out, and the next one is tried.
                            try
                            {
                                using (var inStream = this[streamTag].OpenStream(BinaryStreamAccessMode.Read, true))
                                using (var outStream = destinationObject[streamTag].OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
                                {
                                    StreamCopy.Copy(inStream, outStream);
                                }
                            }
                            catch (InvalidOperationException)
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only for clones made by InternalClone(true), which share their property holders
        /// with the original; it stops _ClearTagToValues and _RemoveObjectPropery from disposing
        /// holders the original still uses.
        /// </summary>
        private bool IsInternalClone { get; set; }

        /// <summary>
        /// Stops listening to a clone that is disposed before it was ever saved.
        /// </summary>
        private void _Clone_Disposing(object sender, EventArgs e)
        {
            _UnadviseFromParentObject(sender as IObjectHolder);
        }

        private void _UnadviseFromParentObject(IObjectHolder clone)
        {
            clone.AfterSave -= _Clone_AfterSave;
            clone.Disposing -= _Clone_Disposing;
        }

        private void _Clone_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // The clone saved: this holder goes on with the OID the server gave it (its children are created under that one).
            _ObjectOID = ((IObjectHolder)sender).Id;
            _IsNew = false;
            _UnadviseFromParentObject(sender as IObjectHolder);
        }

        /// <summary>
        /// Builds a second holder on the same object. With isInternal true the clone shares this
        /// holder's property holders, pending links, created children, corrected tables and
        /// metadata, so changes made through either are seen by both; otherwise it gets its own
        /// copies and empty opened-children and corrected-table maps. The location cache is shared
        /// in both cases. When this object is new, the clone's first successful save moves this
        /// holder onto the server OID.
        /// </summary>
        internal IObjectHolder InternalClone(bool isInternal)
        {
            // Object initializer assignments run after the constructor body, so what the
            // constructor wrote into the clone's own property map is replaced below.
            ObjectHolder clone = new ObjectHolder(Session as JalmeZoSession, _ObjectOID, _ContainerAttribute, _CategoryDescription, _ParentObject, _ObjectValues, _AttributeCollection, IsNew)
            {
                _ACLParentObject = _ACLParentObject,
                _IsAssignedAsRoot = _IsAssignedAsRoot,
                _ReadyToSave = _ReadyToSave,
                _LocationString = _LocationString,
                AllowSavingToServer = AllowSavingToServer,
            };
            if (clone != null && IsNew)
            {
                clone.AfterSave += _Clone_AfterSave;
                clone.Disposing += _Clone_Disposing;
            }
            if (isInternal)
            {
                // Assigning the same dictionary instances is what lets InternalSaveChanges
                // recognise a child made under this clone by comparing _CreatedObjects references.
                clone._CorrectedTables = _CorrectedTables;
                clone._ObjectsToAdd = _ObjectsToAdd;
                clone._ObjectsToRemove = _ObjectsToRemove;
                clone._CreatedObjects = _CreatedObjects;
                clone._Metadata = _Metadata;
                clone._TagToValues = _TagToValues;
                clone.IsInternalClone = true;
            }
            else
            {
                if (_Metadata != null)
                {
                    foreach (var keyValue in _Metadata)
                    {
                        clone.SetMetadataValue(keyValue.Key, keyValue.Value);
                    }
                }
                foreach (var child in _CreatedObjects)
                {
                    // Each created child is cloned recursively as a plain clone with its own
                    // state.
                    clone._CreatedObjects[child.Key] = ((ObjectHolder)child.Value).InternalClone(false);
                }

                clone._TagToValues = new Dictionary<TPropertyTag, ObjectPropertyHolder>(PropertyTag.EqualityComparer.Instance);
                foreach (var pair in _TagToValues)
                {
                    // Every property holder is cloned for the new owner, so edits to the clone's
                    // values do not reach this holder.
                    clone._TagToValues[pair.Key] = pair.Value.Clone(clone);
                }

                // Only the outer dictionaries are new; each per-tag inner dictionary is the same
                // instance in both holders, so later changes under an already present tag reach
                // both.
                clone._ObjectsToAdd = new Dictionary<TPropertyTag, Dictionary<OID, bool>>(_ObjectsToAdd, PropertyTag.EqualityComparer.Instance);
                clone._ObjectsToRemove = new Dictionary<TPropertyTag, Dictionary<OID, bool>>(_ObjectsToRemove, PropertyTag.EqualityComparer.Instance);
            }
            return clone;
        }
        public IObjectHolder Clone()
        {
            return InternalClone(false);
        }

        /// <summary>
        /// Exposes the live dictionary, not a copy.
        /// </summary>
        internal IDictionary<OID, IObjectHolder> CreatedObjects { get { return _CreatedObjects; } }

        /// <summary>
        /// Указывает, что объект дерева должен быть уничтожен по окончанию сохранения предыдущей ветки
        /// </summary>
        public bool NeedToDispose
        {
            get
            {
                return _NeedToDispose;
            }
            set
            {
                _NeedToDispose = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return _IsNew;
            }
        }

        public void SetRoot()
        {
            _IsAssignedAsRoot = true;
        }

        /// <summary>
        /// True when SetRoot was called or when the OID equals the session's root object id.
        /// </summary>
        public bool IsRoot
        {
            get
            {
                if (_IsAssignedAsRoot)
                {
                    return _IsAssignedAsRoot;
                }
                return OIDConverter.Equals(Session.RootObjectId, this._ObjectOID);
            }
        }

        /// <summary>
        /// ID объекта.
        /// </summary>
        public OID Id
        {
            get
            {
                this.CheckNotDisposed();
                return _ObjectOID;
            }
            // Allowed only while the object is new, otherwise InvalidOperationException. The
            // parent's created map is keyed by this OID, so the entry is moved to the new key
            // before the field changes; _SaveChanges uses this to swap the temporary OID for the
            // server's.
            set
            {
                this.CheckNotDisposed();
                this._CheckItNotNew();
                var parentObject = _ParentObject as ObjectHolder;
                if (parentObject != null)
                {
                    parentObject.CorrectCreatedObjectsOIDs(this, _ObjectOID, value);
                }
                _ObjectOID = value;
            }
        }

        /// <summary>
        /// Re-keys only when oldOID was present, so a child not yet committed to this holder is
        /// left alone. Example: a child queued under temporary T and saved with server id S ends up
        /// under key S.
        /// </summary>
        internal void CorrectCreatedObjectsOIDs(IObjectHolder objectHolder, OID oldOID, OID newOID)
        {
            if (null == objectHolder)
            {
                throw new ArgumentNullException("objectHolder");
            }
            if (_CreatedObjects.Remove(oldOID))
            {
                _CreatedObjects[newOID] = objectHolder; 
            }
        }

        /// <summary>
        /// Reading loads the category lazily; setting also writes the category OID property through
        /// CategoryId, which then replaces the description with the one the categories manager
        /// returns for that id.
        /// </summary>
        public ICategoryDescriptionHolder Category
        {
            get
            {
                this.CheckNotDisposed();

                this._LoadObjectCategory();

                return this._CategoryDescription;
            }
            set
            {
                this.CheckNotDisposed();
                if (null == value)
                {
                    throw new ArgumentNullException();
                }
                this._CategoryDescription = value;
                this.CategoryId = value.Id;
            }
        }

        public OID CategoryId
        {
            get
            {
                this.CheckNotDisposed();

                // Reading goes through the property holder and may trigger a value load; an object
                // without this property raises ApplicationException.
                IObjectPropertyHolder categoryIdHolder = this[PropertyTags.ObjectCategoryOID];
                if (null == categoryIdHolder || !categoryIdHolder.Exists)
                {
                    throw new ApplicationException( String.Format(Resource.CategoryNotFound, _ObjectOID.ToStringRepresentation()) );
                }

                return categoryIdHolder.OID;
            }
            set
            {
                // An id the categories manager does not know raises ArgumentOutOfRangeException
                // before anything is changed.
                ICategoryDescriptionHolder[] find = this.Session.CategoriesManager.GetCategories(value);
                if (null == find || 0 == find.Length || null == find[0])
                {
                    throw new ArgumentOutOfRangeException();
                }

                IObjectPropertyHolder categoryIdHolder = this[PropertyTags.ObjectCategoryOID];

                categoryIdHolder.OID = value;

                this._CategoryDescription = find[0];
            }
        }

        /// <summary>
        /// В случае, если это наследованный объект JalmeZo.System.Object, то возращается его родительский объект
        /// (для создаваемого объекта нет смысла)
        /// </summary>
        public IObjectHolder Parent
        {
            // For an existing object without a parent, reading this opens the access-control
            // parent and keeps it as the parent too; a new object without a parent returns null.
            get
            {
                this.CheckNotDisposed();

                this._LoadObjectParent(false);

                return this._ParentObject;
            }
        }

        public IObjectHolder ACLParent
        {
            get
            {
                this.CheckNotDisposed();

                this._LoadObjectParent(true);

                return this._ACLParentObject;
            }
        }

        public bool Locked
        {
            // True only when the server reports a lock and that lock belongs to the user the
            // session acts as; a lock held by someone else reads as false.
            get
            {
                OID lockUserID;
                if (Session.ObjectDataManager.TryGetLockObjectInfo(Id, out lockUserID) && OIDConverter.Equals(Session.ActAsUserOID, lockUserID))
                {
                    return true;
                }

                return false;
            }
            set
            {
                // When the lock is refused, the id of the lock holder from TryLockObject is
                // resolved to user info so the exception can carry the holder's name and id.
                if (value)
                {
                    OID lockID;
                    if (!Session.ObjectDataManager.TryLockObject(Id, out lockID))
                    {
                        UserInfo lockInfo = Session.AccessControlManager.UserManagment.GetUserInfos(new OID[] { lockID })[0];
                        throw new ObjectLockedException(lockInfo.FullName, lockInfo.UserOID, string.Format(Resource.ObjectWithIDLockedByUser, OIDConverter.ToString(Id), lockInfo.FullName));
                    }
                }
                else
                {
                    // Setting false asks the server to unlock without checking who holds the lock.
                    Session.ObjectDataManager.UnlockObject(Id);
                }
            }
        }



        /// <summary>
        /// Falls back to the without-name resource when the category has no display attribute or
        /// the display value reports an error.
        /// </summary>
        public string DisplayName
        {
            get
            {
                IAttributeDescriptionHolder nameAttr = Category.DisplayAttribute;

                if (null == nameAttr)
                {
                    return Resource.WithoutName;
                }

                IObjectPropertyHolder nameProp = this[nameAttr.Tag];

                if (nameProp.ErrorValue != 0)
                {
                    return Resource.WithoutName;
                }

                return nameProp.ToString();
            }
        }

        /// <summary>
        /// Does not return null: a tag the category does not know still gets a holder built from
        /// the raw tag.
        /// </summary>
        public IObjectPropertyHolder this[TPropertyTag tag]
        {
            get
            {
                return this._InternalGetObjectPropertyHolder(tag, null);
            }
        }

        /// <summary>
        /// Returns null when the category has no attribute of that name; otherwise the attribute is
        /// passed along so the holder does not look it up again.
        /// </summary>
        public IObjectPropertyHolder this[string attributeName]
        {
            get
            {
                IAttributeDescriptionHolder attr = this.Category[attributeName];
                if (null == attr)
                {
                    return null;
                }
                else
                {
                    return _InternalGetObjectPropertyHolder(attr.Tag, attr);
                }
            }
        }

        /// <summary>
        /// A found attribute is stored in _ContainerAttribute, which later calls and the save then
        /// use; a null result is not stored and is looked up again next time.
        /// </summary>
        public IAttributeDescriptionHolder ParentContainerAttribute
        {
            get
            {
                this.CheckNotDisposed();
                if (null != _ContainerAttribute)
                {
                    return _ContainerAttribute;
                }
                return _ContainerAttribute = _LoadContainerAttribute(LocationStringDetection.DetectByAllContainers);
            }
        }

        public bool ReadyToSave
        {
            get
            {
                return _ReadyToSave;
            }
            set
            {
                _ReadyToSave = value;
            }
        }

        /// <summary>
        /// Decided by _TagToValues being null, which only InternalDispose sets.
        /// </summary>
        internal bool Disposed
        {
            get
            {
                lock (this)
                {
                    return null == _TagToValues;
                }
            }
        }

        /// <summary>
        /// A nested call during disposal returns at once. Child objects marked for disposal are
        /// released first. The holder itself then stays alive, only marked with NeedToDispose, when
        /// it is an existing object with opened or created children, or when it is ready to save;
        /// ChildDisposed or the parent's _DisposeChildObjects completes it later.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_InDispose)
            {
                return;
            }
            _InDispose = true;

            try
            {
                if (disposing)
                {
                    // Advanced interfaces are released even when the rest of the disposal is
                    // postponed.
                    Disposable.TryDisposeAndClear(ref _AdvancedInterfaces);
                    this._DisposeChildObjects(false);
                    if (this._HasOpenedChildren && !IsNew || ReadyToSave)
                    {
                        this._NeedToDispose = true;
                        return;
                    }

                    InternalDispose();
                }
            }
            finally
            {
                _InDispose = false;
            }
        }

        /// <summary>
        /// Order matters here: Disposing handlers and the parent run while the fields are still
        /// set, so they can still read Id. The parent drops this holder from its opened children,
        /// the session drops it from its new objects, subscribers are told, and only then are the
        /// fields cleared; clearing _TagToValues is what marks the holder as disposed.
        /// </summary>
        private void InternalDispose()
        {
            OnDisposing(EventArgs.Empty);
            this._DisposeChildObjects(false);
            var parent = this._ParentObject as ObjectHolder;
            if (parent != null)
            {
                parent.ChildDisposed(this);
            }
            if (null != this.SessionHolder)
            {
                SessionHolder.RemoveNewCreatedObject(this);
            }
            IObjectHolderEventsNotifier[] subscribers = this._GetSubscriberEventsNotifiers();
            if (null != subscribers)
            {
                foreach (IObjectHolderEventsNotifier subscriber in subscribers)
                {
                    if (null != subscriber)
                    {
                        subscriber.ObjectDisposed(this);
                    }
                }
            }
            lock (this)
            {
                _ClearAttributeCollection();
                this._ParentObject = null;
                this._ACLParentObject = null;
                this._ContainerAttribute = null;
                this._CategoryDescription = null;
                this._CreatedObjects = null;
                this._OpenedChildObjects = null;
                this._LocationString = null;

                this._ObjectsToAdd = null;
                this._ObjectsToRemove = null;

                this._ObjectValues = null;

                // Property holders are disposed unless this is an internal clone, whose holders
                // the original still uses.
                _ClearTagToValues();
                _TagToValues = null;
                _Subscribers = null;

                _CorrectedTables = null;
            }

            // The base disposal runs last, after every field here is cleared.
            base.Dispose(true);
        }

        /// <summary>
        /// Runs when an opened child completes its disposal. If this holder had postponed its own
        /// disposal and is not ready to save, it finishes once no opened or created children are
        /// left, or at once when it is new.
        /// </summary>
        private void ChildDisposed(ObjectHolder objectHolder)
        {
            if (null == _OpenedChildObjects)
            {
                return;
            }
            _OpenedChildObjects.Remove(objectHolder.Id);
            if (!_HasOpenedChildren || IsNew)
            {
                if (false == this.ReadyToSave && this.NeedToDispose)
                {
                    InternalDispose();
                }
            }
        }

        /// <summary>
        /// Opens a child object. Objects created in this object and not yet saved are returned as internal clones.
        /// </summary>
        public IObjectHolder OpenObject(IAttributeDescriptionHolder containerAttribute, OID objectOID)
        {
            CheckNotDisposed();

            // Only attributes whose tag type, with flags removed, is the OID type can hold
            // objects; a null attribute passes this check.
            if (containerAttribute != null && PropertyTag.TypeRemoveFlags(containerAttribute.Tag.Type) != (short)DS.ptOID.ConstVal)
            {
                throw new InvalidOperationException(Resource.AttributeNotContainer);
            }
            // for create new object
            IObjectHolder obj;
            // A child created here and not yet on the server cannot be opened from the server, so
            // an internal clone sharing its state with the queued child is returned.
            if (_CreatedObjects.TryGetValue(objectOID, out obj))
            {
                return ((ObjectHolder)obj).InternalClone(true);
            }
            obj = Session.OpenObjectEx(objectOID, containerAttribute, null, this);
            // Recorded under the Id of the holder the session returned, which is the key
            // ChildDisposed removes later.
            _OpenedChildObjects[obj.Id] = obj;
            return obj;
        }

        /// <summary>
        /// Opens the server's raw data object; a new object has none yet and throws. Without a
        /// container attribute an empty tag is passed.
        /// </summary>
        public DS.IObject OpenDataObject()
        {
            if (this.IsNew)
            {
                throw new InvalidOperationException( Resource.ObjectNotCreatedInServer );
            }
            return ((DS.IDataStoragesManager)((FD.IUserSession)this.Session.Session)).OpenObject(null == _ContainerAttribute ? new DS.TPropertyTag() : _ContainerAttribute.Tag, Id);
        }

        /// <summary>
        /// Returns the container attribute that holds this object in its parent.
        /// </summary>
        public IAttributeDescriptionHolder GetParentContainerAttribute(LocationStringDetection locationStringDetection)
        {
            // Only the all-containers mode is cached, through ParentContainerAttribute; the other
            // modes query the server on every call.
            if (null != _ContainerAttribute)
            {
                return _ContainerAttribute;
            }
            else
            {
                if (locationStringDetection == LocationStringDetection.DetectByAllContainers)
                {
                    return ParentContainerAttribute;
                }
                return _LoadContainerAttribute(locationStringDetection);
            }
        }

        /// <summary>
        /// Results are cached per detection mode in _LocationString, which clones share. Without a
        /// container attribute, a root object gives "UniqueName/Id", and any other object takes the
        /// server's location string; when that string starts with "/", the parent's Id is put in
        /// front, so server string "/x" with parent P gives "UniqueName/P/x". With a container
        /// attribute the path is built locally by _BuildLocationString.
        /// </summary>
        public string GetLocationString(LocationStringDetection locationStringDetection)
        {
            CheckNotDisposed();
            if (_LocationString.ContainsKey(locationStringDetection))
            {
                return this._LocationString[locationStringDetection];
            }
            string locString = null;
            if (null == _ContainerAttribute)
            {
                if (IsRoot)
                {
                    locString = string.Format("{0}/{1}", Session.UniqueName, OIDConverter.ToString(Id));
                }
                else
                {
                    string[] tmpLocStr = Session.ObjectDataManager.GetObjectLocationStrings(new OID[] { _ObjectOID }, new LocationStringDetection[] { locationStringDetection });
                    if (!String.IsNullOrEmpty(tmpLocStr[0]))
                    {
                        if (tmpLocStr[0].StartsWith("/"))
                        {
                            tmpLocStr[0] = tmpLocStr[0].Insert(0, Parent.Id.ToStringRepresentation());
                        }
                        locString = String.Format("{0}/{1}", this.Session.UniqueName, tmpLocStr[0]);
                    }
                }
            }
            else
            {
                StringBuilder tmpLocStr = new StringBuilder();
                if (this._BuildLocationString(this, tmpLocStr, locationStringDetection))
                {
                    locString = tmpLocStr.ToString();
                }
            }

            // When no string could be built, ApplicationException is thrown and nothing is cached.
            if (null == locString)
            {
                throw new ApplicationException( Resource.UnableDefineObjectPlace );
            }
            this._LocationString[locationStringDetection] = locString;

            return locString;
        }

        /// <summary>
        /// The new child starts with a temporary OID made from this object's base and a fresh GUID
        /// and is only listed among opened children; it joins _CreatedObjects when its own
        /// SaveChanges commits it here. Defaults are loaded only when a category was given.
        /// </summary>
        public IObjectHolder CreateObject(IAttributeDescriptionHolder containerAttribute, ICategoryDescriptionHolder objectCategory)
        {
            if (null == containerAttribute)
            {
                throw new ArgumentNullException("containerAttribute");
            }

            ObjectHolder obj = new ObjectHolder(this.InternalSession, OIDConverter.FromGuid(_ObjectOID._base, Guid.NewGuid()), containerAttribute, objectCategory, this, null, null, true);
            if (null != objectCategory)
            {
                obj.LoadDefaultValues(false);
            }
            _OpenedChildObjects[obj.Id] = obj;
            return obj;
        }

        /// <summary>
        /// Load default object values.
        /// </summary>
        public void LoadDefaultValues(bool replaceFieldsWithValues)
        {
            // Defaults depend on the parent and the container, so an object lacking either gets
            // none.
            if (null == ParentContainerAttribute || null == Parent)
            {
                return;
            }

            // ReSharper disable AccessToStaticMemberViaDerivedType
            ObjectProperty[] defaultValues = this.Session.ObjectDataManager.GetDefaultValues(Category.Id, Parent.Id, ParentContainerAttribute.Tag);
            // ReSharper restore AccessToStaticMemberViaDerivedType
            if (null == defaultValues)
            {
                return;
            }
            foreach (ObjectProperty prop in defaultValues)
            {
                // Values already present are kept unless replaceFieldsWithValues is true.
                if (!this[prop.PropertyTag].Exists || replaceFieldsWithValues)
                {
                    this[prop.PropertyTag].Value = prop.Value;
                }
            }
        }

        /// <summary>
        /// Помечает таблицы контейнера как требующие корректировки
        /// </summary>
        private void _MakeTablesDirty(TPropertyTag tag)
        {
            // An empty tag or a disposed holder changes nothing.
            if (tag.IsEmpty())
            {
                return;
            }
            if (null == _CorrectedTables)
            {
                return;
            }
            Dictionary<ObjectContainer, bool> foundHolder;
            if (_CorrectedTables.TryGetValue(tag, out foundHolder))
            {
                // The keys are copied first because changing values while enumerating the key
                // collection throws. Each flag set to false tells CorrectTable that this container
                // view must be corrected again.
                ObjectContainer[] objHolders = new ObjectContainer[foundHolder.Keys.Count];
                foundHolder.Keys.CopyTo(objHolders, 0);
                foreach (ObjectContainer objectHolder in objHolders)
                {
                    foundHolder[objectHolder] = false;
                }
            }
        }

        /// <summary>
        /// With no tags the list is dropped and values reload on next access, and FetchedAttributes
        /// rebuilds it from the category's single-value attributes; otherwise the list is replaced
        /// by exactly the given tags.
        /// </summary>
        public void ReSetFetchedAttributes(params TPropertyTag[] tags)
        {
            lock (this)
            {
                if (null == tags || 0 == tags.Length)
                {
                    _ForceLoadObjectValues = true;
                    _ClearAttributeCollection();
                }
                else
                {
                    FetchedAttributes.Clear();
                    foreach (TPropertyTag tag in tags)
                    {
                        FetchedAttributes.Add(tag);
                    }
                }
            }
        }

        /// <summary>
        /// The Changed handler is unhooked before clearing, so clearing cannot reach
        /// _AttributeCollection_Changed; callers that need a reload set _ForceLoadObjectValues
        /// themselves.
        /// </summary>
        private void _ClearAttributeCollection()
        {
            lock (this)
            {
                if (_AttributeCollection != null)
                {
                    _AttributeCollection.Changed -= _AttributeCollection_Changed;
                    _AttributeCollection.Clear();
                    _AttributeCollection = null;
                }
            }
        }

        /// <summary>
        /// The empty check runs under the lock; AssignFrom runs after it, outside the lock, and its
        /// result is returned as it is.
        /// </summary>
        public bool[] ReSetFetchedAttributes(params IAttributeDescriptionHolder[] attributes)
        {
            lock (this)
            {
                if (null == attributes || attributes.Length == 0)
                {
                    _ForceLoadObjectValues = true;
                    _ClearAttributeCollection();
                    return new bool[0];
                }
            }
            return FetchedAttributes.AssignFrom(attributes);
        }

        /// <summary>
        /// Names are mapped through the category, so a name the category lacks gives a null entry
        /// in the array handed to the attribute overload. The list is cleared before that overload
        /// assigns the new attributes.
        /// </summary>
        public bool[] ReSetFetchedAttributes(params String[] attributeNames)
        {
            lock (this)
            {
                if (null == attributeNames || attributeNames.Length == 0)
                {
                    _ForceLoadObjectValues = true;
                    _ClearAttributeCollection();
                    return new bool[0];
                }
            }
            FetchedAttributes.Clear();
            IAttributeDescriptionHolder[] attributes = new IAttributeDescriptionHolder[attributeNames.Length];
            for (int i = 0; i < attributeNames.Length; i++)
            {
                attributes[i] = Category[attributeNames[i]];
            }
            return ReSetFetchedAttributes(attributes);
        }

        /// <summary>
        /// Built on first use from the category's single-value attributes, or empty when there are
        /// none, and watched so changes to it force a reload.
        /// </summary>
        public Collections.IAttributeCollection FetchedAttributes
        {
            get
            {
                lock (this)
                {
                    if (_AttributeCollection == null)
                    {
                        var singleValueAttributes = Category.SingleValueAttributes;
                        _AttributeCollection = singleValueAttributes != null
                                                   ? new Collections.AttributeCollection(singleValueAttributes)
                                                   : new Collections.AttributeCollection();
                        _AttributeCollection.Changed += _AttributeCollection_Changed;
                    }
                    return _AttributeCollection;
                }
            }
        }

        #region AddObjects/RemoveObjects overloads
        /// <summary>
        /// Добавляет объект в множество дочерних объектов. Следует убедиться, что добавляемый объект не является дочерним объектом текущего объекта, иначе получим произвольное поведение, скорее всего filter duplicated
        /// </summary>
        /// <param name="containerAttribute">Атрибут контейнера для добавляемого объекта</param>
        /// <param name="objects">Список ID объектов добавляемых объектов</param>
        public void AddObjects(IAttributeDescriptionHolder containerAttribute, params IObjectHolder[] objects)
        {
            if (null == objects)
            {
                throw new ArgumentNullException("objects");
            }
            // Only the Ids are taken; for a child not yet saved to the server that is its
            // temporary OID.
            OID[] objectOIDs = new OID[objects.Length];
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                objectOIDs[i] = objects[i].Id;
            }
            this.AddObjects(containerAttribute, objectOIDs);
        }
        /// <summary>
        /// Удаляет объекты из множества дочерних объектов
        /// </summary>
        /// <param name="containerAttribute">Атрибут контейнера для удаляемого объекта</param>
        /// <param name="objects">Список ID объектов удаляемых объектов</param>
        public void RemoveObjects(IAttributeDescriptionHolder containerAttribute, params IObjectHolder[] objects)
        {
            if (null == objects)
            {
                throw new ArgumentNullException("objects");
            }
            OID[] objectOIDs = new OID[objects.Length];
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                objectOIDs[i] = objects[i].Id;
            }
            this.RemoveObjects(containerAttribute, objectOIDs);
        }
        /// <summary>
        /// Добавляет объект в множество дочерних объектов
        /// </summary>
        /// <param name="containerAttributeTag">Тэг атрибута контейнера для добавляемого объекта</param>
        /// <param name="objectOIDs">Список ID объектов добавляемых объектов</param>
        public void AddObjects(TPropertyTag containerAttributeTag, params OID[] objectOIDs)
        {
            // Additions are always flagged false, so every added OID is later sent to the server's
            // AddChildren.
            _InternalFillObjectReferences(containerAttributeTag, objectOIDs, _ObjectsToAdd, _ObjectsToRemove, true);
        }
        /// <summary>
        /// Удаляет объекты из множества дочерних объектов
        /// </summary>
        /// <param name="containerAttributeTag">Тэг атрибута контейнера для удаляемого объекта</param>
        /// <param name="objectOIDs">Список ID объектов удаляемых объектов</param>
        public void RemoveObjects(TPropertyTag containerAttributeTag, params OID[] objectOIDs)
        {
            // The removal is recorded before the OID leaves _CreatedObjects, so a locally created
            // child is flagged true and never sent to RemoveChildren. The loop then forgets that
            // child and takes the OID out of the container's loaded value: a single-value
            // container is deleted, a multi-value one keeps the other OIDs. A tag whose holder was
            // never built is skipped.
            _InternalFillObjectReferences(containerAttributeTag, objectOIDs, _ObjectsToRemove, _ObjectsToAdd, false);

            foreach (OID objID in objectOIDs)
            {
                _CreatedObjects.Remove(objID);
                ObjectPropertyHolder propHolder;
                lock (this)
                {
                    if (!_TagToValues.TryGetValue(containerAttributeTag, out propHolder))
                    {
                        continue;
                    }
                }
                if (propHolder.Exists)
                {
                    // Only the exact single-value and multi-value OID types are edited; holders of
                    // other types are left unchanged.
                    switch (containerAttributeTag.Type)
                    {
                        case (short)DS.ptOID.ConstVal:
                            propHolder.DeleteValue();
                            break;
                        case (short)DS.ptmvOID.ConstVal:
                            OID[] allIDs = propHolder.OIDs;
                            List<OID> remainIDs = new List<OID>(allIDs.Length);
                            foreach (OID pid in allIDs)
                            {
                                if (!OIDConverter.Equals(pid, objID))
                                {
                                    remainIDs.Add(pid);
                                }
                            }
                            propHolder.OIDs = remainIDs.ToArray();
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Добавляет объект в множество дочерних объектов. Следует убедиться, что добавляемый объект не является дочерним объектом текущего объекта, иначе получим произвольное поведение, скорее всего filter duplicated
        /// </summary>
        /// <param name="containerAttribute">Атрибут контейнера для добавляемого объекта</param>
        /// <param name="objectOIDs">Список ID объектов добавляемых объектов</param>
        public void AddObjects(IAttributeDescriptionHolder containerAttribute, params OID[] objectOIDs)
        {
            if (null == containerAttribute)
            {
                throw new ArgumentNullException("containerAttribute");
            }
            this.AddObjects(containerAttribute.Tag, objectOIDs);
        }
        /// <summary>
        /// Удаляет объекты из множества дочерних объектов
        /// </summary>
        /// <param name="containerAttribute">Атрибут контейнера для удаляемого объекта</param>
        /// <param name="objectOIDs">Список ID объектов удаляемых объектов</param>
        public void RemoveObjects(IAttributeDescriptionHolder containerAttribute, params OID[] objectOIDs)
        {
            if (null == containerAttribute)
            {
                throw new ArgumentNullException("containerAttribute");
            }
            this.RemoveObjects(containerAttribute.Tag, objectOIDs);
        }

        #endregion

        /// <summary>
        /// Called by a child's save. When the child is only queued, it is registered with the
        /// session and in _CreatedObjects under its current Id, and values will reload so container
        /// properties show it; when the child now exists on the server it is dropped from
        /// _CreatedObjects. In both cases the container value is updated and the container's tables
        /// are marked for correction.
        /// </summary>
        public void CommitCreatedObject(IObjectHolder newChildrenObject, bool isCreatedOnServer)
        {
            IAttributeDescriptionHolder containerAttribute;
            if (!isCreatedOnServer)
            {
                JalmeZoSession dravodor = Session as JalmeZoSession;
                if (dravodor!=null)
                {
                    dravodor.AppendNewCreatedObject(newChildrenObject);    
                }
                _CreatedObjects[newChildrenObject.Id] = newChildrenObject;
                _ForceLoadObjectValues = true;
            }
            else
            {
                if (null == _CreatedObjects)
                {
                    return;
                }

                _CreatedObjects.Remove(newChildrenObject.Id);
            }

            if (null != (containerAttribute = newChildrenObject.ParentContainerAttribute))
            {
                _MergeRefProperty(newChildrenObject.Id, containerAttribute);
            }

            containerAttribute = ((ObjectHolder)newChildrenObject)._ContainerAttribute;

            // An unknown container gives an empty tag, which _MakeTablesDirty ignores.
            _MakeTablesDirty(null == containerAttribute ? new DS.TPropertyTag() : containerAttribute.Tag);

        }

        /// <summary>
        /// For a single-value container the cached holder is dropped and rebuilt on next access.
        /// For a loaded multi-value OID container the new OID is merged in, and when the merge is
        /// what made the holder dirty it is committed, so the link does not count as a pending
        /// change of this object.
        /// </summary>
        private void _MergeRefProperty(OID createdObjectOID, IAttributeDescriptionHolder containerAttribute)
        {
            if (!containerAttribute.Tag.IsMultiValue())
            {
                _RemoveObjectPropery(containerAttribute.Tag);
            }
            else
            {
                ObjectPropertyHolder propHolder;
                lock (this)
                {
                    if (!_TagToValues.TryGetValue(containerAttribute.Tag, out propHolder))
                    {
                        return;
                    }
                }

                if (!propHolder.Exists)
                {
                    return;
                }
                if (containerAttribute.Tag.Type == (short)DS.ptmvOID.ConstVal)
                {
                    Boolean isDirty = propHolder.Dirty;
                    OID[] collection = propHolder.OIDs;
                    Arrays.Merge(ref collection, new OID[] { createdObjectOID }, OIDConverter.EqualityComparer.Instance);
                    propHolder.OIDs = collection;
                    if (isDirty != propHolder.Dirty)
                    {
                        propHolder.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Drops the cached holder for the tag so the next access builds it again from
        /// _ObjectValues; an internal clone removes it without disposing it, because the original
        /// shares it.
        /// </summary>
        private void _RemoveObjectPropery(TPropertyTag propertyTag)
        {
            lock (this)
            {
                ObjectPropertyHolder property;
                if (!_TagToValues.TryGetValue(propertyTag, out property))
                {
                    return;
                }
                if (!IsInternalClone)
                {
                    property.TryDispose();
                }
                _TagToValues.Remove(propertyTag);
            }
        }

        /// <summary>
        /// When true, GetAddedChildrenByNecessaryTag also lists created children that are not yet
        /// ready to save.
        /// </summary>
        public bool IncludeUnsavedObjectsInContainers { get; set; }
        /// <summary>
        /// When false, a save only queues the object in its parent, and CopyTo also accepts
        /// existing objects. The constructor sets it to true.
        /// </summary>
        public bool AllowSavingToServer { get; set; }

        /// <summary>
        /// Lists the OIDs a container shows on top of what the server has: created children in that
        /// container that are ready to save, or all of them when IncludeUnsavedObjectsInContainers
        /// is set, followed by every OID pending addition under that tag.
        /// </summary>
        internal OID[] GetAddedChildrenByNecessaryTag(TPropertyTag tag, bool bOneLevelOnly)
        {
            List<OID> objectHolders = new List<OID>();
            if (null != _CreatedObjects)
            {
                foreach (var item in _CreatedObjects)
                {
                    IObjectHolder objHolder = item.Value;
                    if (PropertyTag.Equals(objHolder.ParentContainerAttribute.Tag, tag))
                    {
                        if (((ObjectHolder)objHolder).ReadyToSave || IncludeUnsavedObjectsInContainers)
                        {
                            objectHolders.Add(item.Key);
                        }
                    }
                }
            }
            if (null != _ObjectsToAdd)
            {
                foreach (var item in _ObjectsToAdd)
                {
                    if (PropertyTag.Equals(item.Key, tag))
                    {
                        Dictionary<OID, bool> addedList;
                        if (_ObjectsToAdd.TryGetValue(item.Key, out addedList))
                        {
                            foreach (var objectsToAdd in addedList)
                            {
                                objectHolders.Add(objectsToAdd.Key);
                            }
                        }
                    }
                }
            }

            return objectHolders.ToArray();
        }

        /// <summary>
        /// Lists every OID pending removal under the tag, including locally created children that
        /// will not be sent to the server.
        /// </summary>
        internal OID[] GetRemovedChildrenByNecessaryTag(TPropertyTag tag, bool bOneLevelOnly)
        {
            List<OID> objectHolders = new List<OID>();

            if (null != _ObjectsToRemove)
            {
                foreach (var item in _ObjectsToRemove)
                {
                    if (PropertyTag.Equals(item.Key, tag))
                    {
                        Dictionary<OID, bool> removeObjects;
                        if (_ObjectsToRemove.TryGetValue(item.Key, out removeObjects))
                        {
                            foreach (var objectToRemove in removeObjects)
                            {
                                objectHolders.Add(objectToRemove.Key);
                            }
                        }
                    }
                }
            }

            return objectHolders.ToArray();
        }

        /// <summary>
        /// Возвращает добавленные и удаленные объекты для таблицы контейнера, если таблица требует корректировки.
        /// </summary>
        internal bool CorrectTable(out Dictionary<OID, object> addedObjOIDs, out Dictionary<OID, object> removedObjOIDs, ObjectContainer objectContainer)
        {
            CheckNotDisposed();
            addedObjOIDs = null;
            removedObjOIDs = null;
            if (objectContainer == null || objectContainer.ContainerAttribute == null)
            {
                return false;
            }
            TPropertyTag tableTag = objectContainer.ContainerAttribute.Tag;
            Dictionary<ObjectContainer, bool> dirtyCorrectTable;
            if (!_CorrectedTables.TryGetValue(tableTag, out dirtyCorrectTable))
            {
                dirtyCorrectTable = new Dictionary<ObjectContainer, bool>();
                _CorrectedTables.Add(tableTag, dirtyCorrectTable);
            }
            bool isDirty;

            if (!dirtyCorrectTable.TryGetValue(objectContainer, out isDirty))
            {
                dirtyCorrectTable.Add(objectContainer, true);
            }
            else
            {
                if (isDirty)
                {
                    return false;
                }
            }

            // Marked corrected before the lists are built, so the next call returns false until
            // something invalidates the tag again.
            dirtyCorrectTable[objectContainer] = true;


            OID[] addedObjectHoldersTags = GetAddedChildrenByNecessaryTag(tableTag, false);

            OID[] removedObjectHoldersTags = GetRemovedChildrenByNecessaryTag(tableTag, false);
            if (addedObjectHoldersTags.Length == 0 && removedObjectHoldersTags.Length == 0)
            {
                return true;
            }

            addedObjOIDs = (Dictionary<OID, object>)Sets.CreateDictionary(addedObjectHoldersTags, OIDConverter.EqualityComparer.Instance);
            removedObjOIDs = (Dictionary<OID, object>)Sets.CreateDictionary(removedObjectHoldersTags, OIDConverter.EqualityComparer.Instance);
            return true;
        }

        /// <summary>
        /// Sum of the two list lengths; one ready child plus one pending removal under the tag
        /// gives 2.
        /// </summary>
        public Int32 GetAddedAndRemovedObjectsCount(TPropertyTag tag)
        {
            Int32 idx = 0;
            OID[] addedItems = GetAddedChildrenByNecessaryTag(tag, true);
            OID[] removedItems = GetRemovedChildrenByNecessaryTag(tag, true);

            if (addedItems != null && removedItems!=null)
            {
                idx = addedItems.Length + removedItems.Length;
            }
            return idx;
        }
        #region Overrides

        public override String ToString()
        {
            return this.DisplayName;
        }

        /// <summary>
        /// For a remoted object a null lease means its lifetime is not limited by a lease.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override Object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// Objects are equal only if they have the same ID and equal sessions. Disposed objects are compared by hash code.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override bool Equals(Object obj)
        {
            IObjectHolder container = obj as IObjectHolder;
            if (null == container)
            {
                return false;
            }

            // After disposal the Id can no longer be read, so the cached hash codes are compared
            // instead.
            if (Disposed)
            {
                return obj.GetHashCode() == GetHashCode();
            }

            if (!container.Session.Equals(Session))
            {
                return false;
            }

            return OIDConverter.Equals(Id, container.Id);
        }

        /// <summary>
        /// This implementation is compatible with equality comparisons
        /// </summary>
        public override int GetHashCode()
        {
            if (0 == _HashCode)
            {
                _HashCode = Session.GetHashCode() ^ OIDConverter.GetHashCode(this.Id);
            }
            return _HashCode;
        }

        #endregion

        #region IObjectHolder Event members

        /// <summary>
        /// Takes the server lock; ObjectLockedException is thrown when another user holds it.
        /// </summary>
        public void BeginModification()
        {
            this.Locked = true;
        }

        /// <summary>
        /// Lock, save and unlock run in that order, and an exception from the save skips
        /// EndModification.
        /// </summary>
        public void CommitChanges()
        {
            this.BeginModification();
            this.SaveChanges();
            this.EndModification();
        }
        public void EndModification()
        {
            this.Locked = false;
        }

        /// <summary>
        /// Only property holders with changes are rolled back; pending child links and created
        /// children stay.
        /// </summary>
        public void RollbackChanges()
        {
            lock (this)
            {
                foreach (KeyValuePair<TPropertyTag, ObjectPropertyHolder> tagToValue in _TagToValues)
                {
                    if (tagToValue.Value.Dirty)
                    {
                        tagToValue.Value.RollbackChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Сохраняет изменения. Если родительский объект уже сохранен на сервере, изменения сохраняются в рамках транзакции,
        /// иначе объект помечается готовым к сохранению вместе с родителем.
        /// </summary>
        public void SaveChanges()
        {
            // The parent is read through Parent, which opens it from the server for an existing
            // object that has none yet.
            InternalSaveChanges(Parent as ObjectHolder);
        }

        /// <summary>
        /// Внутреннее сохранение: сначала сохраняются свойства объекта, затем готовые к сохранению дочерние объекты.
        /// </summary>
        protected void InternalSaveChanges(ObjectHolder parent)
        {
            bool succeeded = false, savingToServer = false;
            bool wasNew = IsNew;
            List<OID> newCreatedObjects = new List<OID>();
            try
            {
                // The save goes to the server only when there is a parent, that parent is already
                // on the server, and saving to the server is allowed; otherwise the object is only
                // marked ready to save.
                if (null != parent)
                {
                    savingToServer = !parent.IsNew;
                }
                if (!AllowSavingToServer)
                {
                    savingToServer = false;
                }
                OnBeforeSaveChanges(savingToServer);
                if (!savingToServer)
                {
                    // Queued: the parent records this child now and writes it during its own save.
                    _ReadyToSave = true;
                    if (parent != null)
                    {
                        parent.CommitCreatedObject(this, false);
                    }
                }
                else
                {
                    // When a transaction is already open this may return null, and committing is
                    // left to whoever opened it.
                    using (ApplicationServer.ITransaction activeTrans = Session.TransactionManager.BeginTransactionIfNotExist())
                    {
                        List<IObjectPropertyHolder> propertyWriter = _SaveChanges();

                        _SetStatus(Resource.SaveChangesStatusMsg_AddObjects);
                        // Children are collected first because each child's save calls
                        // CommitCreatedObject on this holder, which removes it from
                        // _CreatedObjects and would break an enumeration of that dictionary.
                        List<ObjectHolder> childrenList = new List<ObjectHolder>();
                        foreach (KeyValuePair<OID, IObjectHolder> child in _CreatedObjects)
                        {
                            ObjectHolder childHolder = child.Value as ObjectHolder;
                            if (childHolder!=null && childHolder.ReadyToSave)
                            {
                                childrenList.Add(childHolder);
                                newCreatedObjects.Add(child.Key);
                            }
                        }
                        foreach (ObjectHolder child in childrenList)
                        {
                            // A child made under another internal clone of this object (the session's OpenObject of a new object, such as
                            // a page's upload request's), which kept the object's first OID, is saved under this one, which has the server's.
                            IObjectHolder childParent = child._ParentObject;
                            if ((childParent as ObjectHolder)?._CreatedObjects == _CreatedObjects)
                                child._ParentObject = this;
                            // This holder is no longer new at this point, so each ready child goes
                            // to the server and is created under this object's server Id.
                            child.InternalSaveChanges(this);
                            // The child's own parent link is put back after its save.
                            child._ParentObject = childParent;
                        }

                        _StepProgress();

                        // Holders are committed only after the children are saved, so a failing
                        // child leaves this object's values still marked as changed.
                        if (propertyWriter != null)
                        {
                            foreach (var objectPropertyHolder in propertyWriter)
                            {
                                ((ObjectPropertyHolder)objectPropertyHolder).Commit();
                            }
                        }
                        if (activeTrans != null)
                        {
                            activeTrans.Commit();
                        }
                    }
                }
                // if succeeded
                if (savingToServer)
                {
                    _ReadyToSave = false;
                    if (parent != null)
                    {
                        parent.CommitCreatedObject(this, true);
                    }
                    if (null != SessionHolder)
                    {
                        SessionHolder.RemoveNewCreatedObject(this);
                    }
                    lock (this)
                    {
                        foreach (var objAddPair in _ObjectsToAdd)
                        {
                            this.Session.CacheManager.ResetProperties(Id, objAddPair.Key);
                        }
                        foreach (var objRemovePair in _ObjectsToRemove)
                        {
                            this.Session.CacheManager.ResetProperties(Id, objRemovePair.Key);
                        }

                        _ObjectsToAdd.Clear();
                        _ObjectsToRemove.Clear();

                        _CreatedObjects.Clear();
                        _ClearTagToValues();

                        _CorrectedTables.Clear();
                    }
                }
                succeeded = true;
            }
            finally
            {
                // A failed save puts IsNew back, since _SaveChanges may already have cleared it
                // after committing the data object.
                if (!succeeded)
                {
                    _IsNew = wasNew;
                }
                try
                {
                    // An exception from an after-save handler also restores IsNew and is rethrown,
                    // skipping the cleanup below.
                    OnAfterSaveChanges(succeeded, savingToServer);
                }
                catch (Exception)
                {
                    _IsNew = wasNew;
                    throw;
                }

                if (savingToServer && succeeded && newCreatedObjects.Count != 0)
                {
                    _DisposeChildObjects(true, newCreatedObjects.ToArray());
                }
                _DirtyTags.Clear();
            }
        }

        /// <summary>
        /// Does nothing after disposal or for an internal clone, whose holders the original still
        /// uses; otherwise each holder is disposed before the map is emptied.
        /// </summary>
        private void _ClearTagToValues()
        {
            lock (this)
            {
                if (null == _TagToValues)
                {
                    return;
                }
                if (IsInternalClone)
                {
                    return;
                }
                foreach (KeyValuePair<TPropertyTag, ObjectPropertyHolder> pair in _TagToValues)
                {
                    pair.Value.TryDispose();
                }
                _TagToValues.Clear();
            }
        }
        /// <summary>
        /// A new object reports New with the session user; an existing one reports on modification
        /// by this user, by another user, or free, from the server's lock info.
        /// </summary>
        public DS.ITransactiveEntity_package.Info TransactionStatus()
        {
            DS.ITransactiveEntity_package.Info status = new DS.ITransactiveEntity_package.Info();
            if (this.IsNew)
            {
                status.SetoidUserID(Session.UserId, DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusNew);
            }
            else
            {
                OID lockerOID;
                if (Session.ObjectDataManager.TryGetLockObjectInfo(_ObjectOID, out lockerOID))
                {
                    if (OIDConverter.Equals(lockerOID, Session.UserId))
                    {
                        status.SetoidUserID(lockerOID, DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusOnModification);
                    }
                    else
                    {
                        status.SetoidUserID(lockerOID, DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusOnModificationByAnotherUser);
                    }
                }
                else
                {
                    status.SetoidUserID(lockerOID, DS.ITransactiveEntity_package.TransactionStatusEnum.eTransactionStatusFree);
                }
            }
            return status;
        }
        public bool Dirty
        {
            get
            {
                // A queued object reports no changes, since its parent now owns writing it.
                if (_ReadyToSave)
                {
                    return false;
                }
                return InternalDirty;
            }
        }

        /// <summary>
        /// A disposed holder, seen by its null created set, reports false. Pending links or created
        /// children count as changes before any property holder is checked.
        /// </summary>
        private bool InternalDirty
        {
            get
            {
                lock (this)
                {
                    if (null == _CreatedObjects)
                    {
                        return false;
                    }

                    if (0 != _ObjectsToAdd.Count
                        || 0 != _ObjectsToRemove.Count
                        || 0 != _CreatedObjects.Count)
                    {
                        return true;
                    }

                    foreach (KeyValuePair<TPropertyTag, ObjectPropertyHolder> pair in _TagToValues)
                    {
                        if (pair.Value.Dirty)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }


        }

        #region ILease Members

        /// <summary>
        /// The lease members do nothing, except Destroy, which disposes the holder.
        /// </summary>
        public void AddRef()
        {
        }

        public void Destroy()
        {
            this.Dispose();
        }

        public int LifeTime
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public void RemoveRef()
        {
        }

        #endregion
        #region IPingable Members

        /// <summary>
        /// Both pings do nothing.
        /// </summary>
        public void OnewayPing()
        {
        }

        public void Ping()
        {
        }

        #endregion
        #endregion
        #endregion
        #endregion

        #region Helper routines
        /// <summary>
        /// Any change to the fetched attribute list forces the next property access to reload.
        /// </summary>
        void _AttributeCollection_Changed(object sender, EventArgs e)
        {
            _ForceLoadObjectValues = true;
        }

        /// <summary>
        /// Throws InvalidOperationException once the object exists on the server; the Id setter
        /// uses it to keep a saved Id fixed.
        /// </summary>
        private void _CheckItNotNew()
        {
            if (!this.IsNew)
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Writes this object's own pending changes to the server: creates the data object (or
        /// opens it), deletes the removed properties, writes the changed values and streams, then
        /// adds and removes the referenced objects of its containers. Each of these is one progress
        /// step; the last of the SaveChangesProgress.Steps is taken once the children are saved.
        /// Returns the property holders to commit after the children are saved too.
        /// </summary>
        private List<IObjectPropertyHolder> _SaveChanges()
        {
            _ResetProgress();
            // Dirty holders are gathered under the lock, and the server calls below run outside
            // it.
            List<ObjectPropertyHolder> dirtyHolders = new List<ObjectPropertyHolder>();
            lock (this)
            {
                foreach (KeyValuePair<TPropertyTag, ObjectPropertyHolder> pair in _TagToValues)
                {
                    if (null != pair.Value && pair.Value.Dirty)
                    {
                        dirtyHolders.Add(pair.Value);
                    }
                }
            }

            bool wasNew = IsNew;
            // A new object a page's SaveRoutine already made under this Id (037's UserPropertiesControl: UserManagment.Create) is opened, not made twice.
            DS.IObject dataObject = _CreateOrOpenDataObject(wasNew && Session.ObjectDataManager.GetExistance(Id));
            // The server's data object takes changes only inside its modification cycle (133 UserSession1.DataObject).
            dataObject.BeginModification();
            _StepProgress();

            List<IObjectPropertyHolder> writtenHolders = new List<IObjectPropertyHolder>(dirtyHolders.Count);
            _SetStatus(Resource.SaveChangesStatusMsg_DeleteProperties);
            foreach (ObjectPropertyHolder holder in dirtyHolders)
            {
                // A dirty holder whose value no longer exists was deleted locally, so the property
                // is deleted on the server.
                if (!holder.Exists)
                {
                    dataObject.DeleteProperty(holder.Tag);
                    writtenHolders.Add(holder);
                }
            }
            _StepProgress();

            foreach (ObjectPropertyHolder holder in dirtyHolders)
            {
                // Holders with a changed stream are written in the stream pass below instead.
                if (holder.Exists && !holder.IsStreamDirty)
                {
                    // Children created on this side are not on the server yet: each is created in this container after
                    // this object (InternalSaveChanges), so the container is written without them.
                    DS.ObjectProperty property = holder.Property;
                    if (holder.Tag.Type == (short)DS.ptmvOID.ConstVal && holder.OIDs.Any(_CreatedObjects.ContainsKey))
                        property = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(holder.OIDs.Where(oid => !_CreatedObjects.ContainsKey(oid)).ToArray(), holder.Tag);
                    dataObject.SetProperty(property);
                    writtenHolders.Add(holder);
                }
            }
            _StepProgress();

            _SetStatus(Resource.SaveChangesStatusMsg_ModifyStreams);
            foreach (ObjectPropertyHolder holder in dirtyHolders)
            {
                if (holder.Exists && holder.IsStreamDirty)
                {
                    // eCreate opens the binary property for writing anew, and the holder copies
                    // its stream into it.
                    using (Stream target = (Stream)dataObject.OpenProperty(holder.Tag, DS.IObject_package.PropertyAccessMode.eCreate))
                    {
                        holder.CopyStreamTo(target);
                    }
                    writtenHolders.Add(holder);
                }
            }
            dataObject.CommitChanges();
            if (wasNew)
            {
                // Must run while IsNew is still true, because the Id setter requires a new object;
                // it also re-keys this object in the parent's created map from the temporary OID
                // to the server's.
                Id = dataObject.Id;
                _IsNew = false;
            }
            _StepProgress();

            // Links are sent only after the object has its server Id, which they are sent under.
            _ApplyObjectReference(_ObjectsToAdd, Session.ObjectDataManager.AddChildren);
            _StepProgress();
            _ApplyObjectReference(_ObjectsToRemove, Session.ObjectDataManager.RemoveChildren);
            _StepProgress();

            return writtenHolders;
        }

        /// <summary>
        /// Creates the object under the parent's Id in this object's container when it is new and
        /// not yet on the server, which needs both a parent and a container attribute; otherwise
        /// opens it by container tag, or an empty tag, and Id.
        /// </summary>
        private DS.IObject _CreateOrOpenDataObject(bool objectExists)
        {
            if (this.IsNew && !objectExists)
            {
                _SetStatus(Resource.SaveChangesStatusMsg_CreateObject);
                return ((DS.IDataStoragesManager)((FD.IUserSession)this.Session.Session)).CreateObject(_ParentObject.Id, _ContainerAttribute.Tag);
            }
            else
            {
                _SetStatus(Resource.SaveChangesStatusMsg_OpenObject);
                return ((DS.IDataStoragesManager)((FD.IUserSession)this.Session.Session)).OpenObject(null == _ContainerAttribute ? new DS.TPropertyTag() : _ContainerAttribute.Tag, this.Id); 
            }
        }

        /// <summary>
        /// Looks the category up by OID once; when the server returns none, the category found by
        /// the fixed system object name is used and written into the category OID property.
        /// </summary>
        private void _LoadObjectCategory()
        {
            if (null != _CategoryDescription)
            {
                return;
            }

            ICategoryDescriptionHolder[] find = this.Session.CategoriesManager.GetObjectsCategories(new OID[] { this._ObjectOID });
            if (null == find || 0 == find.Length || null == find[0])
            {
                this._CategoryDescription = this.Session.CategoriesManager.FindCategories("JalmeZo.System.Object")[0];
                this[PropertyTags.ObjectCategoryOID].OID = _CategoryDescription.Id;
                return;
            }

            this._CategoryDescription = find[0];
        }

        /// <summary>
        /// With acl true, a new object uses its parent as the access-control parent and an existing
        /// one opens it from the server once. With acl false, a missing parent of an existing
        /// object is opened as the access-control parent, replacing any loaded before, and kept as
        /// the parent; a new object without a parent keeps null.
        /// </summary>
        private void _LoadObjectParent(bool acl)
        {
            if (acl)
            {
                if (null == _ACLParentObject)
                {
                    if (IsNew)
                    {
                        _ACLParentObject = _ParentObject;
                    }
                    else
                    {
                        _ACLParentObject = _OpenACLParent();
                    }
                }
            }
            else
            {
                if (null != _ParentObject)
                {
                    return;
                }

                if (!IsNew)
                {
                    _ACLParentObject = _OpenACLParent();
                }

                _ParentObject = _ACLParentObject;
            }
        }

        /// <summary>
        /// Returns a fresh holder, not listed among opened children, whose container and category
        /// load later; ObjectNotExists is thrown when the server gives no parent.
        /// </summary>
        private IObjectHolder _OpenACLParent()
        {
            OID ownerOID = Session.ObjectDataManager.AccessControlManager.GetParent(_ObjectOID);

            if (ownerOID.IsUnspecified())
            {
                // owner exists always
                throw new ObjectNotExists();
            }

            return new ObjectHolder(this.InternalSession, ownerOID, null, null, null, null, null, false);
        }

        /// <summary>
        /// The detection mode picks which containers of the parent's category are searched:
        /// multi-value ones, single-value ones or all. The server is asked which objects hold this
        /// one in those containers, and the attribute of the first container whose OID list
        /// contains the parent's Id is returned; null when the category has no such containers or
        /// none matches.
        /// </summary>
        private IAttributeDescriptionHolder _LoadContainerAttribute(LocationStringDetection locationStringDetection)
        {
            this.CheckNotDisposed();

            OID parentOID = this.Parent.Id;
            IAttributeDescriptionHolder[] tablesDescs = null;

            switch (locationStringDetection)
            {
                case LocationStringDetection.DetectByMultiContainers:
                    tablesDescs = Parent.Category.GetMultiContainerAttributes(AttributesQueryContext.Hierarchy, null);
                    break;
                case LocationStringDetection.DetectBySingleContainers:
                    tablesDescs = Parent.Category.SingleContainerAttributes;
                    break;
                case LocationStringDetection.DetectByAllContainers:
                    tablesDescs = Parent.Category.ContainerAttributes;
                    break;
            }
            if (null == tablesDescs || 0 == tablesDescs.Length)
            {
                return null;
            }

            TPropertyTag[] tagsToLoad = new TPropertyTag[tablesDescs.Length];
            for (int i = 0; i < tablesDescs.Length; i++)
            {
                tagsToLoad[i] = tablesDescs[i].Tag;
            }

            // ReSharper disable AccessToStaticMemberViaDerivedType
            ParentAndChildren[] obj = this.Session.ObjectDataManager.GetParents(new OID[] { _ObjectOID }, tagsToLoad, true);
            // ReSharper restore AccessToStaticMemberViaDerivedType

            for (int i = 0; i < obj.Length; i++)
            {
                ParentAndChildren.ContainerTagsAndChildren[] containers = obj[i].Children;

                if (null == containers)
                {
                    continue;
                }

                for (int j = 0; j < containers.Length; j++)
                {
                    OID[] cidoid = containers[j].OIDs;

                    if (null == cidoid)
                    {
                        continue;
                    }

                    for (int k = 0; k < cidoid.Length; k++)
                    {
                        if (OIDConverter.Equals(cidoid[k], parentOID))
                        {
                            return this.Parent.Category[containers[j].ContainerTag];
                        }
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Builds the path upward by prepending. For root R and child C in container T, starting at
        /// C: "/C", then "/T/C", then at R "/R/T/C", and R being root gives "UniqueName/R/T/C".
        /// Returns false when some level's container attribute is unknown.
        /// </summary>
        private bool _BuildLocationString(IObjectHolder sourceObject, StringBuilder locationString, LocationStringDetection locationStringDetection)
        {
            locationString.Insert(0, String.Format("/{0}", OIDConverter.ToString(sourceObject.Id)));

            if (!sourceObject.IsRoot)
            {
                IAttributeDescriptionHolder bone = sourceObject.GetParentContainerAttribute(locationStringDetection);

                if (null == bone)
                {
                    return false;
                }

                locationString.Insert(0, String.Format("/{0}", PropertyTag.ToString(bone.Tag)));
            }
            else
            {
                locationString.Insert(0, String.Format("{0}", this.Session.UniqueName));
                return true;
            }

            return _BuildLocationString(sourceObject.Parent, locationString, locationStringDetection);
        }

        /// <summary>
        /// Records the OIDs under the tag in objectsToProcess and takes them out of the opposite
        /// set for that tag, so adding and then removing one OID leaves only the removal. The flag
        /// per OID is false for additions and, for removals, whether the OID is a locally created
        /// child; _ApplyObjectReference only sends OIDs flagged false. The container's tables are
        /// invalidated first and values reload afterwards.
        /// </summary>
        private void _InternalFillObjectReferences(TPropertyTag containerAttributeTag, OID[] objectOIDs, Dictionary<TPropertyTag, Dictionary<OID, bool>> objectsToProcess, Dictionary<TPropertyTag, Dictionary<OID, bool>> objectsToCheckIn, bool skipExistanceCheck)
        {
            if (null == objectOIDs)
            {
                throw new ArgumentNullException("objectOIDs");
            }
            // invalidate tables
            _MakeTablesDirty(containerAttributeTag);

            Dictionary<OID, bool> objIDCheckDictionary;
            if (!objectsToProcess.TryGetValue(containerAttributeTag, out objIDCheckDictionary))
            {
                objIDCheckDictionary = new Dictionary<OID, bool>(OIDConverter.EqualityComparer.Instance);
                objectsToProcess.Add(containerAttributeTag, objIDCheckDictionary);
            }

            foreach (OID objID in objectOIDs)
            {
                if (skipExistanceCheck)
                {
                    objIDCheckDictionary[objID] = false;
                    continue;
                }
                else
                {
                    objIDCheckDictionary[objID] = _CreatedObjects.ContainsKey(objID);
                    continue;
                }
            }

            Dictionary<OID, bool> vacant;
            if (objectsToCheckIn.TryGetValue(containerAttributeTag, out vacant))
            {
                foreach(var pair in objIDCheckDictionary)
                {
                    vacant.Remove(pair.Key);
                }
            }

            _ForceLoadObjectValues = true;
        }

        /// <summary>
        /// Values are loaded or reused before the lock is taken; the holder is made once per tag,
        /// from the attribute when the category knows the tag and from the raw tag otherwise. A
        /// disposed holder throws ObjectDisposedException.
        /// </summary>
        private IObjectPropertyHolder _InternalGetObjectPropertyHolder(TPropertyTag propertyTag, IAttributeDescriptionHolder attribute)
        {
            _LoadObjectValues(propertyTag);
            ObjectPropertyHolder objectPropertyHolder;
            lock (this)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("ObjectHolder disposed:" + this._ObjectOID.ToStringRepresentation());
                }

                if (!_TagToValues.TryGetValue(propertyTag, out objectPropertyHolder))
                {
                    if (null == attribute)
                    {
                        attribute = Category[propertyTag];
                    }

                    if (null != attribute)
                    {
                        objectPropertyHolder = new ObjectPropertyHolder(this, _ObjectValues, attribute);
                    }
                    else
                    {
                        objectPropertyHolder = new ObjectPropertyHolder(this, _ObjectValues, propertyTag);
                    }

                    _TagToValues[propertyTag] = objectPropertyHolder;
                }
            }
            return objectPropertyHolder;
        }

        /// <summary>
        /// Runs only when a reload is forced or nothing is loaded yet. The request lists every
        /// fetched attribute plus the hint tag when not already among them; for a multi-value OID
        /// hint no tags are requested. Then the OIDs of ready-to-save created children and of
        /// pending additions are grouped by container tag and written over the loaded container
        /// values.
        /// </summary>
        private void _LoadObjectValues(TPropertyTag hintPropertyTag)
        {
            if (_ForceLoadObjectValues || null == _ObjectValues)
            {
                List<TPropertyTag> fetchedTags = new List<TPropertyTag>();

                if (hintPropertyTag.Type != (short)DS.ptmvOID.ConstVal)
                {
                    bool added = false;
                    Collections.IAttributeCollection fetchedAttributes = FetchedAttributes;
                    for (int i = 0; i < fetchedAttributes.Count; i++)
                    {
                        if (fetchedAttributes[i].IsEquals(hintPropertyTag))
                        {
                            added = true;
                        }
                        fetchedTags.Add(fetchedAttributes[i]);
                    }
                    if (!added)
                    {
                        fetchedTags.Add(hintPropertyTag);
                    }
                }

                _ObjectValues = ((JalmeZoSession)Session).InternalCacheManager.GetProperties(this._ObjectOID, fetchedTags.ToArray());

                var unsavedMVConnections = new Dictionary<TPropertyTag, Dictionary<OID, object>>(PropertyTag.EqualityComparer.Instance);

                #region Create connection based on new created objects
                if (null != _CreatedObjects)
                {
                    foreach (var pair in _CreatedObjects)
                    {
                        IObjectHolder container = pair.Value;
                        if (((ObjectHolder)container).ReadyToSave)
                        {
                            Dictionary<OID, object> objects;
                            if (!unsavedMVConnections.TryGetValue(container.ParentContainerAttribute.Tag, out objects))
                            {
                                objects = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
                                unsavedMVConnections.Add(container.ParentContainerAttribute.Tag, objects);
                            }
                            objects[pair.Value.Id] = null;
                        }
                    }
                }
                #endregion

                #region Marge MV connections with new added objects
                if (null != _ObjectsToAdd)
                {
                    foreach (var pair in _ObjectsToAdd)
                    {
                        Dictionary<OID, object> objects;
                        if (!unsavedMVConnections.TryGetValue(pair.Key, out objects))
                        {
                            objects = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
                            unsavedMVConnections.Add(pair.Key, objects);
                        }

                        // The pending additions of each tag are combined into its group through
                        // IntersectInto.
                        objects.IntersectInto(pair.Value);

                    }
                }
                #endregion

                // Cleared before the writes below, because each this[...] access comes back into
                // this method and would otherwise reload again.
                _ForceLoadObjectValues = false;

                foreach (var pair in unsavedMVConnections)
                {
                    if (pair.Key.IsMultiValue())
                    {
                        // For a multi-value container the loaded OIDs join the group and the union
                        // is written; server values A and B plus a created child C are written as
                        // A, B and C.
                        if (this[pair.Key].Exists)
                        {
                            foreach (OID oldID in this[pair.Key].OIDs)
                            {
                                pair.Value[oldID] = null;
                            }
                        }
                        this[pair.Key].OIDs = pair.Value.GetKeyArray();
                    }
                    else
                    {
                        // For a single-value container the first grouped OID replaces the value;
                        // an empty group changes nothing.
                        OID[] ids = pair.Value.GetKeyArray();
                        if (ids.Length > 0)
                        {
                            this[pair.Key].OID = ids[0];
                        }
                    }
                }
            }
        }

        private bool _IsIn(TPropertyTag tag, Dictionary<TPropertyTag, Dictionary<OID, bool>> checkSet, OID id)
        {
            Dictionary<OID, bool> set;
            if (!checkSet.TryGetValue(tag, out set))
            {
                return false;
            }
            return set.ContainsKey(id);
        }

        /// <summary>
        /// Sends one server call per tag, shaped as one parent, one tag and one OID list: parents
        /// [Id], tags [[tag]], children [[[c1, c2]]]. OIDs flagged true are skipped, and a tag with
        /// none left makes no call. Each returned result goes through CheckObjectResult.
        /// </summary>
        private void _ApplyObjectReference(Dictionary<TPropertyTag, Dictionary<OID, bool>> objectsToProcess, ApplyReferenceMethod method)
        {
            if (null == method)
            {
                throw new ArgumentNullException();
            }
            if (null == objectsToProcess)
            {
                throw new ArgumentNullException("objectsToProcess");
            }

            if (0 >= objectsToProcess.Count)
            {
                return;
            }

            OID[] parent = new OID[] { this.Id };

            foreach (KeyValuePair<TPropertyTag, Dictionary<OID, bool>> pair in objectsToProcess)
            {
                TPropertyTag[] attrTag = new TPropertyTag[] { pair.Key };
                TPropertyTag[][] tags = new TPropertyTag[][] { attrTag };
                OID[][][] childrenOIDs = new OID[1][][];

                List<OID> children = new List<OID>(pair.Value.Count);

                foreach (KeyValuePair<OID, bool> child in pair.Value)
                {
                    if (!child.Value)
                    {
                        children.Add(child.Key);
                    }
                }

                if (0 != children.Count)
                {
                    childrenOIDs[0] = new OID[][] { children.ToArray() };

                    ObjectModificationResult2[] res = method(parent, tags, childrenOIDs);

                    if (null != res)
                    {
                        for (int i = 0; i < res.Length; i++)
                        {
                            JalmeZoSession.CheckObjectResult(res[i].ObjectResult);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Просто освобождают занимаемые ресурсы при вызове SaveChanges, если были
        /// созданы дочерние объекты
        /// </summary>
        private void _DisposeChildObjects(bool saveChanges, params OID[] childObjectOIDs)
        {
            if (null == _CreatedObjects)
            {
                return;
            }

            if (null == childObjectOIDs || 0 == childObjectOIDs.Length)
            {
                childObjectOIDs = _CreatedObjects.GetKeyArray();
            }
            Dictionary<OID, IObjectHolder> collections = this._CreatedObjects;
            foreach (OID childOID in childObjectOIDs)
            {
                IObjectHolder childHolder;
                if (collections.TryGetValue(childOID, out childHolder))
                {
                    if (saveChanges)
                    {
                        collections.Remove(childOID);
                    }

                    ObjectHolder childObj = childHolder as ObjectHolder;

                    if (null != childObj)
                    {
                        if (childObj.NeedToDispose && (!childObj.IsNew || !childObj.ReadyToSave || IsNew && !ReadyToSave))
                        {
                            try
                            {
                                childObj.Dispose();
                            }
                            catch
                            {
                            }
                            if (collections != null)
                            {
                                collections.Remove(childOID);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Forgets a container view so _MakeTablesDirty and CorrectTable no longer track it.
        /// </summary>
        internal void DetachCorrectedTable(ObjectContainer objectContainer)
        {
            if (objectContainer.ContainerAttribute == null)
            {
                return;
            }
            Dictionary<ObjectContainer, bool> corTable;
            if (_CorrectedTables != null && _CorrectedTables.TryGetValue(objectContainer.ContainerAttribute.Tag, out corTable))
            {
                corTable.Remove(objectContainer);
            }
        }

        private void _ResetProgress()
        {
            _CurrentProgress = 0;
        }

        /// <summary>
        /// Pushes the status text to every subscribed notifier; without subscribers nothing
        /// happens.
        /// </summary>
        private void _SetStatus(string currentStatus)
        {
            IObjectHolderEventsNotifier[] iObjectHolderEventsNotifiers = this._GetSubscriberEventsNotifiers();
            if (0 >= iObjectHolderEventsNotifiers.Length)
            {
                return;
            }
            foreach (IObjectHolderEventsNotifier eventsNotifier in iObjectHolderEventsNotifiers)
            {
                if (null != eventsNotifier)
                {
                    eventsNotifier.Status = currentStatus;
                }
                
            }
        }

        /// <summary>
        /// Each step adds one over TotalSteps, counted again at every step: with no created
        /// children a step is 1/7, with one child that has none of its own it is 1/14. While the
        /// parent still has pending work it takes a step too, so its progress covers the children's
        /// saves. The value sent to subscribers is capped at 1.
        /// </summary>
        protected void _StepProgress()
        {
            _CurrentProgress += 1/TotalSteps;

            var myParent = _ParentObject as ObjectHolder;

            if (myParent!=null && myParent.InternalDirty)
            {
                myParent._StepProgress();
            }

            IObjectHolderEventsNotifier[] iObjectHolderEventsNotifiers = this._GetSubscriberEventsNotifiers();
            if (0 >= iObjectHolderEventsNotifiers.Length)
            {
                return;
            }
            foreach (IObjectHolderEventsNotifier eventsNotifier in iObjectHolderEventsNotifiers)
            {
                if (null != eventsNotifier)
                {
                    if (_CurrentProgress > 1)
                    {
                        _CurrentProgress = 1;
                    }
                    eventsNotifier.Progress = _CurrentProgress;
                }               
            }
        }

        #region Nested type: ApplyReferenceMethod
        /// <summary>
        /// Matches the server's AddChildren and RemoveChildren, so _ApplyObjectReference takes
        /// either.
        /// </summary>
        private delegate ObjectModificationResult2[] ApplyReferenceMethod(OID[] parentOIDs, TPropertyTag[][] tags, OID[][][] childrenOIDs);
        #endregion

        #region Nested type: SaveChangesProgress
        private class SaveChangesProgress
        {
            /// <summary>
            /// Six steps are taken in _SaveChanges (open or create, delete, set, streams and
            /// commit, add links, remove links) and the seventh in InternalSaveChanges after the
            /// children are saved.
            /// </summary>
            public const Double Steps = 7;
        }
        #endregion

        #region IProgressInfo Members

        /// <summary>
        /// Seven for this object plus each created child's own total, recursively; a disposed
        /// holder gives 7.
        /// </summary>
        public double TotalSteps
        {
            get
            {
                double steps = SaveChangesProgress.Steps;
                if (null == _CreatedObjects)
                {
                    return steps;
                }
                foreach (KeyValuePair<OID, IObjectHolder> child in _CreatedObjects)
                {
                    var childProgressInfo = (IProgressInfo)child.Value;
                    steps += childProgressInfo.TotalSteps;
                }

                return steps;
            }
        }

        public void AppendSteps(double stepsCount)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #region
        /// <summary>
        /// Reading gives an empty string; setting forwards the text to the subscribers.
        /// </summary>
        public string StatusMessage
        {
            get
            {
                return String.Empty;
            }
            set
            {
                _SetStatus(value);
            }
        }

        public void DoStep()
        {
            _StepProgress();
        }
        #endregion
        #endregion

        #region IObjectHolderExtender Members

        AdvancedInterfaces _AdvancedInterfaces;

        public IAdvancedInterfaces AdvancedInterfaces
        {
            get
            {
                // Created on first access; Dispose releases it.
                return _AdvancedInterfaces ?? (_AdvancedInterfaces = new AdvancedInterfaces());
            }
        }


        # endregion
        #region Methods

		/// <summary>
		/// Создает вложения из указанных файлов и возвращает их идентификаторы
		/// </summary>
		public OID[] CreateAttachments(string[] fileNames)
		{
			if (null == fileNames || 0 == fileNames.Length)
			{
				return new OID[0];
			}
			List<OID> attachments = new List<OID>();
			foreach (var fileName in fileNames)
			{
				String name = System.IO.Path.GetFileName(fileName);
				using (FileStream fileStream = System.IO.File.OpenRead(fileName))
				using (IObjectHolder holder = CreateObject(Category[Message.PR_MESSAGE_ATTACHMENTS], Session.CategoriesManager.GetCategories(new[]{Attachment.CategoryOID})[0]))
				{
					holder[Attachment.PR_ATTACH_METHOD].IntValue = (Int32)Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.ByValue;
					holder[PropertyTags.DisplayName].StringValue = name;
					holder[Attachment.PR_ATTACH_LONG_FILENAME].StringValue = name;
					holder[Attachment.PR_ATTACH_FILENAME].StringValue = name;
					holder[Attachment.PR_ATTACH_EXTENSION].StringValue = Path.GetExtension(name);
					holder[Attachment.PR_ATTACH_LONG_PATHNAME].StringValue = fileName;
				    using (Stream outStream = holder[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
				    {
				        StreamCopy.Copy(fileStream, outStream);
				    }
				    ((ITransactiveEntity) holder).SaveChanges();
					attachments.Add(holder.Id);
				}
			}
			return attachments.ToArray();
		}

        /// <summary>
        /// Called when a property holder's value is deleted. For OID-typed tags the cached holder
        /// is dropped, the OIDs of its read and write values are gathered without duplicates, and
        /// they go through RemoveObjects, so deleting a container detaches every object it referred
        /// to.
        /// </summary>
        internal void OnDeleteValue(ObjectPropertyHolder objectPropertyHolder, PropertyValueHolder PropertyValueHolderForRead, PropertyValueHolder PropertyValueHolderForWrite)
        {
            if (objectPropertyHolder.Tag.TypeRemoveFlags() == (short)DS.ptOID.ConstVal)
            {
                _RemoveObjectPropery(objectPropertyHolder.Tag);
                Dictionary<OID, object> oldValues = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
                if (PropertyValueHolderForRead.Exists)
                {
                    switch (objectPropertyHolder.Tag.Type)
                    {
                        case (short)DS.ptOID.ConstVal:
                            oldValues[PropertyValueHolderForRead.Property.GetoidVal()] = null;
                            break;
                        case (short)DS.ptmvOID.ConstVal:
                            foreach (OID obj in PropertyValueHolderForRead.Property.GetMVoidVal())
                            {
                                oldValues[obj] = null;
                            }
                            break;
                    }
                }
                if (PropertyValueHolderForWrite.Exists)
                {
                    switch (objectPropertyHolder.Tag.Type)
                    {
                        case (short)DS.ptOID.ConstVal:
                            oldValues[PropertyValueHolderForWrite.Property.GetoidVal()] = null;
                            break;
                        case (short)DS.ptmvOID.ConstVal:
                            foreach (OID obj in PropertyValueHolderForWrite.Property.GetMVoidVal())
                            {
                                oldValues[obj] = null;
                            }
                            break;
                    }
                }
                if (0 != oldValues.Count)
                {
                    this.RemoveObjects(this.Category[objectPropertyHolder.Tag], oldValues.GetKeyArray());
                }
            }
        }

        #endregion
        #endregion
        #region Overrides

        /// <summary>
        /// Wraps the base exception in ObjectDisposedException naming the OID, so the message shows
        /// which object was used after disposal.
        /// </summary>
        internal override void CheckNotDisposed()
        {
            try
            {
                base.CheckNotDisposed();
            }
            catch (Exception ex)
            {
                throw new ObjectDisposedException("_ObjectOID:" + _ObjectOID.ToStringRepresentation() + " ", ex);
            }
        }


        #endregion
    }
}
