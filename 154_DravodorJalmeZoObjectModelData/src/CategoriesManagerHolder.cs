/*
 * Keeps a per-session cache of category descriptions, attribute descriptions, category names,
 * parent-to-child links and inheritance answers. Cache misses are fetched in batches from a remote
 * holder when one is given; otherwise from a disk cache, falling back to the categories manager.
 * The constructor subscribes the holder to the session's event manager. Incoming events are
 * translated into row added, deleted and modified callbacks, and these invalidate or reload the
 * affected entries. InvalidateCache drops a category's attribute entries, refetches the category,
 * and then repaints the context form on its UI thread. Each dictionary is guarded by a lock on
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.TemplateLibrary;
using DS;
using OID = DS.OID;
using IManager = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager;
using String = System.String;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
	internal class CategoriesManagerHolder : Holder, ICategoriesManagerHolder, ISessionHolder, IInfoManagerSupport, IEventSubscriber, IObjectContainerNotifier, IObjectContainerNotifierBase
	{
		#region constructor and properties
		/// <summary>
		/// Filled lazily by the CategoriesManager property from the session's
		/// ObjectDataCategoriesManager.
		/// </summary>
		internal IManager _CategoriesManager;
		private IEventManager _EventManager;
		/// <summary>
		/// When not null, every description fetch in InternalGetCategoriesDescription goes here,
		/// and the disk cache and the manager are bypassed.
		/// </summary>
		private readonly ICategoriesManagerHolder _RemoteCategoriesManagerHolder;

		/// <summary>
		/// Created on first use by DiskCache. It stays null while disk caching is off or after its
		/// creation failed.
		/// </summary>
		private CategoryDiskCache _DiskCache;

		private IFormInfoManager _FormManager;
		private ICommandsExtInfoManager _CommandsManager;

		/// <summary>
		/// Outer key is the category being tested and inner key the candidate ancestor; the value
		/// is the manager's answer. The whole cache is cleared whenever a parent-categories
		/// container changes.
		/// </summary>
		private readonly Dictionary<OID, Dictionary<OID, bool>> _CategoryInheritanceRelationCache = new Dictionary<OID, Dictionary<OID, bool>>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
		/// <summary>
		/// Keyed by the requested OID. A null value records a category that came back unknown, and
		/// lookups return null for it without fetching again until InvalidateCache reloads it.
		/// </summary>
		private readonly Dictionary<OID, CategoryDescriptionHolder> _CategoryDescriptions = new Dictionary<OID, CategoryDescriptionHolder>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
		/// <summary>
		/// Keyed by attribute OID. Entries are added and removed by AppendAttributeDescription and
		/// RemoveAttributeDescription, and are dropped per category in InvalidateCache and
		/// _TryReloadParentCategoryContainer.
		/// </summary>
		private readonly Dictionary<OID, AttributeDescriptionHolder> _AttributeDescriptions = new Dictionary<OID, AttributeDescriptionHolder>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
		/// <summary>
		/// Maps a parent category to the set of its child categories loaded so far. The inner
		/// dictionary is used as a set, so its values are always null.
		/// </summary>
		private readonly Dictionary<OID, Dictionary<OID, object>> _ParentToChildrenCategories = new Dictionary<OID, Dictionary<OID, object>>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
		/// <summary>
		/// Uses the default string comparer, so name lookups are case-sensitive. Entries are added
		/// only when a category is stored with a non-null holder, and are cleared only in Dispose.
		/// </summary>
		private readonly Dictionary<string, OID> _CategoryNameOnCategoryOID = new Dictionary<string, OID>();

		public CategoriesManagerHolder(JalmeZoSession sessionHolder, ICategoriesManagerHolder remoteCategoriesManagerHolder)
			: base(sessionHolder)
		{
			// The static session flag turns disk caching off for every holder created afterwards.
			if (!JalmeZoSession.DisableCategoriesCacheOnDisk)
				EnableCategoriesCachingOnDisk = true;
			_RemoteCategoriesManagerHolder = remoteCategoriesManagerHolder;
			_EventManager = sessionHolder.EventManager;
			// Registering here means OnEvent receives the session's events until Dispose removes
			// the subscription.
			_EventManager.AddSubscriber(this);
		}

		public bool EnableCategoriesCachingOnDisk
		{
			get;
			set;
		}

		/// <summary>
		/// Resolved on first access rather than in the constructor, and reused afterwards.
		/// </summary>
		internal IManager CategoriesManager
		{
			get
			{
				if (_CategoriesManager == null)
					_CategoriesManager = SessionHolder.ObjectDataCategoriesManager;
				return _CategoriesManager;
			}
		}


		/// <summary>
		/// A holder for an attribute OID that is already present replaces the earlier one.
		/// </summary>
		internal void AppendAttributeDescription(AttributeDescriptionHolder attributeDescriptionHolder)
		{
			lock (_AttributeDescriptions)
			{
				_AttributeDescriptions[attributeDescriptionHolder.AttributeDescription.AttributeOID] = attributeDescriptionHolder;
			}
		}

		internal void RemoveAttributeDescription(AttributeDescriptionHolder attribute)
		{
			lock (_AttributeDescriptions)
			{
				_AttributeDescriptions.Remove(attribute.AttributeDescription.AttributeOID);
			}
		}

		/// <summary>
		/// Returns null when the attribute is not cached; nothing is fetched.
		/// </summary>
		private AttributeDescriptionHolder _GetAttributeDescHoldersByOID(OID attributeOID)
		{
			lock (_AttributeDescriptions)
			{
				AttributeDescriptionHolder attribDesc;
				_AttributeDescriptions.TryGetValue(attributeOID, out attribDesc);
				return attribDesc;
			}
		}

		/// <summary>
		/// A null or empty array means all categories known to the manager. Unknown categories come
		/// back as the base object category, unless a null for them is already cached.
		/// </summary>
		public ICategoryDescriptionHolder[] GetCategories(OID[] categoryOIDs)
		{
			return _InternalGetCategories(categoryOIDs, true);
		}

		/// <summary>
		/// The result is parallel to the input. Cache hits are filled directly. Misses are
		/// deduplicated so that each OID is fetched once. Example: input [A, B, A] with only B
		/// cached gives notCachedCategoriesOIDs [A] and indexes A→{0, 2}, so one fetched holder
		/// fills result[0] and result[2].
		/// </summary>
		private ICategoryDescriptionHolder[] _InternalGetCategories(OID[] categoryOIDs, bool replaceNotExistentCategoriesToBaseCategory)
		{
			if (categoryOIDs == null || categoryOIDs.Length == 0)
				categoryOIDs = CategoriesManager.Categories;

			var result = new CategoryDescriptionHolder[categoryOIDs.Length];
			var categoryOIDIndexes = new Dictionary<OID, List<int>>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			var notCachedCategoriesOIDs = new List<OID>(categoryOIDs.Length);

			for (int i = 0; i < categoryOIDs.Length; i++)
			{
				// The lock is taken per element, so other threads can change the cache between
				// items.
				lock (_CategoryDescriptions)
				{
					CategoryDescriptionHolder categoryDescHolder;
					if (_CategoryDescriptions.TryGetValue(categoryOIDs[i], out categoryDescHolder))
					{
						result[i] = categoryDescHolder;
						continue;
					}
				}
				List<int> categoryNotInCacheIndexes;

				if (!categoryOIDIndexes.TryGetValue(categoryOIDs[i], out categoryNotInCacheIndexes))
				{
					categoryNotInCacheIndexes = new List<int>();
					categoryOIDIndexes.Add(categoryOIDs[i], categoryNotInCacheIndexes);
					notCachedCategoriesOIDs.Add(categoryOIDs[i]);
				}
				categoryNotInCacheIndexes.Add(i);
			}

			if (notCachedCategoriesOIDs.Count > 0)
			{
				// The returned array is parallel to notCachedCategoriesOIDs, which is why k
				// indexes both.
				var notCachedCategories = _UpdateInCacheAndGetCategoryDescription(notCachedCategoriesOIDs.ToArray(), replaceNotExistentCategoriesToBaseCategory);
				for (int k = 0; k < notCachedCategories.Length; k++)
				{
					var cat = notCachedCategories[k];
					List<int> resultIndexes;

					// Entries with no name are left null in the result rather than failing the
					// whole batch. The requested OID is the key, so a base category substituted
					// for a missing one fills the missing one's positions.
					if (cat != null && !String.IsNullOrEmpty(cat.Name) && categoryOIDIndexes.TryGetValue(notCachedCategoriesOIDs[k], out resultIndexes))
					{
						for (int j = 0; j < resultIndexes.Count; j++)
							result[resultIndexes[j]] = cat;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Adds the CategoryDescriptionHolders to the cache
		/// </summary>
		/// <param name="categoryOIDs">The CategoryObjectOIDs</param>
		/// <param name="replaceNotExistentCategoriesToBaseCategory">if set to <c>true</c> [replace not existent categories to base category].</param>
		/// <returns>ICategoryDescriptionHolders if cant be created null</returns>
		private CategoryDescriptionHolder[] _UpdateInCacheAndGetCategoryDescription(OID[] categoryOIDs, bool replaceNotExistentCategoriesToBaseCategory)
		{
			var result = new CategoryDescriptionHolder[categoryOIDs.Length];
			// The fetch runs before the lock is taken, so a slow remote, disk or manager call does
			// not block other cache readers. The descriptions are indexed in request order below.
			var categories = InternalGetCategoriesDescription(categoryOIDs);

			lock (_CategoryDescriptions)
			{
				for (int j = 0; j < categories.Length; j++)
				{
					// A null or nameless description is skipped: its result slot stays null and no
					// cache entry is written, so a later request fetches it again.
					if (categories[j] != null && !String.IsNullOrEmpty(categories[j].Name))
					{
						bool useInCache = false;

						// An empty or unspecified CategoryOID in the returned description marks a
						// category the source does not know. The lock is re-entrant for the same
						// thread, so the nested GetCategories call can take _CategoryDescriptions
						// again.
						if (categories[j].CategoryOID.IsEmptyOrUnspecified())
						{
							// The substitute is the base object category, fetched through the
							// public path so that it is cached too. Without a substitute the
							// holder is dropped below, so the caller sees null for the missing OID.
							if (replaceNotExistentCategoriesToBaseCategory)
								categories[j] = GetCategories(new OID[] {Categories.CategoryObjectOID})[0].Category;
							else
								useInCache = true;
						}

						CategoryDescriptionHolder categoryDescriptionHolder;
						// An existing holder is reloaded in place, so instances already handed out
						// keep working with the new data. A new holder is made when the key is
						// absent or holds a cached null.
						if (!_CategoryDescriptions.TryGetValue(categoryOIDs[j], out categoryDescriptionHolder) || categoryDescriptionHolder == null)
							categoryDescriptionHolder = new CategoryDescriptionHolder(InternalSession, categories[j], this);
						else
							categoryDescriptionHolder.ReloadData(categories[j]);

						// When the base category was substituted, the holder is stored under the
						// missing OID. The name map and parent links, however, are recorded from
						// the holder's and the description's own values.
						if (!useInCache)
						{
							lock (_CategoryNameOnCategoryOID)
							{
								_CategoryNameOnCategoryOID[categoryDescriptionHolder.Name] = categoryDescriptionHolder.Id;

								var parentCategoryOIDs = categories[j].ParentCategoryOIDs;
								if (parentCategoryOIDs != null)
								{
									lock (_ParentToChildrenCategories)
									{
										foreach (OID ph in parentCategoryOIDs)
										{
											Dictionary<OID, object> childrenCategories;

											if (!_ParentToChildrenCategories.TryGetValue(ph, out childrenCategories))
											{
												childrenCategories = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
												_ParentToChildrenCategories.Add(ph, childrenCategories);
											}
											// Setting the key rather than adding it makes repeated
											// loads of the same child harmless.
											childrenCategories[categories[j].CategoryOID] = null;
										}
									}
								}
							}
						}
						else
							categoryDescriptionHolder = null;

						// Stored under the requested OID, so the next lookup of a missing OID hits
						// the cache. That hit is either the substitute or null.
						_CategoryDescriptions[categoryOIDs[j]] = categoryDescriptionHolder;
						result[j] = categoryDescriptionHolder;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// The first successful access creates a CategoriesCache folder under the application's
		/// startup folder. Any exception during setup turns disk caching off for this holder, so
		/// later calls return null without trying again.
		/// </summary>
		private CategoryDiskCache DiskCache
		{
			get
			{
				if (!EnableCategoriesCachingOnDisk)
					return null;
				if (_DiskCache == null)
				{
					try
					{
						string cacheFolder = Path.Combine(Application.StartupPath, "CategoriesCache");
						if (!Directory.Exists(cacheFolder))
							Directory.CreateDirectory(cacheFolder);
						_DiskCache = new CategoryDiskCache(cacheFolder, CategoriesManager);
					}
					catch (Exception)
					{
						EnableCategoriesCachingOnDisk = false;
						_DiskCache = null;
					}
				}
				return _DiskCache;
			}
		}

		/// <summary>
		/// Rejects a null or empty array with ArgumentException. A disk cache that throws falls
		/// back to the manager. The remote path is used instead of both whenever a remote holder
		/// was given.
		/// </summary>
		internal ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] InternalGetCategoriesDescription(params OID[] categoryOIDs)
		{
			if (categoryOIDs == null || categoryOIDs.Length == 0)
				throw new ArgumentException("categoryOIDs");
			ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] cats = null;

			if (_RemoteCategoriesManagerHolder == null)
			{
				bool cached = false;
				var dc = DiskCache;
				if (dc != null)
				{
					try
					{
						cats = dc.GetFromCache(categoryOIDs);
						cached = true;
					}
					catch (Exception)
					{
						cached = false;
					}
				}
				if (!cached)
				{
					// Every field is fetched: the holders read names, tags, formats and the icon of
					// each cached description.
					cats = CategoriesManager.GetCategoryDescriptions(
						categoryOIDs,
						ApplicationServer.ObjectDataManagment.Categories.CategoryDescription.Fields.All,
						ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.All,
						true
					);
				}
			}
			else
				cats = _RemoteCategoriesManagerHolder.GetCategoriesDescription(categoryOIDs);

			return cats;
		}

		/// <summary>
		/// Unlike GetCategories, no base category is substituted. A position with no holder gets a
		/// new description whose OID is UnspecifiedObjectOID, the same marker that
		/// _UpdateInCacheAndGetCategoryDescription tests with IsEmptyOrUnspecified. An empty array
		/// yields descriptions of all categories.
		/// </summary>
		public ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] GetCategoriesDescription(params OID[] categoryOIDs)
		{
			if (categoryOIDs == null)
				throw new ArgumentNullException("categoryOIDs");

			var holders = _InternalGetCategories(categoryOIDs, false);
			var cats = new ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[holders.Length];
			for (int i = 0; i < holders.Length; i++)
			{
				if (holders[i] == null)
				{
					cats[i] = new ApplicationServer.ObjectDataManagment.Categories.CategoryDescription();
					cats[i].CategoryOID = ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
				}
				else
					cats[i] = holders[i].Category;
			}
			return cats;
		}

		/// <summary>
		/// All objects are read in one property request. An object without a category property is
		/// reported as the base object category.
		/// </summary>
		public OID[] GetObjectsCategoryOIDs(params OID[] objectOIDs)
		{
			var data = Session.GetObjectsProperties(objectOIDs, new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });
			var result = new OID[objectOIDs.Length];

			for (int i = 0; i < data.Length; i++)
			{
				var prop = data[i][0];
				if (prop != null && prop.Exists)
					result[i] = prop.Property.GetoidVal();
				else
					result[i] = Categories.CategoryObjectOID;
			}
			return result;
		}

		/// <summary>
		/// An empty array is rejected with ArgumentNullException as well. Names found in the name
		/// map are resolved locally; the rest go to the manager in one call. Example: names [X, Y,
		/// Z] with only Y cached send [X, Z] and write the answers to oids[0] and oids[2]. The name
		/// map itself is filled later, when fresh descriptions are stored.
		/// </summary>
		public ICategoryDescriptionHolder[] FindCategories(params string[] categoryNames)
		{
			if (categoryNames == null || categoryNames.Length == 0)
				throw new ArgumentNullException("categoryNames");
			var notCachedCategoriesNames = new List<string>(categoryNames.Length);
			var notCachedCategoriesNameIndexes = new List<int>(categoryNames.Length);
			var oids = new OID[categoryNames.Length];
			for (int i = 0; i < categoryNames.Length; i++)
			{
				lock (_CategoryNameOnCategoryOID)
				{
					if (!_CategoryNameOnCategoryOID.TryGetValue(categoryNames[i], out oids[i]))
					{
						notCachedCategoriesNames.Add(categoryNames[i]);
						notCachedCategoriesNameIndexes.Add(i);
					}
				}
			}

			if (notCachedCategoriesNames.Count != 0)
			{
				var notCachedOIDs = CategoriesManager.FindCategories(notCachedCategoriesNames.ToArray());
				for (int i = 0; i < notCachedOIDs.Length; i++)
					oids[notCachedCategoriesNameIndexes[i]] = notCachedOIDs[i];
			}
			// No base substitution here, so a name the source does not know yields null.
			return _InternalGetCategories(oids, false);
		}

		/// <summary>
		/// Goes through GetCategories, so an object whose category is unknown gets the base object
		/// category.
		/// </summary>
		public ICategoryDescriptionHolder[] GetObjectsCategories(params OID[] objectOIDs)
		{
			return GetCategories(GetObjectsCategoryOIDs(objectOIDs));
		}

		/// <summary>
		/// Returns null while the session has no provider. Otherwise it creates the manager on
		/// first use and returns the same instance afterwards.
		/// </summary>
		public IFormInfoManager FormInfoManager
		{
			get
			{
				CheckNotDisposed();
				if (InfoManagerProvider == null)
					return null;
				if (_FormManager == null)
					_FormManager = InfoManagerProvider.CreateFormInfoManager(null);
				return _FormManager;
			}
		}

		/// <summary>
		/// Same lazy pattern as FormInfoManager, with its own instance.
		/// </summary>
		public ICommandsExtInfoManager CommandsInfoManager
		{
			get
			{
				CheckNotDisposed();
				if (InfoManagerProvider == null)
					return null;
				if (_CommandsManager == null)
					_CommandsManager = InfoManagerProvider.CreateCommandsInfoManager(null);
				return _CommandsManager;
			}
		}

		/// <summary>
		/// Passed straight to the manager; the cache is not involved.
		/// </summary>
		public TPropertyTag[][] GetPropertyTags(string[] categoryNames, string[][] attributeNames, bool includeParentCategories)
		{
			CheckNotDisposed();
			return CategoriesManager.GetPropertyTags(categoryNames, attributeNames, includeParentCategories);
		}


		#endregion

		#region Events

		/// <summary>
		/// categoryOID is the category whose parent-categories container changed, and
		/// parentCategoryOID is the parent that was added or removed. The category and its direct
		/// children are reloaded only if the category is cached. The parent links are then rebuilt
		/// and both categories are invalidated.
		/// </summary>
		private void _TryReloadParentCategoryContainer(ref OID categoryOID, ref OID parentCategoryOID, bool isRemoved)
		{
			// remove the full path from the category inheritance cache because
			// dispite of fact we have the CategoryDescriptionHolder in our cache we cannot
			// reconstruct the parent categories list from the last version.
			lock (_CategoryInheritanceRelationCache)
				_CategoryInheritanceRelationCache.Clear();

			// check if our category is in cahe, if so update its children categories.
			if (TryGetCategoryDescriptionHolders(categoryOID)[0] != null)
			{
				// reload all children
				var children = CategoriesManager.GetChildCategories(categoryOID, false);
				// The category itself is appended after its children, e.g. children [C1, C2] give
				// [C1, C2, K].
				var cIds = new OID[children.Length + 1];
				Array.Copy(children, cIds, children.Length);
				cIds[cIds.Length - 1] = categoryOID;
				var childrenHolders = TryGetCategoryDescriptionHolders(cIds);

				var cDescribe = new Dictionary<OID, CategoryDescriptionHolder>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
				var attributesToReload = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
				for (int i = 0; i < childrenHolders.Length; i++)
				{
					if (childrenHolders[i] != null)
					{
						cDescribe[cIds[i]] = childrenHolders[i];
						foreach (var a in childrenHolders[i].Category.Attributes)
							attributesToReload[a.AttributeOID] = null;
					}
				}
				// When some of these are not cached, cIds shrinks to the cached keys, so every
				// lookup in cDescribe below succeeds. The category itself was found cached above,
				// so cIds normally keeps at least one element; InternalGetCategoriesDescription
				// throws on an empty array.
				if (cDescribe.Count != cIds.Length)
					cIds = Sets.GetKeyArray<OID, CategoryDescriptionHolder>(cDescribe);

				// The descriptions are assumed to come back in cIds order and are applied by the
				// same index.
				var childrenDescription = InternalGetCategoriesDescription(cIds);
				for (int i = 0; i < cIds.Length; i++)
					cDescribe[cIds[i]].ReloadData(childrenDescription[i]);

				// remove all attribute descriptions that were the part of the child categories
				// because we dont know if any attribute was changed.
				lock (_AttributeDescriptions)
				{
					foreach (var atr in attributesToReload)
						_AttributeDescriptions.Remove(atr.Key);
				}
			}

			// the children of the parent category should be
			// getten from the cache wich caches the full path from the parent childcategoriescollections
			// so the containers should be invalited
			_ClearParentToChildrenCategories(parentCategoryOID, isRemoved);
			InvalidateCache(categoryOID, parentCategoryOID);
		}

		/// <summary>
		/// The parameter receives the parent category from the caller. Each cached child known for
		/// it gets that parent removed or added. The parent's own entry, and those of its
		/// ancestors, are then dropped from the map, and the parent is removed from every child
		/// set. InvalidateCache, called right after, rebuilds links from the reloaded
		/// ParentCategoryOIDs.
		/// </summary>
		private void _ClearParentToChildrenCategories(OID categoryOID, bool isRemoved)
		{
			lock (_ParentToChildrenCategories)
			{
				// GetCategoryChildrenCategories takes the same lock again, which the re-entrant
				// lock allows on this thread.
				var children = GetCategoryChildrenCategories(categoryOID);
				var changeChildParentCategories = TryGetCategoryDescriptionHolders(children);
				foreach (var child in changeChildParentCategories)
				{
					if (child != null)
					{
						if (isRemoved)
							child.RemoveCategoryFromParent(categoryOID);
						else
							child.AddCategoryToParent(categoryOID);
					}
				}
				foreach (var chId in CategoriesManager.GetParentCategories(categoryOID, false))
					_ParentToChildrenCategories.Remove(chId);
				_ParentToChildrenCategories.Remove(categoryOID);

				foreach (var chDict in _ParentToChildrenCategories)
					chDict.Value.Remove(categoryOID);
			}
		}

		#endregion
		#region IDisposable Members

		/// <summary>
		/// The holder unsubscribes first, so no events arrive while the caches are torn down.
		/// Cached nulls are skipped when disposing holders.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_EventManager != null)
				{
					_EventManager.RemoveSubscriber(this);
					_EventManager = null;
				}

				lock (_CategoryDescriptions)
				{
					foreach (var kvCat in _CategoryDescriptions)
						if (kvCat.Value != null)
							kvCat.Value.Dispose();
					_CategoryDescriptions.Clear();
				}

				lock (_CategoryNameOnCategoryOID)
					_CategoryNameOnCategoryOID.Clear();
			}

			base.Dispose(disposing);
		}
		#endregion
		#region IEventSubscriber Members
		/// <summary>
		/// A null batch is ignored. Otherwise the events are handed to EventTranslator with this
		/// instance as the target.
		/// </summary>
		public void OnEvent(DS.Events._Event[] events)
		{
			if (events == null)
				return;

			EventTranslator.Translate(events, this);
		}
		#endregion
		#region IObjectsContainerEventObserver Members

		/// <summary>
		/// The three arrays are parallel. A new row in a category's attributes container reloads
		/// that category. A new row in its parent-categories container starts the parent path
		/// reload with the new parent OID.
		/// </summary>
		public void OnRowsAdded(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs)
		{
			for (int i = 0; i < parentOIDs.Length; i++)
			{
				if (_IsAttributeContainerChanged(ref parentOIDs[i], ref containerTags[i]))
					InvalidateCache(parentOIDs[i]);
				else if (_IsParentCategoryContainerChanged(ref parentOIDs[i], ref containerTags[i]))
					_TryReloadParentCategoryContainer(ref parentOIDs[i], ref newObjectOIDs[i], false);
			}
		}

		/// <summary>
		/// The first test compares the whole OID with the categories storage object, while the
		/// others compare only _base. A category deleted from the categories container invalidates
		/// the deleted OID, not the container. An attribute removal updates the cached holder
		/// before the category is reloaded.
		/// </summary>
		public void OnRowsDeleted(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] objectOIDs)
		{
			for (int i = 0; i < parentOIDs.Length; i++)
			{
				if (_IsCategoryContainerChanged(ref parentOIDs[i], ref containerTags[i]))
					InvalidateCache(objectOIDs[i]);
				else if (_IsAttributeContainerChanged(ref parentOIDs[i], ref containerTags[i]))
				{
					_NotifyAttribRemoved(parentOIDs[i], objectOIDs[i]);
					InvalidateCache(parentOIDs[i]);
				}
				else if (_IsParentCategoryContainerChanged(ref parentOIDs[i], ref containerTags[i]))
					_TryReloadParentCategoryContainer(ref parentOIDs[i], ref objectOIDs[i], true);
			}
		}

		/// <summary>
		/// Nothing happens when the category is not in the cache.
		/// </summary>
		private void _NotifyAttribRemoved(OID categoryID, OID attribID)
		{
			lock (_CategoryDescriptions)
			{
				CategoryDescriptionHolder cached = null;
				if (!_CategoryDescriptions.TryGetValue(categoryID, out cached))
					return;

				cached.RemoveAttributes(new[] { attribID });
			}
		}

		/// <summary>
		/// Only objects sharing the categories storage base are considered. A cached category is
		/// reloaded. Any other object is treated as a possible attribute, or is identified by its
		/// category.
		/// </summary>
		public void OnRowsModified(OID[] objectOIDs, TPropertyTag[][] modifiedTags)
		{
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				if (objectOIDs[i]._base == ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID._base)
				{
					// This read is under the lock, like the other accesses to
					// _CategoryDescriptions.
					bool isCached;
					lock (_CategoryDescriptions)
						isCached = _CategoryDescriptions.ContainsKey(objectOIDs[i]);
					if (isCached)
						InvalidateCache(objectOIDs[i]);
					else
						_TryReloadAttributeProperties(objectOIDs[i]);
				}
			}
		}

		/// <summary>
		/// The object's category and parent are read together. An attribute-like object invalidates
		/// its parent, and a category-like object invalidates itself. Incomplete answers and
		/// objects without a category change nothing.
		/// </summary>
		private void _DetectIdentity(OID objectOID)
		{
			var ident = Session.GetObjectsProperties(
				new OID[] { objectOID },
				new TPropertyTag[]
				{
					ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
					ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID
				});
			if (ident == null || ident.Length == 0 || ident[0] == null || ident[0].Length == 0 || ident[0][0] == null)
				return;
			if (ident[0][0].Exists)
			{
				OID objCat = ident[0][0].Property.GetoidVal();
				if (objCat.IsEquals(Categories.CategoryAttributeOID) || objCat.IsEquals(DocumentTypeField.Category.OID))
				{
					if (ident[0][1].Exists)
					{
						OID parObjOID = ident[0][1].Property.GetoidVal();
						InvalidateCache(parObjOID);
					}
				}
				else if (objCat.IsEquals(Categories.CategoryCategoryOID) || objCat.IsEquals(JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID)
					|| objCat.IsEquals(DocumentTypeExtenderCategory.Category.OID))
				{
					InvalidateCache(objectOID);
				}
			}
		}

		/// <summary>
		/// A cached attribute is refetched with all fields and reloaded in place, and an empty
		/// answer leaves it unchanged. An uncached attribute is handed to _DetectIdentity instead.
		/// </summary>
		private void _TryReloadAttributeProperties(OID objectOID)
		{
			var attrDescHolder = _GetAttributeDescHoldersByOID(objectOID);
			if (attrDescHolder == null)
			{
				_DetectIdentity(objectOID);
				return;
			}
			var attrs = CategoriesManager.GetAttributeDescriptions(new OID[] { objectOID }, ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.All
						);
			if (attrs == null || attrs.Length == 0)
				return;
			attrDescHolder.ReloadDescription(ref attrs[0]);
		}

		private bool _IsAttributeContainerChanged(ref OID parentOID, ref TPropertyTag containerTag)
		{
			if (parentOID._base != ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID._base)
				return false;
			if (!PropertyTag.Equals(containerTag, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer))
				return false;
			return true;
		}

		private bool _IsParentCategoryContainerChanged(ref OID parentOID, ref TPropertyTag containerTag)
		{
			if (parentOID._base != ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID._base)
				return false;
			if (!PropertyTag.Equals(containerTag, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories))
				return false;
			return true;
		}

		private static bool _IsCategoryContainerChanged(ref OID parentOID, ref TPropertyTag containerTag)
		{
			return ApplicationServer.Converters.OID.Equals(parentOID, ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID)
				&& PropertyTag.Equals(containerTag, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer);
		}

		/// <summary>
		/// Returns a copy, so callers can iterate it without holding the lock. Only children loaded
		/// so far are known, and an unknown parent yields an empty array.
		/// </summary>
		internal OID[] GetCategoryChildrenCategories(OID categoryOID)
		{
			lock (_ParentToChildrenCategories)
			{
				Dictionary<OID, object> childrenIds;
				if (!_ParentToChildrenCategories.TryGetValue(categoryOID, out childrenIds))
					return new OID[0];
				var categories = new OID[childrenIds.Count];
				childrenIds.Keys.CopyTo(categories, 0);
				return categories;
			}
		}

		/// <summary>
		/// Never fetches: positions that are missing, or that hold cached nulls, come back null.
		/// </summary>
		internal CategoryDescriptionHolder[] TryGetCategoryDescriptionHolders(params OID[] childrenCategoryOIDs)
		{
			var categoryHolders = new CategoryDescriptionHolder[childrenCategoryOIDs.Length];
			lock (_CategoryDescriptions)
			{
				for (int i = 0; i < childrenCategoryOIDs.Length; i++)
					_CategoryDescriptions.TryGetValue(childrenCategoryOIDs[i], out categoryHolders[i]);
			}
			return categoryHolders;
		}

		#endregion
		#region ISponsor Members

		/// <summary>
		/// In .NET remoting a null lease means the lease never expires, so the remote object is not
		/// released by timeout.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		#endregion

		#region ISupportInheritance Members

		/// <summary>
		/// The object's category is resolved through GetObjectsCategories, so an object with an
		/// unknown category is tested as the base object category.
		/// </summary>
		public bool IsObjectBelongToCategory(OID objectOID, OID categoryOID)
		{
			var descs = GetObjectsCategories(objectOID);

			if (descs[0] == null)
				return false;

			return this.IsOrInheritedFrom(descs[0].Id, categoryOID);
		}

		public bool IsOrInheritedFrom(OID what, OID fromWhat)
		{
			return IsOrInheritedFrom(new OID[] { what }, new OID[] { fromWhat })[0];
		}

		/// <summary>
		/// Determines whether the categories specified by what OID array is inherited from the categories specified by fromWhat OID array.
		/// What OID is inherited from his immediate parents or from their parents (subcategories), or is OID of what itself.
		/// Returns true if OID of the i-th item in what array is in the subordination of the i-th category in fromWhat array; otherwise false.
		/// </summary>
		/// <param name="what">Array of what to check. Categories OIDs.</param>
		/// <param name="fromWhat">Arrat of from what to check. Categories OIDs.</param>
		/// <returns>The result of IsOrInheritedFrom operations.</returns>
		public bool[] IsOrInheritedFrom(OID[] what, OID[] fromWhat)
		{
			if (what == null || fromWhat == null)
				throw new ArgumentNullException();
			if (what.Length != fromWhat.Length)
				throw new ArgumentException();

			if (what.Length == 0)
				return new bool[0];

			var calculate = new List<int>();
			var result = new bool[what.Length];

			// Equal, non-empty OIDs are answered locally. Other pairs are looked up in the cache,
			// and those not found are gathered for one batched manager call. Example: what [A, B]
			// and fromWhat [A, P] with B→P uncached send only [B] and [P].
			for (int i = 0; i < what.Length; i++)
			{
				if (_AreCategoriesInSimpleInheritanceRelation(what[i], fromWhat[i]))
					result[i] = true;
				else
					lock (_CategoryInheritanceRelationCache)
					{
						Dictionary<OID, bool> cache;
						if (_CategoryInheritanceRelationCache.TryGetValue(what[i], out cache))
						{
							if (!cache.TryGetValue(fromWhat[i], out result[i]))
								calculate.Add(i);
						}
						else
							calculate.Add(i);
					}
			}

			if (calculate.Count == 0)
				return result;

			var calcWhat = new OID[calculate.Count];
			var calcWhatIn = new OID[calculate.Count];

			for (int i = 0; i < calculate.Count; i++)
			{
				calcWhat[i] = what[calculate[i]];
				calcWhatIn[i] = fromWhat[calculate[i]];
			}
			// The manager is called without holding the cache lock. Its answers are parallel to
			// calcWhat and are written both to the cache and to the original result positions.
			var calcUnicat = CategoriesManager.IsOrInheritedFrom(calcWhat, calcWhatIn);
			lock (_CategoryInheritanceRelationCache)
			{
				for (int i = 0; i < calculate.Count; i++)
				{
					Dictionary<OID, bool> wCache;
					if (!_CategoryInheritanceRelationCache.TryGetValue(calcWhat[i], out wCache))
					{
						wCache = new Dictionary<OID, bool>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
						_CategoryInheritanceRelationCache.Add(calcWhat[i], wCache);
					}

					wCache[calcWhatIn[i]] = result[calculate[i]] = calcUnicat[i];
				}
			}
			return result;
		}

		/// <summary>
		/// Two empty or unspecified OIDs are not treated as related here.
		/// </summary>
		private static bool _AreCategoriesInSimpleInheritanceRelation(OID whatCategory, OID fromWhatCategory)
		{
			return !whatCategory.IsEmptyOrUnspecified() && !fromWhatCategory.IsEmptyOrUnspecified()
				&& ApplicationServer.Converters.OID.Equals(whatCategory, fromWhatCategory);
		}
		#endregion

		#region ISupportUnicatManager Members
		/// <summary>
		/// GetAttributesDescription2 reads these by position (0 Hidden through 9 LinksExist), so
		/// reordering or inserting tags requires updating those indexes.
		/// </summary>
		private static readonly TPropertyTag[] _PropertyTags = new TPropertyTag[]{
				ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Hidden,
				ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ReadOnly,
				ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ValueRequired,
				ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ModificationActors,
				DocumentTypeField.Attributes.CurrencySymbol.Tag,
				DocumentTypeField.Attributes.Min.Tag,
				DocumentTypeField.Attributes.Max.Tag,
				DocumentTypeField.Attributes.NumberOfDecimalPlaces.Tag,
				ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ShowObjectModelForm,
				DocumentTypeField.Attributes.LinksExist.Tag
			};
		/// <summary>
		/// A null input returns null and an empty input returns an empty array. Otherwise the
		/// attribute OIDs are extracted and passed to the OID overload.
		/// </summary>
		public AttributeDescription2[] GetAttributesDescription2(params IAttributeDescriptionHolder[] attributes)
		{
			if (attributes == null)
				return null;

			if (attributes.Length == 0)
				return new AttributeDescription2[0];

			var attribOIDs = new OID[attributes.Length];
			for (int i = 0; i < attributes.Length; i++)
				attribOIDs[i] = attributes[i].AttributeDescription.AttributeOID;
			return GetAttributesDescription2(attribOIDs);
		}

		public AttributeDescription2[] GetAttributesDescription2(params OID[] attributeOIDs)
		{
			// Unlike the holder overload, an empty array returns null here.
			if (attributeOIDs == null || attributeOIDs.Length < 1)
				return null;

			// One request reads all ten properties for every attribute, indexed as in
			// _PropertyTags.
			var props = Session.GetObjectsProperties(attributeOIDs, _PropertyTags);
			var result = new List<AttributeDescription2>();
			var ret = new Dictionary<OID, System.Collections.Generic.List<AttributeDescription2>>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			for (int i = 0; i < attributeOIDs.Length; i++)
			{
				var attrDesc = new AttributeDescription2();
				if (props[i][0].Exists)
					attrDesc.Hidden = props[i][0].Property.GetbVal();

				if (props[i][1].Exists)
					attrDesc.ReadOnly = props[i][1].Property.GetbVal();
				if (props[i][2].Exists)
					attrDesc.ValueRequired = props[i][2].Property.GetbVal();
				if (props[i][3].Exists)
				{
					// ret maps each actor to every description that lists it. Example: d1 with
					// actors [R, U] and d2 with [R] give R→{d1, d2} and U→{d1}.
					var actors = props[i][3].Property.GetMVoidVal();
					if (actors != null && actors.Length != 0)
					{
						for (int j = 0; j < actors.Length; j++)
						{
							List<AttributeDescription2> attrActors;
							if (!ret.TryGetValue(actors[j], out attrActors))
							{
								attrActors = new List<AttributeDescription2>();
								ret.Add(actors[j], attrActors);
							}
							attrActors.Add(attrDesc);
						}
					}
				}
				if (props[i][4].Exists)
					attrDesc.CurrencySymbol = props[i][4].Property.GetstrVal();
				// Min, max and decimal places become null when absent, and the two flags become
				// false. The other properties keep the defaults of the new description.
				if (props[i][5].Exists)
					attrDesc.Minimum = props[i][5].Property.GetdblVal();
				else
					attrDesc.Minimum = null;
				if (props[i][6].Exists)
					attrDesc.Maximum = props[i][6].Property.GetdblVal();
				else
					attrDesc.Maximum = null;
				if (props[i][7].Exists)
					attrDesc.NumberOfDecimalPlaces = props[i][7].Property.GetlVal();
				else
					attrDesc.NumberOfDecimalPlaces = null;
				if (props[i][8].Exists)
					attrDesc.ShowObjectModelForm = props[i][8].Property.GetbVal();
				else
					attrDesc.ShowObjectModelForm = false;
				if (props[i][9].Exists)
					attrDesc.LinksExists = props[i][9].Property.GetbVal();
				else
					attrDesc.LinksExists = false;
				result.Add(attrDesc);
			}
			var actorIds = Sets.GetKeyArray<OID, List<AttributeDescription2>>(ret);

			if (actorIds != null && actorIds.Length != 0)
			{
				// All distinct actors are expanded to users in one call, and the answers are taken
				// as parallel to actorIds.
				var uIds = Session.AccessControlManager.SplitActorsToUsers(actorIds);
				for (int i = 0; i < actorIds.Length; i++)
				{
					List<AttributeDescription2> attrs;
					if (ret.TryGetValue(actorIds[i], out attrs))
						foreach (var attr in attrs)
							attr.AppendUsersThatCanModify(uIds[i]);
				}
			}

			return result.ToArray();
		}
		#endregion

		#region ISupportCategoriesDescriptionInvalidateCache Members

		/// <summary>
		/// An empty or null argument means every cached category. The attribute entries of each
		/// cached holder are dropped, the categories are refetched without base substitution, and
		/// the UI is refreshed when a created window form exists.
		/// </summary>
		public void InvalidateCache(params OID[] categoryOIDs)
		{
			if (categoryOIDs == null || categoryOIDs.Length == 0)
			{
				lock (_CategoryDescriptions)
					categoryOIDs = Sets.GetKeyArray<OID, CategoryDescriptionHolder>(_CategoryDescriptions);
				if (categoryOIDs == null || categoryOIDs.Length == 0)
					return;
			}
			lock (_CategoryDescriptions)
			{
				foreach (var coid in categoryOIDs)
				{
					CategoryDescriptionHolder tmpHolder;
					if (_CategoryDescriptions.TryGetValue(coid, out tmpHolder) && tmpHolder != null)
					{
						var closeAttributes = tmpHolder.CloseAttributes;
						lock (_AttributeDescriptions)
						{
							foreach (var attr in closeAttributes)
								_AttributeDescriptions.Remove(attr.AttributeDescription.AttributeOID);
						}
					}
				}
			}

			// Called outside the lock taken above; the method takes the lock itself after
			// fetching.
			_UpdateInCacheAndGetCategoryDescription(categoryOIDs, false);

			if (Session.ViewSite == null)
				return;

			var formWindow = Session.ViewSite.ContextForm as IWindowForm;
			if (formWindow != null && formWindow.Form.Created)
				SynchronizeInvoker.Invoke(formWindow.Form,
				  new SynchronizeInvoker.VoidInvoker(() =>
				  {
					  IconManager.ReloadIcon(Session, categoryOIDs);
					  var br = Session.ViewSite.ContextForm as IBrowserForm;
					  if (br != null)
						  _InvalidateAll(br.Form);
				  }
			  )
			  );
		}

		/// <summary>
		/// Recurses through the whole control tree. Update paints synchronously after Invalidate,
		/// so each control is redrawn immediately rather than when the message queue is next
		/// processed.
		/// </summary>
		private void _InvalidateAll(System.Windows.Forms.Control form)
		{
			if (form == null)
				return;


			form.Invalidate();
			form.Update();

			if (form.Controls == null)
				return;
			foreach (Control c in form.Controls)
				_InvalidateAll(c);
		}

		#endregion

		#region IInfoManagerSupport Members

		public IInfoManagerProvider InfoManagerProvider
		{
			get
			{
				// Read from the session on every access rather than stored.
				return Session.InfoManagerProvider;
			}
		}
		#endregion
	}
}
