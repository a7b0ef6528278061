/*
 * Writes property values for a batch of objects inside one write-locked transaction. When existing
 * objects are updated, it also keeps object references, parent links, ACLs and change events
 * consistent with the write. That tracked path reads the stored values of reference-typed
 * properties, and of every property when events are due. It checks add-reference and
 * remove-reference permissions, hands dropped references to ObjectsRemover, validates locks,
 * clears emptied multi-valued references and then writes. Afterwards it turns old/new differences
 * into modified, child-added and child-deleted events, re-parents orphan candidates that the same
 * batch references again, and can delete the rest; otherwise it only validates locks and writes.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using System;
    using System.Collections.Generic;

    internal partial class Manager : MarshalByRefObject, IAccessControlManagerComplex, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager, IAccessControlManagerInternal, IDisposable, IUserManagmentFactory, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManagerFactory
    {
        /// <summary>
        /// Returns the per-object results of the database write. objectOIDs and userProperties are
        /// parallel, so userProperties[i] holds the values for objectOIDs[i], and every tracking
        /// loop skips a null row. The event bookkeeping depends on tracked properties keeping the
        /// order in which they are collected below.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult[] _DoWriteObjectProperties(DS.OID[] objectOIDs, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty[][] userProperties, bool createObjectIfNotExist, bool checkLocks)
        {
            // Tag types and value discriminators are both compared with these constants; the null
            // type marks a placeholder old value, and the error constant is stored into each such
            // placeholder.
            const short oidPropertyType = 3840;
            const short multiValuedOidPropertyType = 7936;
            const short nullPropertyType = 10;
            const int defaultValueSettedError = -2147221233;

            // Every step below runs under this write-locked transaction: the reads of stored
            // values, the reference cleanup, ACL moves, deletions and the write itself. Each path
            // commits explicitly as its last step.
            using (var connection = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(this.Connection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Write))
            {
                // Change tracking applies only when existing objects are updated and values were
                // given. With createObjectIfNotExist set or userProperties null, control falls
                // through to the direct write at the end.
                if (!createObjectIfNotExist && userProperties != null)
                {
                    // Events are produced only when both the events manager and the queue manager
                    // ask for them; this flag also widens which properties get their stored values
                    // read.
                    var needGenerateEvents = Dravodor.JalmeZo.ApplicationServer.Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents;

                    // Maps each object OID to the (object index, property index) pairs of its
                    // properties, in collection order, so the event loop can find the request
                    // value and write result that match each stored value.
                    var affectedPropertyValueIndexes = new Dictionary<DS.OID, List<KeyValuePair<int, int>>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                    // Stored references under tags in this map are never handed to ObjectsRemover,
                    // whether single or multi-valued.
                    var weakContainerTags = Dravodor.JalmeZo.ApplicationServer.Validator.WeakContainerTagsMap;
                    // Maps each newly referenced OID to the object whose property points at it
                    // after the write. When several objects reference the same OID in one batch,
                    // the last one assigned here wins. After the write this decides which orphan
                    // candidates are re-parented instead of deleted.
                    var objectOIDByObjectReferenceOIDMap = new Dictionary<DS.OID, DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                    // For each tracked object, holds the set of OIDs it references after the
                    // write; stored references still found in this set are not treated as dropped.
                    var affectedOrchestrations = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                    // These three lists, with affectedOrchestrations, grow together with one entry
                    // per object that has at least one tracked property. Index i in each refers to
                    // the same object and, later, to row i of the stored values read from the
                    // database.
                    List<DS.OID> affectedCategoryOIDs = new List<DS.OID>();
                    List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag[]> affectedUserTags = new List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag[]>();
                    List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty[]> oldAffectedUserProperties = new List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty[]>();
                    for (int i = 0; i < userProperties.Length; ++i)
                    {
                        // A null row means no values for that object; it is skipped here and in
                        // every later loop over userProperties.
                        if (userProperties[i] == null)
                            continue;

                        // Dictionaries with null values serve as OID sets here and below.
                        var weakContainerObjectOIDs = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                        var affectedPropertyValueTags = new List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag>();
                        var affectedUserProperties = new List<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty>();
                        for (int j = 0; j < userProperties[i].Length; ++j)
                        {
                            var propertyTagType = userProperties[i][j].UserTag.Tag.Type;
                            // Types 0 and 1 are left out of tracking completely, including the
                            // index map, so they never take part in stored-value reads, permission
                            // checks or events.
                            if (propertyTagType == 0 || propertyTagType == 1)
                            {
                                continue;
                            }
                            if (propertyTagType == oidPropertyType)
                            {
                                // A single reference counts as a current reference of object i
                                // whether or not it differs from the stored value.
                                weakContainerObjectOIDs[userProperties[i][j].Value.GetoidVal()] = null;
                                affectedPropertyValueTags.Add(userProperties[i][j].UserTag);
                                objectOIDByObjectReferenceOIDMap[userProperties[i][j].Value.GetoidVal()] = objectOIDs[i];
                                affectedUserProperties.Add(userProperties[i][j]);
                            }
                            else if (propertyTagType == multiValuedOidPropertyType)
                            {
                                // Every element of a multi-valued reference enters the object's
                                // set and the reverse map, while the property itself is tracked
                                // once.
                                for (int k = 0; k < userProperties[i][j].Value.GetMVoidVal().Length; ++k)
                                {
                                    weakContainerObjectOIDs[userProperties[i][j].Value.GetMVoidVal()[k]] = null;
                                    objectOIDByObjectReferenceOIDMap[userProperties[i][j].Value.GetMVoidVal()[k]] = objectOIDs[i];
                                }
                                affectedPropertyValueTags.Add(userProperties[i][j].UserTag);
                                affectedUserProperties.Add(userProperties[i][j]);
                            }
                            else if (needGenerateEvents)
                            {
                                affectedPropertyValueTags.Add(userProperties[i][j].UserTag);
                                affectedUserProperties.Add(userProperties[i][j]);
                            }

                            // A pair is added for every property not skipped above, tracked or
                            // not. When events are due every such property is tracked, so the j-th
                            // pair lines up with the j-th tracked tag that the event loop reads.
                            List<KeyValuePair<int, int>> keyValuePairs;
                            if (!affectedPropertyValueIndexes.TryGetValue(objectOIDs[i], out keyValuePairs))
                            {
                                keyValuePairs = new List<KeyValuePair<int, int>>();
                                affectedPropertyValueIndexes.Add(objectOIDs[i], keyValuePairs);
                            }
                            keyValuePairs.Add(new KeyValuePair<int, int>(i, j));
                        }
                        // Objects with nothing tracked get no row, so the stored-value read below
                        // leaves them out.
                        if (affectedPropertyValueTags.Count > 0)
                        {
                            affectedUserTags.Add(affectedPropertyValueTags.ToArray());
                            affectedCategoryOIDs.Add(objectOIDs[i]);
                            // Add throws on an object OID already present, so each tracked object
                            // is expected only once per call.
                            affectedOrchestrations.Add(objectOIDs[i], weakContainerObjectOIDs.Count > 0 ? weakContainerObjectOIDs : new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance));
                            oldAffectedUserProperties.Add(affectedUserProperties.ToArray());
                        }
                    }
                    // With no tracked property at all, nothing is read or validated here, and
                    // control falls through to the direct write after this block.
                    if (affectedUserTags.Count > 0)
                    {
                        var affectedCategoryOIDsArray = _GetArray(affectedCategoryOIDs, objectOIDs);
                        var affectedUserTagsArray = affectedUserTags.ToArray();
                        // Reads the stored values for exactly the tracked tags. Row i matches
                        // affectedUserTagsArray[i] and may be null, which the loops below treat as
                        // "no stored values for that object".
                        var oldAffectedUserPropertyValuesArray = ((Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.IDataAccess)connection.Connection).GetObjectProperties(affectedCategoryOIDsArray, affectedUserTagsArray);

                        // The add lists collect tags whose writes set references. The remove lists
                        // collect tags together with the stored OIDs the write drops. Both feed
                        // the two permission checks that follow.
                        List<DS.OID> addReferenceAffectedCategoryOIDs = new List<DS.OID>();
                        List<DS.TPropertyTag[]> addReferenceAffectedPropertyTags = new List<DS.TPropertyTag[]>();
                        List<DS.OID> removeReferenceAffectedCategoryOIDs = new List<DS.OID>();
                        List<DS.TPropertyTag[]> removeReferenceAffectedPropertyTags = new List<DS.TPropertyTag[]>();
                        List<DS.OID[][]> removeReferenceAffectedPropertyOldValues = new List<DS.OID[][]>();
                        List<DS.TPropertyTag> addReferenceAffectedPropertyTagList = new List<DS.TPropertyTag>();
                        List<DS.TPropertyTag> removeReferenceAffectedPropertyTagList = new List<DS.TPropertyTag>();
                        List<DS.OID[]> removeReferenceAffectedPropertyOldValueList = new List<DS.OID[]>();
                        for (int i = 0; i < affectedUserTagsArray.Length; ++i)
                        {
                            // The per-object lists are reused, so they are cleared before each
                            // object's tags are examined.
                            addReferenceAffectedPropertyTagList.Clear();
                            removeReferenceAffectedPropertyTagList.Clear();
                            removeReferenceAffectedPropertyOldValueList.Clear();
                            for (int j = 0; j < affectedUserTagsArray[i].Length; ++j)
                            {
                                // oldAffectedUserProperties holds the values being written,
                                // aligned with the tags that were read.
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty oldUserProperty = oldAffectedUserProperties[i][j];
                                var propertyTagType = oldUserProperty.UserTag.Tag.Type;
                                switch (propertyTagType)
                                {
                                    case oidPropertyType:
                                        if (oldAffectedUserPropertyValuesArray[i] != null)
                                        {
                                            DS.ObjectProperty oldProperty = oldAffectedUserPropertyValuesArray[i][j];
                                            // The stored target counts as removed only when the
                                            // stored value is also a single reference and names a
                                            // different OID; writing the same OID again removes
                                            // nothing.
                                            if (oldProperty.Value.Discriminator == oidPropertyType && !DS.OIDExtensions.IsEquals(oldUserProperty.Value.GetoidVal(), oldProperty.Value.GetoidVal()))
                                            {
                                                removeReferenceAffectedPropertyTagList.Add(oldUserProperty.UserTag.Tag);
                                                removeReferenceAffectedPropertyOldValueList.Add(new DS.OID[] { oldProperty.Value.GetoidVal() });
                                            }
                                        }
                                        // The add check is requested for every single-reference
                                        // tag written, even when the value is unchanged.
                                        addReferenceAffectedPropertyTagList.Add(oldUserProperty.UserTag.Tag);
                                        break;
                                    case multiValuedOidPropertyType:
                                        if (oldAffectedUserPropertyValuesArray[i] != null)
                                        {
                                            DS.ObjectProperty oldProperty = oldAffectedUserPropertyValuesArray[i][j];
                                            // Only stored OIDs missing from the written set count
                                            // as removed. For example, stored {A, B, C} with {B,
                                            // D} written gives removals {A, C}, while D is covered
                                            // by the add check on the tag.
                                            if (oldProperty.Value.Discriminator == multiValuedOidPropertyType)
                                            {
                                                DS.OID[] values = oldUserProperty.Value.GetMVoidVal();
                                                DS.OID[] oldValues = oldProperty.Value.GetMVoidVal();
                                                Dictionary<DS.OID, object> setValues = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                                                Dravodor.TemplateLibrary.Sets.FillDictionary<DS.OID, object>(setValues, values);
                                                List<DS.OID> oldValueList = new List<DS.OID>();
                                                for (int k = 0; k < oldValues.Length; ++k)
                                                {
                                                    if (!setValues.ContainsKey(oldValues[k]))
                                                    {
                                                        oldValueList.Add(oldValues[k]);
                                                    }
                                                }
                                                if (oldValueList.Count != 0)
                                                {
                                                    removeReferenceAffectedPropertyTagList.Add(oldUserProperty.UserTag.Tag);
                                                    removeReferenceAffectedPropertyOldValueList.Add(oldValueList.ToArray());
                                                }
                                            }
                                        }
                                        addReferenceAffectedPropertyTagList.Add(oldUserProperty.UserTag.Tag);
                                        break;
                                }
                            }
                            // Rows are kept only for objects with something to check, so each
                            // permission call receives compact, index-aligned arrays.
                            if (addReferenceAffectedPropertyTagList.Count > 0)
                            {
                                addReferenceAffectedCategoryOIDs.Add(affectedCategoryOIDsArray[i]);
                                addReferenceAffectedPropertyTags.Add(addReferenceAffectedPropertyTagList.ToArray());
                            }
                            if (removeReferenceAffectedPropertyTagList.Count > 0)
                            {
                                removeReferenceAffectedCategoryOIDs.Add(affectedCategoryOIDsArray[i]);
                                removeReferenceAffectedPropertyTags.Add(removeReferenceAffectedPropertyTagList.ToArray());
                                removeReferenceAffectedPropertyOldValues.Add(removeReferenceAffectedPropertyOldValueList.ToArray());
                            }
                        }
                        if (addReferenceAffectedCategoryOIDs.Count > 0)
                        {
                            // Both permission checks run before anything below changes the store.
                            ValidateCreateInObjects(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions.ContextActionEnum.AddReferences, _GetArray(addReferenceAffectedCategoryOIDs, affectedCategoryOIDsArray), addReferenceAffectedPropertyTags.ToArray());
                        }
                        if (removeReferenceAffectedCategoryOIDs.Count > 0)
                        {
                            ValidateRemoveFromObjects(_GetArray(removeReferenceAffectedCategoryOIDs, affectedCategoryOIDsArray), removeReferenceAffectedPropertyTags.ToArray(), removeReferenceAffectedPropertyOldValues.ToArray());
                        }

                        // Collects, per object and tag, the stored references that the write drops
                        // and that are not exempt, for ObjectsRemover to handle before the write.
                        var affectedObjectDataInfo = new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>>(oldAffectedUserPropertyValuesArray.Length, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                        for (int i = 0; i < oldAffectedUserPropertyValuesArray.Length; ++i)
                        {
                            if (oldAffectedUserPropertyValuesArray[i] == null)
                            {
                                continue;
                            }

                            var propertyOrchestrationInfoForObject = new Dictionary<DS.TPropertyTag, List<DS.OID>>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
                            for (int j = 0; j < oldAffectedUserPropertyValuesArray[i].Length; ++j)
                            {
                                var propertyTagType = oldAffectedUserPropertyValuesArray[i][j].PropertyTag.Type;
                                switch (propertyTagType)
                                {
                                    case oidPropertyType:
                                        Dictionary<DS.OID, object> weakContainerObjectOIDs;
                                        // A stored single reference is ignored when its tag is a
                                        // weak container tag, or when the object still references
                                        // that OID through any of its written tags. Otherwise it
                                        // is recorded as the tag's only dropped child.
                                        if (weakContainerTags.ContainsKey(oldAffectedUserPropertyValuesArray[i][j].PropertyTag) || (affectedOrchestrations.TryGetValue(affectedCategoryOIDsArray[i], out weakContainerObjectOIDs) && weakContainerObjectOIDs.ContainsKey(oldAffectedUserPropertyValuesArray[i][j].Value.GetoidVal())))
                                        {
                                            break;
                                        }
                                        var objectList = new List<DS.OID>(1);
                                        objectList.Add(oldAffectedUserPropertyValuesArray[i][j].Value.GetoidVal());
                                        propertyOrchestrationInfoForObject[oldAffectedUserPropertyValuesArray[i][j].PropertyTag] = objectList;
                                        break;
                                    case multiValuedOidPropertyType:
                                        // For a multi-valued tag, each stored OID that the object
                                        // does not reference after the write is recorded. For
                                        // example, stored {A, B} with {B} written records A only;
                                        // a tag with nothing dropped adds no entry.
                                        if (!weakContainerTags.ContainsKey(oldAffectedUserPropertyValuesArray[i][j].PropertyTag))
                                        {
                                            DS.OID[] oldValues = oldAffectedUserPropertyValuesArray[i][j].Value.GetMVoidVal();
                                            List<DS.OID> oldValueList = new List<DS.OID>();
                                            for (int k = 0; k < oldValues.Length; ++k)
                                            {
                                                Dictionary<DS.OID, object> valueWeakContainerObjectOIDs;
                                                if (!affectedOrchestrations.TryGetValue(affectedCategoryOIDsArray[i], out valueWeakContainerObjectOIDs) || !valueWeakContainerObjectOIDs.ContainsKey(oldValues[k]))
                                                {
                                                    oldValueList.Add(oldValues[k]);
                                                }
                                            }
                                            if (oldValueList.Count > 0)
                                            {
                                                propertyOrchestrationInfoForObject[oldAffectedUserPropertyValuesArray[i][j].PropertyTag] = oldValueList;
                                            }
                                        }
                                        break;
                                }
                            }
                            if (propertyOrchestrationInfoForObject.Count > 0)
                            {
                                // Keyed by the object OID from affectedCategoryOIDs, whose index i
                                // lines up with row i of the stored values.
                                affectedObjectDataInfo[affectedCategoryOIDs[i]] = propertyOrchestrationInfoForObject;
                            }
                        }

                        Dictionary<DS.OID, object> affectedObjectParentOIDsByObjectOIDs = null;
                        Dictionary<DS.OID, DS.OID> categoryOIDsByObjectOIDs = null;

                        // ObjectsRemover processes the dropped references before the write. Its
                        // result maps affected child OIDs to parent OIDs; a null result skips the
                        // parent bookkeeping and the later move/delete step.
                        var affectedObjectParentOIDsByAffectedObjectOIDs = new ObjectsRemover(this, false).DeleteReferencesBeforeWrite(affectedObjectDataInfo);

                        Dictionary<DS.OID, ParentAndChild> parentAndChildOidsForDeletion = null;
                        if (affectedObjectParentOIDsByAffectedObjectOIDs != null)
                        {
                            affectedObjectParentOIDsByObjectOIDs = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                            DS.OID[] allObjectOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(affectedObjectParentOIDsByAffectedObjectOIDs);
                            // Only the ParentObjectOID tag is requested, so element [i][0] of the
                            // result is the container tag of allObjectOIDs[i].
                            var containerPropertyTags = ((Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.IDataAccess)connection.Connection).GetObjectContainers(allObjectOIDs, new DS.TPropertyTag[] { Schema.PropertyTags.ParentObjectOID });
                            parentAndChildOidsForDeletion = new Dictionary<DS.OID, ParentAndChild>(allObjectOIDs.Length, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                            for (int i = 0; i < allObjectOIDs.Length; ++i)
                            {
                                // Each child is remembered with its parent and container tag as a
                                // deletion candidate. Both child and parent join the set of OIDs
                                // whose categories event building will look up.
                                ParentAndChild parentAndChild = new ParentAndChild();
                                parentAndChild.ParentOID = affectedObjectParentOIDsByAffectedObjectOIDs[allObjectOIDs[i]];
                                parentAndChild.ContainerTag = containerPropertyTags[i][0];
                                affectedObjectParentOIDsByObjectOIDs[allObjectOIDs[i]] = null;
                                affectedObjectParentOIDsByObjectOIDs[parentAndChild.ParentOID] = null;
                                parentAndChildOidsForDeletion[allObjectOIDs[i]] = parentAndChild;
                            }
                        }

                        // Locks are validated only after the permission checks and reference
                        // cleanup, and only when the caller asks for it.
                        if (checkLocks)
                        {
                            IAccessControlManagerInternal parentManager = this;
                            using (var objectLocker = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectLocker.Locker(_EventsManager, parentManager, USID, UserManagment, RoleManager, _PersistentLockController, _ServerMaintainceMode))
                            {
                                objectLocker.ValidateObjectsLocked(objectOIDs);
                            }
                        }

                        // A multi-valued reference written as null or empty clears the property:
                        // its tag is collected per object and deleted before the write.
                        var clearObjectOIDsForPropertyTags = new Dictionary<DS.OID, List<DS.TPropertyTag>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                        for (int i = 0; i < userProperties.Length; ++i)
                        {
                            if (userProperties[i] == null)
                                continue;
                            for (int j = 0; j < userProperties[i].Length; ++j)
                            {
                                if (userProperties[i][j].Value.Discriminator == multiValuedOidPropertyType)
                                {
                                    DS.OID[] objectOIDForClear = userProperties[i][j].Value.GetMVoidVal();
                                    if (objectOIDForClear == null || objectOIDForClear.Length == 0)
                                    {
                                        List<DS.TPropertyTag> clearPropertyTags;
                                        if (!clearObjectOIDsForPropertyTags.TryGetValue(objectOIDs[i], out clearPropertyTags))
                                        {
                                            clearPropertyTags = new List<DS.TPropertyTag>();
                                            clearObjectOIDsForPropertyTags.Add(objectOIDs[i], clearPropertyTags);
                                        }
                                        clearPropertyTags.Add(userProperties[i][j].UserTag.Tag);
                                    }
                                }
                            }
                        }

                        if (clearObjectOIDsForPropertyTags.Count > 0)
                        {
                            List<DS.TPropertyTag[]> allClearPropertyTags = new List<DS.TPropertyTag[]>();
                            // Tag rows follow the dictionary's enumeration order, which must match
                            // the order of the key array passed with them.
                            foreach (List<DS.TPropertyTag> clearPropertyTags in clearObjectOIDsForPropertyTags.Values)
                            {
                                allClearPropertyTags.Add(clearPropertyTags.ToArray());
                            }
                            _UserSession.ObjectDataManager.DeleteProperties(Dravodor.TemplateLibrary.Sets.GetKeyArray(clearObjectOIDsForPropertyTags), allClearPropertyTags.ToArray());
                        }

                        // The write covers all of userProperties, including the untracked types 0
                        // and 1. results[i] belongs to objectOIDs[i], and PropertyResults[j]
                        // belongs to userProperties[i][j].
                        var results = ((Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.IDataAccess)connection.Connection).WriteObjectProperties(objectOIDs, userProperties, createObjectIfNotExist);

                        if (needGenerateEvents)
                        {
                            // This set gathers every OID whose category event building needs; it
                            // already exists when ObjectsRemover reported children.
                            if (affectedObjectParentOIDsByObjectOIDs == null)
                            {
                                affectedObjectParentOIDsByObjectOIDs = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                            }
                            List<DS.OID> modifiedCategoryOIDs = new List<DS.OID>();
                            List<DS.ObjectProperty[]> modifiedAffectedUserProperties = new List<DS.ObjectProperty[]>();
                            List<DS.TPropertyTag[]> modifiedAffectedUserTags = new List<DS.TPropertyTag[]>();
                            List<ParentAndChild> addedParentAndChildOids = new List<ParentAndChild>();
                            List<ParentAndChild> deletedParentAndChildOids = new List<ParentAndChild>();
                            List<DS.ObjectProperty> resultAffectedUserProperties = new List<DS.ObjectProperty>();
                            List<DS.TPropertyTag> resultAffectedUserTags = new List<DS.TPropertyTag>();
                            for (int i = 0; i < oldAffectedUserPropertyValuesArray.Length; ++i)
                            {
                                if (oldAffectedUserPropertyValuesArray[i] == null)
                                {
                                    // An object with no stored row gets an empty one of the
                                    // tracked length. Its default entries then take the type-0
                                    // branch below and become placeholders.
                                    oldAffectedUserPropertyValuesArray[i] = new DS.ObjectProperty[affectedUserTags[i].Length];
                                }
                                List<KeyValuePair<int, int>> propertyValueIndexes;
                                // Only objects with recorded index pairs are reported; pair j
                                // gives the request row and column that match stored value j.
                                if (needGenerateEvents && affectedPropertyValueIndexes.TryGetValue(affectedCategoryOIDsArray[i], out propertyValueIndexes))
                                {
                                    resultAffectedUserProperties.Clear();
                                    resultAffectedUserTags.Clear();
                                    // The size of the subject set is noted before this object's
                                    // properties are processed, so growth from its reference
                                    // events can be detected afterwards.
                                    int preDeleteSubjectCount = affectedObjectParentOIDsByObjectOIDs.Count;
                                    for (int j = 0; j < oldAffectedUserPropertyValuesArray[i].Length; ++j)
                                    {
                                        KeyValuePair<int, int> indexInfo = propertyValueIndexes[j];
                                        // Nothing is reported for a property whose object the
                                        // write found missing, or for which no per-property
                                        // results came back.
                                        if (results[indexInfo.Key].ObjectResult != Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectResult.NotExist && results[indexInfo.Key].PropertyResults != null)
                                        {
                                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PropertyResult propertyResult = results[indexInfo.Key].PropertyResults[indexInfo.Value];
                                            var propertyTagType = oldAffectedUserPropertyValuesArray[i][j].PropertyTag.Type;
                                            switch (propertyTagType)
                                            {
                                                case oidPropertyType:
                                                    // A negative result means this property was not
                                                    // written, so the stored child stays referenced and
                                                    // is withdrawn from the deletion candidates.
                                                    if (propertyResult < 0)
                                                    {
                                                        if (parentAndChildOidsForDeletion != null)
                                                        {
                                                            parentAndChildOidsForDeletion.Remove(oldAffectedUserPropertyValuesArray[i][j].Value.GetoidVal());
                                                        }
                                                        continue;
                                                    }
                                                    // Writing the same single reference again produces
                                                    // no child events.
                                                    if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(oldAffectedUserPropertyValuesArray[i][j].Value.GetoidVal(), userProperties[indexInfo.Key][indexInfo.Value].Value.GetoidVal()))
                                                    {
                                                        continue;
                                                    }
                                                    // A changed single reference yields a deleted event
                                                    // for the old child under this object and an added
                                                    // event for the new child; both children become
                                                    // event subjects.
                                                    deletedParentAndChildOids.Add(new ParentAndChild(affectedCategoryOIDs[i], oldAffectedUserPropertyValuesArray[i][j].PropertyTag, oldAffectedUserPropertyValuesArray[i][j].Value.GetoidVal()));
                                                    affectedObjectParentOIDsByObjectOIDs[oldAffectedUserPropertyValuesArray[i][j].Value.GetoidVal()] = null;
                                                    addedParentAndChildOids.Add(new ParentAndChild(objectOIDs[indexInfo.Key], userProperties[indexInfo.Key][indexInfo.Value].UserTag.Tag, userProperties[indexInfo.Key][indexInfo.Value].Value.GetoidVal()));
                                                    affectedObjectParentOIDsByObjectOIDs[userProperties[indexInfo.Key][indexInfo.Value].Value.GetoidVal()] = null;
                                                    continue;
                                                case multiValuedOidPropertyType:
                                                    var oldValue = oldAffectedUserPropertyValuesArray[i][j].Value.GetMVoidVal();
                                                    // On a failed multi-valued write every stored
                                                    // element stays referenced, so each one is withdrawn
                                                    // from the deletion candidates.
                                                    if (propertyResult < 0)
                                                    {
                                                        if (parentAndChildOidsForDeletion != null)
                                                        {
                                                            for (int k = 0; k < oldValue.Length; k++)
                                                            {
                                                                parentAndChildOidsForDeletion.Remove(oldValue[k]);
                                                            }
                                                        }
                                                        continue;
                                                    }
                                                    // Sub(stored, written) drives the child-deleted
                                                    // entries and Sub(written, stored) the child-added
                                                    // entries, each element also becoming an event
                                                    // subject.
                                                    foreach (KeyValuePair<DS.OID, object> item in Dravodor.JalmeZo.ApplicationServer.Converters.OID.Sub(oldValue, userProperties[indexInfo.Key][indexInfo.Value].Value.GetMVoidVal()))
                                                    {
                                                        deletedParentAndChildOids.Add(new ParentAndChild(affectedCategoryOIDs[i], oldAffectedUserPropertyValuesArray[i][j].PropertyTag, item.Key));
                                                        affectedObjectParentOIDsByObjectOIDs[item.Key] = null;
                                                    }
                                                    foreach (KeyValuePair<DS.OID, object> item in Dravodor.JalmeZo.ApplicationServer.Converters.OID.Sub(userProperties[indexInfo.Key][indexInfo.Value].Value.GetMVoidVal(), oldValue))
                                                    {
                                                        addedParentAndChildOids.Add(new ParentAndChild(objectOIDs[indexInfo.Key], userProperties[indexInfo.Key][indexInfo.Value].UserTag.Tag, item.Key));
                                                        affectedObjectParentOIDsByObjectOIDs[item.Key] = null;
                                                    }
                                                    continue;
                                            }
                                            // A type-0 stored value, such as a placeholder entry,
                                            // is turned into a null-typed entry carrying the
                                            // written tag id and the error constant.
                                            if (oldAffectedUserPropertyValuesArray[i][j].PropertyTag.Type == 0)
                                            {
                                                oldAffectedUserPropertyValuesArray[i][j].PropertyTag.Id = userProperties[indexInfo.Key][indexInfo.Value].UserTag.Tag.Id;
                                                oldAffectedUserPropertyValuesArray[i][j].PropertyTag.Type = nullPropertyType;
                                                oldAffectedUserPropertyValuesArray[i][j].Value.SetlErr(defaultValueSettedError);
                                            }
                                            // For a property with a null-typed stored value, a
                                            // failed write reports nothing. A written reference
                                            // reports only child-added events, and any other type
                                            // is reported as modified with the placeholder as its
                                            // old value.
                                            if (oldAffectedUserPropertyValuesArray[i][j].PropertyTag.Type == nullPropertyType)
                                            {
                                                if (propertyResult < 0)
                                                {
                                                    continue;
                                                }
                                                var newPropertyTagType = userProperties[indexInfo.Key][indexInfo.Value].UserTag.Tag.Type;
                                                switch (newPropertyTagType)
                                                {
                                                    case oidPropertyType:
                                                        addedParentAndChildOids.Add(new ParentAndChild(objectOIDs[indexInfo.Key], userProperties[indexInfo.Key][indexInfo.Value].UserTag.Tag, userProperties[indexInfo.Key][indexInfo.Value].Value.GetoidVal()));
                                                        affectedObjectParentOIDsByObjectOIDs[userProperties[indexInfo.Key][indexInfo.Value].Value.GetoidVal()] = null;
                                                        continue;
                                                    case multiValuedOidPropertyType:
                                                        DS.OID[] newValues = userProperties[indexInfo.Key][indexInfo.Value].Value.GetMVoidVal();
                                                        for (int k = 0; k < newValues.Length; k++)
                                                        {
                                                            addedParentAndChildOids.Add(new ParentAndChild(objectOIDs[indexInfo.Key], userProperties[indexInfo.Key][indexInfo.Value].UserTag.Tag, newValues[k]));
                                                            affectedObjectParentOIDsByObjectOIDs[newValues[k]] = null;
                                                        }
                                                        continue;
                                                    default:
                                                        resultAffectedUserProperties.Add(oldAffectedUserPropertyValuesArray[i][j]);
                                                        resultAffectedUserTags.Add(userProperties[indexInfo.Key][indexInfo.Value].UserTag.Tag);
                                                        continue;
                                                }
                                            }
                                            // Remaining types are reported as modified only when
                                            // the written value differs from the stored one.
                                            if (!Dravodor.JalmeZo.ApplicationServer.Converters.Properties.Equals(oldAffectedUserPropertyValuesArray[i][j].Value, userProperties[indexInfo.Key][indexInfo.Value].Value))
                                            {
                                                resultAffectedUserProperties.Add(oldAffectedUserPropertyValuesArray[i][j]);
                                                resultAffectedUserTags.Add(userProperties[indexInfo.Key][indexInfo.Value].UserTag.Tag);
                                            }
                                        }
                                    }
                                    // The object gets a modified event only if at least one
                                    // property changed; the three event lists stay aligned by
                                    // index.
                                    if (resultAffectedUserTags.Count > 0)
                                    {
                                        modifiedCategoryOIDs.Add(affectedCategoryOIDs[i]);
                                        modifiedAffectedUserProperties.Add(resultAffectedUserProperties.ToArray());
                                        modifiedAffectedUserTags.Add(resultAffectedUserTags.ToArray());
                                    }
                                    // The object itself becomes an event subject when it has
                                    // modified properties or when its reference events added new
                                    // subjects.
                                    if (preDeleteSubjectCount != affectedObjectParentOIDsByObjectOIDs.Count || resultAffectedUserTags.Count > 0)
                                    {
                                        affectedObjectParentOIDsByObjectOIDs[affectedCategoryOIDs[i]] = null;
                                    }
                                }
                            }

                            // Events are built only when something changed, and the category
                            // lookup runs once over all collected subjects.
                            if (modifiedCategoryOIDs.Count > 0 || addedParentAndChildOids.Count > 0 || deletedParentAndChildOids.Count > 0)
                            {
                                categoryOIDsByObjectOIDs = this.MakeObjectIDToCategoryOIDDictionary(affectedObjectParentOIDsByObjectOIDs);
                                List<DS.Events._Event> events = new List<DS.Events._Event>();
                                List<DS.OID> eventOwnerObjectOids = new List<DS.OID>();
                                List<DS.Events._Event> eventAffectedObjects = new List<DS.Events._Event>();

                                // Every event carries the author, acting author and session that
                                // are set on evtBase.
                                var evtBase = new DS.Events._Event();
                                evtBase.AuthorInfo.AgentId = RoleManager.ActAsUserOID;
                                evtBase.ActingAuthorInfo.AgentId = RoleManager.ActingUserOID;
                                evtBase.AuthorSessionID = USID;

                                DS.Events._Event evtModified = evtBase;
                                DS.Events.ObjectModified tmpModified = new DS.Events.ObjectModified();
                                tmpModified.ModificationInfo = DS.Events.ObjectModificationInfo.ePropertiesSet;
                                // Modified events carry the written tags and the old values, with
                                // the object's category filled in from the lookup.
                                for (int i = 0; i < modifiedCategoryOIDs.Count; i++)
                                {
                                    tmpModified.ObjectPropertyTags = modifiedAffectedUserTags[i];
                                    tmpModified.OldAffectedPropertyValues = modifiedAffectedUserProperties[i];
                                    tmpModified.ObjectId = modifiedCategoryOIDs[i];
                                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.SetNullableCategoryOID(ref tmpModified.ObjectCategory, _GetObjectCategoryFromDictionary(categoryOIDsByObjectOIDs, tmpModified.ObjectId));
                                    evtModified.Info.SetaObjectModified(tmpModified);
                                    events.Add(evtModified);
                                    eventOwnerObjectOids.Add(tmpModified.ObjectId);
                                    eventAffectedObjects.Add(evtModified);
                                }
                                DS.Events._Event evtAdded = evtBase;
                                DS.Events.ChildRefCopied tmpAdded = new DS.Events.ChildRefCopied();
                                // Child-added events name the child, the new container tag and the
                                // parent, each with its category; the parent is recorded as the
                                // event owner.
                                for (int i = 0; i < addedParentAndChildOids.Count; i++)
                                {
                                    tmpAdded.NewParentContainerPropertyTag = addedParentAndChildOids[i].ContainerTag;
                                    tmpAdded.ObjectId = addedParentAndChildOids[i].ChildOID;
                                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.SetNullableCategoryOID(ref tmpAdded.ObjectCategory, _GetObjectCategoryFromDictionary(categoryOIDsByObjectOIDs, tmpAdded.ObjectId));
                                    tmpAdded.DestinationParentObjectId = addedParentAndChildOids[i].ParentOID;
                                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.SetNullableCategoryOID(ref tmpAdded.DestinationParentObjectCategory, _GetObjectCategoryFromDictionary(categoryOIDsByObjectOIDs, tmpAdded.DestinationParentObjectId));
                                    evtAdded.Info.SetaChildRefCopied(tmpAdded);
                                    events.Add(evtAdded);
                                    eventOwnerObjectOids.Add(tmpAdded.DestinationParentObjectId);
                                }

                                DS.Events._Event evtDeleted = evtBase;
                                DS.Events.ChildRefDeleted tmpDeleted = new DS.Events.ChildRefDeleted();
                                // Child-deleted events mirror these, using the former parent and
                                // container tag.
                                for (int i = 0; i < deletedParentAndChildOids.Count; i++)
                                {
                                    tmpDeleted.ContainerPropertyTag = deletedParentAndChildOids[i].ContainerTag;
                                    tmpDeleted.ObjectId = deletedParentAndChildOids[i].ChildOID;
                                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.SetNullableCategoryOID(ref tmpDeleted.ObjectCategory, _GetObjectCategoryFromDictionary(categoryOIDsByObjectOIDs, tmpDeleted.ObjectId));
                                    tmpDeleted.ParentObjectId = deletedParentAndChildOids[i].ParentOID;
                                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.SetNullableCategoryOID(ref tmpDeleted.ParentObjectCategory, _GetObjectCategoryFromDictionary(categoryOIDsByObjectOIDs, tmpDeleted.ParentObjectId));
                                    evtDeleted.Info.SetaChildRefDeleted(tmpDeleted);
                                    events.Add(evtDeleted);
                                    eventOwnerObjectOids.Add(tmpDeleted.ParentObjectId);
                                }

                                // Only the modified events are passed as affected objects for
                                // stamping, and stamping runs before the events are queued.
                                _LastModificationTimeManager.StampObjects(connection.Connection, eventAffectedObjects, events);
                                _EventsQueueManager.Send(events);
                            }
                        }

                        // Deletion candidates exist only when ObjectsRemover returned children, so
                        // parentAndChildOidsForDeletion is not null inside this block.
                        if (affectedObjectParentOIDsByAffectedObjectOIDs != null)
                        {
                            List<DS.OID> object2move = new List<DS.OID>();
                            List<DS.OID> parent2move = new List<DS.OID>();
                            List<DS.OID> category2move = new List<DS.OID>();
                            // A candidate that this batch references again is moved rather than
                            // deleted: its former parent supplies the ACLs, and the object that
                            // now references it becomes its parent.
                            foreach (KeyValuePair<DS.OID, DS.OID> kvp in objectOIDByObjectReferenceOIDMap)
                            {
                                ParentAndChild parentAndChild;
                                if (parentAndChildOidsForDeletion.TryGetValue(kvp.Key, out parentAndChild))
                                {
                                    object2move.Add(kvp.Key);
                                    parent2move.Add(parentAndChild.ParentOID);
                                    category2move.Add(kvp.Value);
                                    parentAndChildOidsForDeletion.Remove(kvp.Key);
                                }
                            }

                            if (object2move.Count > 0)
                            {
                                DS.OID[] resultObjectOids = object2move.ToArray();
                                // ACLs are copied from each former parent before the new parents
                                // are set; the three arrays are index-aligned.
                                CopyObjectACLs(parent2move.ToArray(), resultObjectOids, true);
                                SetParents(resultObjectOids, category2move.ToArray());
                            }

                            // Candidates still left have no new referencing object in this batch,
                            // and they are deleted under their former parent and container tag
                            // together with their events.
                            if (needGenerateEvents && parentAndChildOidsForDeletion.Count > 0)
                            {
                                List<DS.OID> deleteParentOidList = new List<DS.OID>();
                                List<DS.TPropertyTag[]> deleteContainerTagList = new List<DS.TPropertyTag[]>();
                                foreach (KeyValuePair<DS.OID, ParentAndChild> kvp in parentAndChildOidsForDeletion)
                                {
                                    deleteParentOidList.Add(kvp.Value.ParentOID);
                                    List<DS.TPropertyTag> tagList = new List<DS.TPropertyTag>();
                                    tagList.Add(kvp.Value.ContainerTag);
                                    deleteContainerTagList.Add(tagList.ToArray());
                                }
                                _DeleteObjectsAndSendEvents(connection, Dravodor.TemplateLibrary.Sets.GetKeyArray(parentAndChildOidsForDeletion), deleteParentOidList, deleteContainerTagList.ToArray(), affectedObjectParentOIDsByObjectOIDs, categoryOIDsByObjectOIDs);
                            }
                        }

                        // The commit is the last step of the tracked path, reached only when every
                        // check, cleanup, write and event step above returned without throwing.
                        connection.CommitTransaction();

                        return results;
                    }
                }

                // The direct path is used when objects may be created, when no values were given,
                // or when nothing was tracked. It validates locks on every object OID, writes, and
                // commits without producing events.
                IAccessControlManagerInternal internalManager = this;
                using (var objectLocker = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectLocker.Locker(_EventsManager, internalManager, USID, UserManagment, RoleManager, _PersistentLockController, _ServerMaintainceMode))
                {
                    objectLocker.ValidateObjectsLocked(objectOIDs);
                }

                var finalResults = ((Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.IDataAccess)connection.Connection).WriteObjectProperties(objectOIDs, userProperties, createObjectIfNotExist);
                //do not generate events

                connection.CommitTransaction();

                return finalResults;
            }
        }

        /// <summary>
        /// Both reads and writes of the flag go through _IgnoreObjectLocksSync, so a reader on
        /// another thread sees the last completed assignment.
        /// </summary>
        public bool IgnoreObjectLocks
        {
            get
            {
                lock (_IgnoreObjectLocksSync)
                {
                    return _IgnoreObjectLocks;
                }
            }

            set
            {
                lock (_IgnoreObjectLocksSync)
                {
                    _IgnoreObjectLocks = value;
                }
            }
        }
    }
}
