/*
 * Changes one object's access-control state inside a write-locked transaction on the shared
 * Connection: its owner, its ACL inheritance flag, and the explicit ACLs of individual actors.
 * SetOwner, ChangeInheritance and _InternalSetACLs follow the same path. Each reads the object's
 * ACL information, lets the owner and administrators-group members through and validates everyone
 * else, writes properties and serialized ACLs through the transaction's connection, and recomputes
 * dependent ACLs with CalculateObjectACL. Each then queues an event when event generation is
 * enabled and commits. ACLCache, shared with the rest of Manager, is updated or cleared around
 * these writes. SetACL and SetACLs both go through _InternalSetACLs, which merges masked fields
 * with _MergeACLs.
 */
using DS;
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal partial class Manager : MarshalByRefObject, IAccessControlManagerComplex, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager, IManager, IAccessControlManagerInternal, IDisposable, IUserManagmentFactory, IObjectDataManagerFactory
    {
        /// <summary>
        /// Transfers ownership of objectOID to ownerOID. The permission check runs before the
        /// equality test, so a caller who is neither owner nor administrator goes through
        /// ValidateChangeOwner even when ownerOID already owns the object. When the owners match,
        /// the method returns without writing, recalculating, sending an event or calling
        /// CommitTransaction.
        /// </summary>
        public void SetOwner(OID objectOID, OID ownerOID)
        {
            // Every read and write below happens under one write lock, and CommitTransaction is
            // reached only at the end of the full path. An exception on the way leaves the using
            // block without a commit.
            using (var transactionLocker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
            {
                // Runs before the permission check and before any write, so whatever
                // CheckUserExists does with an unknown ownerOID happens while nothing has been
                // changed yet.
                _UserManager.CheckUserExists(ownerOID);

                // A one-element array is passed, so [0] is this object's entry; the owner read
                // here is reported as the old owner in the event.
                OID currentOwnerOID = GetObjectACLs(new OID[] { objectOID })[0].OwnerOID;

                // The identity tested is Connection.UserOID, not the RoleManager identities later
                // written into the event as author and acting author.
                if(!Converters.OID.Equals(Connection.UserOID, currentOwnerOID) &&
                    !_UserManager.IsUserInGroup(Connection.UserOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID))
                    ValidateChangeOwner(objectOID);

                if(Converters.OID.Equals(ownerOID, currentOwnerOID)) return;

                // The in-memory cache gets the new owner before the owner property is written to
                // the database.
                _Assistant.ACLCache.ChangeOwner(objectOID, ownerOID);

                transactionLocker.Connection.WriteObjectProperties(new[] { objectOID },
                new[]{new[]
                    {
                        Converters.Properties.UserPropertyBuilder.Create(
                            ownerOID,
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID)
                    }}, false);

                // ACLs are read again after the owner change and written back through the
                // transaction connection, so the stored ACL data is rewritten together with the
                // new owner property.
                GetObjectACLs(new OID[] { objectOID })[0].ACLs.Serialize(objectOID, transactionLocker.Connection);

                //Changing object`s owner affects everything ACL-wise. 

                CalculateObjectACL(objectOID, null, null, null, null, true);

                // An event is built only when both the events manager and the queue manager ask
                // for one.
                if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Keys use the OID equality comparer, so equal OIDs among the three collapse
                    // into one key; the null values are placeholders. Only the object's own
                    // category is read back from the result.
                    var toCategoryOIDs = new Dictionary<OID, object>(3, Converters.OID.EqualityComparer.Instance);

                    toCategoryOIDs[currentOwnerOID] = null;
                    toCategoryOIDs[ownerOID] = null;
                    toCategoryOIDs[objectOID] = null;

                    // Maps each key OID to its category, which is then read by the object's OID
                    // below.
                    var objectIdsToCategoryIds = MakeObjectIDToCategoryOIDDictionary(toCategoryOIDs);

                    var @event = new DS.Events._Event();

                    @event.AuthorInfo.AgentId = RoleManager.ActAsUserOID;
                    @event.ActingAuthorInfo.AgentId = RoleManager.ActingUserOID;
                    @event.AuthorSessionID = USID;

                    var info = new DS.Events.ObjectOwnerChanged();

                    info.AffectedObjectId = objectOID;
                    Converters.OID.SetNullableCategoryOID(ref info.AffectedObjectCategory, objectIdsToCategoryIds[info.AffectedObjectId]);
                    info.OldOwner.AgentId = currentOwnerOID;
                    info.NewOwner.AgentId = ownerOID;
                    @event.Info.SetaObjectOwnerChanged(info);

                    // The event is queued before CommitTransaction.
                    _EventsQueueManager.Send(@event);
                }

                transactionLocker.CommitTransaction();
            }
        }

        /// <summary>
        /// Delegates to SetParents with one-element arrays. It returns true whenever SetParents
        /// returns without throwing, so the result carries no further information.
        /// </summary>
        public bool SetParent(OID objectOID, OID parentOID)
        {
            SetParents(new OID[] { objectOID }, new OID[] { parentOID });
            return true;
        }

        /// <summary>
        /// Changes how objectOID takes ACLs from its parent. It returns false when the stored flag
        /// already equals modification, before any permission check or write, and true after a
        /// committed change. Reset and Set recompute the object from its parent; ResetAndCopy turns
        /// the parent's ACLs into the object's own explicit entries.
        /// </summary>
        public bool ChangeInheritance(OID objectOID, InheritanceModificationFlags modification)
        {
            using (var transactionLocker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
            {
                // The entry supplies the current flag, the owner for the permission test, the
                // parent used by the recalculation or copy, and the ACLs that get serialized.
                ObjectInformation objectInformation = GetObjectACLs(new OID[] { objectOID })[0];

                if(objectInformation.InheritACL == modification) return false;

                if(!Converters.OID.Equals(Connection.UserOID, objectInformation.OwnerOID) &&
                    !_UserManager.IsUserInGroup(Connection.UserOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID))
                    ValidateChangeACL(objectOID);

                // Keeps the previous value for the event's OldFlagValue, because the next line
                // overwrites it on the shared ObjectInformation.
                var oldInheritACL = objectInformation.InheritACL;
                objectInformation.InheritACL = modification;

                // The stored property is a 0/1 flag. Reset and
                // ResetAndCopy both store 0, and every other value stores
                // 1. The two zero cases are told apart only by the switch below.
                transactionLocker.Connection.WriteObjectProperties(new[] { objectOID },
                new[] { new[] {
                    Dravodor.JalmeZo.ApplicationServer.
                        Converters.Properties.UserPropertyBuilder.Create(
                            modification == InheritanceModificationFlags.Reset ||
                            modification == InheritanceModificationFlags.ResetAndCopy ? 0 : 1,
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.InheritACLFromParent)
                } }, false);

                // Writes the ACLs carrying the new InheritACL before any recalculation or copy.
                objectInformation.ACLs.Serialize(objectOID, transactionLocker.Connection);

                // Cleared before the switch so the work below starts without entries cached under
                // the old setting. It is cleared again after the commit.
                ACLCache.ClearObjectACLs(new OID[] { objectOID });

                // Any value other than Reset, Set and ResetAndCopy matches no case. For such a
                // value only the flag property and the serialized ACLs above are written.
                switch (modification)
                {
                    // Recalculation starts at the parent and names objectOID in the forced list,
                    // so the object itself is recomputed under its new flag.
                    case InheritanceModificationFlags.Reset:
                    case InheritanceModificationFlags.Set:

                        //Changing inheritance affects everything ACL-wise. 
                        CalculateObjectACL(objectInformation.ParentOID, null, new DS.OID[] { objectOID }, null, null, true);

                        break;
                    // Example: if the parent's effective ACLs grant Read to a group, that grant
                    // becomes an explicit entry on the object and the inherited set is left empty.
                    case InheritanceModificationFlags.ResetAndCopy:

                        CopyObjectACLs(new OID[] { objectInformation.ParentOID }, new OID[] { objectOID }, true);
                        objectInformation.ACLs.ExplicitActorsACLs = objectInformation.ACLs.EffectiveACLs;
                        objectInformation.ACLs.InheritedActorsACLs = new ActorsACLs();
                        // Serialized a second time because the explicit and inherited sets were
                        // replaced after the first write.
                        objectInformation.ACLs.Serialize(objectOID, transactionLocker.Connection);

                        break;
                }

                if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // One OID is passed, so [0] is objectOID's category.
                    var toCategoryOIDs = _CategoriesManager.GetObjectsCategory(new OID[] { objectOID })[0];

                    var @event = new DS.Events._Event();

                    @event.AuthorInfo.AgentId = RoleManager.ActAsUserOID;
                    @event.ActingAuthorInfo.AgentId = RoleManager.ActingUserOID;
                    @event.AuthorSessionID = USID;

                    var info = new DS.Events.ObjectACLInheritanceFlagChanged();

                    info.AffectedObjectId = objectOID;
                    Converters.OID.SetNullableCategoryOID(ref info.AffectedObjectCategory, toCategoryOIDs);
                    // The event carries booleans. True means Set, and every other
                    // value, including ResetAndCopy, is reported as false.
                    if (oldInheritACL == InheritanceModificationFlags.Set)
                        info.OldFlagValue = true;
                    // Example: a change from Set to ResetAndCopy reports OldFlagValue true and
                    // NewFlagValue false, the same as a change from Set to Reset.
                    if (modification == InheritanceModificationFlags.Set)
                        info.NewFlagValue = true;
                    @event.Info.SetaObjectACLInheritanceFlagChanged(info);

                    _EventsQueueManager.Send(@event);
                }

                transactionLocker.CommitTransaction();

                // Cleared again after the commit, which drops anything cached between the first
                // clear and here, including entries loaded by the recalculation or copy.
                ACLCache.ClearObjectACLs(new OID[] { objectOID });

                return true;
            }
        }

        /// <summary>
        /// Single-actor form of SetACLs. A false result becomes an ApplicationException naming the
        /// object and the actor. _InternalSetACLs gives false for an actor that is neither group
        /// nor user yet not Unknown; an Unknown actor already throws inside it.
        /// </summary>
        public void SetACL(OID objectOID, OID actorOID, ACL acl, ACL.Fields aclFieldsMask)
        {
            if (!SetACLs(objectOID, new OID[] { actorOID }, new ACL[] { acl }, new[] { aclFieldsMask })[0])
                throw new ApplicationException(
                    string.Format(
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource.UnavailableActorPermissionSet,
                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectOID),
                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(actorOID)));
        }
        /// <summary>
        /// Copies newField into field only when fieldMask's bit is present in fieldsMask. Example:
        /// fieldsMask Read|Modify with fieldMask Delete leaves field unchanged.
        /// </summary>
        private static void _MergeACLField<T>(ref T field, T newField, ACL.Fields fieldsMask, ACL.Fields fieldMask)
        {
            if ((fieldsMask & fieldMask) != 0) field = newField;
        }
        /// <summary>
        /// Merges newACL into acl under aclFieldsMask. It is used only for actors that already have
        /// an explicit entry; new actors take newACL whole.
        /// </summary>
        private static void _MergeACLs(ref ACL acl, ACL newACL, ACL.Fields aclFieldsMask)
        {
            // (ACL.Fields)(-1) has every bit set, so the whole ACL is replaced in one assignment.
            // This is also the mask used for every actor when SetACLs gets a null mask array.
            if (aclFieldsMask == (ACL.Fields)(-1))
            {
                acl = newACL;
                return;
            }

            // Each of the twelve listed fields is copied only if its bit is set. Example: mask
            // Read|Delete takes Read and Delete from newACL and keeps the other ten fields from
            // acl.
            _MergeACLField(ref acl.ChangeOwner, newACL.ChangeOwner, aclFieldsMask, ACL.Fields.ChangeOwner);
            _MergeACLField(ref acl.CreateChildren, newACL.CreateChildren, aclFieldsMask, ACL.Fields.CreateChildren);
            _MergeACLField(ref acl.Delegate, newACL.Delegate, aclFieldsMask, ACL.Fields.Delegate);
            _MergeACLField(ref acl.Delete, newACL.Delete, aclFieldsMask, ACL.Fields.Delete);
            _MergeACLField(ref acl.DeleteChildren, newACL.DeleteChildren, aclFieldsMask, ACL.Fields.DeleteChildren);
            _MergeACLField(ref acl.DeniedPropertyTagsForChildCreation, newACL.DeniedPropertyTagsForChildCreation, aclFieldsMask, ACL.Fields.DeniedPropertyTagsForChildCreation);
            _MergeACLField(ref acl.DeniedPropertyTagsForChildDeletion, newACL.DeniedPropertyTagsForChildDeletion, aclFieldsMask, ACL.Fields.DeniedPropertyTagsForChildDeletion);

            _MergeACLField(ref acl.AllowedPropertyTagsForChildCreation, newACL.AllowedPropertyTagsForChildCreation, aclFieldsMask, ACL.Fields.AllowedPropertyTagsForChildCreation);
            _MergeACLField(ref acl.AllowedPropertyTagsForChildDeletion, newACL.AllowedPropertyTagsForChildDeletion, aclFieldsMask, ACL.Fields.AllowedPropertyTagsForChildDeletion);

            _MergeACLField(ref acl.Modify, newACL.Modify, aclFieldsMask, ACL.Fields.Modify);
            _MergeACLField(ref acl.ModifyAccessRights, newACL.ModifyAccessRights, aclFieldsMask, ACL.Fields.ModifyAccessRights);
            _MergeACLField(ref acl.Read, newACL.Read, aclFieldsMask, ACL.Fields.Read);
        }

        /// <summary>
        /// actorOIDs and infoACLs are parallel, so infoACLs[i] applies to actorOIDs[i]. When
        /// aclFieldsMasks is not null it is indexed the same way; when it is null, all fields
        /// apply. The returned array has one flag per actor.
        /// </summary>
        public bool[] SetACLs(OID objectOID, OID[] actorOIDs, ACL[] infoACLs, ACL.Fields[] aclFieldsMasks)
        {
            if (actorOIDs == null || actorOIDs.Length == 0) throw new ArgumentNullException("contentOIDs");
            if (infoACLs == null) throw new ArgumentNullException("infoACLs");
            if (infoACLs.Length != actorOIDs.Length) throw new ArgumentException("infoACLs.Length != contentOIDs.Length");

            return _InternalSetACLs(objectOID, actorOIDs, infoACLs, aclFieldsMasks);
        }
        /// <summary>
        /// Applies every actor's ACL in one write transaction. result[i] starts false and becomes
        /// true only for a group or user actor that was stored or merged. An Unknown actor throws
        /// before the object's ACLs are read.
        /// </summary>
        private bool[] _InternalSetACLs(OID objectOID, OID[] actorOIDs, ACL[] infoACLs, ACL.Fields[] aclFieldsMasks)
        {
            using (var transactionLocker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
            {
                bool[] result = new bool[actorOIDs.Length];

                // The owner comes from GetOwner here, where SetOwner and ChangeInheritance take it
                // from GetObjectACLs; the owner/administrator rule is the same.
                OID owner = GetOwner(objectOID);
                if(!Converters.OID.Equals(Connection.UserOID, owner) &&
                    !_UserManager.IsUserInGroup(Connection.UserOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID))
                    ValidateChangeACL(objectOID);

                // actorsTypes[i] is read alongside actorOIDs[i] and infoACLs[i] in both loops
                // below.
                var actorsTypes = WhatAre(actorOIDs);
                for (int i = 0; i < actorsTypes.Length; i++)
                {
                    // Any Unknown identity aborts the call before anything is changed, even when
                    // other actors in the batch are valid.
                    if (actorsTypes[i] == ActorIdentity.Unknown)
                        throw new ApplicationException(
                            string.Format("ActorIdentity.Unknown for actorOID={0}",
                            actorOIDs[i].ToStringRepresentation()));
                }

                ObjectInformation oi = GetObjectACLs(new OID[] { objectOID })[0];
                // The group and user dictionaries reached through explicitACLs are changed in
                // place below and later written out by serializing oi.ACLs.
                ActorsACLs explicitACLs = oi.ACLs.ExplicitActorsACLs;

                // These eight lists are parallel. With events on, each group or user actor adds
                // exactly one entry to every list, and other actors add none, so index k in all
                // eight describes the same actor.
                var accessRightsAllow = new List<List<ACLAccessInfo>>();
                var accessRightsDeny = new List<List<ACLAccessInfo>>();

                var oldAccessRightsAllow = new List<List<ACLAccessInfo>>();
                var oldAccessRightsDeny = new List<List<ACLAccessInfo>>();

                var deniedPropertyTagsForChildCreationAdd = new List<List<TPropertyTag>>();
                var deniedPropertyTagsForChildCreationRemove = new List<List<TPropertyTag>>();

                var deniedPropertyTagsForChildDeletionAdd = new List<List<TPropertyTag>>();
                var deniedPropertyTagsForChildDeletionRemove = new List<List<TPropertyTag>>();

                // Computed once, so every actor in the batch follows the same decision about
                // filling the event lists.
                bool generateEvents = Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents;

                // Built over all actors before the loop. Analyze may rewrite each newACL by
                // reference before it is stored or merged, and Calculate runs after the loop.
                var explicitActorManager = new ExplicitReadActorManager(objectOID, actorOIDs);

                for (int i = 0; i < actorsTypes.Length; i++)
                {
                    ACL newACL = infoACLs[i];
                    // Without a mask array the full-bit mask is used, so an existing entry is
                    // replaced completely.
                    ACL.Fields aclFieldsMask = aclFieldsMasks == null ? (ACL.Fields)(-1) : aclFieldsMasks[i];

                    explicitActorManager.Analyze(ref newACL, actorOIDs[i]);

                    var actorIdentity = actorsTypes[i];

                    switch (actorIdentity)
                    {
                        case ActorIdentity.Group:
                            {
                                InternalACL oldInternalACL;
                                // An actor without an explicit entry gets newACL whole, and the
                                // mask is not applied. Its old-rights and removed-tag lists are
                                // empty, so all of newACL's rights are reported as new.
                                if (!explicitACLs.GroupACLs.TryGetValue(actorOIDs[i], out oldInternalACL))
                                {
                                    explicitACLs.GroupACLs[actorOIDs[i]] = new InternalACL(newACL);

                                    if (generateEvents)
                                    {
                                        var allowedAccessRights = new List<ACLAccessInfo>();
                                        var deniedAccessRights = new List<ACLAccessInfo>();

                                        var deniedCreatedPropAdded = new List<DS.TPropertyTag>();
                                        var deniedDeletedPropAdded = new List<DS.TPropertyTag>();

                                        Dravodor.JalmeZo.ApplicationServer.Converters.ACLs.FillAccessRights(newACL, allowedAccessRights, deniedAccessRights, deniedCreatedPropAdded, deniedDeletedPropAdded);

                                        // Capacity-zero lists stand for "no previous rights" so
                                        // the event indexes stay aligned.
                                        oldAccessRightsAllow.Add(new List<ACLAccessInfo>(0));
                                        oldAccessRightsDeny.Add(new List<ACLAccessInfo>(0));

                                        accessRightsAllow.Add(allowedAccessRights);
                                        accessRightsDeny.Add(deniedAccessRights);

                                        deniedPropertyTagsForChildCreationAdd.Add(deniedCreatedPropAdded);
                                        deniedPropertyTagsForChildCreationRemove.Add(new List<TPropertyTag>());
                                        deniedPropertyTagsForChildDeletionAdd.Add(deniedDeletedPropAdded);
                                        deniedPropertyTagsForChildDeletionRemove.Add(new List<TPropertyTag>());
                                    }
                                }
                                else
                                {
                                    // oldACL is taken before the merge and handed to
                                    // FillAccessRights with newACL, to split out old and new
                                    // rights and the added and removed denied tags.
                                    var oldACL = oldInternalACL.ACL;
                                    // Merges into the stored entry's ACL field in place, so the
                                    // dictionary keeps the same InternalACL object.
                                    _MergeACLs(ref oldInternalACL.ACL, newACL, aclFieldsMask);

                                    if (generateEvents)
                                    {
                                        var oldAllowedAccessRights = new List<ACLAccessInfo>();
                                        var oldDeniedAccessRights = new List<ACLAccessInfo>();
                                        var newAllowedAccessRights = new List<ACLAccessInfo>();
                                        var newDeniedAccessRights = new List<ACLAccessInfo>();

                                        var deniedCreatedPropAdded = new List<DS.TPropertyTag>();
                                        var deniedDeletedPropAdded = new List<DS.TPropertyTag>();
                                        var deniedCreatedPropRemoved = new List<DS.TPropertyTag>();
                                        var deniedDeletedPropRemoved = new List<DS.TPropertyTag>();

                                        Dravodor.JalmeZo.ApplicationServer.Converters.ACLs.FillAccessRights(newACL, oldACL,
                                            oldAllowedAccessRights, oldDeniedAccessRights, newAllowedAccessRights, newDeniedAccessRights,
                                            deniedCreatedPropAdded, deniedCreatedPropRemoved, deniedDeletedPropAdded, deniedDeletedPropRemoved);

                                        accessRightsAllow.Add(newAllowedAccessRights);
                                        accessRightsDeny.Add(newDeniedAccessRights);
                                        oldAccessRightsAllow.Add(oldAllowedAccessRights);
                                        oldAccessRightsDeny.Add(oldDeniedAccessRights);
                                        deniedPropertyTagsForChildCreationAdd.Add(deniedCreatedPropAdded);
                                        deniedPropertyTagsForChildCreationRemove.Add(deniedCreatedPropRemoved);
                                        deniedPropertyTagsForChildDeletionAdd.Add(deniedDeletedPropAdded);
                                        deniedPropertyTagsForChildDeletionRemove.Add(deniedDeletedPropRemoved);
                                    }

                                    // Only merged entries are invalidated here; newly created
                                    // entries do not call this.
                                    oldInternalACL.InvalidateCache();
                                }
                            } break;
                        // Same steps as the group case, applied to the user dictionary.
                        case ActorIdentity.User:
                            {
                                InternalACL oldInternalACL;
                                if (!explicitACLs.UserACLs.TryGetValue(actorOIDs[i], out oldInternalACL))
                                {
                                    explicitACLs.UserACLs[actorOIDs[i]] = new InternalACL(newACL);

                                    if (generateEvents)
                                    {
                                        var allowedAccessRights = new List<ACLAccessInfo>();
                                        var deniedAccessRights = new List<ACLAccessInfo>();

                                        var deniedCreatedPropAdded = new List<TPropertyTag>();
                                        var deniedDeletedPropAdded = new List<TPropertyTag>();

                                        Dravodor.JalmeZo.ApplicationServer.Converters.ACLs.FillAccessRights(newACL, allowedAccessRights, deniedAccessRights, deniedCreatedPropAdded, deniedDeletedPropAdded);

                                        oldAccessRightsAllow.Add(new List<ACLAccessInfo>(0));
                                        oldAccessRightsDeny.Add(new List<ACLAccessInfo>(0));

                                        accessRightsAllow.Add(allowedAccessRights);
                                        accessRightsDeny.Add(deniedAccessRights);

                                        deniedPropertyTagsForChildCreationAdd.Add(deniedCreatedPropAdded);
                                        deniedPropertyTagsForChildCreationRemove.Add(new List<TPropertyTag>());
                                        deniedPropertyTagsForChildDeletionAdd.Add(deniedDeletedPropAdded);
                                        deniedPropertyTagsForChildDeletionRemove.Add(new List<TPropertyTag>());
                                    }
                                }
                                else
                                {
                                    var oldACL = oldInternalACL.ACL;
                                    _MergeACLs(ref oldInternalACL.ACL, newACL, aclFieldsMask);

                                    if (generateEvents)
                                    {
                                        var oldAllowedAccessRights = new List<ACLAccessInfo>();
                                        var oldDeniedAccessRights = new List<ACLAccessInfo>();
                                        var newAllowedAccessRights = new List<ACLAccessInfo>();
                                        var newDeniedAccessRights = new List<ACLAccessInfo>();

                                        var deniedCreatedPropAdded = new List<TPropertyTag>();
                                        var deniedDeletedPropAdded = new List<TPropertyTag>();
                                        var deniedCreatedPropRemoved = new List<TPropertyTag>();
                                        var deniedDeletedPropRemoved = new List<TPropertyTag>();

                                        Dravodor.JalmeZo.ApplicationServer.Converters.ACLs.FillAccessRights(newACL, oldACL,
                                            oldAllowedAccessRights, oldDeniedAccessRights, newAllowedAccessRights, newDeniedAccessRights,
                                            deniedCreatedPropAdded, deniedCreatedPropRemoved, deniedDeletedPropAdded, deniedDeletedPropRemoved);

                                        accessRightsAllow.Add(newAllowedAccessRights);
                                        accessRightsDeny.Add(newDeniedAccessRights);
                                        oldAccessRightsAllow.Add(oldAllowedAccessRights);
                                        oldAccessRightsDeny.Add(oldDeniedAccessRights);
                                        deniedPropertyTagsForChildCreationAdd.Add(deniedCreatedPropAdded);
                                        deniedPropertyTagsForChildCreationRemove.Add(deniedCreatedPropRemoved);
                                        deniedPropertyTagsForChildDeletionAdd.Add(deniedDeletedPropAdded);
                                        deniedPropertyTagsForChildDeletionRemove.Add(deniedDeletedPropRemoved);
                                    }

                                    oldInternalACL.InvalidateCache();
                                }
                            } break;
                        // Any other identity is logged and skipped with continue. That leaves
                        // result[i] false and adds nothing to the event lists, and SetACL turns
                        // the false into an exception.
                        default:
                            TraceSource.Instance.TraceError(
                                string.Format("_InternalSetACLs actorIdentity for actorOIDs={0} is '{1}' - internal problem", 
                                actorOIDs[i].ToStringRepresentation(), actorsTypes[i]));
                            continue;
                    }

                    // Reached only from the group and user cases.
                    result[i] = true;
                }

                // Runs once after every actor is handled and before serialization, using the
                // transaction connection.
                explicitActorManager.Calculate(transactionLocker.Connection);

                // One serialization writes every actor's change together.
                oi.ACLs.Serialize(objectOID, transactionLocker.Connection);

                // Cleared before the recalculation that starts at the parent and forces objectOID,
                // so the object and its descendants are computed from the new explicit entries.
                ACLCache.ClearObjectACLs(new OID[] { objectOID });

                //Setting ACLs always affects childrens ACLs. 
                //We must calculate children`s ACLs.
                CalculateObjectACL(oi.ParentOID,
                    null,
                    new OID[] { objectOID } /*force calculation of specified objects' ACLs*/, null, null, true);

                // The count is nonzero only when events are on and at least one group or user
                // actor was handled, so no event is built when every actor fell to the default
                // case.
                if (generateEvents && accessRightsAllow.Count != 0)
                {
                    // One OID is passed, so [0] is the object's category, shared by every actor's
                    // entry below.
                    OID category = _CategoriesManager.GetObjectsCategory(new OID[] { objectOID })[0];

                    var events = new List<DS.Events._Event>();

                    var thisEvent = new DS.Events._Event();

                    thisEvent.AuthorInfo.AgentId = RoleManager.ActAsUserOID;
                    thisEvent.ActingAuthorInfo.AgentId = RoleManager.ActingUserOID;
                    thisEvent.AuthorSessionID = USID;

                    var info = new DS.Events.ObjectACLModified();

                    info.AffectedObjectId = objectOID;
                    Converters.OID.SetNullableCategoryOID(ref info.AffectedObjectCategory, category);

                    // This counter indexes all eight lists and advances only for group and user
                    // actors, matching how the lists were filled. Example: identities [User,
                    // other, Group] use indexes 0 and 1, and the Group at i = 2 reads index 1.
                    int deniedAccessRightsCounter = 0;
                    for (int i = 0; i < actorsTypes.Length; i++)
                    {
                        if (actorsTypes[i] == ActorIdentity.Group || actorsTypes[i] == ActorIdentity.User)
                        {
                            info.AffectedAgent.AgentId = actorOIDs[i];
                            info.NewAllowedAccessRights = accessRightsAllow[deniedAccessRightsCounter].ToArray();
                            info.NewDeniedAccessRights = accessRightsDeny[deniedAccessRightsCounter].ToArray();
                            info.OldAllowedAccessRights = oldAccessRightsAllow[deniedAccessRightsCounter].ToArray();
                            info.OldDeniedAccessRights = oldAccessRightsDeny[deniedAccessRightsCounter].ToArray();

                            info.AddedDeniedPropertyTagsForChildCreation = deniedPropertyTagsForChildCreationAdd[deniedAccessRightsCounter].ToArray();
                            info.RemovedDeniedPropertyTagsForChildCreation = deniedPropertyTagsForChildCreationRemove[deniedAccessRightsCounter].ToArray();
                            info.AddedDeniedPropertyTagsForChildDeletion = deniedPropertyTagsForChildDeletionAdd[deniedAccessRightsCounter].ToArray();
                            info.RemovedDeniedPropertyTagsForChildDeletion = deniedPropertyTagsForChildDeletionRemove[deniedAccessRightsCounter].ToArray();

                            thisEvent.Info.SetaObjectACLModified(info);
                            events.Add(thisEvent);

                            deniedAccessRightsCounter++;
                        }
                    }

                    // The whole list is queued in one call, before the commit.
                    _EventsQueueManager.Send(events);
                }

                // Cleared again after the recalculation and before the commit, dropping anything
                // cached since the first clear.
                ACLCache.ClearObjectACLs(new OID[] { objectOID });

                // Commits only after the ACLs are serialized, the recalculation has run and any
                // events are queued; the result array is then returned.
                transactionLocker.CommitTransaction();

                return result;
            }
        }
    }
}
