/*
 * Manages categories and their attributes, which are stored as child objects of one categories
 * storage object: it reads, creates, changes and removes them, and it answers whether objects
 * belong to or inherit from a category. Reads go through the object data provider inside a read
 * TransactionLocker. Writes take a write locker, commit it, and in most cases then invalidate all
 * categories controller caches so that later reads reload fresh data. Many public members first
 * ask CategoriesController.IsNullOrCacheDisabled. When no cache is usable they call a Real/Really
 * variant that queries storage; otherwise they serve cached entries, load only the misses and
 * store those back. Cached category descriptions then pass an access-rights filter, and attribute
 * lookups that include parents keep, per unique name or property id, the attribute of the nearest
 * category in the hierarchy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DS;
using DSDOC = Dravodor.JalmeZo.ApplicationServer;
using OIDsHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Deployer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
	/// <summary>
	/// Provide functions for access to categories and attributes.
	/// </summary>
	internal class CategoriesManager : DisposableMarshalByRefObject, IManager, ICategoriesManagerInternal
	{
        /// <summary>
        /// Localization manager; in this class it is only handed to each new deployer built by
        /// _CreateDeployer.
        /// </summary>
        private readonly Localization.IManager _LocalizationManager;
        /// <summary>
        /// Object data layer behind almost every read and write here: property get/set, child and
        /// parent queries, object creation and removal, and access checks through its
        /// AccessControlManager.
        /// </summary>
        private readonly IObjectDataManager _ObjectsProvider;
        /// <summary>
        /// Connection that every TransactionLocker is opened on; role switches for administrator or
        /// neutral-user reads are also entered and left on it.
        /// </summary>
        private readonly IUserConnection _UserConnection;
        /// <summary>
        /// Holds the cached category data, inheritance answers and the reserved attribute property
        /// id pool. The constructor rejects null, yet IsNullOrCacheDisabled can still report the
        /// cache as off, and then the uncached storage paths are used.
        /// </summary>
        private readonly ICategoriesController _CategoriesController;
        /// <summary>
        /// Only passed to CategoryCacheHelper when cached category descriptions have misses to
        /// load.
        /// </summary>
        private ISessionFactory _SessionFactory;

        /// <summary>
        /// All five dependencies are mandatory; each null argument raises ArgumentNullException
        /// carrying that parameter's name, so a manager never exists with a missing collaborator.
        /// </summary>
        public CategoriesManager(IUserConnection userConnection
            , IObjectDataManager objectsProvider
            , ICategoriesController categoriesController
            , Localization.IManager localizationManager
            , ISessionFactory sessionFactory)
        {
            _UserConnection = userConnection ??
                throw new ArgumentNullException("userConnection");
            _ObjectsProvider = objectsProvider ??
                throw new ArgumentNullException("objectsProvider");
            _CategoriesController = categoriesController ??
                throw new ArgumentNullException("categoriesController");
            _LocalizationManager = localizationManager ??
                throw new ArgumentNullException("localizationManager");
            _SessionFactory = sessionFactory ??
                throw new ArgumentNullException("sessionFactory");
        }

        /// <summary>
		/// Gets the connection of the manager.
		/// </summary>
		public IUserConnection CategoriesManagerInternalConnection
		{
			get
			{
				return _UserConnection;
			}
		}

        /// <summary>
        /// Returns the attributes of one category that pass the given restriction, optionally
        /// together with those of all its ancestors. The ancestors come from ParentCategories with
        /// the last GetChildren flag false; the same flag is what GetParentCategories passes as
        /// onlyCloseCategories, so false yields the whole parent tree rather than only direct
        /// parents. Unlike _InternalGetAttributes, no duplicate removal by name or property id is
        /// done here.
        /// </summary>
        private OID[] _GetAllAttributes(OID categoryOID,
            TableRestriction restriction,
            bool includeParentCategories)
		{
			using (new TransactionLocker(_UserConnection, LockType.Read))
			{
				OID[] parentCategories = null;
				if (includeParentCategories)
				{
					parentCategories = _ObjectsProvider.GetChildren(
						new OID[] {categoryOID}, new TPropertyTag[] {PropertyTags.ParentCategories},
						new TableRestriction(), false);
				}
				// The array is one slot larger than the parent list so the category itself fits in
				// the last slot even when parents were not requested (null) or none exist; parents
				// {P1,P2} give the query set {P1,P2,C}.
				OID[] resultCategories = new OID[parentCategories == null ? 1 : 
					parentCategories.Length + 1];
				if (parentCategories != null && parentCategories.Length > 0)
				{
					parentCategories.CopyTo(resultCategories, 0);
				}
				resultCategories[resultCategories.Length - 1] = categoryOID;
				// One GetChildren call over the combined set applies the same restriction to the
				// attributes of the category and of every ancestor.
				return _ObjectsProvider.GetChildren(resultCategories, 
					new TPropertyTag[] {PropertyTags.AttributesContainer}, restriction);
			}
		}

        /// <summary>
        /// Pass-through kept so that callers with separate restrictions for the category and for
        /// its parents share one entry point.
        /// </summary>
        private OID[] _GetAttributes(OID[] categoriesOIDs,
            TableRestriction restrictionForCategory,
            TableRestriction restrictionForParentCategories,
            bool includeParentCategories)
        {
            return _InternalGetAttributes(categoriesOIDs,
                restrictionForCategory,
                restrictionForParentCategories,
                includeParentCategories);
        }

        /// <summary>
        /// Gathers attributes of the requested categories. Without parents, only attributes whose
        /// ParentObjectOID is one of categoryOIDs are returned. With parents, own attributes are
        /// united with parent attributes that match restrictionForParentCategories. Then one
        /// attribute is kept per unique name, also matching on property id, and the one from the
        /// category closest to the requested ones wins. The result order follows dictionary
        /// enumeration, not input order.
        /// </summary>
        private OID[] _InternalGetAttributes(OID[] categoryOIDs,
            TableRestriction restrictionForCategory,
            TableRestriction restrictionForParentCategories,
            bool includeParentCategories)
        {
            using (new TransactionLocker(_UserConnection, LockType.Read))
            {
                // Without parents, the caller's restriction is combined by AND with a
                // ParentObjectOID check. The returned attributes are therefore those directly
                // owned by the requested categories, even if the container query could reach
                // others.
                if (!includeParentCategories)
                {
                    PropertyRestriction protectObjectRestriction = new PropertyRestriction();
                    protectObjectRestriction.PropertyTag = DSDOC.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID;
                    protectObjectRestriction.PropertyValue.PropertyTag = DSDOC.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID;
                    protectObjectRestriction.PropertyValue.PropertyTag.Type = DS.ptmvOID.ConstVal;
                    // The multi-valued OID value carries the whole requested category array, so
                    // one restriction covers every requested category.
                    protectObjectRestriction.PropertyValue.Value.SetMVoidVal(categoryOIDs);
                    protectObjectRestriction.relop = DS.relopEQ.ConstVal;
                    // The property restriction is wrapped in its own TableRestriction so it can
                    // sit beside the caller's restriction inside the AND node built next.
                    TableRestriction protectObjectRestrictionEx = new TableRestriction()
                    {
                        RestrictionType = 4,
                        Restriction = new object[] { protectObjectRestriction }
                    };
                    restrictionForCategory = new TableRestriction()
                    {
                        RestrictionType = DS.resAND.ConstVal,
                        Restriction = new object[] { restrictionForCategory, protectObjectRestrictionEx }
                    };
                }
                // Own attributes are read with the (possibly AND-combined) category restriction
                // before the parent branch decides whether more work is needed.
                OID[] attributes = _ObjectsProvider.GetChildren(categoryOIDs,
                    new TPropertyTag[] { PropertyTags.AttributesContainer }, restrictionForCategory);

                if (!includeParentCategories)
                {
                    return attributes;
                }

                // Map from category to container tag to the parent OIDs beneath it, limited by the
                // restriction to objects owned by the categories storage, with unlimited depth.
                var parentCategories = _GetParentCategoriesHierarchically(categoryOIDs);
                Dictionary<OID, int> objectOneRoots = new Dictionary<OID, int>(OIDsHelper.EqualityComparer.Instance);
                Dictionary<OID, object> processedObjects = new Dictionary<OID, object>(OIDsHelper.EqualityComparer.Instance);
                // Assigns a depth to every reachable category: the requested ones get 0, their
                // direct parents 1, grandparents 2, and so on; these depths later decide which
                // duplicate attribute wins.
                _CalculateObjectDeepLevels(parentCategories, objectOneRoots, 0, categoryOIDs, processedObjects);

                for (int i = 0; i < categoryOIDs.Length; i++)
                {
                    // Removing the requested categories leaves only real ancestors. If none
                    // remain, the own attributes already read are the complete answer and no
                    // further queries run.
                    objectOneRoots.Remove(categoryOIDs[i]);
                }
                if (objectOneRoots.Count == 0)
                {
                    return attributes;
                }
                // Ancestor keys are captured before the requested categories are put back at depth
                // 0. parentCategoryOIDs thus holds ancestors only, while objectOneRoots can still
                // rank own attributes above inherited ones.
                var parentCategoryOIDs = objectOneRoots.GetKeyArray();
                for (int i = 0; i < categoryOIDs.Length; i++)
                {
                    objectOneRoots[categoryOIDs[i]] = 0;
                }
                // Parent attributes use restrictionForParentCategories. Callers such as
                // _GetAttributes(OID[], bool) set it to Inheritable equals true, so
                // non-inheritable attributes of ancestors never enter the union.
                var parentCategoryAttributes = _ObjectsProvider.GetChildren(parentCategoryOIDs,
               new TPropertyTag[] { PropertyTags.AttributesContainer }, restrictionForParentCategories);

                // Uniting through a dictionary drops an OID that appears both among own and parent
                // attributes before the properties are fetched.
                var unionAttributes = new Dictionary<OID, object>(attributes.Length + parentCategoryAttributes.Length,
                    OIDsHelper.EqualityComparer.Instance);
                unionAttributes.FillDictionary(attributes as IList<OID>);
                unionAttributes.FillDictionary(parentCategoryAttributes as IList<OID>);

                var attributeUniqueNames = unionAttributes.GetKeyArray();
                // attributeUniqueNames holds attribute OIDs; GetProperties returns one row per OID
                // in that order, with columns unique name, owning object and property id.
                var result = _ObjectsProvider.GetProperties(attributeUniqueNames,
                    new TPropertyTag[] { PropertyTags.UniqueName, DSDOC.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, PropertyTags.PropertyId});
                var count = attributeUniqueNames.Length;
                var uniqueNchherNamesMatrix = new Dictionary<string, TwoValuedClass<OID, int>>(count);
                var indexMatrix = new Dictionary<short, TwoValuedClass<OID, int>>(count);

                for (int i = 0; i < count; i++)
                {
                    // Rows where any of the three columns lacks the expected value type are
                    // skipped, so an attribute missing its name, owner or id never reaches the
                    // result.
                    if (result[i][0].Value.Discriminator != 31 ||
                        result[i][1].Value.Discriminator != DS.ptOID.ConstVal ||
                        result[i][2].Value.Discriminator != DS.ptI2.ConstVal)
                    {
                        continue;
                    }
                    int deepIndex;
                    // An attribute whose owner has no depth belongs to neither a requested
                    // category nor one of its ancestors and is ignored.
                    if (!objectOneRoots.TryGetValue(result[i][1].Value.GetoidVal(), out deepIndex))
                    {
                        continue;
                    }
                    string uniqueName = result[i][0].Value.GetwstrVal();
                    short tagId = result[i][2].Value.GetiVal();
                    TwoValuedClass<OID, int> tagIdByDeepValue;
                    // A clash exists when an earlier attribute has the same unique name or,
                    // failing that, the same property id. Both dictionaries hold the same
                    // TwoValuedClass instance, so updating it updates both views. A strictly
                    // smaller depth replaces the entry, and on equal depth the first one seen
                    // stays. For example, own Title at depth 0 beats parent Title at depth 1 in
                    // either visiting order.
                    if (uniqueNchherNamesMatrix.TryGetValue(uniqueName, out tagIdByDeepValue) ||
                    indexMatrix.TryGetValue(tagId, out tagIdByDeepValue))
                    {
                        if (tagIdByDeepValue.Value2 > deepIndex)
                        {
                            tagIdByDeepValue.Value1 = attributeUniqueNames[i];
                            tagIdByDeepValue.Value2 = deepIndex;
                        }
                    }
                    else
                    {
                        // A new winner is registered under both its name and its id, sharing one
                        // object so that later clashes found through either key change the same
                        // record.
                        indexMatrix[tagId] = uniqueNchherNamesMatrix[uniqueName] = new TwoValuedClass<OID, int>(attributeUniqueNames[i], deepIndex);
                    }
                }
                // The result is read from the name dictionary, so it holds one attribute OID per
                // distinct unique name that survived the depth ranking.
                count = 0;
                var resultArray = new OID[uniqueNchherNamesMatrix.Count];
                foreach (var pair in uniqueNchherNamesMatrix)
                {
                    resultArray[count++] = pair.Value.Value1;
                }

                return resultArray;
            }
        }

        /// <summary>
        /// Depth-first walk that records a depth for each category reached from sourceObjects. The
        /// processed set both stops cycles and fixes each category's depth at its first visit.
        /// Example: C at 0 has parents P1 and P2 at 1, and P1 leads to G at 2; if P2 also leads to
        /// G, G keeps depth 2 because it was already processed.
        /// </summary>
        private void _CalculateObjectDeepLevels(Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> objectOIDs,
            Dictionary<OID, int> deepLevels,
            int sourceDeepLevel,
            IEnumerable<OID> sourceObjects,
            Dictionary<OID, object> processedObjectOIDs
            )
        {
            foreach (var objectOID in sourceObjects)
            {
                if (!processedObjectOIDs.ContainsKey(objectOID))
                {
                    // Marking the category before recursing stops endless recursion when parent
                    // links form a loop.
                    processedObjectOIDs[objectOID] = null;
                    deepLevels[objectOID] = sourceDeepLevel;
                    Dictionary<TPropertyTag, List<OID>> childrenObjects;
                    if (objectOIDs.TryGetValue(objectOID, out childrenObjects))
                    {
                        foreach (var deepLevelPair in childrenObjects)
                        {
                            // Each container tag's list is walked one level deeper; for the caller
                            // in this class only the ParentCategories tag is present.
                            _CalculateObjectDeepLevels(objectOIDs, deepLevels, sourceDeepLevel + 1, deepLevelPair.Value, processedObjectOIDs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the connection for the full parent tree of the given categories, without a depth
        /// limit, restricted to parent objects owned by the categories storage, and keeps the
        /// per-level structure that _CalculateObjectDeepLevels walks.
        /// </summary>
        private Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> _GetParentCategoriesHierarchically(params OID[] categoryOIDs)
        {
            using (var transactionLocker = new TransactionLocker(_UserConnection, LockType.Read))
            {
                return transactionLocker.Connection.GetChildObjectsWithDeepLevel(
                categoryOIDs, new TPropertyTag[] { PropertyTags.ParentCategories },
                new TableRestrictionHelper(4, new PropertyRestrictionHelper(DSDOC.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, Objects.CategoriesStorageOID, DS.relopEQ.ConstVal)).GetTableRestriction(), true, int.MaxValue, null);
            }
        }

        /// <summary>
        /// Returns one unique name per input OID, in input order; an OID with no row, or whose
        /// first property has a different tag, yields an empty string. An empty array is rejected
        /// with ArgumentNullException like null. Used only to build readable error messages.
        /// </summary>
        private string[] _GetUniqueNames(OID[] itemOIDs)
		{
			if (itemOIDs == null || itemOIDs.Length == 0)
				throw new ArgumentNullException("itemOIDs");

			ObjectProperty[][] names = _ObjectsProvider.GetProperties(
				itemOIDs, new TPropertyTag[] {PropertyTags.UniqueName});
			string[] resultNames = new string[itemOIDs.Length];
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i] == null || !PropertyTag.Equals(names[i][0].PropertyTag, PropertyTags.UniqueName))
					resultNames[i] = string.Empty;
				else
					resultNames[i] = names[i][0].Value.GetwstrVal();
			}
			return resultNames;
		}

        /// <summary>
        /// Cached path: fetches the category's own description (parents excluded) with only
        /// attribute names, and searches it. A null description counts as no attribute. Without a
        /// usable cache it reads storage directly.
        /// </summary>
        private bool _IsAttributeExistis(OID categoryOID, string attributeName)
		{
            if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
                return _ReallyIsAttributeExistis(categoryOID, attributeName);

			CategoryDescription categoryDescription = GetCategoryDescriptions(new OID[] {categoryOID},
				CategoryDescription.Fields.None, AttributeDescription.Fields.Name, false)[0];
            if (categoryDescription == null)
                return false;

			return categoryDescription.FindAttribute(attributeName) != null;
		}

        /// <summary>
        /// Reads the category's attribute list, then each attribute's unique name, and compares
        /// case-insensitively with string.Compare. A category without a multi-valued attribute list
        /// reports false rather than throwing.
        /// </summary>
        private bool _ReallyIsAttributeExistis(OID categoryOID, string attributeName)
        {
            if (attributeName == null)
                throw new ArgumentNullException("attributeName");

            ObjectProperty[] attributeProperty = _ObjectsProvider.GetProperties(
                categoryOID, new TPropertyTag[] { PropertyTags.AttributesContainer });
            if (attributeProperty == null ||
                attributeProperty[0].Value.Discriminator != DS.ptmvOID.ConstVal)
            {
                return false;
            }
            OID[] attributeOIDs = attributeProperty[0].Value.GetMVoidVal();
            ObjectProperty[][] attributesUniqueNames = _ObjectsProvider.GetProperties(attributeOIDs,
                new TPropertyTag[] { PropertyTags.UniqueName });
            for (int i = 0; i < attributesUniqueNames.Length; i++)
            {
                if (attributesUniqueNames[i] != null &&
                    attributesUniqueNames[i][0].Value.Discriminator == 31 &&
                    string.Compare(attributeName, attributesUniqueNames[i][0].Value.GetwstrVal(), true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An OID counts as an attribute when its parent's parent is the categories storage,
        /// following attribute, then category, then storage. The check relies on GetParents
        /// returning arrays aligned with the input, and the first failing entry raises
        /// JalmeZoException naming that attribute.
        /// </summary>
        private void _ValidateIsAttributes(OID[] attributeOIDs)
		{
			if (attributeOIDs == null)
				throw new ArgumentNullException("attributeOIDs");

			AccessControl.IManager accessManager = _ObjectsProvider.AccessControlManager;
			OID[] categoryIDs = accessManager.GetParents(attributeOIDs);
			OID[] attributeStroageOIDs = accessManager.GetParents(categoryIDs);

			for (int i = 0; i < attributeStroageOIDs.Length; i++)
			{
                if (!OIDsHelper.Equals(attributeStroageOIDs[i], Schema.Objects.CategoriesStorageOID))
					throw new JalmeZoException(string.Format(Resource.ObjectIsNotBelongToAttributes, 
                        OIDsHelper.ToString(attributeOIDs[i])));
			}
		}

        /// <summary>
        /// Looks the name up through _ReallyFindCategories, which skips the cache, and matches
        /// case-insensitively. With an empty or unspecified categoryOID (creation) any hit is a
        /// clash; when renaming, a hit on the same category is allowed, so keeping one's own name
        /// passes.
        /// </summary>
        private void _ValidateCategoryNotExists(string name, OID categoryOID)
        {
            OID[] foundCategories = _ReallyFindCategories(new string[] { name });
            if (foundCategories != null && foundCategories.Length != 0 && !OIDsHelper.IsEmptyOrUnspecified(foundCategories[0]))
            {
                if (categoryOID.IsEmptyOrUnspecified() || !foundCategories[0].IsEquals(categoryOID))
                {
                    throw new JalmeZoException(string.Format(Resource.CategoryWithNameExists, name));
                }
            }
        }

        /// <summary>
        /// Uniqueness is checked only among the given category's own attributes, through the cached
        /// or direct path of _IsAttributeExistis.
        /// </summary>
        private void _ValidateAttributeNotExists(OID categoryOID, string name)
        {
            if (_IsAttributeExistis(categoryOID, name))
            {
                throw new JalmeZoException(string.Format(Resource.AttributeWithNameExists, name));
            }
        }

        /// <summary>
        /// Attributes whose type, without flags, is not the reference type (the value
        /// ChangeAttribute names referenceProperty) must carry no contained, view or dictionary
        /// category, and each such field raises its own error. A reference attribute without a
        /// contained category gets CategoryObjectOID. The parameter is passed by ref so the
        /// caller's description keeps that default.
        /// </summary>
        private void _ValidateAttributeInfo(ref AttributeDescription attributeInfo)
        {
            if (PropertyTag.TypeRemoveFlags(attributeInfo.Tag.Type) != 3840)
            {
                if (!OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ContainedCategoryOID))
                {
                    throw new JalmeZoException(string.Format(Resource.NotObjectTypeAttributeDefined, attributeInfo.Name));
                }
                if (!OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ViewCategoryOID))
                {
                    throw new JalmeZoException(string.Format(Resource.NotObjectPropertyAttributeDefined, attributeInfo.Name));
                }
                if (!OIDsHelper.IsEmptyOrUnspecified(attributeInfo.DictionaryOID))
                {
                    throw new JalmeZoException(string.Format(Resource.NotObjectTypeAttributeDefinedForDictionaryOID, attributeInfo.Name));
                }
            }
            else if (OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ContainedCategoryOID))
            {
                attributeInfo.ContainedCategoryOID = Schema.Categories.CategoryObjectOID;
            }
        }

        /// <summary>
        /// Validate parents of some category for removing
        /// </summary>
        /// <param name="categoryOID"> The category who parents want to remove</param>
        /// <param name="parentCategoryOIDs"> The category array removing for validate</param>
        private void _ValidateParentsContainsDisplayAttributes(OID categoryOID, OID[] parentCategoryOIDs)
        {
            // Maps every own attribute (not inherited ones) of each parent being removed to that
            // parent's index; when two parents share an attribute the later index wins.
            Dictionary<OID, int> displayAttributes = new Dictionary<OID, int>(OIDsHelper.EqualityComparer.Instance);
            for (int i = 0; i < parentCategoryOIDs.Length; i++)
            {
                //validate removing categories
                OID[] parentAttributes = GetAttributes(parentCategoryOIDs[i], false);
                foreach (OID parentAttribute in parentAttributes)
                {
                    displayAttributes[parentAttribute] = i;
                }
            }
            // Descendants are checked as well because they inherit attributes through this
            // category and may use one of them as display attribute.
            List<OID> affectedCategoriesOIDs = new List<OID>(GetChildCategories(categoryOID, false));
            affectedCategoriesOIDs.Add(categoryOID);
            CategoryDescription[] affectedCategories = GetCategoryDescriptions(affectedCategoriesOIDs.ToArray(),
                CategoryDescription.Fields.DisplayAttributeOID, AttributeDescription.Fields.None, false);
            //we check if removing items is using
            for (int i = 0; i < affectedCategories.Length; i++)
            {
                int attributeParentIndex;
                // The description array is aligned with affectedCategoriesOIDs. A display
                // attribute taken from a parent being removed blocks the operation unless that
                // parent is the category itself.
                if (displayAttributes.TryGetValue(affectedCategories[i].DisplayAttributeOID, out attributeParentIndex) &&
                    !OIDsHelper.Equals(parentCategoryOIDs[attributeParentIndex], categoryOID))
                {
                    throw new JalmeZoException(string.Format(Resource.ParentCategoryNotRemoved,
                        OIDsHelper.ToString(parentCategoryOIDs[attributeParentIndex]),
                        OIDsHelper.ToString(affectedCategoriesOIDs[i])));
                }
            }
        }

        /// <summary>
        /// Raw list of every category OID under the categories storage, with no access filtering; a
        /// missing or non-multi-valued container yields an empty array.
        /// </summary>
        private OID[] _RealCategories
        {
            get
            {
                ObjectProperty[] categoriesProperty = 
                    _ObjectsProvider.GetProperties(Objects.CategoriesStorageOID, 
                                        new TPropertyTag[] { PropertyTags.CategoriesContainer });
                if (categoriesProperty == null || categoriesProperty[0].Value.Discriminator != DS.ptmvOID.ConstVal)
                {
                    return new OID[0];
                }
                return  categoriesProperty[0].Value.GetMVoidVal();
            }
        }

        /// <summary>
        /// Get all categories.
        /// </summary>
        public OID[] Categories
        {
            // Takes the unfiltered list from the cache, or reads it from storage and stores it
            // there on a miss, then keeps only categories the caller may read. The cache therefore
            // holds the full list, and each caller sees its own filtered view.
            get
            {
                OID[] categories;

                if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
                    categories = _RealCategories;
               else
                {
                    categories = _CategoriesController.GetCachedCategoryOIDs();
                    if (categories == null)
                    {
                        categories = _RealCategories;
                        _CategoriesController.StoreCategoryOIDsInCache(categories);
                    }
                }

                List<OID> resultCategories = new List<OID>();
                // CanIReadObjects returns one flag per input position, so the filtered list keeps
                // the original order.
                bool[] isReadableObjects = _ObjectsProvider.AccessControlManager.CanIReadObjects(categories);
                for (int i = 0; i < isReadableObjects.Length; ++i)
                {
                    if (isReadableObjects[i])
                    {
                        resultCategories.Add(categories[i]);
                    }
                }
                return resultCategories.ToArray();
            }
        }

        /// <summary>
        /// Returns attributes oids for all categories.
        /// </summary>
        public OID[] Attributes
        {
            // Concatenates the own attribute lists of every readable category without removing
            // duplicates; categories with no multi-valued attribute list add nothing.
            get
            {
                // Ok, slow I hope is not often needed.
                ObjectProperty[][] attributesProperties = _ObjectsProvider.GetProperties(Categories,
                    new TPropertyTag[] { PropertyTags.AttributesContainer });
                List<OID> attributeOIDs = new List<OID>();
                foreach (ObjectProperty[] attributeProperty in attributesProperties)
                {
                    if (attributeProperty != null && attributeProperty[0].Value.Discriminator == DS.ptmvOID.ConstVal)
                    {
                        attributeOIDs.AddRange(attributeProperty[0].Value.GetMVoidVal());
                    }
                }
                return attributeOIDs.ToArray();
            }
        }

		/// <summary>
		/// Get category description.
		/// </summary>
		/// <returns>Returns information about the category, which self defined on categoryOID.</returns>
		/// <param name="categoryOIDs">List of category id.</param>
		/// <param name="fieldsMask">Category information mask.</param>
		/// <param name="attributeFieldsMask">Attribute information mask.</param>
		/// <param name="includeParentCategories">True, if need include fields of parent categories.</param>
        public CategoryDescription[] ReallyGetCategoryDescriptions(OID[] categoryOIDs,
			CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, 
            bool includeParentCategories)
		{
            // Storage path: GetCategoryDescriptionHelper builds the descriptions for the given
            // fields and parent option. No access-rights filter is applied on this path.
            GetCategoryDescriptionHelper helper = new GetCategoryDescriptionHelper(_UserConnection,
                _ObjectsProvider, categoryOIDs, fieldsMask, attributeFieldsMask, includeParentCategories);
            return helper.GetDescriptions(categoryOIDs);
		}

        /// <summary>
        /// Builds a rights-filtered view of category descriptions. Every category, parent and
        /// attribute OID is gathered into one set and checked with a single CanIReadObjects call.
        /// An unreadable category becomes a stub holding only its OID, unreadable parents and
        /// attributes are dropped from a copy, and untouched descriptions are returned as they are.
        /// The input array and its elements are not modified.
        /// </summary>
        private CategoryDescription[] _CheckAccessRightsForCategories(CategoryDescription[] categoryDescriptionsForCheck)
        {
            CategoryDescription[] newDescriptions = new CategoryDescription[categoryDescriptionsForCheck.Length];
            Dictionary<OID, bool> objectOIDs = new Dictionary<OID, bool>(OIDsHelper.EqualityComparer.Instance);
            foreach (var description in categoryDescriptionsForCheck)
            {
                if (description == null)
                {
                    continue;
                }
                // Values start as false only as placeholders; the dictionary acts as a set so that
                // each OID is checked once even when shared by many descriptions.
                objectOIDs[description.CategoryOID] = false;
                if (description.ParentCategoryOIDs != null)
                {
                    foreach (var parrent in description.ParentCategoryOIDs)
                    {
                        objectOIDs[parrent] = false;
                    }
                }
                if (description.Attributes != null)
                {
                    foreach (var attribute in description.Attributes)
                    {
                       objectOIDs[attribute.AttributeOID] = false;
                    }
                }
            }
            OID[] objectOIDArray = objectOIDs.GetKeyArray();
            var rights = _ObjectsProvider.AccessControlManager.CanIReadObjects(objectOIDArray);
            for (int i = 0; i < objectOIDArray.Length; i++)
            {
                // rights is aligned with objectOIDArray, and writing by key turns the set into a
                // lookup from OID to readability.
                objectOIDs[objectOIDArray[i]] = rights[i];
            }

            for (int i = 0; i < categoryDescriptionsForCheck.Length; i++)
            {
                var _OID = categoryDescriptionsForCheck[i].CategoryOID;
                if (!objectOIDs[_OID])
                {
                    newDescriptions[i] = new CategoryDescription() {CategoryOID = _OID};
                    continue;
                }

                if (categoryDescriptionsForCheck[i].ParentCategoryOIDs != null)
                {
                    var parrents = new List<OID>();
                    foreach (var parrent in categoryDescriptionsForCheck[i].ParentCategoryOIDs)
                    {
                        if (objectOIDs[parrent])
                        {
                            parrents.Add(parrent);
                        }
                    }
                    if (parrents.Count != categoryDescriptionsForCheck[i].ParentCategoryOIDs.Length)
                    {
                        // A copy gets the reduced parent list so the input description stays
                        // unchanged. Example: parents {A,B} with B unreadable give a copy with
                        // {A}.
                        newDescriptions[i] = new CategoryDescription(categoryDescriptionsForCheck[i])
                                                 {
                                                     ParentCategoryOIDs = parrents.ToArray()
                                                 };
                    }

                }
                if (categoryDescriptionsForCheck[i].Attributes != null)
                {
                    var attributeDescriptions = new List<AttributeDescription>();
                    foreach (var attribute in categoryDescriptionsForCheck[i].Attributes)
                    {
                        if (objectOIDs[attribute.AttributeOID])
                        {
                            attributeDescriptions.Add(attribute);
                        }
                    }
                    if (categoryDescriptionsForCheck[i].Attributes.Length 
                        != attributeDescriptions.Count)
                    {
                        // Reuses the copy already made for the parent filter so that both
                        // reductions land on one new description.
                        if (newDescriptions[i] == null)
                        {
                            newDescriptions[i] =
                               new CategoryDescription(categoryDescriptionsForCheck[i])
                        ;
                        }
                        newDescriptions[i].Attributes = attributeDescriptions.ToArray();
                    }
                }
                if (newDescriptions[i] == null)
                {
                    newDescriptions[i] = categoryDescriptionsForCheck[i];
                }
            }

            return newDescriptions;
        }

		/// <summary>
		/// Get category descriptions with hash.
		/// </summary>
		/// <param name="categoryOIDs">List of category id.</param>
		/// <param name="hashes">List of hashes for categories.</param>
		/// <returns>Returns categories descriptions with hash.</returns>
		public CategoryDescriptionWithHash[] GetCategoryDescriptionsWithHash(OID[] categoryOIDs, string[] hashes)
		{
			// Loads full descriptions with parents. A slot stays null when the caller's hash
			// equals the current one, so only changed or unhashed categories come back. The hashes
			// array must be at least as long as categoryOIDs.
			if (categoryOIDs == null || hashes == null || categoryOIDs.Length == 0 || hashes.Length == 0)
				throw new ArgumentException();

			CategoryDescriptionWithHash[] result = new CategoryDescriptionWithHash[categoryOIDs.Length];
			CategoryDescription[] categoryDescriptions = GetCategoryDescriptions(
				categoryOIDs, CategoryDescription.Fields.All, 
				AttributeDescription.Fields.All, true);

			for (int i = 0; i < categoryOIDs.Length; i++)
			{
				string hash = hashes[i];
				CategoryDescriptionWithHash newCategory = new CategoryDescriptionWithHash(categoryDescriptions[i]);
				if (hash == null || newCategory.Hash != hash)
				{
					result[i] = newCategory;
				}
			}
			return result;
		}

		/// <summary>
		/// Get category description.
		/// </summary>
		/// <param name="categoryID">Category id.</param>
		/// <param name="fieldsMask">Category information mask.</param>
		/// <param name="attributeFieldsMask">Attribute information mask.</param>
		/// <param name="includeParentCategories">True, if need include fields of parent categories.</param>
		/// <returns>Returns information about the category, which self defined on categoryOID.</returns>
		public CategoryDescription GetCategoryDescription(OID categoryID,
			CategoryDescription.Fields fieldsMask,
			AttributeDescription.Fields attributeFieldsMask, 
			bool includeParentCategories)
		{
			// Single-OID convenience; it follows the same cached or storage path and returns the
			// first element.
			return GetCategoryDescriptions(new OID[] {categoryID},
				fieldsMask, attributeFieldsMask, includeParentCategories)[0];
		}

		/// <summary>
		/// Get category descriptions.
		/// </summary>
		/// <param name="categoryOIDs">Array of category oids.</param>
		/// <param name="fieldsMask">Category information mask.</param>
		/// <param name="attributeFieldsMask">Attribute information mask.</param>
		/// <param name="includeParentCategories">True, if need include fields of parent categories.</param>
		/// <returns>Returns information about the categories, which self defined on categoryOIDs.</returns>
		public CategoryDescription[] GetCategoryDescriptions(OID[] categoryOIDs,
			CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories)
		{
			// With a usable cache, each hit is reduced to the requested fields and each miss is
			// recorded by index on the cache helper. Load then fills the missing slots in place,
			// and the whole array finally passes the access-rights filter. Without a cache the
			// storage path is used directly.
			if (categoryOIDs == null)
                throw new ArgumentNullException("categoryOIDs");

            if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
                return ReallyGetCategoryDescriptions(categoryOIDs, fieldsMask, attributeFieldsMask, includeParentCategories);
            else
            {
                var cacheHelper = new CategoryCacheHelper(categoryOIDs, _CategoriesController, _SessionFactory);
                int count = categoryOIDs.Length;
                int index = 0;
                CategoryDescription[] categoryDescriptions = new CategoryDescription[count];

                for (; index < count; ++index)
                {
                    // if catched try apply mask
                    if (_CategoriesController.TryGetCachedCategoryDescription(categoryOIDs[index],
                        includeParentCategories, out categoryDescriptions[index]))
                    {
                        // ApplyFieldMask gives the caller only the requested category and
                        // attribute fields, and its result replaces the slot that held the cached
                        // description.
                        categoryDescriptions[index] = categoryDescriptions[index].ApplyFieldMask(fieldsMask, attributeFieldsMask);
                    }
                    else
                    // else category must load later;
                    {
                        cacheHelper.AddCategoryIndexToLoad(index);
                    }
                }
                // Load categories that aren't in cache.
                cacheHelper.Load(includeParentCategories, fieldsMask, attributeFieldsMask, categoryDescriptions);
                //Check access rights for categories
                categoryDescriptions =  _CheckAccessRightsForCategories(categoryDescriptions);
                return categoryDescriptions;
            }
        }

        /// <summary>
        /// Get category descriptions by objectOIDs.
        /// </summary>
        /// <param name="objectOIDs">List of object id.</param>
        /// <param name="fieldsMask">Fields mask.</param>
        /// <param name="attributeFieldsMask">Attart attribute fields mask.</param>
        /// <param name="includeParentCategories"> True if includs attributes for categories parents </param>
        /// <returns>Array of categories Information objects with objectOIDs</returns>
        public CategoryDescriptionForObjects[] GetCategoryDescriptionForObjects(OID[] objectOIDs,
            CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask,
			bool includeParentCategories)
        {
            // Groups objects by category so that each distinct category description is returned
            // once with the objects that have it. The category descriptions must be aligned with
            // objectOIDs, one per object. Example: o1 and o2 in C1 and o3 in C2 give two entries;
            // group order follows dictionary enumeration.
            CategoryDescription[] categoryDescriptions = GetObjectsCategoryDescription(objectOIDs, 
                fieldsMask, attributeFieldsMask, includeParentCategories);

            Dictionary<OID, _OIDsListAndCategoryDescription> objectsLists = new Dictionary<OID, _OIDsListAndCategoryDescription>(categoryDescriptions.Length, OIDsHelper.EqualityComparer.Instance);
            for (int i = 0; i < categoryDescriptions.Length; i++)
            {
                var categoryDescription = categoryDescriptions[i];
                OID oid = categoryDescription.CategoryOID;
                _OIDsListAndCategoryDescription objectsList;
                if (!objectsLists.TryGetValue(oid, out objectsList))
                {
                    objectsList = new _OIDsListAndCategoryDescription()
                    {
                        CategoryDescription = categoryDescription,
                        OIDs = new List<OID>(objectOIDs.Length)
                    };
                    objectsLists.Add(oid, objectsList);
                }
                objectsList.OIDs.Add(objectOIDs[i]);
            }
            var result = new CategoryDescriptionForObjects[objectsLists.Count];
            int index = 0;
            foreach (var objectsItem in objectsLists)
            {
                result[index++] = new CategoryDescriptionForObjects(
                    objectsItem.Value.OIDs.ToArray()
                    , objectsItem.Value.CategoryDescription
                    );
            }
            return result;
        }

		/// <summary>
		/// Returns an array of parent categories.
		/// </summary>
		/// <param name="categoryOID">Category id.</param>
		/// <param name="onlyCloseCategories">True, if need returns value only about direct parent categories.
		/// False, if need return tree of parent categories.</param>
		/// <returns>Returns an array of parent categories.</returns>
		public OID[] GetParentCategories(OID categoryOID, bool onlyCloseCategories)
		{
            // The cache returns null on a miss; the answer is then read from storage, and this
            // method does not store it back.
            if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
                return _RealyGetParentCategories(categoryOID, onlyCloseCategories);

            OID[] parentCategoryOIDs = _CategoriesController.GetParentCategories(categoryOID,
                onlyCloseCategories);
            if (parentCategoryOIDs != null)
                return parentCategoryOIDs;

            return _RealyGetParentCategories(categoryOID, onlyCloseCategories);
        }

        private OID[] _RealyGetParentCategories(OID categoryOID, bool onlyCloseCategories)
        {
            // onlyCloseCategories becomes GetChildren's last flag, switching between direct
            // parents and the full ancestor tree.
            return _ObjectsProvider.GetChildren(new OID[] { categoryOID },
                new TPropertyTag[] { PropertyTags.ParentCategories }, new TableRestriction(), onlyCloseCategories);
        }

        /// <summary>
        /// Get close parent categories for some set of categories
        /// </summary>
        /// <param name="categoryOIDs"> </param>
        /// <returns></returns>
        public OID[][] GetCloseParentCategories(params OID[] categoryOIDs)
        {
            // Returns direct parents per category, aligned with the input, with an empty array for
            // a category without parents. The first child group of each GetChildren entry is taken
            // as the ParentCategories group, the only tag requested.
            if (categoryOIDs == null)
            {
                throw new ArgumentNullException("categoryOIDs");
            }
            if (categoryOIDs.Length == 0)
            {
                return new OID[0][];
            }
            ParentAndChildren[] parantCategories = _ObjectsProvider.GetChildren(categoryOIDs,
            new TPropertyTag[] { PropertyTags.ParentCategories }, true);
            OID[][] closeParentCategories = new OID[categoryOIDs.Length][];
            for (int i = 0; i < parantCategories.Length; i++)
            {
                if (parantCategories[i].Children == null 
                    || parantCategories[i].Children.Length == 0
                    || parantCategories[i].Children[0].OIDs == null)
                {
                    closeParentCategories[i] = new OID[0];
                }
                else
                {
                    closeParentCategories[i] = parantCategories[i].Children[0].OIDs;
                }
            }
            return closeParentCategories;
        }

		/// <summary>
		/// Returns an array of child categories.
		/// </summary>
		/// <param name="categoryOID">id of parent category.</param>
		/// <param name="onlyCloseCategories">True, if need return array only with close categories.
		/// False, if need return array with all categories.</param>
		/// <returns>Returns an array of child categories.</returns>
		public OID[] GetChildCategories(OID categoryOID, bool onlyCloseCategories)
		{
			// Children are found in reverse: GetParents on ParentCategories returns the categories
			// that list this one as a parent, either only direct ones or the whole subtree.
			return _ObjectsProvider.GetParents(new OID[] {categoryOID},
				new TPropertyTag[] {PropertyTags.ParentCategories}, new TableRestriction(), onlyCloseCategories, true);
		}

		/// <summary>
		/// Get attributes for some category.
		/// </summary>
		/// <param name="categoryOID">Category id.</param>
		/// <param name="includeParentCategories">True, if need return parent attributes.</param>
		/// <returns>Returns an array of categories ids that have parent - categoryOID.</returns>
		public OID[] GetAttributes(OID categoryOID, bool includeParentCategories)
		{
            // Own attributes come back unrestricted, while parent attributes are limited to
            // inheritable ones, after the name and property-id ranking of _InternalGetAttributes.
            return _GetAttributes(new OID[] { categoryOID }, includeParentCategories);
		}

		private OID[] _GetAttributes(OID[] categoryOID, bool includeParentCategories)
		{
			// The parent restriction is Inheritable equals true; the category restriction is left
			// empty so none of the requested categories' own attributes are excluded.
			TableRestrictionHelper trh = new TableRestrictionHelper(4,
				new PropertyRestrictionHelper(PropertyTags.Inheritable, true, DS.relopEQ.ConstVal));

            return _GetAttributes(categoryOID, new TableRestriction(), trh.GetTableRestriction(), includeParentCategories);
		}

		/// <summary>
		///  Get simple attributes array for some category and its parents.
		/// </summary>
		/// <param name="categoryOID">Category id.</param>
		/// <param name="includeParentCategories">True, if need return parent categories attributes.</param>
		/// <returns>Returns the array of categories ids that have no referenсe to contained category.</returns>
		public OID[] GetSimpleAttributes(OID categoryOID, bool includeParentCategories)
		{
			// trh1 selects attributes with no ContainedCategory property, and is used alone for
			// the category's own attributes. trh2 adds Inheritable equals true for those taken
			// from parents.
			TableRestrictionHelper trh1 = new TableRestrictionHelper(DS.resNOT.ConstVal,
				new TableRestrictionHelper(8,
					new ExistRestrictionHelper(PropertyTags.ContainedCategory)));

			TableRestrictionHelper trh2 = new TableRestrictionHelper(DS.resAND.ConstVal,
				new TableRestrictionHelper(4,
				new PropertyRestrictionHelper(PropertyTags.Inheritable, true, DS.relopEQ.ConstVal)), trh1);

            return _GetAttributes(new OID[] { categoryOID }, trh1.GetTableRestriction(), trh2.GetTableRestriction(), 
                includeParentCategories);
		}

		/// <summary>
		/// Get objective attributes array for some category and its parents.
		/// </summary>
		/// <param name="categoryOID">Category id.</param>
		/// <param name="includeParentCategories">True, if need return parent categories attributes.</param>
		/// <returns>Returns the array of categories ids that have referenсe to contained category.</returns>
		public OID[] GetObjectiveAttributes(OID categoryOID, bool includeParentCategories)
		{
			// The reverse of GetSimpleAttributes: trh1 requires a ContainedCategory property, and
			// for parents trh2 also requires Inheritable equals true.
			TableRestrictionHelper trh1 = new TableRestrictionHelper(8,
				new ExistRestrictionHelper(PropertyTags.ContainedCategory));

			TableRestrictionHelper trh2 = new TableRestrictionHelper(DS.resAND.ConstVal,
				new TableRestrictionHelper(4,
				new PropertyRestrictionHelper(PropertyTags.Inheritable, true, DS.relopEQ.ConstVal)), trh1);

            return _GetAttributes(new OID[] { categoryOID }, trh1.GetTableRestriction(),
                trh2.GetTableRestriction(), includeParentCategories);
		}

        /// <summary>
        /// Reads attribute descriptions straight from storage with only the requested columns. An
        /// empty or null input throws, and a None mask returns an array of nulls without touching
        /// storage.
        /// </summary>
        private AttributeDescription[] _ReallyGetAttributeDescriptions(OID[] attributeOIDs,
            AttributeDescription.Fields attributeFieldsMask)
        {
            if (attributeOIDs == null || attributeOIDs.Length == 0)
                throw new ArgumentException("attributeOIDs null or empty", "attributeOIDs");

            if (attributeFieldsMask == AttributeDescription.Fields.None)
                return new AttributeDescription[attributeOIDs.Length];

            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Read))
            {
                const int displayNameIndex = 0;
                const int nameIndex = 1;
                const int inheritableIndex = 2;
                const int tagIdIndex = 3;
                const int tagTypeIndex = 4;
                const int containedCategoryIndex = 5;
                const int viewCategoryIndex = 6;
                const int dictionaryIndex = 7;
                const int descriptionIndex = 8;
                const int formatIndex = 9;
                const int categoryIndex = 10;

                AttributeDescription[] attributeInfos = new AttributeDescription[attributeOIDs.Length];
                List<TPropertyTag> attributeTags = new List<TPropertyTag>();

                // One slot per field constant, initialised to -1 for "not requested". Each
                // requested field gets its column in the property query. Example: mask Name|Tag
                // gives columns [UniqueName, PropertyId, PropertyType], so nameIndex maps to 0,
                // tagIdIndex to 1 and tagTypeIndex to 2.
                int[] requestedFieldsIndexes = new int[11];

                for (int i = 0; i < requestedFieldsIndexes.Length; i++)
                {
                    requestedFieldsIndexes[i] = -1;
                }
                if ((attributeFieldsMask & AttributeDescription.Fields.DisplayName) != 0)
                {
                    requestedFieldsIndexes[displayNameIndex] = attributeTags.Count;
                    attributeTags.Add(DSDOC.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                }
                if ((attributeFieldsMask & AttributeDescription.Fields.Name) != 0)
                {
                    requestedFieldsIndexes[nameIndex] = attributeTags.Count;
                    attributeTags.Add(PropertyTags.UniqueName);
                }
                if ((attributeFieldsMask & AttributeDescription.Fields.Inheritable) != 0)
                {
                    requestedFieldsIndexes[inheritableIndex] = attributeTags.Count;
                    attributeTags.Add(PropertyTags.Inheritable);
                }
                if ((attributeFieldsMask & AttributeDescription.Fields.Tag) != 0)
                {
                    requestedFieldsIndexes[tagIdIndex] = attributeTags.Count;
                    attributeTags.Add(PropertyTags.PropertyId);
                    // The Tag field needs two columns, id and type, so two indexes are assigned in
                    // one step.
                    requestedFieldsIndexes[tagTypeIndex] = attributeTags.Count;
                    attributeTags.Add(PropertyTags.PropertyType);
                }
                if ((attributeFieldsMask & AttributeDescription.Fields.ContainedCategoryOID) != 0)
                {
                    requestedFieldsIndexes[containedCategoryIndex] =
                        attributeTags.Count;
                    attributeTags.Add(PropertyTags.ContainedCategory);
                }
                if ((attributeFieldsMask & AttributeDescription.Fields.ViewCategoryOID) != 0)
                {
                    requestedFieldsIndexes[viewCategoryIndex] = attributeTags.Count;
                    attributeTags.Add(PropertyTags.ViewCategory);
                }
                if ((attributeFieldsMask & AttributeDescription.Fields.DictionaryOID) != 0)
                {
                    requestedFieldsIndexes[dictionaryIndex] = attributeTags.Count;
                    attributeTags.Add(PropertyTags.Dictionary);
                }
                if ((attributeFieldsMask & AttributeDescription.Fields.Description) != 0)
                {
                    requestedFieldsIndexes[descriptionIndex] = attributeTags.Count;
                    attributeTags.Add(DSDOC.ObjectDataManagment.Schema.PropertyTags.Description);
                }
                if ((attributeFieldsMask & AttributeDescription.Fields.Format) != 0)
                {
                    requestedFieldsIndexes[formatIndex] = attributeTags.Count;
                    attributeTags.Add(PropertyTags.Format);
                }

                if ((attributeFieldsMask & AttributeDescription.Fields.AttributeCategoryOID) != 0)
                {
                    requestedFieldsIndexes[categoryIndex] = attributeTags.Count;
                    attributeTags.Add(DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
                }

                ObjectProperty[][] attributeProperties = _ObjectsProvider.GetProperties(attributeOIDs, attributeTags.ToArray());
                AccessControl.IManager accessManager = _ObjectsProvider.AccessControlManager;
                // Owner and owner's owner are fetched so that only OIDs whose grandparent is the
                // categories storage are described. Any other OID, or one without a property row,
                // gets UnspecifiedObjectOID as AttributeOID, and ChangeAttribute relies on that
                // marker.
                OID[] categoryOIDs = accessManager.GetParents(attributeOIDs);
                OID[] attributeStroageOIDs = accessManager.GetParents(categoryOIDs);

                for (int attributeIndex = 0; attributeIndex < attributeProperties.Length; attributeIndex++)
                {
                    attributeInfos[attributeIndex] = new AttributeDescription();
                    if (attributeProperties[attributeIndex] == null ||
                        !OIDsHelper.Equals(attributeStroageOIDs[attributeIndex],
                        Schema.Objects.CategoriesStorageOID))
                    {
                        attributeInfos[attributeIndex].AttributeOID = DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                        continue;
                    }
                    attributeInfos[attributeIndex].AttributeOID = attributeOIDs[attributeIndex];
                    attributeInfos[attributeIndex].ParentCategoryOID = categoryOIDs[attributeIndex];

                    // A requested column is read only when its returned tag type is not 10;
                    // otherwise the field keeps its default value.
                    if (requestedFieldsIndexes[displayNameIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[displayNameIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].DisplayName = attributeProperties[attributeIndex][requestedFieldsIndexes[displayNameIndex]].Value.GetstrVal();
                    }
                    if (requestedFieldsIndexes[nameIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[nameIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].Name = attributeProperties[attributeIndex][requestedFieldsIndexes[nameIndex]].Value.GetwstrVal();
                    }
                    if (requestedFieldsIndexes[inheritableIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[inheritableIndex]].PropertyTag.Type != 10)
                    {
                        // The stored boolean is turned into Inherited or NotInherited. Fields that
                        // were not read keep the class default, which callers such as
                        // ChangeAttribute compare against.
                        attributeInfos[attributeIndex].Inheritable = attributeProperties[attributeIndex][requestedFieldsIndexes[inheritableIndex]].Value.GetbVal() ? InheritanceInfo.Inherited : InheritanceInfo.NotInherited;
                    }
                    if (requestedFieldsIndexes[tagIdIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[tagIdIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].Tag.Id = attributeProperties[attributeIndex][requestedFieldsIndexes[tagIdIndex]].Value.GetiVal();
                    }
                    if (requestedFieldsIndexes[tagTypeIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[tagTypeIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].Tag.Type = attributeProperties[attributeIndex][requestedFieldsIndexes[tagTypeIndex]].Value.GetiVal();
                    }

                    // OID fields fall back to UnspecifiedObjectOID when not requested or not
                    // present, whereas the string fields and Format simply keep their defaults.
                    if (requestedFieldsIndexes[categoryIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[categoryIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].AttributeCategoryOID =
                            attributeProperties[attributeIndex][requestedFieldsIndexes[categoryIndex]].Value.GetoidVal();
                    }
                    else
                    {
                        attributeInfos[attributeIndex].AttributeCategoryOID =
                            DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                    }
                    if (requestedFieldsIndexes[containedCategoryIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[containedCategoryIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].ContainedCategoryOID =
                            attributeProperties[attributeIndex][requestedFieldsIndexes[containedCategoryIndex]].Value.GetoidVal();
                    }
                    else
                    {
                        attributeInfos[attributeIndex].ContainedCategoryOID =
                            DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                    }
                    if (requestedFieldsIndexes[viewCategoryIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[viewCategoryIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].ViewCategoryOID =
                            attributeProperties[attributeIndex][requestedFieldsIndexes[viewCategoryIndex]].Value.GetoidVal();
                    }
                    else
                    {
                        attributeInfos[attributeIndex].ViewCategoryOID =
                            DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                    }
                    if (requestedFieldsIndexes[dictionaryIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[dictionaryIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].DictionaryOID =
                            attributeProperties[attributeIndex][requestedFieldsIndexes[dictionaryIndex]].Value.GetoidVal();
                    }
                    else
                    {
                        attributeInfos[attributeIndex].DictionaryOID =
                            DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                    }
                    if (requestedFieldsIndexes[descriptionIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[descriptionIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].Description = attributeProperties[attributeIndex][requestedFieldsIndexes[descriptionIndex]].Value.GetstrVal();
                    }
                    if (requestedFieldsIndexes[formatIndex] != -1 &&
                        attributeProperties[attributeIndex][requestedFieldsIndexes[formatIndex]].PropertyTag.Type != 10)
                    {
                        attributeInfos[attributeIndex].Format = attributeProperties[attributeIndex][requestedFieldsIndexes[formatIndex]].Value.GetlVal();
                    }
                }
                return attributeInfos;
            }
        }

        /// <summary>
        /// Get categories attributes info.
        /// </summary>
        /// <param name="categoryOIDs">Categories OIDs.</param>
        /// <param name="fields">bitmask of requested fields</param>
        /// <returns>Attributes info.</returns>
        public AttributeDescription[] GetCategoriesAttributeDescriptions(OID[] categoryOIDs,
            AttributeDescription.Fields fields)
        {
            // Empty or null input gives an empty array instead of the exception
            // GetAttributeDescriptions would throw. The attribute set includes inheritable parent
            // attributes after name and property-id ranking.
            if (categoryOIDs == null || categoryOIDs.Length == 0)
            {
                return new AttributeDescription[0];
            }

            OID[] attributeOIDs = _GetAttributes(categoryOIDs, true);
            if (attributeOIDs.Length == 0)
            {
                return new AttributeDescription[0];
            }

            return GetAttributeDescriptions(attributeOIDs, fields);
        }



        /// <summary>
        /// Get attribute's descripton by their oids.
        /// </summary>
        /// <param name="attributeOIDs">List of attribute oids.</param>
        /// <param name="attributeFieldsMask">Atribute fields which will be requested </param>
        /// <returns>Returns array of attributes descriptions.</returns>
        public AttributeDescription[] GetAttributeDescriptions(OID[] attributeOIDs,
            AttributeDescription.Fields attributeFieldsMask)
        {
            // Cached path: hits are reduced to the requested fields. Misses are read once with all
            // fields so that complete entries go into the cache, and each caller then gets a copy
            // reduced to its own mask.
            if (attributeOIDs == null || attributeOIDs.Length == 0)
                throw new ArgumentException("attributeOIDs");

            if (attributeFieldsMask == AttributeDescription.Fields.None)
                return new AttributeDescription[attributeOIDs.Length];

            if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
                return _ReallyGetAttributeDescriptions(attributeOIDs, attributeFieldsMask);
            else
            {
                int queriedAttributesCount = attributeOIDs.Length;
                // Stores the result positions of misses so that the batch read's answers can be
                // placed back in input order.
                var notReadedAttributes = new List<int>(queriedAttributesCount);

                AttributeDescription[] resultAttributeDescriptions = new AttributeDescription[queriedAttributesCount];
                // Find cached attributes descriptions
                for (int i = 0; i < queriedAttributesCount; i++)
                {
                    if(_CategoriesController.TryGetCachedAttributeDescription(attributeOIDs[i],
                        out resultAttributeDescriptions[i]))
                    {
                        resultAttributeDescriptions[i] = resultAttributeDescriptions[i]
                            .ApplyFieldMask(attributeFieldsMask);
                    }
                    else
                    {
                        notReadedAttributes.Add(i);
                    }
                }

                // Read others attibutes that aren't in the cache and store them
                if (notReadedAttributes.Count != 0)
                {
                    OID[] notReadedOIDs = new OID[notReadedAttributes.Count];
                    for (int i = 0; i < notReadedAttributes.Count; ++i)
                    {
                        notReadedOIDs[i] = attributeOIDs[notReadedAttributes[i]];
                    }

                    AttributeDescription[] NotReadedCategoryDescriptions;
                    using (new TransactionLocker(_UserConnection, LockType.Read))
                    {
                        // Reads all fields regardless of the caller's mask, so that a later
                        // request for other fields can be served from the cache.
                        NotReadedCategoryDescriptions = _ReallyGetAttributeDescriptions(notReadedOIDs, AttributeDescription.Fields.All);
                    }
                    for (int i = 0; i < notReadedAttributes.Count; i++)
                    {
                        AttributeDescription AttourDecriptionToSave =
                        NotReadedCategoryDescriptions[i];
                        int arrayIndex =  notReadedAttributes[i];
                        resultAttributeDescriptions[arrayIndex] = 
                            AttourDecriptionToSave.ApplyFieldMask(attributeFieldsMask);
                        // Entries for OIDs that turned out not to be attributes, marked with
                        // UnspecifiedObjectOID, are cached as well.
                        _CategoriesController.StoreAttributeDescriptionInCache(
                            AttourDecriptionToSave);
                    }
                }
                return resultAttributeDescriptions;
            }
        }

        private void _SetDisplayAttribute(OID categoryOID, OID displayAttributeOID)
        {
            // An empty or unspecified display attribute is ignored, not cleared. The change goes
            // through ChangeCategory so that the display attribute type checks and the cache
            // invalidation apply.
            if (OIDsHelper.IsEmptyOrUnspecified(displayAttributeOID))
                return;
            CategoryDescription categoryDescription = new CategoryDescription();
            categoryDescription.CategoryOID = categoryOID;
            categoryDescription.DisplayAttributeOID = displayAttributeOID;
            ChangeCategory(categoryDescription, CategoryDescription.Fields.DisplayAttributeOID, 
                AttributeDescription.Fields.None);
        }

        /// <summary>
        /// Create new category.
        /// </summary>
        /// <param name="categoryDescription">Category description.</param>
        /// <param name="fieldsMask">Category description fields mask </param>
        /// <param name="attributeFieldsMask">Attribute description fields mask</param>
        public OID CreateCategory(CategoryDescription categoryDescription,
            CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask)
        {
            // Creates a category. Its object and properties come first, then the parent links,
            // then the attributes, and the display attribute last. ChangeCategory looks the
            // display attribute up with GetAttributeDescriptions, so it must already exist. One
            // commit closes the outer transaction, after which all caches are invalidated.
            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {
                // A preset category OID is accepted only when its _base equals 4, the same check
                // CreateAttributes and CreateAttribute apply to preset attribute OIDs.
                if (!categoryDescription.CategoryOID.IsEmptyOrUnspecified()
                    && categoryDescription.CategoryOID._base != 4)
                {
                    throw new ArgumentException(
                        "categoryDescription.CategoryOID", "categoryDescription");
                }
                bool haveToUpdateParentCategories = (fieldsMask & CategoryDescription.Fields.ParentCategoryOIDs) != 0;
                if (haveToUpdateParentCategories)
                {
                    // When parent linking is requested but no parent is given, CategoryObjectOID
                    // becomes the sole parent, and the caller's description is updated with it.
                    if (categoryDescription.ParentCategoryOIDs == null || categoryDescription.ParentCategoryOIDs.Length == 0)
                    {
                        categoryDescription.ParentCategoryOIDs = new OID[] { Schema.Categories.CategoryObjectOID };
                    }
                }

                OID category = _CreateCategoryHelper(categoryDescription);

                //Add parent OIDs
                if (haveToUpdateParentCategories)
                {
                    AppendParentCategories(category, categoryDescription.ParentCategoryOIDs);
                }

                if (attributeFieldsMask != AttributeDescription.Fields.None &&
                    categoryDescription.Attributes != null)
                {
                    // All given attributes are created in one batch for the new category; the
                    // attribute mask only decides whether this step runs.
                    CreateAttributes(new OID[] { category }, new AttributeDescription[][] { categoryDescription.Attributes });
                }

                if ((fieldsMask & CategoryDescription.Fields.DisplayAttributeOID) != 0 && !OIDsHelper.IsEmptyOrUnspecified(categoryDescription.DisplayAttributeOID))
                {
                    _SetDisplayAttribute(category, categoryDescription.DisplayAttributeOID);
                }

                tl.CommitTransaction();
                if (_CategoriesController != null)
                {
                    _CategoriesController.InvalidateAllCaches();
                }

                return category;
            }
        }

        private OID _CreateCategoryHelper(CategoryDescription categoryInfo)
        {
            // DisplayName falls back to Name, so only a missing Name can make both checks fail.
            // Either failure raises ArgumentNullException for categoryInfo.
            if (string.IsNullOrEmpty(categoryInfo.DisplayName))
            {
                categoryInfo.DisplayName = categoryInfo.Name;
            }
            if (string.IsNullOrEmpty(categoryInfo.DisplayName))
                throw new ArgumentNullException("categoryInfo");
            if (string.IsNullOrEmpty(categoryInfo.Name))
                throw new ArgumentNullException("categoryInfo");

            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {
                // Missing meta category and OID are filled in the caller's description: the
                // category's category defaults to CategoryCategoryOID, and a new OID is made with
                // the categories storage _base.
                if (OIDsHelper.IsEmptyOrUnspecified(categoryInfo.CategoryCategoryOID))
                    categoryInfo.CategoryCategoryOID = Schema.Categories.CategoryCategoryOID;
                if (OIDsHelper.IsEmptyOrUnspecified(categoryInfo.CategoryOID))
                {
                    categoryInfo.CategoryOID = OIDsHelper.NewOID(Objects.CategoriesStorageOID._base);
                }
                // Validation
                _ValidateCategoryNotExists(categoryInfo.Name, OIDsHelper.Unspecified);

                //Create categoryInfo
                List<ObjectProperty> propertyList = new List<ObjectProperty>();
                OID displayAttributeOID = categoryInfo.DisplayAttributeOID;
                // The display attribute is blanked for serialisation because its attribute does
                // not exist yet, then restored so that CreateCategory can set it once the
                // attributes are created.
                categoryInfo.DisplayAttributeOID = DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                CategoryDescriptionPropertiesSerializer.AddToObjectPropertyList(categoryInfo, propertyList);
                categoryInfo.DisplayAttributeOID = displayAttributeOID;
                _ObjectsProvider.CreateObjectsWithOID(new OID[] { Objects.CategoriesStorageOID },
                    new TPropertyTag[] { PropertyTags.CategoriesContainer }, new OID[] { categoryInfo.CategoryOID }
                    , new ObjectProperty[][] { propertyList.ToArray() });
                
                tl.CommitTransaction();
                return categoryInfo.CategoryOID;
            }
        }

        /// <summary>
        /// Delete category.
        /// </summary>
        /// <param name="categoryOID">Category id.</param>
        public void RemoveCategory(OID categoryOID)
        {
            // Removal is refused, with a message listing unique names, when the category is a
            // parent of other categories, is the contained category of another category's
            // attribute, or is still the category of some object. Otherwise it is removed from the
            // storage container, the change is committed and caches are invalidated.
            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {
                TPropertyTag[] propertyTags = new TPropertyTag[] 
                { PropertyTags.ContainedCategory, PropertyTags.ParentCategories };
                // One GetParents call returns both kinds of referrers, grouped by container tag:
                // categories naming this one as parent, and attributes naming it as contained
                // category.
                ParentAndChildren[] objectChildren = _ObjectsProvider.GetParents(new OID[] { categoryOID }, propertyTags, true);
                if (objectChildren != null && objectChildren.Length != 0
                    && objectChildren[0].Children != null && objectChildren[0].Children.Length != 0)
                {
                    StringBuilder exceptionMessage = new StringBuilder();

                    for (int i = 0; i < objectChildren[0].Children.Length; i++)
                    {
                        if (PropertyTag.Equals(objectChildren[0].Children[i].ContainerTag,
                            PropertyTags.ParentCategories) &&
                            objectChildren[0].Children[i].OIDs != null &&
                            objectChildren[0].Children[i].OIDs.Length != 0)
                        {
                            exceptionMessage.Append(Resource.RemovedCategoryIsParent);
                            string[] uniqueNames = _GetUniqueNames(objectChildren[0].Children[i].OIDs);
                            // The message lists every referring category in quotes, separated by
                            // commas. Example: the resource text followed by "A", "B".
                            exceptionMessage.AppendFormat("\"{0}\"", uniqueNames[0]);
                            for (int j = 1; j < uniqueNames.Length; j++)
                            {
                                exceptionMessage.Append(", ");
                                exceptionMessage.AppendFormat("\"{0}\"",uniqueNames[j]);
                            }

                            throw new JalmeZoException(exceptionMessage.ToString());
                        }

                        if (PropertyTag.Equals(objectChildren[0].Children[i].ContainerTag,
                            PropertyTags.ContainedCategory) &&
                            objectChildren[0].Children[i].OIDs != null &&
                            objectChildren[0].Children[i].OIDs.Length != 0)
                        {
                            exceptionMessage.Append(Resource.RemovedCategoryIsInAttributeUsing);

                            // GetParents of the referring attributes gives their owning
                            // categories, aligned with the attribute list, for
                            // "Category.Attribute" names in the message.
                            OID[] parentCategoryOIDs = _ObjectsProvider.AccessControlManager.GetParents(objectChildren[0].Children[i].OIDs);

                            List<OID> categoryOIDs = new List<OID>();
                            List<OID> attributeOIDs = new List<OID>();

                            for (int j = 0; j < parentCategoryOIDs.Length; ++j)
                            {
                                // An attribute of this same category that contains the category
                                // itself does not block removal; only references from other
                                // categories do.
                                if (!parentCategoryOIDs[j].IsEquals(categoryOID))
                                {
                                    categoryOIDs.Add(parentCategoryOIDs[j]);
                                    attributeOIDs.Add(objectChildren[0].Children[i].OIDs[j]);
                                }
                            }
                            if (0 != categoryOIDs.Count)
                            {
                                string[] uniqueCategoryNames = _GetUniqueNames(categoryOIDs.ToArray());
                                string[] uniqueAttributeNames = _GetUniqueNames(attributeOIDs.ToArray());

                                exceptionMessage.AppendFormat("\"{0}.{1}\"", uniqueCategoryNames[0], uniqueAttributeNames[0]);
                                for (int j = 1; j < uniqueAttributeNames.Length; j++)
                                {
                                    exceptionMessage.Append(", ");
                                    exceptionMessage.AppendFormat("\"{0}.{1}\"", uniqueCategoryNames[j], uniqueAttributeNames[j]);
                                }
                                throw new JalmeZoException(exceptionMessage.ToString());
                            }
                        }
                    }
                }
                // Counts objects that still name this category as their ObjectCategoryOID; any
                // such object blocks removal, and the count goes into the message.
                int[] parentCountArray = _ObjectsProvider.GetParentsCount(new OID[] { categoryOID }, new TPropertyTag[] { DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID }, true);
                if (parentCountArray != null && parentCountArray.Length != 0 && parentCountArray[0] > 0)
                {
                    throw new JalmeZoException(string.Format(Resource.RemovedCategoryIsObjectLinked, parentCountArray[0]));
                }
                _ObjectsProvider.RemoveChildren(new OID[] { Objects.CategoriesStorageOID },
                    new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.CategoriesContainer } },
                    new OID[][][] { new OID[][] { new OID[] { categoryOID } } });
                tl.CommitTransaction();
                if (_CategoriesController != null)
                {
                    _CategoriesController.InvalidateAllCaches();
                }
            }
        }

        /// <summary>
        /// Change category icon.
        /// </summary>
        /// <param name="categoryOID">category how, which need to change icon.</param>
        /// <param name="binaryStreamAccessMode">file access parameter. "Read" or "Write"</param>
        /// <returns>Returns the stream to work with the file icons.</returns>
        public StreamEx UpdateCategoryIconStream(OID categoryOID, BinaryStreamAccessMode binaryStreamAccessMode)
        {
            // Returns the provider's stream over the category's Icon binary property in the
            // requested mode; no transaction or cache handling happens here.
            return _ObjectsProvider.UpdateBinaryStream(categoryOID, PropertyTags.Icon, binaryStreamAccessMode);
        }

		/// <summary>
		/// Remove attributes.
		/// </summary>
        /// <param name="categoryOID">Category id.</param>
        /// <param name="attributeOIDs">Attributes ids.</param>
        public bool[] RemoveAttributes(OID categoryOID, params OID[] attributeOIDs)
		{
			// Removes attributes from one category after checking that each is an attribute and is
			// not the display attribute of any category. Failures surface as exceptions, so the
			// returned array, one flag per attribute, is all true once the commit succeeds.
			if (attributeOIDs == null || attributeOIDs.Length == 0)
				throw new ArgumentNullException("attributeOIDs");

			using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
			{
				_ValidateIsAttributes(attributeOIDs);

				// GetParents on DisplayAttribute finds categories that use each attribute for
				// display; any hit lists those categories' names in a JalmeZoException.
				ParentAndChildren[] attributesChildren = _ObjectsProvider.GetParents(attributeOIDs,
					new TPropertyTag[] {PropertyTags.DisplayAttribute}, true);
				if (attributesChildren != null)
				{
					for (int i = 0; i <attributesChildren.Length; i++)
					{
						
						if (attributesChildren[i].Children != null && attributesChildren[i].Children.Length != 0 && 
							attributesChildren[i].Children[0].OIDs != null && attributesChildren[i].Children[0].OIDs.Length != 0)
						{
							string[] uniqueNames = _GetUniqueNames(attributesChildren[i].Children[0].OIDs);
							StringBuilder exceptionMessage = new StringBuilder();
							exceptionMessage.Append(Resource.AttributeUsedForDisplaying);
							exceptionMessage.AppendFormat("\"{0}\"", uniqueNames[0]);
							for (int j = 1; j < uniqueNames.Length; j++)
							{
								exceptionMessage.Append(", ");
								exceptionMessage.AppendFormat("\"{0}\"", uniqueNames[j]);
							}
							throw new JalmeZoException(exceptionMessage.ToString());
						}
					}
				}
				_ObjectsProvider.RemoveChildren(categoryOID, 
					PropertyTags.AttributesContainer, attributeOIDs);

				tl.CommitTransaction();

                bool[] result = new bool[attributeOIDs.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = true;
                }
                return result;
			}
		}

		/// <summary>
		/// Add parent categories.
		/// </summary>
		/// <param name="categoryOID">Category id.</param>
		/// <param name="parentCategoryOIDs">Parent categories ids.</param>
		public bool[] AppendParentCategories(OID categoryOID, params OID[] parentCategoryOIDs)
		{
			// Adds parents to one category. Making CategoryObjectOID a parent of itself is
			// filtered out. indexMap links each position in the filtered list back to the caller's
			// position. Example: category CategoryObjectOID with parents {CategoryObjectOID, X}
			// sends {X}, with indexMap[0]=1, so a successful add gives [false, true].
			if (parentCategoryOIDs == null || parentCategoryOIDs.Length == 0)
				throw new ArgumentNullException("parentCategoryOIDs");
            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {
                List<OID> categories = new List<OID>(parentCategoryOIDs.Length + 1);
                categories.Add(categoryOID);
                categories.AddRange(parentCategoryOIDs);

                int[] indexMap = new int[parentCategoryOIDs.Length];
                List<OID> resultParentOIDs = new List<OID>(parentCategoryOIDs);
                int indexInList = 0;
                for (int i = 0; i < parentCategoryOIDs.Length; i++)
                {
                    if (OIDsHelper.Equals(categoryOID, Schema.Categories.CategoryObjectOID)
                         &&
                        OIDsHelper.Equals(parentCategoryOIDs[i], Schema.Categories.CategoryObjectOID))
                    {
                        resultParentOIDs.Remove(parentCategoryOIDs[i]);
                    }
                    else
                    {
                        indexMap[indexInList++] = i;
                    }
                }

                ObjectModificationResult2[] modificationResults = _ObjectsProvider.AddChildren(new OID[] { categoryOID },
                    new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.ParentCategories } },
                    new OID[][][] { new OID[][] { resultParentOIDs.ToArray() } });
                tl.CommitTransaction();
                bool[] resultArray = new bool[parentCategoryOIDs.Length];
                // Per-parent results come back in the order of the filtered list and are mapped
                // through indexMap; a negative result leaves the flag false.
                for (int i = 0; i < modificationResults[0].PropertyResultsArray[0].Length; i++)
                {
                    if (modificationResults[0].PropertyResultsArray[0][i] >= 0)
                    {
                        resultArray[indexMap[i]] = true;
                    }
                }
                if (_CategoriesController != null)
                {
                    _CategoriesController.InvalidateAllCaches();
                }
                return resultArray;
            }
		}

        /// <summary>
        /// Set sequence of parent categories for some category.
        /// </summary>
        /// <param name="categoryOIDs">Categories ids selected for editing.</param>
        /// <param name="parentCategoryOIDs"> New sequence of parent categories for all selected categories.</param>
        public bool[][] AppendParentCategories(OID[] categoryOIDs, params OID[] parentCategoryOIDs)
        {
            // The same parent array is applied to every listed category.
            return _AddOrRemoveParentCategories(categoryOIDs, parentCategoryOIDs, true);
        }

        /// <summary>
        /// Set each sequence of parent categories for some category.
        /// </summary>
        /// <param name="categoryOIDs">Categories ids selected for editing.</param>
        /// <param name="parentCategoryOIDs"> Set each new sequence of parent categories for one selected category.</param>
        public bool[][] AppendParentCategories(OID[] categoryOIDs, OID[][] parentCategoryOIDs)
        {
            // Row i of parentCategoryOIDs is applied to category i.
            return _AddOrRemoveParentCategories(categoryOIDs, parentCategoryOIDs, true);
        }

        /// <summary>
        /// Set sequence of parent categories for some category.
        /// </summary>
        /// <param name="categoryOIDs">Categories ids selected for editing.</param>
        /// <param name="parentCategoryOIDs"> New sequence of parent categories for all selected categories.</param>
        public bool[][] RemoveParentCategories(OID[] categoryOIDs, params OID[] parentCategoryOIDs)
        {
            return _AddOrRemoveParentCategories(categoryOIDs, parentCategoryOIDs, false);
        }

        /// <summary>
        ///  Set each sequence of parent categories for some category.
        /// </summary>
        /// <param name="categoryOIDs">Categories ids selected for editing.</param>
        /// <param name="parentCategoryOIDs">Set each new sequence of parent categories for one selected category.</param>
        public bool[][] RemoveParentCategories(OID[] categoryOIDs, OID[][] parentCategoryOIDs)
        {
            return _AddOrRemoveParentCategories(categoryOIDs, parentCategoryOIDs, false);
        }

        /// <summary>
        /// Broadcasts one parent array to every category. All rows share the same array reference,
        /// so in-place replacements made by the jagged overload affect every row at once.
        /// </summary>
        private bool[][] _AddOrRemoveParentCategories(OID[] categoryOIDs, OID[] parentCategoryOIDs, bool add)
        {
            if (categoryOIDs == null)
                throw new ArgumentNullException("categoryOIDs");
            if (0 == categoryOIDs.Length)
                throw new ArgumentException("categoryOIDs.Length == 0", "categoryOIDs");

            OID[][] parentOIDs = new OID[categoryOIDs.Length][];
            for (int i = 0; i < categoryOIDs.Length; i++)
            {
                parentOIDs[i] = parentCategoryOIDs;
            }
            return _AddOrRemoveParentCategories(categoryOIDs, parentOIDs, add);
        }

        /// <summary>
        /// Batch add or remove of parent links. Removal first checks display attributes per
        /// category. A null parent row leaves that category untouched and yields a null result row.
        /// Each parent gets true only when both the object result and its property result are
        /// non-negative. parentCategoryOIDs must be at least as long as categoryOIDs.
        /// </summary>
        private bool[][] _AddOrRemoveParentCategories(OID[] categoryOIDs, OID[][] parentCategoryOIDs, bool add)
        {
            if (categoryOIDs == null)
                throw new ArgumentNullException("categoryOIDs");
            if (0 == categoryOIDs.Length)
                throw new ArgumentException("categoryOIDs");

            if (parentCategoryOIDs == null)
                throw new ArgumentNullException("parentCategoryOIDs");
            if (0 == parentCategoryOIDs.Length)
                throw new ArgumentException("parentCategoryOIDs");

            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {
                Dictionary<OID, object> categoryOIDsDictionary = Sets.CreateDictionary(categoryOIDs, OIDsHelper.EqualityComparer.Instance);
                foreach(var oidsForCategory in parentCategoryOIDs)
                {
                    if (oidsForCategory == null)
                    {
                        continue;
                    }
                    categoryOIDsDictionary.FillDictionary(oidsForCategory);
                }
                if (!add)
                {
                    for (int i = 0; i < categoryOIDs.Length; i++)
                    {
                        if (parentCategoryOIDs[i] != null)
                        {
                            // Only removal can take away an attribute some category shows as
                            // display attribute, so only removal validates.
                            _ValidateParentsContainsDisplayAttributes(categoryOIDs[i], parentCategoryOIDs[i]);
                        }
                    }
                }
                TPropertyTag[][] tagsForGettParents = new TPropertyTag[categoryOIDs.Length][];
                OID[][][] oidsForGettParents = new OID[categoryOIDs.Length][][];

                for(int i = 0; i < categoryOIDs.Length; i++)
                {
                    // Empty tag and OID lists keep the arrays aligned with categoryOIDs while
                    // asking the provider to change nothing for this category.
                    if (parentCategoryOIDs[i] == null)
                    {
                        tagsForGettParents[i] = new TPropertyTag[0];
                        oidsForGettParents[i] = new OID[0][];
                        continue;
                    }
                    for (int j = 0; j < parentCategoryOIDs[i].Length; j++)
                    {
                        if (OIDsHelper.Equals(categoryOIDs[i], Schema.Categories.CategoryObjectOID)
                            && OIDsHelper.Equals(parentCategoryOIDs[i][j], Schema.Categories.CategoryObjectOID))
                        {
                            // A self-parent link on CategoryObjectOID is replaced in place with
                            // UnspecifiedObjectOID rather than removed, so the positions stay
                            // aligned with the per-parent results. The caller's arrays are changed
                            // by this.
                            parentCategoryOIDs[i][j] = DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                        }
                    }
                    tagsForGettParents[i] = new TPropertyTag[1] { PropertyTags.ParentCategories};
                    oidsForGettParents[i] = new OID[][] { parentCategoryOIDs[i] };
                }
                
                ObjectModificationResult2[] objectModificationResults = add ?
                    _ObjectsProvider.AddChildren(categoryOIDs, tagsForGettParents, oidsForGettParents):
                    _ObjectsProvider.RemoveChildren(categoryOIDs, tagsForGettParents, oidsForGettParents);
                bool[][] resultArrays = new bool[categoryOIDs.Length][];
                for (int i = 0; i < categoryOIDs.Length; ++i)
                {
                    if (parentCategoryOIDs[i] != null)
                    {
                        int length = parentCategoryOIDs[i].Length;
                        resultArrays[i] = new bool[length];
                        if (objectModificationResults[i].ObjectResult >= 0)
                        {
                            PropertyResult[] propertyResults = objectModificationResults[i].PropertyResultsArray[0];
                            for (int j = 0; j < length; j++)
                            {
                                // propertyResults is read by the same index as the caller's parent
                                // row, which works because the row was never shortened.
                                if (propertyResults[j] >= 0)
                                {
                                    resultArrays[i][j] = true;
                                }
                            }
                        }
                    }
                }
                if (_CategoriesController != null)
                {
                    _CategoriesController.InvalidateAllCaches();
                }
                tl.CommitTransaction();
                return resultArrays;
            }
        }

		/// <summary>
		/// Remove parent categories.
		/// </summary>
		/// <param name="categoryOID">Category id.</param>
		/// <param name="parentCategoryOIDs">Parent categories ids.</param>
		public bool[] RemoveParentCategories(OID categoryOID, params OID[] parentCategoryOIDs)
		{
			if (parentCategoryOIDs == null || parentCategoryOIDs.Length == 0)
				throw new ArgumentNullException("parentCategoryOIDs");
			using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {
                List<OID> categories = new List<OID>(parentCategoryOIDs.Length + 1);
                categories.Add(categoryOID);
                categories.AddRange(parentCategoryOIDs);

                // Validation runs before any change so that a display attribute taken from a
                // removed parent aborts the whole call.
                _ValidateParentsContainsDisplayAttributes(categoryOID, parentCategoryOIDs);

                int[] indexMap = new int[parentCategoryOIDs.Length];
                int indexInList = 0;
                List<OID> resultParentOIDs = new List<OID>(parentCategoryOIDs);
                for (int i = 0; i < parentCategoryOIDs.Length; i++)
                {
                    if (OIDsHelper.Equals(parentCategoryOIDs[i], Schema.Categories.CategoryObjectOID))
                    {
                        resultParentOIDs.RemoveAt(i);
                    }
                    else
                    {
                        indexMap[indexInList++] = i;
                    }
                }
                
                // Result flags default to false; when no parent remains after filtering
                // CategoryObjectOID, the call returns without writing or committing.
                bool[] result = new bool[parentCategoryOIDs.Length];
                if (resultParentOIDs.Count <= 0)
                    return result;

                ObjectModificationResult2[] modificationResults = _ObjectsProvider.RemoveChildren(new OID[] { categoryOID },
                    new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.ParentCategories } },
                    new OID[][][] { new OID[][] { resultParentOIDs.ToArray() } });
                tl.CommitTransaction();
                for (int i = 0; i < modificationResults[0].PropertyResultsArray[0].Length; i++)
                {
                    if (modificationResults[0].PropertyResultsArray[0][i] >= 0)
                    {
                        result[indexMap[i]] = true;
                    }
                }
                return result;
            }
        }

		/// <summary>
		/// Reserve property ids for new attributes. 
		/// </summary>
		/// <param name="count">Count of reserved property ids.</param>
		/// <returns>Reserved property ids.</returns>
		public short[] ReserveAttributePropertyIDs(int count)
		{
			// Takes count property ids from the controller's id pool; CreateAttributes confirms
			// them with ConfirmReservedAttributePropertyIDs after committing.
			return _CategoriesController.AttributeIDsCache.GetNextReservedPropertyId(count);
		}

		/// <summary>
		/// Confirm reserved property ids.
		/// </summary>
		/// <param name="ids">Confirmed ids.</param>
		public void ConfirmReservedAttributePropertyIDs(short[] ids)
		{
			// Hands the used ids back to the controller's id pool as confirmed.
			_CategoriesController.AttributeIDsCache.SetReservedPropertyId(ids);
		}

        /// <summary>
        /// Create new attributes.
        /// </summary>
        /// <param name="categoryOIDs">Categories ids.</param>
        /// <param name="attributeInfos">Attributes descriptions.</param>
        /// <returns>Attributes oids.</returns>
        public OID[][] CreateAttributes(OID[] categoryOIDs, AttributeDescription[][] attributeInfos)
        {
            // Creates attributes for several categories in one storage call. A first pass outside
            // the transaction checks and normalises the caller's descriptions in place and counts
            // attributes and missing ids. Inside the write transaction, names are checked against
            // existing attributes, ids are reserved, flat arrays are filled, and one
            // CreateObjectsWithOID call runs. After the commit, caches are invalidated and all ids
            // are confirmed.
            if (categoryOIDs == null || categoryOIDs.Length == 0
                || attributeInfos == null || attributeInfos.Length == 0)
            {
                throw new ArgumentNullException();
            }
            if (categoryOIDs.Length != attributeInfos.Length)
            {
                throw new ArgumentException();
            }

            int attributeCount = 0;
            int newTagCount = 0;
            OID[][] result;
            for (int i = 0; i < attributeInfos.Length; i++)
            {
                if (attributeInfos[i] == null)
                {
                    throw new ArgumentException(string.Format("AttributeDescription[{0}][-] is null.", i));
                }
                for (int j = 0; j < attributeInfos[i].Length; j++)
                {
                    // Each description is bound to its category so that the serialised attribute
                    // records its parent.
                    attributeInfos[i][j].ParentCategoryOID = categoryOIDs[i];
                    if (string.IsNullOrEmpty(attributeInfos[i][j].DisplayName) ||
                        string.IsNullOrEmpty(attributeInfos[i][j].Name))
                    {
                        throw new ArgumentException(
                            string.Format("AttributeDescription[{0}][{1}] has invalid Name or DisplayName.", 
                            i, j));
                    }
                    _ValidateAttributeInfo(ref attributeInfos[i][j]);
                    if (OIDsHelper.IsEmptyOrUnspecified(attributeInfos[i][j].AttributeCategoryOID))
                    {
                        attributeInfos[i][j].AttributeCategoryOID = Schema.Categories.CategoryAttributeOID;
                    }
                    if (attributeInfos[i][j].AttributeOID.IsEmptyOrUnspecified())
                    {
                        // A new attribute OID uses the owning category's _base; a preset one must
                        // have _base 4.
                        attributeInfos[i][j].AttributeOID = OIDsHelper.NewOID(categoryOIDs[i]._base);
                    }
                    else if (attributeInfos[i][j].AttributeOID._base != 4)
                    {
                        throw new ArgumentException(string.Format("attributeInfos[{0}][{1}].AttributeOID", i, j));
                    }
                    // Tag ids 0 and -1 mean "assign one"; newTagCount sizes the reservation made
                    // inside the transaction.
                    if (attributeInfos[i][j].Tag.Id == 0 ||
                        attributeInfos[i][j].Tag.Id == -1)
                    {
                        newTagCount++;
                    }
                    attributeCount++;
                }
            }
            result = new OID[categoryOIDs.Length][];

            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {
                _ValidateAttributesNotExists(categoryOIDs, attributeInfos);

                // Example: two categories with two and one attributes, one with Tag.Id 0, give
                // attributeCount 3 and newTagCount 1, so one id is reserved and the flat arrays
                // have length 3.
                short[] reservedTagId = ReserveAttributePropertyIDs(newTagCount);
                List<short> tagIds = new List<short>(newTagCount);
                tagIds.AddRange(reservedTagId);
                OID[] parentOIDs = new OID[attributeCount];
                OID[] attributeOIDs = new OID[attributeCount];
                TPropertyTag[] arrayTags = new TPropertyTag[attributeCount];
                ObjectProperty[][] arrayProperties = new ObjectProperty[attributeCount][];
                
                // Both counters are reset to reuse them as write cursors: newTagCount into
                // reservedTagId and attributeCount into the flat arrays.
                newTagCount = 0;
                attributeCount = 0;
                for (int attourIndex = 0; attourIndex < attributeInfos.Length; attourIndex++)
                {
                    if (result[attourIndex] == null)
                    {
                        result[attourIndex] = new OID[attributeInfos[attourIndex].Length];
                    }
                    for (int i = 0; i < attributeInfos[attourIndex].Length; ++i, ++attributeCount)
                    {
                        if (attributeInfos[attourIndex][i].Tag.Id == 0 || 
                            attributeInfos[attourIndex][i].Tag.Id == -1)
                        {
                            attributeInfos[attourIndex][i].Tag.Id = reservedTagId[newTagCount++];
                        }
                        else
                        {
                            // Explicit ids join the reserved ones in tagIds so that all of them
                            // are confirmed to the pool after the commit.
                            tagIds.Add(attributeInfos[attourIndex][i].Tag.Id);
                        }
                        parentOIDs[attributeCount] = categoryOIDs[attourIndex];
                        arrayTags[attributeCount] = PropertyTags.AttributesContainer;
                        result[attourIndex][i] = attributeOIDs[attributeCount]
                            = attributeInfos[attourIndex][i].AttributeOID;
                        List<ObjectProperty> propertyList = new List<ObjectProperty>();
                        AttributeDescriptionPropertiesSerializer.AddToObjectPropertyList(attributeInfos[attourIndex][i],
                                    propertyList);
                        arrayProperties[attributeCount] = propertyList.ToArray();
                    }
                }
                // parentOIDs, arrayTags, attributeOIDs and arrayProperties are parallel arrays:
                // entry k creates attribute k under its category's AttributesContainer.
                _ObjectsProvider.CreateObjectsWithOID(parentOIDs, arrayTags, attributeOIDs, arrayProperties);

                tl.CommitTransaction();

                _CategoriesController.InvalidateAllCaches();
                ConfirmReservedAttributePropertyIDs(tagIds.ToArray());
            }

            return result;
        }

        /// <summary>
        /// Builds, per category, a case-insensitive set of existing attribute unique names and
        /// throws ArgumentException when a new description reuses one. A category without existing
        /// attributes skips the check.
        /// </summary>
        private void _ValidateAttributesNotExists(OID[] categoryOIDs, AttributeDescription[][] attributeInfos)
        {
            ObjectProperty[][] result = _ObjectsProvider.GetProperties(categoryOIDs,
                new TPropertyTag[] { PropertyTags.AttributesContainer });
            Dictionary<OID, OID> attributeCategoryMap = new Dictionary<OID, OID>(OIDsHelper.EqualityComparer.Instance);
            Dictionary<OID, Dictionary<string, object>> categoryByAttributeUniqueNames = new Dictionary<OID, Dictionary<string, object>>(OIDsHelper.EqualityComparer.Instance);
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i] != null && result[i][0].Value.Discriminator == DS.ptmvOID.ConstVal)
                {
                    foreach (OID attributeOID in result[i][0].Value.GetMVoidVal())
                    {
                        // Maps each existing attribute to its owning category so that the names
                        // read next can be sorted into per-category sets.
                        attributeCategoryMap[attributeOID] = categoryOIDs[i];
                    }
                }
            }
            OID[] attributeKeys = attributeCategoryMap.GetKeyArray();
            result = _ObjectsProvider.GetProperties(attributeKeys, new TPropertyTag[] { PropertyTags.UniqueName });
            for (int i = 0; i < result.Length; ++i)
            {
                OID categoryOID;
                if (result[i] != null && result[i][0].Value.Discriminator == 31 &&
                    attributeCategoryMap.TryGetValue(attributeKeys[i], out categoryOID))
                {
                    Dictionary<string, object> dictionary;
                    if (!categoryByAttributeUniqueNames.TryGetValue(categoryOID, out dictionary))
                    {
                        dictionary = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        categoryByAttributeUniqueNames[categoryOID] = dictionary;
                    }
                    dictionary[result[i][0].Value.GetwstrVal()]  = null;
                }
            }
            for (int i = 0; i < attributeInfos.Length; ++i)
            {
                Dictionary<string, object> namesDic;
                if (categoryByAttributeUniqueNames.TryGetValue(categoryOIDs[i], out namesDic))
                {
                    for (int j = 0; j < attributeInfos[i].Length; ++j)
                    {
                        if (namesDic.ContainsKey(attributeInfos[i][j].Name))
                        {
                            throw new ArgumentException(string.Format("AttributeDescription[{0}][{1}] is invalid. Attribute with same name '{2}' already exists.", 
                                i, j, attributeInfos[i][j].Name));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create new attribute.
        /// </summary>
        /// <param name="categoryOID">Category How add new attribute.</param>
        /// <param name="attributeInfo">Decription of new attribute.</param>
        /// <param name="fields"> Description fields mask</param>
        /// <returns>Returns the attribute id.</returns>
        public OID CreateAttribute(OID categoryOID, AttributeDescription attributeInfo, AttributeDescription.Fields fields)
		{
			// Creates one attribute. Both names are required, reference fields are checked and
			// defaulted, the attribute category defaults to CategoryAttributeOID, and a new OID
			// uses the storage _base. Uniqueness is checked within the category, a property id is
			// reserved when needed, the attribute is created and committed, caches are
			// invalidated, and the id is confirmed.
			if ((null == attributeInfo.DisplayName) || (attributeInfo.DisplayName.Length <= 0))
				throw new ArgumentNullException("attributeInfo");
			if ((null == attributeInfo.Name) || (attributeInfo.Name.Length <= 0))
				throw new ArgumentNullException("attributeInfo");

			_ValidateAttributeInfo(ref attributeInfo);

			using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
			{
                List<OID> parentCategoryList = new List<OID>();
                if (OIDsHelper.IsEmptyOrUnspecified(attributeInfo.AttributeCategoryOID))
                {
                    attributeInfo.AttributeCategoryOID = Schema.Categories.CategoryAttributeOID;
                }
                parentCategoryList.AddRange(new OID[] { categoryOID, attributeInfo.AttributeCategoryOID });

                if (!OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ViewCategoryOID))
                {
                    parentCategoryList.Add(attributeInfo.ViewCategoryOID);
                }
                if (!OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ContainedCategoryOID))
                {
                    parentCategoryList.Add(attributeInfo.ContainedCategoryOID);
                }

                if (OIDsHelper.IsEmptyOrUnspecified(attributeInfo.AttributeOID))
                {
                    attributeInfo.AttributeOID = OIDsHelper.NewOID(Objects.CategoriesStorageOID._base);
                }
                else if (attributeInfo.AttributeOID._base != 4)
                {
                    throw new ArgumentException("attributeInfo.AttributeOID");
                }
                _ValidateAttributeNotExists(categoryOID, attributeInfo.Name);

                // Create attributes
                List<ObjectProperty> propertyList = new List<ObjectProperty>();
                // Ids 0 and -1 trigger reservation of a single id from the controller pool,
                // confirmed after the commit.
                if (attributeInfo.Tag.Id == 0 ||
                    attributeInfo.Tag.Id == -1)
                {
                    attributeInfo.Tag.Id = _CategoriesController.AttributeIDsCache
                        .GetNextReservedPropertyId(1)[0];
                }
                AttributeDescriptionPropertiesSerializer.AddToObjectPropertyList(attributeInfo, propertyList);

                _ObjectsProvider.CreateObjectsWithOID(new OID[] { categoryOID }, new TPropertyTag[] { PropertyTags.AttributesContainer },
                    new OID[] { attributeInfo.AttributeOID }, new ObjectProperty[][] { propertyList.ToArray() });
                tl.CommitTransaction();
                _CategoriesController.InvalidateAllCaches();
                _CategoriesController.AttributeIDsCache.SetReservedPropertyId(new short[]
                    { attributeInfo.Tag.Id });

                return attributeInfo.AttributeOID;
			}
		}

        /// <summary>
        /// Change category category.
        /// </summary>
        /// <param name="categoryInfo">Changed category description.</param>
        /// <param name="fieldsMask">Category description fields mask</param>
        /// <param name="attributeFieldsMask">Attribute description fields mask</param>
        public void ChangeCategory(CategoryDescription categoryInfo, 
                                    CategoryDescription.Fields fieldsMask, 
                                    AttributeDescription.Fields attributeFieldsMask)
        {
            // Changes category-level fields only; any attribute mask other than None throws
            // NotImplementedException. fieldsMask gates only Abstract; the other fields are
            // written when non-null or specified. Everything goes into one SetProperties call,
            // followed by the commit and cache invalidation.
            if (attributeFieldsMask != AttributeDescription.Fields.None)
                throw new NotImplementedException();

            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {

                List<OID> objectOIDs = new List<OID>() {categoryInfo.CategoryOID};
                List<ObjectProperty> objectProperties = new List<ObjectProperty>();

                if (!OIDsHelper.IsEmptyOrUnspecified(categoryInfo.CategoryCategoryOID))
                {
                    objectOIDs.Add(categoryInfo.CategoryCategoryOID);
                    objectProperties.Add(ObjectPropertyBuilder.Create(categoryInfo.CategoryCategoryOID,
                        DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                }
                if (categoryInfo.DisplayName != null)
                {
                    objectProperties.Add(ObjectPropertyBuilder.Create(categoryInfo.DisplayName,
                        DSDOC.ObjectDataManagment.Schema.PropertyTags.DisplayName));
                }
                if (categoryInfo.Name != null)
                {
                    // A rename is checked against all categories while excluding this one, so
                    // writing back the current name passes.
                    _ValidateCategoryNotExists(categoryInfo.Name, categoryInfo.CategoryOID);
                    objectProperties.Add(ObjectPropertyBuilder.Create(categoryInfo.Name,
                        PropertyTags.UniqueName));
                }
                if (!OIDsHelper.IsEmptyOrUnspecified(categoryInfo.DisplayAttributeOID))
                {
                    // The display attribute's tag is fetched so that multi-valued, MU-flagged,
                    // reference-typed and binary-typed attributes are refused, each with its own
                    // resource message.
                    AttributeDescription displayAttributeDescription =
                        GetAttributeDescriptions(new OID[] { categoryInfo.DisplayAttributeOID },
                        AttributeDescription.Fields.Tag)[0];
                    if (PropertyTag.IsMultivalue(displayAttributeDescription.Tag.Type))
                    {
                        throw new ArgumentException(Resource.DisplayAttributeIsNotMultiProperty);
                    }
                    if (PropertyTag.IsMUFlagSet(displayAttributeDescription.Tag.Type))
                    {
                        throw new ArgumentException(Resource.DisplayAttributeIsNotMultiUserProperty);
                    }
                    if (displayAttributeDescription.Tag.Type == 3840)
                    {
                        throw new ArgumentException(Resource.DisplayAttributeIsNotReferenceProperty);
                    }
                    if (displayAttributeDescription.Tag.Type == 258)
                    {
                        throw new ArgumentException(Resource.DisplayAttributeIsNotBinaryProperty);
                    }
                    objectProperties.Add(
                            ObjectPropertyBuilder.Create(categoryInfo.DisplayAttributeOID,
                            PropertyTags.DisplayAttribute));
                }
                if (categoryInfo.Description != null)
                {
                    objectProperties.Add(
                        ObjectPropertyBuilder.Create(categoryInfo.Description,
                        DSDOC.ObjectDataManagment.Schema.PropertyTags.Description));
                }
                if ((fieldsMask & CategoryDescription.Fields.Abstract) != 0)
                {
                    objectProperties.Add(
                        ObjectPropertyBuilder.Create(categoryInfo.Abstract,
                        PropertyTags.Abstract));
                }
                if (!PropertyTag.IsEmpty(categoryInfo.DefaultCategoryContainer))
                {
                    objectProperties.Add(
                        ObjectPropertyBuilder.Create
                        (PropertyTag.ToInt32(categoryInfo.DefaultCategoryContainer), PropertyTags.DefaultCategoryContainerTag));
                }

                _ObjectsProvider.SetProperties(new OID[] { categoryInfo.CategoryOID }, new ObjectProperty[][] { objectProperties.ToArray() });
                tl.CommitTransaction();
                if (_CategoriesController != null)
                {
                    _CategoriesController.InvalidateAllCaches();
                }
            }
        }

        /// <summary>
        /// When the computed reference differs from the stored one, it is either deleted at once or
        /// queued for the caller's SetProperties. An unspecified value, or an empty one when
        /// deleteEmpty is set, deletes the property; otherwise newReference is queued. Example:
        /// stored view V1 and computed Unspecified delete ViewCategory.
        /// </summary>
        private void _PrepareAttributeReference(OID attributeOID, TPropertyTag referenceTag, List<ObjectProperty> properties, OID referenceToValidate, OID oldReference, OID newReference, bool deleteEmpty)
        {
            if(!OIDsHelper.Equals(referenceToValidate, oldReference))
            {
                if (OIDsHelper.IsUnspecified(referenceToValidate) ||
                    (deleteEmpty && OIDsHelper.IsEmpty(referenceToValidate)))
                {
                    // The deletion happens immediately inside the caller's transaction, ahead of
                    // the batched SetProperties.
                    _ObjectsProvider.DeleteProperties(new OID[] { attributeOID }, new TPropertyTag[][] { new TPropertyTag[] { referenceTag } });
                }
                else
                {
                    properties.Add(ObjectPropertyBuilder.Create(
                        newReference,
                        referenceTag));
                }
            }
        }
		/// <summary>
		/// Change attribute description.
		/// </summary>
		/// <param name="attributeInfo">New attribute description.</param>
		/// <param name="fields">Fields bit mask.</param>
		public void ChangeAttribute(AttributeDescription attributeInfo, AttributeDescription.Fields fields)
		{
			// Changes one attribute. The parent category is required, and the current description
			// is read with the requested fields plus Tag. Changed plain fields are queued, and a
			// merged newValue is built for tag and references. The merged info is validated,
			// references are deleted or queued, and one SetProperties writes the queued values
			// before commit and cache invalidation.
			using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
			{
				if (OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ParentCategoryOID))
				{
					throw new JalmeZoException(Resource.ParameterParentCategoryOIDNeeds);
				}

				AttributeDescription currentInfo = GetAttributeDescriptions(
					new OID[] {attributeInfo.AttributeOID}, fields | AttributeDescription.Fields.Tag)[0];

				// GetAttributeDescriptions marks non-attributes with UnspecifiedObjectOID, which
				// is turned into an error naming the OID.
				if (OIDsHelper.IsUnspecified(currentInfo.AttributeOID))
				{
					throw new JalmeZoException(string.Format(Resource.ObjectIsNotBelongToAttributes,
                        OIDsHelper.ToString(attributeInfo.AttributeOID)));
				}

				List<ObjectProperty> objectProperty = new List<ObjectProperty>();

				if ((fields & AttributeDescription.Fields.DisplayName) != 0 &&
					attributeInfo.DisplayName != null  && attributeInfo.DisplayName != currentInfo.DisplayName)
				{
					objectProperty.Add(ObjectPropertyBuilder.Create(attributeInfo.DisplayName,
						DSDOC.ObjectDataManagment.Schema.PropertyTags.DisplayName));
				}

				if ((fields & AttributeDescription.Fields.Name) != 0 && attributeInfo.Name != null &&
					attributeInfo.Name != currentInfo.Name)
				{
					// A rename is checked only among the parent category's own attributes,
					// case-insensitively.
					_ValidateAttributeNotExists(attributeInfo.ParentCategoryOID, attributeInfo.Name);
					objectProperty.Add(ObjectPropertyBuilder.Create(attributeInfo.Name,
						PropertyTags.UniqueName));
				}

				if ((fields & AttributeDescription.Fields.Description) != 0 && 
					attributeInfo.Description != null && attributeInfo.Description != currentInfo.Description)
				{
					objectProperty.Add(ObjectPropertyBuilder.Create(attributeInfo.Description,
						DSDOC.ObjectDataManagment.Schema.PropertyTags.Description));
				}

                AttributeDescription newValue = new AttributeDescription(currentInfo);
                List<OID> parentCategoryList = new List<OID>() { attributeInfo.ParentCategoryOID };

				if ((fields & AttributeDescription.Fields.Tag) != 0)
				{
					// Id or type values of 0 or -1 mean "keep the current one" in the merged tag.
					if (attributeInfo.Tag.Id != 0 && attributeInfo.Tag.Id != -1)
					{
                        newValue.Tag.Id = attributeInfo.Tag.Id;
					}
					if (attributeInfo.Tag.Type != 0 && attributeInfo.Tag.Type != -1)
					{
                        newValue.Tag.Type = attributeInfo.Tag.Type;
					}
				}

                // Reference status comes from the merged type, so a type change in the same call
                // decides how empty reference fields are treated.
                bool referenceProperty = PropertyTag.TypeRemoveFlags(newValue.Tag.Type) == 3840;

                if ((fields & AttributeDescription.Fields.ContainedCategoryOID) != 0)
                {
                    // For reference attributes an empty or unspecified input keeps the current
                    // reference; for other types any input, empty included, is taken.
                    if (!OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ContainedCategoryOID) || !referenceProperty)
                    {
                        newValue.ContainedCategoryOID = attributeInfo.ContainedCategoryOID;
                    }
                }
                if ((fields & AttributeDescription.Fields.ViewCategoryOID) != 0)
                {
                    if (!OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ViewCategoryOID) || !referenceProperty)
                    {
                        newValue.ViewCategoryOID = attributeInfo.ViewCategoryOID;
                    }
                }
                if ((fields & AttributeDescription.Fields.DictionaryOID) != 0)
                {
                    newValue.DictionaryOID = attributeInfo.DictionaryOID;
                }

                if ((fields & AttributeDescription.Fields.AttributeCategoryOID) != 0 && !OIDsHelper.IsEmptyOrUnspecified(attributeInfo.AttributeCategoryOID))
                {
                    objectProperty.Add(ObjectPropertyBuilder.Create(attributeInfo.AttributeCategoryOID,
                        DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                    parentCategoryList.Add(attributeInfo.AttributeCategoryOID);
                }
                if ((fields & AttributeDescription.Fields.ViewCategoryOID) != 0 && !OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ViewCategoryOID))
                {
                    parentCategoryList.Add(newValue.ViewCategoryOID);
                }
                if ((fields & AttributeDescription.Fields.ContainedCategoryOID) != 0 && !OIDsHelper.IsEmptyOrUnspecified(attributeInfo.ContainedCategoryOID))
                {
                    parentCategoryList.Add(newValue.ContainedCategoryOID);
                }

                // Without the Tag field the caller's tag is replaced by the stored one, so that
                // validation judges reference fields against the real type.
                if ((fields & AttributeDescription.Fields.Tag) == 0)
                    attributeInfo.Tag = newValue.Tag;
                _ValidateAttributeInfo(ref attributeInfo);
                _PrepareAttributeReference(attributeInfo.AttributeOID, PropertyTags.ContainedCategory,
                    objectProperty, newValue.ContainedCategoryOID, currentInfo.ContainedCategoryOID,
                    attributeInfo.ContainedCategoryOID, true);

                // An explicitly unspecified view category overrides the retention above, so
                // _PrepareAttributeReference deletes the stored view reference.
                if ((fields & AttributeDescription.Fields.ViewCategoryOID) != 0 &&
                    OIDsHelper.IsUnspecified(attributeInfo.ViewCategoryOID))
                {
                    newValue.ViewCategoryOID = attributeInfo.ViewCategoryOID;
                }

                _PrepareAttributeReference(attributeInfo.AttributeOID, PropertyTags.ViewCategory,
                    objectProperty, newValue.ViewCategoryOID, currentInfo.ViewCategoryOID,
                    attributeInfo.ViewCategoryOID, true);

                // Dictionary references are deleted only when unspecified, because deleteEmpty is
                // false; an empty value is queued like any other.
                _PrepareAttributeReference(attributeInfo.AttributeOID, PropertyTags.Dictionary,
                    objectProperty, newValue.DictionaryOID, currentInfo.DictionaryOID,
                    attributeInfo.DictionaryOID, false);

                if ((fields & AttributeDescription.Fields.Tag) != 0)
				{
					if (newValue.Tag.Id != currentInfo.Tag.Id)
					{
						objectProperty.Add(ObjectPropertyBuilder.Create(attributeInfo.Tag.Id,
							PropertyTags.PropertyId));
					}
					if (newValue.Tag.Type != currentInfo.Tag.Type)
					{
						objectProperty.Add(ObjectPropertyBuilder.Create(attributeInfo.Tag.Type,
							PropertyTags.PropertyType));
					}
				}
				if ((fields & AttributeDescription.Fields.Inheritable) != 0 &&
					attributeInfo.Inheritable != InheritanceInfo.Unspecified && attributeInfo.Inheritable != currentInfo.Inheritable)
				{
					objectProperty.Add(ObjectPropertyBuilder.Create(attributeInfo.Inheritable == InheritanceInfo.Inherited,
						PropertyTags.Inheritable));
				}
				// Format is written whenever it is in the mask, even when it equals the stored
				// value.
				if ((fields & AttributeDescription.Fields.Format) != 0)
				{
					objectProperty.Add(ObjectPropertyBuilder.Create(attributeInfo.Format,
						PropertyTags.Format));
				}

				// When nothing is queued the method returns before SetProperties and the commit.
				if (objectProperty.Count == 0)
					return;

				_ObjectsProvider.SetProperties(new OID[] { attributeInfo.AttributeOID }, new ObjectProperty[][] { objectProperty.ToArray() });

				tl.CommitTransaction();
                if (_CategoriesController != null)
                {
                    _CategoriesController.InvalidateAllCaches();
                }
			}
		}

		/// <summary>
		/// Get categories oids by their names.
		/// </summary>
		/// <param name="names">Category names.</param>
		/// <returns>Categories oids.</returns>
		public OID[] FindCategories(params string[] names)
		{
			// Resolves names through the cache. Names whose lookup misses or yields an empty or
			// unspecified OID go to nameMap with every position they occupy. One storage lookup
			// serves all missing names, and each answer, Unspecified included, is stored back.
			// Example: names ["A","a","B"] with A uncached give nameMap {"A":{0,1}}.
			if (names == null || names.Length == 0)
				throw new ArgumentNullException("names");

            if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
                return _ReallyFindCategories(names);

			// caching
			Dictionary<string, HashSet<int>> nameMap = new Dictionary<string,HashSet<int>>(StringComparer.OrdinalIgnoreCase);
			OID[] categoryOIDs = new OID[names.Length];

			for (int i = 0; i < names.Length; i++)
			{
				// Both the miss check and the empty-result check can add the same index; HashSet
				// keeps it once.
				if (!_CategoriesController.TryGetCachedCategoryOID(names[i], out categoryOIDs[i]))
				{
					HashSet<int> duplicateList;
					if (!nameMap.TryGetValue(names[i], out duplicateList))
					{
						duplicateList = new HashSet<int>();
						nameMap.Add(names[i], duplicateList);
					}
					duplicateList.Add(i);
				}
				if (OIDsHelper.IsEmptyOrUnspecified(categoryOIDs[i]))
				{
					HashSet<int> duplicateList;
					if (!nameMap.TryGetValue(names[i], out duplicateList))
					{
						duplicateList = new HashSet<int>();
						nameMap.Add(names[i], duplicateList);
					}
					duplicateList.Add(i);
				}
			}
			if (nameMap.Count == 0)
			{
				return categoryOIDs;
			}

			string[] newNames = nameMap.GetKeyArray();
			OID[] newOIDs = _ReallyFindCategories(newNames);

			for (int i = 0; i < newOIDs.Length; i++)
			{
				_CategoriesController.StoreCategoryNameOID(newNames[i], newOIDs[i]);
				HashSet<int> duplicateList;
				if (nameMap.TryGetValue(newNames[i], out duplicateList))
				{
					foreach (int duplicateListIndex in duplicateList)
					{
						categoryOIDs[duplicateListIndex] = newOIDs[i];
					}
				}
			}
			return categoryOIDs;
		}

		/// <summary>
		/// Get categories oids by their names.
		/// fast finding witout caching.
		/// </summary>
		/// <param name="names">Category names.</param>
		/// <returns>Categories oids.</returns>
		public OID[] _ReallyFindCategories(params string[] names)
		{
			// Scans the caller's readable categories and their unique names, matching
			// case-insensitively; names with no match return UnspecifiedObjectOID. If two
			// categories share a name, the later one in the scan wins.
			if (names == null || names.Length == 0)
				return new OID[0];
			OID[] categoryOIDs = Categories;
			ObjectProperty[][] categoryNames = _ObjectsProvider.GetProperties(categoryOIDs, new TPropertyTag[] {PropertyTags.UniqueName});
			// Maps each distinct name to all positions where it appears, so duplicate inputs are
			// filled in one pass.
			Dictionary<string, HashSet<int>> indexMap = new Dictionary<string, HashSet<int>> (StringComparer.OrdinalIgnoreCase);
			OID[] result = new OID[names.Length];
            for (int j = 0; j < names.Length; j++)
			{
				HashSet<int> duplicateList;
				if (!indexMap.TryGetValue(names[j], out duplicateList))
				{
					duplicateList = new HashSet<int>();
					indexMap.Add(names[j], duplicateList);
				}
				duplicateList.Add(j);
                result[j] = DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                
			}
			for (int i = 0; i < categoryNames.Length; i++)
			{
				HashSet<int> duplicateList;
				if (categoryNames[i] != null &&
					categoryNames[i][0].Value.Discriminator == 31 &&
					indexMap.TryGetValue(categoryNames[i][0].Value.GetwstrVal(), out duplicateList))
				{
					foreach (int duplicateListIndex in duplicateList)
					{
						result[duplicateListIndex] = categoryOIDs[i];
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Get properties ids list by their names.
		/// </summary>
		/// <param name="propertyTagIds">Property id. </param>
		/// <returns>Attributes oids.</returns>
		public AttributeOIDByTagId[] FindAttributes(params short[] propertyTagIds)
		{
			// Finds the attributes that carry each requested property id across all readable
			// categories. Found attributes are grouped by id, and one entry is returned per
			// requested id, in input order. AttributeOIDs stays null for an id with no attribute.
			if (propertyTagIds == null || propertyTagIds.Length == 0)
				throw new ArgumentNullException("propertyTagIds");
			using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Read))
			{
				TableRestrictionHelper trh = new TableRestrictionHelper(DS.resOR.ConstVal);

				foreach (short attributeTagId in propertyTagIds)
				{
					// One OR-ed equality term per id, so a single container query finds every
					// candidate.
					trh.Add(new PropertyRestrictionHelper(PropertyTags.PropertyId, attributeTagId,DS.relopEQ.ConstVal));
				}

				// Ok, slow I hope is not often needed.
				OID[] attributesOIDs = _ObjectsProvider.GetChildren(
					Categories, new TPropertyTag[] {PropertyTags.AttributesContainer}, trh.GetTableRestriction());
				Dictionary<int, List<OID>> idResultsRowIndexMap = new Dictionary<int,List<OID>>();

				if (attributesOIDs != null && attributesOIDs.Length != 0)
				{
					ObjectProperty[][] tagIds = _ObjectsProvider.GetProperties(attributesOIDs,
						new TPropertyTag[] {PropertyTags.PropertyId});

					for (int i = 0; i < tagIds.Length; i++)
					{
						if (tagIds[i] != null && PropertyTag.Equals(tagIds[i][0].PropertyTag, PropertyTags.PropertyId))
						{
							List<OID> oids;
							// Grouping by the stored id lets several categories' attributes with
							// the same id share one entry.
							if (!idResultsRowIndexMap.TryGetValue(tagIds[i][0].Value.GetiVal(), out oids))
							{
								oids = new List<OID>();
								idResultsRowIndexMap.Add(tagIds[i][0].Value.GetiVal(), oids);
							}
							oids.Add(attributesOIDs[i]);
						}
					}
				}
				AttributeOIDByTagId[] result = new AttributeOIDByTagId[propertyTagIds.Length];
				for (int i = 0; i < propertyTagIds.Length; i++)
				{
					result[i].PropertyTagId = propertyTagIds[i];
					List<OID> oids;
					if (idResultsRowIndexMap.TryGetValue(propertyTagIds[i], out oids))
					{
						result[i].AttributeOIDs = oids.ToArray();
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Get attribute ids list by their names.
		/// </summary>
		/// <param name="categoryOIDs">Category id.</param>
		/// <param name="attributeNames">Attribute names.</param>
		/// <param name="includeParentCategories">True, if need include parent categories. False, otherwise.</param>
		/// <returns>Attributes ids.</returns>
		public OID[][] GetAttributeOIDs(OID[] categoryOIDs, string[][] attributeNames, bool includeParentCategories)
		{
			// Resolves attribute names to OIDs per category. An unspecified category leaves its
			// row null, and a null or empty name list returns every attribute of the category
			// without ranking. The three argument checks all raise ArgumentNullException, the
			// length mismatch included.
			if (categoryOIDs == null || categoryOIDs.Length == 0)
				throw new ArgumentNullException("categoryOIDs");
			if (attributeNames == null || attributeNames.Length == 0)
				throw new ArgumentNullException("attributeNames");
			if (attributeNames.Length != categoryOIDs.Length)
				throw new ArgumentNullException("attributeNames.Length != categoryOIDs.Length");

			using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Read))
			{
				OID[][] resultOIDs = new OID[categoryOIDs.Length][];
				for (int i = 0; i < categoryOIDs.Length; ++i)
				{
                    if(!OIDsHelper.IsUnspecified(categoryOIDs[i]))
                    {
                        OID[] resultInternal = null;
                        if (attributeNames[i] == null || attributeNames[i].Length == 0)
                        {
                            resultInternal = _GetAllAttributes(categoryOIDs[i],
                                new TableRestriction(), includeParentCategories);
                        }
                        else
                        {
                            OID[] result = new OID[attributeNames[i].Length];

                            // name to IndexDictionary
                            Dictionary<string, List<int>> IndexMap =
                                new Dictionary<string, List<int>>();

                            TableRestrictionHelper partial = null;

                            // Names are queried in chunks of at most 200, each chunk one OR of
                            // UniqueName restrictions built with the same parameter value. With
                            // 200 names or fewer the single result is used directly.
                            for (int index = 0; index < attributeNames[i].Length; index += 200)
                            {
                                int subArrayLength =
                                    Math.Min(attributeNames[i].Length - index, 200);
                                if (partial == null)
                                {
                                    partial = new TableRestrictionHelper(DS.resOR.ConstVal,
                                                                               subArrayLength);
                                }
                                else
                                {
                                    partial.Clear(false);
                                }
                                for (int j = index; j < index + subArrayLength; j++)
                                {
                                    // Each slot starts as UnspecifiedObjectOID, which remains the
                                    // answer for names with no attribute.
                                    result[j] = DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                                    string name = attributeNames[i][j];
                                    // Keys are upper-cased with ToUpper, so names differing only
                                    // in case share one key. Example: ["Title","title"] both map
                                    // to "TITLE" and both slots get the same OID.
                                    string upperCasedName = name.ToUpper();
                                    List<int> duplicateList;
                                    if (!IndexMap.TryGetValue(upperCasedName, out duplicateList))
                                    {
                                        duplicateList = new List<int>();
                                        IndexMap.Add(upperCasedName, duplicateList);
                                    }
                                    duplicateList.Add(j);
                                    partial.Add(new PropertyRestrictionHelper(PropertyTags.UniqueName, name,
                                        RestrictionParametersBuilder.Create(65536)));
                                }
                                OID[] localResult = _GetAllAttributes(categoryOIDs[i],
                                    partial.GetTableRestriction(), includeParentCategories);
                                if (subArrayLength == attributeNames[i].Length)
                                {
                                    resultInternal = localResult;
                                    break;
                                }
                                if (resultInternal == null)
                                {
                                    resultInternal = new OID[attributeNames[i].Length];
                                }

                                Array.Copy(localResult, 0, resultInternal, index, subArrayLength);
                            }

                            if (resultInternal != null && resultInternal.Length != 0)
                            {
                                ObjectProperty[][] getResult = _ObjectsProvider.GetProperties(
                                    resultInternal, new TPropertyTag[] { PropertyTags.UniqueName });
                                for (int j = 0; j < getResult.Length; j++)
                                {
                                    List<int> duplicateList;
                                    // Found attributes are matched back by upper-cased unique
                                    // name, filling every position recorded for that name.
                                    if (getResult[j] != null &&
                                        PropertyTag.Equals(getResult[j][0].PropertyTag, PropertyTags.UniqueName) &&
                                        IndexMap.TryGetValue(getResult[j][0].Value.GetwstrVal().ToUpper(), out duplicateList))
                                    {
                                        foreach (int index in duplicateList)
                                        {
                                            result[index] = resultInternal[j];
                                        }
                                    }
                                }
                                for (int j = 0; j < result.Length; ++j)
                                {
                                    OID oid = result[j];
                                    if (OIDsHelper.IsEmpty(oid))
                                        result[j] = DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                                }
                                resultInternal = result;
                            }
                            else
                            {
                                // When nothing was found every slot is UnspecifiedObjectOID,
                                // keeping the row as long as the name list.
                                resultInternal = new OID[attributeNames[i].Length];
                                for (int j = 0; j < attributeNames[i].Length; ++j)
                                {
                                    resultInternal[j] = DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                                }
                            }
                        }

                        resultOIDs[i] = resultInternal;
                    }
				}
				return resultOIDs;
			}
		}

		/// <summary>
		/// Get attribute property tags structure.
		/// </summary>
		/// <param name="categoryOIDs">Category ids.</param>
		/// <param name="attributeNames">Attribute names.</param>
		/// <param name="includeParentCategories">True, if need return attribute tags fot parent categories. False, otherwise.</param>
		/// <returns>Attributes tags.</returns>
        public TPropertyTag[][] GetPropertyTags(OID[] categoryOIDs, string[][] attributeNames,
            bool includeParentCategories)
        {
            // Cached path: descriptions carrying only attribute names and tags are fetched. A row
            // is filled only when the returned description is for the requested category and is
            // not the DefaultUserOID entry; other rows stay null. Names with no matching attribute
            // leave a default tag.
            if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
                return _ReallyGetPropertyTags(categoryOIDs, attributeNames, includeParentCategories);
            else
            {
                CategoryDescription[] categoryDescriptions = GetCategoryDescriptions(categoryOIDs,
                    CategoryDescription.Fields.None, AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag,
                    includeParentCategories);
                TPropertyTag[][] propertyTags = new TPropertyTag[categoryDescriptions.Length][];

                for (int i = 0; i < categoryDescriptions.Length; i++)
                {
                    // One category.
                    if (!OIDsHelper.Equals(DSDOC.ObjectDataManagment.UserPropertyTag.DefaultUserOID,
                        categoryDescriptions[i].CategoryOID) &&
                        OIDsHelper.Equals(categoryOIDs[i], categoryDescriptions[i].CategoryOID))
                    {
                        propertyTags[i] = new TPropertyTag[attributeNames[i].Length];
                        for (int j = 0; j < attributeNames[i].Length; ++j)
                        {
                            // One attribute.
                            AttributeDescription info = categoryDescriptions[i].FindAttribute(attributeNames[i][j]);
                            if (info != null)
                            {
                                propertyTags[i][j] = info.Tag;
                            }
                        }
                    }
                }
                return propertyTags;
            }
        }

        /// <summary>
        /// Storage path: names are resolved to OIDs with GetAttributeOIDs, then each attribute's
        /// PropertyId and PropertyType are read. A category with no OIDs gives a null row, and
        /// attributes without properties keep a default tag.
        /// </summary>
        public TPropertyTag[][] _ReallyGetPropertyTags(OID[] categoryOIDs, string[][] attributeNames, bool includeParentCategories)
		{
            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Read))
            {
                OID[][] attributeOIDs = GetAttributeOIDs(categoryOIDs, attributeNames, includeParentCategories);
                TPropertyTag[][] propertyTags = new TPropertyTag[categoryOIDs.Length][];
                for (int i = 0; i < attributeOIDs.Length; i++)
                {
                    if (attributeOIDs[i] == null || attributeOIDs[i].Length == 0)
                    {
                        propertyTags[i] = null;
                        continue;
                    }
                    propertyTags[i] = new TPropertyTag[attributeOIDs[i].Length];
                    ObjectProperty[][] getResult = _ObjectsProvider.GetProperties(attributeOIDs[i],
                        new TPropertyTag[] { PropertyTags.PropertyId, PropertyTags.PropertyType });
                    for (int j = 0; j < getResult.Length; j++)
                    {
                        if (getResult[j] != null)
                        {
                            if (PropertyTag.Equals(getResult[j][0].PropertyTag, PropertyTags.PropertyId))
                            {
                                propertyTags[i][j].Id = getResult[j][0].Value.GetiVal();
                            }
                            if (PropertyTag.Equals(getResult[j][1].PropertyTag, PropertyTags.PropertyType))
                            {
                                propertyTags[i][j].Type = getResult[j][1].Value.GetiVal();
                            }
                        }
                    }
                }
                return propertyTags;
            }
		}

		/// <summary>
		/// Get attribute property tags structure.
		/// </summary>
		/// <param name="categoryOIDs">Category ids.</param>
		/// <param name="attributeNames">Attribute names.</param>
		/// <param name="includeParentCategories">True, if need return attribute tags fot parent categories. False, otherwise.</param>
		/// <returns>Attributes tags.</returns>
		public TPropertyTag[][] GetPropertyTags(OID[] categoryOIDs,
												string[] attributeNames,
												bool includeParentCategories)
		{
			// The same name array object is used for every category row.
			int count = categoryOIDs.Length;
			string[][] attributeNamesNewFormat = new string[count][];
			for (int i = 0; i != count; i++)
			{
				attributeNamesNewFormat[i] = attributeNames;
			}
			return GetPropertyTags(categoryOIDs, attributeNamesNewFormat, includeParentCategories);
		}

        /// <summary>
        /// Get AttributeDisplayName By UniqueName .
        /// </summary>
        /// <param name="categoryOID">Categorie OID</param>
        /// <param name="attributeUniqueNames">List of Attribute oids.</param>
        /// <returns>AttributeDisplayName String </returns>
        public string[] GetAttributeDisplayNamesFromUniqueNames(OID categoryOID, params string[] attributeUniqueNames)
        {
            // Looks up the category description with all attribute fields and parent attributes,
            // then maps requested unique names to display names. Matching is case-sensitive with
            // the default string comparer. Names with no matching attribute come back as null,
            // because each requested name is put in the dictionary first.
            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Read))
            {
                CategoryDescription description = GetCategoryDescriptions(new OID[] { categoryOID },
                    CategoryDescription.Fields.None, AttributeDescription.Fields.All, true)[0];

                if (description == null || description.Attributes == null)
                {
                    return new string[0];
                }
                Dictionary<string, string> uniqueNamesValues = new Dictionary<string, string>();
                foreach (var uniqueName in attributeUniqueNames)
                {
                    uniqueNamesValues[uniqueName] = null;
                }
                foreach (var attribute in description.Attributes)
                {
                    if (uniqueNamesValues.ContainsKey(attribute.Name))
                    {
                        uniqueNamesValues[attribute.Name] = attribute.DisplayName;
                    }
                }
                string[] result = new string[attributeUniqueNames.Length];
                for (int i = 0; i < attributeUniqueNames.Length; ++i)
                {
                    if (!uniqueNamesValues.TryGetValue(attributeUniqueNames[i], out result[i]))
                    {
                        result[i] = string.Empty;
                    }
                }
                return result;
            }
        }

		/// <summary>
		/// Get attribute ids list by their names.
		/// </summary>
		/// <param name="categoryOID">Category id.</param>
		/// <param name="attributeNames">Attribute names.</param>
		/// <param name="includeParentCategories">True, if need include parent categories. False, otherwise.</param>
		/// <returns>Attributes ids.</returns>
		public OID[] GetAttributeOIDs(OID categoryOID, string[] attributeNames, bool includeParentCategories)
		{
			// Single-category convenience; it returns the first row of the batch call.
			return GetAttributeOIDs(new OID[]{categoryOID}, new string[][] {attributeNames},
				includeParentCategories)[0];
		}

		/// <summary>
		/// Get attribute ids list by category names for each categories.
		/// </summary>
		/// <param name="categoryNames">Category names.</param>
		/// <param name="attributeNames">Attribute list for each category names.</param>
		/// <param name="includeParentCategories">True, if need include parent categories. False, otherwise.</param>
		/// <returns>Attributes ids.</returns>
		public OID[][] GetAttributeOIDs(string[] categoryNames, string[][] attributeNames, bool includeParentCategories)
		{
			using (new TransactionLocker(_UserConnection, LockType.Read))
			{

				// Category names are resolved through FindCategories; an unknown name becomes
				// UnspecifiedObjectOID and therefore a null row in the result.
				return GetAttributeOIDs(FindCategories(categoryNames), attributeNames, includeParentCategories);
			}
		}

		/// <summary>
		/// Get attribute property tags structure by category names for each categories.
		/// </summary>
		/// <param name="categoryNames">Category names.</param>
		/// <param name="attributeNames">Attribute list for each category names.</param>
		/// <param name="includeParentCategories">True, if need return attribute tags fot parent categories. False, otherwise.</param>
		/// <returns>Attributes tags.</returns>
		public TPropertyTag[][] GetPropertyTags(string[] categoryNames, string[][] attributeNames,
			bool includeParentCategories)
		{
			using (new TransactionLocker(_UserConnection, LockType.Read))
			{
				// Category names are resolved to OIDs through FindCategories and then passed to
				// the OID-based tag lookup.
				return GetPropertyTags(FindCategories(categoryNames), attributeNames, includeParentCategories);
			}
		}

		/// <summary>
		/// Get attribute property tags structure.
		/// </summary>
		/// <param name="categoryOID">Category id.</param>
		/// <param name="attributeNames">Attribute names.</param>
		/// <param name="includeParentCategories">True, if need return attribute tags fot parent categories. False, otherwise.</param>
		/// <returns>Attributes tags.</returns>
		public TPropertyTag[] GetPropertyTags(OID categoryOID, string[] attributeNames, bool includeParentCategories)
		{
			using (new TransactionLocker(_UserConnection, LockType.Read))
			{
				// Single-category convenience; it returns the first row of the batch call.
				return GetPropertyTags(new OID[] { categoryOID }, new string[][] { attributeNames }, includeParentCategories)[0];
			}
		}

        /// <summary>
        /// Get categories.
        /// </summary>
        /// <param name="objectOIDs">List of objects id.</param>
        /// <returns>Catedories id arrays for objects. If some object value isn't categor, returns false.</returns>
        public OID[] GetObjectsCategory(params OID[] objectOIDs)
        {
            // With a usable cache the controller answers the whole request; otherwise each
            // object's ObjectCategoryOID is read from storage.
            if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
                return _RealGetObjectsCategory(objectOIDs);
            else return _CategoriesController.GetCachedCategoryOIDs(objectOIDs);
        }

        private OID[] _RealGetObjectsCategory(params OID[] objectOIDs)
        {
            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Read))
            {
                OID[] result = new OID[objectOIDs.Length];
                ObjectProperty[][] categoryOIDsInfo = _ObjectsProvider.GetProperties(objectOIDs,
                    new TPropertyTag[] { DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });
                for (int i = 0; i < categoryOIDsInfo.Length; i++)
                {
                    // An object without a row, or whose property tag differs, yields
                    // UnspecifiedObjectOID instead of throwing.
                    if (categoryOIDsInfo[i] == null
                        || !PropertyTag.Equals(categoryOIDsInfo[i][0].PropertyTag,
                            DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
                    {
                        result[i] = DSDOC.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                    }
                    else
                    {
                        result[i] = categoryOIDsInfo[i][0].Value.GetoidVal();
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Get category of some object by his id.
        /// </summary>
        /// <param name="objectOID">Object id. Should have category.</param>
        /// <returns>Category oid.</returns>
        public OID GetObjectCategory(OID objectOID)
        {
            return GetObjectsCategory(new OID[] {objectOID})[0];
        }

        /// <summary>
        /// Set objects categories.
        /// </summary>
        /// <param name="objectOIDs">List of objects id.</param>
        /// <param name="categoryOIDs">List of category id.</param>
        /// <returns>True, if category was setted successfully. False otherwise.</returns>
        public bool[] SetObjectCategories(OID[] objectOIDs, OID[] categoryOIDs)
        {
            // Writes ObjectCategoryOID for each object, pairing objects and categories by
            // position. A flag is true only when the object result is NoError and the property
            // result is non-negative; parents and caches are not touched.
            if (objectOIDs == null || objectOIDs.Length == 0)
                throw new ArgumentException("objectOIDs");
            if (categoryOIDs == null || categoryOIDs.Length == 0)
                throw new ArgumentException("categoryOIDs");
            if (objectOIDs.Length != categoryOIDs.Length)
                throw new ArgumentException("objectOIDs.Length != categoryOIDs.Length");

			bool[] isOk = new bool[objectOIDs.Length];
			List<OID> filteredObjectOIDs = new List<OID>(objectOIDs.Length);
			List<OID> filteredCategoryOIDs = new List<OID>(categoryOIDs.Length);
			List<int> indexList = new List<int>();
			for (int i = 0; i < objectOIDs.Length; ++i)
			{
				filteredObjectOIDs.Add(objectOIDs[i]);
				filteredCategoryOIDs.Add(categoryOIDs[i]);
				indexList.Add(i);
			}
			if (filteredObjectOIDs.Count != objectOIDs.Length)
			{
				objectOIDs = filteredObjectOIDs.ToArray();
				categoryOIDs = filteredCategoryOIDs.ToArray();
			}

            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {
                ObjectProperty[][] propertyArrays = new ObjectProperty[objectOIDs.Length][];
                for (int i = 0; i < categoryOIDs.Length; i++)
                {
                    propertyArrays[i] = new ObjectProperty[1];
                    propertyArrays[i][0].PropertyTag = DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;
                    propertyArrays[i][0].Value.SetoidVal(categoryOIDs[i]);
                }
                // One SetProperties call writes every pair, and results are mapped back through
                // indexList to the caller's positions.
                ObjectModificationResult[] modResults = _ObjectsProvider.SetProperties(objectOIDs, propertyArrays);
                for (int i = 0; i < propertyArrays.Length; i++)
                {
                    isOk[indexList[i]] = (modResults[i].ObjectResult == ObjectResult.NoError)
                        &&
                        (modResults[i].PropertyResults[0] >= 0);
                }
                tl.CommitTransaction();
                return isOk;
            }
        }

        /// <summary>
        /// Determine if the some objects belong to some categories.
        /// </summary>
        /// <param name="objectOIDs">Objects OIDs.</param>
        /// <param name="categoryOIDs">Categories OIDs.</param>
        /// <param name="includeParentCategories">If true, category and his parents checking.
        /// Elsewhere only category is checking. </param>
        /// <returns>True, if the object belong to the category or return false.</returns>
        public bool[] AreObjectsBelongToCategories(OID[] objectOIDs,
                                                    OID[] categoryOIDs,
                                                    bool includeParentCategories)
        {
            // Reads each object's category and asks IsOrInheritedFrom whether it equals or
            // descends from the paired category. Objects without an OID-typed category stay false.
            if (objectOIDs == null || objectOIDs.Length == 0)
                throw new ArgumentNullException("objectOIDs");
            if (categoryOIDs == null || categoryOIDs.Length == 0)
                throw new ArgumentNullException("categoryOIDs");
            if (objectOIDs.Length != categoryOIDs.Length)
                throw new ArgumentNullException("objectOIDs.Length != categoryOIDs.Length");

            using (new TransactionLocker(_UserConnection, LockType.Read))
            {
                ObjectProperty[][] categoryOIDsInfo = _ObjectsProvider.GetProperties(objectOIDs,
                    new TPropertyTag[] { DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });
                bool[] result = new bool[objectOIDs.Length];
                if (categoryOIDsInfo != null)
                {
                    for (int i = 0; i < categoryOIDsInfo.Length; i++)
                    {
                        if (categoryOIDsInfo[i] != null
                            && categoryOIDsInfo[i][0].Value.Discriminator == DS.ptOID.ConstVal)
                        {
                            result[i] = IsOrInheritedFrom(categoryOIDsInfo[i][0].Value.GetoidVal(),
                                categoryOIDs[i]);
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Determine if the some object belong to some category.
        /// </summary>
        /// <param name="objectOID">Object OID.</param>
        /// <param name="categoryOID">Category OID.</param>
        /// <param name="includeParentCategory">If true, category and his parents checking.
        /// Elsewhere only category is checking. </param>
        /// <returns>True, if the object belong to the category or return false.</returns>
        public bool IsObjectBelongsToCategory(OID objectOID, OID categoryOID, bool includeParentCategory)
        {
            return AreObjectsBelongToCategories(new OID[] { objectOID },
                                new OID[] { categoryOID },
                                includeParentCategory)[0];
        }

        /// <summary>
        /// Get category description by objectOID.
        /// </summary>
        /// <param name="objectOIDs">List of object id.</param>
        /// <param name="fieldsMask">Fields mask</param>
        /// <param name="attributeFieldsMask">Attribute fields mask</param>
        /// <param name="includeParentCategories">True if category with his parents, else - True</param>
        /// <returns>Array of categories Description objects with objectOIDs</returns>
        public CategoryDescription[] GetObjectsCategoryDescription(OID[] objectOIDs,
            CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask,
			bool includeParentCategories)
        {
            // Object categories come from GetObjectsCategory, cached or not, and are then
            // described through GetCategoryDescriptions with the same masks.
            return GetCategoryDescriptions(GetObjectsCategory(objectOIDs), fieldsMask, attributeFieldsMask,
				includeParentCategories);
        }

		/// <summary>
		/// Determine if the some objects belong to some category.
		/// </summary>
		/// <param name="objectOIDs">Objects OIDs.</param>
		/// <param name="categoryOID">Category OID.</param>
		/// <param name="includeParentCategories">If true, category and his parents checking.
		/// Elsewhere only category is checking.</param>
		/// <returns>True, if the objects belong to the category or return false.</returns>
		public bool[] AreObjectsBelongToCategory(OID[] objectOIDs, OID categoryOID, bool includeParentCategories)
		{
			// Checks many objects against one category. An object without an OID-typed category is
			// treated as belonging to CategoryObjectOID, so it matches only that category or a
			// category it descends from.
			if (objectOIDs == null || objectOIDs.Length == 0)
				throw new ArgumentNullException("objectOIDs");
			ObjectProperty[][] propertyArray = _ObjectsProvider.GetProperties(objectOIDs,
				new TPropertyTag[] { DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });
			OID[] objects = new OID[objectOIDs.Length];
			OID[] categories = new OID[objectOIDs.Length];
			for (int i = 0; i < propertyArray.Length; ++i)
			{
				categories[i] = categoryOID;
				if (propertyArray[i][0].Value.Discriminator != DS.ptOID.ConstVal)
				{
					objects[i] = Schema.Categories.CategoryObjectOID;
				}
				else
				{
					objects[i] = propertyArray[i][0].Value.GetoidVal();
				}

			}

			return IsOrInheritedFrom(objects, categories);
		}

		/// <summary>
		/// Determine is categories or not.
		/// </summary>
		/// <param name="categoryOIDs">Object OIDs.</param>
		/// <returns>True, if an object is category or return false.</returns>
        public ObjectCorrespondence[] AreCategories(params OID[] categoryOIDs)
        {
            // Cached path: the controller answers positives. Each OID it does not know as a
            // category is checked in storage through _RealAreCategories, and the answers are
            // placed back by index, so a category missing from the cache is still reported.
            if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
                return _RealAreCategories(categoryOIDs);
            else
            {
                // filling only All object OIDs
                List<OID> objectOIDs = new List<OID>();
                List<int> indexList = new List<int>();
                ObjectCorrespondence[] result = new ObjectCorrespondence[categoryOIDs.Length];
                for (int i = 0; i < categoryOIDs.Length; i ++)
                {
                    result[i] = (_CategoriesController.IsCategory(categoryOIDs[i]))
                            ? ObjectCorrespondence.Corresponding
                            : ObjectCorrespondence.NotCorresponding;
                    if (result[i] != ObjectCorrespondence.Corresponding)
                    {
                        objectOIDs.Add(categoryOIDs[i]);
                        indexList.Add(i);
                    }
                }

                if (objectOIDs.Count == 0)
                    return result;

                ObjectCorrespondence[] readResult =
                    _RealAreCategories(objectOIDs.ToArray());

                for (int i = 0; i < readResult.Length; i++)
                {
                    result[indexList[i]] = readResult[i];
                }
                return result;
            }
        }

        /// <summary>
        /// Runs in the administrator role so the answer does not depend on the caller's rights to
        /// the storage object. A parent of unspecified gives NotExist.
        /// </summary>
        private ObjectCorrespondence[] _RealAreCategories(params OID[] categoryOIDs)
        {
            //To must use admin right for correct resule when once have not right to view attribute storage object
            _UserConnection.EnterRole(DSDOC.AccessControl.Schema.Objects.AdministratorUserOID);

            try
            {
                // A category's parent is the categories storage. An unspecified parent gives
                // NotExist, and any other parent gives NotCorresponding.
                OID[] parentOIDs = _ObjectsProvider.AccessControlManager.GetParents(categoryOIDs);
                ObjectCorrespondence[] result = new ObjectCorrespondence[categoryOIDs.Length];
                for (int i = 0; i < categoryOIDs.Length; i++)
                {
                    if (OIDsHelper.Equals(parentOIDs[i], Schema.Objects.CategoriesStorageOID))
                    {
                        result[i] = ObjectCorrespondence.Corresponding;
                    }
                    else if (OIDsHelper.IsUnspecified(parentOIDs[i]))
                    {
                        result[i] = ObjectCorrespondence.NotExist;
                    }
                    else
                    {
                        result[i] = ObjectCorrespondence.NotCorresponding;
                    }

                }
                return result;
            }
            finally
            {
                // Leaving the role in finally restores the caller's rights even when the parent
                // lookup throws.
                _UserConnection.LeaveRole();
            }

        }

		/// <summary>
		/// Determine is category or not.
		/// </summary>
		/// <param name="categoryOID">Category id.</param>
		/// <returns>True, if an object is category or return false.</returns>
		public ObjectCorrespondence IsCategory(OID categoryOID)
		{
			return AreCategories(new OID[] {categoryOID})[0];
		}

		/// <summary>
		/// Determine is attribute or not.
		/// </summary>
		/// <param name="attributeOIDs">Attributes ids.</param>
        /// <returns>list of YES/NO.</returns>
        public ObjectCorrespondence[] AreAttributes(params OID[] attributeOIDs)
        {
            // An attribute's parent is its category, so asking AreCategories about the parents
            // answers whether each OID is an attribute; an OID whose parent is unspecified reports
            // NotExist.
            return AreCategories(_ObjectsProvider.AccessControlManager.GetParents(attributeOIDs));
        }

        /// <summary>
		/// Determine is attribute or not.
		/// </summary>
		/// <param name="attributeOID">Attribute id.</param>
		/// <returns>True, if an object is attribute or return false.</returns>
        public ObjectCorrespondence IsAttribute(OID attributeOID)
        {
            // Single-OID convenience over AreAttributes.
            return AreAttributes(new OID[] { attributeOID })[0];
        }

		/// <summary>
		/// Get attribute name by property id.
		/// </summary>
		/// <param name="categoriesNames">OIDs of categories, from which attributes will be searching.</param>
		/// <param name="attributeIds">Name  non-optimized.</param>
		/// <returns>Found attributes names.</returns>
		public CategoryNameOnAttributeNames[] GetAttributeNameFromPropertyIds(string[] categoriesNames, short[][] attributeIds)
		{
			// Two modes. Without category names, the distinct ids are searched across all readable
			// categories and the hits are grouped by owning category; it returns null when no id
			// is given. With names, each category found by FindCategories is searched for its own
			// id row, and a null row lists all its attributes. attributeIds must be aligned with
			// categoriesNames in that mode.
			using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Read))
			{
				//All Attributes
				if (categoriesNames == null || categoriesNames.Length == 0)
				{
					// Duplicate ids across rows are collapsed so that each appears once in the OR
					// restriction.
					Dictionary<short, object> tmpDict = new Dictionary<short, object>();
					foreach (short[] attributeIdArray in attributeIds)
					{
						for (int i = 0; i < attributeIdArray.Length; i++)
						{
							if (!tmpDict.ContainsKey(attributeIdArray[i]))
							{
								tmpDict.Add(attributeIdArray[i], null);
							}
						}
					}
					if (tmpDict.Count <= 0)
					{
						return null;
					}

					TableRestrictionHelper trh = new TableRestrictionHelper(DS.resOR.ConstVal);
					foreach (KeyValuePair<short, object> pair in tmpDict)
					{
						trh.Add(new PropertyRestrictionHelper(PropertyTags.PropertyId, pair.Key,
							DS.relopEQ.ConstVal));
					}
					OID[] attributeOIDs = transactionLocker.Connection.GetChildObjects(
						Categories, new TPropertyTag[] { PropertyTags.AttributesContainer }, trh.GetTableRestriction(),
						new SortOrderSet());
	
					ObjectProperty[][] attributeIdNames = transactionLocker.Connection.GetObjectProperties(
						attributeOIDs,
						new UserPropertyTag[]
						{
							new UserPropertyTag(PropertyTags.PropertyId),
							new UserPropertyTag(PropertyTags.UniqueName),
							new UserPropertyTag(
								DSDOC.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID)
						});
					Dictionary<OID, List<int>> parentOIDsToAttributeIndexMap = new Dictionary<OID, List<int>>(OIDsHelper.EqualityComparer.Instance);
					for (int i = 0; i < attributeIdNames.Length; i++)
					{
						if (attributeIdNames[i] != null
							&& PropertyTag.Equals(attributeIdNames[i][0].PropertyTag, PropertyTags.PropertyId)
							&& PropertyTag.Equals(attributeIdNames[i][1].PropertyTag, PropertyTags.UniqueName)
							&& PropertyTag.Equals(attributeIdNames[i][2].PropertyTag,
								DSDOC.ObjectDataManagment.AccessControl.Schema
									.PropertyTags.ParentObjectOID))
						{
							List<int> duplicateList;
							if (!parentOIDsToAttributeIndexMap.TryGetValue(attributeIdNames[i][2].Value.GetoidVal(),
								out duplicateList))
							{
								duplicateList = new List<int>();
								parentOIDsToAttributeIndexMap.Add(attributeIdNames[i][2].Value.GetoidVal(),
									duplicateList);
							}
							duplicateList.Add(i);
						}
					}
					// Category names are read for the grouping dictionary's keys. Enumerating the
					// unchanged dictionary afterwards visits the keys in the same order, so
					// categoriesNamesSet[resultIndex] matches each pair.
					ObjectProperty[][] categoriesNamesSet = transactionLocker.Connection.GetObjectProperties(
						parentOIDsToAttributeIndexMap.GetKeyArray(),
						new UserPropertyTag[]
						{
							new UserPropertyTag(PropertyTags.UniqueName)
					});
					CategoryNameOnAttributeNames[] result = new CategoryNameOnAttributeNames[
						parentOIDsToAttributeIndexMap.Count];
					int resultIndex = 0;
					foreach (KeyValuePair<OID, List<int>> pair in parentOIDsToAttributeIndexMap)
					{
						// An entry whose category has no unique name stays default, and the index
						// still advances to keep alignment.
						if (!PropertyTag.Equals(categoriesNamesSet[resultIndex][0].PropertyTag,
							PropertyTags.UniqueName))
						{
							++resultIndex;
							continue;
						}
						result[resultIndex].CategoryName = categoriesNamesSet[resultIndex][0].Value.GetwstrVal();
						result[resultIndex].AttributeIds = new short[pair.Value.Count];
						result[resultIndex].AttributeNames = new string[pair.Value.Count];
						for (int i = 0; i < pair.Value.Count; i++)
						{
							result[resultIndex].AttributeIds[i] = attributeIdNames[pair.Value[i]][0].Value.GetiVal();
							result[resultIndex].AttributeNames[i] = attributeIdNames[pair.Value[i]][1].Value.GetwstrVal();
						}
						++resultIndex;
					}
					return result;
				}

                // Specified categories
                else
                {
					OID[] categories = FindCategories(categoriesNames);
					if (categories == null || categories.Length == 0)
						throw new ArgumentException("categoriesNames");
					

					CategoryNameOnAttributeNames[] result = new CategoryNameOnAttributeNames[categories.Length];
					for (int i = 0; i < categories.Length; i++)
					{
						// The result echoes the caller's category name rather than the stored one,
						// so the caller's spelling is kept.
						result[i].CategoryName = categoriesNames[i];
						TableRestrictionHelper attributeIdRestrictionHelper = null;
						if (attributeIds[i] != null)
						{
							attributeIdRestrictionHelper = new TableRestrictionHelper(DS.resOR.ConstVal);
							for (int j = 0; j < attributeIds[i].Length; ++j)
							{
								attributeIdRestrictionHelper.Add(
									new PropertyRestrictionHelper(PropertyTags.PropertyId, attributeIds[i][j],
										DS.relopEQ.ConstVal));
							}
						}
						OID[] attributes = transactionLocker.Connection.GetChildObjects(new OID[] { categories[i] },
							new TPropertyTag[] { PropertyTags.AttributesContainer },
							attributeIdRestrictionHelper != null ? attributeIdRestrictionHelper.GetTableRestriction() : new TableRestriction(),
							new SortOrderSet());
						result[i].AttributeIds = new short[attributes.Length];
						result[i].AttributeNames = new string[attributes.Length];
						ObjectProperty[][] getResult = transactionLocker.Connection.GetObjectProperties(
							attributes, new UserPropertyTag[] { new UserPropertyTag(PropertyTags.PropertyId), new UserPropertyTag(PropertyTags.UniqueName) });
						for (int j = 0; j < getResult.Length; j++)
						{
							if (getResult[j] != null
								&& PropertyTag.Equals(getResult[j][0].PropertyTag, PropertyTags.PropertyId)
								&& PropertyTag.Equals(getResult[j][1].PropertyTag, PropertyTags.UniqueName))
							{
								result[i].AttributeIds[j] = getResult[j][0].Value.GetiVal();
								result[i].AttributeNames[j] = getResult[j][1].Value.GetwstrVal();
							}
						}
					}
					return result;


				}
			}
		}

		/// <summary>
		/// Get attribute description by property id.
		/// </summary>
		/// <param name="categoryOIDs">OIDs of categories, from which attributes will be searching.</param>
		/// <param name="attributeIds">Names.</param>
		/// <param name="fields">Atribute fields which will be requested </param>
		/// <returns>Found attributes oids.</returns>
        public AttributeDescription[][] GetAttributeDescriptionFromPropertyIds(OID[] categoryOIDs,
            short[][] attributeIds, AttributeDescription.Fields fields)
		{

            // Maps requested property ids to attribute descriptions per category, searching the
            // category and all its ancestors. Every attribute found is described once, with Tag
            // added to the mask, and placed in each slot whose id matches, in each category that
            // found it. Example: ids [5,7,5] with attribute A carrying id 5 fill slots 0 and 2,
            // and slot 1 stays null.
            if (categoryOIDs == null)
			{
				throw new ArgumentNullException("categoryOIDs");
			}
			if (attributeIds == null)
			{
				throw new ArgumentNullException("attributeIds");
			}
			if (categoryOIDs.Length != attributeIds.Length)
			{
				throw new ArgumentException("categoryOIDs.Length != attributeIds.Length");
			}

			using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Read))
			{
                int countOfcategoryIDs = categoryOIDs.Length;
				var resultAttributeDescriptions = new AttributeDescription[countOfcategoryIDs][];

				// Maps each found attribute to the categories that found it, so that one
				// GetAttributeDescriptions call can serve them all.
				var arrayWithOthersOIDs = new Dictionary<OID, List<int>>(OIDsHelper.EqualityComparer.Instance);
				var dictionaryWithTagIds = new Dictionary<short, List<int>>[countOfcategoryIDs];
				for (int i = 0; i < countOfcategoryIDs; i++)
				{
					short[] attributeIdsForCategory = attributeIds[i];
					var attributeOIDs = _GetAttributeOIDFormPropertyIds(
						categoryOIDs[i], attributeIds[i],
						transactionLocker, out dictionaryWithTagIds[i]);
					foreach (var attributeOID in attributeOIDs)
					{
						List<int> duplicateList;
						if (!arrayWithOthersOIDs.TryGetValue(attributeOID, out duplicateList))
						{
							arrayWithOthersOIDs[attributeOID] = duplicateList = new List<int>();
						}
						duplicateList.Add(i);
					}
					resultAttributeDescriptions[i] = new AttributeDescription[attributeIdsForCategory.Length];
				}
				if (arrayWithOthersOIDs.Count == 0)
				{
					return resultAttributeDescriptions;
				}

				var otherOIDsArray = arrayWithOthersOIDs.GetKeyArray();
				foreach (AttributeDescription item in GetAttributeDescriptions(otherOIDsArray, 
					fields | AttributeDescription.Fields.Tag))
				{
					// Descriptions marked as non-attributes are skipped, leaving their slots null.
					if (item == null || OIDsHelper.IsEmptyOrUnspecified(item.AttributeOID))
					{
						continue;
					}
					foreach (int index in arrayWithOthersOIDs[item.AttributeOID])
					{
						List<int> duplicateList;
						// No name or depth ranking happens here: when a category and an ancestor
						// both hold an attribute with the same id, the later description written
						// wins the slot.
						if (dictionaryWithTagIds[index].TryGetValue(item.Tag.Id, out duplicateList))
						{
							foreach (int arrayElementIndex in duplicateList)
							{
								resultAttributeDescriptions[index][arrayElementIndex] = item;
							}
						}
					}
				}
				return resultAttributeDescriptions;
			}
		}
		/// <summary>
		/// Gets the attribute o ids form property ids.
		/// </summary>
		/// <param name="categoryOID">First <see cref="OID"/> .</param>
		/// <param name="attributeIds">The attribute ids.</param>
		/// <param name="lockedConnection">The locked connection.</param>
		/// <param name="attributeIdsRowIndexMap">The attribute ids row index map.</param>
		/// <returns>Array OIDs</returns>
		private OID[] _GetAttributeOIDFormPropertyIds(OID categoryOID, short[] attributeIds, TransactionLocker lockedConnection, out Dictionary<short, List<int>> attributeIdsRowIndexMap)
		{
			// Builds an OR of PropertyId equality terms and a map from each id to all positions
			// holding it. It then queries attributes under the category and its full ancestor list
			// from GetParentCategories. A null id array throws.
			if (attributeIds == null)
			{
				throw new ArgumentNullException("attributeIds");
			}
			TableRestrictionHelper attributeIdRestrictionHelper = new TableRestrictionHelper(DS.resOR.ConstVal);
			attributeIdsRowIndexMap = new Dictionary<short, List<int>>(attributeIds.Length);
			for (int i = 0; i < attributeIds.Length; i++)
			{
				short id = attributeIds[i];
				attributeIdRestrictionHelper.Add(
					new PropertyRestrictionHelper(PropertyTags.PropertyId, id,
					DS.relopEQ.ConstVal));
				List<int> duplicateList;
				if (!attributeIdsRowIndexMap.TryGetValue(id, out duplicateList))
				{
					duplicateList = new List<int>();
					attributeIdsRowIndexMap.Add(id, duplicateList);
				}
				duplicateList.Add(i);
			}
			List<OID> categories = new List<OID> {categoryOID};
			categories.AddRange(
				GetParentCategories(categoryOID, false));
			return lockedConnection.Connection.GetChildObjects(categories.ToArray(), 
				new TPropertyTag[] { PropertyTags.AttributesContainer },
				attributeIdRestrictionHelper.GetTableRestriction(), new SortOrderSet());
		}
		
		/// <summary>
		/// Get attribute display name by property id.
		/// </summary>
		/// <param name="categoryOIDs">OIDs of categories, from which attributes will be searching.</param>
		/// <param name="attributeIds">Names.</param>
		/// <returns>Found attributes display names.</returns>
		public string[][] GetAttributeDisplayNameFromPropertyIds(OID[] categoryOIDs, short[][] attributeIds)
		{
			// Per category, finds attributes with the requested ids (own and ancestors) and writes
			// each display name into every position holding that id. The indexer lookup always
			// finds the id, because the search restriction admits only requested ids. When several
			// attributes share an id, the last one read wins.
			using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Read))
			{
				int count = categoryOIDs.Length;
				string[][] resultString = new string[count][];

				for (int i = 0; i < count; i++)
				{
					short[] attributeIdSetForCategory = attributeIds[i];
					resultString[i] = new string[attributeIdSetForCategory.Length];

					Dictionary<short, List<int>> attributeToIndexArray;
					OID[] attributeOIDs = _GetAttributeOIDFormPropertyIds(categoryOIDs[i],
						attributeIds[i], transactionLocker, out attributeToIndexArray);

					foreach (ObjectProperty[] oneResult in transactionLocker.Connection.GetObjectProperties(attributeOIDs,
						new UserPropertyTag[] { new UserPropertyTag(PropertyTags.PropertyId) ,
                        new UserPropertyTag(DSDOC.ObjectDataManagment.Schema.PropertyTags.DisplayName)}))
					{
						if (oneResult != null
							&& PropertyTag.Equals(oneResult[0].PropertyTag, PropertyTags.PropertyId)
							&& PropertyTag.Equals(oneResult[1].PropertyTag, DSDOC.ObjectDataManagment.Schema.PropertyTags.DisplayName))
						{
							short attributeId = oneResult[0].Value.GetiVal();
							string str = oneResult[1].Value.GetstrVal();
							foreach (int index in attributeToIndexArray[attributeId])
							{
								resultString[i][index] = str;
							}
						}
                    }
				}
				return resultString;
			}
		}

        /// <summary>
        /// Deployment object
        /// </summary>
        public IDeployer Deployer
        {
            get
            {
                // A new deployer, sharing this manager's collaborators, is created on every
                // access, so callers should keep the instance they need.
                return _CreateDeployer();
            }
        }

        private IDeployer _CreateDeployer()
        {
            return new DSDOC.ObjectDataManagment.Categories.Deployer.Deployer(this, _CategoriesController, _ObjectsProvider, _LocalizationManager, _UserConnection);
        }

        /// <summary>
		/// Determine if the object belongs to a category or inherit from the category.
		/// </summary>
		/// <param name="what">Object OID.</param>
		/// <param name="fromWhat">Category OID.</param>
		/// <returns>True, if the object belongs to the category or inherit from the category. Otherwise, returns false.</returns>
		public bool IsOrInheritedFrom(OID what, OID fromWhat)
		{
            // Single-pair convenience over the batch overload, including its caching.
            return IsOrInheritedFrom(new OID[] { what }, new OID[] { fromWhat })[0];
		}

        /// <summary>
        /// For each pair, equal specified OIDs answer true at once. Otherwise the full ancestor
        /// list of the first is read and searched for the second. Example: C with ancestors P and G
        /// and fromWhat G gives true. Any exception while reading parents leaves that pair false.
        /// </summary>
        private bool[] _RealIsOrInheritedFrom(OID[] what, OID[] fromWhat)
        {
            int length = what.Length;
            bool[] results = new bool[length];

            for (int index = 0; index < length; index++)
            {
                OID whatCategory = what[index];
                OID fromWhatCategory = fromWhat[index];
                // this is required specialy for dynamic objects and configuretion interface when description is modified.
                if (_AreCategoriesInSimpleInheritanceRelation(whatCategory, fromWhatCategory)
                    )
                {
                    results[index] = true;
                    continue;
                }
                else
                {
                    // We read parent categories.
                    try
                    {
                        OID[] parentCategories = GetParentCategories(whatCategory, false);
                        if (parentCategories != null)
                        {
                            for (int i = 0; i < parentCategories.Length; i++)
                            {
                                if (OIDsHelper.Equals(fromWhatCategory, parentCategories[i]))
                                {
                                    results[index] = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Both OIDs must be specified and non-empty; two unspecified OIDs are not considered
        /// related.
        /// </summary>
        private static bool _AreCategoriesInSimpleInheritanceRelation(OID whatCategory, OID fromWhatCategory)
        {
            return !OIDsHelper.IsEmptyOrUnspecified(whatCategory)
                && !OIDsHelper.IsEmptyOrUnspecified(fromWhatCategory)
                && OIDsHelper.Equals(whatCategory, fromWhatCategory);
        }

		/// <summary>
        /// Determine if the objects belong to a category or inherit from the category.
		/// </summary>
        /// <param name="what">Objects OIDs.</param>
        /// <param name="fromWhat">Categories OIDs.</param>
		/// <returns>True, if all objects belong to the category or inherit from the category. Otherwise, returns false.</returns>
		public bool[] IsOrInheritedFrom(OID[] what, OID[] fromWhat)
		{
            // Cached path: equality answers first, then cached relations. The misses are read once
            // inside a read transaction and in the controller's neutral user role, so the stored
            // answer does not depend on the caller's rights, and each result is cached.
            if (what == null)
                throw new ArgumentNullException("what");
            if (fromWhat == null)
                throw new ArgumentNullException("fromWhat");
            if (what.Length != fromWhat.Length)
            {
                throw new ArgumentException("what.Length != fromWhat.Length");
            }

            // in case of needed reading from DB we work with one transaction
            if (CategoriesController.IsNullOrCacheDisabled(_CategoriesController))
            {
                return _RealIsOrInheritedFrom(what, fromWhat);
            }
            else
            {
                // we work with cache with only optimization for low level requests
                int length = what.Length;
                bool[] results = new bool[length];
                List<int> requestIndexesForNonCatchedRequests = new List<int>(length);
                for (int index = 0; index < length; index++)
                {
                    OID whatCategory = what[index];
                    OID fromWhatCategory = fromWhat[index];

                    // catch caching skipping for simple yes answer and for
                    //  in case NEW categories or objects descriptions.

                    if(_AreCategoriesInSimpleInheritanceRelation(whatCategory, fromWhatCategory))
                    {
                        results[index] = true;
                    }
                    else if (!_CategoriesController.TryGetCachedCategoryInheritanceRelation(whatCategory,
                        fromWhatCategory, out results[index]))
                    {
                        requestIndexesForNonCatchedRequests.Add(index);
                    }
                }

                int countOfNonCatchedRequests = requestIndexesForNonCatchedRequests.Count;
                if (countOfNonCatchedRequests != 0)
                {
                    var whatObjectOIDs = new OID[countOfNonCatchedRequests];
                    var fromWhatCategoryOIDs = new OID[countOfNonCatchedRequests];
                    for (int index = 0; index < countOfNonCatchedRequests; index++)
                    {
                        int archiveIndex = requestIndexesForNonCatchedRequests[index];
                        whatObjectOIDs[index] = what[archiveIndex];
                        fromWhatCategoryOIDs[index] = fromWhat[archiveIndex];
                    }
                    bool[] readedResults;
                    using (new TransactionLocker(_UserConnection, LockType.Read))
                    {
                        // The role is left in finally so that an exception during the storage read
                        // cannot leave the connection in the neutral role.
                        _UserConnection.EnterRole(_CategoriesController.NeutralUserForCacheFilling);
                        try
                        {
                            readedResults = _RealIsOrInheritedFrom(whatObjectOIDs, fromWhatCategoryOIDs);
                        }
                        finally
                        {
                            _UserConnection.LeaveRole();
                        }
                    }
                    for (int index = 0; index < countOfNonCatchedRequests; index++)
                    {
                        bool isInherited = readedResults[index];
                        int archiveIndex = requestIndexesForNonCatchedRequests[index];
                        results[archiveIndex] = isInherited;

                        _CategoriesController.StoreCategoryInheritanceRelationInCache(whatObjectOIDs[index],
                            fromWhatCategoryOIDs[index], isInherited);
                    }
                }
                return results;

            }
		}

        /// <summary>
        /// Validates that input objects have the same categories like corrwspongigcategories from <paramref name="categories"/> array.
        /// If categories are not same for objects, function set new category for this object and return true for appropriate position in result array.
        /// </summary>
        /// <param name="objects">Input objects OIDs.</param>
        /// <param name="categories">Input categories OIDs.</param>
        /// <returns>Array of booleans that have same length as input arrays.
        /// Each boolean value is true if appropriate object have different category and function changed this category to valid value.</returns>
        public bool[] ValidateEqualOrInheritedObjectCategories(OID[] objects, OID[] categories)
        {
            // For each object whose current category is neither the given category nor a
            // descendant of it, sets the given category, then commits. Example: an object in
            // Child, with Child under Parent, checked against Parent stays unchanged (false); an
            // object in Other is reassigned to Parent (true). Empty input returns an empty array.
            using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Write))
            {
                if (objects == null)
                    throw new ArgumentNullException("objects");
                if (categories == null)
                    throw new ArgumentNullException("categories");
                int length = objects.Length;
                if (length != categories.Length)
                {
                    throw new ArgumentException("objects.Length != categories.Length");
                }
                if (length == 0)
                    return new bool[0];

                // Current categories and the inheritance test may both come from the cache; only
                // objects that fail the test are written.
                OID[] objectCategories = GetObjectsCategory(objects);
                var inherited = IsOrInheritedFrom(objectCategories, categories);
                bool[] results = new bool[length];

                List<OID> invalidObjects = new List<OID>(length);
                List<ObjectProperty[]> newObjectProperties = new List<ObjectProperty[]>(length);

                for (int i = 0; i < length; ++i)
                {
                    if (!inherited[i])
                    {
                        results[i] = true;
                        invalidObjects.Add(objects[i]);
                        newObjectProperties.Add(new ObjectProperty[]
                            {
                                ObjectPropertyBuilder.Create(categories[i], DSDOC.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID)
                            }
                        );
                    }
                }
                if (invalidObjects.Count != 0)
                {
                    _ObjectsProvider.SetProperties(invalidObjects.ToArray(), newObjectProperties.ToArray());
                }

                tl.CommitTransaction();
                return results;
            }
        }

        #region Constants

        /// <summary>
        /// Current version of categories manager.
        /// </summary>
        public static int Version = 1;

        /// <summary>
        /// Indicates when generated tag id will be a new property
        /// </summary>
        public static short FirstReservedTagId = System.Int16.MinValue;

        #endregion

    }
}
