/*
 * Exports the category schema to XML and imports it back. Export loads category descriptions
 * through the categories manager, can widen the requested set with the categories they reference
 * (forward) or that reference them (backward), wraps each one in CategoryDescriptionXml and
 * serializes the array through a 32768-byte buffer. Import lets a SchemaManagement.Manager decide
 * whether deployment is needed, turns the categories cache off, deserializes the array and runs
 * SetDescriptions inside a write transaction. SetDescriptions applies removals, validates OIDs and
 * names, reconciles imported OIDs with stored objects, creates or changes categories parents
 * first, then attributes, display attributes and extra properties. Most private helpers share one
 * set of OID-keyed dictionaries, built with the OID equality comparer, that SetDescriptions
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement;
using OIDExtensions=Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Deployer
{
    /// <summary>
    /// COM server side decorator for IDeployer interface.
    /// </summary>
    internal class Deployer : MarshalByRefObject, IDeployer
    {
        /// <summary>
        /// Collaborators set once by the constructor. _CategoriesController may be null, and the
        /// import code checks for that before it touches the cache flag.
        /// </summary>
        private readonly IManager _CategoriesManager;
        private readonly ICategoriesController _CategoriesController;
		/// <summary>
		/// Used for raw object work: deleting objects, adding and removing children, setting
		/// properties, changing OIDs and checking existence. It is also passed to every
		/// CategoryDescriptionXml that Export builds.
		/// </summary>
		private readonly IObjectDataManager	_ObjectDataManager;
        /// <summary>
        /// Used only to open write TransactionLocker scopes around an import.
        /// </summary>
        private readonly IUserConnection _UserConnection;
        /// <summary>
        /// Supplies the solution culture name used to pick localized strings, and is passed to the
        /// schema manager during import.
        /// </summary>
        private readonly Localization.IManager _LocalizationManager;
        /// <summary>
        /// Creates the categories deployer
        /// </summary>
        /// <param name="categoriesManager">core categories manager</param>
        /// <param name="categoriesController">core categories controller</param>
        /// <param name="objectDataManager">core object data manager</param>
        /// <param name="localizationManager">core localization manager</param>
        /// <param name="userConnection">core user connection</param>
        public Deployer(IManager categoriesManager,
                        ICategoriesController categoriesController,
                        IObjectDataManager objectDataManager,
                        Localization.IManager localizationManager,
                        IUserConnection userConnection)
        {
            // Arguments are stored as given, with no null checks, so a null manager fails only
            // when a method first uses it.
            _LocalizationManager = localizationManager;
            _CategoriesManager = categoriesManager;
            _CategoriesController = categoriesController;
            _ObjectDataManager = objectDataManager;
            _UserConnection = userConnection;
        }
        /// <summary>
        /// Export Categories Schema.
        /// </summary>
        /// <param name="stream"></param>
        /// <exception cref="ArgumentNullException">If stream is null.</exception>
        public void Export(StreamEx stream,
            ExportFlags exportFlags,
			params DS.OID[] categoryOIDs)
        {
            // The StreamEx is wrapped and buffered, but Export never closes or disposes the
            // caller's stream.
            if (stream == null)
                throw new ArgumentNullException("stream");

            // The buffer sits between the serializer and the StreamEx wrapper, so writes reach the
            // wrapped stream in blocks of up to 32768 bytes.
            Stream eventualStream = new BufferedStream(new StreamExWrapper(stream), 32768);

			XmlSerializer serializer = new XmlSerializer(typeof(CategoryDescriptionXml[]));
            // GetDescriptions builds the whole array, including any dependency widening, before
            // anything is written to the stream.
            serializer.Serialize(eventualStream, GetDescriptions(exportFlags, categoryOIDs));
        }
        /// <summary>
        /// Returns the description.
        /// </summary>
        /// <param name="exportFlags"></param>
        /// <param name="categoryOIDs"></param>
        /// <returns></returns>
        internal CategoryDescriptionXml[] GetDescriptions(ExportFlags exportFlags,
			DS.OID[] categoryOIDs)
        {
            // A null or empty list means every category is exported.
            bool exportAllCategories = categoryOIDs == null || categoryOIDs.Length == 0;

            if (exportAllCategories)
            {
                // Every category is already in the set, so dependency widening could add nothing.
                // Clearing both flags sends the call down the simple branch below.
                _ResetFlags(ref exportFlags, ExportFlags.ForwardDependencies, ExportFlags.BackwardDependencies);
                categoryOIDs = _CategoriesManager.Categories;
            }
            // The full category list is only loaded when a dependency flag is still set, because
            // the widening has to choose from all categories.
            DS.OID[] allExistedCategories = null;
            // _FlagsSpecified is true when either flag is set, not only when both are.
            if (_FlagsSpecified(exportFlags, ExportFlags.ForwardDependencies, ExportFlags.BackwardDependencies))
            {
                allExistedCategories = _CategoriesManager.Categories;
                // When the requested count equals the total count, the request is treated as a
                // full export and the flags are cleared. The test compares lengths only, not the
                // OIDs themselves.
                if (allExistedCategories.Length == categoryOIDs.Length) // export all categories.
                    _ResetFlags(ref exportFlags, ExportFlags.ForwardDependencies, ExportFlags.BackwardDependencies);
            }

            // With widening on, descriptions of all categories are loaded so that the categories
            // they reference can be pulled in. Otherwise only the requested OIDs are loaded. The
            // field masks choose which category and attribute properties are filled.
            CategoryDescription[] descriptions = _CategoriesManager.GetCategoryDescriptions(
                _FlagsSpecified(exportFlags, ExportFlags.ForwardDependencies, ExportFlags.BackwardDependencies) ? allExistedCategories : categoryOIDs,
                CategoryDescription.Fields.CategoryOID
                    | CategoryDescription.Fields.CategoryCategoryOID
                    | CategoryDescription.Fields.Name
                    | CategoryDescription.Fields.DisplayAttributeOID
                    | CategoryDescription.Fields.Description
                    | CategoryDescription.Fields.Abstract
                    | CategoryDescription.Fields.ParentCategoryOIDs
                    | CategoryDescription.Fields.DisplayName | CategoryDescription.Fields.DefaultCategoryContainer,
                AttributeDescription.Fields.Format
                    | AttributeDescription.Fields.AttributeCategoryOID
                    | AttributeDescription.Fields.Name
                    | AttributeDescription.Fields.ContainedCategoryOID
                    | AttributeDescription.Fields.Tag
                    | AttributeDescription.Fields.ParentCategoryOID
                    | AttributeDescription.Fields.ViewCategoryOID
                    | AttributeDescription.Fields.Inheritable
                    | AttributeDescription.Fields.Description
                    | AttributeDescription.Fields.DisplayName
                    | AttributeDescription.Fields.DictionaryOID,
				false
                );

            // Result array. It is filled from the marked map when widening, or straight from
            // descriptions when not.
            CategoryDescriptionXml[] inheritedCategoryInfos;
            if (_FlagsSpecified(exportFlags, ExportFlags.ForwardDependencies, ExportFlags.BackwardDependencies))
            {
                // markedCategoryMap holds the categories chosen for export. remainCategoryMap
                // holds every other loaded category that could still be pulled in. Helpers move
                // entries from the second map to the first, so no OID is ever in both.
                Dictionary<DS.OID, CategoryDescription> markedCategoryMap = new Dictionary<DS.OID, CategoryDescription>(categoryOIDs.Length, OIDExtensions.EqualityComparer.Instance);
                Dictionary<DS.OID, CategoryDescription> remainCategoryMap = new Dictionary<DS.OID, CategoryDescription>(categoryOIDs.Length, OIDExtensions.EqualityComparer.Instance);

                // Each requested OID that is not empty gets a placeholder. The next loop uses
                // ContainsKey on these to tell requested categories from the rest and swaps in the
                // real description.
                foreach (DS.OID oid in categoryOIDs)
                    if (!OIDExtensions.IsEmptyOrUnspecified(oid)) markedCategoryMap[oid] = new CategoryDescription(); // Разделение
                // Descriptions with empty OIDs are dropped, so neither map ever holds an empty or
                // unspecified key.
                foreach (CategoryDescription info in descriptions)
                {
                    DS.OID categoryOID = info.CategoryOID;
                    if (OIDExtensions.IsEmptyOrUnspecified(categoryOID)) continue;
                    if (markedCategoryMap.ContainsKey(categoryOID)) markedCategoryMap[categoryOID] = info;
                    else remainCategoryMap[categoryOID] = info;
                }

                // Forward pass: for each requested category, every category it references is moved
                // into the marked set, and so on recursively.
                if (_FlagsSpecified(exportFlags, ExportFlags.ForwardDependencies))
                    foreach (DS.OID categoryOID in categoryOIDs)
                    {
                        CategoryDescription supplementCategory;
                        // Requested OIDs that were empty were never added to the map, so they are
                        // skipped here.
                        if (!markedCategoryMap.TryGetValue(categoryOID, out supplementCategory)) continue;
                        _AddForwardDependentCategory(supplementCategory, markedCategoryMap, remainCategoryMap);
                    }

                // Backward pass, only needed while unmarked categories remain. Each remaining
                // category is checked once, against the marked set as it stands at that moment.
                if (_FlagsSpecified(exportFlags, ExportFlags.BackwardDependencies) && remainCategoryMap.Count != 0)
                {
                    // A snapshot of the keys is taken because the helper removes entries from
                    // remainCategoryMap while this loop runs.
                    DS.OID[] remainCategoryOIDMap = remainCategoryMap.GetKeyArray();
                    // When both flags are set, a category added by the backward pass also brings
                    // in its own forward references.
                    bool addForwardDependentCategory = _FlagsSpecified(exportFlags, ExportFlags.ForwardDependencies);
                    foreach (DS.OID remainCategoryOID in remainCategoryOIDMap)
                        _AddBackwardDependentCategory(remainCategoryOID, remainCategoryMap, markedCategoryMap, addForwardDependentCategory);
                }
                // Output order follows the marked map's enumeration order, not the order of the
                // request.
                inheritedCategoryInfos = new CategoryDescriptionXml[markedCategoryMap.Count];
                int iterator = 0;
                foreach (KeyValuePair<DS.OID, CategoryDescription> pair in markedCategoryMap)
                    inheritedCategoryInfos[iterator++] = new CategoryDescriptionXml(pair.Value, _ObjectDataManager);
            }
            else
            {
                // Without widening, the output keeps the order in which GetCategoryDescriptions
                // returned the descriptions.
                inheritedCategoryInfos = new CategoryDescriptionXml[descriptions.Length];
                for (int i = 0; i != descriptions.Length; ++i)
                    inheritedCategoryInfos[i] = new CategoryDescriptionXml(descriptions[i], _ObjectDataManager);
            }
            return inheritedCategoryInfos;
        }

        /// <summary>
        /// Returns true as soon as any one of the given masks is fully present in flags, and false
        /// for an empty list. Example: flags = ForwardDependencies checked against
        /// (ForwardDependencies, BackwardDependencies) gives true on the first element.
        /// </summary>
        private static bool _FlagsSpecified(ExportFlags flags, params ExportFlags[] flagsToCheck)
        {
            for (int i = 0; i != flagsToCheck.Length; ++i)
                if ((flags & flagsToCheck[i]) == flagsToCheck[i]) return true;
            return false;
        }

        /// <summary>
        /// Clears each given mask from flags in place, through the ref parameter. Flags that are
        /// not listed are left as they are.
        /// </summary>
        private static void _ResetFlags(ref ExportFlags flags, params ExportFlags[] flagsToReset)
        {
            for (int i = 0; i != flagsToReset.Length; ++i)
                flags &= ~flagsToReset[i];
        }

        /// <summary>
        /// Moves into deployingCategoryMap every remaining category that this description
        /// references: its category-category OID, its parents, and four OIDs on each attribute. A
        /// category-category found in remainCategoryMap is moved directly, without following its
        /// own references. Parents and attribute OIDs go through the OID overload, which does
        /// recurse.
        /// </summary>
        private static void _AddForwardDependentCategory(CategoryDescription dependentCategory,
            Dictionary<DS.OID, CategoryDescription> deployingCategoryMap, Dictionary<DS.OID, CategoryDescription> remainCategoryMap)
        {
            CategoryDescription remainCategory;
            if (remainCategoryMap.TryGetValue(dependentCategory.CategoryCategoryOID, out remainCategory))
            {
                deployingCategoryMap[dependentCategory.CategoryCategoryOID] = remainCategory;
                remainCategoryMap.Remove(dependentCategory.CategoryCategoryOID);
            }

            // A null parent list or a null attribute list is skipped. Empty arrays simply produce
            // no iterations.
            if (dependentCategory.ParentCategoryOIDs != null)
                foreach (DS.OID parentCategory in dependentCategory.ParentCategoryOIDs)
                    _AddForwardDependentCategory(parentCategory, deployingCategoryMap, remainCategoryMap);
            if (dependentCategory.Attributes != null)
                foreach (AttributeDescription attribute in dependentCategory.Attributes)
                {
                    _AddForwardDependentCategory(attribute.AttributeCategoryOID, deployingCategoryMap, remainCategoryMap);
                    _AddForwardDependentCategory(attribute.ContainedCategoryOID, deployingCategoryMap, remainCategoryMap);
                    _AddForwardDependentCategory(attribute.ParentCategoryOID, deployingCategoryMap, remainCategoryMap);
                    _AddForwardDependentCategory(attribute.ViewCategoryOID, deployingCategoryMap, remainCategoryMap);
                }
        }

        /// <summary>
        /// Moves one referenced category from remainCategoryMap into deployingCategoryMap and then
        /// follows its references. Empty OIDs and OIDs already deploying end the call, and each
        /// category is moved before the recursion. Each category can therefore be visited only
        /// once, which ends reference cycles. OIDs found in neither map are ignored.
        /// </summary>
        private static void _AddForwardDependentCategory(DS.OID dependentCategoryOID,
            Dictionary<DS.OID, CategoryDescription> deployingCategoryMap, Dictionary<DS.OID, CategoryDescription> remainCategoryMap)
        {
            if (OIDExtensions.IsEmptyOrUnspecified(dependentCategoryOID)) return;
            if (deployingCategoryMap.ContainsKey(dependentCategoryOID)) return;
            CategoryDescription remainCategory;
            if (remainCategoryMap.TryGetValue(dependentCategoryOID, out remainCategory))
            {
                deployingCategoryMap[dependentCategoryOID] = remainCategory;
                remainCategoryMap.Remove(dependentCategoryOID);
                _AddForwardDependentCategory(remainCategory, deployingCategoryMap, remainCategoryMap);
            }
        }

        /// <summary>
        /// Adds a remaining category to the deploying set if any of its references already points
        /// into that set. It tests the category-category OID first, then each parent, then the four
        /// OIDs of each attribute, and stops at the first hit. If an earlier step already moved the
        /// category, the lookup fails and nothing happens.
        /// </summary>
        private static void _AddBackwardDependentCategory(DS.OID remainCategoryOID,
            Dictionary<DS.OID, CategoryDescription> remainCategoryMap, Dictionary<DS.OID, CategoryDescription> deployingCategoryMap,
            bool addForwardDependencies)
        {
            CategoryDescription remainCategory;
            if (!remainCategoryMap.TryGetValue(remainCategoryOID, out remainCategory)) return;
            if (_AddBackwardDependentCategory(remainCategory.CategoryCategoryOID, remainCategory, deployingCategoryMap, remainCategoryMap, addForwardDependencies)) return;
            if (remainCategory.ParentCategoryOIDs != null)
                foreach (DS.OID parentOID in remainCategory.ParentCategoryOIDs)
                    if (_AddBackwardDependentCategory(parentOID, remainCategory, deployingCategoryMap, remainCategoryMap, addForwardDependencies))
                        return;
            if (remainCategory.Attributes != null)
                foreach (AttributeDescription attrInfo in remainCategory.Attributes)
                    if (_AddBackwardDependentCategory(attrInfo.AttributeCategoryOID, remainCategory, deployingCategoryMap, remainCategoryMap, addForwardDependencies) ||
                        _AddBackwardDependentCategory(attrInfo.ContainedCategoryOID, remainCategory, deployingCategoryMap, remainCategoryMap, addForwardDependencies) ||
                        _AddBackwardDependentCategory(attrInfo.ParentCategoryOID, remainCategory, deployingCategoryMap, remainCategoryMap, addForwardDependencies) ||
                        _AddBackwardDependentCategory(attrInfo.ViewCategoryOID, remainCategory, deployingCategoryMap, remainCategoryMap, addForwardDependencies))
                        return;
        }

        /// <summary>
        /// Returns true only when categoryOIDToCheck is already deploying, and in that case moves
        /// remainCategory from remainCategoryMap into deployingCategoryMap. Empty OIDs never occur
        /// as keys in the deploying map, so an empty reference always gives false.
        /// </summary>
        private static bool _AddBackwardDependentCategory(DS.OID categoryOIDToCheck, CategoryDescription remainCategory,
            Dictionary<DS.OID, CategoryDescription> deployingCategoryMap, Dictionary<DS.OID, CategoryDescription> remainCategoryMap,
            bool addForwardDependencies)
        {
            if (!deployingCategoryMap.ContainsKey(categoryOIDToCheck)) return false;
            deployingCategoryMap[remainCategory.CategoryOID] = remainCategory;
            remainCategoryMap.Remove(remainCategory.CategoryOID);
            // Optional forward closure for the category just added, so its own references are
            // exported as well.
            if (addForwardDependencies)
                _AddForwardDependentCategory(remainCategory, deployingCategoryMap, remainCategoryMap);
            return true;
        }
        /// <summary>
        /// Imports a categories schema from an xml content stored in the specified stream
        /// </summary>
        /// <param name="stream">filling stream</param>
        /// <param name="force">rewrite the categories' content regardless whether it is different from the existing</param>
        public void Import(StreamEx stream, bool force)
        {
			// No resource manager, so no strings are localized. force becomes forceOverwrite,
			// deployment still depends on the schema manager's version check, and the schema is
			// saved.
			InternalImport(stream, null, force, false, true);
        }
		/// <summary>
		/// Imports a categories schema from a xml content stored in the specified stream
		/// </summary>
		/// <param name="stream">filling stream</param>
		/// <param name="resourceManager">resource manager holding resources for localization upon importing</param>
		/// <param name="force">rewrite the categories&apos; content regardless whether it is different from the existing</param>
        public void Import(StreamEx stream, IResourceManager resourceManager, bool force)
        {
            // Same as the overload above, but imported display names and descriptions are
            // localized through resourceManager.
            InternalImport(stream, resourceManager, force, false, true);
        }
		/// <summary>
		/// Imports a categories schema from a xml content stored in the specified stream
		/// </summary>
		/// <param name="stream">filling stream</param>
		/// <param name="resourceManager">resource manager holding resources for localization upon importing</param>
		/// <param name="forceOverwrite">rewrite the categories&apos; content regardless whether it is different from the existing</param>
		/// <param name="forceVersion">re-deploy version independently of verisons comparison results</param>
        public void Import(StreamEx stream, IResourceManager resourceManager, bool forceOverwrite, bool forceVersion)
        {
            // forceVersion true skips the NeedDeploy check and deploys anyway.
            InternalImport(stream, resourceManager, forceOverwrite, forceVersion, true);
        }
        /// <summary>
        /// Shared import path. saveSchema false deploys the descriptions without calling
        /// SaveSchema. A null resourceManager turns localization off.
        /// </summary>
        internal void InternalImport(StreamEx stream, IResourceManager resourceManager, bool forceOverwrite, bool forceVersion, bool saveSchema)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            // One buffered stream instance is handed to the schema manager's constructor, then
            // read by the deserializer, then passed to SaveSchema. All three share its position.
            Stream eventualStream = new BufferedStream(new StreamExWrapper(stream), 32768);
			SchemaManagement.Manager schemaManager = new SchemaManagement.Manager(_ObjectDataManager, _LocalizationManager, true, resourceManager, eventualStream);
			// Returns before the cache is touched or the stream is deserialized when the schema
			// manager reports that no deployment is needed and a version redeploy was not forced.
			if (!forceVersion && !schemaManager.NeedDeploy) return;

			// The previous cache setting is saved here and put back in the finally block, even
			// when deserialization or deployment throws.
			bool cacheEnabled = false;
            if (_CategoriesController != null)
            {
                cacheEnabled = _CategoriesController.CacheEnabled;
                _CategoriesController.CacheEnabled = false;
            }
            try
            {
				XmlSerializer srializer = new XmlSerializer(typeof(CategoryDescriptionXml[]));
				CategoryDescriptionXml[] descriptions = (CategoryDescriptionXml[])srializer.Deserialize(eventualStream);
				// SetDescriptions and SaveSchema run inside one write transaction, and
				// CommitTransaction is called only after both return. An exception leaves the
				// using block before the commit.
				using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Write))
				{
					SetDescriptions(descriptions, resourceManager, forceOverwrite);
					if (saveSchema) schemaManager.SaveSchema(eventualStream);
					transactionLocker.CommitTransaction();
					return;
				}

			}
			finally
			{
				if (_CategoriesController != null)               
					_CategoriesController.CacheEnabled = cacheEnabled;
			}
        }
        /// <summary>
        /// Process imported descriptions
        /// </summary>
        /// <param name="descriptions"></param>
        /// <param name="resourceManager"></param>
        /// <param name="force"></param>
        internal void SetDescriptions(CategoryDescriptionXml[] descriptions, IResourceManager resourceManager, bool force)
        {
			// Deploys the imported descriptions in phases, all inside a write transaction. First
			// it collects abstract flags and extra property batches. Then it applies removals of
			// categories and attributes. Next it validates OIDs and names and reconciles OIDs with
			// stored objects. After that come categories (ValidateCategory), then attributes
			// (ValidateAttributes), then display attributes, and last the extra properties. Any
			// exception is traced and rethrown.
			using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Write))
			{
				// Looked up before the try block, so a failure here is not traced by the catch
				// below.
				string solutionCultureName = Localization.Manager.GetSolutionCultureName(_LocalizationManager);
				try
				{
					// Returns without reaching CommitTransaction when there is nothing to import.
					if (descriptions == null || descriptions.Length == 0) return;
					// This first pass runs over every description, including those marked for
					// removal. Their abstract flags and extra property batches are therefore still
					// recorded.
					List<DS.OID[]> additionalPropsForAttributes = new List<DS.OID[]>();
					List<DS.ObjectProperty[][]> additionalPropsValueForAttributes = new List<DS.ObjectProperty[][]>();
					Dictionary<DS.OID, bool> abstractWasApplied = new Dictionary<DS.OID, bool>(OIDExtensions.EqualityComparer.Instance);
					for (int i = 0; descriptions.Length > i; ++i)
					{
						CategoryDescriptionXml description = descriptions[i];
						// Keyed by the OID written in the file. ValidateCategory uses it later to
						// decide whether Abstract is written.
						abstractWasApplied[description.CategoryDescription.CategoryOID] = description.AbstractWasApplied;
						DS.ObjectProperty[][] resultValues;
						// Property OIDs and their value arrays are kept in two lists with matching
						// indexes. They are applied pair by pair with SetProperties at the end.
						DS.OID[] props = description.GetAdditionalPropsForAttributes(out resultValues);
						if (props != null)
						{
							additionalPropsForAttributes.Add(props);
							additionalPropsValueForAttributes.Add(resultValues);
						}
					}


					// Second pass. Whole categories to remove are collected by name. The next four
					// lists run in parallel, with one entry per category that has attributes to
					// remove: its name, its OID from the file, the attribute names and the
					// attribute OIDs. descriptions2 gathers the categories that stay in the
					// import.
					List<string> categoriesToDelete = new List<string>();
					List<string> categoryNames = new List<string>();
					List<DS.OID> categoriesOIDsToDelete = new List<DS.OID>();
					List<string[]> attributeNamesToDelete = new List<string[]>();
					List<DS.OID[]> attributeOIDsToDeleteByCategory = new List<DS.OID[]>();
					List<CategoryDescriptionXml> descriptions2 = new List<CategoryDescriptionXml>();
					for (int i = 0; descriptions.Length > i; ++i)
					{
						// Every entry needs a name, removal entries included, because removals are
						// resolved by name.
						if (String.IsNullOrEmpty(descriptions[i].Name))
							throw new ArgumentException(Resource.CategoryNameNotPresented);

						// A category marked for removal is only deleted. None of its attributes
						// are looked at.
						if (descriptions[i].RemoveValue)
						{
							categoriesToDelete.Add(descriptions[i].Name);
							continue;
						}

						AttributeDescriptionXml[] attributes = descriptions[i].Attributes;
						// A category without attributes goes through unchanged.
						if (attributes == null || attributes.Length == 0) 
						{
							descriptions2.Add(descriptions[i]);
							continue;
						}

						List<string> attributeNamesBuffer = new List<string>();
						List<DS.OID> attributeOIDsBuffer = new List<DS.OID>();

						List<AttributeDescriptionXml> attributeDescriptions = new List<AttributeDescriptionXml>(attributes.Length);
						for (int j = 0; attributes.Length > j; ++j)
						{
							if (attributes[j].Name == null || attributes[j].Name == String.Empty)
								throw new ArgumentException(String.Format(Resource.AttrbuteNameNotPresented, descriptions[i].Name));

							// Attributes to keep are gathered for the trimmed list. Attributes to
							// remove are recorded by both name and OID, because removal tries the
							// OID first and the name after.
							if (!attributes[j].RemoveValue)
							{
								attributeDescriptions.Add(attributes[j]);
								continue;
							}
							attributeNamesBuffer.Add(attributes[j].Name);
							attributeOIDsBuffer.Add(attributes[j].AttributeDescription.AttributeOID);
						}
						if (attributeNamesBuffer.Count > 0)
						{
							categoryNames.Add(descriptions[i].Name);
							// Stays unspecified when the entry has no CategoryDescription. The
							// removal code then skips that category unless a lookup by name finds
							// it.
							DS.OID categoryToFindParentOID = OIDExtensions.Unspecified;
							if (descriptions[i].CategoryDescription != null)
							{
								categoryToFindParentOID = descriptions[i].CategoryDescription.CategoryOID;
							}
							categoriesOIDsToDelete.Add(categoryToFindParentOID);
							attributeNamesToDelete.Add(attributeNamesBuffer.ToArray());
							attributeOIDsToDeleteByCategory.Add(attributeOIDsBuffer.ToArray());
						}
						// The category stays in the import if some attributes are left or it names
						// a display attribute. Example: 3 attributes all marked for removal and no
						// display attribute means the category is dropped after the removals. With
						// 1 of the 3 marked, it stays with the other 2.
						if (attributeNamesBuffer.Count != attributes.Length || !OIDExtensions.IsEmptyOrUnspecified(descriptions[i].CategoryDescription.DisplayAttributeOID))
						{
							descriptions[i].Attributes = attributeDescriptions.ToArray();
							descriptions2.Add(descriptions[i]);
						}
					}

					// The array is only rebuilt when some entry was dropped.
					if (descriptions.Length != descriptions2.Count)
						descriptions = descriptions2.ToArray();

					// Names are turned into OIDs. Names that FindCategories cannot resolve come
					// back empty and are skipped before DeleteObjects.
					if (categoriesToDelete.Count != 0)
					{
						DS.OID[] oidsToDelete = _CategoriesManager.FindCategories(categoriesToDelete.ToArray());

						List<DS.OID> oidsToDelete2 = new List<DS.OID>(oidsToDelete.Length);
						for (int i = 0; oidsToDelete.Length > i; ++i)
							if (!OIDExtensions.IsEmptyOrUnspecified(oidsToDelete[i]))
								oidsToDelete2.Add(oidsToDelete[i]);

						if (oidsToDelete2.Count != 0)
						{
							_ObjectDataManager.DeleteObjects(oidsToDelete2.ToArray());
						}
					}

					// The code indexes the parallel lists with the position in FindCategories'
					// result, so it expects one OID per name, in input order.
					if (attributeNamesToDelete.Count != 0)
					{
						string[] categoryNamesToFind = categoryNames.ToArray();
						DS.OID[] categoryOIDsToFindParents = _CategoriesManager.FindCategories(categoryNamesToFind);
						for (int i = 0; categoryOIDsToFindParents.Length > i; ++i)
						{
							DS.OID categoryOIDToGetChildren = categoryOIDsToFindParents[i];
							// When the name is not found, the OID given in the file is used
							// instead. If both are empty, the category is skipped.
							if (OIDExtensions.IsEmptyOrUnspecified(categoryOIDToGetChildren))
							{
								categoryOIDToGetChildren = categoriesOIDsToDelete[i];
							}
							if (OIDExtensions.IsEmptyOrUnspecified(categoryOIDToGetChildren)) continue;
							DS.OID[] attributeOIDs = attributeOIDsToDeleteByCategory[i];
							if (attributeOIDs != null && attributeOIDs.Length != 0)
							{
								// First removal attempt, by OID. Exceptions are swallowed here
								// because the lookup by name below is a second attempt.
								try
								{
									_ObjectDataManager.RemoveChildren(categoryOIDToGetChildren, PropertyTags.AttributesContainer, attributeOIDs);
								}
								catch (Exception)
								{
								}
							}

							string[] attributeNames = attributeNamesToDelete[i];
							if (attributeNames != null && attributeNames.Length != 0)
							{
								// For each name, a property restriction on UniqueName is wrapped
								// in its own table restriction. All of them are then combined
								// under one outer restriction that GetChildren uses to find the
								// matching attribute children.
								List<IRestrictionHelper> restrictions = new List<IRestrictionHelper>();
								for (int j = 0; j != attributeNames.Length; ++j)
								{
									PropertyRestrictionHelper propertyRestrictionHelper = new PropertyRestrictionHelper(PropertyTags.UniqueName, attributeNames[j], 4);
									TableRestrictionHelper restriction = new TableRestrictionHelper(4, propertyRestrictionHelper);
									restrictions.Add(restriction);
								}

								TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(1, restrictions.ToArray());
								DS.OID[] attributeOIDsToDelete = _ObjectDataManager.GetChildren(new DS.OID[] { categoryOIDToGetChildren },
																				new DS.TPropertyTag[] { PropertyTags.AttributesContainer },
																				tableRestrictionHelper.GetTableRestriction());
								if (attributeOIDsToDelete != null && attributeOIDsToDelete.Length != 0)
								{
									// The matching attributes are logged as a warning before
									// removal. If RemoveChildren fails, the exception and each OID
									// are traced and the import goes on.
									TraceSource.Instance.TraceWarning("Found attributes for removal:" + Environment.NewLine + string.Join(Environment.NewLine, OIDExtensions.ToStrings(attributeOIDsToDelete)));
									try
									{
										_ObjectDataManager.RemoveChildren(categoryOIDToGetChildren, PropertyTags.AttributesContainer, attributeOIDsToDelete);
									}
									catch (Exception exc)
									{
										TraceSource.Instance.TraceInformation(exc.ToString());
										for (int l = 0; attributeOIDsToDelete.Length != l; ++l)
											TraceSource.Instance.TraceWarning("attribute ID:" + OIDExtensions.ToString(attributeOIDsToDelete[l]));
									}
								}
							}
						}
					}

					// Stops here when every description was a removal or was dropped.
					if (descriptions.Length == 0) return;

					// Working maps for analysis. Descriptions are keyed by category OID, with
					// icons beside them. oidToCheckExistanceMap collects every referenced OID so
					// they can be loaded in one batch. declaredCategoryOIDs and
					// categoryNameToNamesMap detect duplicates. oidToCheckExistanceForViews holds
					// view and dictionary OIDs, set to false until their existence is checked.
					Dictionary<DS.OID, CategoryDescription> oidsToCategoryDescriptions = new Dictionary<DS.OID, CategoryDescription>(descriptions.Length, OIDExtensions.EqualityComparer.Instance);
					Dictionary<DS.OID, byte[]> oidToIconsMap = new Dictionary<DS.OID, byte[]>(descriptions.Length, OIDExtensions.EqualityComparer.Instance);
					Dictionary<DS.OID, object> oidToCheckExistanceMap = new Dictionary<DS.OID, object>(OIDExtensions.EqualityComparer.Instance);
					Dictionary<DS.OID, object> declaredCategoryOIDs = new Dictionary<DS.OID, object>(descriptions.Length, OIDExtensions.EqualityComparer.Instance);
					Dictionary<string, object> categoryNameToNamesMap = new Dictionary<string, object>(descriptions.Length);
					Dictionary<DS.OID, bool> oidToCheckExistanceForViews = new Dictionary<DS.OID, bool>(OIDExtensions.EqualityComparer.Instance);

					//analize provided schema
					for (int i = 0; descriptions.Length != i; ++i)
					{
						// Edits are made on a new CategoryDescription built from the imported one,
						// while the XML wrapper keeps its own fields for SaveSchema.
						CategoryDescription description = new CategoryDescription(descriptions[i].CategoryDescription);

						//check OID for validity
						if(OIDExtensions.IsEmptyOrUnspecified(description.CategoryOID)) 
							description.CategoryOID = OIDExtensions.NewOID(Categories.Schema.Objects.CategoriesStorageOID._base);

						// Every category OID, including newly generated ones, must share the _base
						// of CategoriesStorageOID.
						if (description.CategoryOID._base != Categories.Schema.Objects.CategoriesStorageOID._base)
							throw new ArgumentException(String.Format(Resource.CategoryOIDHasBadBase, description.Name));

						// Duplicate OIDs and duplicate names within the import are rejected. Names
						// are compared with the default string comparer, so the check is
						// case-sensitive.
						if (declaredCategoryOIDs.ContainsKey(description.CategoryOID))
							throw new ArgumentException(String.Format(Resource.SeveralCategoriesWithSameOID, OIDExtensions.ToString(description.CategoryOID)));

						declaredCategoryOIDs[description.CategoryOID] = null;

						//check names for duplicates
						if (categoryNameToNamesMap.ContainsKey(description.Name))
							throw new ArgumentException(String.Format(Resource.SeveralCategoriesWithSameName, description.Name));

						categoryNameToNamesMap[description.Name] = null;

						//check and make default parent object OID
						if (OIDExtensions.IsEmptyOrUnspecified(description.CategoryCategoryOID))
							description.CategoryCategoryOID = Categories.Schema.Categories.CategoryCategoryOID;

						// The category-category OID, defaulted just above when empty, must also
						// lie in the categories storage base.
						if (description.CategoryCategoryOID._base != Categories.Schema.Objects.CategoriesStorageOID._base)
							throw new ArgumentException(String.Format(Resource.CategoryCategoryOIDHasBadBase, description.Name));

						//localize messages
						if (resourceManager != null)
						{
							// The display name and description are used as keys for the solution
							// culture. A non-null result replaces the value both in the working
							// copy and in the XML wrapper, so SaveSchema later writes the
							// localized text.
							string[] localizedStrings = resourceManager.GetStrings(new string[] { description.DisplayName, description.Description }, solutionCultureName);
							if (localizedStrings[0] != null) description.DisplayName = descriptions[i].DisplayName = localizedStrings[0];
							if (localizedStrings[1] != null) description.Description = descriptions[i].Comment = localizedStrings[1];//call before schema saving
						}


						//gather OIDs for comparison routine
						oidToCheckExistanceMap[description.CategoryCategoryOID] = null;
						oidToCheckExistanceMap[description.CategoryOID] = null;

						//fill map
						oidsToCategoryDescriptions[description.CategoryOID] = description;
						// Icons are kept apart from the descriptions. ValidateCategory writes them
						// as properties after the category exists.
						oidToIconsMap[description.CategoryOID] = descriptions[i].Icon;
						if (description.Attributes != null)
							for (int j = 0; description.Attributes.Length != j; ++j)
							{
								if (resourceManager != null)
								{
									string[] localizedStrings = resourceManager.GetStrings(new string[] { 
										description.Attributes[j].DisplayName, description.Attributes[j].Description }, 
										solutionCultureName);
									if (localizedStrings[0] != null) description.Attributes[j].DisplayName = localizedStrings[0];
									if (localizedStrings[1] != null) description.Attributes[j].Description = localizedStrings[1];
								}

								//check and make default attribute category object OID
								if (OIDExtensions.IsEmptyOrUnspecified(description.Attributes[j].AttributeCategoryOID))
									description.Attributes[j].AttributeCategoryOID = Categories.Schema.Categories.CategoryAttributeOID;

								// The attribute category must lie in the storage base. Contained
								// and view categories are checked only when they are set.
								// Dictionary OIDs get no base check and are not loaded as
								// categories.
								if (description.Attributes[j].AttributeCategoryOID._base != Categories.Schema.Objects.CategoriesStorageOID._base)
									throw new ArgumentException(String.Format(Resource.AttributeCategoryOIDHasBadBase, description.Attributes[j].Name, description.Name));

								oidToCheckExistanceMap[description.Attributes[j].AttributeCategoryOID] = null;
								if (!OIDExtensions.IsEmptyOrUnspecified(description.Attributes[j].ContainedCategoryOID))
								{
									if (description.Attributes[j].ContainedCategoryOID._base != Categories.Schema.Objects.CategoriesStorageOID._base)
										throw new ArgumentException(String.Format(Resource.ContainedCategoryOIDHasBadBase, description.Attributes[j].Name, description.Name));
									oidToCheckExistanceMap[description.Attributes[j].ContainedCategoryOID] = null;
								}
								if (!OIDExtensions.IsEmptyOrUnspecified(description.Attributes[j].ViewCategoryOID))
								{
									if (description.Attributes[j].ViewCategoryOID._base != Categories.Schema.Objects.CategoriesStorageOID._base)
										throw new ArgumentException(String.Format(Resource.ViewCategoryOIDHasBadBase, description.Attributes[j].Name, description.Name));
									oidToCheckExistanceMap[description.Attributes[j].ViewCategoryOID] = null;
									// View and dictionary OIDs start as false. The attribute phase
									// replaces this with real existence results, and
									// _NullizeOIDIfNotExistent clears references that are still
									// false.
									oidToCheckExistanceForViews[description.Attributes[j].ViewCategoryOID] = false; // later used by validating logic
								}
								if (!OIDExtensions.IsEmptyOrUnspecified(description.Attributes[j].DictionaryOID))
									oidToCheckExistanceForViews[description.Attributes[j].DictionaryOID] = false; // later used by validating logic
						}
						if (description.ParentCategoryOIDs != null)
						{
							// Duplicates are found by comparing the array length with the count of
							// distinct keys. Example: parents [A, B, A] give 3 against 2, so the
							// import throws.
							Dictionary<DS.OID, object> parentOIDMap = new Dictionary<DS.OID, object>(description.ParentCategoryOIDs.Length, OIDExtensions.EqualityComparer.Instance);
							for (int j = 0; description.ParentCategoryOIDs.Length != j; ++j)
							{
								oidToCheckExistanceMap[description.ParentCategoryOIDs[j]] = null;
								parentOIDMap[description.ParentCategoryOIDs[j]] = null;
							}
							if (description.ParentCategoryOIDs.Length > parentOIDMap.Count)
								throw new ArgumentException(String.Format(Resource.SeveralParentCategoriesWithSameOID, description.Name));
						}
					}

					//call database to check categories that are not included in the map being imported
					DS.OID[] foundOIDs = _CategoriesManager.FindCategories(categoryNameToNamesMap.GetKeyArray());
					for (int i = 0; foundOIDs.Length != i; ++i)
						if (!OIDExtensions.IsUnspecified(foundOIDs[i]))
							oidToCheckExistanceMap[foundOIDs[i]] = null;

					//fill oids for the foricngroup of objects
					DS.OID[] oidsToCheck = oidToCheckExistanceMap.GetKeyArray();
					CategoryDescription[] categoriesToCheck = _CategoriesManager.GetCategoryDescriptions(oidsToCheck,
						CategoryDescription.Fields.CategoryOID | CategoryDescription.Fields.CategoryCategoryOID | CategoryDescription.Fields.Name |
						CategoryDescription.Fields.Description | CategoryDescription.Fields.DisplayAttributeOID | CategoryDescription.Fields.Abstract |
						CategoryDescription.Fields.ParentCategoryOIDs,
						AttributeDescription.Fields.Format | AttributeDescription.Fields.AttributeCategoryOID | AttributeDescription.Fields.Name |
						AttributeDescription.Fields.ContainedCategoryOID | AttributeDescription.Fields.Tag | AttributeDescription.Fields.ParentCategoryOID |
						AttributeDescription.Fields.ViewCategoryOID | AttributeDescription.Fields.Inheritable | AttributeDescription.Fields.Description |
						AttributeDescription.Fields.DisplayName | AttributeDescription.Fields.DictionaryOID,
						false);

					ObjectCorrespondence[] correspondenceMap = _CategoriesManager.AreCategories(oidsToCheck);

					Dictionary<DS.OID, CategoryDescription> existentCategoryOIDToCategoryMap = new Dictionary<DS.OID, CategoryDescription>(oidsToCheck.Length, OIDExtensions.EqualityComparer.Instance);
					Dictionary<string, CategoryDescription> existentCategoryNameToCategoryMap = new Dictionary<string, CategoryDescription>(oidsToCheck.Length);
					Dictionary<DS.OID, ObjectCorrespondence> categorycorrespondenceMap = new Dictionary<DS.OID, ObjectCorrespondence>(OIDExtensions.EqualityComparer.Instance);
					// The loop relies on descriptions, correspondences and oidsToCheck having
					// matching lengths and indexes. Only objects that are real categories go into
					// the existing maps, but every correspondence is kept.
					for (int i = 0; categoriesToCheck.Length != i; ++i)
					{
						categorycorrespondenceMap[oidsToCheck[i]] = correspondenceMap[i];
						if (correspondenceMap[i] != ObjectCorrespondence.Corresponding) continue;
						existentCategoryOIDToCategoryMap[oidsToCheck[i]] = categoriesToCheck[i];
						if (categoriesToCheck[i].Name != null) existentCategoryNameToCategoryMap[categoriesToCheck[i].Name] = categoriesToCheck[i];
					}

					//launch smart objects changes
					Dictionary<DS.OID, CategoryDescription> categoryRestrictedMap = new Dictionary<DS.OID, CategoryDescription>(oidsToCheck.Length, OIDExtensions.EqualityComparer.Instance);
					Dictionary<DS.OID, object> categoriesOIDToConvert = new Dictionary<DS.OID, object>(OIDExtensions.EqualityComparer.Instance);
					Dictionary<DS.OID, DS.OID> categoryOIDToSetOIDMap = new Dictionary<DS.OID, DS.OID>(OIDExtensions.EqualityComparer.Instance);
					Dictionary<DS.OID, DS.OID> categorySetOIDToOIDMap = new Dictionary<DS.OID, DS.OID>(OIDExtensions.EqualityComparer.Instance);
					// Reconciles each declared OID with what is stored. A stored category with the
					// same name but another OID is renamed to the declared OID. If the declared
					// OID is free, one change does it. If it is taken, the occupant first moves to
					// a fresh OID. Example: the file has "Doc" at X, and the store has "Doc" at Y
					// and another object at X. Then X moves to a new Z, and Y moves to X.
					foreach (KeyValuePair<DS.OID, object> categoryOIDCouple in declaredCategoryOIDs)
					{
						DS.OID categoryOID = categoryOIDCouple.Key;
						ObjectCorrespondence correspondence = categorycorrespondenceMap[categoryOID];
						CategoryDescription resultCategory = oidsToCategoryDescriptions[categoryOID];
						CategoryDescription exisingCategory;
						if (existentCategoryNameToCategoryMap.TryGetValue(resultCategory.Name, out exisingCategory))
						{
							//there is an object (already existed as category or created) which have the same name. we should correct the object's oid
							if (!OIDExtensions.Equals(exisingCategory.CategoryOID, categoryOID))
							{
								TraceSource.Instance.TraceInformation(Resource.CategoryWillChangeOID, new object[] { 
									OIDExtensions.ToString(exisingCategory.CategoryOID), 
									OIDExtensions.ToString(categoryOID), 
									resultCategory.Name});

								if (correspondence == ObjectCorrespondence.NotExist)
									categoryOIDToSetOIDMap[exisingCategory.CategoryOID] = categoryOID;
								else
								{
									DS.OID newCategoryOID = OIDExtensions.NewOID(Categories.Schema.Objects.CategoriesStorageOID._base);
									TraceSource.Instance.TraceInformation(Resource.ObjectAlreadyExistsAndWillChangeOID, new object[] { 
										OIDExtensions.ToString(categoryOID), 
										OIDExtensions.ToString(newCategoryOID)});
									categoryOIDToSetOIDMap[categoryOID] = newCategoryOID;
									categorySetOIDToOIDMap[exisingCategory.CategoryOID] = categoryOID;
								}
							}
							// Name matches need no conversion check, whether or not the OID had to
							// change.
							continue;
						}

						// The declared OID belongs to an object that is not a category. It is
						// turned into one below rather than created anew.
						if (correspondence == ObjectCorrespondence.NotCorresponding)
						{
							TraceSource.Instance.TraceInformation(Resource.ObjectWillBecomeCategory, new object[] { 
								OIDExtensions.ToString(categoryOID), resultCategory.Name});
							categoriesOIDToConvert[categoryOID] = null;
						}
					}
					// Conversion: each object is re-parented under the categories storage and
					// added to its categories container. The objects are then reloaded so that
					// they count as existing categories.
					if (categoriesOIDToConvert.Count != 0)
					{

						DS.OID[] newObjectOIDs = categoriesOIDToConvert.GetKeyArray();
						categoriesOIDToConvert.Clear();
						foreach (DS.OID oid in newObjectOIDs)
							_ObjectDataManager.AccessControlManager.SetParent(oid, Categories.Schema.Objects.CategoriesStorageOID);
						_ObjectDataManager.AddChildren(Categories.Schema.Objects.CategoriesStorageOID, PropertyTags.CategoriesContainer, newObjectOIDs);

						CategoryDescription[] newCategoies = _CategoriesManager.GetCategoryDescriptions(newObjectOIDs,
							CategoryDescription.Fields.CategoryOID | CategoryDescription.Fields.CategoryCategoryOID | CategoryDescription.Fields.Name |
							CategoryDescription.Fields.Description | CategoryDescription.Fields.DisplayAttributeOID | CategoryDescription.Fields.Abstract |
							CategoryDescription.Fields.ParentCategoryOIDs,
							AttributeDescription.Fields.Format | AttributeDescription.Fields.AttributeCategoryOID | AttributeDescription.Fields.Name |
							AttributeDescription.Fields.ContainedCategoryOID | AttributeDescription.Fields.Tag | AttributeDescription.Fields.ParentCategoryOID |
							AttributeDescription.Fields.ViewCategoryOID | AttributeDescription.Fields.Inheritable | AttributeDescription.Fields.Description |
							AttributeDescription.Fields.DisplayName | AttributeDescription.Fields.DictionaryOID,
							false);
						for (int i = 0; newCategoies.Length != i; ++i)
							existentCategoryOIDToCategoryMap[newObjectOIDs[i]] = newCategoies[i];
					}
					// The interim moves run before the final ones. This order is what makes the
					// swap in the example above work.
					if (categoryOIDToSetOIDMap.Count != 0) _ChangeOIDs(categoryOIDToSetOIDMap, existentCategoryOIDToCategoryMap);
					if (categorySetOIDToOIDMap.Count != 0) _ChangeOIDs(categorySetOIDToOIDMap, existentCategoryOIDToCategoryMap);

					// Maps a display attribute OID to the categories that should point to it. The
					// binding is applied only after all attributes exist.
					Dictionary<DS.OID, Dictionary<DS.OID, object>> categoryToAttributeBindingChanges = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(OIDExtensions.EqualityComparer.Instance);
					Dictionary<DS.OID, object> categoryValidated = new Dictionary<DS.OID, object>(descriptions.Length, OIDExtensions.EqualityComparer.Instance);

					// A snapshot of the keys is used because ValidateCategory writes into the
					// maps. categoryValidated ensures each category is processed once even though
					// parents are validated recursively.
					List<DS.OID> existentCategoryOIDs = new List<DS.OID>(oidsToCategoryDescriptions.Keys);
					for (int i = 0; existentCategoryOIDs.Count != i; ++i)
						ValidateCategory(existentCategoryOIDs[i],
							categoryValidated,
							oidsToCategoryDescriptions,
							oidToIconsMap,
							existentCategoryOIDToCategoryMap,
							existentCategoryNameToCategoryMap,
							categoryToAttributeBindingChanges,
							oidToCheckExistanceForViews,
							force,
							existentCategoryOIDs,
							null,
							abstractWasApplied);


					// Attributes with empty OIDs get new ones. OIDs must lie in the storage base
					// and must be unique within their category, and names must be present and
					// unique within their category. Duplicates across different categories are not
					// checked here.
					Dictionary<DS.OID, object> attributesOIDsToCheck = new Dictionary<DS.OID, object>(OIDExtensions.EqualityComparer.Instance);
					foreach (KeyValuePair<DS.OID, CategoryDescription> categoryDescriptionPair in oidsToCategoryDescriptions)
					{
						AttributeDescription[] attributes = categoryDescriptionPair.Value.Attributes;
						if (attributes == null || attributes.Length == 0) continue;
						Dictionary<DS.OID, AttributeDescription> nestedAttributeOIDOAttributeInfoMap = new Dictionary<DS.OID, AttributeDescription>(attributes.Length, OIDExtensions.EqualityComparer.Instance);
						Dictionary<string, object> attributeNamesMap = new Dictionary<string, object>();

						for (int i = 0; attributes.Length != i; ++i)
						{
							if (OIDExtensions.IsEmptyOrUnspecified(attributes[i].AttributeOID))
								attributes[i].AttributeOID = OIDExtensions.NewOID(Categories.Schema.Objects.CategoriesStorageOID._base);

							if (attributes[i].AttributeOID._base != Categories.Schema.Objects.CategoriesStorageOID._base)
								throw new ArgumentException(String.Format(Resource.AttributeOIDHasBadBase, attributes[i].Name, categoryDescriptionPair.Value.Name));

							if (nestedAttributeOIDOAttributeInfoMap.ContainsKey(attributes[i].AttributeOID))
								throw new ArgumentException(String.Format(Resource.SeveralAttributesWithSameOID, categoryDescriptionPair.Value.Name, OIDExtensions.ToString(attributes[i].AttributeOID)));
							nestedAttributeOIDOAttributeInfoMap[attributes[i].AttributeOID] = null;

							if (String.IsNullOrEmpty(attributes[i].Name))
								throw new ArgumentException(String.Format(Resource.AttrbuteNameNotPresented, OIDExtensions.ToString(attributes[i].AttributeOID)));

							if (attributeNamesMap.ContainsKey(attributes[i].Name))
								throw new ArgumentException(String.Format(Resource.SeveralAttributesWithSameName, categoryDescriptionPair.Value.Name, attributes[i].Name));
							attributeNamesMap[attributes[i].Name] = null;

							attributesOIDsToCheck[attributes[i].AttributeOID] = null;
						}
					}

					// The whole attribute phase, including the view existence check, is skipped
					// when no imported category has attributes.
					if (attributesOIDsToCheck.Count != 0)
					{
						if (oidToCheckExistanceForViews.Count != 0)
						{
							DS.OID[] oidToCheckExistanceForViewsARray = oidToCheckExistanceForViews.GetKeyArray();
							// Existence results replace the false placeholders. Categories created
							// or updated by ValidateCategory were already removed from this map,
							// so their entries are left untouched.
							bool[] resultArray = _ObjectDataManager.GetExistance(oidToCheckExistanceForViewsARray);
							for (int i = 0; resultArray.Length != i; ++i)
								oidToCheckExistanceForViews[oidToCheckExistanceForViewsARray[i]] = resultArray[i];
						}

						DS.OID[] attrOIDsToCheck = attributesOIDsToCheck.GetKeyArray();
						AttributeDescription[] attributesToCheck = _CategoriesManager.GetAttributeDescriptions(attrOIDsToCheck, AttributeDescription.Fields.Format |
																	   AttributeDescription.Fields.AttributeCategoryOID | AttributeDescription.Fields.Name |
																	   AttributeDescription.Fields.ContainedCategoryOID | AttributeDescription.Fields.Tag | AttributeDescription.Fields.ParentCategoryOID |
																	   AttributeDescription.Fields.ViewCategoryOID | AttributeDescription.Fields.Inheritable | AttributeDescription.Fields.Description |
																	   AttributeDescription.Fields.DisplayName | AttributeDescription.Fields.DictionaryOID);

						// Only attributes that are real, stored attributes go into
						// attributeInfosMap. The correspondence of every OID is kept for the
						// decisions below.
						ObjectCorrespondence[] attributeCorrespondences = _CategoriesManager.AreAttributes(attrOIDsToCheck);
						Dictionary<DS.OID, AttributeDescription> attributeInfosMap = new Dictionary<DS.OID, AttributeDescription>(attrOIDsToCheck.Length, OIDExtensions.EqualityComparer.Instance);
						Dictionary<DS.OID, ObjectCorrespondence> attributeCorrespondence = new Dictionary<DS.OID, ObjectCorrespondence>(attrOIDsToCheck.Length, OIDExtensions.EqualityComparer.Instance);
						for (int i = 0; attributesToCheck.Length != i; ++i)
						{
							attributeCorrespondence[attrOIDsToCheck[i]] = attributeCorrespondences[i];
							if (attributeCorrespondences[i] != ObjectCorrespondence.Corresponding) continue;
							attributeInfosMap[attrOIDsToCheck[i]] = attributesToCheck[i];
						}

						// The OID change maps are reused for attribute OIDs. They are cleared
						// after each category.
						categoryOIDToSetOIDMap.Clear();
						categorySetOIDToOIDMap.Clear();
						existentCategoryOIDs = new List<DS.OID>(oidsToCategoryDescriptions.Keys);

						// Collects attribute OIDs already handled for any category. If the same
						// attribute OID appears in a second category, that copy is dropped from
						// the second category's list.
						Dictionary<DS.OID, object> changedCategories = new Dictionary<DS.OID, object>(OIDExtensions.EqualityComparer.Instance);
						for (int i = 0; existentCategoryOIDs.Count != i; ++i)
						{
							CategoryDescription resultCategory = oidsToCategoryDescriptions[existentCategoryOIDs[i]];
							AttributeDescription[] resultAttributes = resultCategory.Attributes;
							if (resultAttributes == null || resultAttributes.Length == 0) continue;
							// The category's stored attributes are indexed by OID and by name, for
							// the matching below.
							Dictionary<DS.OID, AttributeDescription> resultAttributeCorrespondingMap = new Dictionary<DS.OID, AttributeDescription>(OIDExtensions.EqualityComparer.Instance);
							Dictionary<string, AttributeDescription> resultAttributeCorrespondingNameMap = new Dictionary<string, AttributeDescription>();
							CategoryDescription existedCategory = existentCategoryOIDToCategoryMap[existentCategoryOIDs[i]];
							AttributeDescription[] existingAttributes = existedCategory.Attributes;
							if (existingAttributes != null && existingAttributes.Length != 0)
								for (int j = 0; existingAttributes.Length != j; ++j)
								{
									if (!OIDExtensions.IsEmptyOrUnspecified(existingAttributes[j].AttributeOID))
										resultAttributeCorrespondingMap[existingAttributes[j].AttributeOID] = existedCategory.Attributes[j];
									if (existingAttributes[j].Name != null)
										resultAttributeCorrespondingNameMap[existingAttributes[j].Name] = existingAttributes[j];
								}

							List<DS.OID> attributeOIDsToDelete = new List<DS.OID>();
							List<DS.OID> attributeOIDsToCreate = new List<DS.OID>();
							Dictionary<DS.OID, object> changedCategories2 = new Dictionary<DS.OID, object>(OIDExtensions.EqualityComparer.Instance);
							for (int j = 0; resultAttributes.Length != j; ++j)
							{
								DS.OID attributeOIDToCheck = resultAttributes[j].AttributeOID;
								// An attribute with neither a display name nor a tag, or one
								// already handled, is traced and removed from the working list. j
								// is decremented so the element that moves into slot j is examined
								// next.
								if ((string.IsNullOrEmpty(resultAttributes[j].DisplayName) && Converters.PropertyTag.IsEmpty(resultAttributes[j].Tag)) ||
									changedCategories.ContainsKey(attributeOIDToCheck))
								{
									TraceSource.Instance.TraceInformation(Resource.SkipAttributeReferenceDeploying,
										new object[] { 
											OIDExtensions.ToString(attributeOIDToCheck), 
											resultAttributes[j].Name, 
											resultCategory.Name });
									Arrays.Remove(ref resultAttributes, j);
									resultCategory.Attributes = resultAttributes;
									oidsToCategoryDescriptions[existentCategoryOIDs[i]] = resultCategory;
									--j;
									continue;
								}
								changedCategories[attributeOIDToCheck] = null;

								AttributeDescription existingAttribute;
								// Same name as a stored attribute but a different OID. If the
								// stored one belongs to another parent category, only this
								// category's reference to it is removed. Otherwise the stored
								// attribute is renamed to the imported OID, and any object that
								// already holds that OID is first moved to an interim OID.
								if (resultAttributeCorrespondingNameMap.TryGetValue(resultAttributes[j].Name, out existingAttribute))
								{
									//найдены аттрибуты с аналогичными именами
									if (!OIDExtensions.Equals(existingAttribute.AttributeOID, attributeOIDToCheck))
									{
										if (!OIDExtensions.Equals(existingAttribute.ParentCategoryOID, existentCategoryOIDs[i]))
										{
											TraceSource.Instance.TraceInformation(Resource.AttributeReferenceWillBeDeleted,
												new object[] {
													OIDExtensions.ToString(existingAttribute.AttributeOID), 
													resultAttributes[j].Name, 
													resultCategory.Name});
											attributeOIDsToDelete.Add(existingAttribute.AttributeOID);
										}
										else
										{
											TraceSource.Instance.TraceInformation(Resource.AttributeWillChangeOID,
												new object[] {
													OIDExtensions.ToString(existingAttribute.AttributeOID), 
													OIDExtensions.ToString(attributeOIDToCheck), 
													resultAttributes[j].Name, 
													resultCategory.Name});
											if (attributeCorrespondence[attributeOIDToCheck] != ObjectCorrespondence.NotExist)
											{
												DS.OID interimOID = OIDExtensions.NewOID(Categories.Schema.Objects.CategoriesStorageOID._base);
												TraceSource.Instance.TraceInformation(Resource.ObjectAlreadyExistsAndWillChangeOID,
													new object[] { 
														OIDExtensions.ToString(attributeOIDToCheck), 
														OIDExtensions.ToString(interimOID)});
												categoryOIDToSetOIDMap[attributeOIDToCheck] = interimOID;
											}
											categorySetOIDToOIDMap[existingAttribute.AttributeOID] = attributeOIDToCheck;
										}
									}
								}
								else
								{
									// No stored attribute has this name. A free OID is left for
									// ValidateAttributes to create. A non-attribute object is
									// re-parented and added to this category's attributes. An
									// attribute that already exists elsewhere under this OID is an
									// error, and the message names its parent category.
									switch (attributeCorrespondence[attributeOIDToCheck])
									{
										case ObjectCorrespondence.NotExist:
											break;
										case ObjectCorrespondence.NotCorresponding:
											TraceSource.Instance.TraceInformation(Resource.ObjectWillBecomeAttribute,
												new object[] { 
													OIDExtensions.ToString(attributeOIDToCheck), 
													resultCategory.Name, 
													resultAttributes[j].Name});
											_ObjectDataManager.AccessControlManager.SetParent(
												attributeOIDToCheck, existentCategoryOIDs[i]);
											attributeOIDsToCreate.Add(attributeOIDToCheck);
											break;
										case ObjectCorrespondence.Corresponding:
											//если не было найдено аттрибута с заданным оид, и не было переименовано - то считаем, что присутствует дупликат
											if (!resultAttributeCorrespondingMap.ContainsKey(attributeOIDToCheck))
											{
												//бросить ошибку
												DS.OID attributeParentCategoryOID = _ObjectDataManager.AccessControlManager.GetParent(attributeOIDToCheck);
												CategoryDescription existedCategoryDescription;
												if (!existentCategoryOIDToCategoryMap.TryGetValue(attributeParentCategoryOID, out existedCategoryDescription))
													existedCategoryDescription = _CategoriesManager.GetCategoryDescriptions(new DS.OID[] { attributeParentCategoryOID }, CategoryDescription.Fields.Name, AttributeDescription.Fields.None, false)[0];

												string Message = String.Format(Resource.AttributeDuplicateOID,
													new object[] { 
														DS.OIDExtensions.ToStringRepresentation(attributeOIDToCheck), 
														resultAttributes[j].Name, 
														existedCategoryDescription.Name, 
														resultCategory.Name});
												TraceSource.Instance.TraceError(Message);
												throw new ApplicationException(Message);
											}
											break;
									}
								}
							}
							// Reference removals and conversions are applied to this category. Its
							// attribute list is then reloaded so the maps reflect the new
							// children, and those children are marked Corresponding.
							if (attributeOIDsToDelete.Count != 0)
							{
								_ObjectDataManager.RemoveChildren(new DS.OID[] { existentCategoryOIDs[i] },
									new DS.TPropertyTag[][] { new DS.TPropertyTag[] { PropertyTags.AttributesContainer } },
									new DS.OID[][][] { new DS.OID[][] { attributeOIDsToDelete.ToArray() } });
								changedCategories2[existentCategoryOIDs[i]] = null;
							}
							if (attributeOIDsToCreate.Count != 0)
							{
								_ObjectDataManager.AddChildren(
									new DS.OID[] { existentCategoryOIDs[i] },
									new DS.TPropertyTag[][] { new DS.TPropertyTag[] { PropertyTags.AttributesContainer } },
									new DS.OID[][][] { new DS.OID[][] { attributeOIDsToCreate.ToArray() } });
								changedCategories2[existentCategoryOIDs[i]] = null;
							}
							if (changedCategories2.Count != 0)
							{
								DS.OID[] oidsToGetAttributes = changedCategories2.GetKeyArray();
								CategoryDescription[] categoriesWithNewAttributes = _CategoriesManager.GetCategoryDescriptions(oidsToGetAttributes,
									CategoryDescription.Fields.None,
									AttributeDescription.Fields.Format | AttributeDescription.Fields.AttributeCategoryOID | AttributeDescription.Fields.Name |
									AttributeDescription.Fields.ContainedCategoryOID | AttributeDescription.Fields.Tag | AttributeDescription.Fields.ParentCategoryOID |
									AttributeDescription.Fields.ViewCategoryOID | AttributeDescription.Fields.Inheritable | AttributeDescription.Fields.Description |
									AttributeDescription.Fields.DisplayName | AttributeDescription.Fields.DictionaryOID,
									false);
								for (int j = 0; oidsToGetAttributes.Length != j; ++j)
								{
									if (existentCategoryOIDToCategoryMap.TryGetValue(oidsToGetAttributes[j], out existedCategory))
									{
										existedCategory.Attributes = categoriesWithNewAttributes[j].Attributes;
										existentCategoryOIDToCategoryMap[oidsToGetAttributes[j]] = existedCategory;
										if (existedCategory.Attributes != null)
											for (int k = 0; existedCategory.Attributes.Length != k; ++k)
											{
												AttributeDescription attrinfo = existedCategory.Attributes[k];
												attributeInfosMap[attrinfo.AttributeOID] = attrinfo;
												attributeCorrespondence[attrinfo.AttributeOID] = ObjectCorrespondence.Corresponding;
											}
									}
								}
							}
							// Interim moves first, then final ones, matching the category OID swap
							// above.
							if (categoryOIDToSetOIDMap.Count != 0)
							{
								_ChangeOIDs(categoryOIDToSetOIDMap, existentCategoryOIDs, oidsToCategoryDescriptions, existentCategoryOIDToCategoryMap, attributeInfosMap, attributeCorrespondence, categoryToAttributeBindingChanges);
								categoryOIDToSetOIDMap.Clear();
							}
							if (categorySetOIDToOIDMap.Count != 0)
							{

								_ChangeOIDs(categorySetOIDToOIDMap, existentCategoryOIDs, oidsToCategoryDescriptions, existentCategoryOIDToCategoryMap, attributeInfosMap, attributeCorrespondence, categoryToAttributeBindingChanges);
								categorySetOIDToOIDMap.Clear();
							}
							// Creates or changes this category's attributes, now that the OIDs are
							// reconciled.
							ValidateAttributes(
								resultCategory.CategoryOID,
								resultCategory.Attributes,
								attributeInfosMap,
								existentCategoryOIDToCategoryMap,
								categoryToAttributeBindingChanges,
								oidToCheckExistanceForViews, force);
						}

					}

					//set display attributes
					CategoryDescription displayAttributeChanger = new CategoryDescription();
					// Display attributes are set last because the attributes they point to may
					// have been created only in the phase above. One CategoryDescription is
					// reused, and only its DisplayAttributeOID field is written.
					foreach (KeyValuePair<DS.OID, Dictionary<DS.OID, object>> displayAttributeOIDCouple in categoryToAttributeBindingChanges)
					{
						displayAttributeChanger.DisplayAttributeOID = displayAttributeOIDCouple.Key;
						foreach (KeyValuePair<DS.OID, object> categoryOIDAttributeCouple in displayAttributeOIDCouple.Value)
						{
							displayAttributeChanger.CategoryOID = categoryOIDAttributeCouple.Key;
							_CategoriesManager.ChangeCategory(displayAttributeChanger, CategoryDescription.Fields.DisplayAttributeOID, AttributeDescription.Fields.None);
						}

					}

					//deploying object data
					if (additionalPropsForAttributes != null && additionalPropsForAttributes.Count > 0)
					{
						for (int i = 0; i < additionalPropsForAttributes.Count; i++)
						{
							DS.OID[] props = additionalPropsForAttributes[i];
							DS.ObjectProperty[][] values = additionalPropsValueForAttributes[i];
							_ObjectDataManager.SetProperties(props, values);
						}
					}
					transactionLocker.CommitTransaction();
				}
				catch (Exception exc)
				{
					// The error is traced with its full text, and throw keeps the original stack
					// trace.
					Trace.WriteLine(String.Format(Resource.SchemaCategoryDownLoadError, exc.ToString()));
					throw;
				}
			}
        }
        /// <summary>
        /// Scans from the end and replaces only the last matching entry. A null list is ignored.
        /// </summary>
        private static void _ChangeOID(List<DS.OID> list, DS.OID oldOID, DS.OID newOID)
        {
            if (list == null) return;
            for (int i = list.Count - 1; i > -1; --i)
				if (OIDExtensions.Equals(list[i], oldOID)) { list[i] = newOID; break; }
        }

        /// <summary>
        /// Creates or updates one imported category after first validating every parent and its
        /// category-category that are also in the import. Parents outside the import must already
        /// exist as categories. It also registers the display attribute to bind later, writes the
        /// icon, and records the result in both existing maps.
        /// </summary>
        private void ValidateCategory(DS.OID categoryOID,
                                      Dictionary<DS.OID, object> validatedCategoryOIDs,
                                      Dictionary<DS.OID, CategoryDescription> oidToCategories,
                                      Dictionary<DS.OID, byte[]> oidToIcons,
                                      Dictionary<DS.OID, CategoryDescription> existentCategoryOIDToDescriptions,
                                      Dictionary<string, CategoryDescription> existentCategoryNameToDescriptions,
                                      Dictionary<DS.OID, Dictionary<DS.OID, object>> displayAttributeOIDToCategoryOIDs,
                                      Dictionary<DS.OID, bool> oidToCheckExistance,
                                      bool force,
                                      List<DS.OID> iteratingCollection,
                                      List<DS.OID> iteratingCollection2,
									  Dictionary<DS.OID, bool> abstractWasApplied)
        {
            //it's validated
            if (validatedCategoryOIDs.ContainsKey(categoryOID))
                return;

            // The category is marked before the recursion, so a cycle among imported parents ends
            // at the second visit instead of looping.
            validatedCategoryOIDs[categoryOID] = null;
            //do task
            CategoryDescription description = new CategoryDescription(oidToCategories[categoryOID]);
            // The category-category and the parents are merged without duplicates, so each is
            // checked once.
            Dictionary<DS.OID, object> mergedParents = new Dictionary<DS.OID, object>(description.ParentCategoryOIDs == null ? 1 : description.ParentCategoryOIDs.Length + 1, OIDExtensions.EqualityComparer.Instance);
            mergedParents[description.CategoryCategoryOID] = null;
            if (description.ParentCategoryOIDs != null) mergedParents.FillDictionary(description.ParentCategoryOIDs, null);

            List<DS.OID> parentsCollection = new List<DS.OID>(mergedParents.Keys);
            for (int i = 0; i != parentsCollection.Count; i++)
            {
                DS.OID parentCategoryOID = parentsCollection[i];
                if (oidToCategories.ContainsKey(parentCategoryOID))
                    ValidateCategory(parentCategoryOID,
                                     validatedCategoryOIDs,
                                     oidToCategories,
                                     oidToIcons,
                                     existentCategoryOIDToDescriptions,
                                     existentCategoryNameToDescriptions,
                                     displayAttributeOIDToCategoryOIDs,
                                     oidToCheckExistance,
                                     force,
                                     iteratingCollection,
                                     parentsCollection,
                                     abstractWasApplied);
                else
                {
                    CategoryDescription description2;
                    // A parent that is not in the import must already be a loaded category.
                    // Otherwise the import stops with an error naming the parent and the child.
                    if (!existentCategoryOIDToDescriptions.TryGetValue(parentCategoryOID, out description2))
                        throw new ArgumentException(String.Format(Resource.ObjectCategoryUsingNotFound,
                            OIDExtensions.ToString(parentCategoryOID), description.Name));
                    if (OIDExtensions.IsEmptyOrUnspecified(description2.CategoryOID))
                        throw new ArgumentException(String.Format(Resource.CategoryNotBelongToCategories,
                            OIDExtensions.ToString(parentCategoryOID), description.Name));
                }
            }

            // The category is about to exist, so its OID is taken out of the view existence map.
            // References to it are then never cleared.
            oidToCheckExistance.Remove(description.CategoryOID);

            // The display attribute is held back as unspecified because that attribute may not
            // exist yet. It is registered for later binding and restored on the description at the
            // end.
            DS.OID oldDisplayAttribute = description.DisplayAttributeOID;
            description.DisplayAttributeOID = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

            //modifying object
            bool descriptionModified = true;
            bool parentsModified = true;
            bool displayAttributeModified = true;
            bool renameCategory = false;

            //its category modification or creation?
            CategoryDescription existedCategory;
            // For a stored category, the display attribute is compared separately. The stored
            // value is cleared while EqualsIfSpecified runs, so it does not count as a difference,
            // and is then put back.
            if (existentCategoryOIDToDescriptions.TryGetValue(description.CategoryOID, out existedCategory))
            {
                //check modification of the dispaly attribute
                if (OIDExtensions.Equals(oldDisplayAttribute, existedCategory.DisplayAttributeOID))
                    displayAttributeModified = false;

                DS.OID currentDisplayAttribute = existedCategory.DisplayAttributeOID;
                existedCategory.DisplayAttributeOID = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                if (description.EqualsIfSpecified(existedCategory))
                    descriptionModified = false;
                else if (existentCategoryNameToDescriptions.ContainsKey(description.Name))
                    renameCategory = true;
                existedCategory.DisplayAttributeOID = currentDisplayAttribute;

                // Parent lists are compared without regard to order.
                if (OIDExtensions.UnorderedEquals(description.ParentCategoryOIDs, existedCategory.ParentCategoryOIDs))
                    parentsModified = false;
            }
            else
            {
                // The category is created without parents, which are appended below because
                // parentsModified stays true. The display attribute passed here is the unspecified
                // placeholder.
                _CategoriesManager.CreateCategory(description, CategoryDescription.Fields.CategoryCategoryOID
                                                              | CategoryDescription.Fields.CategoryOID
                                                              | CategoryDescription.Fields.Description
                                                              | CategoryDescription.Fields.Name
                                                              | CategoryDescription.Fields.DisplayAttributeOID
                                                              | CategoryDescription.Fields.Abstract, AttributeDescription.Fields.None);
                descriptionModified = false;
            }

            if (parentsModified)
            {
                // An empty parent list defaults to the root object category, except for that root
                // category itself.
                if (description.ParentCategoryOIDs == null || description.ParentCategoryOIDs.Length == 0)
                {
                    if (!OIDExtensions.Equals(description.CategoryOID, Categories.Schema.Categories.CategoryObjectOID))
                        description.ParentCategoryOIDs = new DS.OID[]{Categories.Schema.Categories.CategoryObjectOID};
                }
                if (description.ParentCategoryOIDs != null && description.ParentCategoryOIDs.Length != 0)
                    _CategoriesManager.AppendParentCategories(description.CategoryOID, description.ParentCategoryOIDs);
            }

            string stowedCategoryName = description.Name;

            if (descriptionModified)
            {
                if (renameCategory) description.Name = null;
                CategoryDescription.Fields fields = CategoryDescription.Fields.Description
                        | CategoryDescription.Fields.CategoryOID
                        | CategoryDescription.Fields.CategoryCategoryOID
                        | CategoryDescription.Fields.Name
                        | CategoryDescription.Fields.DisplayAttributeOID;

                DS.OID categoryOidToCheckAbstract = description.CategoryOID;
                bool isAbstract;
                // Abstract is only written when the import marked it as applied. A missing or
                // false entry leaves the stored flag as it is.
                if (abstractWasApplied.TryGetValue(categoryOidToCheckAbstract, out isAbstract))
                {
                    if (isAbstract)
                        fields |= CategoryDescription.Fields.Abstract;
                }

                _CategoriesManager.ChangeCategory(description, fields, AttributeDescription.Fields.None);
            }

            // The binding is recorded only when the display attribute changed and is not empty. It
            // is applied after the attribute phase.
            if (displayAttributeModified && !OIDExtensions.IsEmptyOrUnspecified(oldDisplayAttribute))
            {
                Dictionary<DS.OID, object> oidToBeChangedMap;
                if (!displayAttributeOIDToCategoryOIDs.TryGetValue(oldDisplayAttribute, out oidToBeChangedMap))
                    displayAttributeOIDToCategoryOIDs[oldDisplayAttribute] = oidToBeChangedMap = new Dictionary<DS.OID, object>(OIDExtensions.EqualityComparer.Instance);
                oidToBeChangedMap[description.CategoryOID] = null;
            }

            //process icon
            byte[] icon = oidToIcons[categoryOID];
            // A null or empty icon leaves any stored icon in place.
            if (icon != null && icon.Length != 0)
            {
                _ObjectDataManager.SetProperties(description.CategoryOID, new DS.ObjectProperty[]{ObjectPropertyBuilder.Create(icon, PropertyTags.Icon)});
            }

            // Name and display attribute are restored. The stored attribute list is attached, or
            // none for a new category, so that ValidateAttributes compares against what is
            // actually stored.
            description.DisplayAttributeOID = oldDisplayAttribute;
            description.Name = stowedCategoryName;
            if (existedCategory != null)
                description.Attributes = existedCategory.Attributes;
            else
                description.Attributes = null;

            // Both maps now hold the updated description, so categories validated later see this
            // one as existing.
            existentCategoryOIDToDescriptions[description.CategoryOID] = description;
            existentCategoryNameToDescriptions[description.Name] = description;

        }

        /// <summary>
        /// For one category, changes each stored attribute that differs from the import and queues
        /// the rest for creation in one batch. Changed and new attributes are recorded in the
        /// shared maps, and updated descriptions are copied into other categories that hold the
        /// same attribute OID.
        /// </summary>
        private void ValidateAttributes(DS.OID categoryOID,
                                        AttributeDescription[] attributeInfos,
                                        Dictionary<DS.OID, AttributeDescription> existentAttributeInfos,
                                        Dictionary<DS.OID, CategoryDescription> existentCategoryOIDToDescriptions,
                                        Dictionary<DS.OID, Dictionary<DS.OID, object>> displayAttributeOIDToCategoryOIDs,
                                        Dictionary<DS.OID, bool> oidsToCheckExistance,
                                        bool force)
        {
            // Nothing to do for a category without imported attributes.
            if (attributeInfos == null || attributeInfos.Length == 0) return;
            Dictionary<DS.OID, AttributeDescription> existingCategoryAttributes = new Dictionary<DS.OID, AttributeDescription>(OIDExtensions.EqualityComparer.Instance);

            CategoryDescription existingCategory = existentCategoryOIDToDescriptions[categoryOID];
            if (existingCategory.Attributes != null && existingCategory.Attributes.Length != 0)
                foreach (AttributeDescription nestedAttributeInfo in existingCategory.Attributes)
                    if (!OIDExtensions.IsEmptyOrUnspecified(nestedAttributeInfo.AttributeOID))
                        existingCategoryAttributes[nestedAttributeInfo.AttributeOID] = nestedAttributeInfo;

            List<AttributeDescription> attributesToCreate = new List<AttributeDescription>();
            foreach (AttributeDescription attributeInfo in attributeInfos)
            {
                bool changedOID = false;
                bool changedValues = false;
                bool renameAttribute = false;

                //main process
                AttributeDescription existingAttribute;
                // An attribute already stored under this category is compared with the parent set
                // to this category on both sides, so a parent difference alone does not count as a
                // change. Equal attributes are skipped.
                if (existingCategoryAttributes.TryGetValue(attributeInfo.AttributeOID, out existingAttribute))
                {
                    //modification
                    attributeInfo.ParentCategoryOID = categoryOID;
                    existingAttribute.ParentCategoryOID = categoryOID;
                    if (attributeInfo.EqualsIfSpecified(existingAttribute))
                        continue;

                    // A matching name makes Name null before ChangeAttribute, which mirrors the
                    // category rename path.
                    if (attributeInfo.Name == existingAttribute.Name)
                        renameAttribute = true;
                    changedOID = true;
                }
                else
                {
                    // View and dictionary references that the existence check marked as missing
                    // are cleared before creation.
                    _NullizeOIDIfNotExistent(ref attributeInfo.ViewCategoryOID, oidsToCheckExistance);
                    _NullizeOIDIfNotExistent(ref attributeInfo.DictionaryOID, oidsToCheckExistance);
					try
					{
						attributesToCreate.Add(attributeInfo);
					}
					catch (Exception exc)
					{
						TraceSource.Instance.TraceInformation(Resource.AttributeCreationError,
							attributeInfo.Name,
							OIDExtensions.ToString(attributeInfo.AttributeOID),
							existingCategory.Name,
							OIDExtensions.ToString(existingCategory.CategoryOID),
							exc);
						try
						{
							_ObjectDataManager.DeleteObjects(new DS.OID[] { attributeInfo.AttributeOID });
						}
						catch (ObjectNotExists) { }

						_CategoriesManager.CreateAttribute(categoryOID, attributeInfo, AttributeDescription.Fields.Format
                                                                      | AttributeDescription.Fields.AttributeCategoryOID
                                                                      | AttributeDescription.Fields.Name
                                                                      | AttributeDescription.Fields.ContainedCategoryOID
                                                                      | AttributeDescription.Fields.Tag
                                                                      | AttributeDescription.Fields.ParentCategoryOID
                                                                      | AttributeDescription.Fields.ViewCategoryOID
                                                                      | AttributeDescription.Fields.Inheritable
                                                                      | AttributeDescription.Fields.Description
                                                                      | AttributeDescription.Fields.DisplayName
                                                                      | AttributeDescription.Fields.DictionaryOID);
					}
                    // The attribute is about to exist, so references to it are no longer cleared.
                    oidsToCheckExistance.Remove(attributeInfo.AttributeOID);
                    changedValues = true;
                }

                if (changedOID || changedValues)
                {
                    existingCategoryAttributes[attributeInfo.AttributeOID] = attributeInfo;
                    existentAttributeInfos[attributeInfo.AttributeOID] = attributeInfo;
                    // A new attribute is appended to the category's cached attribute array, so
                    // later lookups in this import find it.
                    if (changedValues)
                    {
                        if (existingCategory.Attributes == null)
                            existingCategory.Attributes = new AttributeDescription[0];
                        AttributeDescription[] attrs = existingCategory.Attributes;
                        Array.Resize<AttributeDescription>(ref attrs, attrs.Length + 1);
                        attrs[attrs.Length - 1] = attributeInfo; //put new attribute info
                        existingCategory.Attributes = attrs;
                        existentCategoryOIDToDescriptions[categoryOID] = existingCategory;
                    }
                }

                // Every other category whose cached attributes include this OID gets the updated
                // description.
                if (changedOID)
                    //updating the attribute in all other categories that contain it
                    foreach (KeyValuePair<DS.OID, CategoryDescription> pair in existentCategoryOIDToDescriptions)
                    {
						if (!OIDExtensions.Equals(pair.Key, categoryOID) && pair.Value.Attributes != null)
							for (int i = 0; i != pair.Value.Attributes.Length; ++i)
                                if(OIDExtensions.Equals(pair.Value.Attributes[i].AttributeOID, attributeInfo.AttributeOID))
								    pair.Value.Attributes[i] = attributeInfo;
	                }

                if (changedOID)
                {
                    if (OIDExtensions.IsEmptyOrUnspecified(attributeInfo.ParentCategoryOID))
                        attributeInfo.ParentCategoryOID = categoryOID;
                    if (renameAttribute) attributeInfo.Name = null;
                    _NullizeOIDIfNotExistent(ref attributeInfo.ViewCategoryOID, oidsToCheckExistance);
                    _NullizeOIDIfNotExistent(ref attributeInfo.DictionaryOID, oidsToCheckExistance);
                    // Writes every attribute field. ParentCategoryOID defaults to this category
                    // when empty.
                    _CategoriesManager.ChangeAttribute(attributeInfo, AttributeDescription.Fields.Format
                                                                      | AttributeDescription.Fields.AttributeCategoryOID
                                                                      | AttributeDescription.Fields.Name
                                                                      | AttributeDescription.Fields.ContainedCategoryOID
                                                                      | AttributeDescription.Fields.Tag
                                                                      | AttributeDescription.Fields.ParentCategoryOID
                                                                      | AttributeDescription.Fields.ViewCategoryOID
                                                                      | AttributeDescription.Fields.Inheritable
                                                                      | AttributeDescription.Fields.Description
                                                                      | AttributeDescription.Fields.DisplayName
                                                                      | AttributeDescription.Fields.DictionaryOID);
                    oidsToCheckExistance.Remove(attributeInfo.AttributeOID);
                }
            }
            // All new attributes of the category are created in one call.
            if (attributesToCreate.Count != 0)
                _CategoriesManager.CreateAttributes(
                    new DS.OID[] { categoryOID },
                    new AttributeDescription[][] { attributesToCreate.ToArray() });
        }

        /// <summary>
        /// Clears oid only when the map holds it with false. The stored value is true when
        /// GetExistance reported the object, and OIDs not in the map are left untouched.
        /// </summary>
        private void _NullizeOIDIfNotExistent(ref DS.OID oid, Dictionary<DS.OID, bool> oidsToCheckExistance)
        {
            bool isOIDNotExists;
            if (oidsToCheckExistance.TryGetValue(oid, out isOIDNotExists))
                if (!isOIDNotExists)
                    oid = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        }

        /// <summary>
        /// Renames category OIDs. For each old-to-new pair it re-keys the description, then
        /// rewrites that OID in every cached description: the attribute contained, parent, view and
        /// dictionary OIDs, the parent list, and the category-category. The object data manager
        /// applies all pairs in one call at the end.
        /// </summary>
        private void _ChangeOIDs(Dictionary<DS.OID, DS.OID> oidsToChangeOIDs, Dictionary<DS.OID, CategoryDescription> oidsToCategoryDescription)
        {
            DS.OID[] oidsTobeChanged = new DS.OID[oidsToChangeOIDs.Count];
            DS.OID[] unnessessaryOIDs = new DS.OID[oidsToChangeOIDs.Count]; //will be deleted and cleared after schema saving
            int iterator = 0;
            foreach (KeyValuePair<DS.OID, DS.OID> changePair in oidsToChangeOIDs)
            {
                oidsTobeChanged[iterator] = changePair.Key;
                unnessessaryOIDs[iterator] = changePair.Value;
                ++iterator;
                CategoryDescription description;
                if (oidsToCategoryDescription.TryGetValue(changePair.Key, out description))
                {
                    oidsToCategoryDescription.Remove(changePair.Key);
                    description.CategoryOID = changePair.Value;
                    oidsToCategoryDescription[changePair.Value] = description;
                }
                // A key snapshot is used because the loop writes back into the same dictionary.
                foreach (DS.OID categoryOIDRefreshing in oidsToCategoryDescription.GetKeyArray())
                {
                    description = oidsToCategoryDescription[categoryOIDRefreshing];
                    //attributes
                    AttributeDescription[] attributes = description.Attributes;
                    if (attributes != null)
                        foreach (AttributeDescription attributeInfo in attributes)
                        {
                            if (OIDExtensions.Equals(attributeInfo.ContainedCategoryOID, changePair.Key))
                                attributeInfo.ContainedCategoryOID = changePair.Value;
                            if (OIDExtensions.Equals(attributeInfo.ParentCategoryOID, changePair.Key))
                                attributeInfo.ParentCategoryOID = changePair.Value;
                            if (OIDExtensions.Equals(attributeInfo.ViewCategoryOID, changePair.Key))
                                attributeInfo.ViewCategoryOID = changePair.Value;
                            if (OIDExtensions.Equals(attributeInfo.DictionaryOID, changePair.Key))
                                attributeInfo.DictionaryOID = changePair.Value;
                        }

                    //parents
                    DS.OID[] parentOIDs = description.ParentCategoryOIDs;
                    if (parentOIDs != null)
                        for (int i = 0; i != parentOIDs.Length; ++i)
                            if (OIDExtensions.Equals(parentOIDs[i], changePair.Key))
                                parentOIDs[i] = changePair.Value;

                    //category category
                    if (OIDExtensions.Equals(description.CategoryCategoryOID, changePair.Key))
                        description.CategoryCategoryOID = changePair.Value;
                    oidsToCategoryDescription[categoryOIDRefreshing] = description;
                }
            }
            // The two arrays share indexes, one old OID and one new OID per pair.
            _ObjectDataManager.ChangeOIDs(oidsTobeChanged, unnessessaryOIDs);
        }

        /// <summary>
        /// Renames attribute OIDs. Each pair is rewritten in the cached category descriptions and
        /// re-keyed in the attribute info, correspondence and display binding maps. After the
        /// object data manager applies all pairs, the correspondence of each old OID is fetched
        /// again, because those OIDs now refer to something different.
        /// </summary>
        private void _ChangeOIDs(Dictionary<DS.OID, DS.OID> oidsToChangeOIDs,
            List<DS.OID> oidToCategoriesKeys,
            Dictionary<DS.OID, CategoryDescription> oidToCategories,
            Dictionary<DS.OID, CategoryDescription> existentCategoryOIDToDescriptions,
            Dictionary<DS.OID, AttributeDescription> attributeInfosMap,
            Dictionary<DS.OID, ObjectCorrespondence> attributeCorrespondence,
            Dictionary<DS.OID, Dictionary<DS.OID, object>> displayAttributeOIDToCategoryOIDs)
        {
            DS.OID[] oidsTobeChanged = new DS.OID[oidsToChangeOIDs.Count];
            DS.OID[] unnessessaryOIDs = new DS.OID[oidsToChangeOIDs.Count]; //will be deleted and cleared after schema saving
            int iterator = 0;
            foreach (KeyValuePair<DS.OID, DS.OID> changePair in oidsToChangeOIDs)
            {
                oidsTobeChanged[iterator] = changePair.Key;
                unnessessaryOIDs[iterator] = changePair.Value;
                ++iterator;
                // A snapshot of the keys is taken because _ChangeAttributeOIDs writes entries back
                // into this dictionary.
                DS.OID[] existentCategoryOIDs = existentCategoryOIDToDescriptions.GetKeyArray();
                _ChangeAttributeOIDs(changePair.Key, changePair.Value, existentCategoryOIDToDescriptions, existentCategoryOIDs);
                AttributeDescription attributeInfo;
                if (attributeInfosMap.TryGetValue(changePair.Key, out attributeInfo))
                {
                    attributeInfosMap.Remove(changePair.Key);
                    attributeInfo.AttributeOID = changePair.Value;
                    attributeInfosMap[changePair.Value] = attributeInfo;
                }
                ObjectCorrespondence correspondence;
                if (attributeCorrespondence.TryGetValue(changePair.Key, out correspondence))
                {
                    attributeCorrespondence.Remove(changePair.Key);
                    attributeCorrespondence[changePair.Value] = correspondence;
                }
                Dictionary<DS.OID, object> objectOIDToCategoryOIDs;
                if (displayAttributeOIDToCategoryOIDs.TryGetValue(changePair.Key, out objectOIDToCategoryOIDs))
                {
                    displayAttributeOIDToCategoryOIDs.Remove(changePair.Key);
                    displayAttributeOIDToCategoryOIDs[changePair.Value] = objectOIDToCategoryOIDs;
                }
            }
            _ObjectDataManager.ChangeOIDs(oidsTobeChanged, unnessessaryOIDs);
            ObjectCorrespondence[] newCorrespondence = _ObjectDataManager.CategoriesManager.AreAttributes(oidsTobeChanged);
            for (int i = 0; i != oidsTobeChanged.Length; ++i)
                attributeCorrespondence[oidsTobeChanged[i]] = newCorrespondence[i];
        }

        /// <summary>
        /// In each listed category, rewrites the display attribute and any attribute whose OID
        /// equals oldOID. Each description is written back to the dictionary.
        /// </summary>
        private void _ChangeAttributeOIDs(DS.OID oldOID, DS.OID newOID, Dictionary<DS.OID, CategoryDescription> categoryDescriptions, IList<DS.OID> categoryOIDs)
        {
            foreach (DS.OID oid in categoryOIDs)
            {
                CategoryDescription description = categoryDescriptions[oid];
                if (OIDExtensions.Equals(description.DisplayAttributeOID, oldOID))
                    description.DisplayAttributeOID = newOID;
                AttributeDescription[] attributes = description.Attributes;
                if (attributes != null && attributes.Length != 0)
                    foreach (AttributeDescription attribute in attributes)
                        if (OIDExtensions.Equals(attribute.AttributeOID, oldOID))
                            attribute.AttributeOID = newOID;
                categoryDescriptions[oid] = description;
            }
        }
    }
}
