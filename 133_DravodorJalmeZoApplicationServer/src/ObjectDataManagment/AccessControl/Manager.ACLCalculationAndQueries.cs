/*
 * Computes, stores and answers queries about object access-control lists for the manager.
 * SetParents writes new parent links, updates the ACL cache, re-serializes the moved objects'
 * ACLs, recalculates inheritance below each new parent and can queue parent-change events.
 * CalculateObjectACL walks the parent-to-child tree recursively and pushes each parent's effective
 * ACLs into its children's inherited ACLs through a CalculateObjectACLAssistant. The query methods
 * read ObjectInformation from the ACL cache inside read-locked transactions. The actor queries
 * also drop entries for users or groups that no longer exist, then write the cleaned lists back as
 * the administrator and clear the cache entry.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
    using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
    using Dravodor.JalmeZo.ApplicationServer.Events;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
    using Dravodor.TemplateLibrary;
    using DS;
    using OID = DS.OID;
    using DS.Events;
    using System.Collections.Generic;
    using System.Diagnostics;

    internal partial class Manager : MarshalByRefObject, IAccessControlManagerComplex, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager, IManager, IAccessControlManagerInternal, IDisposable, IUserManagmentFactory, IObjectDataManagerFactory
    {
        /// <summary>
        /// Reparents objects in bulk: objectOIDs[i] moves under newParentOIDs[i], so both arrays
        /// must be non-null and of equal length. The whole operation runs in one write transaction,
        /// which is committed only at the end. An exception part way, such as a self-parent, skips
        /// the commit.
        /// </summary>
        internal void SetParents(OID[] objectOIDs, OID[] newParentOIDs)
        {
            if (objectOIDs == null)
                throw new ArgumentNullException("objectOIDs");
            if (newParentOIDs == null)
                throw new ArgumentNullException("newParentOIDs");
            if (objectOIDs.Length != newParentOIDs.Length)
                throw new ArgumentException("objectOIDs.Length != newParentOIDs.Length");

            // Every step below (property write, cache update, ACL serialization, recalculation,
            // event send) shares this one write lock and transaction.
            using (TransactionLocker locker = new TransactionLocker(this.Connection, LockType.Write))
            {
                UserProperty[][] values = new UserProperty[objectOIDs.Length][];
                for (int i = 0; i < values.Length; i++)
                {
                    // The self-parent check runs for each pair while the property values are
                    // built, before anything is written. One bad pair aborts the whole batch.
                    if (Converters.OID.Equals(objectOIDs[i], newParentOIDs[i]))
                        throw new ArgumentException(string.Format(ObjectDataManagment.Resource.ObjectParentCannotBeItself, Converters.OID.ToString(objectOIDs[i])));
                    values[i] = new UserProperty[] {
                        UserPropertyBuilder.Create(newParentOIDs[i], Schema.PropertyTags.ParentObjectOID) };
                }
                // The ParentObjectOID property is written for all objects in one call. The ACL
                // cache is not changed yet, so the cache reads just below still return the
                // previous parent.
                locker.Connection.WriteObjectProperties(objectOIDs, values, false);

                // Old parents are captured here, before ACLCache.ChangeObjectParents runs. They
                // are needed only for the events, which report both old and new parents.
                ObjectInformation[] objectsALCs = this.GetObjectACLs(objectOIDs);
                OID[] oldParentOIDs = new OID[objectsALCs.Length];

                for (int i = 0; i < oldParentOIDs.Length; i++)
                    oldParentOIDs[i] = objectsALCs[i].ParentOID;

                // After this call the cache holds the new parent links. The second GetObjectACLs
                // call below therefore returns the updated ObjectInformation, and that is what
                // gets serialized.
                _Assistant.ACLCache.ChangeObjectParents(objectOIDs, newParentOIDs);

                objectsALCs = this.GetObjectACLs(objectOIDs);
                for (int i = 0; i < objectsALCs.Length; i++)
                    objectsALCs[i].ACLs.Serialize(objectOIDs[i], locker.Connection);

                // Each new parent's current ACLs are pushed down to its moved child and, through
                // recursion, to the child's descendants. Passing a single child OID limits
                // recalculation at the first level to just that child.
                ObjectInformation[] parentsObjectsALCs = this.GetObjectACLs(newParentOIDs);
                for (int i = 0; i < values.Length; i++)
                    this.CalculateObjectACL(newParentOIDs[i], parentsObjectsALCs[i], new OID[] { objectOIDs[i] }, null, null, true);

                // Events are built only when both the events manager and the events queue manager
                // report that events are wanted. Otherwise the move is silent.
                if (Events.Manager.NeedGenerateEvents(this._EventsManager) && this._EventsQueueManager.NeedGenerateEvents)
                {
                    // The map removes duplicate OIDs, because objects, new parents and old parents
                    // may overlap. This way each category is looked up once. Capacity is three
                    // entries per moved object, the most the loop can add.
                    var oidsMap = new Dictionary<OID, object>(objectOIDs.Length *3, Converters.OID.EqualityComparer.Instance);
                    for (int i = 0; i < objectOIDs.Length; i++ )
                    {
                        oidsMap[objectOIDs[i]] = null;
                        oidsMap[newParentOIDs[i]] = null;
                        oidsMap[oldParentOIDs[i]] = null;
                    }
                    if (oidsMap.Count != 0)
                    {
                        // Resolves the category of every object and parent in one batch call. The
                        // loop below reads this dictionary by OID, so every OID it looks up must
                        // be among the map's keys.
                        var objectIDToCategoryOIDDictionary = this.MakeObjectIDToCategoryOIDDictionary<object>(oidsMap);

                        _Event e;
                        e = new _Event();
                        e.AuthorInfo.AgentId = this.RoleManager.ActAsUserOID;
                        e.ActingAuthorInfo.AgentId = this.RoleManager.ActingUserOID;
                        e.AuthorSessionID = this.USID;
                        ObjectParentChanged info;
                        info = new ObjectParentChanged();
                        var events = new List<_Event>();
                        for (int i = 0; i < objectOIDs.Length; i++)
                        {
                                info.AffectedObjectId = objectOIDs[i];
                                Converters.OID.SetNullableCategoryOID(ref info.AffectedObjectCategory, objectIDToCategoryOIDDictionary[info.AffectedObjectId]);
                                info.OldParentId = oldParentOIDs[i];
                                Converters.OID.SetNullableCategoryOID(ref info.OldParentCategory, objectIDToCategoryOIDDictionary[info.OldParentId]);
                                info.NewParentId = newParentOIDs[i];
                                Converters.OID.SetNullableCategoryOID(ref info.NewParentCategory, objectIDToCategoryOIDDictionary[info.NewParentId]);
                                e.Info.SetaObjectParentChanged(info);
                                events.Add(e);
                        }
                        this._EventsQueueManager.Send(events);
                    }
                }

                // Nothing written above becomes durable until this commit, and the queued events
                // are sent before it.
                locker.CommitTransaction();
            }
        }

        /// <summary>
        /// Returns one compiled InternalACL per entry of objectOIDs for the given user, in the same
        /// order. Duplicates are computed once and then expanded back. Protected objects are
        /// reduced to Read only for everyone except the administrator, and the owner always gets
        /// Read. An empty input returns an empty array, and a null input throws.
        /// </summary>
        public InternalACL[] GetCompiledACLInfo(OID userOID, OID[] objectOIDs)
        {
            if (objectOIDs == null)
                throw new ArgumentNullException("objectOIDs");
            if (objectOIDs.Length == 0)
                return new InternalACL[0];

            // Deduplication example: for input [A, B, A] the dictionary ends with two keys, which
            // is fewer than 3. uniqueOIDs then becomes [A, B] (in key order), indices are A→0 and
            // B→1, and the result is expanded back to [ret[0], ret[1], ret[0]].
            Dictionary<OID, int> indexOids = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < objectOIDs.Length; i++)
                indexOids[objectOIDs[i]] = 0;
            OID[] uniqueOIDs;
            // With no duplicates, the input array is used directly and the dictionary values stay
            // 0. They are never read in that case, because the method returns before the expansion
            // loop.
            if (indexOids.Count == objectOIDs.Length)
            {
                uniqueOIDs = objectOIDs;
            }
            else
            {
                uniqueOIDs = Sets.GetKeyArray(indexOids);
                for (int i = 0; i < uniqueOIDs.Length; i++)
                    indexOids[uniqueOIDs[i]] = i;
            }

            // canBeModified is index-aligned with uniqueOIDs, and so are objectACLs and ret. The
            // foreach below relies on this by advancing a single index, ind, across all of them.
            bool[] canBeModified = Validator.CanBeModified(uniqueOIDs);
            InternalACL[] ret = new InternalACL[uniqueOIDs.Length];
            using (new TransactionLocker(this.Connection, LockType.Read))
            {
                ObjectInformation[] objectACLs = this.ACLCache.GetObjectACLs(uniqueOIDs);

                int ind = 0;
                foreach (ObjectInformation OI in objectACLs)
                {
                    if (OI != null)
                    {
                        ret[ind] = OI.GetUserCompiledACLInformation(userOID, uniqueOIDs[ind], this._Assistant);
                    }
                    // A null result, whether from a missing ObjectInformation or a null compiled
                    // ACL, is replaced by new InternalACL(true). This way the protected-object and
                    // owner steps below never see null.
                    if (ret[ind] == null)
                        ret[ind] = new InternalACL(true);
                    // When Validator.CanBeModified is false for the object (a protected one: the
                    // administrators group, the administrator, the actors dictionary), every user
                    // except the administrator loses all rights except Read.
                    if (!canBeModified[ind] && !Converters.OID.Equals(Objects.AdministratorUserOID, userOID))
                    {
                        //denyAll clears all ACLs, to preserve read permission state, deny all except read 
                        PermissionState read = ret[ind].ACL.Read; 
                        // Read is saved first and restored afterwards, because DenyAll clears
                        // every permission, including Read.
                        ret[ind].DenyAll();
                        ret[ind].ACL.Read = read;
                    }
                    // Runs after the protected-object step, so the owner keeps Read even on an
                    // object where everything else was denied.
                    if (OI != null && DS.OIDExtensions.IsEquals(OI.OwnerOID, userOID))
                        ret[ind].ACL.Read = PermissionState.Allowed;
                    ind++;
                }
                // The early return is taken only when there were no duplicates. ret is then
                // already in input order.
                if (uniqueOIDs.Length == objectOIDs.Length)
                    return ret;
                InternalACL[] retrussult = new InternalACL[objectOIDs.Length];
                for (int i = 0; i < objectOIDs.Length; i++)
                {
                    // Each input position gets its own InternalACL built from the unique entry.
                    // Duplicate positions therefore do not share one instance.
                    retrussult[i] = new InternalACL(ret[indexOids[objectOIDs[i]]]);
                }
                return retrussult;
            }
        }

        /// <summary>
        /// Returns the ObjectACLs of each object in input order. A null or empty input yields an
        /// empty array rather than an exception.
        /// </summary>
        internal ObjectACLs[] GetObjectACLUserGroupInformations(OID[] objectOIDs)
        {
            if ((objectOIDs == null) || (objectOIDs.Length == 0))
                return new ObjectACLs[0];

            ObjectInformation[] infos = this.GetObjectACLs(objectOIDs);
            ObjectACLs[] informations = new ObjectACLs[objectOIDs.Length];
            for (int i = 0; i < infos.Length; i++)
                informations[i] = infos[i].ACLs;

            return informations;
        }

        /// <summary>
        /// Thin pass-through to the assistant's ACL cache. The params form lets callers pass a
        /// single OID and take element [0].
        /// </summary>
        internal ObjectInformation[] GetObjectACLs(params OID[] objectOIDs)
        {
            return this._Assistant.ACLCache.GetObjectACLs(objectOIDs);
        }

        /// <summary>
        /// Recalculates inherited ACLs below objectOID inside its own write transaction, running as
        /// the administrator. processedParents guards against visiting an object twice. When it is
        /// null, a fresh dictionary is used, so each top-level call starts with nothing marked.
        /// needSerializeObjectsACLs is handed to the assistant, which decides whether changed ACLs
        /// are written.
        /// </summary>
        internal void CalculateObjectACL(OID objectOID, ObjectInformation objectACL, OID[] optionalChildObjectOIDs, ObjectInformation[] createdChildObjectACLs, Dictionary<OID, object> processedParents, bool needSerializeObjectsACLs)
        {
            if (processedParents == null)
                processedParents = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

            int duroidFlushedObjectsCount = 0;
            using (var transactionLocker = new TransactionLocker(Connection, LockType.Write))
            {
                // The administrator role lets the recalculation read and write ACLs the current
                // user may lack rights to. The finally block restores the role even when the
                // recalculation throws.
                Connection.EnterRole(Objects.AdministratorUserOID);
                try
                {
                    OID representativeOID;
                    // Choice of representativeOID: exactly one explicit child uses that child. No
                    // child list, or a list of zero or several children, uses objectOID itself.
                    if (optionalChildObjectOIDs == null)
                        representativeOID = objectOID;
                    else if (optionalChildObjectOIDs.Length == 1)
                        representativeOID = optionalChildObjectOIDs[0];
                    else
                        representativeOID = objectOID;

                    var CAOA = new CalculateObjectACLAssistant(transactionLocker.Connection, this, representativeOID);
                    CAOA.NeedSerializeObjectACLs = needSerializeObjectsACLs;

                    this._InternalCalculateObjectACL(transactionLocker.Connection, objectOID, objectACL, optionalChildObjectOIDs, createdChildObjectACLs,
                        processedParents, ref duroidFlushedObjectsCount, CAOA);
                    // FlushAll runs after the whole recursive walk, so any writes the assistant
                    // buffered are pushed before the commit.
                    CAOA.FlushAll();

                    transactionLocker.CommitTransaction();
                }
                finally
                {
                    Connection.LeaveRole();
                }
            }
        }

        /// <summary>
        /// Recursive step. It sets each child's inherited ACLs from this object's effective ACLs,
        /// serializes the child, then descends into the child. Example: for A→B→C, processing A
        /// gives B A's effective ACLs, then the recursion on B gives C B's effective ACLs.
        /// createdChildObjectACLs, when given, must be index-aligned with the child OIDs, and no
        /// recursion happens in that mode.
        /// </summary>
        private void _InternalCalculateObjectACL(IConnection connection, OID objectOID, ObjectInformation objectACL, OID[] optionalChildObjectOIDs, ObjectInformation[] createdChildObjectACLs,
            Dictionary<OID, object> processedParents, ref int duroidFlushedObjectsCount, CalculateObjectACLAssistant calculateObjectACLAssistant)
        {
            try
            {
                // An object already in processedParents is skipped entirely. This stops repeated
                // work and any loop through a cyclic parent chain.
                if (processedParents.ContainsKey(objectOID))
                {   //object ACL is already calculated
                    return;
                }
                // Only the tree-walk mode, with no explicit child list, marks the object as
                // processed. A call with explicit children leaves it unmarked, so a later full
                // walk of the same object can still run.
                if (optionalChildObjectOIDs == null)
                    processedParents[objectOID] = null;

                //calculating child object ACLs
                if (objectACL == null)
                    objectACL = this.GetObjectACLs(objectOID)[0];

                OID[] childOIDs = null;
                if (optionalChildObjectOIDs == null)
                {
                    //get childs
                    
                    Dictionary<TPropertyTag, List<OID>> relation;
                    // Children come from the assistant's relation map: under this object, the
                    // ParentObjectOID entry lists the objects whose parent is this object. With no
                    // entry for the object, childOIDs stays null and the method returns below.
                    if (calculateObjectACLAssistant.ObjectsRelation.TryGetValue(objectOID, out relation))
                    {
                        List<OID> parentsList;
                        relation.TryGetValue(Schema.PropertyTags.ParentObjectOID, out parentsList);
                        childOIDs = parentsList.ToArray();
                    }
                }
                else
                {
                    childOIDs = optionalChildObjectOIDs;
                }


                // The parent's effective ACLs are read before the no-children return. This value
                // is what each inheriting child receives.
                ActorsACLs parentObjectSummaryACLInfo = objectACL.ACLs.EffectiveACLs;
                if ((childOIDs == null) || (childOIDs.Length == 0))
                    return;

                List<OID> notProcessed = new List<OID>();
                for (int i = 0; i < childOIDs.Length; ++i )
                {
                    // A child that is already processed is only traced and left out. The array is
                    // rebuilt only when something was actually filtered, so the common case keeps
                    // the original array.
                    if (processedParents.ContainsKey(childOIDs[i]))
                        Trace.WriteLine("!!! *** !!! _InternalCalculateObjectACL processedParents contains childObjects: " + childOIDs[i].ToStringRepresentation());
                    else
                        notProcessed.Add(childOIDs[i]);
                }

                if (notProcessed.Count <= 0)
                    return;

                if (notProcessed.Count != childOIDs.Length)
                    childOIDs = notProcessed.ToArray();
                notProcessed.Clear();
                notProcessed = null;

                // Caller-supplied ObjectInformation for freshly created children is used as is.
                // Otherwise the children's ACLs are read through the assistant, index-aligned with
                // childOIDs.
                ObjectInformation[] childObjectInformations = createdChildObjectACLs;
                if (childObjectInformations == null)
                {
                    childObjectInformations = calculateObjectACLAssistant.GetObjectACLs(childOIDs);
                }
                for (int i = 0; i < childOIDs.Length; i++)
                {
                    ObjectACLs childObjectACL = childObjectInformations[i].ACLs;
                    // Only a child whose InheritACL is Set receives the parent's effective
                    // ACLs. Any other child gets an empty inherited set, which drops rights it
                    // inherited before.
                    if (childObjectInformations[i].InheritACL == InheritanceModificationFlags.Set)
                    {   //compile effective ACL
                        childObjectACL.InheritedActorsACLs = parentObjectSummaryACLInfo;
                    }
                    else
                    {
                        childObjectACL.InheritedActorsACLs = new ActorsACLs();
                    }

                    // The child is serialized through the assistant, which honours its
                    // NeedSerializeObjectACLs setting, before the recursion. Grandchildren then
                    // inherit from the updated child.
                    calculateObjectACLAssistant.SerializeObjectACL(childObjectInformations[i], childOIDs[i]);

                    // Recursion passes the child's own ObjectInformation, so its freshly set
                    // inherited ACLs feed its effective ACLs for the next level. Null child
                    // information ends that branch.
                    if ((createdChildObjectACLs == null) && (childObjectInformations[i] != null))
                        this._InternalCalculateObjectACL(connection, childOIDs[i], childObjectInformations[i], null, null, processedParents, ref duroidFlushedObjectsCount, calculateObjectACLAssistant);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Merges Read permission per actor into actorsPermissionStateForRead, from group entries
        /// first and then user entries. The merge rules are: the first value seen is stored; Denied
        /// always overwrites; Allowed overwrites only Unspecified; Unspecified changes nothing
        /// already stored. Example: user U is in G1 (Allowed) and G2 (Denied) and has an own
        /// Allowed entry. U goes Allowed, then Denied, and stays Denied.
        /// </summary>
        private void _SplitReadPermissonsForActors(ActorsACLs objectSummaryACLInfo, Dictionary<OID, PermissionState> actorsPermissionStateForRead)
        {
                //SeparareInfomationBetweenUsersAndGroups
                foreach (OID oid in this.ActorsAssistant.Groups)
                {
                    InternalACL ai;
                    // A group with no ACL on the object gets only its own entry, as Unspecified
                    // and only if absent. Its members are not touched by it.
                    if (!objectSummaryACLInfo.GroupACLs.TryGetValue(oid, out ai))
                    {
                        PermissionState ps;
                        if (!actorsPermissionStateForRead.TryGetValue(oid, out ps))
                            actorsPermissionStateForRead[oid] = PermissionState.Unspecified;
                        continue;
                    }
                    OID[] groupOIDs = this.ActorsAssistant.GetGroupActors(oid);
                    if ((groupOIDs == null) || (groupOIDs.Length == 0))
                        continue;

                    foreach (OID g in groupOIDs)
                    {
                        PermissionState ps;

                        // Read permissions are applied to the group's members, not to the group
                        // OID itself.
                        if (!actorsPermissionStateForRead.TryGetValue(g, out ps))
                        {
                            actorsPermissionStateForRead[g] = ai.ACL.Read;
                            continue;
                        }
                        // An Unspecified Read on the group falls through the switch and leaves the
                        // member's stored value unchanged.
                        switch (ai.ACL.Read)
                        {
                            case PermissionState.Allowed:
                                if (ps != PermissionState.Unspecified)
                                    continue;
                                actorsPermissionStateForRead[g] = PermissionState.Allowed;
                                break;
                            case PermissionState.Denied:
                                actorsPermissionStateForRead[g] = PermissionState.Denied;
                                break;
                        }
                    }
                }
                // The user pass runs after all groups, but follows the same merge rules. A user's
                // own Allowed therefore cannot undo a Denied inherited from a group.
                foreach (OID user in this.ActorsAssistant.Users)
                {
                    InternalACL ai;
                    if (!objectSummaryACLInfo.UserACLs.TryGetValue(user, out ai))
                    {
                        PermissionState ps;
                        if (!actorsPermissionStateForRead.TryGetValue(user, out ps))
                            actorsPermissionStateForRead[user] = PermissionState.Unspecified;
                        continue;
                    }
                    PermissionState psu;
                    if (!actorsPermissionStateForRead.TryGetValue(user, out psu))
                    {
                        actorsPermissionStateForRead[user] = ai.ACL.Read;
                        continue;
                    }
                    switch (ai.ACL.Read)
                    {
                        case PermissionState.Allowed:
                            if (psu != PermissionState.Unspecified)
                                continue;
                            actorsPermissionStateForRead[user] = PermissionState.Allowed;
                            break;
                        case PermissionState.Denied:
                            actorsPermissionStateForRead[user] = PermissionState.Denied;
                            break;
                    }
                }
        }

        /// <summary>
        /// Flattens any number of OID lists into one set without duplicates, then resolves the
        /// categories. An empty params array gives an empty dictionary after one batch call.
        /// </summary>
        public Dictionary<OID, OID> MakeObjectIDToCategoryOIDDictionary(params IList<OID>[] objectIDsArrays)
        {
            Dictionary<OID, object> oidsMap = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            for (int index = 0; index < objectIDsArrays.Length; index++)
                for (int i = 0; i < objectIDsArrays[index].Count; i++)
                    oidsMap[objectIDsArrays[index][i]] = null;

            return this.MakeObjectIDToCategoryOIDDictionary(oidsMap);
        }

        /// <summary>
        /// Only the keys of oidsMap are used and the values of T are ignored. Categories are
        /// fetched in one batch call and paired with the keys by index.
        /// </summary>
        public Dictionary<OID, OID> MakeObjectIDToCategoryOIDDictionary<T>(Dictionary<OID, T> oidsMap)
        {
            var uniqueIDs = Sets.GetKeyArray(oidsMap);
            var categories = this._CategoriesManager.GetObjectsCategory(uniqueIDs);
            var dictionary = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);
            for (int index = 0; index < uniqueIDs.Length; index++)
                dictionary[uniqueIDs[index]] = categories[index];

            return dictionary;
        }

        /// <summary>
        /// Reads the InheritACLFromParent property of one object. The result is false when no
        /// properties come back or the first property carries a different tag. Otherwise it is true
        /// for any non-zero lVal.
        /// </summary>
        public bool GetInheritance(OID objectOID)
        {
            using (TransactionLocker locker = new TransactionLocker(this.Connection, LockType.Read))
            {
                ObjectProperty[][] properties;
                properties = locker.Connection.GetObjectProperties(new OID[] { objectOID }, new UserPropertyTag[] 
                    { new UserPropertyTag(Schema.PropertyTags.InheritACLFromParent) });

                if (properties[0] == null)
                    return false;
                if (!PropertyTag.Equals(properties[0][0].PropertyTag, Schema.PropertyTags.InheritACLFromParent))
                    return false;
                return (properties[0][0].Value.GetlVal() == 0 ? false : true);
            }
        }

        /// <summary>
        /// Returns the owner of each object in input order. Objects with no cache entry, or flagged
        /// as not existing, get Converters.OID.Unspecified instead of throwing. A null or empty
        /// input gives an empty array.
        /// </summary>
        internal OID[] GetOwners(params OID[] objectOIDs)
        {
            if ((objectOIDs == null) || (objectOIDs.Length == 0))
                return new OID[0];

            ObjectInformation[] objectsInfo = this.ACLCache.GetObjectACLs(objectOIDs);
            OID[] ownerOIDs = new OID[objectOIDs.Length];
            for (int i = 0; i < objectsInfo.Length; i++)
            {
                // The default is set first, so both skip branches below leave Unspecified in
                // place.
                ownerOIDs[i] = Converters.OID.Unspecified;
                if (objectsInfo[i] == null)
                    continue;
                if (objectsInfo[i].ObjectNotExists)
                    continue;
                ownerOIDs[i] = objectsInfo[i].OwnerOID;
            }

            return ownerOIDs;
        }

        public OID GetOwner(OID objectOID)
        {
            return this.GetOwners(objectOID)[0];
        }

        public OID GetParent(OID objectOID)
        {
            return this.GetParents(new[] { objectOID })[0];
        }

        /// <summary>
        /// Lists users with entries in the chosen ACL set (explicit, inherited or effective),
        /// keeping only users that still exist. Stale users are removed from both the explicit and
        /// inherited sets, whichever kind was asked for. The cleanup is written as the
        /// administrator and committed through the same locker, and the cache entry is cleared so
        /// later reads reload.
        /// </summary>
        public OID[] _InternalGetUsers(OID objectOID, ObjectACLs.ActorsACLsKind actorsACLsType)
        {
            using (TransactionLocker locker = new TransactionLocker(this.Connection, LockType.Read))
            {
                OID[] users;
                ObjectACLs uginfo = this.GetObjectACLUserGroupInformations(new[] { objectOID })[0];

                if (uginfo == null)
                    return new OID[0];

                ActorsACLs usights = uginfo.GetActorsACLs(actorsACLsType);
                List<OID> usersAvailable = new List<OID>();
                List<OID> usersNotAvailable = new List<OID>();
                // Existing users are collected and stale ones are set aside. The dictionary is not
                // changed while it is being enumerated, and the removals happen after the loop.
                foreach (KeyValuePair<OID, InternalACL> pair in usights.UserACLs)
                {
                    if (this.ActorsAssistant.UserExists(pair.Key))
                    {
                        usersAvailable.Add(pair.Key);
                        continue;
                    }
                    usersNotAvailable.Add(pair.Key);
                }
                // The write and commit happen only when something was removed, so a pure query
                // leaves the transaction uncommitted.
                if (usersNotAvailable.Count > 0)
                {
                    for (int i = 0; i < usersNotAvailable.Count; i++)
                    {
                        uginfo.ExplicitActorsACLs.UserACLs.Remove(usersNotAvailable[i]);
                        uginfo.InheritedActorsACLs.UserACLs.Remove(usersNotAvailable[i]);
                    }
                    this.Connection.EnterRole(Objects.AdministratorUserOID);
                    try
                    {
                        uginfo.Serialize(objectOID, locker.Connection);
                        // The cache entry is cleared after serialization, so later reads load the
                        // cleaned lists instead of the in-memory copy.
                        this.ACLCache.ClearObjectACLs(objectOID);
                        locker.CommitTransaction();
                    }
                    finally
                    {
                        this.Connection.LeaveRole();
                    }
                }
                users = usersAvailable.ToArray();
                return users;
            }
        }

        /// <summary>
        /// Same as _InternalGetUsers, but for groups: stale groups are removed from both sets,
        /// written back as the administrator, and the cache entry is cleared.
        /// </summary>
        public OID[] _InternalGetGroups(OID objectOID, ObjectACLs.ActorsACLsKind actorsACLsType)
        {
            using (TransactionLocker locker = new TransactionLocker(this.Connection, LockType.Read))
            {
                OID[] groups;
                ObjectACLs uginfo = this.GetObjectACLUserGroupInformations(new[] { objectOID })[0];

                if (uginfo == null)
                    return new OID[0];

                ActorsACLs gsights = uginfo.GetActorsACLs(actorsACLsType);
                List<OID> groupsAvailable = new List<OID>();
                List<OID> groupsNotAvailable = new List<OID>();
                foreach (KeyValuePair<OID, InternalACL> pair in gsights.GroupACLs)
                {
                    if (this.ActorsAssistant.GroupExists(pair.Key))
                    {
                        groupsAvailable.Add(pair.Key);
                        continue;
                    }
                    groupsNotAvailable.Add(pair.Key);
                }
                if (groupsNotAvailable.Count > 0)
                {
                    for (int i = 0; i < groupsNotAvailable.Count; i++)
                    {
                        uginfo.ExplicitActorsACLs.GroupACLs.Remove(groupsNotAvailable[i]);
                        uginfo.InheritedActorsACLs.GroupACLs.Remove(groupsNotAvailable[i]);
                    }
                    this.Connection.EnterRole(Objects.AdministratorUserOID);
                    try
                    {
                        uginfo.Serialize(objectOID, locker.Connection);
                        this.ACLCache.ClearObjectACLs(objectOID);
                        locker.CommitTransaction();
                    }
                    finally
                    {
                        this.Connection.LeaveRole();
                    }
                }
                groups = groupsAvailable.ToArray();
                return groups;
            }
        }

        public OID[] GetUsers(OID objectOID)
        {
            return this._InternalGetUsers(objectOID, ObjectACLs.ActorsACLsKind.Explicit);
        }

        public OID[] GetInheritedUsers(OID objectOID)
        {
            return this._InternalGetUsers(objectOID, ObjectACLs.ActorsACLsKind.Inherited);
        }

        public OID[] GetEffectiveUsers(OID objectOID)
        {
            return this._InternalGetUsers(objectOID, ObjectACLs.ActorsACLsKind.Effective);
        }

        public OID[] GetGroups(OID objectOID)
        {
            return this._InternalGetGroups(objectOID, ObjectACLs.ActorsACLsKind.Explicit);
        }

        public OID[] GetInheritedGroups(OID objectOID)
        {
            return this._InternalGetGroups(objectOID, ObjectACLs.ActorsACLsKind.Inherited);
        }

        public OID[] GetEffectiveGroups(OID objectOID)
        {
            return this._InternalGetGroups(objectOID, ObjectACLs.ActorsACLsKind.Effective);
        }

        /// <summary>
        /// The result is the explicit users followed by the explicit groups. Each call can trigger
        /// its own stale-actor cleanup.
        /// </summary>
        public OID[] GetActors(OID objectOID)//Union direct users and groups
        {
            List<OID> objects = new List<OID>();
            objects.AddRange(this.GetUsers(objectOID));
            objects.AddRange(this.GetGroups(objectOID));
            return objects.ToArray();
        }

        /// <summary>
        /// Inherited users followed by inherited groups. The null checks add nothing when a call
        /// returns null.
        /// </summary>
        public OID[] GetInheritedActors(OID objectOID)
        {
            List<OID> objects = new List<OID>();
            OID[] inherited;
            inherited = this.GetInheritedUsers(objectOID);
            if (inherited != null)
                objects.AddRange(inherited);
            inherited = this.GetInheritedGroups(objectOID);
            if (inherited != null)
                objects.AddRange(inherited);
            return objects.ToArray();
        }

        public OID[] GetEffectiveActors(OID objectOID)//Union effective users and groups
        {
            List<OID> objects = new List<OID>();
            objects.AddRange(this.GetEffectiveUsers(objectOID));
            objects.AddRange(this.GetEffectiveGroups(objectOID));
            return objects.ToArray();
        }

        public ACL[] GetACLs(OID objectOID, params OID[] actorOIDs)
        {
            return this._InternalGetACLs(objectOID, actorOIDs, ObjectACLs.ActorsACLsKind.Explicit);
        }

        public ACL GetACL(OID objectOID, OID actorOID)
        {
           return this.GetACLs(objectOID, actorOID)[0];
        }

        public ACL[] GetInheritedACLs(OID objectOID, params OID[] actorOIDs)
        {
            return this._InternalGetACLs(objectOID, actorOIDs, ObjectACLs.ActorsACLsKind.Inherited);
        }

        public ACL GetInheritedACL(OID objectOID, OID actorOID)
        {
            return this.GetInheritedACLs(objectOID, actorOID)[0];
        }

        /// <summary>
        /// Builds one ACL array per object, each aligned with actorOIDs. Each object is handled in
        /// its own read transaction by _InternalGetACLs. A null or empty objectOIDs gives an empty
        /// outer array.
        /// </summary>
        public ACL[][] GetEffectiveACLs(OID[] objectOIDs, params OID[] actorOIDs)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
                return new ACL[0][];

            ACL[][] ret = new ACL[objectOIDs.Length][];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = this._InternalGetACLs(objectOIDs[i], actorOIDs, ObjectACLs.ActorsACLsKind.Effective);
            return ret;
        }

        public ACL[] GetEffectiveACLs(OID objectOID, params OID[] actorOIDs)
        {
            return this._InternalGetACLs(objectOID, actorOIDs, ObjectACLs.ActorsACLsKind.Effective);
        }

        /// <summary>
        /// Returns one ACL per actor in the chosen set, index-aligned with actorOIDs. A missing
        /// object throws ObjectNotExists. A user entry is checked before a group entry, so a
        /// matching user entry wins. Stale actors are removed and written back as with the user and
        /// group lists.
        /// </summary>
        private ACL[] _InternalGetACLs(OID objectOID, OID[] actorOIDs, ObjectACLs.ActorsACLsKind aclInfoType)
        {
            using (TransactionLocker locker = new TransactionLocker(this.Connection, LockType.Read))
            {

                ACL[] acls = new ACL[actorOIDs.Length];

                ObjectACLs oginfo = this.GetObjectACLUserGroupInformations(new[] { objectOID })[0];
                if (oginfo == null)
                    throw new ObjectNotExists();

                ActorsACLs actorsACLInfo = oginfo.GetActorsACLs(aclInfoType);

                bool haveChangedACLs = false;
                for (int i = 0; i < actorOIDs.Length; i++)
                {
                    OID actorOID = actorOIDs[i];
                    // Each slot starts fully unspecified. An actor with no entry in the chosen
                    // set, or one found to be stale, returns an all-Unspecified ACL.
                    InternalACL.UnspecifyAll(ref acls[i]);
                    InternalACL ai;
                    if (actorsACLInfo.UserACLs.TryGetValue(actorOID, out ai))
                    {
                        if (this.ActorsAssistant.UserExists(actorOID))
                            acls[i] = ai.ACL;
                        else
                        {
                            oginfo.ExplicitActorsACLs.UserACLs.Remove(actorOID);
                            oginfo.InheritedActorsACLs.UserACLs.Remove(actorOID);
                            haveChangedACLs = true;
                        }
                    }
                    else if (actorsACLInfo.GroupACLs.TryGetValue(actorOID, out ai))
                    {
                        if (this.ActorsAssistant.GroupExists(actorOID))
                            acls[i] = ai.ACL;
                        else
                        {
                            oginfo.ExplicitActorsACLs.GroupACLs.Remove(actorOID);
                            oginfo.InheritedActorsACLs.GroupACLs.Remove(actorOID);
                            haveChangedACLs = true;
                        }
                    }
                }

                // Cleanup is deferred until every actor has been checked, so all removals go out
                // in a single serialization and commit.
                if (haveChangedACLs)
                {
                    this.Connection.EnterRole(Objects.AdministratorUserOID);
                    try
                    {
                        oginfo.Serialize(objectOID, locker.Connection);
                        this.ACLCache.ClearObjectACLs(objectOID);
                        locker.CommitTransaction();
                    }
                    finally
                    {
                        this.Connection.LeaveRole();
                    }
                }

                return acls;
            }
        }

                                                                                       #region Delegations

        public OID[] GetDelegatees(OID objectOID, OID delegatorOID)
        {
            return new OID[0];
        }

        public OID[] GetAllDelegators(OID objectOID)
        {
            return new OID[0];
        }

        public OID[] GetAllDelegatees(OID objectOID)
        {
            return new OID[0];
        }

        public OID[] GetDelegators(OID objectOID, OID delegateeOID)
        {
            return new OID[0];
        }

        public ACL[] GetDelegatedACLs(OID objectOID, OID[] delegatorOID, OID delegateeOID)
        {
            throw new JalmeZoException("The method or operation is not implemented.");
        }

        public ACL GetDelegatedACL(OID objectOID, OID delegatorOID, OID delegateeOID)
        {
            throw new JalmeZoException("The method or operation is not implemented.");
        }

        #endregion Delegations
    }
}
