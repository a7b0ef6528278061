/*
 * Moves child references between parent containers, changes object OIDs, and builds display
 * strings, category display names and location strings for the object data manager. MoveChildren
 * validates its parallel arrays and reads the virtual-container filter configuration. It then
 * rejects forbidden destinations, redirects or drops source pairs, and validates access before
 * moving references, all under one write transaction. Afterwards it expands the results back to
 * the caller's shape and queues move events. ChangeOIDs leaves out groups and users, renames the
 * rest through the connection and queues modification events. The display-string methods share one
 * private routine that groups duplicate OIDs, reads each category's display attribute under a read
 * lock and can report each index through a callback, while the digital signature and views
 * managers are created lazily under the instance lock.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;

    using DS;
    using DS.Events;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.TemplateLibrary;

    using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
    using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;


    using TransactionLocker = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.TransactionLocker;

    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Formatters;

    /// <summary>
    /// Provides acess to data object. Only one object of this class may exist per session.
    /// </summary>
    internal partial class ObjectDataManager : DisposableMarshalByRefObject, IObjectDataManagerInternal
    {
        #region IObjectDataManager Members

        /// <summary>
        /// Performs object moving from one parent objects to another same level parent objects.
        /// </summary>
        /// <param name="sourceParentObjects">Parent objects object identifiers before movement.</param>
        /// <param name="sourceContainerTags">Existing parent objects containers tags before movement.</param>
        /// <param name="destinationParentObjects">Existing parent objects identifiers after movement.</param>
        /// <param name="destinationContainerTags">Existing parent objects containers tags after movement.</param>
        /// <param name="objectsToMoveArray">Objects, that must be moved.</param>
        /// <returns>The array of the same length as <paramref name="objectsToMoveArray"/> with the
        /// results of the objects moving.</returns>
        public ObjectModificationResult[] MoveChildren(OID[] sourceParentObjects, TPropertyTag[] sourceContainerTags,
            OID[] destinationParentObjects, TPropertyTag[] destinationContainerTags, OID[][] objectsToMoveArray)
        {
            #region checks
            // checks
            if (sourceParentObjects == null || sourceParentObjects.Length == 0)
            {
                // Each of the five arrays must be non-null and non-empty, and an empty array also
                // raises ArgumentNullException here, with the check text passed as the parameter
                // name.
                throw new ArgumentNullException("sourceParentObjects == null");
            }
            if (sourceContainerTags == null || sourceContainerTags.Length == 0)
            {
                throw new ArgumentNullException("sourceContainerTags == null");
            }
            if (destinationParentObjects == null || destinationParentObjects.Length == 0)
            {
                throw new ArgumentNullException("destinationParentObjects == null");
            }
            if (destinationContainerTags == null || destinationContainerTags.Length == 0)
            {
                throw new ArgumentNullException("destinationContainerTags == null");
            }
            if (objectsToMoveArray == null || objectsToMoveArray.Length == 0)
            {
                throw new ArgumentNullException("objectsToMoveArray == null");
            }

            // The five arrays are parallel, and index i of each describes one move pair: source
            // parent and tag, destination parent and tag, and the children to move. Every length
            // check compares against sourceParentObjects.
            if (sourceParentObjects.Length != sourceContainerTags.Length)
            {
                throw new ArgumentException("sourceParentObjects.Length != sourceContainerTags.Length");
            }
            if (sourceParentObjects.Length != destinationParentObjects.Length)
            {
                throw new ArgumentException("sourceParentObjects.Length != destinationParentObjects.Length");
            }
            if (sourceParentObjects.Length != destinationContainerTags.Length)
            {
                throw new ArgumentException("sourceParentObjects.Length != destinationContainerTags.Length");
            }
            if (sourceParentObjects.Length != objectsToMoveArray.Length)
            {
                throw new ArgumentException("sourceParentObjects.Length != objectsToMoveArray.Length");
            }
            
            // Tag kind is checked first, so a non-container tag fails with NotReferenceTagType
            // before the general tag validity check below runs.
            _ValidateContainerTags(sourceContainerTags, "sourceContainerTags");
            _ValidateContainerTags(destinationContainerTags, "destinationContainerTags");

            Validator.CheckIsValidTagAndThrow(sourceContainerTags);
            Validator.CheckIsValidTagAndThrow(destinationContainerTags);



            #endregion

            // Filter lookup, validation, the move and event queueing all happen under one write
            // lock, and CommitTransaction is reached only if nothing before it throws.
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
            {

                // collect data
                Dictionary<OID, object> allParentObjects = new Dictionary<OID, object>(sourceParentObjects.Length + destinationParentObjects.Length, Converters.OID.EqualityComparer.Instance);
                Dictionary<TPropertyTag, object> allContainerTags = new Dictionary<TPropertyTag, object>(sourceContainerTags.Length + destinationContainerTags.Length, Converters.PropertyTag.EqualityComparer.Instance);
                // Distinct parents and tags from both sides are gathered into the two
                // dictionaries, which are used as sets with null values. A parent or tag shared by
                // several pairs is therefore passed to GetFilterInfos once, and the capacity is
                // the combined length, an upper bound on the distinct count.
                for (int i = 0; i < sourceParentObjects.Length; i++)
                {
                    allParentObjects[sourceParentObjects[i]] = null;
                    allContainerTags[sourceContainerTags[i]] = null;
                }
                for (int i = 0; i < destinationParentObjects.Length; i++)
                {
                    allParentObjects[destinationParentObjects[i]] = null;
                    allContainerTags[destinationContainerTags[i]] = null;
                }

                // store filter-based containers configuration
                Dictionary<OID, Dictionary<TPropertyTag, List<FilterInfo>>> resultOfGetFilterInfo =
                    _VirtualContainersManager.GetFilterInfos(allParentObjects.GetKeyArray<OID, object>(), allContainerTags.GetKeyArray<TPropertyTag, object>(), true);

                // check that there are no containers-based virtual folders at the destination parents
                for (int i = 0; i < destinationParentObjects.Length; i++)
                {
                    // A destination pair with no filter configuration, or whose filter list is
                    // empty, passes this check.
                    Dictionary<TPropertyTag, List<FilterInfo>> tagsDictionary;
                    if (resultOfGetFilterInfo.TryGetValue(destinationParentObjects[i], out tagsDictionary))
                    {
                        List<FilterInfo> filtersList = null;
                        if (tagsDictionary.TryGetValue(destinationContainerTags[i], out filtersList))
                        {
                            // The destination is accepted only when every filter on that container
                            // has EnableCreation set. A single filter without it rejects the whole
                            // call before any source is inspected or anything is moved.
                            bool isValidBecauseAllAreSearchBased = true;
                            for (int j = 0; j < filtersList.Count; j++)
                            {
                                if (!filtersList[j].EnableCreation)
                                {
                                    isValidBecauseAllAreSearchBased = false;
                                    break;
                                }
                            }

                            if (!isValidBecauseAllAreSearchBased)
                            {
                                // The inner ArgumentException carries the parent OID and tag. The
                                // outer JalmeZoException carries the user-facing reason.
                                Exception exception = new ArgumentException(
                                String.Format(Resource.ObjectIsVirtualContainer, 
                                    Converters.OID.ToString(destinationParentObjects[i]), Converters.PropertyTag.ToInt32(destinationContainerTags[i])));
                                throw new JalmeZoException(Resource.VirtualFolderDocumentMovingForbidden, exception);
                            }
                        }
                    }
                }


                // fixedSources and fixedSourcesOldIndeces grow together: entry k holds the source
                // to use for the k-th surviving pair and the caller's index of that pair.
                List<OID> fixedSources = new List<OID>(sourceParentObjects.Length);
                List<int> fixedSourcesOldIndeces = new List<int>(sourceParentObjects.Length);
                // The first flag records that at least one surviving pair had its source replaced,
                // and the second that at least one pair was dropped. Dropping takes priority when
                // the arrays are rebuilt below.
                bool at_least_one_was_fixed_by_real_sourceoid = false;
                bool at_least_one_was_fixed_by_everything_else = false;

                // handle copies-based configuration: take it into account
                for (int i = 0; i < sourceParentObjects.Length; i++)
                {
                    // check if no configuration at all
                    Dictionary<TPropertyTag, List<FilterInfo>> tagsDictionary;
                    List<FilterInfo> filterInfos;
                    // A source pair with no filter configuration is kept unchanged.
                    if (!resultOfGetFilterInfo.TryGetValue(sourceParentObjects[i], out tagsDictionary) ||
                        !tagsDictionary.TryGetValue(sourceContainerTags[i], out filterInfos))
                    {
                        fixedSources.Add(sourceParentObjects[i]);
                        fixedSourcesOldIndeces.Add(i);
                        continue;
                    }

                    // check if fixing of any sort is required
                    bool atLeastOneNotCopyBased = false;
                    OID realSource = Objects.UnspecifiedObjectOID;
                    // Each configured source pair falls into one of three cases. If every filter
                    // has exactly one source and all name the same SourceOID, that OID becomes the
                    // real source. If any filter has zero or several sources, or two filters name
                    // different sources, the pair is dropped. Example: sources [A] and [A] give
                    // realSource A, while [A] and [B] drop the pair.
                    for (int j = 0; j < filterInfos.Count; j++)
                    {
                        if (filterInfos[j].Sources.Length == 0 ||        // filter's enumeration type is file storage
                            filterInfos[j].Sources.Length > 1)           // or filter's enumeration type is multiple section sources
                        {
                            atLeastOneNotCopyBased = true;
                            break;
                        }
                        else if (Converters.OID.Equals(realSource, Objects.UnspecifiedObjectOID))
                        {
                            // The first single-source filter sets the candidate source, and each
                            // later filter must name the same one.
                            realSource = filterInfos[j].Sources[0].SourceOID;
                        }
                        else if (!Converters.OID.Equals(realSource, filterInfos[j].Sources[0].SourceOID)) // or filter's enumeration type is section based but
                                                                                               // with not unique source (e.g. YEAR(DocumentDate))
                        {
                            atLeastOneNotCopyBased = true;
                            break;
                        }
                    }

                    // Moves out of containers that are not copy-based are left out of the
                    // operation. Their results are reported later as IsVirtualContainer, not as failures.
                    if (atLeastOneNotCopyBased)
                    {
                        at_least_one_was_fixed_by_everything_else = true;
                        continue;
                    }

                    // An empty filter list leaves realSource unspecified, so the caller's parent
                    // is kept and the pair is not counted as redirected.
                    if (Converters.OID.Equals(realSource, Objects.UnspecifiedObjectOID))
                    {
                        realSource = sourceParentObjects[i];
                    }
                    else
                    {
                        // From here on this pair is moved out of the filter's SourceOID rather
                        // than out of the parent the caller named.
                        at_least_one_was_fixed_by_real_sourceoid = true;
                    }

                    fixedSources.Add(realSource);
                    fixedSourcesOldIndeces.Add(i);
                }

                // Both saved lengths equal the caller's pair count, because the length checks made
                // the arrays equal in length. They are kept because the parameters are reassigned
                // below.
                int oldResultsLength = sourceParentObjects.Length;
                int oldSourceParentObjectTagsLength = sourceContainerTags.Length;

                // The parameters are pointed at new arrays, so the caller's arrays are not
                // modified. Each rebuilt array takes the entries at the surviving indices in their
                // original order, and every child array is copied.
                if (at_least_one_was_fixed_by_everything_else)
                {
                    sourceParentObjects = fixedSources.ToArray();
                    TPropertyTag[] fixedSourceParentObjectTags = new TPropertyTag[fixedSources.Count];
                    OID[] fixedDestinationParentObjects = new OID[fixedSources.Count];
                    TPropertyTag[] fixedDestinationParentObjectTags = new TPropertyTag[fixedSources.Count];
                    OID[][] fixedObjectsToMoveArray = new OID[fixedSources.Count][];
                    for (int i = 0; i < fixedSources.Count; i++)
                    {
                        fixedSourceParentObjectTags[i] = sourceContainerTags[fixedSourcesOldIndeces[i]];
                        fixedDestinationParentObjects[i] = destinationParentObjects[fixedSourcesOldIndeces[i]];
                        fixedDestinationParentObjectTags[i] = destinationContainerTags[fixedSourcesOldIndeces[i]];
                        fixedObjectsToMoveArray[i] = new OID[objectsToMoveArray[fixedSourcesOldIndeces[i]].Length];
                        Array.Copy(objectsToMoveArray[fixedSourcesOldIndeces[i]], fixedObjectsToMoveArray[i], fixedObjectsToMoveArray[i].Length);
                    }
                    sourceContainerTags = fixedSourceParentObjectTags;
                    destinationParentObjects = fixedDestinationParentObjects;
                    destinationContainerTags = fixedDestinationParentObjectTags;
                    objectsToMoveArray = fixedObjectsToMoveArray;
                }
                else if (at_least_one_was_fixed_by_real_sourceoid)
                {
                    // Without drops the pair count and order are unchanged, so only the source
                    // parents need replacing.
                    sourceParentObjects = fixedSources.ToArray();
                }

                ObjectModificationResult[] resultsNonFixed = null;
                // Every pair can be dropped as not copy-based. In that case no access call is
                // made, and every result comes out as IsVirtualContainer.
                if (sourceParentObjects.Length != 0)
                {

                    // arrays
                    TPropertyTag[][] sourceContainerTags2Dim = new TPropertyTag[sourceParentObjects.Length][];
                    // The access manager validation calls take one tag array per parent, so each
                    // pair's single tag and child list are wrapped in one-element arrays.
                    OID[][][] objectsToMoveArray2Dim = new OID[sourceParentObjects.Length][][];
                    TPropertyTag[][] destinationContainerTags2Dim = new TPropertyTag[sourceParentObjects.Length][];

                    // simple cycle
                    for (int i = 0; i < sourceContainerTags2Dim.Length; i++)
                    {
                        sourceContainerTags2Dim[i] = new TPropertyTag[] { sourceContainerTags[i] };
                        destinationContainerTags2Dim[i] = new TPropertyTag[] { destinationContainerTags[i] };
                        objectsToMoveArray2Dim[i] = new OID[][] { objectsToMoveArray[i] };
                    }

                    // validate using access manager
                    _AccessManager.ValidateRemoveFromObjects(sourceParentObjects, sourceContainerTags2Dim, objectsToMoveArray2Dim);
                    // Removal was validated against the sources after redirection, so rights are
                    // checked on the real source parent. Creation is checked on the destination
                    // with the AddReferences action. MoveObjectReferences takes the flat tag
                    // arrays, and its results are read as one entry per surviving pair.
                    _AccessManager.ValidateCreateInObjects(ContextActionEnum.AddReferences, destinationParentObjects, destinationContainerTags2Dim);
                    resultsNonFixed = _AccessManager.MoveObjectReferences(sourceParentObjects, sourceContainerTags, destinationParentObjects, destinationContainerTags,
                        objectsToMoveArray);
                }

                ObjectModificationResult[] results;
                // Results are expanded back to the caller's length. Each dropped pair gets a
                // default result whose property results are all IsVirtualContainer. With the index map {0, 2,
                // 3} and 4 original pairs, results[1] is filled with IsVirtualContainer entries, and the
                // others take resultsNonFixed[0..2] in order.
                if (at_least_one_was_fixed_by_everything_else)
                {
                    // New entries start with default values. Dropped positions get only their
                    // PropertyResults set, so their ObjectResult keeps its default.
                    results = new ObjectModificationResult[oldResultsLength];
                    // fixedResultsOldIndex holds the caller's index of the last surviving pair
                    // placed, and -1 means none yet, so a gap before the first survivor is filled
                    // as well.
                    int fixedResultsOldIndex = -1;
                    int i;
                    for (i = 0; i < fixedSourcesOldIndeces.Count; i++)
                    {
                        int fixedSourcesOldIndex = fixedSourcesOldIndeces[i];
                        // There is a gap between the previous surviving index and this one, so the
                        // pairs in between were dropped and need IsVirtualContainer placeholders.
                        if (fixedSourcesOldIndex != fixedResultsOldIndex + 1)
                        {
                            for (int k = fixedResultsOldIndex + 1; k < fixedSourcesOldIndex; k++)
                            {
                                results[k].PropertyResults = new PropertyResult[oldSourceParentObjectTagsLength];
                                for (int l = 0; l < results[k].PropertyResults.Length; l++)
                                {
                                    results[k].PropertyResults[l] = PropertyResult.IsVirtualContainer;
                                }
                            }
                        }

                        // Surviving result i goes to its original index, so the survivors keep
                        // their order.
                        results[fixedSourcesOldIndex] = resultsNonFixed[i];
                        fixedResultsOldIndex = fixedSourcesOldIndex;
                    }
                    // Pairs after the last survivor are filled here. When every pair was dropped
                    // the loop above does nothing, fixedResultsOldIndex stays -1 and this loop
                    // fills all results, so resultsNonFixed is never read while null.
                    for (i = fixedResultsOldIndex + 1; i < results.Length; i++)
                    {
                        results[i].PropertyResults = new PropertyResult[oldSourceParentObjectTagsLength];
                        for (int j = 0; j < results[i].PropertyResults.Length; j++)
                        {
                            results[i].PropertyResults[j] = PropertyResult.IsVirtualContainer;
                        }
                    }
                }
                else
                {
                    // With no drops, results line up one-to-one with the caller's pairs, whether
                    // redirected or not.
                    results = resultsNonFixed;
                }

                // event generation
                if(_EventsManager.GenerateEvents && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Events are built only when both the events manager and the queue manager ask
                    // for them. The parallel lists hold one entry per moved child, and allOids
                    // collects every distinct parent and child so that categories come from a
                    // single lookup.
                    List<OID> sourceParentOids = new List<OID>();
                    List<OID> destinationParentOids = new List<OID>();
                    List<TPropertyTag> sourceParentTags = new List<TPropertyTag>();
                    List<TPropertyTag> destinationParentTags = new List<TPropertyTag>();
                    List<OID> childOids = new List<OID>();
                    Dictionary<OID, object> allOids = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                    List<int> newResultIndeces = new List<int>();
                    // resultsNonFixed is null when every pair was dropped, and then no event is
                    // produced.
                    for (int i = 0; resultsNonFixed != null && i < resultsNonFixed.Length; i++)
                    {
                        // A pair whose ObjectResult is not NoError raises no events at all.
                        // Property result j is matched with child j of the same pair.
                        if (resultsNonFixed[i].ObjectResult == ObjectResult.NoError)
                        {
                            for (int j = 0; j < resultsNonFixed[i].PropertyResults.Length; j++)
                            {
                                // Any property result at or above NoError counts as moved. One
                                // event pair is built for each moved child, not for each parent
                                // pair.
                                if (resultsNonFixed[i].PropertyResults[j] >= PropertyResult.NoError)
                                {
                                    // These indices refer to the arrays after the dropping step,
                                    // as resultsNonFixed does, so dropped pairs raise no events.
                                    sourceParentOids.Add(sourceParentObjects[i]);
                                    // sourceParentObjects now holds the redirected sources, so an
                                    // event's source parent is the filter's SourceOID wherever one
                                    // was found, not the parent the caller passed.
                                    destinationParentOids.Add(destinationParentObjects[i]);
                                    sourceParentTags.Add(sourceContainerTags[i]);
                                    destinationParentTags.Add(destinationContainerTags[i]);
                                    childOids.Add(objectsToMoveArray[i][j]);
                                    allOids[sourceParentObjects[i]] = null;
                                    allOids[destinationParentObjects[i]] = null;
                                    allOids[objectsToMoveArray[i][j]] = null;
                                    newResultIndeces.Add(i);
                                }
                            }
                        }
                    }

                    if (sourceParentOids.Count != 0)
                    {
                        // Every OID used as a key below was added to allOids, and the lookups
                        // index the returned dictionary directly.
                        Dictionary<OID, OID> allObjectsCategories = _AccessManager.MakeObjectIDToCategoryOIDDictionary(allOids);

                        List<_Event> events = new List<_Event>(destinationParentOids.Count);
                        List<OID> eventAffectedObjectOids = new List<OID>(destinationParentOids.Count);
                        // res x 2
                        _Event evForTo = default(_Event);
                        // The two event templates share the author, acting author and session
                        // fields, which are set once. Each loop pass overwrites only the
                        // ChildMoved payload before adding, so the queue gets two events per moved
                        // child: one built with SetaChildMovedFrom and one with SetaChildMovedTo.
                        _Event evForFrom = default(_Event);
                        evForFrom.AuthorInfo.AgentId = evForTo.AuthorInfo.AgentId = _AccessManager.RoleManager.ActAsUserOID;
                        evForFrom.ActingAuthorInfo.AgentId = evForTo.ActingAuthorInfo.AgentId = _AccessManager.RoleManager.ActingUserOID;
                        evForFrom.AuthorSessionID = evForTo.AuthorSessionID = _USID;
                        ChildMoved evChildMovedInForTo = default(ChildMoved);
                        for (int i = 0; i < destinationParentOids.Count; i++)
                        {
                            evChildMovedInForTo.SourceParentObjectId = sourceParentOids[i];
                            // SetNullableCategoryOID writes the category found for the OID into
                            // the event field through the ref parameter.
                            Converters.OID.SetNullableCategoryOID(ref evChildMovedInForTo.SourceParentObjectCategory, allObjectsCategories[evChildMovedInForTo.SourceParentObjectId]);
                            evChildMovedInForTo.DestinationParentObjectId = destinationParentOids[i];
                            Converters.OID.SetNullableCategoryOID(ref evChildMovedInForTo.DestinationParentObjectCategory, allObjectsCategories[evChildMovedInForTo.DestinationParentObjectId]);
                            evChildMovedInForTo.OldParentContainerPropertyTag = sourceParentTags[i];
                            evChildMovedInForTo.NewParentContainerPropertyTag = destinationParentTags[i];
                            evChildMovedInForTo.ObjectId = childOids[i];
                            Converters.OID.SetNullableCategoryOID(ref evChildMovedInForTo.ObjectCategory, allObjectsCategories[evChildMovedInForTo.ObjectId]);
                            
                            evForTo.Info.SetaChildMovedFrom(evChildMovedInForTo);
                            events.Add(evForTo);
                            eventAffectedObjectOids.Add(evChildMovedInForTo.SourceParentObjectId);

                            evForFrom.Info.SetaChildMovedTo(evChildMovedInForTo);
                            events.Add(evForFrom);
                            eventAffectedObjectOids.Add(evChildMovedInForTo.DestinationParentObjectId);
                        }
                        // The events are queued while the write lock is still held, before the
                        // transaction is committed.
                        _EventsQueueManager.Send(events);
                    }
                }

                // ret
                locker.CommitTransaction();
                // The returned array has the caller's pair count and order, with
                // IsVirtualContainer placeholders where pairs were dropped.
                return results;
            }
        }

        /// <summary>
        /// Changes the OIDs.
        /// </summary>
        /// <param name="oldObjectOIDs">The old object OIDs.</param>
        /// <param name="newObjectOIDs">The new object OIDs.</param>
        /// <returns>Results.</returns>
        public ObjectResult[] ChangeOIDs(OID[] oldObjectOIDs, OID[] newObjectOIDs)
        {
            // Validation, the rename and event queueing run under one write lock that is committed
            // at the end. The two arrays are used as parallel: newObjectOIDs[i] replaces
            // oldObjectOIDs[i].
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                // The ChangeOID right is checked for every OID passed, groups and users included,
                // before any is filtered out, and an empty tag array is given as the property
                // tags.
                _AccessManager.ValidateModification(ContextActionEnum.ChangeOID, oldObjectOIDs, new TPropertyTag[0][]);
                ObjectResult[] results = new ObjectResult[oldObjectOIDs.Length];

                List<OID> fixedOldOids = new List<OID>(oldObjectOIDs.Length);
                List<OID> fixedNewOids = new List<OID>(oldObjectOIDs.Length);
                // fixedResultIndexesInOldDimensions maps each kept position back to the caller's
                // index, so that connection results can be scattered into the full-length array.
                // Example: with a user at index 0 and objects at 1 and 2, the map is {1, 2} and
                // newResults[0] lands in results[1].
                List<int> fixedResultIndexesInOldDimensions = new List<int>(oldObjectOIDs.Length);
                for (int i = 0; i < oldObjectOIDs.Length; i++)
                {
                    // Groups and users never get their OID changed. They are marked AccessDenied and are
                    // left out of the batch sent to the connection.
                    if (!_AccessManager.IsGroupOrUser(oldObjectOIDs[i]))
                    {
                        fixedOldOids.Add(oldObjectOIDs[i]);
                        fixedNewOids.Add(newObjectOIDs[i]);
                        fixedResultIndexesInOldDimensions.Add(i);
                    }
                    else
                    {
                        results[i] = ObjectResult.AccessDenied;
                    }
                }

                int oldResultsLength = oldObjectOIDs.Length;
                // The arrays are replaced only when something was filtered out, and the caller's
                // own arrays stay unchanged.
                if (fixedOldOids.Count != oldObjectOIDs.Length)
                {
                    oldObjectOIDs = fixedOldOids.ToArray();
                    newObjectOIDs = fixedNewOids.ToArray();
                }

                // If every OID was a group or user, the connection is not called, no events are
                // raised and every result is AccessDenied.
                if (oldObjectOIDs.Length != 0)
                {

                    // The connection receives only the kept OIDs, and its results are read in the
                    // order of those OIDs.
                    ObjectResult[] newResults = locker.Connection.ChangeObjectOIDs(oldObjectOIDs, newObjectOIDs);
                    if (oldResultsLength != oldObjectOIDs.Length)
                    {
                        for (int i = 0; i < newResults.Length; i++)
                        {
                            results[fixedResultIndexesInOldDimensions[i]] = newResults[i];
                        }
                    }
                    else
                    {
                        // Nothing was filtered, so the connection's results are returned as they
                        // are.
                        results = newResults;
                    }

                    // event generation
                    if (_EventsManager.GenerateEvents && _EventsQueueManager.NeedGenerateEvents)
                    {
                        // Categories are looked up for the old OIDs, which are also the ids named
                        // in the events.
                        Dictionary<OID, OID> allObjectCategories = _AccessManager.MakeObjectIDToCategoryOIDDictionary(new IList<OID>[] { oldObjectOIDs });
                        List<_Event> events = new List<_Event>(oldObjectOIDs.Length);
                        List<OID> eventAffectedObjectOids = new List<OID>(events.Count);
                        _Event ev = default(_Event);
                        ev.AuthorInfo.AgentId = _AccessManager.RoleManager.ActAsUserOID;
                        ev.ActingAuthorInfo.AgentId = _AccessManager.RoleManager.ActingUserOID;
                        ev.AuthorSessionID = _USID;
                        ObjectModified evObjectModified = default(ObjectModified);
                        // One ObjectModified event is built for each OID sent to the connection.
                        // It is tagged ePropertiesSet, names the ObjectOID property and carries
                        // the new OID as the affected property value.
                        for (int i = 0; i < oldObjectOIDs.Length; i++)
                        {
                            evObjectModified.ObjectId = oldObjectOIDs[i];
                            Converters.OID.SetNullableCategoryOID(ref evObjectModified.ObjectCategory, allObjectCategories[evObjectModified.ObjectId]); 
                            evObjectModified.ModificationInfo = ObjectModificationInfo.ePropertiesSet;
                            evObjectModified.ObjectPropertyTags = new TPropertyTag[] { PropertyTags.ObjectOID };
                            evObjectModified.OldAffectedPropertyValues = new ObjectProperty[] {
                                ObjectPropertyBuilder.Create(newObjectOIDs[i], PropertyTags.ObjectOID)
                            };
                            ev.Info.SetaObjectModified(evObjectModified);
                            events.Add(ev);
                            eventAffectedObjectOids.Add(oldObjectOIDs[i]);
                        }
                        _EventsQueueManager.Send(events);
                    }

                    // force categories invalidation
                    if (_CategoriesController != null)
                    {
                        // The categories controller is optional, and when present it receives the
                        // renamed old OIDs for cache invalidation.
                        _CategoriesController.ForceInvalidateAllCachesIfAnyObjectBelongsToDataSchema(oldObjectOIDs);
                    }
                }

                locker.CommitTransaction();
                return results;
            }
        }

        /// <summary>
        /// Validates that there are no containers tags among the objects specified.
        /// </summary>
        /// <param name="objectIDs">The object I ds.</param>
        /// <param name="containerTags">The container tags.</param>
        private void _ValidateNotVirtualContainers(OID[] objectIDs, TPropertyTag[][] containerTags)
        {
            bool[][] containerTagsAreVirtual;
            // AreVirtualContainers returns one flag per tag of each object and a second flag array
            // through the out parameter. A null row in the returned array skips that object.
            bool[][] result = _VirtualContainersManager.AreVirtualContainers(objectIDs, containerTags, out containerTagsAreVirtual);
            for (int i = 0; i < result.Length; i++)
            {
                bool[] resultPart = result[i];
                if (resultPart != null)
                {
                    for (int j = 0; j < resultPart.Length; j++)
                    {
                        // The check fails on the first object and tag whose returned flag is set
                        // while the matching out flag is clear, and the message names that object
                        // and tag.
                        if (resultPart[j] && !(containerTagsAreVirtual[i][j]))
                        {
                            throw new ArgumentException(
                                String.Format(Resource.ObjectIsVirtualContainer,
                                    Converters.OID.ToString(objectIDs[i]), Converters.PropertyTag.ToInt32(containerTags[i][j])));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the container tag. Throws an exception on error.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="argumentName">Name of the argument.</param>
        private void _ValidateContainerTag(TPropertyTag tag, string argumentName)
        {
            // Single-tag form: it throws when IsContainerTag rejects the tag and names the
            // argument in the message.
            if (!Converters.PropertyTag.IsContainerTag(tag))
            {
                throw new ArgumentException(String.Format(Resource.NotReferenceTagType, argumentName));
            }
        }

        /// <summary>
        /// Validates the container tags. Throws an exception on error.
        /// </summary>
        /// <param name="tags">The tags.</param>
        /// <param name="argumentName">Name of the argument.</param>
        private void _ValidateContainerTags(TPropertyTag[] tags, string argumentName)
        {
            // A null array passes without error, and otherwise every tag must be a container tag.
            // MoveChildren rejects null arrays before calling this.
            if (tags != null && !Converters.PropertyTag.AreContainerTags(tags))
            {
                throw new ArgumentException(String.Format(Resource.NotReferenceTagType, argumentName));
            }
        }

        /// <summary>
        /// Validates the container tags. Throws an exception on error.
        /// </summary>
        /// <param name="tags">The tags.</param>
        /// <param name="argumentName">Name of the argument.</param>
        private void _ValidateContainerTags(TPropertyTag[][] tags, string argumentName)
        {
            // The jagged-array overload applies the same rule to every row through
            // AreContainerTags, and a null outer array also passes.
            if (tags != null && !Converters.PropertyTag.AreContainerTags(tags))
            {
                throw new ArgumentException(String.Format(Resource.NotReferenceTagType, argumentName));
            }
        }

        #endregion

        #region IObjectDataManagerInternal Members

        #region IObjectDataManager Members

        /// <summary>
        /// Gets the logging manager.
        /// </summary>
        /// <value>The logging manager.</value>
        public Logging.IManager LoggingManager
        {
            get { return _LoggingManager; }
        }

        #region Display strings

        /// <summary>
        /// Gets the display string for the specified object
        /// </summary>
        /// <param name="oid">The oid.</param>
        /// <returns>
        /// Display string
        /// </returns>
        public string GetObjectDisplayString(OID oid)
        {
            // The single OID reaches the params array as a one-element array, and the first entry
            // is returned. That entry is null if no category result covered the OID.
            return GetObjectDisplayStrings(oid)[0];
        }

        /// <summary>
        /// Gets the display strings.
        /// </summary>
        /// <param name="oids">The oids.</param>
        /// <returns>
        /// Array of display strings
        /// </returns>
        public string[] GetObjectDisplayStrings(params OID[] oids)
        {
            // Fields.None requests only the display attribute, and the null callback skips the
            // per-index reporting.
            return _GetObjectDisplayStringsAndCategoryDescriptions(oids, CategoryDescription.Fields.None, null);
        }

        /// <summary>
        /// Gets the display strings and descriptions.
        /// </summary>
        /// <param name="oids">The oids.</param>
        /// <param name="categoryDescriptionFields">The category description fields.</param>
        /// <param name="getObjectDisplayStringsAndCategoryDescriptionsDelegate">The get object display strings and category descriptions delegate.</param>
        /// <returns></returns>
        private string[] _GetObjectDisplayStringsAndCategoryDescriptions(OID[] oids, CategoryDescription.Fields categoryDescriptionFields, GetObjectDisplayStringsAndCategoryDescriptionsDelegate getObjectDisplayStringsAndCategoryDescriptionsDelegate)
        {
            // state
            if(oids == null)
            {
                throw new ArgumentNullException("oids");
            }

            // data
            int numOids = oids.Length;
            string[] displayStrings = new string[numOids];
            // positions maps each distinct OID to every index where it occurs, so each such index
            // receives the string. Example: oids [A, B, A] give A -> {0, 2} and B -> {1}.
            Dictionary<OID, List<int>> positions = new Dictionary<OID, List<int>>(numOids, Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < numOids; i++)
            {
                OID oid = oids[i];
                List<int> list;
                if (!positions.TryGetValue(oid, out list))
                {
                    list = new List<int>();
                    positions.Add(oid, list);
                }
                list.Add(i);
            }

            // process
            using (new TransactionLocker(_UserConnection, LockType.Read))
            {
                // The display attribute OID is always requested, plus any fields the caller adds,
                // and the attribute description needs only its Tag. Results come grouped by
                // category, each group listing the OIDs it covers.
                CategoryDescriptionForObjects[] resultArray = CategoriesManager.GetCategoryDescriptionForObjects(oids,
                    CategoryDescription.Fields.DisplayAttributeOID | categoryDescriptionFields,
                    AttributeDescription.Fields.Tag, true);

                foreach (CategoryDescriptionForObjects result in resultArray)
                {
                    TPropertyTag attributeTag;
                    // A missing display attribute, or any exception while reading its tag, is
                    // treated as an empty tag.
                    try
                    {
                        attributeTag = result.CategoryDescription.DisplayAttribute.Tag;
                    }
                    catch
                    {
                        attributeTag = Converters.PropertyTag.Empty;
                    }
                    // Multivalue, binary and empty tags all fall back to the DisplayName property.
                    if (Converters.PropertyTag.IsMultivalue(attributeTag) || attributeTag.Type == DS.ptBinary.ConstVal || Converters.PropertyTag.IsEmpty(attributeTag))
                    {
                        // normal attribute, use ObjectName
                        attributeTag = PropertyTags.DisplayName;
                    }
                    OID[] categoryOids = result.OIDs;
                    // Properties are read in one call per category with a single tag, so
                    // resultProperties[i][0] is the value for categoryOids[i].
                    ObjectProperty[][] resultProperties = GetProperties(categoryOids, new TPropertyTag[] { attributeTag });
                    for (int i = 0; i < categoryOids.Length; i++)
                    {
                        ObjectProperty prop = resultProperties[i][0];
                        string resultString = String.Empty;
                        // A property that came back as an error value, or a formatter exception,
                        // leaves the display string empty instead of failing the batch.
                        if (prop.Value.Discriminator != DS.ptError.ConstVal)
                        {
                            try
                            {
                                resultString = ObjectPropertyFormatter.ToString(prop);
                            }
                            catch { }
                        }

                        // Every caller index for this OID receives the string. The callback, if
                        // given, is invoked once per index with the category description of the
                        // group.
                        foreach (int index in positions[categoryOids[i]])
                        {
                            displayStrings[index] = resultString;

                            if(getObjectDisplayStringsAndCategoryDescriptionsDelegate != null)
                            {
                                getObjectDisplayStringsAndCategoryDescriptionsDelegate(
                                    index, resultString, result.CategoryDescription);
                            }
                        }
                    }
                }
            }
            // Indices whose OID was in no category result keep null.
            return displayStrings;
        }

        /// <summary>
        /// Gets the display string and category display name.
        /// </summary>
        /// <param name="oid">The oid.</param>
        /// <param name="categoryDisplayName">The category display name.</param>
        /// <returns></returns>
        public string GetObjectDisplayStringAndCategoryDisplayName(OID oid, out string categoryDisplayName)
        {
            string[] categoryDisplayNames;
            // The batch form is called with a one-element array, and the first entry of both
            // result arrays is unpacked.
            string displayString = GetObjectDisplayStringsAndCategoryDisplayNames(new OID[] { oid }, out categoryDisplayNames)[0];
            categoryDisplayName = categoryDisplayNames[0];
            return displayString;
        }

        /// <summary>
        /// Gets the display strings and category display names.
        /// </summary>
        /// <param name="oids">The oids.</param>
        /// <param name="categoryDisplayNames">Name of the category display.</param>
        /// <returns></returns>
        public string[] GetObjectDisplayStringsAndCategoryDisplayNames(OID[] oids, out string[] categoryDisplayNames)
        {
            categoryDisplayNames = new string[oids.Length];
            // C# does not let a lambda capture an out parameter, so a local copy of the array
            // reference is captured instead. The lambda fills the same array the caller receives.
            string[] categoryDisplayNames2 = categoryDisplayNames;
            // DisplayName is added to the requested category fields so that the callback can copy
            // categoryDescription.DisplayName into each index.
            return _GetObjectDisplayStringsAndCategoryDescriptions(oids, CategoryDescription.Fields.DisplayName,
                (index, displayName, categoryDescription) => { categoryDisplayNames2[index] = categoryDescription.DisplayName; });
        }
        #endregion

        /// <summary>
        /// Digital signatures manager
        /// </summary>
        /// <value></value>
        public DigitalSignature.IManager DigitalSignatureManager
        {
            // Synchronized locks the instance for the getter, so concurrent first calls create a
            // single manager, and later calls return the cached one.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_DigitalSignatureManager == null)
                {
                    // The controller is taken from the factory only when the manager is first
                    // created. The manager receives the transaction manager, this data manager and
                    // the user session.
                    IDigitalSignatureController dsController = _DigitalSignatureControllerFactory.GetDigitalSignatureController();
                    _DigitalSignatureManager = new DigitalSignature.Manager(_TransactionManager, this, _UserSession, dsController);
                }
                return _DigitalSignatureManager;
            }
        }

        /// <summary>
        /// Gets the <see cref="IViewsManager"/> instance.
        /// </summary>
        /// <value>The views manager.</value>
        public IViewsManager ViewsManager
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                // The views manager is created on first access under the same instance lock and
                // reused afterwards.
                if (_ViewsManager == null)
                    _ViewsManager = new Views.Manager(_UserSession, _SessionFactory);
                return _ViewsManager;
            }
        }
        #endregion  

        #endregion

        #region IObjectDataManagerGetObjectsInContainers Members

        #region IObjectDataManagerRestrictObjects Members


        /// <summary>
        /// Gets the optimized location strings.
        /// For better performance, doesn't check root class or conatiner access rights to intermidiate objects.
        /// </summary>
        /// <returns></returns>
        /// <param name="objectOIDs"></param>
        /// <param name="locationStringDetection"></param>
        public string[] GetObjectLocationStrings(OID[] objectOIDs, LocationStringDetection[] locationStringDetection)
        {
            // A null input gives null and an empty input gives an empty array, both without taking
            // the read lock.
            if (objectOIDs == null)
                return null;
            int n = objectOIDs.Length;
            if (n == 0)
                return new string[0];

            using (new TransactionLocker(_UserConnection, LockType.Read))
            {
                // One builder is created per input OID up front, so BuildObjectLocationStrings can
                // append at each position.
                StringBuilder[] locationStringBuilders = new StringBuilder[objectOIDs.Length];

                for (int i = 0; i < locationStringBuilders.Length; i++)
                {
                    locationStringBuilders[i] = new StringBuilder();
                }

                // allIntermediateObjects starts empty and is handed to the builder together with
                // the builders array.
                Dictionary<OID, object> allIntermediateObjects =
                    new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

                var lsBuilder = new LocationStringBuilder(this);

                // The builder fills locationStringBuilders in place, index-aligned with
                // objectOIDs.
                lsBuilder.BuildObjectLocationStrings(objectOIDs, locationStringDetection, locationStringBuilders, allIntermediateObjects);

                // create ret
                string[] ret = new string[locationStringBuilders.Length];
                for (int j = 0; j < locationStringBuilders.Length; j++)
                {
                    // A builder left null yields a null entry in the result.
                    if (locationStringBuilders[j] != null)
                    {
                        ret[j] = locationStringBuilders[j].ToString();
                    }
                }

                return ret;
            }
        }



        #endregion




        #endregion
    }

}
