/*
 * Works out, for a batch of container links being removed, which objects lose their last link to
 * their ACL parent and must be deleted, and which can instead be moved under another parent that
 * still links them; it then carries out those moves. It also holds per-user and per-group ACL maps
 * that merge either explicitly or by inheritance. Each public ObjectsRemover method first passes
 * every (container, tag, objects) group to _PrepareDeleteCandidates, which records the unlinks,
 * gathers alternative parents and cascades into the children of objects it queues. _PrepareDelete3
 * then rescues candidates that still have a usable parent, and _PrepareDelete2 and _PrepareDelete
 * add ACL copying, reparenting and delete validation. All of this works on state the remover keeps
 * between calls: the ACL parent cache, pending unlinks, parent candidates, the parent-to-children
 * map and the set of objects to remove.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.TemplateLibrary;
using OID = DS.OID;
using PropertyTag = DS.TPropertyTag;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    #region Manager

    internal partial class Manager : MarshalByRefObject, IAccessControlManagerComplex
    {
        #region ObjectsRemover

        private partial class ObjectsRemover
        {
            #region Methods

            /// <summary>
            /// Records that each object in objectToRemoveOIDs is being unlinked from removeFromOID
            /// under containerTag, and decides whether that unlink costs the object its ACL parent.
            /// An object whose ACL parent is removeFromOID and which keeps no other link to that
            /// parent is queued in _ObjectsToRemove, and every other parent still linking it is
            /// stored in _ParentCandidates so it can be reparented later. Queued objects cascade:
            /// their weak-container children are fetched and passed back in with validation off,
            /// sharing processedObjects so each object is judged once per top-level call.
            /// </summary>
            private void _PrepareDeleteCandidates(OID removeFromOID, PropertyTag containerTag, OID[] objectToRemoveOIDs,
                                                         Dictionary<OID, object> processedObjects, bool validateArguments)
            {
                // Holds a transaction lock on the manager's connection for the whole pass,
                // recursive calls included.
                using (new TransactionLocker(_Manager.Connection))
                {
                    // Objects this pass decides to remove; only these have their children cascaded
                    // at the end.
                    List<OID> objectOIDsToRemove = new List<OID>();
                    // ACL parents aligned by index with objectToRemoveOIDs, served from the cache
                    // or fetched in one batch.
                    OID[] objectsToRemoveParents = _GetCachedParents(objectToRemoveOIDs);
                    // Fetched lazily on first need, once per call, for all objects of the call at
                    // once.
                    Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> objectsToParents = null;
                    for (int i = 0; i < objectToRemoveOIDs.Length; i++)
                    {
                        // Objects already judged in this cascade are skipped, which also keeps
                        // cycles through weak containers from recursing without end.
                        if (!processedObjects.ContainsKey(objectToRemoveOIDs[i]))
                        {
                            Dictionary<DS.OID, Dictionary<DS.TPropertyTag, object>> objectParentCandidates;
                            // Because this link is going away, removeFromOID can no longer act as
                            // a candidate parent through containerTag, and its candidate entry is
                            // dropped once no tag remains. If the lookup fails,
                            // objectParentCandidates is null and is created further down only if a
                            // candidate is found.
                            if (_ParentCandidates.TryGetValue(objectToRemoveOIDs[i], out objectParentCandidates))
                            {
                                Dictionary<DS.TPropertyTag, object> dictionary;
                                if (objectParentCandidates.TryGetValue(removeFromOID, out dictionary))
                                {
                                    dictionary.Remove(containerTag);
                                    if (dictionary.Count == 0)
                                        objectParentCandidates.Remove(removeFromOID);
                                }
                            }
                            Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> objectAllParents = null;
                            // With validation on, a requested unlink that does not exist in the
                            // parent set (object not linked from removeFromOID under containerTag)
                            // is ignored entirely. Recursive calls pass false because their links
                            // come straight from the child sets just read.
                            if (validateArguments)
                            {
                                if (objectsToParents == null)
                                    objectsToParents = _CacheObjectsToParents(objectToRemoveOIDs);
                                Dictionary<OID, object> oidDictionary;
                                if (
                                    !objectsToParents.TryGetValue(objectToRemoveOIDs[i], out objectAllParents) ||
                                    !objectAllParents.TryGetValue(containerTag, out oidDictionary) ||
                                    !oidDictionary.ContainsKey(removeFromOID))
                                    continue;
                            }
                            // Get-or-create _ObjectsToObjectsRemoveFrom[object][containerTag];
                            // adding removeFromOID to it marks this exact link as pending, and the
                            // loops below use that mark to leave out links that will not survive.
                            Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> objectsToRemoveFromObjects;
                            if (!_ObjectsToObjectsRemoveFrom.TryGetValue(objectToRemoveOIDs[i],
                                                                         out objectsToRemoveFromObjects))
                            {
                                objectsToRemoveFromObjects = new Dictionary<PropertyTag, Dictionary<OID, object>>(Converters.PropertyTag.EqualityComparer.Instance);
                                _ObjectsToObjectsRemoveFrom.Add(objectToRemoveOIDs[i], objectsToRemoveFromObjects);
                            }
                            Dictionary<DS.OID, object> objectsToRemoveFromObject;
                            if (!objectsToRemoveFromObjects.TryGetValue(containerTag, out objectsToRemoveFromObject))
                            {
                                objectsToRemoveFromObject = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
                                objectsToRemoveFromObjects.Add(containerTag, objectsToRemoveFromObject);
                            }
                            // Unlinking from a parent other than the ACL parent only needs
                            // recording; the ACL parent is unaffected.
                            if (!Converters.OID.Equals(removeFromOID, objectsToRemoveParents[i]))
                                objectsToRemoveFromObject[removeFromOID] = null; //Removing from the other parent more than one
                            else
                            {
                                // objectAllParents is already set when validation ran; otherwise
                                // it is looked up here.
                                if (objectsToParents == null)
                                    objectsToParents = _CacheObjectsToParents(objectToRemoveOIDs);
                                if ((objectAllParents != null) ||
                                    objectsToParents.TryGetValue(objectToRemoveOIDs[i], out objectAllParents))
                                {
                                    // Counts surviving links to the ACL parent; surviving links to
                                    // other parents become candidates instead of being counted.
                                    int numberOfParents = 0;
                                    objectsToRemoveFromObject[removeFromOID] = null;
                                    //Removing parent, need to validate any other parents which will be the remaining parent to the object
                                    foreach (KeyValuePair<DS.TPropertyTag, Dictionary<DS.OID, object>> tagPair in objectAllParents)
                                    {
                                        foreach (KeyValuePair<DS.OID, object> pair in tagPair.Value)
                                        {
                                            // Links from the object to itself are ignored.
                                            if (!Converters.OID.Equals(pair.Key, objectToRemoveOIDs[i]))
                                            {
                                                // Example: object X has ACL parent P, linked through
                                                // tags A and B; unlinking P/A leaves P/B unmarked,
                                                // so numberOfParents becomes 1 and X stays where it
                                                // is.
                                                if (Converters.OID.Equals(pair.Key, objectsToRemoveParents[i]))
                                                {
                                                    Dictionary<DS.OID, object> aclParentDictionary;
                                                    // The ACL parent still counts as a holder only
                                                    // through a link of its own that is not being
                                                    // unlinked, and only if that parent is not itself
                                                    // being removed.
                                                    if (!_ObjectsToRemove.ContainsKey(objectsToRemoveParents[i]) && (!objectsToRemoveFromObjects.TryGetValue(tagPair.Key, out aclParentDictionary) || !aclParentDictionary.ContainsKey(pair.Key)))
                                                        numberOfParents++;
                                                }
                                                else
                                                {
                                                    // A non-ACL parent whose link survives is recorded
                                                    // as _ParentCandidates[object][parent][tag], one
                                                    // entry per tag.
                                                    Dictionary<DS.OID, object> parentDictionary;
                                                    if (!objectsToRemoveFromObjects.TryGetValue(tagPair.Key, out parentDictionary) || !parentDictionary.ContainsKey(pair.Key))
                                                    {
                                                        if (objectParentCandidates == null)
                                                        {
                                                            objectParentCandidates = new Dictionary<OID, Dictionary<PropertyTag, object>>(Converters.OID.EqualityComparer.Instance);
                                                            _ParentCandidates.Add(objectToRemoveOIDs[i], objectParentCandidates);
                                                        }
                                                        Dictionary<DS.TPropertyTag, object> possibleParentDictionary;
                                                        if (!objectParentCandidates.TryGetValue(pair.Key, out possibleParentDictionary))
                                                        {
                                                            possibleParentDictionary = new Dictionary<PropertyTag, object>(Converters.PropertyTag.EqualityComparer.Instance);
                                                            objectParentCandidates.Add(pair.Key, possibleParentDictionary);
                                                        }
                                                        possibleParentDictionary[tagPair.Key] = null;
                                                        objectParentCandidates[pair.Key] = possibleParentDictionary;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Any surviving link to the ACL parent keeps the object in
                                    // place, so its candidates are discarded. With none, the
                                    // object is marked processed and queued for removal, and its
                                    // candidates are kept for _PrepareDelete3 to try.
                                    if (numberOfParents > 0)
                                        _ParentCandidates.Remove(objectToRemoveOIDs[i]);
                                    else
                                    {
                                        processedObjects[objectToRemoveOIDs[i]] = null;
                                        _ObjectsToRemove[objectToRemoveOIDs[i]] = null;
                                        objectOIDsToRemove.Add(objectToRemoveOIDs[i]);
                                    }
                                }
                            }
                        }
                    }
                    // Cascade: every weak-container child of a queued object is treated as being
                    // unlinked from that object, and the children are remembered in
                    // _ParentsToChildren so that a later rescue of the object can rescue them too.
                    if (objectOIDsToRemove.Count > 0)
                    {
                        Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> objectsToChildObject = _CacheObjectsToChildObjects(objectOIDsToRemove);
                        for (int i = 0; i < objectOIDsToRemove.Count; i++)
                        {
                            Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> optionalParentsDictionary;
                            if (objectsToChildObject.TryGetValue(
                                    objectOIDsToRemove[i], out optionalParentsDictionary))
                            {
                                List<DS.OID> childrenList;
                                if (!_ParentsToChildren.TryGetValue(objectOIDsToRemove[i], out childrenList))
                                {
                                    childrenList = new List<OID>();
                                    _ParentsToChildren.Add(objectOIDsToRemove[i], childrenList);
                                }
                                foreach (KeyValuePair<DS.TPropertyTag, Dictionary<DS.OID, object>> dicPair in optionalParentsDictionary)
                                {
                                    // Children under one tag go down in a single recursive call
                                    // with validation off, since these links were just read from
                                    // the connection.
                                    DS.OID[] keys = Sets.GetKeyArray(dicPair.Value);
                                    childrenList.AddRange(keys);
                                    _PrepareDeleteCandidates(objectOIDsToRemove[i], dicPair.Key, keys , processedObjects, false);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the ACL parent of each OID in the same order, filling _ObjectsToACLParents
            /// for any OID not yet cached through one batched _Manager.GetParents call whose result
            /// is read by position. An OID already in the cache is not fetched again, and duplicate
            /// OIDs are harmless because the indexer overwrites.
            /// </summary>
            private DS.OID[] _GetCachedParents(DS.OID[] objectToRemoveOIDs)
            {
                DS.OID[] objectsToRemoveParents = new DS.OID[objectToRemoveOIDs.Length];
                List<DS.OID> missingParentOIDs = new List<OID>();
                for (int i = 0; i < objectToRemoveOIDs.Length; i++)
                {
                    if (!_ObjectsToACLParents.ContainsKey(objectToRemoveOIDs[i]))
                        missingParentOIDs.Add(objectToRemoveOIDs[i]);
                }
                if (missingParentOIDs.Count > 0)
                {
                    OID[] retrievedParents = _Manager.GetParents(missingParentOIDs.ToArray());
                    for (int i = 0; i < missingParentOIDs.Count; i++)
                        _ObjectsToACLParents[missingParentOIDs[i]] = retrievedParents[i];
                }
                for (int i = 0; i < objectToRemoveOIDs.Length; i++)
                    objectsToRemoveParents[i] = _ObjectsToACLParents[objectToRemoveOIDs[i]];
                return objectsToRemoveParents;
            }

            /// <summary>
            /// Reads, under a transaction lock, the children of each given object through the weak
            /// container tags, shaped as object, then tag, then child set.
            /// </summary>
            private Dictionary<OID, Dictionary<PropertyTag, Dictionary<OID, object>>> _CacheObjectsToChildObjects(List<OID> objectToDelete)
            {
                using (TransactionLocker locker = new TransactionLocker(_Manager.Connection))
                {
                    return locker.Connection.GetChildObjectsSet(objectToDelete.ToArray(), Validator.WeakContainerTags, false);
                }
            }

            /// <summary>
            /// Reads, under a transaction lock, the parents of each given object through the weak
            /// container tags, shaped as object, then tag, then parent set.
            /// </summary>
            private Dictionary<OID, Dictionary<PropertyTag, Dictionary<OID, object>>> _CacheObjectsToParents(OID[] objectToRemoveOIDs)
            {
                using (TransactionLocker locker = new TransactionLocker(_Manager.Connection))
                {
                    return locker.Connection.GetParentObjectsSet(objectToRemoveOIDs, Validator.WeakContainerTags, false);
                }
            }

            /// <summary>
            /// Resolves _ParentCandidates: each candidate object takes the first candidate parent
            /// that is specified and not itself being removed, producing aligned lists of child,
            /// old ACL parent and new parent. A rescued object leaves _ObjectsToRemove together
            /// with every descendant recorded in _ParentsToChildren, and an object with no usable
            /// parent is put into _ObjectsToRemove. Returns the live _ObjectsToRemove, or null when
            /// it is empty.
            /// </summary>
            private Dictionary<DS.OID, object> _PrepareDelete3(out List<OID> childOIDs, out List<OID> oldParentOIDs, out List<OID> newParentOIDs)
            {
                childOIDs = new List<OID>();
                oldParentOIDs = new List<OID>();
                newParentOIDs = new List<OID>();
                Dictionary<DS.OID, Dictionary<DS.OID, Dictionary<DS.TPropertyTag, object>>>.Enumerator objectEnumerator =
                    _ParentCandidates.GetEnumerator();
                while (objectEnumerator.MoveNext())
                {
                    KeyValuePair<OID, Dictionary<OID, Dictionary<PropertyTag, object>>> candidateKeyPair = objectEnumerator.Current;
                    // Entries with an unspecified key are skipped and stay in _ParentCandidates.
                    if (candidateKeyPair.Key.IsUnspecified()) continue;
                    bool foundParent = false;
                    // Which candidate wins depends on dictionary enumeration order; only the first
                    // usable one is taken.
                    foreach (KeyValuePair<DS.OID, Dictionary<DS.TPropertyTag, object>> pair in candidateKeyPair.Value)
                    {
                        if (_ObjectsToRemove.ContainsKey(pair.Key) || pair.Key.IsUnspecified())
                            continue;
                        foundParent = true;
                        childOIDs.Add(candidateKeyPair.Key);
                        newParentOIDs.Add(pair.Key);
                        // The old parent comes from the ACL parent cache, which
                        // _PrepareDeleteCandidates filled for every object it put into
                        // _ParentCandidates.
                        oldParentOIDs.Add(_ObjectsToACLParents[candidateKeyPair.Key]);
                        break;
                    }
                    if (foundParent)
                    {
                        // Rescuing the object also rescues its cascaded descendants, since they
                        // were queued only because of it.
                        _ObjectsToRemove.Remove(candidateKeyPair.Key);
                        Dictionary<DS.OID, object> children = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                        _RemoveAllChildrenFromObjectsToRemove(new[] { candidateKeyPair.Key }, children);
                        // Removing from _ParentCandidates invalidates the enumerator, so the scan
                        // restarts from the beginning; each restart follows a removal, so the loop
                        // ends.
                        _ParentCandidates.Remove(candidateKeyPair.Key);
                        // The restart also revisits candidates that failed before. Example: A's
                        // only candidate is B, B is being removed, and B has a surviving candidate
                        // C; if A is seen first it fails, then B is rescued and leaves
                        // _ObjectsToRemove, and the restarted scan gives A parent B.
                        objectEnumerator = _ParentCandidates.GetEnumerator();
                    }
                    else
                        _ObjectsToRemove[candidateKeyPair.Key] = null;
                }
                return _ObjectsToRemove.Count == 0 ? null : _ObjectsToRemove;
            }

            /// <summary>
            /// Runs _PrepareDelete3 and applies its reparentings: it calls CopyObjectACLs with the
            /// old parents and children, then, under a write lock, sets the new parent for each
            /// pair whose child and parent both still exist. Returns the objects left to remove, or
            /// null.
            /// </summary>
            private Dictionary<DS.OID, object> _PrepareDelete2(OID[] objectOIDsToDelete, bool isDeleteObject)
            {
                List<OID> childOIDs;
                List<OID> oldParentOIDs;
                List<OID> newParentOIDs;
                _PrepareDelete3(out childOIDs, out oldParentOIDs, out newParentOIDs);
                if (childOIDs.Count != 0)
                {
                    // When nothing is being removed and this is an object delete, only
                    // reparentings whose old ACL parent is in objectOIDsToDelete are kept, grouped
                    // in that array's order and in found order within a group. Example: old
                    // parents [P, Q, P] with objectOIDsToDelete [P] keeps entries 0 and 2.
                    if ((_ObjectsToRemove.Count == 0) & isDeleteObject)
                    {
                        // Maps each old parent to the positions it holds in the three aligned
                        // lists.
                        Dictionary<DS.OID, List<int>> indexLists = new Dictionary<OID, List<int>>(Converters.OID.EqualityComparer.Instance);
                        for (int i = 0; i < oldParentOIDs.Count; i++)
                        {
                            List<int> indexList;
                            if (!indexLists.TryGetValue(oldParentOIDs[i], out indexList))
                            {
                                indexList = new List<int>();
                                indexLists.Add(oldParentOIDs[i], indexList);
                            }
                            indexList.Add(i);
                        }
                        List<OID> fixedChildOIDs = new List<OID>();
                        List<OID> fixedOldParentOIDs = new List<OID>();
                        List<OID> fixedNewParentOIDs = new List<OID>();
                        for (int i = 0; i < objectOIDsToDelete.Length; i++)
                        {
                            List<int> indexList;
                            if (indexLists.TryGetValue(objectOIDsToDelete[i], out indexList))
                            {
                                for (int j = 0; j < indexList.Count; j++)
                                {
                                    fixedChildOIDs.Add(childOIDs[indexList[j]]);
                                    fixedOldParentOIDs.Add(oldParentOIDs[indexList[j]]);
                                    fixedNewParentOIDs.Add(newParentOIDs[indexList[j]]);
                                }
                            }
                        }
                        childOIDs.Clear();
                        oldParentOIDs.Clear();
                        newParentOIDs.Clear();
                        childOIDs = fixedChildOIDs;
                        oldParentOIDs = fixedOldParentOIDs;
                        newParentOIDs = fixedNewParentOIDs;
                    }
                    OID[] tmpChildOIDs = childOIDs.ToArray();
                    // Called with old parents and children as position-aligned arrays, before any
                    // parent is changed.
                    _Manager.CopyObjectACLs(oldParentOIDs.ToArray(), tmpChildOIDs, true);
                    using (TransactionLocker locker = new TransactionLocker(_Manager.Connection, LockType.Write))
                    {
                        List<OID> dataAccesChildOIDs = new List<OID>();
                        List<OID> dataAccesNewParentOIDs = new List<OID>();
                        // Existence flags are read per position, so childExists[i] and
                        // parentExists[i] describe the same pair; a pair is dropped if either
                        // object no longer exists.
                        bool[] childExists = locker.Connection.GetObjectsExistance(tmpChildOIDs);
                        bool[] parentExists = locker.Connection.GetObjectsExistance(newParentOIDs.ToArray());
                        for (int i = 0; i < tmpChildOIDs.Length; i++)
                        {
                            if (childExists[i] && parentExists[i])
                            {
                                dataAccesChildOIDs.Add(tmpChildOIDs[i]);
                                dataAccesNewParentOIDs.Add(newParentOIDs[i]);
                            }
                        }
                        // SetParents is skipped when no pair survives.
                        if (dataAccesChildOIDs.Count != 0)
                            _Manager.SetParents(dataAccesChildOIDs.ToArray(), dataAccesNewParentOIDs.ToArray());

                    }
                }
                return _ObjectsToRemove.Count == 0 ? null : _ObjectsToRemove;
            }

            /// <summary>
            /// Depth-first walk over _ParentsToChildren from parentOIDs that takes every recorded
            /// descendant out of _ObjectsToRemove. processedObjects holds each visited parent, so
            /// shared children and cycles are walked once. The starting parents themselves are not
            /// taken out of _ObjectsToRemove here.
            /// </summary>
            private void _RemoveAllChildrenFromObjectsToRemove(IList<DS.OID> parentOIDs, Dictionary<DS.OID, object> processedObjects)
            {
                for (int i = 0; i < parentOIDs.Count; i++)
                {
                    if (!processedObjects.ContainsKey(parentOIDs[i]))
                    {
                        processedObjects.Add(parentOIDs[i], null);
                        List<DS.OID> childList;
                        if (_ParentsToChildren.TryGetValue(parentOIDs[i], out childList))
                        {
                            for (int j = 0; j < childList.Count; j++)
                                _ObjectsToRemove.Remove(childList[j]);
                            _RemoveAllChildrenFromObjectsToRemove(childList, processedObjects);
                        }
                    }
                }
            }

            /// <summary>
            /// Applies _PrepareDelete2, so reparenting runs first, and when objects remain to be
            /// removed validates their deletion and returns their OIDs; returns null when none
            /// remain. _SkipAccessRightsValidation true selects ValidateDeleteObjectsACL, and false
            /// selects ValidateDeleteObjects.
            /// </summary>
            private DS.OID[] _PrepareDelete(OID[] objectOIDsToDelete, bool isDeleteObject)
            {
                if (_PrepareDelete2(objectOIDsToDelete, isDeleteObject) == null)
                    return null;
                DS.OID[] allOIDsToRemove = Sets.GetKeyArray(_ObjectsToRemove);
                if (_SkipAccessRightsValidation)
                    _Manager.ValidateDeleteObjectsACL(allOIDsToRemove);
                else
                    _Manager.ValidateDeleteObjects(allOIDsToRemove);
                return allOIDsToRemove;
            }
            #endregion Methods

            #region Public Methods

            /// <summary>
            /// objectOIDs[i] is a container, containerTags[i][j] one of its properties and
            /// objectOIDsToRemove[i][j] the objects unlinked from it there, read in step. Each
            /// group gets a fresh processed set, so an object can be judged again in a later group.
            /// Passes isDeleteObject false, so no reparenting is filtered out.
            /// </summary>
            public OID[] DeleteReferences(OID[] objectOIDs, PropertyTag[][] containerTags, OID[][][] objectOIDsToRemove)
            {
                for (int i = 0; i < objectOIDs.Length; i++)
                {
                    for (int j = 0; j < containerTags[i].Length; j++)
                        _PrepareDeleteCandidates(objectOIDs[i], containerTags[i][j], objectOIDsToRemove[i][j], new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance), true);
                }
                return _PrepareDelete(objectOIDs, false);
            }

            /// <summary>
            /// children maps each container to its properties and the objects unlinked from each.
            /// With isDeleteObject true and nothing left to remove, only reparentings away from
            /// these containers are carried out.
            /// </summary>
            public OID[] Delete(Dictionary<DS.OID, System.Collections.Generic.Dictionary<DS.TPropertyTag, List<DS.OID>>> children, bool isDeleteObject)
            {
                // The containers serve as objectOIDsToDelete for the reparenting filter in
                // _PrepareDelete2.
                OID[] arrayOfParents = Sets.GetKeyArray(children);
                foreach (KeyValuePair<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> pair in children)
                {
                    foreach (KeyValuePair<DS.TPropertyTag, List<DS.OID>> containerPair in pair.Value)
                        _PrepareDeleteCandidates(pair.Key, containerPair.Key, containerPair.Value.ToArray(), new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance), true);
                }
                return _PrepareDelete(arrayOfParents, isDeleteObject);
            }

            /// <summary>
            /// Same preparation as Delete but without delete validation; reparentings are still
            /// applied. Returns each object left to remove mapped to its cached ACL parent, or null
            /// when none remain.
            /// </summary>
            public Dictionary<OID, OID> DeleteReferencesBeforeWrite(Dictionary<DS.OID, System.Collections.Generic.Dictionary<DS.TPropertyTag, List<DS.OID>>> children)
            {
                OID[] arrayOfParents = Sets.GetKeyArray(children);
                foreach (KeyValuePair<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> pair in children)
                {
                    foreach (KeyValuePair<DS.TPropertyTag, List<DS.OID>> containerPair in pair.Value)
                        _PrepareDeleteCandidates(pair.Key, containerPair.Key, containerPair.Value.ToArray(), new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance), true);
                }
                Dictionary<DS.OID, object> objectsToRemove = _PrepareDelete2(arrayOfParents, false);
                if (objectsToRemove == null)
                    return null;
                Dictionary<DS.OID, DS.OID> objectParents = new Dictionary<OID, OID>(objectsToRemove.Count, Converters.OID.EqualityComparer.Instance);
                foreach (KeyValuePair<DS.OID, object> pair in objectsToRemove)
                    objectParents[pair.Key] = _ObjectsToACLParents[pair.Key];
                return objectParents;
            }

            /// <summary>
            /// Records the unlinks and resolves parent candidates, but copies no ACLs and sets no
            /// parents; the reparenting lists are discarded. The three arrays are read in step by
            /// index. Returns the live _ObjectsToRemove, or null when it is empty.
            /// </summary>
            public Dictionary<DS.OID, object> MoveReferences(OID[] sourceParentObjects, PropertyTag[] sourceContainerTags, OID[][] objectsToMoveArray)
            {
                for (int i = 0; i < sourceParentObjects.Length; i++)
                    _PrepareDeleteCandidates(sourceParentObjects[i], sourceContainerTags[i], objectsToMoveArray[i], new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance), true);
                List<OID> childOIDs;
                List<OID> oldParentOIDs;
                List<OID> newParentOIDs;
                return _PrepareDelete3(out childOIDs, out oldParentOIDs, out newParentOIDs);
            }
            #endregion Public Methods
        }
        #endregion ObjectsRemover

        #region ParentAndChild

        /// <summary>
        /// Value triple for one link: the parent object, the container property on it, and the
        /// child object.
        /// </summary>
        private struct ParentAndChild
        {
            #region Attributes

            public DS.OID ParentOID;
            public PropertyTag ContainerTag;
            public DS.OID ChildOID;

            #endregion Attributes


            public ParentAndChild(OID parentOID, PropertyTag containerTag, OID childOID)
            {
                ParentOID = parentOID;
                ContainerTag = containerTag;
                ChildOID = childOID;
            }
        }

        #endregion ParentAndChild
    }
    #endregion Manager

    #region ActorsACLs
    /// <summary>
    /// Holds ACLs keyed by actor OID, with users and groups in separate maps that both use the OID
    /// equality comparer. Another set is merged in either as inherited or as explicit entries: an
    /// actor already present gets InternalACL's matching merge, and a new actor gets a new
    /// InternalACL built from the other set's entry.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
    internal class ActorsACLs
    {
        #region Attributes

        public Dictionary<DS.OID, InternalACL> UserACLs;
        public Dictionary<DS.OID, InternalACL> GroupACLs;

        #endregion Attributes

        #region ActorsACLs()

        public ActorsACLs()
        {
            UserACLs = new Dictionary<DS.OID, InternalACL>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            GroupACLs = new Dictionary<DS.OID, InternalACL>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        }
        #endregion ActorsACLs()

        #region ActorsACLs(ActorsACLs other)

        /// <summary>
        /// Starts from empty maps and merges other in explicitly, so each entry is a new
        /// InternalACL built from the entry in other.
        /// </summary>
        public ActorsACLs(ActorsACLs other)
            : this()
        {
            AddExplicit(other);
        }
        #endregion ActorsACLs(ActorsACLs other)

        #region Clear

        public void Clear()
        {
            UserACLs.Clear();
            GroupACLs.Clear();
        }
        #endregion Clear

        #region AddInherited

        /// <summary>
        /// Merges groups first, then users: an actor already present has the incoming ACL merged
        /// through InternalACL.AddInherited, and an absent one gets a new InternalACL built from
        /// it.
        /// </summary>
        public void AddInherited(ActorsACLs other)
        {
            foreach (KeyValuePair<DS.OID, InternalACL> pair in other.GroupACLs)
            {
                InternalACL currentACL;
                if (GroupACLs.TryGetValue(pair.Key, out currentACL))
                    currentACL.AddInherited(pair.Value);
                else
                    GroupACLs.Add(pair.Key, new InternalACL(pair.Value));
            }
            foreach (KeyValuePair<DS.OID, InternalACL> pair in other.UserACLs)
            {
                InternalACL currentACL;
                if (UserACLs.TryGetValue(pair.Key, out currentACL))
                    currentACL.AddInherited(pair.Value);
                else
                    UserACLs.Add(pair.Key, new InternalACL(pair.Value));
            }
        }
        #endregion AddInherited

        #region AddExplicit

        /// <summary>
        /// Same merge as AddInherited but through InternalACL.AddExplicit for actors already
        /// present; new actors are built with the same constructor in both methods.
        /// </summary>
        public void AddExplicit(ActorsACLs other)
        {
            foreach (KeyValuePair<DS.OID, InternalACL> pair in other.GroupACLs)
            {
                InternalACL currentACL;
                if (GroupACLs.TryGetValue(pair.Key, out currentACL))
                    currentACL.AddExplicit(pair.Value);
                else
                    GroupACLs.Add(pair.Key, new InternalACL(pair.Value));
            }
            foreach (KeyValuePair<DS.OID, InternalACL> pair in other.UserACLs)
            {
                InternalACL currentACL;
                if (UserACLs.TryGetValue(pair.Key, out currentACL))
                    currentACL.AddExplicit(pair.Value);
                else
                    UserACLs.Add(pair.Key, new InternalACL(pair.Value));
            }
        }
        #endregion AddExplicit
    }
    #endregion ActorsACLs
}
