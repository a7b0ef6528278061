/*
 * Wraps one category description for a session and answers questions about it: its names, its
 * parent categories, and its attributes grouped by kind. Attribute holders are built lazily from
 * the description's attribute array by _LoadAttributes into a list plus tag and name lookup maps,
 * and each built holder is also registered with the categories manager holder. Most readers and
 * writers lock on the instance, and the public readers reach attributes through the three
 * indexers. Attribute additions, removals and inheritance changes are pushed to child categories
 * before this category updates itself. Cached views such as CloseAttributes and the info managers
 * are dropped when the description changes, so they rebuild on next access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Array = System.Array;

namespace Dravodor.JalmeZo.ObjectModel.Data {
    /// <summary>
    /// Enumerates its attribute holders and exposes form and command info managers created through
    /// the categories manager holder's provider.
    /// </summary>
    internal class CategoryDescriptionHolder : Holder, IEnumerable<IAttributeDescriptionHolder>, ICategoryDescriptionHolder, IInfoManagerSupport {
        /// <summary>
        /// Current description, replaced by ReloadData and mutated in place when attributes or
        /// parents change; every derived cache below is built from it.
        /// </summary>
        private CategoryDescription _Category;

        #region Fields

        /// <summary>
        /// Owner used to find child categories, to create info managers and to register or
        /// unregister attribute holders.
        /// </summary>
        private readonly CategoriesManagerHolder _CategoriesManagerHolder;
        /// <summary>
        /// Cached tag of the display attribute, read once from the server by DisplayAttribute.
        /// </summary>
        private TPropertyTag? _DisplayAttributeTag;
        /// <summary>
        /// Cached result of CloseAttributes; set to null whenever the attribute set changes so it
        /// is rebuilt on the next read.
        /// </summary>
        private IAttributeDescriptionHolder[] _CloseAttributes;

        /// <summary>
        /// Lazily built holder list; null means not loaded yet, and an empty list means loaded with
        /// no attributes. Entries whose descriptor has no name are skipped, so it can be shorter
        /// than the descriptor array.
        /// </summary>
        private List<AttributeDescriptionHolder> _Attributes;
        /// <summary>
        /// Lookup by tag, filled together with _Attributes and compared through the converter's tag
        /// equality comparer.
        /// </summary>
        private Dictionary<TPropertyTag, IAttributeDescriptionHolder> _TagToAttributes;
        /// <summary>
        /// Lookup by attribute name, filled together with _Attributes.
        /// </summary>
        private Dictionary<string, IAttributeDescriptionHolder> _NameToAttributes;
        private IFormInfoManager _FormManager;
        private ICommandsExtInfoManager _CommandsManager;
        /// <summary>
        /// Cached result of ScriptOIDs, computed on first read.
        /// </summary>
        private OID[] _ScriptOIDs;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the description and owner; attribute holders are not built until first
        /// needed.
        /// </summary>
        public CategoryDescriptionHolder(JalmeZoSession sessionHolder, CategoryDescription category, CategoriesManagerHolder categoriesManagerHolder)
            : base(sessionHolder) {
            lock (this) {
                _Category = category;
                _CategoriesManagerHolder = categoriesManagerHolder;
            }
        }
        #endregion

        /// <summary>
        /// Swaps in a new description and clears the attribute list, lookup maps, close-attribute
        /// cache and both info managers so each is rebuilt from the new description on next use.
        /// </summary>
        internal void ReloadData(CategoryDescription categoryDescription) {
            lock (this) {
                _Attributes = null;
                _CloseAttributes = null;
                _NameToAttributes = null;
                _TagToAttributes = null;
                _Category = categoryDescription;
                _FormManager = null;
                _CommandsManager = null;
            }
        }
        #region ILease

        /// <summary>
        /// Initializes a lifetime service object to control the lifetime policy for this instance.
        /// </summary>
        /// <returns>
        /// <see langword="null"/> to indicate that this instance has an infinite lifetime.
        ///   </returns>
        public override object InitializeLifetimeService()
        {
            // lease not used now
            return null;
        }
        #endregion

        #region ICategoryDescriptionHolder Members

        /// <summary>
        /// The disposed check runs before the lock, and the lock guards against a concurrent
        /// ReloadData replacing the description mid-read.
        /// </summary>
        public string DisplayName {
            get {
                CheckNotDisposed();
                lock (this) {
                    return _Category.DisplayName;
                }
            }
        }

        public string Description {
            get {
                CheckNotDisposed();
                lock (this) {
                    return _Category.Description;
                }
            }
        }

        public string Name {
            get {
                CheckNotDisposed();
                lock (this) {
                    return _Category.Name;
                }
            }
        }

        public OID Id {
            get {
                CheckNotDisposed();
                lock (this) {
                    return _Category.CategoryOID;
                }
            }
        }

        #region IsOfOrInheritedFromCategory

        /// <summary>
        /// Matches this category's own name, then each direct parent's name; the parents' own
        /// ancestors are not searched. No parents gives false.
        /// </summary>
        public bool IsOrInheritedFrom(string uniqueCategoryName) {
            if (Name == uniqueCategoryName) {
                return true;
            }

            ICategoryDescriptionHolder[] parents = ParentCategories;
            if (parents == null) {
                return false;
            }
            for (int i = 0; i < parents.Length ; i++) {
                if (parents[i].Name == uniqueCategoryName) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same check as the name overload but by OID through the converter's equality, so two OID
        /// instances with equal values match.
        /// </summary>
        public bool IsOrInheritedFrom(OID categoryOID) {
            if (Converters.OID.Equals(Id, categoryOID)) {
                return true;
            }

            ICategoryDescriptionHolder[] parents = ParentCategories;
            if (parents == null) {
                return false;
            }
            for (int i = 0; i < parents.Length ; i++) {
                if (Converters.OID.Equals(parents[i].Id, categoryOID)) {
                    return true;
                }
            }

            return false;
        }

        #endregion


        /// <summary>
        /// Returns null, not an empty array, when the description has no parents.
        /// </summary>
        public ICategoryDescriptionHolder[] ParentCategories {
            get {
                CheckNotDisposed();
                OID[] parentCateories;
                // Only the OID array reference is taken under the lock; the manager lookup runs
                // outside it.
                lock (this) {
                    parentCateories = _Category.ParentCategoryOIDs;
                }
                if (parentCateories == null || parentCateories.Length == 0) {
                    return null;
                }
                ICategoryDescriptionHolder[] categoryDescriptions = Session.CategoriesManager.GetCategories(parentCateories);
                //check not null categories:
                var notNullCategories = new List<ICategoryDescriptionHolder>(categoryDescriptions.Length);
                for (int i = 0; i < categoryDescriptions.Length ; i++) {
                    if (categoryDescriptions[i] != null) {
                        notNullCategories.Add(categoryDescriptions[i]);
                    }
                }
                // When no parent failed to resolve the manager's array is returned as is;
                // otherwise a compacted copy. For example 3 parent OIDs with one unresolved give
                // an array of 2.
                if (notNullCategories.Count == categoryDescriptions.Length) {
                    return categoryDescriptions;
                }
                return notNullCategories.ToArray();
            }
        }

        /// <summary>
        /// Returns the live description rather than a copy, so changes made here are visible to
        /// callers holding it.
        /// </summary>
        public CategoryDescription Category {
            get {
                CheckNotDisposed();
                lock(this) {
                    return _Category;
                    }
                }
            }

        #endregion

        #region Attributes

        /// <summary>
        /// Resolves the display attribute through the tag indexer; null when the category has no
        /// attributes or the server returns no properties for the display attribute OID.
        /// </summary>
        public IAttributeDescriptionHolder DisplayAttribute {
            get {

                lock (this) {
                    if (_Category.Attributes == null || _Category.Attributes.Length == 0) {
                        return null;
                    }

                    if (_DisplayAttributeTag == null)
                    {
                        // Asks the server for the display attribute object's id and type
                        // properties, in that order, which is why [0][0] is read as Id and [0][1]
                        // as Type below.
                        IPropertyValueHolder[][] properties = Session.GetObjectsProperties(new[] {_Category.DisplayAttributeOID},
                                                                                            new[]
                                                                                                {
                                                                                                    PropertyTags.
                                                                                                        PropertyId,
                                                                                                    PropertyTags.
                                                                                                        PropertyType
                                                                                                });
                        if (properties == null || properties.Length == 0 || properties[0] == null || properties[0].Length == 0)
                        {
                            return null;
                        }
                        // A property that does not exist leaves its field at the default, so a
                        // missing type still yields a tag with only Id set.
                        TPropertyTag tag = new TPropertyTag();
                        if (properties[0][0].Exists) {
                            tag.Id = properties[0][0].Property.GetiVal();
                        }
                        if (properties[0][1].Exists) {
                            tag.Type = properties[0][1].Property.GetiVal();
                        }
                        // Cached only after a successful lookup; an empty server answer returns
                        // null and is retried on the next read.
                        _DisplayAttributeTag = tag;
                    }
                }
                // Runs outside the lock; the indexer takes the lock itself. The DisplayName tag is
                // used when no tag is cached.
                return this[_DisplayAttributeTag == null ? ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName : _DisplayAttributeTag.Value];

            }
        }
        /// <summary>
        /// Maps the description's single-value index list to holders through the int indexer,
        /// keeping the order of the index list.
        /// </summary>
        public IAttributeDescriptionHolder[] SingleValueAttributes {
            get {
                int[] singleValueAttributeIndices;
                lock (this) {
                    // Returns null when there are no attribute descriptors.
                    if (_Category.Attributes == null || _Category.Attributes.Length == 0) {
                        return null;
                    }
                    singleValueAttributeIndices = _Category.SingleValueAttributeIndeces;
                }
                var attrs = new IAttributeDescriptionHolder[singleValueAttributeIndices.Length];
                for (var i = 0; i < singleValueAttributeIndices.Length; i++) {
                    attrs[i] = this[singleValueAttributeIndices[i]];
                }
                return attrs;
            }
        }

        /// <summary>
        /// Same mapping as SingleValueAttributes but over the simple-value index list, without the
        /// empty-attributes check.
        /// </summary>
        public IAttributeDescriptionHolder[] SimpleValueAttributes {
            get {
                int[] singleValueAttributeIndices;
                lock (this) {
                    singleValueAttributeIndices = _Category.SimpleValueAttributeIndeces;
                }
                var attrs = new IAttributeDescriptionHolder[singleValueAttributeIndices.Length];
                for (var i = 0; i < singleValueAttributeIndices.Length; i++) {
                    attrs[i] = this[singleValueAttributeIndices[i]];
                }
                return attrs;
            }
        }

        /// <summary>
        /// Attributes whose parent category OID equals this category's Id, that is those declared
        /// here rather than taken from a parent.
        /// </summary>
        public IAttributeDescriptionHolder[] CloseAttributes {
            get {
                lock (this) {
                    if (_CloseAttributes != null) {
                        return _CloseAttributes;
                    }

                    // Called while already holding the lock; Monitor locks are re-entrant so the
                    // nested lock in _LoadAttributes does not block.
                    _LoadAttributes();
                    if (_Attributes == null) {
                        return null;
                    }

                    var sl = new List<IAttributeDescriptionHolder>(_Attributes.Count);
                    foreach (IAttributeDescriptionHolder attrDescrHolder in _Attributes) {

                        if (Converters.OID.Equals(attrDescrHolder.AttributeDescription.ParentCategoryOID, Id)) {
                            sl.Add(attrDescrHolder);
                        }
                    }
                    // Stores the filtered array so later reads skip the scan until a change clears
                    // it.
                    return _CloseAttributes = sl.ToArray();
                }
            }
        }

        /// <summary>
        /// Returns a fresh copy of the holder list so callers cannot change the internal list;
        /// null, not an empty array, when nothing is loaded.
        /// </summary>
        public IAttributeDescriptionHolder[] Attributes {
            get {
                _LoadAttributes();
                IAttributeDescriptionHolder[] resArray;
                lock (this) {
                    if (_Attributes == null || _Attributes.Count == 0) {
                        return null;
                    }
                    resArray = new IAttributeDescriptionHolder[_Attributes.Count];
                    for (var i = 0; i < _Attributes.Count ; i++) {
                        resArray[i] = _Attributes[i];
                    }
                }
                return resArray;
            }
        }

        /// <summary>
        /// Maps the container index list to holders through the int indexer; null when there are no
        /// attribute descriptors.
        /// </summary>
        public IAttributeDescriptionHolder[] ContainerAttributes {
            get {
                int[] containerIndices;
                lock (this) {
                    if (_Category.Attributes == null || _Category.Attributes.Length == 0) {
                        return null;
                    }
                    containerIndices = _Category.ContainerAttributesIndeces;
                }
                var attrs = new IAttributeDescriptionHolder[containerIndices.Length];
                for (var i = 0; i < containerIndices.Length; i++) {
                    attrs[i] = this[containerIndices[i]];
                }
                return attrs;
            }
        }

        /// <summary>
        /// Collects the multi-container attributes, optionally narrows them to those the category
        /// names collection accepts, then keeps only those the session configuration marks
        /// displayable for the given context.
        /// </summary>
        public IAttributeDescriptionHolder[] GetMultiContainerAttributes(AttributesQueryContext context, Collections.CategoriesNamesCollection categoriesNamesCollection) {
            int[] multiContainerAttributesIndicesArray;
            lock (this) {
               multiContainerAttributesIndicesArray = _Category.MultiContainerAttributesIndeces;
            }
            List<IAttributeDescriptionHolder> attrSrc = new List<IAttributeDescriptionHolder>(multiContainerAttributesIndicesArray.Length);
            for (int i = 0; i < multiContainerAttributesIndicesArray.Length; i++) {
                IAttributeDescriptionHolder attr = this[multiContainerAttributesIndicesArray[i]];
                // Null holders are dropped before filtering so the array passed to
                // IsAttributesDisplayable has no gaps.
                if(attr != null) {
                    // A null collection keeps every attribute; otherwise an attribute is kept when
                    // ContainsAttribute returns true or reports through its out flag that it
                    // exists in the categories.
                    if (categoriesNamesCollection ==null
                        ||
                        categoriesNamesCollection.ContainsAttribute(attr,  out bool existInCategories) || existInCategories) 
                    {
                        attrSrc.Add(attr);
                    }
                }
            }
           
            var sessConfiguration = Session.Configuration;
            // The returned flags line up by position with attrSrc, which is why flag i decides
            // attrSrc[i].
            var areDisplayable = sessConfiguration.IsAttributesDisplayable(context, this, attrSrc.ToArray());
            List<IAttributeDescriptionHolder> displayableAttributes = new List<IAttributeDescriptionHolder>();

            for (int i = 0; i < attrSrc.Count; i++) {
                if(areDisplayable[i]) {
                    displayableAttributes.Add(attrSrc[i]);
                }
            }
            return displayableAttributes.ToArray();
        }
        /// <summary>
        /// Maps the single-container index list to holders; null when there are no attribute
        /// descriptors.
        /// </summary>
        public IAttributeDescriptionHolder[] SingleContainerAttributes {
            get {
                int[] multiContainerAttributesIndicesArray;
                lock (this) {
                    if (_Category.Attributes == null || _Category.Attributes.Length == 0) {
                        return null;
                    }
                    multiContainerAttributesIndicesArray = _Category.SingleContainerAttributesIndeces;
                }
                var attrs = new IAttributeDescriptionHolder[multiContainerAttributesIndicesArray.Length];
                for (var i = 0; i < multiContainerAttributesIndicesArray.Length; i++) {
                    attrs[i] = this[multiContainerAttributesIndicesArray[i]];
                }
                return attrs;
            }
        }

        #endregion

        #region Indexer

        /// <summary>
        /// Builds the holder list and both maps once per description; any later call returns at
        /// once while _Attributes is non-null.
        /// </summary>
        private void _LoadAttributes() {
            // needed in multi-threaded env
            lock (this) {
                if (_Attributes != null) {
                    return;
                }
                // Set before the loop so the list exists even when the description has no
                // attributes, marking the load as done.
                _Attributes = new List<AttributeDescriptionHolder>();
                if (_Category.Attributes != null && _Category.Attributes.Length != 0) {
                    _Attributes.Capacity = _Category.Attributes.Length;
                    // Sized from the descriptor count; entries with no name are skipped later, so
                    // the maps may end up smaller.
                    _TagToAttributes = new Dictionary<TPropertyTag, IAttributeDescriptionHolder>(_Category.Attributes.Length, Converters.PropertyTag.EqualityComparer.Instance);
                    _NameToAttributes = new Dictionary<string, IAttributeDescriptionHolder>(_Category.Attributes.Length);
                    for (var i = 0; i < _Category.Attributes.Length ; i++) {
                        _InternalAppendAttribute(i);
                    }
                }
                else {
                    _TagToAttributes = new Dictionary<TPropertyTag, IAttributeDescriptionHolder>(Converters.PropertyTag.EqualityComparer.Instance);
                    _NameToAttributes = new Dictionary<string, IAttributeDescriptionHolder>();

                }
            }
        }

        /// <summary>
        /// Adds one descriptor as a holder to the list and both maps and registers it with the
        /// manager holder. Descriptors with a null or empty name are skipped entirely.
        /// </summary>
        private void _InternalAppendAttribute(int attributeIndex) {
            if (String.IsNullOrEmpty(_Category.Attributes[attributeIndex].Name)) {
                return;
            }

            AttributeDescription attributeDescription = _Category.Attributes[attributeIndex];
            var holder = new AttributeDescriptionHolder(InternalSession, this, attributeDescription);
            _Attributes.Add(holder);
            // Indexer assignment means a later descriptor with an equal tag or name replaces the
            // earlier map entry, while the list keeps both.
            _TagToAttributes[attributeDescription.Tag] = holder;
            _NameToAttributes[attributeDescription.Name] = holder;
            _CategoriesManagerHolder.AppendAttributeDescription(holder);
        }

        #region Indexer

        /// <summary>
        /// Indexer property.
        /// </summary>
        /// <value>Return property in collection, specifies by index.</value>
        public IAttributeDescriptionHolder this[int attributeIndex]
        {
            // Loads attributes first, then checks the upper bound itself; a negative index is
            // rejected by the list's own indexer.
            get
            {
                CheckNotDisposed();
                _LoadAttributes();
                lock (this) {
                    if (_Attributes.Count <= attributeIndex) {
                        throw new ArgumentOutOfRangeException("attributeIndex");
                    }
                    return _Attributes[attributeIndex];
                }
            }
        }

        /// <summary>
        /// Indexer property.
        /// </summary>
        /// <value>Return property in collection, specifies by name.</value>
        public IAttributeDescriptionHolder this[string uniqueName]
        {
            // A null name returns null before the disposed check or any loading.
            get
            {
                if (uniqueName == null) {
                    return null;
                }
                CheckNotDisposed();
                _LoadAttributes();
                // Missing names return null because TryGetValue leaves the out value at its
                // default.
                lock (this) {
                    IAttributeDescriptionHolder attribute;
                    _NameToAttributes.TryGetValue(uniqueName, out attribute);
                    return attribute;
                }
            }
        }

        /// <summary>
        /// Indexer property.
        /// </summary>
        /// <value>Return property in collection, specifies by tag.</value>
        public IAttributeDescriptionHolder this[TPropertyTag tag]
        {
            // Missing tags return null; matching uses the tag comparer the map was built with.
            get
            {
                CheckNotDisposed();
                _LoadAttributes();
                lock (this) {
                    IAttributeDescriptionHolder attribute;
                    _TagToAttributes.TryGetValue(tag, out attribute);
                    return attribute;
                }
            }
        }
        #endregion

        #endregion

        #region GetEnumerator (IEnumerable<...> members)

        /// <summary>
        /// The enumerator reads through the int indexer, so enumeration triggers the lazy attribute
        /// load.
        /// </summary>
        public IEnumerator<IAttributeDescriptionHolder> GetEnumerator() {
            return new AttributeDescriptionHolderEnumerator(this);
        }
        #endregion

        #region InfriManager

        /// <summary>
        /// Created once through the provider and kept until ReloadData clears it; null whenever the
        /// manager holder has no provider.
        /// </summary>
        public IFormInfoManager FormInfoManager {
            get {
                CheckNotDisposed();
                if (_CategoriesManagerHolder.InfoManagerProvider == null) {
                    return null;
                }
                if (_FormManager == null) {
                    _FormManager = _CategoriesManagerHolder.InfoManagerProvider.CreateFormInfoManager(this);
                }
                return _FormManager;
            }
        }

        /// <summary>
        /// Same lazy pattern as FormInfoManager, using the provider's commands info manager.
        /// </summary>
        public ICommandsExtInfoManager CommandsInfoManager {
            get {
                CheckNotDisposed();
                if (_CategoriesManagerHolder.InfoManagerProvider == null) {
                    return null;
                }
                if (_CommandsManager == null) {
                    _CommandsManager = _CategoriesManagerHolder.InfoManagerProvider.CreateCommandsInfoManager(this);
                }
                return _CommandsManager;
            }
        }

	    #endregion

        #region IEnumerable (as IEnumerable<IAttributeDescriptionHolder> members)

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new AttributeDescriptionHolderEnumerator(this);
        }
        #endregion

        /// <summary>
        /// Goes through DisplayName, so it takes the lock and performs the disposed check.
        /// </summary>
        public override string ToString() {
            return DisplayName;
        }

        #region Equality Members

        /// <summary>
        /// Equality verification. It is a trap to override operator==, because - in this case - we are obligated to override:
        /// operator !=, but using Equals and GetHashCode resolves this issue.
        /// </summary>
        /// 
        /// <remarks>
        /// According to Managed Category specification 'Two managed objects are equal if: they have same ObjectID and they are managed by same OM Session (that is AS Session logical connection).'
        /// </remarks>
        public override bool Equals(Object obj) {
            // Any object not implementing ICategoryDescriptionHolder compares unequal.
            ICategoryDescriptionHolder c1 = obj as ICategoryDescriptionHolder;
            if (c1 == null) {
                return false;
            }
            // The other holder is cast to ISessionHolder to compare sessions; different sessions
            // are never equal even with the same OID.
            if (!((ISessionHolder)c1).Session.Equals(Session)) {
                return false;
            }
            return Converters.OID.Equals(Id, c1.Id);
        }

        /// <summary>
        /// For hash collections, like HashTable
        /// </summary>
        /// 
        /// <remarks>
        /// This method computes hash ignoring something able to modify hash (like Name attribute)
        /// </remarks>
        public override int GetHashCode() {
            // Combines the same two values Equals compares, so equal holders give equal hash
            // codes.
            return Session.GetHashCode() ^ Converters.OID.GetHashCode(Id);
        }
        #endregion
        #region Internal

        /// <summary>
        /// Fetches full descriptors for the given OIDs, pushes the inheritable ones down to child
        /// categories, then appends all of them here.
        /// </summary>
        internal void AppendAttributes(OID[] changedAttributeOIDs) {
            _CloseAttributes = null;

            // Requests every field of each descriptor so the appended descriptors carry tag, name
            // and inheritance info.
            AttributeDescription[] newDescriptors = Session.ObjectDataCategoriesManager.GetAttributeDescriptions(changedAttributeOIDs, AttributeDescription.Fields.All);

            _AppendAttributesToChildrenCategories(newDescriptors);
            InternalAppendAttributes(newDescriptors);
        }

        /// <summary>
        /// Keeps only descriptors whose inheritance is Inherited and appends them to each loaded
        /// child holder. For example 3 descriptors with one marked Inherited send an array of 1;
        /// none marked sends nothing.
        /// </summary>
        private void _AppendAttributesToChildrenCategories(params AttributeDescription[] descriptions) {
            var filteredList = new List<AttributeDescription>();
            for (var i = 0; i < descriptions.Length; i++) {
                if (descriptions[i].Inheritable != InheritanceInfo.Inherited) {
                    continue;
                }
                filteredList.Add(descriptions[i]);
            }
            // The original array is reused when every descriptor passed the filter.
            if (filteredList.Count != descriptions.Length) {
                descriptions = filteredList.ToArray();
            }
            if (descriptions.Length == 0) {
                return;
            }
            OID[] childrenCategories = _CategoriesManagerHolder.GetCategoryChildrenCategories(_Category.CategoryOID);
            // Children not currently held by the manager come back as null and are skipped.
            foreach (CategoryDescriptionHolder childCategory in _CategoriesManagerHolder.TryGetCategoryDescriptionHolders(childrenCategories)) {
                if (childCategory == null) {
                    continue;
                }
                childCategory.InternalAppendAttributes(descriptions);
            }
        }

        /// <summary>
        /// Grows the descriptor array and copies the new descriptors to its end. For example 4
        /// existing and 2 new give an array of 6 with slots 4 and 5 filled.
        /// </summary>
        private void InternalAppendAttributes(params AttributeDescription[] descriptions) {
            lock (this) {

                // A null attribute array is treated as empty.
                int originalLength = _Category.Attributes == null ? 0 : _Category.Attributes.Length;
                var attrDescArray = _Category.Attributes;
                // Array.Resize on a null reference allocates a new array of the requested size.
                Array.Resize(ref attrDescArray, originalLength + descriptions.Length);
                _Category.Attributes = attrDescArray;
                //Append attributes to existing array
                for (var i = originalLength; i < _Category.Attributes.Length ; i++) {
                    _Category.Attributes[i] = descriptions[i - originalLength];
                    // Holders are built only when the list is already loaded; otherwise the next
                    // lazy load builds them from the grown array.
                    if (_Attributes != null) {
                        _InternalAppendAttribute(i);
                    }
                }
            }
        }

        /// <summary>
        /// Children are updated before this category, and the close-attribute cache is cleared last
        /// so it rebuilds without the removed attributes.
        /// </summary>
        internal void RemoveAttributes(OID[] changedAttributeOIDs) {
            lock (this) {
                _RemoveAttributesFromChildrenCategories(changedAttributeOIDs);
                InternalRemoveAttributes(changedAttributeOIDs);
                _CloseAttributes = null;
            }
        }

        /// <summary>
        /// An empty or null OID list returns before the children lookup.
        /// </summary>
        private void _RemoveAttributesFromChildrenCategories(params OID[] changedAttributeOIDs) {
            if (changedAttributeOIDs == null || changedAttributeOIDs.Length == 0) {
                return;
            }
            OID[] childrenCategories = _CategoriesManagerHolder.GetCategoryChildrenCategories(_Category.CategoryOID);
            foreach (CategoryDescriptionHolder childCategory in _CategoriesManagerHolder.TryGetCategoryDescriptionHolders(childrenCategories)) {
                if (childCategory == null) {
                    continue;
                }
                // Each child is locked while its own list is changed, on top of this category's
                // lock held by the caller.
                lock (childCategory) {
                    childCategory.InternalRemoveAttributes(changedAttributeOIDs);
                }
            }
        }

        /// <summary>
        /// Removes descriptors whose OID matches any given OID, unregisters their holders and
        /// rebuilds the descriptor array without them.
        /// </summary>
        private void InternalRemoveAttributes(params OID[] changedAttributeOIDs) {
            if (_Category.Attributes == null) {
                return;
            }
            // The dictionary acts as a set of positions, so an OID listed twice removes its
            // descriptor only once.
            var attrToRemove = new Dictionary<int, object>(); // pseudo-set
            for (var i = 0; i < _Category.Attributes.Length; i++) {
                foreach (OID descriptor in changedAttributeOIDs) {
                    if (!Converters.OID.Equals(_Category.Attributes[i].AttributeOID, descriptor)) {
                        continue;
                    }
                    attrToRemove[i] = null;
                    if (_Attributes != null) {
                        _CategoriesManagerHolder.RemoveAttributeDescription(_Attributes[i]);
                    }
                }
            }

            if (attrToRemove.Count == 0) {
                return;
            }

            var currentAttributesHolders = _Attributes;
            var currentAttributesDescriptors = _Category.Attributes;
            // Sized as the old length minus removed positions. For example 5 descriptors with
            // positions 1 and 3 removed give an array of 3 holding the former 0, 2 and 4.
            var newDescriptorsArray = new AttributeDescription[currentAttributesDescriptors.Length - attrToRemove.Count];
            if (_Attributes != null) {
                _Attributes = new List<AttributeDescriptionHolder>(currentAttributesDescriptors.Length - attrToRemove.Count);
            }
            for (int i = 0, j = 0; i < currentAttributesDescriptors.Length; i++) {
                if (attrToRemove.ContainsKey(i)) {
                    // Map entries exist only for named descriptors of a loaded list, so only those
                    // are removed.
                    if (currentAttributesHolders != null && !String.IsNullOrEmpty(currentAttributesDescriptors[i].Name)) {
                        _TagToAttributes.Remove(currentAttributesDescriptors[i].Tag);
                        _NameToAttributes.Remove(currentAttributesDescriptors[i].Name);
                    }
                    continue;
                }
                if (_Attributes != null && currentAttributesHolders[i] != null) {
                    _Attributes.Add(currentAttributesHolders[i]);
                }
                newDescriptorsArray[j] = currentAttributesDescriptors[i];
                j++;
            }
            // The shrunken array replaces the old one in the live description, which callers of
            // Category also see.
            _Category.Attributes = newDescriptorsArray;
        }

        /// <summary>
        /// Finds the stored descriptor with the same tag id, applies any inheritance change to
        /// child categories, then replaces it and drops the holder caches. An unknown tag id leaves
        /// everything unchanged.
        /// </summary>
        internal void ReloadAttributeDescription(ref AttributeDescription attributeDescription) {
            lock (this) {
                int attributeFullIndex = -1;
                for (var i = 0; i < _Category.Attributes.Length ; i++) {
                    if (_Category.Attributes[i].Tag.Id == attributeDescription.Tag.Id) {
                        attributeFullIndex = i;
                        break;
                    }
                }
                if (attributeFullIndex == -1) {
                    return;
                }
                //Inheritable status changed
                if (_Category.Attributes[attributeFullIndex].Inheritable != InheritanceInfo.Inherited
                    &&
                    attributeDescription.Inheritable == InheritanceInfo.Inherited) {
                    // The attribute became inheritable, so child categories receive it.
                    _AppendAttributesToChildrenCategories(attributeDescription);
                } else if (_Category.Attributes[attributeFullIndex].Inheritable == InheritanceInfo.Inherited
                           &&
                           attributeDescription.Inheritable != InheritanceInfo.Inherited) {
                    // The attribute stopped being inheritable, so it is taken out of child
                    // categories.
                    _RemoveAttributesFromChildrenCategories(attributeDescription.AttributeOID);
                    // When the attribute belongs to another category it was only here through
                    // inheritance, so it is removed here as well and nothing is replaced.
                    if (!Converters.OID.Equals(_Category.CategoryOID, attributeDescription.ParentCategoryOID)) {
                        InternalRemoveAttributes(attributeDescription.AttributeOID);
                        _Attributes = null;
                        _CloseAttributes = null;
                        return;
                    }
                }
                // Replaces the descriptor and nulls the list and close cache so both are rebuilt
                // from the updated description. The lookup maps are rebuilt by the next load.
                _Category.Attributes[attributeFullIndex] = attributeDescription;
                _Attributes = null;
                _CloseAttributes = null;
            }
        }

        /// <summary>
        /// Adds a parent OID unless an equal one, by the converter's OID equality, is already
        /// present.
        /// </summary>
        internal void AddCategoryToParent(OID categoryOID) {
            lock (this) {
                // Uses a dictionary so duplicate OIDs are not added. When the parent list is null
                // it is started with this OID.
                if (_Category.ParentCategoryOIDs != null) {
                    var parents = _Category.ParentCategoryOIDs.ToDictionary(a => a, Converters.OID.EqualityComparer.Instance);
                    if (!parents.ContainsKey(categoryOID)) {
                        parents[categoryOID] = categoryOID;
                    _Category.ParentCategoryOIDs = parents.Keys.ToArray();
                }
            }
            else {
                _Category.ParentCategoryOIDs = new[] { categoryOID };
            }
        }
        }
        /// <summary>
        /// When more than one parent is listed, every entry equal to categoryOID is dropped and the
        /// rest keep their order.
        /// </summary>
        internal void RemoveCategoryFromParent(OID categoryOID) {
            lock (this) {
                if (_Category.ParentCategoryOIDs != null) {
                    if (_Category.ParentCategoryOIDs.Length <= 1) {
                        _Category.ParentCategoryOIDs = new OID[0];
                        return;
                    }
                    var newCollection = new List<OID>();
                    for (var i = 0; i < _Category.ParentCategoryOIDs.Length; i++) {
                        if (!Converters.OID.Equals(_Category.ParentCategoryOIDs[i], categoryOID)) {
                            newCollection.Add(_Category.ParentCategoryOIDs[i]);
                        }
                    }
                    _Category.ParentCategoryOIDs = newCollection.ToArray();
                }
            }
        }
        #endregion
        #region Descendant Classes

        /// <summary>
        /// An enumerator over the set of attributes.
        /// </summary>
        private class AttributeDescriptionHolderEnumerator : IEnumerator<IAttributeDescriptionHolder>
        {

            #region Fields

            /// <summary>
            /// Category being browsed; set to null by Dispose, which makes Current throw
            /// ObjectDisposedException.
            /// </summary>
            private CategoryDescriptionHolder _Category;

            /// <summary>
            /// Minus one means positioned before the first element, either at start or after Reset.
            /// </summary>
            private int _AttributeIndex = -1;
            #endregion

            #region Constructors

            /// <summary>
            /// Default constructor.
            /// </summary>
            /// <param name="categoryHolder">A category holder, to be browsed by given enumerator.</param>
            public AttributeDescriptionHolderEnumerator(CategoryDescriptionHolder categoryHolder)
            {
                _Category = categoryHolder;
            }

            #endregion

            /// <summary>
            /// Reads through the category's int indexer, so the loaded holder list is what is
            /// returned.
            /// </summary>
            public IAttributeDescriptionHolder Current
            {
                get
                {
                    CheckNotDisposed();
                    // Reading before the first MoveNext, or after enumeration ended and reset the
                    // index, throws.
                    if (_AttributeIndex == -1) {
                        throw new InvalidOperationException();
                    }
                    return _Category[_AttributeIndex];
                }
            }

            private void CheckNotDisposed()
            {
                if (_Category == null) {
                    throw new ObjectDisposedException(GetType().Name);
                }
            }

            public void Dispose() {
                _Category = null;
            }

            /// <summary>
            /// Returns the current element in the enumeration.
            /// </summary>
            /// <returns>
            /// The current element in the collection.
            /// </returns>
            /// <exception cref="T:System.InvalidOperationException">
            /// If the current position is before of first, or after the last item.
            /// </exception>
            /// <exception cref="T:System.ObjectDisposedException">
            /// The object is disposed.
            /// </exception>
            object System.Collections.IEnumerator.Current
            {
                get { return Current; }
            }

            /// <summary>
            /// Moves to the next element in a collection.
            /// </summary>
            /// <returns>
            /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
            /// </returns>
            public bool MoveNext()
            {
                // First call: moves to position 0 when the description has any descriptors.
                if (_AttributeIndex == -1 && _Category.Category.Attributes != null && _Category.Category.Attributes.Length != 0) {
                    _AttributeIndex = 0;
                    return true;
                }

                // Bounds come from the descriptor array; passing the end resets to minus one, so
                // the next MoveNext starts over.
                if (_Category.Category.Attributes == null || _AttributeIndex + 1 >= _Category.Category.Attributes.Length)  {
                    Reset();
                    return false;
                }

                _AttributeIndex++;
                return true;
            }

            public void Reset()
            {
                _AttributeIndex = -1;
            }
        }
        #endregion
        /// <summary>
        /// Collects script OIDs from the direct parents' and this category's Scripts property,
        /// parents first, and caches the result on first read.
        /// </summary>
        public OID[] ScriptOIDs {
            get {
                if(_ScriptOIDs == null) {
                    var scriptSource = new List<OID>();
                    if (Category.ParentCategoryOIDs != null) {
                        scriptSource.AddRange( Category.ParentCategoryOIDs);
                    }
                    scriptSource.Add(Category.CategoryOID);
                    // One property row comes back per requested OID, each holding the single
                    // Scripts value at position 0.
                    var scriptsProperties = Session.GetObjectsProperties(scriptSource.ToArray(), new [] { PropertyTags.Scripts.Tag});
                    scriptSource = new List<OID>();
                    foreach (var scripts in scriptsProperties) {
                        // Objects without a Scripts value add nothing; existing values add their
                        // whole multi-valued OID list.
                        if(scripts[0] != null && scripts[0].Exists) {
                            scriptSource.AddRange(scripts[0].Property.GetMVoidVal());
                        }
                    }
                    _ScriptOIDs = scriptSource.ToArray();
                }
                return _ScriptOIDs;
            }
        }

        /// <summary>
        /// Exposes the owner passed to the constructor through its interface.
        /// </summary>
        public ICategoriesManagerHolder CategoriesManagerHolder {
            get {
                return _CategoriesManagerHolder;
            }
        }

    }
}
