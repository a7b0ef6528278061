/*
 * Caches category descriptions, attribute description holders, parent-to-child category links,
 * category names and inheritance checks on the client side of a categories manager, and keeps
 * these caches current from server events. Lookups check the caches first and send one batched
 * request for the missing entries, either to the local CategoriesManager or to a remote holder
 * when one was supplied. The constructor subscribes to the session's event manager; OnEvent passes
 * incoming events to EventTranslator with this object, and the OnRows* handlers then reload, trim
 * or drop the affected cache entries. Each cache has its own lock, and server calls run outside
 * the locks wherever the code allows it. Dispose unsubscribes from events and disposes every
 * cached category holder.
 */
using System;
using System.Collections.Generic;

using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.TemplateLibrary;

using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using CategoryObjects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects;
using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using SchemaObjects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects;
using SchemaPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    /// <summary>
    /// Serves the category queries of a session and owns the CategoryDescriptionHolder objects it
    /// creates, disposing them on eviction and on Dispose.
    /// </summary>
    internal class CategoriesManagerHolder :
        Holder,
        ICategoriesManagerHolder,
        ISessionHolder,
        DataRepresentation.Plugins.IInfoManagerSupport,
        IEventSubscriber,
        IObjectContainerNotifier,
        IObjectContainerNotifierBase
    {
        #region Instance fields

        /// <summary>
        /// Local manager used for lookups, name searches, child and parent queries and inheritance
        /// checks; only InternalGetCategoriesDescription is routed to the remote holder instead.
        /// </summary>
        internal IManager CategoriesManager;
        private IEventManager _EventManager;

		/// <summary>
		/// May be null; when set, InternalGetCategoriesDescription fetches descriptions through it
		/// instead of CategoriesManager.
		/// </summary>
		private ICategoriesManagerHolder _RemoteCategoriesManagerHolder;
        private FormInfoManager _FormManager;
        private CommandsManager _CommandsManager;

        /// <summary>
        /// Представляет кэш результатов проверки наследуемости категорий.
        /// Ключом выступает категория, для которой производилась проверка, значение сопоставляет
        /// проверенным категориям результат проверки. Когда категории совпадают, результат не хранится.
        /// Используется в целях оптимизации при неоднократном вызове IsOrInheritedFrom с одинаковыми
        /// параметрами.
        /// </summary>
        private Dictionary<OID, Dictionary<OID, bool>> _CategoryInheritanceRelationCache =
            new Dictionary<OID, Dictionary<OID, bool>>(OIDConverter.EqualityComparer.Instance);

        /// <summary>
        /// Requested category OID to its holder; a null value is stored for a category found not to
        /// exist, so a cached null still counts as a hit in _InternalGetCategories.
        /// </summary>
        private Dictionary<OID, CategoryDescriptionHolder> _CategoryDescriptions =
            new Dictionary<OID, CategoryDescriptionHolder>(OIDConverter.EqualityComparer.Instance);

        /// <summary>
        /// Attribute OID to the set of holders describing that attribute; the inner dictionary
        /// serves as a set, so its values are always null.
        /// </summary>
        private Dictionary<OID, Dictionary<AttributeDescriptionHolder, object>> _AttributeDescriptions =
            new Dictionary<OID, Dictionary<AttributeDescriptionHolder, object>>(OIDConverter.EqualityComparer.Instance);

        /// <summary>
        /// Parent category OID to the set of its known child OIDs, filled only as categories are
        /// fetched; inner values are always null.
        /// </summary>
        private Dictionary<OID, Dictionary<OID, object>> _ParentToChildrenCategories =
            new Dictionary<OID, Dictionary<OID, object>>(OIDConverter.EqualityComparer.Instance);
        /// <summary>
        /// Uses the default string comparer, so names match case-sensitively; a later fetch of
        /// another category with the same name overwrites the entry.
        /// </summary>
        private Dictionary<string, OID> _CategoryNameOnCategoryOID = new Dictionary<string, OID>();

        #endregion Instance fields

        #region .ctor and infrastructure

        /// <summary>
        /// remoteCategoriesManagerHolder may be null, in which case descriptions come straight from
        /// the session's categories manager.
        /// </summary>
        public CategoriesManagerHolder(JalmeZoSession sessionHolder,
            ICategoriesManagerHolder remoteCategoriesManagerHolder)
            : base(sessionHolder)
        {
            _RemoteCategoriesManagerHolder = remoteCategoriesManagerHolder;
            CategoriesManager = sessionHolder.Session.ObjectDataManager.CategoriesManager;
            _EventManager = sessionHolder.EventManager;
            // Subscribing here means events can reach OnEvent as soon as the constructor returns.
            _EventManager.AddSubscriber(this);
        }

        /// <summary>
        /// Registers a holder under its attribute OID so _TryReloadAttributeProperties can refresh
        /// it and _TryReloadParentCategoryContainer can drop it; adding the same holder twice keeps
        /// one entry.
        /// </summary>
        internal void AppendAttributeDescription(AttributeDescriptionHolder attributeDescriptionHolder)
        {
            lock (_AttributeDescriptions)
            {
                Dictionary<AttributeDescriptionHolder, object> objectHolders;
                if (!_AttributeDescriptions.TryGetValue(attributeDescriptionHolder.AttributeDescription.AttributeOID,
					out objectHolders))
                {
                    objectHolders = new Dictionary<AttributeDescriptionHolder, object>();
                    _AttributeDescriptions.Add(attributeDescriptionHolder.AttributeDescription.AttributeOID, objectHolders);
                }

                // The holder is the key, so the value slot is just a placeholder.
                objectHolders[attributeDescriptionHolder] = null;
            }
        }

        /// <summary>
        /// Unregisters the holder from its attribute's set; an attribute OID with no set is
        /// ignored, and an emptied set stays in the map.
        /// </summary>
        internal void RemoveAttributeDescription(AttributeDescriptionHolder attribute, CategoryDescriptionHolder parentCategory)
        {
            lock (_AttributeDescriptions)
            {
                Dictionary<AttributeDescriptionHolder, object> objectHolders =
                    _GetAttributeDescHoldersByOID(attribute.AttributeDescription.AttributeOID);
                if (objectHolders == null)
                    return;
                objectHolders.Remove(attribute);
            }
        }

        private Dictionary<AttributeDescriptionHolder, object> _GetAttributeDescHoldersByOID(OID attributeOID)
        {
            Dictionary<AttributeDescriptionHolder, object> attributeDescriptionHolders;

            if (!_AttributeDescriptions.TryGetValue(attributeOID, out attributeDescriptionHolders))
                return null;

            return attributeDescriptionHolders;
        }

        #endregion .ctor and infrastructure

        #region Public methods

        /// <summary>
        /// Public entry point that maps nonexistent categories to the base category, so callers get
        /// a holder rather than null for those.
        /// </summary>
        public ICategoryDescriptionHolder[] GetCategories(OID[] categoryOIDs)
        {
            return _InternalGetCategories(categoryOIDs, true);
        }

        /// <summary>
        /// Fills a result array parallel to categoryOIDs: cached holders are copied in, and the
        /// missing OIDs are fetched in one request with duplicates collapsed. When
        /// replaceNotExistentCategoriesToBaseCategory is false, a nonexistent category yields null
        /// and that null is cached.
        /// </summary>
        private ICategoryDescriptionHolder[] _InternalGetCategories(OID[] categoryOIDs,
            bool replaceNotExistentCategoriesToBaseCategory)
        {
            // A null or empty request means every category the manager knows.
            if (categoryOIDs == null || categoryOIDs.Length <= 0)
                categoryOIDs = CategoriesManager.Categories;

            CategoryDescriptionHolder[] result = new CategoryDescriptionHolder[categoryOIDs.Length];

            // Records every position where an uncached OID appears so one fetched description can
            // fill all of them; e.g. input [A, B, A] with nothing cached gives A -> [0, 2], B ->
            // [1] and a query of [A, B].
            Dictionary<OID, List<int>> catOIDToResultIndexes =
                new Dictionary<OID, List<int>>(OIDConverter.EqualityComparer.Instance);

            List<OID> queryCategoryOIDs = new List<OID>(categoryOIDs.Length);

            CategoryDescriptionHolder holder;

            // Each cache read takes the lock on its own, so other threads can fill the cache
            // between iterations.
            for (int i = 0; i < categoryOIDs.Length; i++)
            {
                bool cached;
                lock (_CategoryDescriptions)
                {
                    cached = _CategoryDescriptions.TryGetValue(categoryOIDs[i], out holder);
                }

                if (cached)
                {
                    result[i] = holder;
                    continue;
                }

                List<int> resultIndexes;
                // Only the first sighting of an OID adds it to the query list, which keeps the
                // query free of duplicates.
                if (!catOIDToResultIndexes.TryGetValue(categoryOIDs[i], out resultIndexes))
                {
                    resultIndexes = new List<int>();
                    catOIDToResultIndexes.Add(categoryOIDs[i], resultIndexes);
                    queryCategoryOIDs.Add(categoryOIDs[i]);
                }
                resultIndexes.Add(i);
            }

            // Everything was cached, so no server request is made.
            if (queryCategoryOIDs.Count <= 0)
                return result;

            // Descriptions are matched back by their CategoryOID, and the cache write below also
            // uses queryCategoryOIDs[i], so the returned array is expected to follow the query
            // order.
            var categoryDescriptions = InternalGetCategoriesDescription(queryCategoryOIDs.ToArray());
            for (int i = 0; i < categoryDescriptions.Length; i++)
            {
                List<int> resultIndexes;
                // Null descriptions, nameless descriptions and OIDs that were not requested are
                // skipped, which leaves their result slots null and puts nothing in the cache.
                if (categoryDescriptions[i] == null ||
                    String.IsNullOrEmpty(categoryDescriptions[i].Name) ||
                    !catOIDToResultIndexes.TryGetValue(categoryDescriptions[i].CategoryOID, out resultIndexes))
                    continue;

                // Set only when the base category is not swapped in, and then it suppresses name
                // and parent indexing and makes the cached holder null.
                bool isUnspecified = false;
                // An empty or unspecified id from the server means the category does not exist.
                // Unless the base category replaces it, its holder becomes null and that null is
                // cached, so later lookups of the same id return null without a new request.
                if (OIDConverter.IsEmptyOrUnspecified(categoryDescriptions[i].CategoryOID))
                {
                    // This swaps in the base category's description; otherwise the holder is set
                    // to null further down because isUnspecified becomes true.
                    if (replaceNotExistentCategoriesToBaseCategory)
                        categoryDescriptions[i] =
                            GetCategories(new OID[] { Categories.CategoryObjectOID })[0].Category;
                    else
                        isUnspecified = true;
                }

                // The holder receives this object so it can call back into the caches, for example
                // through AppendAttributeDescription.
                CategoryDescriptionHolder description =
                    new CategoryDescriptionHolder(
                        InternalSession,
                        categoryDescriptions[i],
                        this);

                if (!isUnspecified)
                {
                    lock (_CategoryNameOnCategoryOID)
                    {
                        // Records the name for FindCategories and links the category under each of
                        // its parents so GetCategoryChildrenCategories and
                        // _RemoveCategoryFromCache can find it.
                        _CategoryNameOnCategoryOID[description.Name] = description.Id;
                        OID[] parentOIDs = categoryDescriptions[i].ParentCategoryOIDs;
                        if (parentOIDs != null)
                        {
                            lock (_ParentToChildrenCategories)
                            {
                                for (int j = 0; j < parentOIDs.Length; j++)
                                {
                                    Dictionary<OID, object> childrenCategories;
                                    if (!_ParentToChildrenCategories.TryGetValue(parentOIDs[j], out childrenCategories))
                                    {
                                        childrenCategories = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
                                        _ParentToChildrenCategories.Add(parentOIDs[j], childrenCategories);
                                    }
                                    // A repeated link to the same parent just overwrites the
                                    // placeholder, so each child appears once per parent.
                                    childrenCategories[categoryDescriptions[i].CategoryOID] = null;
                                }
                            }
                        }
                    }
                }
                else
                {
                    description = null;
                }

                lock (_CategoryDescriptions)
                {
                    // Keyed by the requested OID rather than by the description's own OID, so
                    // later lookups with the same input hit the cache.
                    _CategoryDescriptions[queryCategoryOIDs[i]] = description;
                }

                // Every position that asked for this OID shares the same holder instance.
                for (int j = 0; j < resultIndexes.Count; j++)
                {
                    result[resultIndexes[j]] = description;
                }
            }
            return result;
        }

        #endregion

        #region "Internal property getters"

        /// <summary>
        /// Goes to the server without touching any cache; on the local path it asks for the
        /// category object, inherited properties and name, plus each attribute's object, property
        /// tags and missing information.
        /// </summary>
        internal CategoryDescription[] InternalGetCategoriesDescription(params OID[] categoryOIDs)
        {
            CategoryDescription[] ret;
			if (_RemoteCategoriesManagerHolder == null)
			{
				ret = CategoriesManager.GetCategoryDescriptions(categoryOIDs,
					CategoryDescription.Fields.CategoryObject | CategoryDescription.Fields.InheritedProperties |
					CategoryDescription.Fields.CategoryName, AttributeDescription.Fields.Object |
					AttributeDescription.Fields.PropertyTags | AttributeDescription.Fields.MissingInformation, true);
			}
			else
			{
				ret = _RemoteCategoriesManagerHolder.GetCategoriesDescription(categoryOIDs);
			}
        	return ret;
        }

        /// <summary>
        /// Returns one description per requested OID, in order, and throws on a null array; a
        /// category that does not exist comes back as a new description whose CategoryOID is the
        /// unspecified object OID instead of null.
        /// </summary>
        public CategoryDescription[] GetCategoriesDescription(params OID[] categoryOIDs)
        {
            if (categoryOIDs == null)
                throw new ArgumentNullException("categoryOIDs");
            CategoryDescription[] ret = new CategoryDescription[categoryOIDs.Length];
            ICategoryDescriptionHolder[] categoryDescrHolders = _InternalGetCategories(categoryOIDs, false);
            for (int i = 0; i < categoryDescrHolders.Length; i++)
            {
                // Null comes from _InternalGetCategories called without base-category replacement,
                // meaning the category does not exist or was skipped.
                if (categoryDescrHolders[i] == null)
                {
                    ret[i] = new CategoryDescription();
                    ret[i].CategoryOID = SchemaObjects.UnspecifiedObjectOID;
                }
                else
                    ret[i] = categoryDescrHolders[i].Category;
            }
            return ret;
        }

        #endregion "Internal property getters"

        #region " Get category OIDs (moved from DataContext)"

        /// <summary>
        /// Reads each object's category property in one batch; an object whose property is absent
        /// or does not exist is reported as belonging to the base category object.
        /// </summary>
        public OID[] GetObjectsCategoryOIDs(params OID[] objectOIDs)
        {
            IPropertyValueHolder[][] objectsProperties =
                Session.GetObjectsProperties(objectOIDs, new TPropertyTag[] { SchemaPropertyTags.ObjectCategoryOID });
            OID[] categoryOIDs = new OID[objectOIDs.Length];
            // The loop runs over the returned rows while the result is sized by the input, so both
            // are expected to have the same length, with the requested tag at index 0 of each row.
            for (int i = 0; i < objectsProperties.Length; i++)
            {
                IPropertyValueHolder valueHolder = objectsProperties[i][0];
                if (valueHolder != null && valueHolder.Exists)
                    categoryOIDs[i] = valueHolder.Property.GetoidVal();
                else
                    categoryOIDs[i] = Categories.CategoryObjectOID;
            }

            return categoryOIDs;
        }
       

        /// <summary>
        /// Resolves names to OIDs through the name cache, queries the manager only for unknown
        /// names, then returns holders in input order without base-category replacement. Throws
        /// ArgumentNullException for a null or empty array.
        /// </summary>
        public ICategoryDescriptionHolder[] FindCategories(params string[] categoryNames)
        {
            if (categoryNames == null || categoryNames.Length == 0)
                throw new ArgumentNullException("categoryNames");
            List<string> queryNames = new List<string>(categoryNames.Length);
            List<int> queryIndexes = new List<int>(categoryNames.Length);
            OID[] oids = new OID[categoryNames.Length];
            // Names that hit the cache fill oids[i] directly; the others keep their positions in
            // queryIndexes. E.g. names [A, B, C] with only B cached give queryNames [A, C] and
            // queryIndexes [0, 2].
            for (int i = 0; i < categoryNames.Length; i++)
            {
                lock (_CategoryNameOnCategoryOID)
                {
                    if (!_CategoryNameOnCategoryOID.TryGetValue(categoryNames[i], out oids[i]))
                    {
                        queryNames.Add(categoryNames[i]);
                        queryIndexes.Add(i);
                    }
                }
            }
            
            // Server results come back in query order, so queryIndexes[i] puts each OID back in
            // the slot of the name that asked for it.
            if (queryNames.Count != 0)
            {
                OID[] queryCategoryNameOIDs = CategoriesManager.FindCategories(queryNames.ToArray());
                for (int i = 0; i < queryCategoryNameOIDs.Length; i++)
                {
                    oids[queryIndexes[i]] = queryCategoryNameOIDs[i];
                }
            }
            // Names that were never seen before are added to the name cache here, as their
            // descriptions are fetched.
            return _InternalGetCategories(oids, false);
        }

        /// <summary>
        /// Two steps: object OIDs to category OIDs, then category OIDs to holders, with missing
        /// categories mapped to the base category along both paths.
        /// </summary>
        public ICategoryDescriptionHolder[] GetObjectsCategories(params OID[] objectOIDs)
        {
            OID[] categoryOIDs = GetObjectsCategoryOIDs(objectOIDs);
            return GetCategories(categoryOIDs);
        }

        #endregion

        #region " IInfoManagerSupport Members "

        /// <summary>
        /// Возвращает IFormsInfoManager, задействованный в браузере
        /// </summary>
        public DataRepresentation.Plugins.Forms.IFormInfoManager FormInfoManager
        {
            get
            {
                CheckNotDisposed();
                // Created on first access and then reused for the life of this object; access
                // after disposal is refused by CheckNotDisposed first.
                if (_FormManager == null)
                    _FormManager = new FormInfoManager(null);
                return _FormManager;
            }
        }

        public DataRepresentation.Plugins.Commands.ICommandsExtInfoManager CommandsInfoManager
        {
            get
            {
                CheckNotDisposed();
                // Created lazily in the same way as FormInfoManager.
                if (_CommandsManager == null)
                    _CommandsManager = new CommandsManager(null);
                return _CommandsManager;
            }
        }

        #endregion "IInfoManagerSupport"

        #region Get prop tags support methods

        /// <summary>
        /// Pure pass-through to the manager with no caching; it only refuses calls after disposal.
        /// </summary>
        public TPropertyTag[][] GetPropertyTags(string[] categoryNames, string[][] attributeNames, bool includeParentCategories)
        {
            CheckNotDisposed();
            return CategoriesManager.GetPropertyTags(categoryNames, attributeNames, includeParentCategories);
        }

        #endregion

        #region Category reload method
        /// <summary>
        /// Chooses which part of a cached category _TryReloadCategoryDescription refreshes.
        /// </summary>
        enum CategoryDescriptionReloadMethod
        {
            OnlyCategoryProperties,
            AppendAttribute,
            RemoveAttribute
        }

        /// <summary>
        /// Handles a change to a category's parent list: categoryOID is the category whose parents
        /// changed and parentCategoryOID is the parent row that was added or removed. Cached data
        /// for the category and its children is reloaded, and the parent-to-children entries of the
        /// parent and of its ancestors are dropped.
        /// </summary>
        private void _TryReloadParentCategoryContainer(ref OID categoryOID, ref OID parentCategoryOID)
        {
            // Any change in parent links can alter inheritance answers, so the whole inheritance
            // cache is cleared, not only entries for this category.
            lock (_CategoryInheritanceRelationCache)
            {
                _CategoryInheritanceRelationCache.Clear();
            }
            CategoryDescriptionHolder categoryDescriptionHolder = TryGetCategoryDescriptionHolders(categoryOID)[0];
            if (categoryDescriptionHolder != null)
            {
                // Direct children are fetched from the server rather than from
                // _ParentToChildrenCategories, so the set is complete even for children that were
                // never fetched locally.
                OID[] childrenCategoryOIDs = CategoriesManager.GetChildCategories(categoryOID, false);
                // Children first and the changed category itself in the last slot; e.g. children
                // [C1, C2] give [C1, C2, categoryOID].
                OID[] categoryOIDs = new OID[childrenCategoryOIDs.Length + 1];
                Array.Copy(childrenCategoryOIDs, categoryOIDs, childrenCategoryOIDs.Length);
                categoryOIDs[categoryOIDs.Length - 1] = categoryOID;
                CategoryDescriptionHolder[] childrenCategoryDescriptionHolders =
                    TryGetCategoryDescriptionHolders(categoryOIDs);
                var readyCategories = new Dictionary<OID, CategoryDescriptionHolder>(OIDConverter.EqualityComparer.Instance);
                var removingAttributes = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
                // Only cached holders are reloaded, and the attributes they currently list are
                // collected so their registered holders can be dropped after the reload.
                for (int i = 0; i < childrenCategoryDescriptionHolders.Length; i++)
                {
                    if (childrenCategoryDescriptionHolders[i] != null)
                    {
                        readyCategories[categoryOIDs[i]] = childrenCategoryDescriptionHolders[i];
                        AttributeDescription[] attrib = childrenCategoryDescriptionHolders[i].Category.Attributes;
                        foreach (AttributeDescription desc in attrib)
                            removingAttributes[desc.AttributeOID] = null;
                    }
                }
                // When some entries are not cached, the query is cut down to the cached ones so
                // each fetched description lines up with a holder in readyCategories.
                if (readyCategories.Count != categoryOIDs.Length)
                {
                    categoryOIDs = readyCategories.GetKeyArray();
                }
                // One batched request; the loop below pairs each description with the holder of
                // the same OID by position.
                CategoryDescription[] categoryDescriptions = InternalGetCategoriesDescription(categoryOIDs);
                for (int i = 0; i < categoryOIDs.Length; i++)
                {
                    readyCategories[categoryOIDs[i]].ReloadData(categoryDescriptions[i]);
                }
                
                // Holder sets of the collected attributes are removed as whole entries; attribute
                // holders registered again after this point start fresh sets.
                lock (_AttributeDescriptions)
                {
                    foreach (var pair in removingAttributes)
                        _AttributeDescriptions.Remove(pair.Key);
                }
            }

            // Ancestors are asked for before the lock is taken, so the server call does not hold
            // up other users of the children map.
            OID[] parentCategoryOIDs = CategoriesManager.GetParentCategories(parentCategoryOID, false);
            lock (_ParentToChildrenCategories)
            {
                // After removal, GetCategoryChildrenCategories returns an empty list for these
                // OIDs until _InternalGetCategories adds children again.
                _ParentToChildrenCategories.Remove(parentCategoryOID);

                // Удаление категорий, родительские элементы которых были удалены
                for (int i = 0; i < parentCategoryOIDs.Length; i++)
                {
                    _ParentToChildrenCategories.Remove(parentCategoryOIDs[i]);
                }

            }
        }
        #endregion Category reload method

        #region IDisposable

        /// <summary>
        /// Unsubscribes first so no event handler runs against caches that are being torn down;
        /// null cache entries for nonexistent categories are skipped when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check and reset let a repeated Dispose skip the unsubscribe.
                if (_EventManager != null)
                {
                    _EventManager.RemoveSubscriber(this);
                    _EventManager = null;
                }

                lock (_CategoryDescriptions)
                {
                    foreach (var pair in _CategoryDescriptions)
                    {
                        if (pair.Value != null)
                            pair.Value.Dispose();
                    }
                    _CategoryDescriptions.Clear();
                }

                lock (_CategoryNameOnCategoryOID)
                {
                    _CategoryNameOnCategoryOID.Clear();
                }
            }
            base.Dispose(disposing);
        }

        #endregion IDisposable

        #region IEventSubscriber Members

        /// <summary>
        /// A null batch is ignored; otherwise the translator is given this object, which implements
        /// the container-notifier interfaces whose handlers follow.
        /// </summary>
        public void OnEvent(_Event[] events)
        {
            if (events == null)
                return;
            EventTranslator.Translate(events, this);
        }

        /// <summary>
        /// The arrays are parallel: row i was added under parentOIDs[i] in container
        /// containerTags[i]. For a category object, an added attribute row is appended to the
        /// cached category and an added parent row triggers a parent-link reload.
        /// </summary>
        public void OnRowsAdded(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs)
        {
            for (int i = 0; i < parentOIDs.Length; i++)
            {
                // The attribute test comes first, so a row counts as a parent-link change only
                // when it is not in the attributes container.
                if (_IsAttributeContainerChanged(ref parentOIDs[i], ref containerTags[i]))
                {
                    _TryReloadCategoryDescription(parentOIDs[i],
                        CategoryDescriptionReloadMethod.AppendAttribute, newObjectOIDs[i]);
                }
                else if (_IsParentCategoryContainerChanged(ref parentOIDs[i], ref containerTags[i]))
                {
                    // Here parentOIDs[i] is the category whose parent list grew and
                    // newObjectOIDs[i] is the added parent.
                    _TryReloadParentCategoryContainer(ref parentOIDs[i], ref newObjectOIDs[i]);
                }
            }
        }

        /// <summary>
        /// Parallel arrays as in OnRowsAdded; a row removed from the categories container of the
        /// storage object deletes that category from every cache.
        /// </summary>
        public void OnRowsDeleted(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] objectOIDs)
        {
            for (int i = 0; i < parentOIDs.Length; i++)
            {
                // Needs an exact match with the storage object, while the next two checks compare
                // only the _base part of the OID.
                if (_IsCategoryContainerChanged(ref parentOIDs[i], ref containerTags[i]))
                {
                    _RemoveCategoryFromCache(objectOIDs[i]);
                }
                else if (_IsAttributeContainerChanged(ref parentOIDs[i], ref containerTags[i]))
                {
                    _TryReloadCategoryDescription(
                        parentOIDs[i],
                        CategoryDescriptionReloadMethod.RemoveAttribute,
                        objectOIDs[i]);
                }
                else if (_IsParentCategoryContainerChanged(ref parentOIDs[i], ref containerTags[i]))
                {
                    _TryReloadParentCategoryContainer(ref parentOIDs[i], ref objectOIDs[i]);
                }
            }
        }

        /// <summary>
        /// Only objects whose _base matches the categories storage are examined; each is first
        /// tried as a cached category, and if it is not cached it is treated as an attribute.
        /// </summary>
        public void OnRowsModified(OID[] objectOIDs, TPropertyTag[][] modifiedTags)
        {
            // The loop and the if have no braces, so the if is the whole loop body.
            for (int i = 0; i < objectOIDs.Length; i++)
                if (objectOIDs[i]._base == CategoryObjects.CategoriesStorageOID._base &&
                    !_TryReloadCategoryDescription(objectOIDs[i], CategoryDescriptionReloadMethod.OnlyCategoryProperties))
                {
                    _TryReloadAttributeProperties(objectOIDs[i]);
                }
        }

        /// <summary>
        /// Refreshes every registered holder of one attribute from a single fresh description;
        /// returns early when no holder is registered or the server returns nothing.
        /// </summary>
        private void _TryReloadAttributeProperties(OID objectOID)
        {
            // This is read under the _AttributeDescriptions lock that AppendAttributeDescription
            // uses.
            Dictionary<AttributeDescriptionHolder, object> attribs;
            lock (_AttributeDescriptions)
            {
                attribs = _GetAttributeDescHoldersByOID(objectOID);
            }
            if (attribs == null)
                return;

            // The server call runs with no lock held.
            AttributeDescription[] descriptions = CategoriesManager.GetAttributeDescriptions(
                new OID[] { objectOID }, AttributeDescription.Fields.Object | AttributeDescription.Fields.PropertyTags |
                AttributeDescription.Fields.MissingInformation);

            if (descriptions == null || descriptions.Length == 0)
                return;

            // The keys are copied to an array under the lock so reloading can iterate while other
            // threads add or remove holders.
            AttributeDescriptionHolder[] holders;
            lock (_AttributeDescriptions)
            {
                holders = new AttributeDescriptionHolder[attribs.Keys.Count];
                attribs.Keys.CopyTo(holders, 0);
            }
            for (int i = 0; i < holders.Length; i++)
            {
                holders[i].ReloadDescription(ref descriptions[0]);
            }
        }

        /// <summary>
        /// Returns false when the category has no cache entry, which tells OnRowsModified to try
        /// the attribute path; otherwise the cached holder is updated in place and true is
        /// returned.
        /// </summary>
        private bool _TryReloadCategoryDescription(
            OID categoryOID,
            CategoryDescriptionReloadMethod reloadMethod,
            params OID[] changedAttributeOIDs)
        {
            CategoryDescriptionHolder holder;
            lock (_CategoryDescriptions)
            {
                // Only the lookup is locked; the holder is updated after the lock is released.
                if (!_CategoryDescriptions.TryGetValue(categoryOID, out holder))
                {
                    return false;
                }
            }

            // Если категория была кэширована, перезагружаем данные из этой категории.
            switch (reloadMethod)
            {
                case CategoryDescriptionReloadMethod.AppendAttribute:
                    holder.AppendAttributes(changedAttributeOIDs);
                    break;
                case CategoryDescriptionReloadMethod.RemoveAttribute:
                    holder.RemoveAttributes(changedAttributeOIDs);
                    break;
                case CategoryDescriptionReloadMethod.OnlyCategoryProperties:
                    holder.ReloadCategoryProperties();
                    break;
            }
            return true;
        }

        /// <summary>
        /// True when the changed object shares its _base with the categories storage and the
        /// container is the attributes container.
        /// </summary>
        private bool _IsAttributeContainerChanged(ref OID parentOID, ref TPropertyTag containerTag)
        {
            if (parentOID._base != CategoryObjects.CategoriesStorageOID._base)
                return false;

            if (!PropertyTag.Equals(containerTag, CategoryPropertyTags.AttributesContainer))
                return false;
            return true;
        }

        private bool _IsParentCategoryContainerChanged(ref OID parentOID, ref TPropertyTag containerTag)
        {
            if (parentOID._base != CategoryObjects.CategoriesStorageOID._base)
                return false;

            if (!PropertyTag.Equals(containerTag, CategoryPropertyTags.ParentCategories))
                return false;
            return true;
        }

        /// <summary>
        /// True only for the categories container of the storage object itself, meaning a category
        /// row was added or deleted.
        /// </summary>
        private static bool _IsCategoryContainerChanged(ref OID parentOID, ref TPropertyTag containerTag)
        {
            return OIDConverter.Equals(parentOID, CategoryObjects.CategoriesStorageOID) &&
                PropertyTag.Equals(containerTag, CategoryPropertyTags.CategoriesContainer);
        }

        /// <summary>
        /// Drops a deleted category: clears inheritance answers, unlinks it from its children and
        /// its parents, then removes and disposes its cached holder.
        /// </summary>
        private void _RemoveCategoryFromCache(OID categoryOID)
        {
            OID[] categoryOIDs;

            // The deleted category may have been part of any cached inheritance chain, so every
            // entry is cleared.
            lock (_CategoryInheritanceRelationCache)
            {
                _CategoryInheritanceRelationCache.Clear();
            }

            // Удаление категорий из списков родительских категорий других категорий
            lock (_ParentToChildrenCategories)
            {
                // The children come from the local map, so only children fetched since the map was
                // last filled are told about the removal.
                categoryOIDs = GetCategoryChildrenCategories(categoryOID);

                CategoryDescriptionHolder[] categoryDescriptions =
                    TryGetCategoryDescriptionHolders(categoryOIDs);
                for (int i = 0; i < categoryDescriptions.Length; i++)
                {
                    if (categoryDescriptions[i] != null)
                    {
                        categoryDescriptions[i].RemoveCategoryFromParent(categoryOID);
                    }
                }

                // Removes the category's own children set and then its entry in every other
                // parent's set; Remove on an absent key does nothing.
                _ParentToChildrenCategories.Remove(categoryOID);
                foreach (var pair in _ParentToChildrenCategories)
                {
                    pair.Value.Remove(categoryOID);
                }
            }

            // Удаление категорий
            {
                CategoryDescriptionHolder holder;
                // A category with no cache entry ends the method here, after its links have
                // already been cleaned.
                lock (_CategoryDescriptions)
                {
                    if (!_CategoryDescriptions.TryGetValue(categoryOID, out holder))
                        return;
                    _CategoryDescriptions.Remove(categoryOID);
                }
                // The holder is disposed outside the lock; a cached null means there is nothing to
                // dispose.
                if (holder != null)
                    holder.Dispose();
            }
        }

        #endregion IEventSubscriber Members

        #region Cache helpers

        /// <summary>
        /// Returns a copy of the known children, or an empty array when none are recorded, so
        /// callers can use it without holding the lock.
        /// </summary>
        internal OID[] GetCategoryChildrenCategories(OID categoryOID)
        {
            OID[] childrenCategoryOIDs;
            lock (_ParentToChildrenCategories)
            {
                Dictionary<OID, object> children;
                if (!_ParentToChildrenCategories.TryGetValue(categoryOID, out children))
                {
                    return new OID[0];
                }

                childrenCategoryOIDs = new OID[children.Count];
                children.Keys.CopyTo(childrenCategoryOIDs, 0);
            }
            return childrenCategoryOIDs;
        }

        /// <summary>
        /// Reads all slots under one lock; a slot is null when the OID is not cached or is cached
        /// as nonexistent.
        /// </summary>
        internal CategoryDescriptionHolder[] TryGetCategoryDescriptionHolders(params OID[] childrenCategoryOIDs)
        {
            CategoryDescriptionHolder[] childrenCategoryDescriptionHolders = new CategoryDescriptionHolder[childrenCategoryOIDs.Length];
            lock (_CategoryDescriptions)
            {
                for (int i = 0; i < childrenCategoryOIDs.Length; i++)
                {
                    _CategoryDescriptions.TryGetValue(childrenCategoryOIDs[i], out childrenCategoryDescriptionHolders[i]);
                }
            }
            return childrenCategoryDescriptionHolders;
        }

        #endregion Cache helpers

        #region Marshalling

        /// <summary>
        /// Returning null gives this remoting object an unlimited lease, so it stays alive for as
        /// long as its application domain exists.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion Marshalling

        #region IsOrInheritedFrom methods

        /// <summary>
        /// Определяет, относится ли объект к указанной категории
        /// </summary>
        /// <param name="objectOID">OID объекта</param>
        /// <param name="categoryOID">OID категории</param>
        public bool IsObjectBelongToCategory(OID objectOID, OID categoryOID)
        {
            // An object whose category cannot be resolved is reported as not belonging to any
            // category.
            ICategoryDescriptionHolder[] categories = GetObjectsCategories(new OID[] { objectOID });
            if (categories[0] == null)
                return false;

            return IsOrInheritedFrom(categories[0].Id, categoryOID);
        }

        /// <summary>
        /// Wraps the batched overload for a single pair.
        /// </summary>
        public bool IsOrInheritedFrom(OID what, OID fromWhat)
        {
            OID[] whats = { what };
            return IsOrInheritedFrom(whats, new OID[] { fromWhat })[0];
        }

        /// <summary>
        /// Answers each pair what[i] / fromWhat[i] from identity, then the cache, then one batched
        /// server call for the rest. Throws for null arrays or unequal lengths and returns an empty
        /// array for empty input.
        /// </summary>
        public bool[] IsOrInheritedFrom(OID[] what, OID[] fromWhat)
        {
            if (what == null || fromWhat == null)
                throw new ArgumentNullException();
            if (what.Length != fromWhat.Length)
                throw new ArgumentException();
            if (what.Length == 0)
                return new bool[0];
            List<int> notCachedIndexes = new List<int>();
            bool[] result = new bool[what.Length];
            // Смотрим кэш
            for (int i = 0; i < what.Length; i++)
            {
                // Equal, specified OIDs are answered as true without the cache or the server;
                // equal empty or unspecified OIDs still go through the normal path.
                if (_AreCategoriesInSimpleInheritanceRelation(what[i], fromWhat[i]))
                {
                    result[i] = true;
                }
                else
                {
                    lock (_CategoryInheritanceRelationCache)
                    {
                        Dictionary<OID, bool> cachedInheritance;
                        if (_CategoryInheritanceRelationCache.TryGetValue(what[i], out cachedInheritance))
                        {
                            // A miss here still writes false into result[i] through out, but the
                            // server answer overwrites it later.
                            if (!cachedInheritance.TryGetValue(fromWhat[i], out result[i]))
                            {
                                notCachedIndexes.Add(i);
                            }
                        }
                        else
                        {
                            notCachedIndexes.Add(i);
                        }
                    }
                }
            }
            // Делаем запрос по отсутствующим категориям
            if (notCachedIndexes.Count != 0)
            {
                // E.g. what [A, B, C], fromWhat [A, X, Y] with only B->X cached: index 0 is an
                // identity, index 1 comes from the cache, and only [C] against [Y] is queried.
                OID[] queryWhat = new OID[notCachedIndexes.Count];
                OID[] queryFromWhat = new OID[notCachedIndexes.Count];
                for (int i = 0; i < notCachedIndexes.Count; i++)
                {
                    queryWhat[i] = what[notCachedIndexes[i]];
                    queryFromWhat[i] = fromWhat[notCachedIndexes[i]];
                }
                // The server call runs outside the cache lock, so two threads can query the same
                // pair; the second write simply stores the same answer again.
                bool[] queryResult = CategoriesManager.IsOrInheritedFrom(queryWhat, queryFromWhat);
                lock (_CategoryInheritanceRelationCache)
                {
                    for (int i = 0; i < notCachedIndexes.Count; i++)
                    {
                        Dictionary<OID, bool> cachedInheritance;
                        if (!_CategoryInheritanceRelationCache.TryGetValue(queryWhat[i], out cachedInheritance))
                        {
                            cachedInheritance =
                                new Dictionary<OID, bool>(OIDConverter.EqualityComparer.Instance);
                            _CategoryInheritanceRelationCache.Add(queryWhat[i], cachedInheritance);
                        }
                        // The answer goes both into the cache and into the caller's slot at its
                        // original index.
                        cachedInheritance[queryFromWhat[i]] = result[notCachedIndexes[i]] = queryResult[i];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Accepts only identical OIDs that are both specified, so an empty or unspecified OID
        /// never counts as inheriting from itself here.
        /// </summary>
        private static bool _AreCategoriesInSimpleInheritanceRelation(OID whatCategory, OID fromWhatCategory)
        {
            return !OIDConverter.IsEmptyOrUnspecified(whatCategory) &&
                    !OIDConverter.IsEmptyOrUnspecified(fromWhatCategory) &&
                    OIDConverter.Equals(whatCategory, fromWhatCategory);
        }

        #endregion IsOrInheritedFrom methods



        #region Get methods

        /// <summary>
        /// Returns null for a null array but an empty array for an empty one; the empty case is
        /// handled here because the OID overload returns null for it.
        /// </summary>
        public AttributeDescription2[] GetAttributesDescription2(params IAttributeDescriptionHolder[] attributes)
        {
            if (attributes == null)
            {
                return null;
            }
            if (attributes.Length == 0)
            {
                return new AttributeDescription2[0];
            }
            OID[] attributesOIDs = new OID[attributes.Length];
            for (int index = 0; index < attributes.Length; index++)
            {
                attributesOIDs[index] = attributes[index].AttributeDescription.AttributeOID;
            }
            return GetAttributesDescription2(attributesOIDs);
        }

        /// <summary>
        /// Reads the hidden, read-only, value-required and modification-actor properties of every
        /// attribute in one call, then resolves the actors into users. Returns null for a null or
        /// empty array.
        /// </summary>
        public AttributeDescription2[] GetAttributesDescription2(params OID[] attributeOIDs)
        {
            if (attributeOIDs == null || attributeOIDs.Length < 1)
            {
                return null;
            }
            // The order here sets the indexes used below: 0 hidden, 1 read-only, 2 value required,
            // 3 modification actors.
            TPropertyTag[] properties = new TPropertyTag[] 
                {
                    CategoryPropertyTags.Hidden, 
                    CategoryPropertyTags.ReadOnly, 
                    CategoryPropertyTags.ValueRequired,
                    CategoryPropertyTags.ModificationActors
                };
            ObjectProperty[][] attributesProp = Session.ObjectDataManager.GetProperties(attributeOIDs, properties);
            List<AttributeDescription2> attribs = new List<AttributeDescription2>();

            Dictionary<OID, List<AttributeDescription2>> actorAttributeDescriptions =
                new Dictionary<OID, List<AttributeDescription2>>(OIDConverter.EqualityComparer.Instance);
            // Result entries follow the input order, one per attribute OID.
            for (int index = 0; index < attributeOIDs.Length; index++)
            {
                AttributeDescription2 attr = new AttributeDescription2();
                // A flag is taken only when the returned value has the expected type; otherwise
                // the field keeps its default.
                if (attributesProp[index][0].PropertyTag.Type == TPropertyType.pt_boolean)
                {
                    attr.Hidden = attributesProp[index][0].Value.GetbVal();
                }
                if (attributesProp[index][1].PropertyTag.Type == TPropertyType.pt_boolean)
                {
                    attr.ReadOnly = attributesProp[index][1].Value.GetbVal();
                }
                if (attributesProp[index][2].PropertyTag.Type == TPropertyType.pt_boolean)
                {
                    attr.ValueRequired = attributesProp[index][2].Value.GetbVal();
                }
                if (attributesProp[index][3].PropertyTag.Type == TPropertyType.pt_MVoid)
                {
                    var actorsID = attributesProp[index][3].Value.GetMVoidVal();
                    if (actorsID != null && actorsID.Length > 0)
                    {
                        for (int j = 0; j < actorsID.Length; j++)
                        {
                            List<AttributeDescription2> descriptions;
                            if (!actorAttributeDescriptions.TryGetValue(actorsID[j], out descriptions))
                            {
                                descriptions = new List<AttributeDescription2>();
                                actorAttributeDescriptions.Add(actorsID[j], descriptions);
                            }

                            // The same description object is listed under each of its actors, so
                            // one attribute can collect users from several actors. Users from
                            // every actor are combined into UsersThatCanModify.
                            descriptions.Add(attr);
                        }
                    }
                }
 
                attribs.Add(attr);
            }

            // Получение OID групп/пользователей, которые могут модифицировать атрибуты
            {
                // Each actor is listed once, so SplitActorsToUsers is called once per distinct
                // actor however many attributes name it.
                OID[] actors = actorAttributeDescriptions.GetKeyArray();
                try
                {
                    // actorUsers[i] holds the users of actors[i]; any exception in this block is
                    // swallowed and the descriptions are returned without UsersThatCanModify
                    // filled.
                    OID[][] actorUsers = Session.AccessControlManager.SplitActorsToUsers(actors);
                    for (int i = 0; i < actors.Length; i++)
                    {
                        List<AttributeDescription2> descriptions;
                        if (actorAttributeDescriptions.TryGetValue(actors[i], out descriptions))
                        {
                            foreach (AttributeDescription2 attributeDescription in descriptions)
                            {
                                attributeDescription.UsersThatCanModify =
                                    _MergeUsers(attributeDescription.UsersThatCanModify, actorUsers[i]);
                            }
                        }
                    }
                }
                catch
                {
                    // Паддержка старых методов до базы 4.5
                }
            }
            // конец получения списка групп/пользователей, которым доступны атрибуты на изменение

            return attribs.ToArray();
        }

        /// <summary>
        /// Union of two user lists without duplicates. When either side is null or empty, the other
        /// array is returned as it is; e.g. [U1, U2] and [U2, U3] give U1, U2 and U3.
        /// </summary>
        private static OID[] _MergeUsers(OID[] existing, OID[] added)
        {
            if (existing == null || existing.Length == 0)
                return added;
            if (added == null || added.Length == 0)
                return existing;
            // Duplicates collapse because the OIDs are dictionary keys compared with the OID
            // equality comparer.
            var merged = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
            foreach (OID oid in existing)
                merged[oid] = null;
            foreach (OID oid in added)
                merged[oid] = null;
            return merged.GetKeyArray();
        }

        #endregion Get methods
    }
}
