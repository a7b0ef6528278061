namespace Dravodor.JalmeZo.ObjectModel.Data {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data.Cache;
    using Dravodor.JalmeZo.ObjectModel.Data.Collections;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ObjectModel.Exceptions;
    using Dravodor.JalmeZo.ObjectModel.Properties;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.TemplateLibrary;
    using Dravodor.JalmeZo.ApplicationServer.ObjectAccessException;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.Events;
    using FD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;


    /// <summary>
    /// Represents document (or existing) object
    /// </summary>
    internal partial class ObjectHolder : Holder, IObjectHolder, IFetchedAttributes, ISessionHolder, DS.ITransactiveEntity, FD.XInterface, FD.IPingable, Ch.Elca.Iiop.Idl.IIdlEntity, IDisposable, IProgressInfo {
        /// <summary>
        /// Hashtable with additional metadata that could be loaded into this object holder
        /// </summary>
        private Dictionary<string, object> _Metadata;

        /// <summary>
        /// Gets metadata value
        /// </summary>
        public object GetMetadataValue (string key) {
            _InitializeMetadataStorage ();
            object value = null;
            _Metadata.TryGetValue (key, out value);
            return value;
        }

        /// <summary>
        /// Reinitializes metadata storage
        /// </summary>
        private void _InitializeMetadataStorage () {
            if (_Metadata == null) {
                _Metadata = new Dictionary<string, object> ();
            }
        }

        /// <summary>
        /// Sets metadata value
        /// </summary>
        public void SetMetadataValue (string key, object value) {
            _InitializeMetadataStorage ();
            _Metadata[key] = value;
        }

        /// <summary>
        /// Indicates does this object have the changed child objects
        /// </summary>
        private bool _HasOpenedChildren {
            get {
                // After disposal both tables are null, and this reports no children, so a repeated
                // dispose does not postpone again.
                if (_OpenedChildObjects == null || _CreatedObjects == null) {
                    return false;
                }

                return _OpenedChildObjects.Count != 0 || _CreatedObjects.Count != 0;
            }
        }

        #region Internal Properties

        /// <summary>
        /// Table of locations strings for the current object
        /// </summary>
        private Dictionary<LocationStringDetection, string> _LocationString = new Dictionary<LocationStringDetection, string> ();

        /// <summary>
        /// Attributes values (<see cref="DS.TPropertyTag"/> instances) is the keys for this table, and <see cref="IObjectPropertyHolder"/> instances are the values.
        /// </summary>
        private Dictionary<DS.TPropertyTag, IObjectPropertyHolder> _TagToValues = new Dictionary<DS.TPropertyTag, IObjectPropertyHolder> (Converters.PropertyTag.EqualityComparer.Instance);

        /// <summary>
        /// Specifies should we reload the cached object values from DataBase or not
        /// </summary>
        private bool _ForceLoadObjectValues = true;

        /// <summary>
        /// Opened child objects
        /// </summary>
        private Dictionary<DS.OID, IObjectHolder> _OpenedChildObjects = new Dictionary<DS.OID, IObjectHolder> (Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Created objects
        /// </summary>
        private Dictionary<DS.OID, IObjectHolder> _CreatedObjects = new Dictionary<DS.OID, IObjectHolder> (Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Added objects to the current object
        /// </summary>
        internal Dictionary<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> _ObjectsToAdd = new Dictionary<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> ();

        /// <summary>
        /// Removed objects from the current object
        /// </summary>
        internal Dictionary<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> _ObjectsToRemove = new Dictionary<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> ();

        /// <summary>
        /// Subscribers notifiers
        /// </summary>
        private Dictionary<IObjectHolderEventsNotifier, object> _Subscribers = new Dictionary<IObjectHolderEventsNotifier, object> ();

        /// <summary>
        /// Indicates corrected containers tags with their containers subscribers instances (<see cref="ObjectContainer"/>)
        /// </summary>
        private Dictionary<DS.TPropertyTag, Dictionary<ObjectContainer, bool>> _CorrectedTables = new Dictionary<DS.TPropertyTag, Dictionary<ObjectContainer, bool>> (Converters.PropertyTag.EqualityComparer.Instance);

        /// <summary>
        /// Cached values of the object attributes
        /// </summary>
        private Cache.CacheManager.ObjectValues _ObjectValues;

        /// <summary>
        /// Indicates the object is being disposed now
        /// </summary>
        private bool _InDispose;

        /// <summary>
        /// Holds the advanced interfaces instance
        /// </summary>
        private AdvancedInterfaces _AdvancedInterfaces;

        #endregion Internal Properties
        #region Constructor

        /// <summary>
        /// Initializes instance of <see cref="ObjectHolder"/> class
        /// </summary>
        /// <param name="sessionHolder">Session on the server, that the current document object is opened on</param>
        /// <param name="objectOID">Unique OID of the current document object on the Application Server</param>
        /// <param name="containerAttribute">Container attribute, that points to the current document object in the parentObject.
        /// Specify null for the root object in type hierarchy (document object).
        /// </param>
        /// <param name="categoryDescription">Current object category</param>
        /// <param name="parentObject">Parent document object instance</param>
        /// <param name="objectValues">Document object attributes values</param>
        /// <param name="fetchedAttributes">Attributes those values were loaded into <paramref name="objectValues"/></param>
        /// <param name="newObject">Indicates this object is new and does not exist on the Server yet</param>
        public ObjectHolder (JalmeZoSession sessionHolder, DS.OID objectOID, IAttributeDescriptionHolder containerAttribute,
            ICategoryDescriptionHolder categoryDescription, IObjectHolder parentObject, Cache.CacheManager.ObjectValues objectValues,
            IAttributeCollection fetchedAttributes, bool newObject)
            : base (sessionHolder) {
            if (sessionHolder == null)
                throw new ArgumentNullException ("sessionHolder");

            // Save holders
            _ObjectOID = objectOID;
            _ParentObject = parentObject;
            _ContainerAttribute = containerAttribute;

            // Set description
            _CategoryDescription = categoryDescription;

            _IsNew = newObject;

            _ObjectValues = objectValues;
            // With no fetched list given, the values must be loaded from the cache on first
            // access.
            _ForceLoadObjectValues = fetchedAttributes == null;

            // A new object gets its category written at once, so the category attribute is saved
            // with it. Without a category, the first category returned for the base category OID
            // is used, and no attribute is written.
            if (_IsNew) {
                // Create category attribute
                if (_CategoryDescription != null) {
                    this[PropertyTags.ObjectCategoryOID].OID = _CategoryDescription.Id;
                } else {
                    // This indexes [0] without checking, so it relies on the base category being
                    // found.
                    _CategoryDescription = Session.CategoriesManager.GetCategories (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID) [0];
                }
            }

            // Fetched attributes
            if (fetchedAttributes != null) {
                _AttributeCollection = new AttributeCollection (fetchedAttributes);
                _AttributeCollection.Changed += new EventHandler (_AttributeCollection_Changed);
            }
        }

        #endregion Constructor

        #region Interface IObjectHolder
        #region Data Agregation

        /// <summary>
        /// Copies the current new object with its created child objects into the specified object
        /// </summary>
        /// <param name="destinationObject">Object to copy values into</param>
        /// <param name="tagsExclude">Attribute tags those are not copied</param>
        public void CopyTo (IObjectHolder destinationObject, params DS.TPropertyTag[] tagsExclude) {
            if (!IsNew) {
                throw new NotImplementedException ("CopyTo not implemented for existing objects. Use ISession.ObjectDataManagment.CopyObjects.");
            }

            PartialCopyTo (destinationObject, tagsExclude);

            // Copy created child objects those are ready to save
            Dictionary<DS.OID, IObjectHolder> createdObjects = new Dictionary<DS.OID, IObjectHolder> (_CreatedObjects);
            foreach (KeyValuePair<DS.OID, IObjectHolder> createdObjectItem in createdObjects) {
                ObjectHolder childObject = (ObjectHolder)createdObjectItem.Value;
                // Only children marked ready are copied. Drafts still being edited are left out.
                if (childObject.ReadyToSave) {
                    IObjectHolder newChildObject = destinationObject.CreateObject (childObject._ContainerAttribute, childObject._CategoryDescription);
                    createdObjectItem.Value.CopyTo (newChildObject, tagsExclude);
                    ((DS.ITransactiveEntity)newChildObject).SaveChanges ();
                }
            }
        }

        /// <summary>
        /// Copies attribute values of the current object into the specified object
        /// </summary>
        /// <param name="destinationObject">Object to copy values into</param>
        /// <param name="tagsExclude">Attribute tags those are not copied</param>
        public void PartialCopyTo (IObjectHolder destinationObject, params DS.TPropertyTag[] tagsExclude) {
            if (destinationObject == null) {
                throw new ArgumentNullException ("destinationObject");
            }

            // System attributes those are never copied
            Dictionary<DS.TPropertyTag, object> excludedTags = new Dictionary<DS.TPropertyTag, object> (Converters.PropertyTag.EqualityComparer.Instance) {
                { AccessControlSchema.PropertyTags.ObjectOwnerOID, null },
                { AccessControlSchema.PropertyTags.InheritACLFromParent, null },
                { AccessControlSchema.PropertyTags.ACLInfo, null },
                { AccessControlSchema.PropertyTags.ParentObjectOID, null },
                { PropertyTags.ObjectCreationTime, null },
                { PropertyTags.ObjectModificationTime, null },
                { PropertyTags.ObjectSize, null }
            };
            if (tagsExclude != null) {
                Sets.FillDictionary<DS.TPropertyTag, object> (excludedTags, tagsExclude);
            }

            // Copy loaded values
            Dictionary<DS.TPropertyTag, object> copiedTags = new Dictionary<DS.TPropertyTag, object> (Converters.PropertyTag.EqualityComparer.Instance);
            foreach (KeyValuePair<DS.TPropertyTag, IObjectPropertyHolder> valueItem in _TagToValues) {
                if (valueItem.Value != null && valueItem.Value.Exists && !excludedTags.ContainsKey (valueItem.Key)) {
                    destinationObject[valueItem.Key].Value = valueItem.Value.Value;
                    copiedTags[valueItem.Key] = null;
                }
            }

            // A new object has nothing stored on the server, so only the values loaded in memory
            // can be copied.
            if (IsNew) {
                return;
            }

            // Copy the rest of the stored values
            DS.TPropertyTag[][] allTags = Session.ObjectDataManager.GetAllPropertiesTags (new DS.OID[] { Id });
            if (allTags == null || allTags.Length == 0 || allTags[0] == null || allTags[0].Length == 0) {
                return;
            }

            List<DS.TPropertyTag> binaryTags = new List<DS.TPropertyTag> ();
            List<DS.TPropertyTag> valueTags = new List<DS.TPropertyTag> ();
            for (int index = 0; index < allTags[0].Length; index++) {
                DS.TPropertyTag tag = allTags[0][index];
                // Tags already copied from memory are skipped. That keeps unsaved edits from being
                // overwritten with stale server values.
                if (excludedTags.ContainsKey (tag) || copiedTags.ContainsKey (tag)) {
                    continue;
                }

                if (tag.Type == (short)PropertyType.Binary) {
                    binaryTags.Add (tag);
                } else {
                    valueTags.Add (tag);
                }
            }

            if (valueTags.Count != 0) {
                // The result arrays line up with valueTags by index, so values[0][index] belongs
                // to valueTags[index].
                IPropertyValueHolder[][] values = Session.GetObjectsProperties (new DS.OID[] { Id }, valueTags.ToArray ());
                if (values != null && values.Length != 0 && values[0] != null) {
                    for (int index = 0; index < values[0].Length; index++) {
                        if (values[0][index].Exists) {
                            IObjectPropertyHolder destinationProperty = destinationObject[valueTags[index]];
                            destinationProperty.Value = values[0][index].Property;
                        }
                    }
                }
            }

            // Binary attributes are streamed one at a time instead of being fetched as values.
            // This keeps large content out of a single property request.
            for (int index = 0; index < binaryTags.Count; index++) {
                try {
                    IObjectPropertyHolder sourceProperty = this[binaryTags[index]];
                    using (Stream sourceStream = sourceProperty.OpenStream (BinaryStreamAccessMode.Read, true)) {
                        IObjectPropertyHolder destinationProperty = destinationObject[binaryTags[index]];
                        using (Stream destinationStream = destinationProperty.OpenStream (BinaryStreamAccessMode.Write, false)) {
                            StreamCopy.Copy (sourceStream, destinationStream);
                        }
                    }
                } catch (InvalidOperationException) {
                    // The stream of the attribute is not available, the attribute is skipped
                }
            }
        }

        /// <summary>
        /// Gets "clone" of the current <see cref="ObjectHolder"/> extended properties
        /// </summary>
        /// <param name="isInternal">Indicates source of call</param>
        /// <returns>"Clone" of the current <see cref="ObjectHolder"/> instance</returns>
        internal IObjectHolder InternalClone (bool isInternal) {
            // Create the new object instance
            ObjectHolder newObjectHolder = new ObjectHolder (Session as JalmeZoSession, _ObjectOID, _ContainerAttribute,
                _CategoryDescription, _ParentObject, _ObjectValues, _AttributeCollection, _IsNew);
            newObjectHolder._ACLParentObject = _ACLParentObject;
            newObjectHolder._IsAssignedAsRoot = _IsAssignedAsRoot;
            newObjectHolder._ReadyToSave = _ReadyToSave;
            // The location cache is always shared, even by public clones, because a location
            // depends only on the OID and the container.
            newObjectHolder._LocationString = _LocationString;

            // An internal clone shares every pending table by reference, so changes through either
            // holder are seen by both. A public clone copies the dictionaries one level deep,
            // while the property holders and the per-container OID sets stay shared.
            if (isInternal) {
                // Simple copying of tables

                newObjectHolder._CorrectedTables = _CorrectedTables;
                newObjectHolder._ObjectsToAdd = _ObjectsToAdd;
                newObjectHolder._ObjectsToRemove = _ObjectsToRemove;
                newObjectHolder._TagToValues = _TagToValues;
                newObjectHolder._CreatedObjects = _CreatedObjects;
                newObjectHolder._Metadata = _Metadata;
                return newObjectHolder;
            }

            // Separated objects copping

            // Copy metadata

            if (_Metadata != null) {
                foreach (KeyValuePair<string, object> pair in _Metadata) {
                    newObjectHolder.SetMetadataValue (pair.Key, pair.Value);
                }
            }

            // Clone created objects
            foreach (KeyValuePair<DS.OID, IObjectHolder> createdObjectItem in _CreatedObjects) {
                // Created children are cloned recursively, so a public clone owns separate child
                // holders.
                newObjectHolder._CreatedObjects[createdObjectItem.Key] = ((ObjectHolder)createdObjectItem.Value).InternalClone (false);
            }

            // Coping values of attributes
            newObjectHolder._TagToValues = new Dictionary<DS.TPropertyTag, IObjectPropertyHolder> (_TagToValues);

            newObjectHolder._ObjectsToAdd = new Dictionary<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> (_ObjectsToAdd);
            newObjectHolder._ObjectsToRemove = new Dictionary<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> (_ObjectsToRemove);

            return newObjectHolder;
        }

        /// <summary>
        /// Gets copy of the current object with changed attributes those have not been saved yet
        /// </summary>
        public IObjectHolder Clone () {
            return InternalClone (false);
        }

        #endregion Data Agregation
        #region Properties

        /// <summary>
        /// Gets created child objects those have not been saved yet
        /// </summary>
        internal IDictionary<DS.OID, IObjectHolder> CreatedObjects {
            get {
                return _CreatedObjects;
            }
        }

        /// <summary>
        /// Holds the property value
        /// </summary>
        private bool _NeedToDispose;
        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public bool NeedToDispose {
            get { return _NeedToDispose; }
            set { _NeedToDispose = value; }
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private bool _IsNew;
        /// <summary>
        /// Gets the property value
        /// </summary>
        public bool IsNew {
            get { return _IsNew; }
        }

        /// <summary>
        /// Sets this object as root in content tree
        /// </summary>
        public void SetRoot () {
            _IsAssignedAsRoot = true;
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private bool _IsAssignedAsRoot;
        /// <summary>
        /// Gets the property value
        /// </summary>
        public bool IsRoot {
            get {
                if (_IsAssignedAsRoot) {
                    return _IsAssignedAsRoot;
                }

                // Root is decided by an explicit assignment or by matching the session's root OID.
                return Converters.OID.Equals (Session.RootObjectId, _ObjectOID);
            }
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private DS.OID _ObjectOID;
        /// <summary>
        /// Gets current object Object OID
        /// </summary>
        public DS.OID Id {
            get {
                CheckNotDisposed ();
                return _ObjectOID;
            }
            set {
                CheckNotDisposed ();
                _CheckItNotNew ();

                ObjectHolder parentHolder = _ParentObject as ObjectHolder;
                if (parentHolder != null) {
                    // The parent keys its created children by OID. The key is moved before the
                    // field changes, or the parent would keep the entry under the old key.
                    parentHolder.CorrectCreatedObjectsOIDs (this, _ObjectOID, value);
                }

                _ObjectOID = value;
            }
        }

        /// <summary>
        /// Corrects key OID value in children Oids dictionary, if one has been change on save changes
        /// </summary>
        /// <param name="objectHolder"><see cref="ObjectHolder"/> instance, that OID was changed</param>
        /// <param name="oldOID">Old OID value</param>
        /// <param name="newOID">New OID value</param>
        internal void CorrectCreatedObjectsOIDs (IObjectHolder objectHolder, DS.OID oldOID, DS.OID newOID) {
            if (objectHolder == null)
                throw new ArgumentNullException ("objectHolder");

            // Try to replace the oid
            if (_CreatedObjects.Remove (oldOID)) {
                _CreatedObjects[newOID] = objectHolder;
            }
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private ICategoryDescriptionHolder _CategoryDescription;
        /// <summary>
        /// Gets or sets the document object category is assigned to the current object
        /// </summary>
        public ICategoryDescriptionHolder Category {
            get {
                CheckNotDisposed ();
                _LoadObjectCategory ();
                return _CategoryDescription;
            }
            set {
                CheckNotDisposed ();
                if (value == null) {
                    throw new ArgumentNullException ();
                }
                _CategoryDescription = value;
                CategoryId = value.Id;
            }
        }

        /// <summary>
        /// Gets or sets the Object OID of category object is assigned to the current object
        /// </summary>
        public DS.OID CategoryId {
            get {
                CheckNotDisposed ();
                return this[PropertyTags.ObjectCategoryOID].OID;
            }
            set {
                // Check if the objectOID is the category object
                ICategoryDescriptionHolder[] testCategories = Session.CategoriesManager.GetCategories (value);
                // An OID that does not name a category is rejected before the attribute changes.
                if (testCategories == null || testCategories.Length == 0 || testCategories[0] == null) {
                    throw new ArgumentOutOfRangeException ();
                }

                // objectOID is correct category object Object OID
                this[PropertyTags.ObjectCategoryOID].OID = value;
                _CategoryDescription = testCategories[0];
            }
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private IObjectHolder _ParentObject;
        /// <summary>
        /// Gets parent document object is hold by parentContainerAttribute of the current document object
        /// </summary>
        /// <returns>Parent object or null, if the parent document object has been removed from storage</returns>
        public IObjectHolder Parent {
            get {
                CheckNotDisposed ();
                _LoadObjectParent (false);
                return _ParentObject;
            }
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private IObjectHolder _ACLParentObject;
        /// <summary>
        /// Gets object that manages object access control (contains both document object values and (!) document object)
        /// </summary>
        public IObjectHolder ACLParent {
            get {
                CheckNotDisposed ();
                _LoadObjectParent (true);
                return _ACLParentObject;
            }
        }

        /// <summary>
        /// Gets or sets the is current object lockded by current user or not
        /// </summary>
        /// <value>If <b>
        /// True</b> value is submitted in this property, this object will be lockded by current user. In the other case (<b>
        /// False</b> value) the document object is unlocked (if it has been lockded by the current user).</value>
        /// <exception cref="ApplicationServer.ObjectDataManagment.ObjectLockedException">If the current user tries to lock this object, but it has been locked by another user.</exception>
        public bool Locked {
            get {
                DS.OID lockedByOID;
                // True means only that the lock is held by the current user. Locks held by other
                // users read as false.
                if (Session.ObjectDataManager.TryGetLockObjectInfo (Id, out lockedByOID)
                    && Converters.OID.Equals (lockedByOID, Session.AccessControlManager.CurrentUserOID)) {
                    return true;
                }

                return false;
            }

            set {
                if (value) {
                    DS.OID lockedByOID;
                    if (!Session.ObjectDataManager.TryLockObject (Id, out lockedByOID)) {
                        // Get user info

                        ApplicationServer.AccessControl.UserInfo userInfo = Session.AccessControlManager.UserManagment.GetUserInfos (lockedByOID) [0];
                        throw new ApplicationServer.ObjectDataManagment.ObjectLockedException (userInfo.FullName, userInfo.UserOID,
                            string.Format (Resource.ObjectWithIDLockedByUser, Converters.OID.ToString (Id), userInfo.FullName));
                    }
                } else {
                    Session.ObjectDataManager.UnlockObject (Id);
                }
            }
        }

        /// <summary>
        /// Gets document object dispaly name (it could be object path of some other humanly readble string)
        /// </summary>
        public string DisplayName {
            get {
                IAttributeDescriptionHolder attributeDescription = Category.DisplayAttribute;
                if (attributeDescription == null) {
                    return Resources.WithoutName;
                }

                IObjectPropertyHolder displayProperty = this[attributeDescription.Tag];
                // A value in error, such as a missing or unreadable one, shows the placeholder
                // name instead of an exception.
                if (displayProperty.ErrorValue != 0) {
                    return Resources.WithoutName;
                }

                return displayProperty.ToString ();
            }
        }

        /// <summary>
        /// Gets attribute value instance by attribute tag (<see cref="Tag"/>)
        /// </summary>
        /// <param name="tag">Attribute tag</param>
        /// <returns>Instance of <see cref="IObjectPropertyHolder"/> interface</returns>
        public IObjectPropertyHolder this[DS.TPropertyTag tag] {
            get {
                return _InternalGetObjectPropertyHolder (tag, null);
            }
        }

        /// <summary>
        /// Gets attribute value instance by attribute name
        /// </summary>
        /// <param name="attributeName">Attribute name</param>
        /// <returns>Instance of <see cref="IObjectPropertyHolder"/> interface</returns>
        public IObjectPropertyHolder this[string attributeName] {
            get {
                IAttributeDescriptionHolder attribute = Category[attributeName];
                if (attribute == null) {
                    return null;
                }

                return _InternalGetObjectPropertyHolder (attribute.Tag, attribute);
            }
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private IAttributeDescriptionHolder _ContainerAttribute;
        /// <summary>
        /// Gets attribute the contains reference to the current document object (could be null)
        /// </summary>
        public IAttributeDescriptionHolder ParentContainerAttribute {
            get {
                CheckNotDisposed ();
                if (_ContainerAttribute != null) {
                    return _ContainerAttribute;
                }

                return _ContainerAttribute = _LoadContainerAttribute (LocationStringDetection.IncludeFullLocations);
            }
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private bool _ReadyToSave;
        /// <summary>
        /// Gets or sets the holded object is ready to save to the database, or not
        /// </summary>
        /// <value>If the holded object (and all of the document objects, placed into this object container) is ready to save to 
        /// the Application Server (you have finished to modify it), set this property is <b>
        /// True</b>, else <b>
        /// False</b>
        /// </value>
        public bool ReadyToSave {
            get { return _ReadyToSave; }
            set { _ReadyToSave = value; }
        }

        #endregion Properties
        #region Disposing

        /// <summary>
        /// Indicates the current object has been disposed
        /// </summary>
        internal bool Disposed {
            get {
                return _TagToValues == null;
            }
        }

        /// <summary>
        /// Disposes the current object or postpones disposing while it is still in use
        /// </summary>
        /// <param name="disposing">Indicates the call is made from the code</param>
        protected override void Dispose (bool disposing) {
            // This guard stops re-entry. Disposing children and AdvancedInterfaces can call back
            // into Dispose on this same object.
            if (_InDispose) {
                return;
            }

            _InDispose = true;
            try {
                if (disposing) {
                    Disposable.TryDisposeAndClear<AdvancedInterfaces> (ref _AdvancedInterfaces);
                    _DisposeChildObjects (false, new DS.OID[0]);

                    // Postpone disposing while child objects are opened or the object waits for saving
                    if ((_HasOpenedChildren && !IsNew) || ReadyToSave) {
                        _NeedToDispose = true;
                    } else {
                        InternalDispose ();
                    }
                }
            } finally {
                // The flag is reset in finally, so a postponed object can still be disposed later
                // even if this call throws.
                _InDispose = false;
            }
        }

        /// <summary>
        /// Releases all of the resources held by the current object
        /// </summary>
        private void InternalDispose () {
            OnDisposing (EventArgs.Empty);
            _DisposeChildObjects (false, new DS.OID[0]);

            ObjectHolder parentHolder = _ParentObject as ObjectHolder;
            if (parentHolder != null) {
                parentHolder.ChildDisposed (this);
            }

            if (SessionHolder != null) {
                SessionHolder.RemoveNewCreatedObject (this);
            }

            // Notify subscribers
            IObjectHolderEventsNotifier[] subscribersNotifiers = _GetSubscriberEventsNotifiers ();
            if (subscribersNotifiers != null) {
                foreach (IObjectHolderEventsNotifier notify in subscribersNotifiers) {
                    if (notify != null) {
                        notify.ObjectDisposed (this);
                    }
                }
            }

            if (_AttributeCollection != null) {
                _AttributeCollection.Changed -= new EventHandler (_AttributeCollection_Changed);
                _AttributeCollection.Clear ();
                _AttributeCollection = null;
            }

            _ParentObject = null;
            _ACLParentObject = null;
            _ContainerAttribute = null;
            _CategoryDescription = null;
            _CreatedObjects = null;
            _OpenedChildObjects = null;
            _LocationString = null;
            _ObjectsToAdd = null;
            _ObjectsToRemove = null;
            _ObjectValues = null;
            _TagToValues = null;
            _Subscribers = null;
            _CorrectedTables = null;

            // Disposed reports true once _TagToValues is null. Every table is set to null above,
            // so any later call that touches a table fails instead of using stale state.
            base.Dispose (true);
        }

        /// <summary>
        /// Performs actions when an opened child object has been disposed
        /// </summary>
        /// <param name="objectHolder">Disposed child object</param>
        private void ChildDisposed (ObjectHolder objectHolder) {
            if (_OpenedChildObjects == null) {
                return;
            }

            _OpenedChildObjects.Remove (objectHolder.Id);
            // This is the last opened child of a parent that was asked to dispose earlier. That
            // earlier request is now carried out.
            if (!_HasOpenedChildren && NeedToDispose) {
                InternalDispose ();
            }
        }

        #endregion Disposing
        #region Locations

        /// <summary>
        /// Gets location of the document object
        /// </summary>
        /// <param name="locationStringDetection">Location string construction method</param>
        /// <returns>Document object full location path</returns>
        public string GetLocationString (LocationStringDetection locationStringDetection) {
            CheckNotDisposed ();

            // If the location string has been alredy obtained
            if (_LocationString.ContainsKey (locationStringDetection)) {
                return _LocationString[locationStringDetection];
            }

            string result = null;
            if (_ContainerAttribute == null) {
                if (IsRoot) {
                    result = string.Format ("{0}/{1}", Session.UniqueName, Converters.OID.ToString (Id));
                } else {
                    string[] locationStrings = Session.ObjectDataManager.GetObjectLocationStrings (new DS.OID[] { _ObjectOID },
                        new LocationStringDetection[] { locationStringDetection });
                    // A server path that is empty or null leaves result null, which the caller
                    // reports as an unplaceable object.
                    if (!string.IsNullOrEmpty (locationStrings[0])) {
                        result = string.Format ("{0}/{1}", Session.UniqueName, locationStrings[0]);
                    }
                }
            } else {
                StringBuilder stringBuilder = new StringBuilder ();
                bool resultState = _BuildLocationString (this, stringBuilder, locationStringDetection);
                if (resultState) {
                    result = stringBuilder.ToString ();
                }
            }

            if (result == null) {
                throw new ApplicationException (Resource.UnableDefineObjectPlace);
            }

            _LocationString[locationStringDetection] = result;
            return result;
        }

        #endregion Locations
        #region Object Editing

        /// <summary>
        /// Creates new child document object in the current object
        /// </summary>
        /// <param name="containerAttribute">Instance of container <see cref="IAttributeDescriptionHolder"/> interface instance</param>
        /// <param name="objectCategory">>Instance of <see cref="ICategoryDescriptionHolder"/> instance, that specifies necessary category</param>
        /// <returns>New background document object instance</returns>
        public IObjectHolder CreateObject (IAttributeDescriptionHolder containerAttribute, ICategoryDescriptionHolder objectCategory) {
            if (containerAttribute == null) {
                throw new ArgumentNullException ("containerAttribute");
            }

            // Make new background document object
            ObjectHolder result = new ObjectHolder (InternalSession, Converters.OID.NewOID (this._ObjectOID._base), containerAttribute, objectCategory, this, null, null, true);
            // The child is tracked as opened right away, so this object's disposal waits until the
            // child is disposed.
            _OpenedChildObjects[result.Id] = result;

            return result;
        }

        /// <summary>
        /// Marks the tables of the specified container as requiring correction
        /// </summary>
        /// <param name="containerAttribute">Container attribute those tables are changed</param>
        private void _MakeTablesDirty (IAttributeDescriptionHolder containerAttribute) {
            if (containerAttribute == null) {
                return;
            }

            if (_CorrectedTables == null) {
                return;
            }

            Dictionary<ObjectContainer, bool> containersInfo;
            if (_CorrectedTables.TryGetValue (containerAttribute.Tag, out containersInfo)) {
                ObjectContainer[] containers = new ObjectContainer[containersInfo.Keys.Count];
                containersInfo.Keys.CopyTo (containers, 0);
                foreach (ObjectContainer container in containers) {
                    containersInfo[container] = false;
                }
            }
        }

        #endregion Object Editing
        #region Open Child Objects

        /// <summary>
        /// Opens child document object
        /// </summary>
        /// <param name="containerAttribute">
        /// Instance of container <see cref="IAttributeDescriptionHolder"/> interface instance
        /// </param>
        /// <param name="objectOID">Document object Object OID</param>
        /// <returns>Client-side object model object instance</returns>
        /// <exception cref="InvalidOperationException">Occurs when the specified attribute is not a container attribute</exception>
        public IObjectHolder OpenObject (IAttributeDescriptionHolder containerAttribute, DS.OID objectOID) {
            CheckNotDisposed ();

            // A null container attribute is allowed and opens the object without a container
            // context.
            if (containerAttribute != null && PropertyTag.TypeRemoveFlags (containerAttribute.Tag.Type) != (short)PropertyType.ObjectValue) {
                throw new InvalidOperationException (Resource.AttributeNotContainer);
            }

            IObjectHolder resultObject = null;
            // A created child that is not yet saved is returned as a clone that shares this
            // object's tables, because the server has no such object to open. Its edits land in
            // the same pending state.
            if (this._CreatedObjects.TryGetValue (objectOID, out resultObject)) {
                return ((ObjectHolder)resultObject).InternalClone (true);
            }

            resultObject = Session.OpenObjectEx (objectOID, containerAttribute, null, this);
            _OpenedChildObjects[resultObject.Id] = resultObject;
            return resultObject;
        }

        #endregion Open Child Objects
        #region External Interfaces

        /// <summary>
        /// Opens data object for manipulation needs
        /// </summary>
        /// <returns>Instance of the <see cref="DS.IObject"/> interface</returns>
        public DS.IObject OpenDataObject () {
            if (IsNew) {
                throw new InvalidOperationException (Resource.ObjectNotCreatedInServer);
            }

            return Session.Session.OpenObject (_ContainerAttribute == null ? PropertyTag.Empty : _ContainerAttribute.Tag, Id);
        }

        #endregion External Interfaces
        #region Detail Info

        /// <summary>
        /// Gets attribute the contains a path to the specified document object
        /// </summary>
        /// <param name="locationStringDetection">Location string construction method</param>
        /// <returns>Instance of <see cref="IAttributeDescriptionHolder"/> interface</returns>
        public IAttributeDescriptionHolder GetParentContainerAttribute (LocationStringDetection locationStringDetection) {
            if (_ContainerAttribute != null) {
                return _ContainerAttribute;
            }

            if (locationStringDetection == LocationStringDetection.IncludeFullLocations) {
                return ParentContainerAttribute;
            }

            return _LoadContainerAttribute (locationStringDetection);
        }

        #endregion Detail Info
        #region Re-Fetching

        /// <summary>
        /// Re-selects attributes to work with specified object instance
        /// </summary>
        /// <param name="tags">Attribute tags newly selected object attributes</param>
        public void ReSetFetchedAttributes (params DS.TPropertyTag[] tags) {
            // A null array drops the fetched list completely. The full category attribute list is
            // rebuilt lazily, and the values are reloaded.
            if (tags == null) {
                _ForceLoadObjectValues = true;
                _AttributeCollection = null;
                return;
            }

            // Collect object attributes
            FetchedAttributes.Clear ();
            for (int index = 0; index < tags.Length; index++) {
                FetchedAttributes.Add (tags[index]);
            }
        }

        /// <summary>
        /// Re-selects attributes to work with specified object instance
        /// </summary>
        /// <param name="attributes"><see cref="IAttributeDescriptionHolder"/> instances to be fetched for this object</param>
        /// <returns>The result of attributes select (set value to true in appropriate array cell, if specified attribute 
        /// has been fetched successfully)</returns>
        public bool[] ReSetFetchedAttributes (params IAttributeDescriptionHolder[] attributes) {
            return FetchedAttributes.AssignFrom (attributes);
        }

        /// <summary>
        /// Re-selects attributes to work with specified object instance
        /// </summary>
        /// <param name="attributeNames">Attribute names to be fetched for this object</param>
        /// <returns>The result of attributes select (set value to true in appropriate array cell, if specified attribute 
        /// has been fetched successfully)</returns>
        public bool[] ReSetFetchedAttributes (params string[] attributeNames) {
            if (attributeNames == null) {
                _ForceLoadObjectValues = true;
                _AttributeCollection = null;
                return new bool[0];
            }

            // Collect object attributes
            FetchedAttributes.Clear ();
            bool[] result = new bool[attributeNames.Length];

            IAttributeDescriptionHolder[] attributes = new IAttributeDescriptionHolder[attributeNames.Length];
            for (int index = 0; index < attributeNames.Length; index++) {
                attributes[index] = Category[attributeNames[index]];
                result[index] = attributes[index] != null;
            }

            return ReSetFetchedAttributes (attributes);
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private AttributeCollection _AttributeCollection;
        /// <summary>
        /// Gets attributes those was fetched for current object
        /// </summary>
        public IAttributeCollection FetchedAttributes {
            get {
                // By default all attributes of the category are fetched. The change handler forces
                // a reload whenever the list is edited.
                if (_AttributeCollection == null) {
                    IAttributeDescriptionHolder[] attributes = Category.Attributes;
                    if (attributes != null) {
                        _AttributeCollection = new AttributeCollection (attributes);
                    } else {
                        _AttributeCollection = new AttributeCollection ();
                    }

                    _AttributeCollection.Changed += new EventHandler (_AttributeCollection_Changed);
                }

                return _AttributeCollection;
            }
        }

        #endregion Re-Fetching
        #region Reference Data Manipulation

        /// <summary>
        /// Adds references to document objects into specified container attribute
        /// </summary>
        /// <param name="containerAttribute">Container attribute to add objects into</param>
        /// <param name="objects">Array of objects for container</param>
        public void AddObjects (IAttributeDescriptionHolder containerAttribute, params IObjectHolder[] objects) {
            if (objects == null) {
                throw new ArgumentNullException ("objects");
            }

            DS.OID[] objectOIDs = new DS.OID[objects.Length];
            for (int i = 0; i < objectOIDs.Length; ++i) {
                objectOIDs[i] = objects[i].Id;
            }

            AddObjects (containerAttribute, objectOIDs);
        }

        /// <summary>
        /// Removes reference to objects from the specified container atribute instance
        /// </summary>
        /// <param name="containerAttribute">Container attribute to remove objects from</param>
        /// <param name="objects">Array of objects to be removed from the specified container</param>
        public void RemoveObjects (IAttributeDescriptionHolder containerAttribute, params IObjectHolder[] objects) {
            if (objects == null) {
                throw new ArgumentNullException ("objects");
            }

            DS.OID[] objectOIDs = new DS.OID[objects.Length];
            for (int i = 0; i < objectOIDs.Length; ++i) {
                objectOIDs[i] = objects[i].Id;
            }

            RemoveObjects (containerAttribute, objectOIDs);
        }

        /// <summary>
        /// Adds references to document objects into specified container attribute
        /// </summary>
        /// <param name="containerAttribute">Container attribute to add objects into</param>
        /// <param name="objectOIDs">Array of Object OIDs for container</param>
        public void AddObjects (IAttributeDescriptionHolder containerAttribute, params DS.OID[] objectOIDs) {
            _InternalFillObjectReferences (containerAttribute, objectOIDs, this._ObjectsToAdd, this._ObjectsToRemove, true);
        }

        /// <summary>
        /// Removes reference to objects from the specified container atribute instance
        /// </summary>
        /// <param name="containerAttribute">Container attribute to remove objects from</param>
        /// <param name="objectOIDs">Array of Object OIDs to be removed from the specified container</param>
        public void RemoveObjects (IAttributeDescriptionHolder containerAttribute, params DS.OID[] objectOIDs) {
            _InternalFillObjectReferences (containerAttribute, objectOIDs, this._ObjectsToRemove, this._ObjectsToAdd, false);

            // RemoveObjects with a null array throws in _InternalFillObjectReferences before this
            // loop is reached.
            for (int i = 0; i < objectOIDs.Length; i++) {
                // Dropping a created child here means it is never sent to the server on save.
                _CreatedObjects.Remove (objectOIDs[i]); // Remove the unsaved objects from created

                // For double attributes
                IObjectPropertyHolder propertyHolder;
                // Only values that are already loaded are patched. Values that are not loaded are
                // rebuilt from the reference tables on the next load.
                if (containerAttribute != null && _TagToValues.TryGetValue (containerAttribute.Tag, out propertyHolder) && propertyHolder.Exists) {
                    switch (containerAttribute.Tag.Type) {
                        // A single-value container simply loses its value, whichever OID was
                        // removed.
                        case (short)PropertyType.ObjectValue:
                            propertyHolder.DeleteValue ();
                            break;

                        case (short)PropertyType.Object:
                            DS.OID[] oids = propertyHolder.OIDs;

                            List<DS.OID> newOIDs = new List<DS.OID> (oids.Length);
                            foreach (DS.OID current in oids) {
                                if (!Converters.OID.Equals (current, objectOIDs[i])) {
                                    newOIDs.Add (current);
                                }
                            }

                            propertyHolder.OIDs = newOIDs.ToArray ();
                            break;
                    }
                }
            }
        }

        #endregion Reference Data Manipulation
        #region Unsafe Data Manipulation

        /// <summary>
        /// Commits creation of the specified child object
        /// </summary>
        /// <param name="newChildrenObject">Created child object</param>
        /// <param name="isCreatedOnServer">Indicates the child object has been created on the server</param>
        internal void CommitCreatedObject (ObjectHolder newChildrenObject, bool isCreatedOnServer) {
            if (!isCreatedOnServer) {
                JalmeZoSession jalmeZoSession = Session as JalmeZoSession;
                if (jalmeZoSession != null) {
                    jalmeZoSession.AppendNewCreatedObject (newChildrenObject);
                }

                _CreatedObjects[newChildrenObject.Id] = newChildrenObject;

                // A new ready child changes what the container attributes show, so the values are
                // recomposed on next access.
                _ForceLoadObjectValues = true;
            }

            // Every correction state for this container is reset, so its tables pick up the
            // change.
            _MakeTablesDirty (newChildrenObject._ContainerAttribute);
        }

        /// <summary>
        /// Holds the property value.
        /// </summary>
        private bool _IncludeUnsavedObjectsInContainers;
        /// <summary>
        /// Gets or sets the value that indicates does we add the background objects to containers or not
        /// </summary>
        internal bool IncludeUnsavedObjectsInContainers {
            get { return _IncludeUnsavedObjectsInContainers; }
            set { _IncludeUnsavedObjectsInContainers = value; }
        }

        /// <summary>
        /// Gets added children objects with specified tag
        /// </summary>
        /// <param name="tag">Tag of necessary attribute</param>
        /// <param name="bOneLevelOnly">Indicates that we use necessary attribute or direct parent children attribute</param>
        /// <returns>Array of Object OIDs of children objects</returns>
        internal DS.OID[] GetAddedChildrenByNecessaryTag (DS.TPropertyTag tag, bool bOneLevelOnly) {
            List<DS.OID> newChildrenOIDsList = new List<DS.OID> ();

            // Get objects, that have not been saved

            if (_CreatedObjects != null) {
                foreach (KeyValuePair<DS.OID, IObjectHolder> createdObjectItem in _CreatedObjects) {
                    IObjectHolder currentObject = createdObjectItem.Value;
                    // This reads ParentContainerAttribute, which for a child without a container
                    // attribute may query the server.
                    if (PropertyTag.Equals (currentObject.ParentContainerAttribute.Tag, tag)) {
                        if (((ObjectHolder)currentObject).ReadyToSave || IncludeUnsavedObjectsInContainers) {
                            newChildrenOIDsList.Add (createdObjectItem.Key);
                        }
                    }
                }
            }

            // Collect the added ids
            if (_ObjectsToAdd != null) {
                foreach (KeyValuePair<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> addedObjectsItem in _ObjectsToAdd) {
                    IAttributeDescriptionHolder attributeDescription = addedObjectsItem.Key;
                    Dictionary<DS.OID, bool> objectOIDs;
                    // The TryGetValue looks the entry up again under the same key. It always
                    // succeeds and returns addedObjectsItem.Value.
                    if (PropertyTag.Equals (attributeDescription.Tag, tag) && _ObjectsToAdd.TryGetValue (attributeDescription, out objectOIDs)) {
                        foreach (KeyValuePair<DS.OID, bool> objectOIDPair in objectOIDs) {
                            newChildrenOIDsList.Add (objectOIDPair.Key);
                        }
                    }
                }
            }

            return newChildrenOIDsList.ToArray ();
        }

        /// <summary>
        /// Gets removed children objects with specified tag
        /// </summary>
        /// <param name="tag">Tag of necessary attribute</param>
        /// <param name="bOneLevelOnly">Indicates that we use necessary attribute or direct parent children attribute</param>
        /// <returns>Array of Object OIDs of children objects</returns>
        internal DS.OID[] GetRemovedChildrenByNecessaryTag (DS.TPropertyTag tag, bool bOneLevelOnly) {
            List<DS.OID> newChildrenOIDsList = new List<DS.OID> ();

            if (_ObjectsToRemove != null) {
                foreach (KeyValuePair<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> removedObjectsItem in _ObjectsToRemove) {
                    IAttributeDescriptionHolder attributeDescription = removedObjectsItem.Key;
                    Dictionary<DS.OID, bool> objectOIDs;
                    if (PropertyTag.Equals (attributeDescription.Tag, tag) && _ObjectsToRemove.TryGetValue (attributeDescription, out objectOIDs)) {
                        foreach (KeyValuePair<DS.OID, bool> objectOIDPair in objectOIDs) {
                            newChildrenOIDsList.Add (objectOIDPair.Key);
                        }
                    }
                }
            }

            return newChildrenOIDsList.ToArray ();
        }

        /// <summary>
        /// Gets information describes changes to be applied to the specified dynamic slave object container
        /// </summary>
        /// <param name="addedObjOIDs">Added objects Object OIDs</param>
        /// <param name="removedObjOIDs">Removed objects Object OIDs</param>
        /// <param name="objectContainer">Object container that is used to access children objects</param>
        /// <returns>Indicates that one must update the specified table with container for both: added and removed objects</returns>
        internal bool CorrectTable (out Dictionary<DS.OID, object> addedObjOIDs, out Dictionary<DS.OID, object> removedObjOIDs,
            ObjectContainer objectContainer) {
            CheckNotDisposed ();

            addedObjOIDs = removedObjOIDs = null;
            if (objectContainer == null || objectContainer.ContainerAttribute == null) {
                return false;
            }

            DS.TPropertyTag containerTag = objectContainer.ContainerAttribute.Tag;
            Dictionary<ObjectContainer, bool> containersInfo;
            // The tracking is kept per container attribute and per container instance. Each
            // container is corrected once, until _MakeTablesDirty sets it back to false.
            if (!_CorrectedTables.TryGetValue (containerTag, out containersInfo)) {
                containersInfo = new Dictionary<ObjectContainer, bool> ();
                _CorrectedTables.Add (containerTag, containersInfo);
            }

            bool state = false;
            if (!containersInfo.TryGetValue (objectContainer, out state)) {
                containersInfo.Add (objectContainer, true);
            } else if (state) {
                return false;
            }

            // Mark the specified object container as corrected
            containersInfo[objectContainer] = true;

            DS.OID[] addedObjectsOIDs = GetAddedChildrenByNecessaryTag (containerTag, false);
            DS.OID[] removedObjectsOIDs = GetRemovedChildrenByNecessaryTag (containerTag, false);

            // The method returns true with both outputs null when there are no changes. Callers
            // must treat null as empty.
            if (addedObjectsOIDs.Length == 0 && removedObjectsOIDs.Length == 0) {
                return true;
            }

            // method returns TRUE when tables object is valid for correcting
            addedObjOIDs = (Dictionary<DS.OID, object>)Sets.CreateDictionary<DS.OID> (addedObjectsOIDs, Converters.OID.EqualityComparer.Instance);
            removedObjOIDs = (Dictionary<DS.OID, object>)Sets.CreateDictionary<DS.OID> (removedObjectsOIDs, Converters.OID.EqualityComparer.Instance);
            return true;
        }

        /// <summary>
        /// Returns the count of objects added and removed
        /// </summary>
        /// <param name="tag">Tag of necessary attribute</param>
        /// <returns>Count of added and removed objects</returns>
        internal int GetAddedAndRemovedObjectsCount (DS.TPropertyTag tag) {
            int count = 0;
            DS.OID[] addedObjectOIDs = GetAddedChildrenByNecessaryTag (tag, true);
            DS.OID[] removedObjectOIDs = GetRemovedChildrenByNecessaryTag (tag, true);

            // Both arrays are always non-null, because the helpers return empty arrays, so the
            // count is simply the two lengths added.
            if (addedObjectOIDs != null && removedObjectOIDs != null) {
                count = addedObjectOIDs.Length + removedObjectOIDs.Length;
            }

            return count;
        }

        /// <summary>
        /// Detaches the specified object container from the corrected tables
        /// </summary>
        /// <param name="objectContainer">Object container to be detached</param>
        internal void DetachCorrectedTable (ObjectContainer objectContainer) {
            if (objectContainer.ContainerAttribute == null) {
                return;
            }

            Dictionary<ObjectContainer, bool> containersInfo;
            if (_CorrectedTables != null && _CorrectedTables.TryGetValue (objectContainer.ContainerAttribute.Tag, out containersInfo)) {
                containersInfo.Remove (objectContainer);
            }
        }

        #endregion Unsafe Data Manipulation
        #region Standard Overrides

        /// <summary>
        /// object's formatted data convert to string
        /// </summary>
        /// <returns>returned string</returns>
        public override string ToString () {
            return DisplayName;
        }

        #endregion Standard Overrides
        #region Extended Features

        /// <summary>
        /// When implemented by a class, it allows you to control its lifetime policy
        /// </summary>
        /// <returns>Null, the object lives unlimited time</returns>
        public override object InitializeLifetimeService () {
            // Returning null gives the remoting proxy an unlimited lifetime. The holder then lives
            // until it is explicitly disposed.
            return null;
        }

        #endregion Extended Features

        /// <summary>
        /// Indicates the object is equal to the current object
        /// </summary>
        /// <param name="obj">Object to be compared with the current object</param>
        /// <returns>True, if the object is the same document object in the same session</returns>
        public override bool Equals (object obj) {
            IObjectHolder objectHolder = obj as IObjectHolder;
            if (objectHolder == null) {
                return false;
            }

            // Holders from different sessions are never equal, even when they share an OID.
            // GetHashCode hashes the same two parts, so the hash stays consistent with Equals.
            if (!objectHolder.Session.Equals (Session)) {
                return false;
            }

            return Converters.OID.Equals (Id, objectHolder.Id);
        }

        /// <summary>
        /// Gets hash code of the current object. Implemented in appropriate way
        /// </summary>
        public override int GetHashCode () {
            base.GetHashCode ();
            return Session.GetHashCode () ^ Converters.OID.GetHashCode (Id);
        }

        #region Notifications

        /// <summary>
        /// Performes action before call of <see cref="SaveChanges"/> method
        /// </summary>
        public event BeforeSaveObjectHolderEventHandler BeforeSave;

        /// <summary>
        /// Performes action after call of <see cref="SaveChanges"/> method
        /// </summary>
        public event AfterSaveObjectHolderEventHandler AfterSave;

        /// <summary>
        /// Performs action before the current <see cref="ObjectHolder"/> instance is disposed
        /// </summary>
        public event EventHandler Disposing;

        /// <summary>
        /// Adds the specified event notifier into subscription objects list
        /// </summary>
        /// <param name="objHolderEvents">Source of notification</param>
        public void AdviseOnObjectHolderEvents (IObjectHolderEventsNotifier objHolderEvents) {
            if (_Subscribers == null) {
                return;
            }

            // Subscriber changes are locked against concurrent notification. Notifiers iterate a
            // snapshot taken under the same lock.
            lock (_Subscribers) {
                _Subscribers[objHolderEvents] = null;
            }
        }

        /// <summary>
        /// Forces the specified event notifier from subscribed objects list
        /// </summary>
        /// <param name="objHolderEvents">Source of notification</param>
        public void UnadviseFromObjectHolderEvents (IObjectHolderEventsNotifier objHolderEvents) {
            if (_Subscribers == null) {
                return;
            }

            lock (_Subscribers) {
                _Subscribers.Remove (objHolderEvents);
            }
        }

        /// <summary>
        /// Raises the <see cref="BeforeSave"/> event
        /// </summary>
        /// <param name="savingToServer">Indicates does the current object is saved to the server</param>
        protected virtual void OnBeforeSaveChanges (bool savingToServer) {
            IObjectHolderEventsNotifier[] subscribersNotifiers = _GetSubscriberEventsNotifiers ();

            BeforeSaveObjectHolderEventArgs args = new BeforeSaveObjectHolderEventArgs (savingToServer);

            // Notify subscribers
            foreach (IObjectHolderEventsNotifier notify in subscribersNotifiers) {
                if (notify != null) {
                    notify.BeforeSaveChanges (this, savingToServer);
                }
            }

            // Notify subscribers instanciated with delegates
            if (BeforeSave != null) {
                BeforeSave (this, args);
            }
        }

        /// <summary>
        /// Raises the <see cref="AfterSave"/> event
        /// </summary>
        /// <param name="succeeded">Indicates does the current command has been performed successfully</param>
        /// <param name="savingToServer">Indicates does the current object is saved to the server</param>
        protected virtual void OnAfterSaveChanges (bool succeeded, bool savingToServer) {
            IObjectHolderEventsNotifier[] subscribersNotifiers = _GetSubscriberEventsNotifiers ();

            if (subscribersNotifiers != null) {
                // Notify subscribers
                foreach (IObjectHolderEventsNotifier notify in subscribersNotifiers) {
                    if (notify != null) {
                        notify.AfterSaveChanges (this, succeeded, savingToServer);
                    }
                }
            }

            // Notify subscribers instanciated with delegates
            if (AfterSave != null) {
                AfterSave (this, new AfterSaveObjectHolderEventArgs (savingToServer, succeeded));
            }
        }

        /// <summary>
        /// Raises the <see cref="Disposing"/> event
        /// </summary>
        protected virtual void OnDisposing (EventArgs e) {
            // Notify subscribers instanciated with delegates
            if (Disposing != null) {
                Disposing (this, e);
            }
        }

        /// <summary>
        /// Gets existing subscribed notifiers
        /// </summary>
        /// <returns>Array of subscribed notifiers</returns>
        private IObjectHolderEventsNotifier[] _GetSubscriberEventsNotifiers () {
            // After disposal this returns an empty array instead of null, so callers can loop over
            // the result without checking.
            if (_Subscribers == null) {
                return new IObjectHolderEventsNotifier[0];
            }

            IObjectHolderEventsNotifier[] subscriberNotifier = null;
            lock (_Subscribers) {
                subscriberNotifier = Sets.GetKeyArray (_Subscribers);
            }

            return subscriberNotifier;
        }

        #endregion Notifications

        #region Predefined Actions and Data Management

        /// <summary>
        /// Performes actions on setting this <see cref="IObjectHolder"/> instance as current in main window, when the instance has been opened in modification mode
        /// </summary>
        public void BeginModification () {
            // Locks object, if it has opened for modification
            Locked = true;
        }

        /// <summary>
        /// Commits changes made in this instance
        /// </summary>
        public void CommitChanges () {
            // This locks, saves and unlocks in that order. If the save throws, the unlock is
            // skipped and the lock stays held.
            BeginModification ();
            SaveChanges ();
            EndModification ();
        }

        /// <summary>
        /// Performes actions on unsetting this <see cref="IObjectHolder"/> instance from usage in main window, when the instance has been opened in modification mode
        /// </summary>
        public void EndModification () {
            // Unlocks this object after on ending modifications
            Locked = false;
        }

        /// <summary>
        /// Rollbacks changes made in this instance to the last changes saving time or last object opening time
        /// </summary>
        public void RollbackChanges () {
            foreach (KeyValuePair<DS.TPropertyTag, IObjectPropertyHolder> p in _TagToValues) {
                if (p.Value.Dirty) {
                    ((ObjectPropertyHolder)(p.Value)).RollbackChanges ();
                }
            }
        }

        /// <summary>
        /// Saves changes made in this <see cref="IObjectHolder"/> instance
        /// </summary>
        public void SaveChanges () {
            ObjectHolder parent = Parent as ObjectHolder;
            InternalSaveChanges (parent);
        }

        /// <summary>
        /// Saves changes to the server, or keeps them in the parent object while the parent has not been saved
        /// </summary>
        /// <param name="parent">Parent object</param>
        protected void InternalSaveChanges (ObjectHolder parent) {
            // Save runs in one of two modes. If the parent is still new, this object is only
            // marked ready and registered in the parent's created list, and it is written later,
            // when the parent saves. Otherwise attributes, ready child objects and property
            // commits all run inside one server transaction.
            bool completelyDone = false;
            bool savingToServer = true;
            bool oldValueForIsNew = IsNew;
            bool commited = false;

            List<IObjectPropertyHolder> attributesToSave = null;
            List<DS.OID> createdObjectOIDsToRemoveFromList = new List<DS.OID> ();

            try {
                if (parent != null) {
                    savingToServer = !parent.IsNew;
                }

                OnBeforeSaveChanges (savingToServer);

                if (!savingToServer) {
                    // The parent object does not exist on the server yet: the object is saved together with the parent
                    _ReadyToSave = true;
                    if (parent != null) {
                        // Passing false makes the parent add this object to its _CreatedObjects
                        // and to the session's list of new objects. The object is not yet on the
                        // server.
                        parent.CommitCreatedObject (this, false);
                    }
                } else {
                    using (ITransaction transaction = Session.TransactionManager.BeginTransactionIfNotExist ()) {
                        attributesToSave = _SaveChanges ();
                        // IsNew is cleared before the children are saved. Each child sees a parent
                        // that is not new, so it takes the server path instead of queuing itself
                        // back into this object.
                        _IsNew = false;

                        // OBJECT ADDING
                        _SetStatus (Resource.SaveChangesStatusMsg_AddObjects);
                        List<ObjectHolder> newlyCreatedObjectHolderList = new List<ObjectHolder> ();
                        // The ready children are collected into a separate list before any of them
                        // is saved. Each child save calls CommitCreatedObject on this object,
                        // which can change _CreatedObjects, and changing a dictionary while
                        // enumerating it would throw.
                        foreach (KeyValuePair<DS.OID, IObjectHolder> objPair in _CreatedObjects) {
                            ObjectHolder newObject = objPair.Value as ObjectHolder;
                            if (newObject != null && newObject.ReadyToSave) {
                                newlyCreatedObjectHolderList.Add (newObject);
                                createdObjectOIDsToRemoveFromList.Add (objPair.Key);
                            }
                        }

                        for (int cnt = 0; cnt < newlyCreatedObjectHolderList.Count; cnt++) {
                            newlyCreatedObjectHolderList[cnt].InternalSaveChanges (this);
                        }

                        _StepProgress ();

                        if (attributesToSave != null) {
                            for (int cnt = 0; cnt < attributesToSave.Count; cnt++) {
                                ((ObjectPropertyHolder)attributesToSave[cnt]).Commit ();
                            }
                        }

                        // There is no transaction here when an outer one already exists. In that
                        // case the outer owner commits, "commited" stays false, and no new-event
                        // notification is raised at this level.
                        if (transaction != null) {
                            transaction.Commit ();
                            commited = true;
                        }
                    }
                }

                if (savingToServer) {
                    _ReadyToSave = false;
                    if (parent != null) {
                        // Passing true only marks the parent's container tables as dirty. The
                        // object already exists on the server, so it is not kept in the created
                        // list.
                        parent.CommitCreatedObject (this, true);
                    }

                    if (SessionHolder != null) {
                        SessionHolder.RemoveNewCreatedObject (this);
                    }

                    // These tables are cleared only after a save to the server. A save into a new
                    // parent keeps them, so the parent's own save can still apply them.
                    _ObjectsToAdd.Clear ();
                    _ObjectsToRemove.Clear ();
                    // Saved children stay in the created table until the disposal below removes them.
                    foreach (DS.OID createdObjectOID in Sets.GetKeyArray (_CreatedObjects)) {
                        if (!createdObjectOIDsToRemoveFromList.Exists (delegate (DS.OID savedOID) { return Converters.OID.Equals (savedOID, createdObjectOID); })) {
                            _CreatedObjects.Remove (createdObjectOID);
                        }
                    }
                    // Clearing the value holders forces fresh holders to be created on the next
                    // access. The stale dirty flags of committed values are dropped.
                    _TagToValues.Clear ();

                    if (commited) {
                        ((INotificatable)Session.EventManager).OnNewEvent ();
                    }
                }

                completelyDone = true;
            }
            finally {
                // If something is goes wrong - restore the state of the object
                if (!completelyDone) {
                    // Only IsNew is restored on failure. Attribute values, created objects and
                    // reference tables keep whatever state the failed attempt left behind.
                    _IsNew = oldValueForIsNew;
                }

                // Subscribers hear about the end of the save even when it fails. In that case
                // succeeded is false, and the notification is sent before the saved children are
                // disposed.
                OnAfterSaveChanges (completelyDone, savingToServer);

                // Dispose the saved child objects
                if (savingToServer) {
                    // Saved children are disposed only after a full success. After a failure they
                    // stay in _CreatedObjects, so the next SaveChanges call tries them again.
                    if (completelyDone && createdObjectOIDsToRemoveFromList.Count != 0) {
                        _DisposeChildObjects (true, createdObjectOIDsToRemoveFromList.ToArray ());
                    }
                }
            }
        }

        #endregion Predefined Actions and Data Management
        #region JalmeZo.ApplicationServer.ITransactiveEntity

        /// <summary>
        /// Gets the transaction status of the current object
        /// </summary>
        public DS.ITransactiveEntity_package.Info TransactionStatus () {
            DS.ITransactiveEntity_package.Info result = default (DS.ITransactiveEntity_package.Info);

            if (IsNew) {
                result.SetDefault (DS.ITransactiveEntity_package.TransactionStatusEnum.UnsavedObject);
            } else {
                DS.OID lockedByUserID;
                if (Session.ObjectDataManager.TryGetLockObjectInfo (_ObjectOID, out lockedByUserID)) {
                    if (Converters.OID.Equals (lockedByUserID, Session.UserId)) {
                        result.SetDefault (DS.ITransactiveEntity_package.TransactionStatusEnum.LockedForYou);
                    } else {
                        result.SetoidUserID (lockedByUserID, DS.ITransactiveEntity_package.TransactionStatusEnum.LockedForOtherUser);
                    }
                } else {
                    result.SetDefault (DS.ITransactiveEntity_package.TransactionStatusEnum.CanReadAndMove);
                }
            }

            return result;
        }

        /// <summary>
        /// Indicates if this object has been modified or no
        /// </summary>
        public bool Dirty {
            get {
                // An object queued into a new parent counts as clean. Its pending changes now
                // belong to the parent's save.
                if (_ReadyToSave) {
                    return false;
                }

                return InternalDirty;
            }
        }

        /// <summary>
        /// Indicates if this object has been modified or no
        /// </summary>
        private bool InternalDirty {
            get {
                // After disposal the tables are null, and the object reports not dirty.
                if (_CreatedObjects == null) {
                    return false;
                }
                if (_ObjectsToAdd.Count != 0 || _ObjectsToRemove.Count != 0 || _CreatedObjects.Count != 0) {
                    return true;
                }

                foreach (KeyValuePair<DS.TPropertyTag, IObjectPropertyHolder> p in _TagToValues) {
                    if (p.Value.Dirty) {
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion

        #region IObjectHolder
        #region MarshalByRefObject derived
        public void AddRef () { }

        public void Destroy () {
            Dispose ();
        }

        public int LifeTime {
            get {
                return 0;
            }
            set {
            }
        }

        public void RemoveRef () { }

        public void OnewayPing () { }

        public void Ping () { }
        #endregion
        #endregion

        #endregion Interface IObjectHolder

        #region Internal Methods

        /// <summary>
        /// Forces reloading of the object values when the fetched attributes are changed
        /// </summary>
        private void _AttributeCollection_Changed (object sender, EventArgs e) {
            _ForceLoadObjectValues = true;
        }

        /// <summary>
        /// Checks the object has not been saved to the server yet
        /// </summary>
        private void _CheckItNotNew () {
            if (!IsNew) {
                throw new InvalidOperationException ();
            }
        }

        /// <summary>
        /// Creates the object on the server or opens the existing one
        /// </summary>
        /// <param name="objectExists">Indicates the object exists on the server</param>
        /// <returns>Instance of the <see cref="DS.IObject"/> interface</returns>
        private DS.IObject _CreateOrOpenDataObject (bool objectExists) {
            if (IsNew && !objectExists) {
                _SetStatus (Resource.SaveChangesStatusMsg_CreateObject);
                return Session.Session.CreateObject (_ParentObject.Id, _ContainerAttribute.Tag);
            }

            _SetStatus (Resource.SaveChangesStatusMsg_OpenObject);
            DS.IObject dataObject = Session.Session.OpenObject (_ContainerAttribute == null ? PropertyTag.Empty : _ContainerAttribute.Tag, Id);
            return dataObject;
        }

        /// <summary>
        /// Loads the category of the object, if it has not been loaded yet
        /// </summary>
        private void _LoadObjectCategory () {
            if (_CategoryDescription != null) {
                return;
            }

            ICategoryDescriptionHolder[] categories = Session.CategoriesManager.GetObjectsCategories (new DS.OID[] { _ObjectOID });
            // An object with no stored category falls back to the base object category and writes
            // that category's OID into its own category attribute.
            if (categories == null || categories.Length == 0 || categories[0] == null) {
                // Use the base object category
                _CategoryDescription = Session.CategoriesManager.FindCategories (new string[] { "JalmeZo.System.Object" })[0];
                this[PropertyTags.ObjectCategoryOID].OID = _CategoryDescription.Id;
                return;
            }

            _CategoryDescription = categories[0];
        }

        /// <summary>
        /// Loads the parent object, if it has not been loaded yet
        /// </summary>
        /// <param name="acl">Indicates the object that manages access control is loaded</param>
        private void _LoadObjectParent (bool acl) {
            // For a new object the ACL parent is simply the in-memory parent. An existing object
            // reads ParentObjectOID from the server.
            if (acl) {
                if (_ACLParentObject == null) {
                    if (_IsNew) {
                        _ACLParentObject = _ParentObject;
                        return;
                    }

                    _ACLParentObject = _OpenACLParent ();
                }
            } else {
                if (_ParentObject != null) {
                    return;
                }

                // An existing object with no known parent adopts the ACL parent as its parent. A
                // new object without a parent stays null.
                if (!_IsNew) {
                    _ACLParentObject = _OpenACLParent ();
                }

                _ParentObject = _ACLParentObject;
            }
        }

        /// <summary>
        /// Opens the object that manages access control of the current object
        /// </summary>
        /// <returns>Instance of <see cref="IObjectHolder"/> interface</returns>
        private IObjectHolder _OpenACLParent () {
            IPropertyValueHolder[][] values = Session.GetObjectsProperties (new DS.OID[] { _ObjectOID },
                new DS.TPropertyTag[] { AccessControlSchema.PropertyTags.ParentObjectOID });
            // A missing parent OID is reported as a missing object. Only the first entry is
            // checked, because exactly one OID was requested.
            if (values[0] == null || !values[0][0].Exists) {
                throw new ObjectNotExists ();
            }

            DS.OID parentOID = values[0][0].Property.GetoidVal ();
            // The parent is opened as a bare holder, with its category and container loaded lazily
            // and no parent of its own.
            return new ObjectHolder (InternalSession, parentOID, null, null, null, null, null, false);
        }

        /// <summary>
        /// Finds the container attribute of the parent object that holds the current object
        /// </summary>
        /// <param name="locationStringDetection">Location string construction method</param>
        /// <returns>Instance of <see cref="IAttributeDescriptionHolder"/> interface or null</returns>
        private IAttributeDescriptionHolder _LoadContainerAttribute (LocationStringDetection locationStringDetection) {
            CheckNotDisposed ();

            // Reading Parent may open the ACL parent from the server.
            DS.OID parentOID = Parent.Id;
            IAttributeDescriptionHolder[] containerAttributes = null;
            switch (locationStringDetection) {
                case LocationStringDetection.IncludeMultiLocations:
                    containerAttributes = Parent.Category.GetMultiContainerAttributes (AttributesQueryContext.Navigation, null);
                    break;
                case LocationStringDetection.IncludeSingleLocations:
                    containerAttributes = Parent.Category.SingleContainerAttributes;
                    break;
                case LocationStringDetection.IncludeFullLocations:
                    containerAttributes = Parent.Category.ContainerAttributes;
                    break;
            }

            if (containerAttributes == null || containerAttributes.Length == 0) {
                return null;
            }

            DS.TPropertyTag[] containerTags = new DS.TPropertyTag[containerAttributes.Length];
            for (int index = 0; index < containerAttributes.Length; index++) {
                containerTags[index] = containerAttributes[index].Tag;
            }

            // This object's parents across all candidate containers are returned. The container
            // found is the first one whose child list holds the known parent's OID.
            ParentAndChildren[] parents = Session.ObjectDataManager.GetParents (new DS.OID[] { _ObjectOID }, containerTags, true);
            for (int parentIndex = 0; parentIndex < parents.Length; parentIndex++) {
                ParentAndChildren.ContainerTagsAndChildren[] children = parents[parentIndex].Children;
                if (children == null) {
                    continue;
                }

                for (int childIndex = 0; childIndex < children.Length; childIndex++) {
                    DS.OID[] oids = children[childIndex].OIDs;
                    if (oids == null) {
                        continue;
                    }

                    for (int oidIndex = 0; oidIndex < oids.Length; oidIndex++) {
                        if (Converters.OID.Equals (oids[oidIndex], parentOID)) {
                            return Parent.Category[children[childIndex].ContainerTag];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the location string of the specified object up to the root object
        /// </summary>
        /// <param name="sourceObject">Object to build location for</param>
        /// <param name="locationString">Location string being built</param>
        /// <param name="locationStringDetection">Location string construction method</param>
        /// <returns>True, if the location has been built</returns>
        private bool _BuildLocationString (IObjectHolder sourceObject, StringBuilder locationString, LocationStringDetection locationStringDetection) {
            // The path is built from right to left: the OID goes in first, then the container tag
            // in hex, then the parent's path. For example, it ends up as UniqueName/root/tag/oid.
            locationString.Insert (0, string.Format ("/{0}", Converters.OID.ToString (sourceObject.Id)));

            if (sourceObject.IsRoot) {
                locationString.Insert (0, string.Format ("{0}", Session.UniqueName));
                return true;
            }

            IAttributeDescriptionHolder containerAttribute = sourceObject.GetParentContainerAttribute (locationStringDetection);
            if (containerAttribute == null) {
                // If any link has no container attribute, the whole path fails and the caller
                // throws.
                return false;
            }

            locationString.Insert (0, string.Format ("/{0}", Converters.PropertyTag.ToString (containerAttribute.Tag, NumberStyles.HexNumber)));
            return _BuildLocationString (sourceObject.Parent, locationString, locationStringDetection);
        }

        /// <summary>
        /// Registers objects to be added into or removed from the specified container
        /// </summary>
        /// <param name="containerAttribute">Container attribute</param>
        /// <param name="objectOIDs">Object OIDs to be processed</param>
        /// <param name="objectsToProcess">Table of objects the specified objects are registered in</param>
        /// <param name="objectsToCheckIn">Table of objects of the opposite operation the specified objects are removed from</param>
        /// <param name="skipExistanceCheck">Indicates the check of created objects is skipped</param>
        private void _InternalFillObjectReferences (IAttributeDescriptionHolder containerAttribute, DS.OID[] objectOIDs,
            Dictionary<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> objectsToProcess,
            Dictionary<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> objectsToCheckIn, bool skipExistanceCheck) {
            if (containerAttribute == null) {
                throw new ArgumentNullException ("containerAttribute");
            }

            if (objectOIDs == null) {
                throw new ArgumentNullException ("objectOIDs");
            }

            _MakeTablesDirty (containerAttribute);

            Dictionary<DS.OID, bool> processedOIDs;
            if (!objectsToProcess.TryGetValue (containerAttribute, out processedOIDs)) {
                processedOIDs = new Dictionary<DS.OID, bool> (Converters.OID.EqualityComparer.Instance);
                objectsToProcess.Add (containerAttribute, processedOIDs);
            }

            for (int index = 0; index < objectOIDs.Length; index++) {
                if (skipExistanceCheck) {
                    processedOIDs[objectOIDs[index]] = false;
                } else {
                    // When a removal is registered, the value records whether the target was only
                    // created locally. Additions always store false.
                    processedOIDs[objectOIDs[index]] = _CreatedObjects.ContainsKey (objectOIDs[index]);
                }
            }

            // Exclude the processed objects from the opposite operation
            Dictionary<DS.OID, bool> checkedOIDs;
            // Registering an OID removes it from the opposite table. Adding and then removing the
            // same OID therefore leaves a removal only.
            if (objectsToCheckIn.TryGetValue (containerAttribute, out checkedOIDs)) {
                foreach (KeyValuePair<DS.OID, bool> processedOIDPair in processedOIDs) {
                    checkedOIDs.Remove (processedOIDPair.Key);
                }
            }

            _ForceLoadObjectValues = true;
        }

        /// <summary>
        /// Gets or creates the attribute value instance
        /// </summary>
        /// <param name="propertyTag">Attribute tag</param>
        /// <param name="attribute">Attribute description, could be null</param>
        /// <returns>Instance of <see cref="IObjectPropertyHolder"/> interface</returns>
        private IObjectPropertyHolder _InternalGetObjectPropertyHolder (DS.TPropertyTag propertyTag, IAttributeDescriptionHolder attribute) {
            _LoadObjectValues ();

            IObjectPropertyHolder propertyHolder;
            if (!_TagToValues.TryGetValue (propertyTag, out propertyHolder)) {
                if (attribute == null) {
                    attribute = Category[propertyTag];
                }

                if (attribute != null) {
                    propertyHolder = new ObjectPropertyHolder (this, _ObjectValues, attribute);
                } else {
                    propertyHolder = new ObjectPropertyHolder (this, _ObjectValues, propertyTag);
                }

                _TagToValues[propertyTag] = propertyHolder;
            }

            return propertyHolder;
        }

        /// <summary>
        /// Checks the container attribute is not accessed for a new object
        /// </summary>
        /// <param name="propertyTag">Attribute tag</param>
        private void _CheckIsNotNewAndPropertyNotObjective (DS.TPropertyTag propertyTag) {
            if (IsNew && propertyTag.Type == (short)PropertyType.Object) {
                throw new InvalidOperationException (Resource.ForNotExistantObjectCantOpenContainer);
            }
        }

        /// <summary>
        /// Loads values of the fetched attributes and applies the unsaved container changes
        /// </summary>
        private void _LoadObjectValues () {
            // A reload happens only when it is forced or when nothing is cached. The flag is set
            // again whenever the fetched attributes, the references or the created children
            // change.
            if (!_ForceLoadObjectValues && _ObjectValues != null) {
                return;
            }

            IList<DS.TPropertyTag> fetchedTags = FetchedAttributes;
            List<DS.TPropertyTag> tagsToLoad = new List<DS.TPropertyTag> (fetchedTags.Count);
            for (int index = 0; index < fetchedTags.Count; index++) {
                // Container attributes are left out of the server fetch, because their values are
                // rebuilt below from pending changes.
                if (fetchedTags[index].Type != (short)PropertyType.Object) {
                    tagsToLoad.Add (fetchedTags[index]);
                }
            }

            // At least one tag is requested, so the cache always holds a value set for this object
            // even when only containers are fetched.
            if (tagsToLoad.Count == 0) {
                tagsToLoad.Add (PropertyTags.ObjectCategoryOID);
            }

            _ObjectValues = ((JalmeZoSession)Session).InternalCacheManager.GetProperties (_ObjectOID, tagsToLoad.ToArray ());

            // Collect the unsaved objects of the containers
            Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> containerObjects = new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> (Converters.PropertyTag.EqualityComparer.Instance);
            if (_CreatedObjects != null) {
                foreach (KeyValuePair<DS.OID, IObjectHolder> createdObjectItem in _CreatedObjects) {
                    IObjectHolder createdObject = createdObjectItem.Value;
                    if (((ObjectHolder)createdObject).ReadyToSave) {
                        Dictionary<DS.OID, object> objectOIDs;
                        if (!containerObjects.TryGetValue (createdObject.ParentContainerAttribute.Tag, out objectOIDs)) {
                            objectOIDs = new Dictionary<DS.OID, object> (Converters.OID.EqualityComparer.Instance);
                            containerObjects.Add (createdObject.ParentContainerAttribute.Tag, objectOIDs);
                        }

                        objectOIDs[createdObjectItem.Value.Id] = null;
                    }
                }
            }

            if (_ObjectsToAdd != null) {
                foreach (KeyValuePair<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> addedObjectsItem in _ObjectsToAdd) {
                    IAttributeDescriptionHolder attributeDescription = addedObjectsItem.Key;
                    Dictionary<DS.OID, object> objectOIDs;
                    if (!containerObjects.TryGetValue (attributeDescription.Tag, out objectOIDs)) {
                        objectOIDs = new Dictionary<DS.OID, object> (Converters.OID.EqualityComparer.Instance);
                        containerObjects.Add (attributeDescription.Tag, objectOIDs);
                    }

                    // The merge rule lives in Sets.IntersectInto, so what this step keeps is
                    // decided there.
                    Sets.IntersectInto<DS.OID, object, bool> (objectOIDs, addedObjectsItem.Value);
                }
            }

            // The flag is cleared before the container values are assigned. Each assignment goes
            // through the indexer, which calls this method again, and a set flag would make it
            // recurse.
            _ForceLoadObjectValues = false;

            // Apply the collected objects to the container attributes
            foreach (KeyValuePair<DS.TPropertyTag, Dictionary<DS.OID, object>> containerItem in containerObjects) {
                if (Converters.PropertyTag.IsMultivalue (containerItem.Key)) {
                    this[containerItem.Key].OIDs = Sets.GetKeyArray (containerItem.Value);
                } else {
                    DS.OID[] objectOIDs = Sets.GetKeyArray (containerItem.Value);
                    // A single-value container takes the first collected OID. Dictionary order is
                    // not defined, so with several candidates the choice is arbitrary.
                    if (objectOIDs.Length > 0) {
                        this[containerItem.Key].OID = objectOIDs[0];
                    }
                }
            }
        }

        /// <summary>
        /// Applies the references to the objects those exist on the server with the specified method
        /// </summary>
        /// <param name="objectsToProcess">Objects to be processed by containers</param>
        /// <param name="method">Method that modifies the references</param>
        private void _ApplyObjectReference (Dictionary<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> objectsToProcess, ApplyReferenceMethod method) {
            if (method == null) {
                throw new ArgumentNullException ();
            }

            if (objectsToProcess == null) {
                throw new ArgumentNullException ("objectsToProcess");
            }

            if (objectsToProcess.Count <= 0) {
                return;
            }

            // Each container is sent in its own call with a single parent. The arrays are jagged,
            // in the form parent by container by children, for example one parent, one tag and
            // three child OIDs.
            DS.OID[] parentOIDs = new DS.OID[] { Id };
            foreach (KeyValuePair<IAttributeDescriptionHolder, Dictionary<DS.OID, bool>> processItem in objectsToProcess) {
                DS.TPropertyTag[][] tags = new DS.TPropertyTag[][] { new DS.TPropertyTag[] { processItem.Key.Tag } };
                DS.OID[][][] childrenOIDs = new DS.OID[1][][];

                // Objects those have not been created on the server yet are skipped
                List<DS.OID> objectOIDs = new List<DS.OID> (processItem.Value.Count);
                foreach (KeyValuePair<DS.OID, bool> objectOIDPair in processItem.Value) {
                    // A true value marks an OID that was still in _CreatedObjects when it was
                    // registered. Those objects are not on the server yet and are linked through
                    // their own save instead.
                    if (!objectOIDPair.Value) {
                        objectOIDs.Add (objectOIDPair.Key);
                    }
                }

                if (objectOIDs.Count == 0) {
                    continue;
                }

                childrenOIDs[0] = new DS.OID[][] { objectOIDs.ToArray () };
                ObjectModificationResult2[] results = method (parentOIDs, tags, childrenOIDs);
                if (results != null) {
                    for (int index = 0; index < results.Length; index++) {
                        JalmeZoSession.CheckObjectResult (results[index].ObjectResult);
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the created child objects those wait for disposing
        /// </summary>
        /// <param name="saveChanges">Indicates the child objects have been saved</param>
        /// <param name="childObjectOIDs">Child objects to be processed, all of the created objects if not specified</param>
        private void _DisposeChildObjects (bool saveChanges, params DS.OID[] childObjectOIDs) {
            if (_CreatedObjects == null) {
                return;
            }

            if (childObjectOIDs == null || childObjectOIDs.Length == 0) {
                // With no OIDs given, the method processes a snapshot of every created child.
                // Children can be removed from the dictionary while the loop runs.
                childObjectOIDs = Sets.GetKeyArray (_CreatedObjects);
            }

            Dictionary<DS.OID, IObjectHolder> createdObjects = _CreatedObjects;
            for (int index = 0; index < childObjectOIDs.Length; index++) {
                IObjectHolder childObject;
                if (!createdObjects.TryGetValue (childObjectOIDs[index], out childObject)) {
                    continue;
                }

                // After a save the entry is removed even when the child is not disposed. The saved
                // child must never be saved again as created.
                if (saveChanges) {
                    createdObjects.Remove (childObjectOIDs[index]);
                }

                ObjectHolder childHolder = childObject as ObjectHolder;
                if (childHolder != null && childHolder.NeedToDispose) {
                    // A child is disposed when it is already saved or was never made ready. It is
                    // also disposed when this parent is itself an unsaved draft, because in that
                    // case nothing would save the child.
                    if (!childHolder.IsNew || !childHolder.ReadyToSave || (IsNew && !ReadyToSave)) {
                        // Exceptions from a child's disposal are swallowed on purpose. One failing
                        // child must not stop the others, or the parent's own disposal, from going
                        // ahead.
                        try {
                            childHolder.Dispose ();
                        } catch (Exception) {
                        }

                        createdObjects.Remove (childObjectOIDs[index]);
                    }
                }
            }
        }

        #endregion Internal Methods

        #region Progress notification
        /// <summary>
        /// Progress information class
        /// </summary>
        class SaveChangesProgress {
            public static double Steps = 7;
        }

        /// <summary>
        /// Modification wrapper method
        /// </summary>
        /// <param name="parentOIDs">Parent objects Object OIDs</param>
        /// <param name="tags">Container attribute tags of every parent object</param>
        /// <param name="childrenOIDs">Child objects Object OIDs of every container</param>
        /// <returns>Results of the modification</returns>
        private delegate ObjectModificationResult2[] ApplyReferenceMethod (DS.OID[] parentOIDs, DS.TPropertyTag[][] tags, DS.OID[][][] childrenOIDs);

        /// <summary>
        /// Holds the property value
        /// </summary>
        private double _CurrentProgress;

        /// <summary>
        /// Resets the save progress
        /// </summary>
        private void _ResetProgress () {
            _CurrentProgress = 0d;
        }

        /// <summary>
        /// Sends the status message to the subscribers
        /// </summary>
        /// <param name="currentStatus">Status message</param>
        private void _SetStatus (string currentStatus) {
            IObjectHolderEventsNotifier[] subscribersNotifiers = _GetSubscriberEventsNotifiers ();
            if (subscribersNotifiers.Length == 0) {
                return;
            }

            foreach (IObjectHolderEventsNotifier notify in subscribersNotifiers) {
                if (notify != null) {
                    notify.Status = currentStatus;
                }
            }
        }

        /// <summary>
        /// Makes one step of the save progress and notifies the subscribers
        /// </summary>
        protected void _StepProgress () {
            // Every level adds 1 divided by its own total. For example, 7 own steps plus one
            // created child of 7 steps gives a total of 14, so each step adds about 0.071.
            _CurrentProgress += 1d / TotalSteps;

            ObjectHolder parentHolder = _ParentObject as ObjectHolder;
            // The step is passed up only while the parent still has pending changes, so an idle
            // parent shows no progress.
            if (parentHolder != null && parentHolder.InternalDirty) {
                parentHolder._StepProgress ();
            }

            IObjectHolderEventsNotifier[] subscribersNotifiers = _GetSubscriberEventsNotifiers ();
            if (subscribersNotifiers.Length == 0) {
                return;
            }

            foreach (IObjectHolderEventsNotifier notify in subscribersNotifiers) {
                if (notify != null) {
                    // Progress is capped at 1, because children stepping their parents can push
                    // the sum past the total.
                    if (_CurrentProgress > 1d) {
                        _CurrentProgress = 1d;
                    }

                    notify.Progress = _CurrentProgress;
                }
            }
        }

        /// <summary>
        /// Gets the total count of the save steps including the created child objects
        /// </summary>
        public double TotalSteps {
            get {
                double totalSteps = SaveChangesProgress.Steps;
                if (_CreatedObjects == null) {
                    return totalSteps;
                }

                foreach (KeyValuePair<DS.OID, IObjectHolder> createdObjectItem in _CreatedObjects) {
                    // The cast assumes every created child implements IProgressInfo.
                    IProgressInfo progressInfo = (IProgressInfo)createdObjectItem.Value;
                    totalSteps += progressInfo.TotalSteps;
                }

                return totalSteps;
            }
        }

        public void AppendSteps (double stepsCount) {
            throw new Exception ("The method or operation is not implemented.");
        }

        /// <summary>
        /// Sets the status message
        /// </summary>
        public string StatusMessage {
            set {
                _SetStatus (value);
            }
        }

        /// <summary>
        /// Makes one step of the save progress
        /// </summary>
        public void DoStep () {
            _StepProgress ();
        }

        #endregion Progress notification

        /// <summary>
        /// Gets the advanced interfaces of the object
        /// </summary>
        public IAdvancedInterfaces AdvancedInterfaces {
            get {
                IAdvancedInterfaces advancedInterfaces = _AdvancedInterfaces;
                if (advancedInterfaces == null) {
                    // This is created lazily. Dispose releases it and sets the field to null.
                    advancedInterfaces = _AdvancedInterfaces = new AdvancedInterfaces ();
                }

                return advancedInterfaces;
            }
        }
    }
}
