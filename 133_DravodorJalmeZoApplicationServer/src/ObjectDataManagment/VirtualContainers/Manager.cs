/*
 * Manages the filters that turn objects into virtual containers. An object counts as a virtual
 * container for a container tag when it holds, under its FilterContainer property, at least one
 * filter object with that tag; each filter carries a display name, a container tag, an
 * enable-creation flag, two source-OID lists and a serialized restriction. Reads go through
 * IVirtualContainersController, which supplies FilterInfo values and a map from each filter OID to
 * the containers holding it. Writes go through IObjectDataManager inside a write
 * TransactionLocker, committed after validation and all changes. A static pass moves sources kept
 * under an older string property into the two OID-list properties.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataSerialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using Ionic.Zip;
using Dravodor.TemplateLibrary;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers 
{
    /// <summary>
    /// Each instance is bound to one user connection, and every transaction lock it opens is taken
    /// on that connection; the other three collaborators are only called through, so the class
    /// itself holds no data about filters.
    /// </summary>
    internal class Manager : MarshalByRefObject, IManager, IDisposable, IVirtualContainersManagerInternal
    {
        #region House keeping...
        /// <summary>
        /// Used for every write: object creation, property set and delete, child add and remove,
        /// and binary restriction streams.
        /// </summary>
        private readonly IObjectDataManager _ObjectsProvider;
        /// <summary>
        /// Consulted only to check that OIDs handed in as filters belong to the
        /// virtual-container-filter category.
        /// </summary>
        private readonly Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager _CategoriesManager;
        /// <summary>
        /// Source of all read-side data: FilterInfo values by filter OID and the
        /// filter-to-container map.
        /// </summary>
        private readonly IVirtualContainersController _VirtualContainersController;

        /// <summary>
        /// Only assigned in the constructor; each TransactionLocker opened by the instance methods
        /// is created on this connection.
        /// </summary>
        private IUserConnection _UserConnection;

        #region public Manager(...)

        public Manager(IUserConnection userConnection,
                             IObjectDataManager objectsProvider,
                             Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager categoriesManager,
                             IVirtualContainersController virtualContainersController)
        {
            // All four collaborators are required; checking them here means no later method has to
            // guard against a null collaborator.
            if (userConnection == null)
            {
                throw new ArgumentNullException("userConnection");
            }
            if (objectsProvider == null)
            {
                throw new ArgumentNullException("objectsProvider");
            }
            if (categoriesManager == null)
            {
                throw new ArgumentNullException("categoriesManager");
            }
            if (virtualContainersController == null)
            {
                throw new ArgumentNullException("virtualContainersController");
            }
            _UserConnection = userConnection;
            _ObjectsProvider = objectsProvider;
            _CategoriesManager = categoriesManager;
            _VirtualContainersController = virtualContainersController;
        }
        #endregion

        #endregion

        #region IVirtualContainerManager members

        #region public FilterInfo[] GetFilterInfos(params DS.OID[] filterOIDs)

        public FilterInfo[] GetFilterInfos(params DS.OID[] filterOIDs)
        {
            // Pure pass-through, with no lock of its own; the other overloads and query methods
            // call it inside a read lock or for arrays they have already built.
            return _VirtualContainersController.GetFilterInfos(filterOIDs);
        }
        #endregion

        #region public Dictionary<OID, Dictionary<TPropertyTag, List<FilterInfo>>> GetFilterInfos(OID[] virtualContainerOIDs, TPropertyTag[] containerTags, bool includeTags)
        /// <summary>
        /// Returns, for each container that holds matching filters, its filters grouped by
        /// container tag. includeTags chooses the test: when true, a filter is kept only if its tag
        /// is in containerTags; when false, only if it is not. For example, with an empty
        /// containerTags and includeTags true nothing is kept, while with includeTags false every
        /// filter is kept.
        /// </summary>
        public Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<FilterInfo>>> GetFilterInfos(DS.OID[] virtualContainerOIDs, DS.TPropertyTag[] containerTags, bool includeTags)
        {
            // A null tag list is treated as empty, so the membership test below still works.
            if (containerTags == null)
            {
                containerTags = new DS.TPropertyTag[0];
            }
            // Both controller calls run under one read lock, so the map and the filter infos are
            // read within the same lock.
            using (new TransactionLocker(_UserConnection, LockType.Read))
            {

                // Outer keys are container OIDs and use OID.EqualityComparer, so lookups compare
                // OIDs through that comparer rather than by default equality.
                Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<FilterInfo>>> result = new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<FilterInfo>>>(virtualContainerOIDs.Length, OID.EqualityComparer.Instance);
                // The map is keyed by filter OID; each inner dictionary's keys are the container
                // OIDs that hold that filter, and its values are unused.
                Dictionary<DS.OID, Dictionary<DS.OID, object>> filterOIDs = _GetVirtualContainersFilterOIDs(virtualContainerOIDs);

                // No filters on any of the containers: the empty result is returned without asking
                // the controller for filter infos.
                if (filterOIDs.Count == 0)
                {
                    return result;
                }

                FilterInfo[] filters = GetFilterInfos(filterOIDs.GetKeyArray());
                // Used as a set; the null values are never read, and duplicate tags in
                // containerTags collapse to one entry.
                Dictionary<DS.TPropertyTag, object> tags = new Dictionary<DS.TPropertyTag, object>(containerTags.Length, PropertyTag.EqualityComparer.Instance);
                for (int i = 0; i < containerTags.Length; i++)
                {
                    tags[containerTags[i]] = null;
                }

                for (int i = 0; i < filters.Length; i++)
                {
                    // ContainsKey equal to includeTags keeps tags found in the set when
                    // includeTags is true, and tags absent from it when false.
                    if (tags.ContainsKey(filters[i].ContainerTag) == includeTags)
                    {
                        // A filter shared by several containers is added to the group of each of
                        // them, so one FilterInfo can appear under several container OIDs.
                        foreach (KeyValuePair<DS.OID, object> maininerOID in filterOIDs[filters[i].FilterOID])
                        {
                            Dictionary<DS.TPropertyTag, List<FilterInfo>> filterInfos;
                            // Inner dictionaries and lists are created on first use, so a
                            // container shows up in the result only when at least one of its
                            // filters passes the tag test.
                            if (!result.TryGetValue(maininerOID.Key, out filterInfos))
                            {
                                result[maininerOID.Key] = filterInfos = new Dictionary<DS.TPropertyTag, List<FilterInfo>>(PropertyTag.EqualityComparer.Instance);
                            }

                            List<FilterInfo> tagFilters;
                            if (!filterInfos.TryGetValue(filters[i].ContainerTag, out tagFilters))
                            {
                                filterInfos[filters[i].ContainerTag] = tagFilters = new List<FilterInfo>();
                            }
                            tagFilters.Add(filters[i]);
                        }
                    }

                }
                return result;
            }
        }
        #endregion

        #region internal Dictionary<OID, Dictionary<TPropertyTag, List<FilterInfo>>> GetFilterInfos(OID[] virtualContainerOIDs, TPropertyTag[][] containerTags, bool includeTags)
        /// <summary>
        /// Overload for per-object tag rows: all rows are merged into one de-duplicated tag set and
        /// passed to the flat overload, so each container is matched against the union of all rows,
        /// not just its own.
        /// </summary>
        internal Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<FilterInfo>>> GetFilterInfos(DS.OID[] virtualContainerOIDs, DS.TPropertyTag[][] containerTags, bool includeTags)
        {
            if (containerTags == null)
            {
                containerTags = new DS.TPropertyTag[0][];
            }
            Dictionary<DS.TPropertyTag, object> tags = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
            for (int i = 0; i < containerTags.Length; i++)
            {
                // Null rows are skipped, so a caller may leave out the tags for some objects.
                if (containerTags[i] != null)
                {
                    for (int j = 0; j < containerTags[i].Length; j++)
                    {
                        tags[containerTags[i][j]] = null;
                    }
                }
            }
            return GetFilterInfos(virtualContainerOIDs, tags.GetKeyArray(), includeTags);
        }
        #endregion

        #region internal static void ConvertFilterSources(IUserConnection userConnection)
        /// <summary>
        /// One-time data conversion run on a caller-supplied connection. When both source-attribute
        /// objects already exist it does nothing. Otherwise it finds every filter that still has
        /// the old sources property, rewrites those filters in groups of 100 and commits once for
        /// all groups.
        /// </summary>
        internal static void ConvertFilterSources(IUserConnection userConnection)
        {
            using (TransactionLocker transactionLocker = new TransactionLocker(userConnection))
            {
                IConnection connection = transactionLocker.Connection;
                // GetObjectsExistance returns one flag per OID, in the order of the array passed
                // in.
                bool[] existences = connection.GetObjectsExistance(new[]{Schema.Attributes.SourceObjectsWithChildrenProcessingOID, Schema.Attributes.SourceObjectsWithoutChildrenProcessingOID});
                // Both attribute objects must exist for the early return; if either is missing,
                // conversion runs.
                if (existences[0] && existences[1])
                {
                    return;
                }
                // Finds objects referenced through any FilterContainer property whose old sources
                // property exists.
                DS.OID[] filterOIDs = connection.GetObjectsInContainers(
                    new[]{PropertyTags.FilterContainer},
                    new TableRestrictionHelper(
                        8,
                        new ExistRestrictionHelper(_OldFilterSourcesTag)
                    ).GetTableRestriction(),
                    default(DS.SortOrderSet));
                // With nothing to convert, no commit is made and nothing is traced.
                if (filterOIDs.Length != 0)
                {
                    // Batch size. Example: 250 filters give groups of 100, 100 and 50, and the
                    // buffer is cut down to 50 only for the last group.
                    int groupSize = 100;
                    DS.OID[] filtersToConvert = new DS.OID[Math.Min(groupSize, filterOIDs.Length)];

                    Trace.Write(string.Format(Resource.VirtualContainerFiltersConverting, filterOIDs.Length));

                    for (int processedCount = 0; processedCount < filterOIDs.Length;)
                    {
                        Trace.Write(".");
                        // groupSize only ever shrinks, so it changes only on the final, partial
                        // group.
                        groupSize = Math.Min(groupSize,
                                             filterOIDs.Length - processedCount);
                        Array.Copy(filterOIDs, processedCount,
                                   filtersToConvert, 0,
                                   groupSize);
                        // The buffer is passed to _ConvertFilters whole, so it must be exactly
                        // groupSize long or stale OIDs from the previous group would be converted
                        // again.
                        if (filtersToConvert.Length != groupSize)
                        {
                            Array.Resize(ref filtersToConvert, groupSize);
                        }

                        _ConvertFilters(filtersToConvert, connection);

                        processedCount += groupSize;
                    }
                    // A single commit covers every group; an exception in any group leaves the
                    // method before this line.
                    transactionLocker.CommitTransaction();
                    Trace.WriteLine(Resource.VirtualContainerFiltersConvertingDone);
                }
            }
        }
        #endregion

        #region private static void _ConvertFilters(OID[] filterOIDs, IConnection connection)
        /// <summary>
        /// Converts one batch: reads the old multi-valued string property, splits its entries into
        /// process-children and no-process-children OID lists, writes those as the two new
        /// properties, then deletes the old property from every filter in the batch. This happens
        /// whether or not anything usable was found.
        /// </summary>
        private static void _ConvertFilters(DS.OID[] filterOIDs, IConnection connection)
        {
            // One row per filter OID, each holding the single requested property at index 0.
            DS.ObjectProperty[][] filterPropertiesArray = connection.GetObjectProperties(
                filterOIDs,
                new[]{new UserPropertyTag(_OldFilterSourcesTag)});

            // filters and filtersProperties grow together, one entry each per filter that yields
            // at least one OID, so their indexes stay aligned for the write call.
            List<DS.OID> filters = new List<DS.OID>(filterOIDs.Length);
            List<UserProperty[]> filtersProperties = new List<UserProperty[]>(filterOIDs.Length);
            // One row per input filter, all sharing the same one-tag array, so the old property is
            // deleted from every filter in the batch.
            UserPropertyTag[][] propsToDelete = new UserPropertyTag[filterOIDs.Length][];
            UserPropertyTag[] propsToDeleteArray = new[]{new UserPropertyTag(_OldFilterSourcesTag)};
            for (int i = 0; i < filterOIDs.Length; i++)
            {
                propsToDelete[i] = propsToDeleteArray;
                // Only values whose discriminator is not 10 are read as string lists; others get
                // no new properties but still lose the old one.
                if (filterPropertiesArray[i][0].Value.Discriminator != 10)
                {
                    string[] sources = filterPropertiesArray[i][0].Value.GetMVwstrVal();
                    List<DS.OID> oidsWithProcessingOfChildren = new List<DS.OID>();
                    List<DS.OID> oidsWithoutProcessingOfChildren = new List<DS.OID>();

                    foreach (string source in sources)
                    {
                        // Only entries exactly 42 characters long are considered: characters 0 to
                        // 39 are parsed as an OID, and the character at index 41 selects the list.
                        // Index 40 is not examined, and entries of any other length are dropped.
                        if (source.Length == 42)
                        {
                            DS.OID oid;
                            // An entry whose first 40 characters do not parse is skipped silently
                            // instead of failing the batch.
                            try
                            {
                                oid = OID.FromString(source.Substring(0, 40));
                            }
                            catch
                            {
                                continue;
                            }
                            // Only '1' selects the process-children list; any other character
                            // sends the OID to the no-process-children list.
                            if (source[41] == '1')
                            {
                                oidsWithProcessingOfChildren.Add(oid);
                            }
                            else
                            {
                                oidsWithoutProcessingOfChildren.Add(oid);
                            }
                        }
                    }
                    // The three branches write only the lists that are non-empty. Example: one
                    // entry ending in '1' and two ending in '0' give a property row with the
                    // no-process-children list of two OIDs followed by the process-children list
                    // of one OID.
                    if (oidsWithProcessingOfChildren.Count == 0)
                    {
                        if (oidsWithoutProcessingOfChildren.Count == 0)
                        {
                            // No usable entries at all: the filter gets no new properties and is
                            // left out of filters, but its old property is still deleted below.
                            continue;
                        }
                        else
                        {
                            filtersProperties.Add(new[]
                                                      {
                                                          UserPropertyBuilder.Create(
                                                              oidsWithoutProcessingOfChildren.ToArray(),
                                                              PropertyTags.FilterSourcesToNotProcessChildren)
                                                      });
                        }
                    }
                    else if (oidsWithoutProcessingOfChildren.Count == 0)
                    {
                        filtersProperties.Add(new[]
                                              {
                                                  UserPropertyBuilder.Create(
                                                      oidsWithProcessingOfChildren.ToArray(),
                                                      PropertyTags.FilterSourcesToProcessChildren)
                                              });
                    }
                    else
                    {
                        filtersProperties.Add(new[]
                                              {
                                                  UserPropertyBuilder.Create(
                                                      oidsWithoutProcessingOfChildren.ToArray(),
                                                      PropertyTags.FilterSourcesToNotProcessChildren),
                                                  UserPropertyBuilder.Create(
                                                      oidsWithProcessingOfChildren.ToArray(),
                                                      PropertyTags.FilterSourcesToProcessChildren)
                                              });
                    }
                    filters.Add(filterOIDs[i]);
                }
            }
            // The write is skipped when no filter in the batch yielded any OIDs.
            if (filters.Count != 0)
            {
                connection.WriteObjectProperties(filters.ToArray(), filtersProperties.ToArray(), false);
            }
            // Runs for the whole batch, including filters that were skipped or had an unreadable
            // value.
            connection.DeleteObjectProperties(filterOIDs, propsToDelete);
        }
        #endregion

        #region public OID CreateFilter(OID virtualContainerOID, FilterInfo filterInfo)
        /// <summary>
        /// Creates a filter object under virtualContainerOID's FilterContainer property and returns
        /// its OID. When filterInfo.FilterOID is empty or unspecified, the provider assigns the
        /// OID; otherwise the given OID is used. The restriction content is then serialized into
        /// the filter's binary restriction stream before the commit.
        /// </summary>
        public DS.OID CreateFilter(DS.OID virtualContainerOID, FilterInfo filterInfo)
        {
            using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                // Validation runs inside the write lock and before any property is built, so
                // invalid input throws before any object is created.
                _ValidateFilterInfo(filterInfo);

                List<DS.ObjectProperty> filterProperties = new List<DS.ObjectProperty>();

                filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(filterInfo.Name, ObjectDataManagment.Schema.PropertyTags.DisplayName));
                filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(
                    Schema.Categories.CategoryVirtualContainerFilterOID,
                    ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                // The container tag is stored as its Int32 form from PropertyTag.ToInt32.
                filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(
                    PropertyTag.ToInt32(filterInfo.ContainerTag),
                    PropertyTags.FilterContainerTag));
                filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(
                    filterInfo.EnableCreation,
                    PropertyTags.FilterEnableCreation));

                // Each of the two source lists is written only if non-empty, so a filter without
                // sources of one kind has no property for that kind.
                if (filterInfo.Sources != null)
                {
                    DS.OID[] npcSourceOIDArray;
                    DS.OID[] pcSourceOIDArray;
                    _GetOIDsFromSources(filterInfo.Sources, out npcSourceOIDArray, out pcSourceOIDArray);
                    if (npcSourceOIDArray.Length != 0)
                    {
                        filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(npcSourceOIDArray,
                                                                                               PropertyTags.
                                                                                                   FilterSourcesToNotProcessChildren));
                    }
                    if (pcSourceOIDArray.Length != 0)
                    {
                        filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(pcSourceOIDArray,
                                                                                               PropertyTags.
                                                                                                   FilterSourcesToProcessChildren));
                    }
                }

                DS.OID result;
                if (OID.IsEmptyOrUnspecified(filterInfo.FilterOID))
                {
                    result = _ObjectsProvider.CreateObject(
                        virtualContainerOID,
                        PropertyTags.FilterContainer,
                        filterProperties.ToArray());
                }
                else
                {
                    // Creates with the caller's OID; the call returns one flag per object, and a
                    // false flag throws here before anything is committed.
                    if (!_ObjectsProvider.CreateObjectsWithOID(
                        new[]{virtualContainerOID}, 
                        new[]{PropertyTags.FilterContainer},
                        new[]{filterInfo.FilterOID},
                        new[]{filterProperties.ToArray()})[0])
                    {
                        throw new JalmeZoException(Resource.FilterCreationError);
                    }
                    result = filterInfo.FilterOID;
                }
                    
                // The restriction is serialized even when its Body is null; _ValidateFilterInfo
                // parses it only when Body is non-null.
                using (Stream s = _ObjectsProvider.UpdateBinaryStream(result, PropertyTags.FilterRestriction,
                    ObjectDataManagment.BinaryStreamAccessMode.CreateAndReadWrite))
                {

                    SerializationFormatter.CreateInstance().Serialize(s, filterInfo.RestrictionContent);
                }
                transactionLocker.CommitTransaction();
                return result;
            }
        }
        #endregion

        #region public void AddFilter(OID virtualContainerOID, OID filterOID)
        /// <summary>
        /// Single-filter wrapper that turns a failed add into an exception instead of a false flag.
        /// </summary>
        public void AddFilter(DS.OID virtualContainerOID, DS.OID filterOID)
        {
            if (!AddFilters(virtualContainerOID,
                            new[]
                                {
                                    filterOID
                                })[0])
            {
                throw new JalmeZoException(Resource.FilterAddingError);
            }
        }
        #endregion

        #region public bool[] AddFilters(OID virtualContainerOID, params OID[] filterOIDs)
        /// <summary>
        /// Attaches existing filters to a container's FilterContainer property. It throws if any
        /// OID is not a filter, and otherwise returns one flag per OID that is true when the
        /// provider's result code is non-negative.
        /// </summary>
        public bool[] AddFilters(DS.OID virtualContainerOID, params DS.OID[] filterOIDs)
        {
            using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                // The null check runs after the lock is taken, so a null array throws from inside
                // the using block.
                if (filterOIDs == null)
                {
                    throw new ArgumentNullException("filterOIDs");
                }
                // Throws on the first OID outside the filter category, before anything is added.
                _ValidateAreFilters(filterOIDs);
                bool[] result = new bool[filterOIDs.Length];
                // Nesting: one container, one property for it, and one OID list for that property;
                // the codes come back as results[0].PropertyResultsArray[0], one per OID.
                ObjectModificationResult2[] results = _ObjectsProvider.AddChildren(new[] { virtualContainerOID },
                    new[] { new[] { PropertyTags.FilterContainer } },
                    new[]
                        {
                            new[]
                                {
                                    filterOIDs
                                }
                        });
                // The commit happens before the codes are read, so a filter that failed to attach
                // does not undo the ones that succeeded.
                transactionLocker.CommitTransaction();
                for (int i = 0; i < results[0].PropertyResultsArray[0].Length; i++)
                {
                    // Non-negative codes count as success. Example: codes {0, -1} give {true,
                    // false}.
                    result[i] = (int) results[0].PropertyResultsArray[0][i] >= 0;
                }
                return result;
            }
        }
        #endregion

        #region public void RemoveFilter(OID virtualContainerOID, OID filterOID)
        /// <summary>
        /// Single-filter wrapper that throws when the filter could not be detached.
        /// </summary>
        public void RemoveFilter(DS.OID virtualContainerOID, DS.OID filterOID)
        {
            if (!RemoveFilters(virtualContainerOID,
                               new[]
                                   {
                                       filterOID
                                   })[0])
            {
                throw new JalmeZoException(Resource.FilterRemovingError);
            }
        }
        #endregion

        #region public bool[] RemoveFilters(OID virtualContainerOID, params OID[] filterOIDs)
        /// <summary>
        /// Mirrors AddFilters, but detaches the filters through RemoveChildren and checks the array
        /// for null before taking the lock.
        /// </summary>
        public bool[] RemoveFilters(DS.OID virtualContainerOID, params DS.OID[] filterOIDs)
        {
            if (filterOIDs == null)
            {
                throw new ArgumentNullException("filterOIDs");
            }
            using (TransactionLocker transactionLocker = new TransactionLocker(
                _UserConnection, LockType.Write))
            {
                // Every OID must be in the filter category even when it is only being detached.
                _ValidateAreFilters(filterOIDs);
                ObjectModificationResult2[] results = _ObjectsProvider.RemoveChildren(
                    new[]
                        {
                            virtualContainerOID
                        },
                    new[]
                        {
                            new[]
                                {
                                    PropertyTags.FilterContainer
                                }
                        },
                    new[]
                        {
                            new[]
                                {
                                    filterOIDs
                                }
                        });
                transactionLocker.CommitTransaction();

                bool[] result = new bool[filterOIDs.Length];
                for (int i = 0; i < results[0].PropertyResultsArray[0].Length; i++)
                {
                    result[i] = (int)results[0].PropertyResultsArray[0][i] >= 0;
                }
                return result;
            }
        }
        #endregion

        #region public void ChangeFilter(FilterInfo filterInfo)
        /// <summary>
        /// Updates an existing filter in place. The name is written only when non-null, the
        /// container tag and enable-creation flag are always written, both source lists are
        /// replaced wholesale, and the restriction is rewritten only when its Body is non-null.
        /// </summary>
        public void ChangeFilter(FilterInfo filterInfo)
        {
            using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                // The target must already be a filter; then the same content rules as CreateFilter
                // apply.
                _ValidateAreFilters(new[] { filterInfo.FilterOID });
                _ValidateFilterInfo(filterInfo);
                List<DS.ObjectProperty> filterProperties = new List<DS.ObjectProperty>();
                if (filterInfo.Name != null)
                {
                    filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(filterInfo.Name,
                                                                                           ObjectDataManagment.Schema.PropertyTags.
                                                                                               DisplayName));
                }
                // _ValidateFilterInfo has already rejected tags whose Type or Id is 0 or -1, so
                // every tag that reaches this point passes.
                if ((filterInfo.ContainerTag.Type != 0) && (filterInfo.ContainerTag.Id != 0) &&
                    (filterInfo.ContainerTag.Type != -1) && (filterInfo.ContainerTag.Id != -1))
                {
                    filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(
                        PropertyTag.ToInt32(filterInfo.ContainerTag),
                        PropertyTags.
                            FilterContainerTag));
                }
                filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(
                        filterInfo.EnableCreation,
                        PropertyTags.
                            FilterEnableCreation));

                // Both source properties are deleted before the new lists are added, so sources
                // missing from filterInfo.Sources are dropped; an empty Sources array leaves the
                // filter with no sources.
                _ObjectsProvider.DeleteProperties(
                    new[] { filterInfo.FilterOID },
                    new[]{new []
                    {PropertyTags.FilterSourcesToNotProcessChildren, PropertyTags.FilterSourcesToProcessChildren}});
                if (filterInfo.Sources != null)
                {
                    DS.OID[] npcSourceOIDArray;
                    DS.OID[] pcSourceOIDArray;
                    _GetOIDsFromSources(filterInfo.Sources, out npcSourceOIDArray, out pcSourceOIDArray);
                    if (npcSourceOIDArray.Length != 0)
                    {
                        filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(npcSourceOIDArray,
                                                                                               PropertyTags.
                                                                                                   FilterSourcesToNotProcessChildren));
                    }
                    if (pcSourceOIDArray.Length != 0)
                    {
                        filterProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(pcSourceOIDArray,
                                                                                               PropertyTags.
                                                                                                   FilterSourcesToProcessChildren));
                    }
                }
                if (filterProperties.Count == 0)
                {
                    return;
                }
                _ObjectsProvider.SetProperties(
                    filterInfo.FilterOID,
                    filterProperties.ToArray());

                // The restriction is parsed again with throwIfError set, so a malformed body
                // throws before the stored stream is replaced.
                if (filterInfo.RestrictionContent.Body != null)
                {
                    InternalRestrictionFromContent(filterInfo.RestrictionContent, true, null);
                    using (Stream stream = _ObjectsProvider.UpdateBinaryStream(filterInfo.FilterOID,
                                                             PropertyTags.FilterRestriction,
                                                             ObjectDataManagment.BinaryStreamAccessMode.CreateAndReadWrite))
                    {
                        SerializationFormatter.CreateInstance().Serialize(stream, filterInfo.RestrictionContent);
                    }
                }
                transactionLocker.CommitTransaction();
            }
        }
        #endregion

        #region public void AddFilterSource(OID filterOID, OID sourceObjectID, bool processChildren)
        /// <summary>
        /// Single-source wrapper around AddFilterSources.
        /// </summary>
        public void AddFilterSource(DS.OID filterOID, DS.OID sourceObjectID, bool processChildren)
        {
            AddFilterSources(filterOID, 
                             new[]{sourceObjectID}, 
                             new[]{processChildren});
        }
        #endregion

        #region public void AddFilterSources(OID filterOID, OID[] sourceObjectIDs, bool[] processChildren)
        /// <summary>
        /// Appends sources to a filter. sourceObjectIDs and processChildren are parallel arrays,
        /// and each source goes to the process-children or no-process-children list according to
        /// its flag.
        /// </summary>
        public void AddFilterSources(DS.OID filterOID, DS.OID[] sourceObjectIDs, bool[] processChildren)
        {
            if (sourceObjectIDs == null)
            {
                throw new ArgumentNullException("sourceObjectIDs");
            }
            if (processChildren == null)
            {
                throw new ArgumentNullException("processChildren");
            }
            if (sourceObjectIDs.Length != processChildren.Length)
            {
                throw new ArgumentException("sourceObjectIDs.Length != processChildren.Length", "processChildren");
            }
            using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                _ValidateAreFilters(new[]{filterOID});
                // An empty list returns inside the lock without committing; the filter check above
                // still applies.
                if (sourceObjectIDs.Length == 0)
                {
                    return;
                }
                DS.OID[] npcSourceOIDArray;
                DS.OID[] pcSourceOIDArray;
                _GetOIDsFromSources(sourceObjectIDs, processChildren, out npcSourceOIDArray, out pcSourceOIDArray);
                // One AddChildren call fills both properties; each receives its own list, which
                // may be empty.
                _ObjectsProvider.AddChildren(
                    new[]{filterOID},
                    new[]{new[]
                    {PropertyTags.FilterSourcesToNotProcessChildren, PropertyTags.FilterSourcesToProcessChildren}},
                    new[] { new[]
                    {
                        npcSourceOIDArray, pcSourceOIDArray}});
                transactionLocker.CommitTransaction();
            }
        }
        #endregion

        #region public void RemoveFilterSource(OID filterOID, OID sourceObjectID)
        /// <summary>
        /// Single-source wrapper around RemoveFilterSources.
        /// </summary>
        public void RemoveFilterSource(DS.OID filterOID, DS.OID sourceObjectID)
        {
            RemoveFilterSources(filterOID, 
                                new[]{sourceObjectID});
        }
        #endregion

        #region public void RemoveFilterSources(OID filterOID, params OID[] sourceObjectIDs)
        /// <summary>
        /// Removes sources from a filter without being told which list holds them.
        /// </summary>
        public void RemoveFilterSources(DS.OID filterOID, params DS.OID[] sourceObjectIDs)
        {
            if (sourceObjectIDs == null)
            {
                throw new ArgumentNullException("sourceObjectIDs");
            }
            using (TransactionLocker transactionLocker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                _ValidateAreFilters(new[] {filterOID});
                if (sourceObjectIDs.Length == 0)
                {
                    return;
                }
                // The same OID array is given for both properties, so each OID is removed from
                // whichever list contains it.
                _ObjectsProvider.RemoveChildren(
                    new[] { filterOID },
                    new[] { new[]
                    {PropertyTags.FilterSourcesToNotProcessChildren, PropertyTags.FilterSourcesToProcessChildren}},
                    new[] { new[]
                    {
                        sourceObjectIDs, sourceObjectIDs}});
                transactionLocker.CommitTransaction();
            }
        }
        #endregion

        #region public FilterInfo GetFilterInfo(OID filterOID)
        /// <summary>
        /// Fetches one filter and treats an info whose FilterOID is UnspecifiedObjectOID as not
        /// found, throwing with the requested OID in the message.
        /// </summary>
        public FilterInfo GetFilterInfo(DS.OID filterOID)
        {
            FilterInfo result = GetFilterInfos(new[] {filterOID})[0];
            if (OID.Equals(result.FilterOID, ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID))
            {
                throw new JalmeZoException(string.Format(Resource.FilterPropertiGettingError, OID.ToString(filterOID)));
            }
            return result;
        }
        #endregion

        #region public FilterInfo[] GetFilterInfos(OID virtualContainerOID)
        /// <summary>
        /// Lists every filter attached to one container. A container with no filters returns an
        /// empty array without a second controller call.
        /// </summary>
        public FilterInfo[] GetFilterInfos(DS.OID virtualContainerOID)
        {
            using (new TransactionLocker(_UserConnection, LockType.Read))
            {
                DS.OID[] filterOIDs = GetFilterOIDs(virtualContainerOID);
                if (filterOIDs.Length == 0)
                {
                    return new FilterInfo[0];
                }
                return GetFilterInfos(filterOIDs);
            }
        }
        #endregion

        #region public FilterInfo[] GetFilterInfos(OID virtualContainerOID, TPropertyTag containerTag)
        /// <summary>
        /// Same as the single-container listing, but keeps only filters whose ContainerTag IsEquals
        /// containerTag; a null info array is also turned into an empty result.
        /// </summary>
        public FilterInfo[] GetFilterInfos(DS.OID virtualContainerOID, DS.TPropertyTag containerTag)
        {
            using (new TransactionLocker(_UserConnection, LockType.Read))
            {
                DS.OID[] filterOIDs = GetFilterOIDs(virtualContainerOID);
                if (filterOIDs.Length == 0)
                {
                    return new FilterInfo[0];
                }
                FilterInfo[] filters = GetFilterInfos(filterOIDs);
                if (filters == null)
                {
                    return new FilterInfo[0];
                }
                List<FilterInfo> filtersToReturn = new List<FilterInfo>();
                foreach (FilterInfo filterInfo in filters)
                {
                    if (filterInfo.ContainerTag.IsEquals(containerTag))
                    {
                        filtersToReturn.Add(filterInfo);
                    }
                }
                return filtersToReturn.ToArray();

            }
        }
        #endregion

        #region public OID[] GetFilterOIDs(OID virtualContainerOID)
        /// <summary>
        /// The filter-to-container map for a single container; its keys are that container's filter
        /// OIDs.
        /// </summary>
        public DS.OID[] GetFilterOIDs(DS.OID virtualContainerOID)
        {
            return _GetVirtualContainersFilterOIDs(virtualContainerOID).GetKeyArray();
        }
        #endregion

        #region public OID[] GetFilterOIDs(DS.OID virtualContainerOID, TPropertyTag containerTag)
        /// <summary>
        /// Projects the tag-filtered infos onto their FilterOIDs, keeping their order.
        /// </summary>
        public DS.OID[] GetFilterOIDs(DS.OID virtualContainerOID, DS.TPropertyTag containerTag)
        {
            FilterInfo[] filterInfos = GetFilterInfos(virtualContainerOID, containerTag);
            DS.OID[] result = new DS.OID[filterInfos.Length];
            for (int i = 0; i < filterInfos.Length; i++)
            {
                result[i] = filterInfos[i].FilterOID;
            }
            return result;
        }
        #endregion

        #region public bool IsVirtualContainer(DS.OID objectID, TPropertyTag containerTag)
        /// <summary>
        /// An object counts as a virtual container for a tag when at least one attached filter has
        /// that tag.
        /// </summary>
        public bool IsVirtualContainer(DS.OID objectID, DS.TPropertyTag containerTag)
        {
            return GetFilterInfos(objectID, containerTag).Length != 0;
        }
        #endregion

        #region public bool[] IsVirtualContainer(DS.OID objectID, params TPropertyTag[] containerTags)
        /// <summary>
        /// Returns one flag per requested tag, in the caller's order. Flags are set through a
        /// tag-to-index map; if a tag is listed twice, only its last position is set. Example: tags
        /// {A, B, A} with an A filter give {false, false, true}.
        /// </summary>
        public bool[] IsVirtualContainer(DS.OID objectID, params DS.TPropertyTag[] containerTags)
        {
            // Flags start false; only tags matched by some filter are set to true.
            bool[] result = new bool[containerTags.Length];
            Dictionary<DS.TPropertyTag, int> tagsToIndex = new Dictionary<DS.TPropertyTag, int>(PropertyTag.EqualityComparer.Instance);
            for (int i = 0; i < containerTags.Length; i++)
            {
                tagsToIndex[containerTags[i]] = i;
            }
            DS.OID[] filterOIDs = GetFilterOIDs(objectID);
            FilterInfo[] filters = GetFilterInfos(filterOIDs);
            for (int i = 0; i < filters.Length; i++)
            {
                int index;
                if (tagsToIndex.TryGetValue(filters[i].ContainerTag, out index))
                {
                    result[index] = true;
                }
            }

            return result;
        }
        #endregion

        #region public bool[] AreVirtualContainers(DS.OID[] objectIDs, TPropertyTag containerTag)
        /// <summary>
        /// Single-tag form: takes column 0 of the multi-tag result for each object.
        /// </summary>
        public bool[] AreVirtualContainers(DS.OID[] objectIDs, DS.TPropertyTag containerTag)
        {
            bool[][] results = AreVirtualContainers(objectIDs, new[] { containerTag });
            bool[] result = new bool[objectIDs.Length];
            for (int i = 0; i < results.Length; i++)
            {
                result[i] = results[i][0];
            }
            return result;
        }
        #endregion

        #region public bool[][] AreVirtualContainers(DS.OID[] objectIDs, TPropertyTag[] containerTags)
        /// <summary>
        /// Returns a flag per object and tag. It uses the includeTags=true grouping, so only
        /// requested tags are collected, and objects that hold no matching filter keep an all-false
        /// row.
        /// </summary>
        public bool[][] AreVirtualContainers(DS.OID[] objectIDs, DS.TPropertyTag[] containerTags)
        {
            Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<FilterInfo>>> infos = GetFilterInfos(objectIDs, containerTags, true);
            bool[][] result = new bool[objectIDs.Length][];
            for (int i = 0; i < objectIDs.Length; i++)
            {
                result[i] = new bool[containerTags.Length];
                Dictionary<DS.TPropertyTag, List<FilterInfo>> filterInfos;
                if (infos.TryGetValue(objectIDs[i], out filterInfos))
                {
                    for (int j = 0; j < containerTags.Length; j++)
                    {
                        List<FilterInfo> filters;
                        if (filterInfos.TryGetValue(containerTags[j], out filters))
                        {
                            result[i][j] = filters.Count != 0;
                        }
                    }
                }
            }
            return result;
        }
        #endregion

        #region public bool[][] AreVirtualContainers(DS.OID[] objectIDs, TPropertyTag[][] containerTags)
        /// <summary>
        /// Convenience overload that discards the enable-creation flags.
        /// </summary>
        public bool[][] AreVirtualContainers(DS.OID[] objectIDs, DS.TPropertyTag[][] containerTags)
        {
            bool[][] enableCreation;
            return AreVirtualContainers(objectIDs, containerTags, out enableCreation);
        }
        #endregion

        #region public bool[][] AreVirtualContainers(DS.OID[] objectIDs, TPropertyTag[][] containerTags, out bool[][] enableCreation)
        /// <summary>
        /// Per-object tag rows: containerTags[i] lists the tags asked about for objectIDs[i], so
        /// containerTags needs at least as many rows as there are objects. Empty arrays are
        /// rejected with ArgumentNullException just like nulls.
        /// </summary>
        public bool[][] AreVirtualContainers(DS.OID[] objectIDs, DS.TPropertyTag[][] containerTags,
            out bool[][] enableCreation)
        {
            if ((objectIDs == null) || (objectIDs.Length == 0))
            {
                throw new ArgumentNullException("objectIDs");
            }
            if ((containerTags == null) || (containerTags.Length == 0))
            {
                throw new ArgumentNullException("containerTags");
            }
            Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<FilterInfo>>> infos = GetFilterInfos(objectIDs, containerTags, true);
            bool[][] result = new bool[objectIDs.Length][];
            enableCreation = new bool[objectIDs.Length][];
            for (int i = 0; i < objectIDs.Length; i++)
            {
                Dictionary<DS.TPropertyTag, List<FilterInfo>> filterInfos;
                // An object with no matching filters, or with a null tag row, keeps null rows in
                // both outputs rather than all-false arrays.
                if (infos.TryGetValue(objectIDs[i], out filterInfos) &&
                    containerTags[i] != null)
                {
                    result[i] = new bool[containerTags[i].Length];
                    enableCreation[i] = new bool[containerTags[i].Length];
                    for (int j = 0; j < containerTags[i].Length; j++)
                    {
                        // Creation defaults to allowed and is switched off only when a filter for
                        // the tag has EnableCreation false; a tag with no filters gets false in
                        // the result and true here.
                        bool creationEnabled = true;
                        List<FilterInfo> filters;
                        // The assignment records whether any filter exists for the tag, and the
                        // same value guards the EnableCreation scan.
                        if (result[i][j] = filterInfos.TryGetValue(containerTags[i][j], out filters))
                        {
                            // One filter with creation disabled is enough to disable it. Example:
                            // flags {true, false} give false.
                            for (int k = 0; k < filters.Count; k++)
                            {
                                if (!filters[k].EnableCreation)
                                {
                                    creationEnabled = false;
                                    break;
                                }
                            }
                        }
                        enableCreation[i][j] = creationEnabled;
                    }
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Follows a chain of virtual containers to the real object behind containerObjectOID for
        /// containerTag, with a fresh visited set for each call.
        /// </summary>
        public DS.OID GetRealObjectSourceOID(DS.OID containerObjectOID, DS.TPropertyTag containerTag)
        {
            return _IntertGetRealObjectSourceOID(containerObjectOID, containerTag, new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance));
        }

        #region private

        #region private OID _IntertGetRealObjectSourceOID(OID containerObjectOID, TPropertyTag containerTag, Dictionary<OID, object> processedOIDs)
        /// <summary>
        /// Returns Unspecified unless the container has exactly one filter for the tag, that filter
        /// allows creation, and it has exactly one non-empty source. If that source is not itself a
        /// virtual container for the tag, it is the answer; otherwise the walk repeats from it.
        /// Example: A names B, B names C, and C has no filter, so C is returned.
        /// </summary>
        private DS.OID _IntertGetRealObjectSourceOID(DS.OID containerObjectOID, DS.TPropertyTag containerTag, Dictionary<DS.OID, object> processedOIDs)
        {
            // The visited set stops cycles: a chain A to B to A returns Unspecified instead of
            // recursing forever.
            if (processedOIDs.ContainsKey(containerObjectOID))
            {
                return OID.Unspecified;
            }
            processedOIDs[containerObjectOID] = null;

            DS.OID[] filters = GetFilterOIDs(containerObjectOID);
            if (filters == null || filters.Length == 0)
            {
                return OID.Unspecified;
            }
            FilterInfo[] filterInfos = GetFilterInfos(filters);
            FilterInfo? filterInfo = null;
            foreach (FilterInfo info in filterInfos)
            {
                if (info.ContainerTag.IsEquals(containerTag))
                {
                    // A second matching filter makes the target ambiguous, so the walk ends with
                    // Unspecified.
                    if (filterInfo.HasValue)
                    {
                        return OID.Unspecified;
                    }
                    filterInfo = info;
                }
            }
            if (!filterInfo.HasValue)
            {
                return OID.Unspecified;
            }
            if (!filterInfo.Value.EnableCreation ||
                filterInfo.Value.Sources.Length != 1 ||
                filterInfo.Value.Sources[0].SourceOID.IsEmptyOrUnspecified())
            {
                return OID.Unspecified;
            }
            if (!IsVirtualContainer(filterInfo.Value.Sources[0].SourceOID, containerTag))
            {
                return filterInfo.Value.Sources[0].SourceOID;
            }
            return _IntertGetRealObjectSourceOID(filterInfo.Value.Sources[0].SourceOID, containerTag, processedOIDs);
        }
        #endregion


        #region internal static TableRestriction InternalRestrictionFromContent(RestrictionContent content, bool throwIfError, ISession userSession)
        /// <summary>
        /// Turns stored restriction content into a TableRestriction by format. Binary content is
        /// the restriction itself, and a null body gives an empty one. Xml content is first read as
        /// serialized expression metadata and translated; on any failure, including a body that is
        /// not a byte array, it is handed to XMLRestrictionSerializer. Unknown formats throw or
        /// give an empty restriction, depending on throwIfError.
        /// </summary>
        internal static DS.TableRestriction InternalRestrictionFromContent(RestrictionContent content, bool throwIfError, ISession userSession)
        {
            switch (content.Format)
            {
                case RestrictionContent.RestrictionFormat.Binary:
                    if (content.Body != null)
                    {
                        return (DS.TableRestriction)content.Body;
                    }
                    return new DS.TableRestriction();
                case RestrictionContent.RestrictionFormat.Xml:
                    try
                    {
                        // The translator gets a server site built from userSession; the validators
                        // pass null here.
                        XmlSerializer serializer = new XmlSerializer(typeof(ExpressionTranslator.ExpressionMetadata));
                        using (MemoryStream ms = new MemoryStream((byte[])content.Body))
                        {
                            ExpressionTranslator.ExpressionMetadata expressionMetadata = (ExpressionTranslator.ExpressionMetadata)serializer.Deserialize(ms);
                            return new ExpressionTranslator(new ExpressionTranslatorServerSite(userSession))
                            {
                                Expression = expressionMetadata.RootExpression
                            }.ToTableRestriction();
                        }
                    }
                    catch
                    {
                        // Falls back to the other XML deserializer, which takes throwIfError so
                        // that it can either throw or return.
                        return XMLRestrictionSerializer.Deserialize(content.Body, throwIfError);
                    }
                default:
                    if (throwIfError)
                    {
                        throw new ArgumentException("content.Format");
                    }
                    return new DS.TableRestriction();
            }
        }
        #endregion

        #region public TableRestriction RestrictionFromXml(object restrictionXml)
        /// <summary>
        /// Public entry point for raw XML restrictions, which always throws on errors.
        /// </summary>
        public DS.TableRestriction RestrictionFromXml(object restrictionXml)
        {
            return XMLRestrictionSerializer.Deserialize(restrictionXml, true);
        }
        #endregion

        #region public RestrictionFromContent
        /// <summary>
        /// Public wrapper that always throws on errors and passes the caller's session to the
        /// translator.
        /// </summary>
        public DS.TableRestriction RestrictionFromContent(RestrictionContent content, ISession session)
        {
            return InternalRestrictionFromContent(content, true, session);
        }
        #endregion

        /// <summary>
        /// Returns a map keyed by filter OID whose inner keys are the given containers holding that
        /// filter; the inner values are unused.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.OID, object>> _GetVirtualContainersFilterOIDs(params DS.OID[] virtualContainerOIDs)
        {
            return _VirtualContainersController.GetVirtualContainersFilterOIDs(virtualContainerOIDs);
        }

        #region private void _ValidateFilterInfo(FilterInfo filterInfo)
        /// <summary>
        /// Content rules for a filter, checked in order: a tag whose Type and Id are both neither 0
        /// nor -1, a restriction that parses when its Body is non-null, non-null Sources, unique
        /// source OIDs, and a non-null Name. Because an empty Sources array returns early, the name
        /// check runs only when there is at least one source.
        /// </summary>
        private void _ValidateFilterInfo(FilterInfo filterInfo)
        {
            if (((filterInfo.ContainerTag.Id == 0) || (filterInfo.ContainerTag.Id == -1)) ||
                ((filterInfo.ContainerTag.Type == 0) || (filterInfo.ContainerTag.Type == -1)))
            {
                throw new JalmeZoException(Resource.FilterTagIsNotDefine);
            }
            if (filterInfo.RestrictionContent.Body != null)
            {
                try
                {
                    // Any parse failure is wrapped as RestrictionInvalid, with the original
                    // exception kept as the inner exception.
                    InternalRestrictionFromContent(filterInfo.RestrictionContent, true, null);
                }
                catch (Exception exception)
                {
                    throw new JalmeZoException(Resource.RestrictionInvalid, exception);
                }
            }
            if (filterInfo.Sources == null)
            {
                throw new JalmeZoException(Resource.FilterSourceIsNotDefine);
            }
            if (filterInfo.Sources.Length == 0)
            {
                return;
            }
            // Duplicates are counted by OID alone, ignoring ProcessChildren. Example: three
            // sources with two equal OIDs give a count of 2, not 3, and throw.
            Dictionary<DS.OID, object> temp = new Dictionary<DS.OID, object>(filterInfo.Sources.Length, OID.EqualityComparer.Instance);
            for (int i = 0; i < filterInfo.Sources.Length; i++)
            {
                temp[filterInfo.Sources[i].SourceOID] = null;
            }
            if (temp.Count != filterInfo.Sources.Length)
            {
                throw new JalmeZoException(Resource.FilterSourceWithRepeatedID);
            }
            if (filterInfo.Name == null)
            {
                throw new JalmeZoException(Resource.FilterNameNotDefine);
            }
        }
        #endregion

        #region private void _ValidateAreFilters(params OID[] objectIDs)
        /// <summary>
        /// Throws for the first OID not in the virtual-container-filter category, naming that OID;
        /// when all belong, it returns without effect.
        /// </summary>
        private void _ValidateAreFilters(params DS.OID[] objectIDs)
        {
            bool[] results = _CategoriesManager.AreObjectsBelongToCategory(objectIDs, Schema.Categories.CategoryVirtualContainerFilterOID, true);
            for (int i = 0; i < results.Length; i++)
            {
                if (!results[i])
                {
                    throw new JalmeZoException(string.Format(Resource.ObjectWithIDIsNotBelongToFilters,
                                                                   OID.ToString(objectIDs[i])));
                }
            }
        }
        #endregion

        #region private static void _GetOIDsFromSources(OID[] sourceObjectIDs, bool[] processChildren, out OID[] npcSourceOIDArray, out OID[] pcSourceOIDArray)
        /// <summary>
        /// Splits parallel arrays into two lists by flag, keeping input order; processChildren must
        /// be at least as long as sourceObjectIDs, and AddFilterSources checks they are equal.
        /// </summary>
        private static void _GetOIDsFromSources(DS.OID[] sourceObjectIDs, bool[] processChildren,
            out DS.OID[] npcSourceOIDArray, out DS.OID[] pcSourceOIDArray)
        {
            List<DS.OID> npcs = new List<DS.OID>(sourceObjectIDs.Length);
            List<DS.OID> pcs = new List<DS.OID>(sourceObjectIDs.Length);
            for (int i = 0; i < sourceObjectIDs.Length; i++)
            {
                if (processChildren[i])
                {
                    pcs.Add(sourceObjectIDs[i]);
                }
                else
                {
                    npcs.Add(sourceObjectIDs[i]);
                }
            }
            npcSourceOIDArray = npcs.ToArray();
            pcSourceOIDArray = pcs.ToArray();
        }
        #endregion

        #region private static void _GetOIDsFromSources(FilterSource[] sources, out OID[] npcSourceOIDArray, out OID[] pcSourceOIDArray)
        /// <summary>
        /// Same split for FilterSource values: ProcessChildren true goes to the process-children
        /// list, false to the other.
        /// </summary>
        private static void _GetOIDsFromSources(FilterSource[] sources, out DS.OID[] npcSourceOIDArray,
            out DS.OID[] pcSourceOIDArray)
        {
            List<DS.OID> npcs = new List<DS.OID>(sources.Length);
            List<DS.OID> pcs = new List<DS.OID>(sources.Length);
            for (int i = 0; i < sources.Length; i++)
            {
                if (sources[i].ProcessChildren)
                {
                    pcs.Add(sources[i].SourceOID);
                }
                else
                {
                    npcs.Add(sources[i].SourceOID);
                }
            }
            npcSourceOIDArray = npcs.ToArray();
            pcSourceOIDArray = pcs.ToArray();
        }
        #endregion

        /// <summary>
        /// The older multi-valued string property that ConvertFilterSources searches for and
        /// _ConvertFilters reads and then deletes.
        /// </summary>
        private static readonly DS.TPropertyTag _OldFilterSourcesTag = PropertyTag.FromString("0x0022101F");

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases nothing, because the instance owns no resources; the injected collaborators are
        /// not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
    #endregion
}
