/*
 * Writes selected objects and the graph their reference properties reach to an object dump stream,
 * and can write a category schema to a second stream; it reports progress and logs problems
 * instead of failing. Export runs the stages in a fixed order: resolve excluded categories and
 * attributes, write parent object containers, walk reference properties level by level writing
 * object containers, write simple property data in batches, write binary streams per object, then
 * write the schema. The stages share per-call maps: object to category, category to cached
 * attribute lists, object to access-control parent, and the set of objects already exported. Later
 * stages read what earlier ones filled. Export flags decide which attribute kinds are cached and
 * which stages run, and the progress weights are set up front to match them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.XmlObjectDeploer
{
	using OID = DS.OID;
	using TPropertyTag = DS.TPropertyTag;
	using ObjectProperty = DS.ObjectProperty;
	using IProgressCallback = DS.IProgressCallback;
	using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
	using OIDEqualityComparer = Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer;
	using TPropertyTagEqualityComparer = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
		
	/// <summary>
	/// All export state lives in fields, so one instance can run only one Export at a time. Export
	/// recreates the five dictionaries declared here at the start of each call.
	/// </summary>
	internal class ExportHelper : DeployerHelper
	{
		#region inner types
		/// <summary>
		/// Cached attribute lists of one category, split by kind. Within each kind the tag array
		/// and the name array are parallel: Tags[i] is the attribute named Names[i].
		/// _FillCategoryMap builds it, and the arrays it stores may be empty but are not null.
		/// </summary>
		private struct CategoryInfo
		{
			public TPropertyTag[]							ReferenceTags;
			public string[]									ReferenceNames;
			public TPropertyTag[]							SimplePropertyTags;
			public string[]									SimplePropertyNames;
			public TPropertyTag[]							BinaryPropertyTags;
			public string[]									BinaryPropertyNames;
			public string									CategoryName;

			public CategoryInfo(string categoryName, TPropertyTag[] referenceTags, string[] referenceNames, TPropertyTag[] simplePropertyTags, string[] simplePropertyNames, TPropertyTag[] binaryPropertyTags, string[] binaryPropertyNames)
			{
				this.CategoryName = categoryName;
				this.SimplePropertyTags = simplePropertyTags;
				this.SimplePropertyNames = simplePropertyNames;
				this.ReferenceTags = referenceTags;
				this.ReferenceNames = referenceNames;
				this.BinaryPropertyTags = binaryPropertyTags;
				this.BinaryPropertyNames = binaryPropertyNames;
			}
		}

		private struct BinaryDataInfo
		{
			public OID ObjectID;
			public string CategoryName;
			public string AttributeName;
			public TPropertyTag PropertyTag;

			public BinaryDataInfo(OID objectID, string categoryName, string attributeName, TPropertyTag propertyTag)
			{
				this.ObjectID = objectID;
				this.CategoryName = categoryName;
				this.AttributeName = attributeName;
				this.PropertyTag = propertyTag;
			}
		}

		/// <summary>
		/// Selects which CategoryInfo tag list _GetTagsToReadProperties returns for each object.
		/// </summary>
		private enum PropertyType
		{
			Reference = 0,
			Simple,
			Binary
		}
		#endregion 
		/// <summary>
		/// Stage captions, passed to _SetProgressPosition together with the first position of their
		/// stage. The exclusion stage has no caption.
		/// </summary>
		private static readonly string					_ParentContainersStageName		= Resource.ParentObjectsExport;
		private static readonly string					_ObjectContainersStageName		= Resource.ReferencePropertiesExport;
		private static readonly string					_ObjectDataStageName			= Resource.SimplePropertiesExport;
		private static readonly string					_BinaryDataStageName			= Resource.BinaryPropertiesExport;
		private static readonly string					_CategorySchemeStageName		= Resource.CategorySchemaExport;

		/// <summary>
		/// Maps an object OID to its category OID. It holds only objects whose category was
		/// resolved and not excluded, so a missing entry makes the later stages log and skip that
		/// object.
		/// </summary>
		private Dictionary<OID, OID>					_ObjectToCategoryOID;
		/// <summary>
		/// Maps a category OID to its cached attribute lists. Each category is described once per
		/// Export, and the keys of this map are the categories passed to the schema export.
		/// </summary>
		private Dictionary<OID, CategoryInfo>			_CategoryOIDToInfo;
		/// <summary>
		/// A set of objects whose containers have been produced (the values are null and unused).
		/// It stops the reference walk from revisiting objects in cycles, and its keys drive the
		/// object data and binary stages.
		/// </summary>
		private Dictionary<OID, Object>					_ExportedObjects;
		/// <summary>
		/// Maps an object OID to its parent as reported by the access control manager. _IsParent
		/// reads it through the indexer, so an OID must be added here before it is tested.
		/// </summary>
		private Dictionary<OID, OID>					_ChildToParent;

		/// <summary>
		/// A set of attribute OIDs that _FillCategoryMap leaves out of the cached attribute lists.
		/// </summary>
		private Dictionary<OID, Object>					_AttributeOIDsToExclude;

		/// <summary>
		/// Assigned by the using block in Export and used by every stage that writes to the object
		/// dump; the schema export does not go through it.
		/// </summary>
		private Serializer								_Serializer;

		/// <summary>
		/// Number of objects per GetProperties call in the object data stage. It must be positive
		/// when that stage runs, because zero makes the batch-count division throw.
		/// </summary>
		private int										_IterationSize;

		/// <summary>
		/// Stage indexes into _ProgressPercentage, in the same order as the six weights set in
		/// _CalculateProgressPercentage.
		/// </summary>
		private const int								_ExludedSchemeStageIndex						= 0;
		private const int								_ParentContainersStageIndex						= 1;
		private const int								_ObjectContainersStageIndex						= 2;
		private const int								_ObjectDataStageIndex							= 3;
		private const int								_BinaryDataStageIndex							= 4;
		private const int								_CategorySchemeStageIndex						= 5;

		/// <summary>
		/// Step indexes within a stage. Each group matches the length of the step array set for its
		/// stage; the object container steps are shifted by depth during recursion.
		/// </summary>
		private const int								_ExludedSchemeFindCategoriesStepIndex			= 0;
		private const int								_ExludedSchemeGetAttributesStepIndex			= 1;

		private const int								_ParentContainersChildToParentStepIndex			= 0;
		private const int								_ParentContainersGetParentsStepIndex			= 1;
		private const int								_ParentContainersFillCategoryMapStepIndex		= 2;
		private const int								_ParentContainersSerializationStepIndex			= 3;

		private const int								_ObjectContainersFillCategoryMapStepIndex		= 0;
		private const int								_ObjectContainersGetPropertiesStepIndex			= 1;
		private const int								_ObjectContainersChildToParentStepIndex			= 2;
		private const int								_ObjectContainersSerializationStepIndex			= 3;

		public ExportHelper(IObjectDataManager objectDataManager)
			: base(objectDataManager)
		{}

		/// <summary>
		/// Resolves caller-supplied category and attribute names to OIDs. A category given without
		/// attribute names is excluded as a whole through _CategoryOIDsToExclude; otherwise only
		/// its named attributes go into _AttributeOIDsToExclude. Names that match no category or
		/// attribute are dropped without logging.
		/// </summary>
		private void _FillExcludedScheme(Categories.CategoryNameAndAttributeNames[] categoryNameAndAttributeNamesToExclude)
		{
			if(categoryNameAndAttributeNamesToExclude == null || categoryNameAndAttributeNamesToExclude.Length == 0)
				return;
			
			_SetProgressPosition(_ProgressPercentage[_ExludedSchemeStageIndex, _ExludedSchemeFindCategoriesStepIndex]);

			List<string>				categoryNames = new List<string>(categoryNameAndAttributeNamesToExclude.Length);
			for (int index = 0; index < categoryNameAndAttributeNamesToExclude.Length; index++)
			{
				// A null category name is replaced by an empty string in the caller's own array,
				// so FindCategories never receives a null entry.
				if(categoryNameAndAttributeNamesToExclude[index].CategoryName == null)
					categoryNameAndAttributeNamesToExclude[index].CategoryName = string.Empty;
				categoryNames.Add(categoryNameAndAttributeNamesToExclude[index].CategoryName);
			}

			// The result is read as one OID per name, in input order, so index i still refers to
			// exclusion entry i.
			OID[]						categoryOIDs = _ObjectDataManager.CategoriesManager.FindCategories(categoryNames.ToArray());

			// Get fill attributeNames array (leave only valid items)
			List<string[]>				attributeNames = new List<string[]>(categoryNameAndAttributeNamesToExclude.Length);
			// Kept parallel to attributeNames: entry i is the category whose valid attribute names
			// are attributeNames[i].
			List<OID>					_CategoryOIDs = new List<OID>(categoryOIDs.Length);
			for (int index = 0; index < categoryOIDs.Length; index++)
			{
				OID						categoryOID = categoryOIDs[index];
				if (OIDConverter.IsEmptyOrUnspecified(categoryOID))
				{
					continue;
				}
				string[]				categoryAttributeNames = categoryNameAndAttributeNamesToExclude[index].AttributeNames;
				// No attribute names means the whole category is excluded. It needs no attribute
				// lookup and is not added to the parallel lists.
				if (categoryAttributeNames == null || categoryAttributeNames.Length == 0)
				{
					_CategoryOIDsToExclude[categoryOID] = null;
					continue;
				}

				List<string>			validAttrNames = null;
				for (int index2 = 0; index2 < categoryAttributeNames.Length; index2++)
				{
					if(string.IsNullOrEmpty(categoryAttributeNames[index2]))
						continue;
					if(validAttrNames == null)
						validAttrNames = new List<string>();
					validAttrNames.Add(categoryAttributeNames[index2]);			
				}

				// If every listed name is null or empty, the entry excludes nothing: neither the
				// whole category nor any of its attributes.
				if (validAttrNames == null)
					continue;

				_CategoryOIDs.Add(categoryOID);
				attributeNames.Add(validAttrNames.ToArray());
			}

			// There is nothing to look up when every resolved category was excluded whole or had
			// no usable names; the second progress step is then never reported.
			if(attributeNames.Count == 0)
				return;
			
			_SetProgressPosition(_ProgressPercentage[_ExludedSchemeStageIndex, _ExludedSchemeGetAttributesStepIndex]);

			// Equal lengths mean every found category was kept, so the original array already
			// lines up with attributeNames; otherwise the filtered list replaces it. Example:
			// three names, one unresolved and one excluded whole, leave a single OID.
			if(categoryOIDs.Length != _CategoryOIDs.Count)
				categoryOIDs = _CategoryOIDs.ToArray();

			// Find all attributes by name in selected categories
			OID[][] attributeOIDsArray = _ObjectDataManager.CategoriesManager.GetAttributeOIDs(categoryOIDs, attributeNames.ToArray(), true);
			// The result holds one OID array per category; entries that are empty or unspecified
			// are skipped.
			for (int categoryIndex = 0; categoryIndex < attributeOIDsArray.Length; categoryIndex++)
			{
				for (int attrIndex = 0; attrIndex < attributeOIDsArray[categoryIndex].Length; attrIndex++)
				{
					if(OIDConverter.IsEmptyOrUnspecified(attributeOIDsArray[categoryIndex][attrIndex]))
						continue;					
					_AttributeOIDsToExclude[attributeOIDsArray[categoryIndex][attrIndex]] = null;
				}
			}
		}

		/// <summary>
		/// Sets the stage and step weights used by every later _SetProgressPosition call. It must
		/// run before any stage reports progress, and a stage that will not run gets weight zero.
		/// </summary>
		private void _CalculateProgressPercentage(Categories.CategoryNameAndAttributeNames[] categoryNameAndAttributeNamesToExclude, StreamEx schemeStream)
		{
			// The weights follow the stage index constants: exclusion 2.5, parent containers 2.5,
			// object containers 30, object data 30, binary data 25, schema 10.
			_ProgressPercentage = new StageProgressPercentage(new double[]{2.5, 2.5, 30, 30, 25, 10});

			if (categoryNameAndAttributeNamesToExclude == null || categoryNameAndAttributeNamesToExclude.Length == 0)
			{
				_ProgressPercentage[_ExludedSchemeStageIndex] = 0;
			}
			else
			{
				_ProgressPercentage.SetStepPercentage(_ExludedSchemeStageIndex, new double[]{50, 50});
			}
			// The four step weights follow the step index constants: child-to-parent 10, get
			// parents 50, category map 20, serialization 20. The object container steps set next
			// are extended later by _ExportObjectContainers.
			_ProgressPercentage.SetStepPercentage(_ParentContainersStageIndex, new double[]{10, 50, 20, 20});
			_ProgressPercentage.SetStepPercentage(_ObjectContainersStageIndex, new double[]{15, 40, 5, 40});
			// _ExportObjectDatas replaces these two steps with two steps per batch once the object
			// count is known.
			if(_AnyFlagsSpecified(XmlObjectDeployerFlags.ObjectsData))
			{
				_ProgressPercentage.SetStepPercentage(_ObjectDataStageIndex, new double[]{70, 30});
			}
			else
			{
				_ProgressPercentage[_ObjectDataStageIndex] = 0;
			}

			if(!_AnyFlagsSpecified(XmlObjectDeployerFlags.ObjectsBinaryData))
			{
				_ProgressPercentage[_BinaryDataStageIndex] = 0;
			}

			// Matches the two conditions under which _ExportCategoryScheme returns early.
			if (schemeStream == null || !_AnyFlagsSpecified(XmlObjectDeployerFlags.Scheme))
			{
				_ProgressPercentage[_CategorySchemeStageIndex] = 0;
			}
			_ProgressPercentage.EndInitializing();
		}

		/// <summary>
		/// Public entry point. Each call resets the maps and stores the flags, depth limit and
		/// batch size, then runs the stages in the order the maps depend on. maxDeepLevel bounds
		/// the reference walk, and iterationSize must be positive whenever the ObjectsData flag is
		/// set.
		/// </summary>
		public void Export(StreamEx objectDumpStream, StreamEx schemeDumpStream, Categories.CategoryNameAndAttributeNames[] categoryNameAndAttributeNamesToExclude, XmlObjectDeployerFlags exportFlags, int maxDeepLevel, IProgressCallback progressCallback, ref StreamEx logStream, int iterationSize, OID[] objectOIDs)
		{
			try
			{

				// The serializer is disposed when this block ends, which is before the schema is
				// written to its own stream.
				using (_Serializer = new Serializer(objectDumpStream))
				{
					_ObjectToCategoryOID = new Dictionary<OID, OID>(OIDEqualityComparer.Instance);
					_CategoryOIDToInfo = new Dictionary<OID, CategoryInfo>(OIDEqualityComparer.Instance);
					_ExportedObjects = new Dictionary<OID, object>(OIDEqualityComparer.Instance);
					_ChildToParent = new Dictionary<OID, OID>(OIDEqualityComparer.Instance);
					_AttributeOIDsToExclude = new Dictionary<OID, object>(OIDEqualityComparer.Instance);

					_Flags = exportFlags;
					_MaxDeepLevel = maxDeepLevel;

					_IterationSize = iterationSize;

					_SetLogStream(ref logStream);
					_Progress = progressCallback == null ? null : new ProgressCallbackTransmitter(progressCallback);
					// Must come before _FillExcludedScheme, which already reports progress
					// positions.
					_CalculateProgressPercentage(categoryNameAndAttributeNamesToExclude, schemeDumpStream);

					// Exclusions must be known before the first _FillCategoryMap call, because a
					// category is cached once and never recomputed.
					_FillExcludedScheme(categoryNameAndAttributeNamesToExclude);
					// Fills _ChildToParent for the starting objects and caches the categories of
					// the objects found in their parents' containers.
					_ExportParentObjectContainers(objectOIDs);
					// Depth 0 starts the reference walk that fills _ExportedObjects.
					_ExportObjectContainers(objectOIDs, 0);

					// A snapshot of every object the walk reached, including the starting objects;
					// both data stages use it.
					OID[]				objectOIDsArray = Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, Object>(_ExportedObjects);
					_ExportObjectDatas(objectOIDsArray);
					_ExportBinaryDatas(objectOIDsArray);
				}

				// The schema is exported before the log is closed, so errors reported from
				// _ExportCategoryScheme still reach the log.
				_ExportCategoryScheme(schemeDumpStream);
			}
			finally
			{
				// Runs whether the stages succeed or throw, so the log is always ended.
				_EndLogging();
			}

			// Reached only when no exception escaped, so 100 percent is not reported after a
			// failure.
			_SetProgressPosition(100);
		}
#region _ExportParentObjectContainers
		/// <summary>
		/// Writes containers for the objects listed in the container tags of the parent entries
		/// that GetParents returns for the starting objects. For each listed object, it records
		/// which parent OIDs list it under each tag. Only tags that are reference attributes of the
		/// listed object's category are kept, and an object with no kept reference gets no
		/// container.
		/// </summary>
		private void _ExportParentObjectContainers(OID[] objectOIDs)
		{
			_SetProgressPosition(_ProgressPercentage[_ParentContainersStageIndex, _ParentContainersChildToParentStepIndex], _ParentContainersStageName);
			// The array overload queries the starting objects' parents without checking what
			// _ChildToParent already holds.
			_FillChildToParentMap(objectOIDs);

			_SetProgressPosition(_ProgressPercentage[_ParentContainersStageIndex, _ParentContainersGetParentsStepIndex]);
			ParentAndChildren []			parentChildren	= _ObjectDataManager.GetParents(objectOIDs, new TPropertyTag[]{PropertyTags.ParentObjectOID}, false);
			// Maps a listed object OID to a container tag and then to the set of ParentOID values
			// that list it; an object listed under two tags gets two inner entries.
			Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>>			parentOIDToTagAndChildOIDs = new Dictionary<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>>(OIDEqualityComparer.Instance);
			Dictionary<OID, object>			childOIDs = new Dictionary<OID, object>(OIDEqualityComparer.Instance);
			for (int parentIndex = 0; parentIndex < parentChildren.Length; parentIndex++)
			{
				ParentAndChildren.ContainerTagsAndChildren[]		containerTagsAndChildren	= parentChildren[parentIndex].Children;
				if(containerTagsAndChildren == null)
					continue;

				OID									parentOID = parentChildren[parentIndex].ParentOID;
				for (int containerIndex = 0; containerIndex < containerTagsAndChildren.Length; containerIndex++)
				{
					OID[]							oids = containerTagsAndChildren[containerIndex].OIDs;
					if(oids == null)
						continue;

					for (int childIndex = 0; childIndex < oids.Length; childIndex++)
					{
						// Every listed object also goes into childOIDs, whose keys have their
						// categories cached below.
						childOIDs[oids[childIndex]] = null;
						Dictionary<TPropertyTag, Dictionary<OID, object>>				containerToChildren;
						if(!parentOIDToTagAndChildOIDs.TryGetValue(oids[childIndex], out containerToChildren))
							parentOIDToTagAndChildOIDs[oids[childIndex]] = containerToChildren = new Dictionary<TPropertyTag, Dictionary<OID, object>>(TPropertyTagEqualityComparer.Instance);
						Dictionary<OID, object>										parents;
						if(!containerToChildren.TryGetValue(containerTagsAndChildren[containerIndex].ContainerTag, out parents))
							containerToChildren[containerTagsAndChildren[containerIndex].ContainerTag] = parents = new Dictionary<OID, object>(OIDEqualityComparer.Instance);
						parents[parentOID] = null;
					}
				}
			}

			_SetProgressPosition(_ProgressPercentage[_ParentContainersStageIndex, _ParentContainersFillCategoryMapStepIndex]);
			_FillCategoryMap(Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, object>(childOIDs));

			List<ParentObjectContainer>									parentObjectContainers = new List<ParentObjectContainer>(childOIDs.Count);

			// Passed to SetValues; true when the ParentObjects flag is set.
			bool						removeInvalidReferences = _AnyFlagsSpecified(XmlObjectDeployerFlags.ParentObjects);

			// Per-call cache from reference tag to attribute name for each category met here,
			// built once from the parallel ReferenceTags and ReferenceNames arrays.
			Dictionary<OID, Dictionary<TPropertyTag, string>>			categoryMap = new Dictionary<OID, Dictionary<TPropertyTag, string>>(OIDEqualityComparer.Instance);
			foreach (KeyValuePair<OID, Dictionary<TPropertyTag, Dictionary<OID, object>>> objectOIDToTagsAndChildren in parentOIDToTagAndChildOIDs)
			{
				OID						childOID = objectOIDToTagsAndChildren.Key;
				OID						categoryOID;
				if(!_ObjectToCategoryOID.TryGetValue(childOID, out categoryOID))
				{
					_LogMessage(Resource.ParentObjectNotCategorySubscribed, OIDConverter.ToString(childOID));
					continue;
				}

				CategoryInfo			categoryInfo;				
				if(!_CategoryOIDToInfo.TryGetValue(categoryOID, out categoryInfo))
				{
					_LogMessage(Resource.ParentObjectCategorySubscribedInvalid, OIDConverter.ToString(childOID));
					continue;
				}

				Dictionary<TPropertyTag, string>				categoryTagMap;
				if(!categoryMap.TryGetValue(categoryOID, out categoryTagMap))
				{
					int					tagsCount = categoryInfo.ReferenceTags.Length;
					categoryMap[categoryOID] = categoryTagMap = new Dictionary<TPropertyTag, string>(tagsCount, TPropertyTagEqualityComparer.Instance);
					for (int tagIndex = 0; tagIndex < tagsCount; tagIndex++)
						categoryTagMap[categoryInfo.ReferenceTags[tagIndex]] = categoryInfo.ReferenceNames[tagIndex];
				}
				
				List<ReferenceProperty>				references = new List<ReferenceProperty>(objectOIDToTagsAndChildren.Value.Count);
				foreach (KeyValuePair<TPropertyTag, Dictionary<OID, object>> tagAndParentDic in objectOIDToTagsAndChildren.Value)
				{
					ReferenceProperty				refProp = new ReferenceProperty();
					// Tags that are not reference attributes of the object's category are skipped,
					// including tags left out by exclusion or by flags; the name is written
					// straight into refProp.Name.
					if(!categoryTagMap.TryGetValue(tagAndParentDic.Key, out refProp.Name))
						continue;

					OID[]							parentOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, object>(tagAndParentDic.Value);

					// For each listing parent, _IsParent checks whether _ChildToParent records
					// this object as that parent's parent, so each parent OID must already be a
					// key there. A property left with no values is dropped.
					refProp.SetValues(parentOIDs, removeInvalidReferences, _IsParent(childOID, parentOIDs));
					if(refProp.Values.Length == 0)
						continue;

					references.Add(refProp);
				}

				if(references.Count == 0)
					continue;

				ParentObjectContainer			container = new ParentObjectContainer();
				container.CategoryName = categoryInfo.CategoryName;
				container.OID = childOID;
				container.References = references.ToArray();
				parentObjectContainers.Add(container);
			}
			_SetProgressPosition(_ProgressPercentage[_ParentContainersStageIndex, _ParentContainersSerializationStepIndex]);
			_Serializer.SerializeParentObjectContainers(parentObjectContainers);
		}
#endregion
		/// <summary>
		/// Writes object containers for one level of the reference walk, then recurses into the
		/// objects their reference properties point to. Objects already in _ExportedObjects are
		/// skipped, so cycles end. Recursion stops when depth reaches _MaxDeepLevel, when a level
		/// has no new objects, or when no object of a level has category info.
		/// </summary>
		private void _ExportObjectContainers(OID[] objectOIDs, int depth)
		{
			// Each call adds one step of weight 50 to this stage: appended at depth 0, prepended
			// at deeper levels. Example: {15, 40, 5, 40} becomes {15, 40, 5, 40, 50} at depth 0
			// and {50, 15, 40, 5, 40, 50} at depth 1.
			List<double>					stepPercentageList = new List<double>();
			if (depth == 0)
			{
				stepPercentageList.AddRange(_ProgressPercentage.GetStepPercentage(_ObjectContainersStageIndex));
				stepPercentageList.Add(50);
			}
			else
			{
				stepPercentageList.Add(50);
				stepPercentageList.AddRange(_ProgressPercentage.GetStepPercentage(_ObjectContainersStageIndex));
			}
			_ProgressPercentage.SetStepPercentage(_ObjectContainersStageIndex, stepPercentageList.ToArray());

			// Offset added to the four step indexes: 0 at depths 0 and 1, then depth - 1 (for
			// example 2 at depth 3), following the prepended entries.
			int							fakeIndex = depth == 0 ? 0 : (depth - 1);
			_SetProgressPosition(_ProgressPercentage[_ObjectContainersStageIndex, _ObjectContainersFillCategoryMapStepIndex + fakeIndex]
												, depth == 0 ? _ObjectContainersStageName : null);

			// The section is begun at every level, before the early returns below.
			_Serializer.BeginObjectContainersSection();

			// Skip objects that are already exported (the same object
			// may occur more than once)
			List<OID> exportedObjectOIDs = new List<OID>(objectOIDs.Length);
			// Duplicates within objectOIDs are caught too, because the first occurrence is added
			// to _ExportedObjects before the next one is tested.
			for (int index = 0; index < objectOIDs.Length; index++)
			{
				if(_ExportedObjects.ContainsKey(objectOIDs[index]))
					continue;

				_ExportedObjects[objectOIDs[index]] = null;
				exportedObjectOIDs.Add(objectOIDs[index]);
			}

			// A level whose objects were all exported earlier ends the recursion here.
			if(exportedObjectOIDs.Count == 0)
				return;
			
			if(objectOIDs.Length != exportedObjectOIDs.Count)
				objectOIDs = exportedObjectOIDs.ToArray();
			exportedObjectOIDs = null;

			// fill map
			_FillCategoryMap(objectOIDs);

			// get properties
			_SetProgressPosition(_ProgressPercentage[_ObjectContainersStageIndex, _ObjectContainersGetPropertiesStepIndex + fakeIndex]);
			bool						tagsFinded;
			// Returns one tag array per object, index-aligned with objectOIDs; false means no
			// object at this level has cached category info.
			TPropertyTag[][]			tagArrayArray = _GetTagsToReadProperties(objectOIDs, PropertyType.Reference, out tagsFinded);
			if (!tagsFinded)
				return;
			ObjectProperty[][]					propArrayArray = _ObjectDataManager.GetProperties(objectOIDs, tagArrayArray);

			List<ReferenceProperty>				references = new List<ReferenceProperty>();
			Dictionary<OID, object>				childOIDs = new Dictionary<OID, object>(OIDEqualityComparer.Instance);
			List<ObjectContainer>				objectContainers = new List<ObjectContainer>();
			// Indexes into propArrayArray match objectOIDs, so skipped objects do not shift the
			// alignment.
			for (int containerIndex = 0; containerIndex < objectOIDs.Length; containerIndex++)
			{
				OID						categoryOID;
				if(!_ObjectToCategoryOID.TryGetValue(objectOIDs[containerIndex], out categoryOID))
				{
					_LogMessage(Resource.ObjectNotCategorySubscribed, OIDConverter.ToString(objectOIDs[containerIndex]));
					continue;
				}

				CategoryInfo				categoryInfo;				
				if(!_CategoryOIDToInfo.TryGetValue(categoryOID, out categoryInfo))
				{
					_LogMessage(Resource.ObjectCategorySubscribedInvalid, OIDConverter.ToString(objectOIDs[containerIndex]));
					continue;
				}

				// create object container
				ObjectContainer					container = new ObjectContainer();
				references.Clear();				
				ObjectProperty[]				objectPropertyArray = propArrayArray[containerIndex];
				if(objectPropertyArray != null)
				{
					// Returned properties are read by the position of the category's reference
					// tags, so results are expected in request order.
					for (int propertyIndex = 0; propertyIndex < categoryInfo.ReferenceTags.Length; propertyIndex++)
					{
						// skip invalid tag types ----
						short			tagType = PropertyTag.TypeRemoveMUFlag(objectPropertyArray[propertyIndex].PropertyTag.Type);
						OID						refOID;
						OID[]					refOIDArray;
						// The returned type after TypeRemoveMUFlag decides the shape: PT_OID gives
						// a one-element reference, PT_MV_OID gives an array, and any other type is
						// skipped and the loop moves to the next tag.
						switch(tagType)
						{
						case 3840 /*PT_OID*/:
							refOID = objectPropertyArray[propertyIndex].Value.GetoidVal();
							references.Add(new ReferenceProperty(categoryInfo.ReferenceNames[propertyIndex], new OID[]{refOID}));
							// Every referenced OID becomes a candidate for the next level before
							// the child check below.
							childOIDs[refOID] = null;
							break;
						case 7936 /*PT_MV_OID*/:
							refOIDArray = objectPropertyArray[propertyIndex].Value.GetMVoidVal();							
							references.Add(new ReferenceProperty(categoryInfo.ReferenceNames[propertyIndex], refOIDArray));
							for (int oidIndex = 0; oidIndex < refOIDArray.Length; oidIndex++)
								childOIDs[refOIDArray[oidIndex]] = null;
							break;
						default:
							continue;
						}
						// ----
					}
				}
				container.CategoryName = categoryInfo.CategoryName;
				container.OID = objectOIDs[containerIndex];
				container.References = references.ToArray();

				objectContainers.Add(container);			
			}
			references = null;

			// _IsParent below needs the parents of all referenced objects; the dictionary overload
			// queries only OIDs not yet in _ChildToParent.
			_SetProgressPosition(_ProgressPercentage[_ObjectContainersStageIndex, _ObjectContainersChildToParentStepIndex + fakeIndex]);
			_FillChildToParentMap(childOIDs);

			List<Reference>				references2 = new List<Reference>();
			// With the ObjectRelations flag, references to objects whose recorded parent is not
			// this container are dropped, and those objects are removed from the next level.
			// Without the flag, every reference is kept and IsChild is only marked.
			bool						removeNonChildren = _AnyFlagsSpecified(XmlObjectDeployerFlags.ObjectRelations);
			// Remove invalid references from objectContainers
			for (int containerIndex = 0; containerIndex < objectContainers.Count; containerIndex++)
			{
				ObjectContainer				container = objectContainers[containerIndex];

				List<ReferenceProperty>		validReferencePropertyList = new List<ReferenceProperty>(container.References.Length);
				bool						reinstalReferencePropertyNeed = false;
				for (int propertyIndex = 0; propertyIndex < container.References.Length; propertyIndex++)
				{
					ReferenceProperty		refProperty = container.References[propertyIndex];
					// A property with null Values is dropped from the container.
					if(refProperty.Values == null)
					{
						reinstalReferencePropertyNeed = true;
						continue;
					}

					references2.Clear();
					for (int refIndex = 0; refIndex < refProperty.Values.Length; refIndex++)
					{
						// True when _ChildToParent records the container as the referenced
						// object's parent.
						refProperty.Values[refIndex].IsChild = _IsParent(container.OID, refProperty.Values[refIndex].OID);
						if(refProperty.Values[refIndex].IsChild)
						{
							if (removeNonChildren)
								references2.Add(refProperty.Values[refIndex]);
						}
						else
						{
							if (removeNonChildren)
								childOIDs.Remove(refProperty.Values[refIndex].OID);
						}
					}

					// Values are rebuilt only when some were dropped; a property left empty is
					// removed entirely.
					if(removeNonChildren && references2.Count != refProperty.Values.Length)
					{
						reinstalReferencePropertyNeed = true;
						if(references2.Count == 0)
							continue;
						refProperty.Values = references2.ToArray();
					}

					validReferencePropertyList.Add(refProperty);
				}

				// container.References is replaced only when something was dropped; otherwise the
				// original array stays.
				if (reinstalReferencePropertyNeed)
					container.References = validReferencePropertyList.ToArray();				
			}

			_SetProgressPosition(_ProgressPercentage[_ObjectContainersStageIndex, _ObjectContainersSerializationStepIndex + fakeIndex]);
			// set objectContainers serialization
			_Serializer.SerializeObjectContainers(objectContainers);
			objectContainers = null;

			// recursive call
			if (++depth == _MaxDeepLevel)
				return;
			
			// Reached only when ++depth did not equal _MaxDeepLevel. Example: with _MaxDeepLevel
			// 2, depth 0 recurses with 1, and that call stops after serializing. With 1, only the
			// starting objects are walked. With 0 or less, only the other stop conditions end the
			// walk.
			OID[]				objectOIDsArray = Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, object>(childOIDs);
			childOIDs = null;
			_ExportObjectContainers(objectOIDsArray, depth);
		}		

		/// <summary>
		/// Writes the simple property values of the exported objects in batches of _IterationSize.
		/// Each batch is read with one GetProperties call and serialized as one list.
		/// </summary>
		private void _ExportObjectDatas(OID[] exportedObjectOIDs)
		{
			// Begun before the flag check, so the section is started even when no object data is
			// written.
			_Serializer.BeginObjectDatasSection();

			// Check flag
			if(!_AnyFlagsSpecified(XmlObjectDeployerFlags.ObjectsData))
				return;
			
			_SetProgressPosition(_ProgressPercentage[_ObjectDataStageIndex], _ObjectDataStageName);

			// Ceiling division: 250 objects in batches of 100 give (250 + 99) / 100 = 3 batches.
			// With no objects the result is 0 and both loops are skipped.
			int								iterationCount = (exportedObjectOIDs.Length + _IterationSize - 1) / _IterationSize;
			double[]						stepPercentageArray = new double[iterationCount * 2];
			// Each batch gets two steps: reading takes 70 percent of its share and serializing 30
			// percent. Example with 250 objects and batch size 100: shares 40, 40 and 20 give
			// steps 28, 12, 28, 12, 14, 6.
			for (int index = 0, position = 0; index < exportedObjectOIDs.Length; index += _IterationSize)
			{
				double				range = Math.Min(exportedObjectOIDs.Length - index, _IterationSize)/((double)exportedObjectOIDs.Length)*100;
				stepPercentageArray[position] = range*0.7;
				stepPercentageArray[position + 1] = range*0.3;
				position += 2;
			}
			_ProgressPercentage.SetStepPercentage(_ObjectDataStageIndex, stepPercentageArray);

			OID[]								iterationArray = new OID[0];
			List<ObjectData>					objectDatas = new List<ObjectData>();
			List<SimpleProperty>				simpleProperties = new List<SimpleProperty>();
			for (int index = 0, position = 0; index < exportedObjectOIDs.Length; index += _IterationSize, position += 2)
			{
				_SetProgressPosition(_ProgressPercentage[_ObjectDataStageIndex, position]);

				int								iterationLength = Math.Min(exportedObjectOIDs.Length - index, _IterationSize);
				// After the first allocation, only a shorter last batch changes the length; full
				// batches reuse the array.
				if(iterationArray.Length != iterationLength)
				{
					iterationArray = new OID[iterationLength];
					if(objectDatas.Capacity < iterationArray.Length)
						objectDatas.Capacity = iterationArray.Length;
				}

				Array.Copy(exportedObjectOIDs, index, iterationArray, 0, iterationLength);

				bool						tagsFinded;
				// A batch in which no object has category info is skipped without serializing, so
				// its second step is not reported.
				TPropertyTag[][]			tagArrayArray = _GetTagsToReadProperties(iterationArray, PropertyType.Simple, out tagsFinded);
				if (!tagsFinded)
					continue;

				ObjectProperty[][]			propArrayArray = _ObjectDataManager.GetProperties(iterationArray, tagArrayArray);
				objectDatas.Clear();
				for (int objectIndex = 0; objectIndex < iterationArray.Length; objectIndex++)
				{					
					OID							categoryOID;
					CategoryInfo				categoryInfo;
					// Objects left out of the category maps earlier, for example by exclusion, are
					// logged again here and skipped.
					if(!_ObjectToCategoryOID.TryGetValue(iterationArray[objectIndex], out categoryOID) || !_CategoryOIDToInfo.TryGetValue(categoryOID, out categoryInfo))
					{
						_LogMessage(Resource.ObjectSubscribingInvalid, OIDConverter.ToString(iterationArray[objectIndex]));
						continue;
					}

					// create object data
					ObjectData						objectData = new ObjectData();
					simpleProperties.Clear();
					ObjectProperty[]				objectPropertyArray = propArrayArray[objectIndex];
					if(objectPropertyArray != null)
					{
						for (int propertyIndex = 0; propertyIndex < categoryInfo.SimplePropertyNames.Length; propertyIndex++)
						{
							// A returned property is kept only when its tag equals the requested
							// tag at the same position.
							if(!PropertyTag.Equals(objectPropertyArray[propertyIndex].PropertyTag, categoryInfo.SimplePropertyTags[propertyIndex]))
								continue;
							simpleProperties.Add(new SimpleProperty(categoryInfo.SimplePropertyNames[propertyIndex], objectPropertyArray[propertyIndex].Value));
						}
					}
					objectData.CategoryName = categoryInfo.CategoryName;
					objectData.OID = iterationArray[objectIndex];
					objectData.Properties = simpleProperties.ToArray();
					objectDatas.Add(objectData);
				}
				
				_SetProgressPosition(_ProgressPercentage[_ObjectDataStageIndex, position + 1]);
				// set objectDatas serialization
				_Serializer.SerializeObjectDatas(objectDatas);
			}
		}

		/// <summary>
		/// Writes the binary attributes of each exported object as streams, with one progress step
		/// per object.
		/// </summary>
		private void _ExportBinaryDatas(OID[] exportedObjectOIDs)
		{
			// Begun before the flag check, as with the object data section.
			_Serializer.BeginBinaryDataSection();
			
			// Check flag
			if(!_AnyFlagsSpecified(XmlObjectDeployerFlags.ObjectsBinaryData))
				return;

			_SetProgressPosition(_ProgressPercentage[_BinaryDataStageIndex], _BinaryDataStageName);

			double[]						stepPercentageArray = new double[exportedObjectOIDs.Length];
			for (int index = 0; index < exportedObjectOIDs.Length; index++)
			{
				// Each entry is the width of its object's share, so each of n objects takes
				// 100/n percent, like the per-batch widths used for object data.
				stepPercentageArray[index] = 100 / (double)exportedObjectOIDs.Length;
			}

			_ProgressPercentage.SetStepPercentage(_BinaryDataStageIndex, stepPercentageArray);


			for (int index = 0; index < exportedObjectOIDs.Length; index++)
			{
				_SetProgressPosition(_ProgressPercentage[_BinaryDataStageIndex, index]);

				OID							categoryOID;
				CategoryInfo				categoryInfo;
				if(!_ObjectToCategoryOID.TryGetValue(exportedObjectOIDs[index], out categoryOID) || !_CategoryOIDToInfo.TryGetValue(categoryOID, out categoryInfo))
				{
					_LogMessage(Resource.ObjectSubscribingInvalid, OIDConverter.ToString(exportedObjectOIDs[index]));
					continue;
				}

				// Each binary attribute is opened through UpdateBinaryStream in Read mode and
				// copied into the dump; the using block disposes the stream even when
				// serialization throws.
				for (int tagIndex = 0; tagIndex < categoryInfo.BinaryPropertyTags.Length; tagIndex++)
				{
					try
					{
						using(Stream stream = _ObjectDataManager.UpdateBinaryStream(exportedObjectOIDs[index], categoryInfo.BinaryPropertyTags[tagIndex], BinaryStreamAccessMode.Read))
						{
							_Serializer.SerializeBinaryData(exportedObjectOIDs[index], categoryInfo.CategoryName, categoryInfo.BinaryPropertyNames[tagIndex], stream);
						}
					}
					catch(ArgumentException)
					{
						// Ignore ArgumentException, it is happened when property is NULL
					}
					catch(NotSupportedException)
					{
						// Ignore NotSupportedException, it is happen when a property has a LIST type
					}
					catch(NotImplementedException)
					{
						// Ignore NotImplementedException
					}
					catch (Exception exc)
					{
						// Any other failure is logged with the tag, the object and the exception
						// text, and the export continues with the next attribute.
						_LogMessage(Resource.BinaryPropertyReadingError, PropertyTag.ToString(categoryInfo.BinaryPropertyTags[tagIndex]), OIDConverter.ToString(exportedObjectOIDs[index]), exc.ToString());
					}
				}
			}
		}
		#region _ExportCategoryScheme
		/// <summary>
		/// Exports the schema of every category cached in _CategoryOIDToInfo, with forward and
		/// backward dependencies. A null stream or a missing Scheme flag skips it, and failures are
		/// logged rather than thrown.
		/// </summary>
		private void _ExportCategoryScheme(StreamEx destinationStream)
		{
			if (destinationStream == null)
				return;
			
			if(!_AnyFlagsSpecified(XmlObjectDeployerFlags.Scheme))
				return;

			_SetProgressPosition(_ProgressPercentage[_CategorySchemeStageIndex], _CategorySchemeStageName);

			try
			{
				_ObjectDataManager.CategoriesManager.Deployer.Export(destinationStream, ExportFlags.ForwardDependencies | ExportFlags.BackwardDependencies, Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, CategoryInfo>(_CategoryOIDToInfo));
			}
			catch (Exception exc)
			{
				_LogMessage(Resource.SchemaCategoriesExportError, exc.ToString());
			}
		}
		#endregion
		#region Common methods

		/// <summary>
		/// Looks up the category of each given object. For each category not yet seen in this call,
		/// it caches the name and the attribute lists, sorted by kind and filtered by exclusions
		/// and flags. Objects whose category is undefined or excluded are not mapped.
		/// </summary>
		private void _FillCategoryMap(OID[] objectOIDs)
		{

			// Read as one category OID per object, in input order.
			OID[]							categoryOIDforChild = _ObjectDataManager.CategoriesManager.GetObjectsCategory(objectOIDs);
			Dictionary<OID, object>			exportedCategories = null;

			for (int	categoryIndex = 0; categoryIndex < categoryOIDforChild.Length; categoryIndex++)
			{
				if(OIDConverter.IsUnspecified(categoryOIDforChild[categoryIndex]))
				{
					_LogMessage(Resource.ObjectCategoryNotDefined, OIDConverter.ToString(objectOIDs[categoryIndex]));
					continue;
				}

				// Skip categories included into excluded scheme
				if(_CategoryOIDsToExclude.ContainsKey(categoryOIDforChild[categoryIndex]))
					continue;

				// The object is mapped even when its category was cached by an earlier call.
				_ObjectToCategoryOID[objectOIDs[categoryIndex]] = categoryOIDforChild[categoryIndex];

				if(_CategoryOIDToInfo.ContainsKey(categoryOIDforChild[categoryIndex]))
					continue;

				// Capacity is the number of entries still to scan, which is an upper bound on the
				// new categories.
				if(exportedCategories == null)
					exportedCategories = new Dictionary<OID, object>(categoryOIDforChild.Length - categoryIndex, OIDEqualityComparer.Instance);
				exportedCategories[categoryOIDforChild[categoryIndex]] = null;
			}

			if(exportedCategories == null || exportedCategories.Count == 0)
				return;

			// Equal counts mean every entry was a distinct new category, so the original array
			// already lists them; otherwise the set's keys replace it.
			if(exportedCategories.Count != categoryOIDforChild.Length)
				categoryOIDforChild = Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, object>(exportedCategories);

			// Descriptions are used by index, aligned with categoryOIDforChild.
			CategoryDescription[]	categoryDescriptions = _ObjectDataManager.CategoriesManager.GetCategoryDescriptions(categoryOIDforChild, Categories.CategoryDescription.Fields.Name, Categories.AttributeDescription.Fields.Name | Categories.AttributeDescription.Fields.Tag, true);

			List<TPropertyTag>		referenceTags = new List<TPropertyTag>();
			List<string>			referenceNames = new List<string>();

			List<TPropertyTag>		simpleTags = new List<TPropertyTag>();
			List<string>			simpleNames = new List<string>();

			List<TPropertyTag>		binaryTags = new List<TPropertyTag>();
			List<string>			binaryNames = new List<string>();

			// These flags decide which attribute kinds are cached. Because each category is cached
			// once, the choice holds for the whole Export.
			bool					addObjectAsChild							= _AnyFlagsSpecified(XmlObjectDeployerFlags.ImplicitChildObjects, XmlObjectDeployerFlags.ObjectRelations);
			bool					addReferenceProperties						= _AnyFlagsSpecified(XmlObjectDeployerFlags.ObjectsData);
			bool					addBinaryProperties							= _AnyFlagsSpecified(XmlObjectDeployerFlags.ObjectsBinaryData);                                

			
			for (int	iterationategoryIndex = 0; iterationategoryIndex < categoryDescriptions.Length; iterationategoryIndex++)
			{
				string								name = categoryDescriptions[iterationategoryIndex].Name;
				CategoryDescription					catDescription = categoryDescriptions[iterationategoryIndex];

				// A category with an empty OID or no name is logged and gets no CategoryInfo, so
				// the later stages skip its objects.
				if(OIDConverter.IsEmptyOrUnspecified(catDescription.CategoryOID) || name == null)
				{
					_LogMessage(Resource.InvalidCategoryState, OIDConverter.ToString(categoryOIDforChild[iterationategoryIndex]));
					continue;
				}

				AttributeDescription[]				attrDescriptionArray = catDescription.Attributes;
				if (attrDescriptionArray == null)
					attrDescriptionArray = new AttributeDescription[0];

				referenceTags.Clear();
				referenceNames.Clear();

				simpleTags.Clear();
				simpleNames.Clear();

				binaryTags.Clear();
				binaryNames.Clear();

				// Attributes with an empty OID are skipped silently, a null name or invalid tag is
				// logged and skipped, and excluded tags or attribute OIDs are skipped.
				for (int	attrIterationIndex = 0; attrIterationIndex < attrDescriptionArray.Length; attrIterationIndex++)
				{                    
					TPropertyTag					tag = attrDescriptionArray[attrIterationIndex].Tag;
					string							attrName = attrDescriptionArray[attrIterationIndex].Name;

					if(OIDConverter.IsEmptyOrUnspecified(attrDescriptionArray[attrIterationIndex].AttributeOID))
						continue;

					if(attrName == null)
					{
						_LogMessage(Resource.AttributeNameNotUniq, OIDConverter.ToString(attrDescriptionArray[attrIterationIndex].AttributeOID), OIDConverter.ToString(catDescription.CategoryOID), name);
						continue;
					} 
					if(!PropertyTag.IsValid(tag))
					{
						_LogMessage(Resource.AttributeTagInvalid, OIDConverter.ToString(attrDescriptionArray[attrIterationIndex].AttributeOID), attrName, OIDConverter.ToString(catDescription.CategoryOID), name);
						continue;
					}

					if(_TagsToExclude.ContainsKey(tag) || _AttributeOIDsToExclude.ContainsKey(attrDescriptionArray[attrIterationIndex].AttributeOID))
						continue;

					// A tag whose type with flags removed is PT_OID is a reference, kept with
					// ImplicitChildObjects or ObjectRelations. PT_BINARY goes to the binary list
					// and PT_BIG_BINARY to the simple list, both only with ObjectsBinaryData.
					// Every other type goes to the simple list, and only with ObjectsData.
					if(PropertyTag.TypeRemoveFlags(tag.Type) == 3840 /*PT_OID*/)
					{
						if(!addObjectAsChild)
							continue;
						referenceTags.Add(tag);
						referenceNames.Add(attrName);
						continue;
					}

					short							tagType = PropertyTag.TypeRemoveMUFlag(tag.Type);
					if(tagType == 258 /*PT_BINARY*/)
					{
						if(!addBinaryProperties)
							continue;
						binaryTags.Add(tag);
						binaryNames.Add(attrName);
						continue;
					}

					if(tagType == 4354 /*PT_BIG_BINARY*/)
					{
						if(!addBinaryProperties)
							continue;
					}
					else if(!addReferenceProperties)
						continue;

					simpleTags.Add(tag);
					simpleNames.Add(attrName);
				}
				// Stored even when all lists are empty, so the category still appears in the
				// schema export.
				_CategoryOIDToInfo[categoryOIDforChild[iterationategoryIndex]] = new CategoryInfo(name, referenceTags.ToArray(), referenceNames.ToArray(), simpleTags.ToArray(), simpleNames.ToArray(), binaryTags.ToArray(), binaryNames.ToArray());
			}
		}
		#region _FillChildToParentMap
		/// <summary>
		/// Queries parents only for keys not yet in _ChildToParent; nothing is queried when all are
		/// already known.
		/// </summary>
		private void _FillChildToParentMap(Dictionary<OID, object> childOIDs)
		{
			List<OID>			notExisted = new List<OID>(childOIDs.Count);
			foreach (KeyValuePair<OID, object> oidAndObj in childOIDs)
			{
				if (_ChildToParent.ContainsKey(oidAndObj.Key))
					continue;
				notExisted.Add(oidAndObj.Key);
			}
			if (notExisted.Count == 0)
				return;
			_FillChildToParentMap(notExisted.ToArray());
		}

		private void _FillChildToParentMap(OID[] childOIDs)
		{
			// The access control manager must be the concrete Manager type, or the cast throws.
			// Parents are read as one per child, in input order.
			OID[]			parentOIDs = ((Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Manager)_ObjectDataManager.AccessControlManager).GetParents(childOIDs);
			for (int index = 0; index < parentOIDs.Length; index++)
				_ChildToParent[childOIDs[index]] = parentOIDs[index];
		}
		#endregion

		/// <param name="tagsFinded">true if tags finded</param>        
		private TPropertyTag[][] _GetTagsToReadProperties(OID[] objectOIDs, PropertyType propertyType, out bool tagsFinded)
		{
			// Without the ObjectsData flag, simple tags are not requested: the method returns null
			// with tagsFinded false.
			tagsFinded = false;
			if (propertyType == PropertyType.Simple && !_AnyFlagsSpecified(XmlObjectDeployerFlags.ObjectsData))
				return null;

			List<TPropertyTag[]>			tagArrayList = new List<TPropertyTag[]>(objectOIDs.Length);

			for (int index = 0; index < objectOIDs.Length; index++)
			{
				OID							categoryOID;
				CategoryInfo				categoryInfo;
				if(!_ObjectToCategoryOID.TryGetValue(objectOIDs[index], out categoryOID) || !_CategoryOIDToInfo.TryGetValue(categoryOID, out categoryInfo))
				{
					// Objects without category info get a one-element placeholder array, which
					// keeps the result index-aligned with objectOIDs for GetProperties.
					tagArrayList.Add(new TPropertyTag[]{new TPropertyTag(11, 0)});
					continue;
				}

				switch(propertyType)
				{
				case PropertyType.Reference:
					// Set for any object that has category info, even when its list is empty.
					tagsFinded = true;
					tagArrayList.Add(categoryInfo.ReferenceTags);
					break;
				case PropertyType.Simple:
					tagsFinded = true;
					tagArrayList.Add(categoryInfo.SimplePropertyTags);
					break;
				case PropertyType.Binary:
					tagsFinded = true;
					tagArrayList.Add(categoryInfo.BinaryPropertyTags);
					break;
				}
			}

			TPropertyTag[][]				tagsArray = tagArrayList.ToArray();
			return tagsArray;
		}

		/// <summary>
		/// Uses the indexer, so a childOID missing from _ChildToParent throws KeyNotFoundException.
		/// </summary>
		private bool _IsParent(OID assumedParentOID, OID childOID)
		{
			return OIDConverter.Equals(_ChildToParent[childOID], assumedParentOID);
		}

		/// <summary>
		/// Array form used for the parent containers: element i tests childrenOIDs[i] against the
		/// same assumed parent.
		/// </summary>
		private bool[] _IsParent(OID assumedParentOID, OID[] childrenOIDs)
		{
			bool[]			isParent = new bool[childrenOIDs.Length];			
			for (int index = 0; index < childrenOIDs.Length; index++)
				isParent[index] = _IsParent(assumedParentOID, childrenOIDs[index]);
			return isParent;
		}
		#endregion
		#region Dispose
		/// <summary>
		/// Base disposal runs first; the four export maps are set to null only when disposing is
		/// false.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
				return;
			_ObjectToCategoryOID	= null;
			_CategoryOIDToInfo		= null;
			_ExportedObjects		= null;
			_ChildToParent			= null;
		}
		#endregion
	}
}
