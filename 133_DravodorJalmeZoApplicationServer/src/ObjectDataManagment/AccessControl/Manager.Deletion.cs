/*
 * Removes object references, object properties and whole objects inside write-locked transactions,
 * and writes properties in batches. Each deletion path first finds objects to delete recursively
 * with ObjectsRemover, checks object locks through an ObjectLocker, changes the database and
 * commits. When event generation is on, parent OIDs and container tags are collected through
 * _GetParentContainers before anything changes. The allOIDs set and the categories map are then
 * shared with _DeleteObjectsAndSendEvents, which marks objects for deferred deletion and sends
 * ChildRemoved events. Objects marked this way are removed for good only by a later
 * DeleteDeferredObjects call.
 */
using System;
using System.Collections.Generic;

using  FUIS = Dravodor.FUIS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

using UserProperty = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty;
using UserPropertyTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag;
using RolesRealization = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using ObjectModificationResult = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModificationResult;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTagConverter = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	///<summary>
	/// Tato trida predstavuje spravce pro reseni vstupu a vystupu z JalmeZou. 
	/// Zabezpecuje, aby na objekty v JalmeZou bylo mozne pristupovat pouze prostrednictvim uctu.
	///</summary>
	internal partial class Manager : MarshalByRefObject, IAccessControlManagerComplex, ApplicationServer.AccessControl.IManager, IManager, IAccessControlManagerInternal, IDisposable, IUserManagmentFactory, IObjectDataManagerFactory
    {
        #region Metody rozhraní IAccessControlManagerFactory

        /// <summary>
        /// The arrays are parallel: for object i and tag j, objectOIDsToRemove[i][j] lists the OIDs
        /// to drop from that tag. The result array comes straight from the data layer and keeps
        /// that layout.
        /// </summary>
        public ObjectModificationResult2[] RemoveObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToRemove, bool skipAccessRightsValidation)
        {
            // Every step below runs in one write transaction, which is committed only at the end
            // of the block.
            using (TransactionLocker lockedConnection = new TransactionLocker(this.Connection, DatabaseProvider.Transactions.LockType.Write))
            {
                // Vrátím, co se odstranilo
                DS.OID[] recurentDelete = new ObjectsRemover(this, skipAccessRightsValidation).DeleteReferences(objectOIDs, containerPropertyTags, objectOIDsToRemove);

                // DeleteReferences can return null; an empty array stands in for it so later
                // Length checks need no null test.
                if (recurentDelete == null)
                    recurentDelete = new DS.OID[0];
                else if (recurentDelete.Length != 0)
                {
                    // Only OIDs that still exist are kept. GetObjectsExistance returns one flag
                    // per input OID in the same order, so index i links a flag to its OID.
                    List<DS.OID> existingObj = new List<DS.OID>();
                    bool[] objExistArr = lockedConnection.Connection.GetObjectsExistance(recurentDelete);
                    for (int i = 0; i < objExistArr.Length; ++i)
                        if (objExistArr[i])
                            existingObj.Add(recurentDelete[i]);
                    recurentDelete = existingObj.ToArray();
                }

                // Notifikace
                DS.OID[] parentOIDs = null;
                // These stay null when events are off. _DeleteObjectsAndSendEvents then skips its
                // notifications because allOIDs is null.
                DS.TPropertyTag[][] containerTags = null;
                Dictionary<DS.OID, object> allOIDs = null;
                Dictionary<DS.OID, DS.OID> categoriesMap = null;



                // Parents and container tags are read here, before the references are removed. The
                // later ChildRemoved events for recursively deleted objects therefore describe the
                // state before this call.
                if (ApplicationServer.Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents && recurentDelete.Length > 0)
                {
                    _GetParentContainers(recurentDelete, lockedConnection, out parentOIDs, out containerTags, ref allOIDs);
                }

                // Locks are checked on the source objects only, before any reference is removed;
                // the locker is disposed right after the check.
                IAccessControlManagerInternal accessControlManager = this;
                //kontrola zamèených objektù
                using (ObjectDataManagment.ObjectLocker.Locker objectLocker = new ObjectDataManagment.ObjectLocker.Locker(_EventsManager, accessControlManager, this.USID, this.UserManagment, this.RoleManager, _PersistentLockController, _ServerMaintainceMode))
                {
                    objectLocker.ValidateObjectsLocked(objectOIDs);
                }

                //Provedu mazání reference
                ObjectModificationResult2[] removeResults = ((DatabaseProvider.IDataAccess)lockedConnection.Connection).RemoveObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToRemove);

                // Notifikace
                if (ApplicationServer.Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    List<DS.OID> changedObjectOIDs = new List<DS.OID>();
                    List<DS.TPropertyTag> changedChildRef = new List<DS.TPropertyTag>();
                    List<DS.OID> changedContainers = new List<DS.OID>();

                    // allOIDs is null when nothing was queued for recursive deletion, so it is
                    // created here to collect OIDs whose category must be looked up.
                    if (allOIDs == null)
                        allOIDs = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);
                    // ChildRefDeleted events are sent whenever any reference was actually removed.

                    for (int i = 0; i < removeResults.Length; ++i)
                    {
                        // Only objects whose whole operation succeeded are scanned. A failed
                        // object contributes no events, even where some of its per-property codes
                        // are non-negative.
                        if (removeResults[i].ObjectResult == ObjectResult.NoError)
                        {
                            // PropertyResultsArray[j][k] lines up with
                            // objectOIDsToRemove[i][j][k], so the indices pick the tag and the
                            // removed OID for each result code.
                            for (int j = 0; j < removeResults[i].PropertyResultsArray.Length; ++j)
                            {
                                for (int k = 0; k < removeResults[i].PropertyResultsArray[j].Length; ++k)
                                {
                                    // A non-negative code counts as a removed reference. Each hit
                                    // appends to three parallel lists, so entry n of each
                                    // describes one ChildRefDeleted.
                                    if (removeResults[i].PropertyResultsArray[j][k] >= 0)
                                    {
                                        changedObjectOIDs.Add(objectOIDs[i]);
                                        changedChildRef.Add(containerPropertyTags[i][j]);
                                        changedContainers.Add(objectOIDsToRemove[i][j][k]);

                                        // allOIDs works as a set, and its values are never read.
                                        // The container and the referenced object are both added
                                        // so their categories resolve in one lookup.
                                        allOIDs[changedObjectOIDs[changedObjectOIDs.Count - 1]] = null;
                                        allOIDs[changedContainers[changedContainers.Count - 1]] = null;
                                    }
                                }
                            }
                        }
                    }

                    if (changedObjectOIDs.Count != 0)
                    {
                        // Built only when at least one reference was removed. The same map later
                        // goes to _DeleteObjectsAndSendEvents, so it also covers the parents
                        // collected earlier.
                        categoriesMap = MakeObjectIDToCategoryOIDDictionary<object>(allOIDs);

                        List<DS.Events._Event> evnts = new List<DS.Events._Event>();
                        List<DS.OID> changedObjs = new List<DS.OID>();

                        // The author is the user being acted as, and the acting author is the user
                        // who is actually acting, both taken from RoleManager.
                        DS.Events._Event evntInfo = new DS.Events._Event(){ AuthorInfo = { AgentId = RoleManager.ActAsUserOID }, ActingAuthorInfo = { AgentId = RoleManager.ActingUserOID } };
                        evntInfo.AuthorSessionID = USID;

                        DS.Events.ChildRefDeleted childRefDeleted = new DS.Events.ChildRefDeleted();
                        for (int i = 0; i < changedObjectOIDs.Count; ++i)
                        {
                            childRefDeleted.ContainerPropertyTag = changedChildRef[i];
                            childRefDeleted.ObjectId = changedContainers[i];
                            // In the event, the removed referenced OID is ObjectId and the object
                            // that held the reference is ParentObjectId. A missing category falls
                            // back to the default object category.
                            OIDConverter.SetNullableCategoryOID(ref childRefDeleted.ObjectCategory, _GetObjectCategoryFromDictionary(categoriesMap, childRefDeleted.ObjectId));
                            childRefDeleted.ParentObjectId = changedObjectOIDs[i];
                            OIDConverter.SetNullableCategoryOID(ref childRefDeleted.ParentObjectCategory, _GetObjectCategoryFromDictionary(categoriesMap, childRefDeleted.ParentObjectId));
                            evntInfo.Info.SetaChildRefDeleted(childRefDeleted);
                            evnts.Add(evntInfo);
                            changedObjs.Add(changedObjectOIDs[i]);
                        }

                        _EventsQueueManager.Send(evnts);
                    }
                }

                // Recursive deletion runs after the references are gone. Cached ACLs for the
                // deleted objects are dropped so later rights checks do not use entries for them.
                if (recurentDelete.Length > 0)
                {
                    _DeleteObjectsAndSendEvents(lockedConnection, recurentDelete, parentOIDs, containerTags, allOIDs, categoriesMap);
                    ACLCache.ClearObjectACLs(recurentDelete);
                }

                // Leaving the block through an exception skips this commit, so none of the steps
                // above is committed.
                lockedConnection.CommitTransaction();

                return removeResults;
            }
        }

        /// <summary>
        /// Expands a flat request into the three-level form: every object gets the same tag list,
        /// and every tag of object i gets objectOIDsToRemove[i]. Example: objects [A,B], tags
        /// [t1,t2], remove [[x],[y,z]] gives A: t1→[x], t2→[x]; B: t1→[y,z], t2→[y,z].
        /// </summary>
        public ObjectModificationResult2[] RemoveObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.OID[][] objectOIDsToRemove, bool skipAccessRightsValidation)
        {
            // objectOIDsToRemove must have at least objectOIDs.Length entries, or the index below
            // throws.
            DS.OID[][][] objectOIDsToRemove3Level = new DS.OID[objectOIDs.Length][][];
            DS.TPropertyTag[][] containerPropertyTags2Level = new DS.TPropertyTag[objectOIDs.Length][];

            for (int i = 0; i < objectOIDs.Length; ++i)
            {
                // Each row holds a reference to the same containerPropertyTags array rather than a
                // copy; the inner removal arrays are shared the same way.
                containerPropertyTags2Level[i] = containerPropertyTags;
                objectOIDsToRemove3Level[i] = new DS.OID[containerPropertyTags.Length][];

                for (int j = 0; j < containerPropertyTags.Length; ++j)
                    objectOIDsToRemove3Level[i][j] = objectOIDsToRemove[i];
            }

            return RemoveObjectReferences(objectOIDs, containerPropertyTags2Level, objectOIDsToRemove3Level, skipAccessRightsValidation);
        }

        #endregion

        /// <summary>
        /// TryGetValue leaves category at its default when the OID is absent. An empty or
        /// unspecified category is then replaced by the generic object category, so events always
        /// carry some category.
        /// </summary>
        static DS.OID _GetObjectCategoryFromDictionary(Dictionary<DS.OID, DS.OID> categoriesMap, DS.OID objectOID)
        {
            DS.OID category;
            categoriesMap.TryGetValue(objectOID, out category);

            if (DS.OIDExtensions.IsEmptyOrUnspecified(category))
                category = Categories.Schema.Categories.CategoryObjectOID;

            return category;
        }

		#region Metody rozhraní AccessControl.Manager

		/// <summary>
		/// Metoda smaže specifikované vlastnosti u specifikovaných objektù (vèetnì jejich patøièných reprezentací).
		/// </summary>
		/// <param name="objectOIDs">OID objektù, kterým chceme obsah zneplatnit.</param>
		/// <param name="userPropertyTags">Seznam jejich vlastností.</param>
		public ObjectDataManagment.ObjectModificationResult[] DeleteObjectProperties(DS.OID[] objectOIDs, UserPropertyTag[][] userPropertyTags)
		{
            // Deleting OID-typed properties can also delete child objects. Both happen in this one
            // write transaction.
            using (TransactionLocker lockedConnection = new TransactionLocker(this.Connection, DatabaseProvider.Transactions.LockType.Write))
            {
                // Tags in this map are weak containers. Their children are not deleted
                // recursively, but access rights are still checked for them.
                Dictionary<DS.TPropertyTag, object> weakContainerTags = ApplicationServer.Validator.WeakContainerTagsMap;
                List<DS.OID> objecsToCheckAccessRights = new List<DS.OID>();
                List<DS.TPropertyTag[]> propertyTagsToCheck = new List<DS.TPropertyTag[]>();
                Dictionary<DS.TPropertyTag, object> containersPropTags = new Dictionary<DS.TPropertyTag, object>(PropertyTagConverter.EqualityComparer.Instance);

                // Per object, every ptOID or ptmvOID tag is checked for access rights. Only
                // non-weak ones also go into the shared set whose children are deleted
                // recursively.
                for (int i = 0; i < userPropertyTags.Length; ++i)
                {
                    List<DS.TPropertyTag> containerProps = new List<DS.TPropertyTag>();
                    for (int j = 0; j < userPropertyTags[i].Length; ++j)
                    {
                        short propType = userPropertyTags[i][j].Tag.Type;
                        if (propType == DS.ptOID.ConstVal || propType == DS.ptmvOID.ConstVal)
                            containerProps.Add(userPropertyTags[i][j].Tag);

                        if (!weakContainerTags.ContainsKey(userPropertyTags[i][j].Tag))
                        {
                            propType = userPropertyTags[i][j].Tag.Type;
                            if (propType == DS.ptOID.ConstVal || propType == DS.ptmvOID.ConstVal)
                                containersPropTags[userPropertyTags[i][j].Tag] = null;
                        }
                    }

                    // Only objects with at least one OID-typed tag are validated, keeping the two
                    // validation lists parallel.
                    if (containerProps.Count != 0)
                    {
                        objecsToCheckAccessRights.Add(objectOIDs[i]);
                        propertyTagsToCheck.Add(containerProps.ToArray());
                    }
                }

                if (objecsToCheckAccessRights.Count != 0)
                    ValidateRemoveFromObjects(objecsToCheckAccessRights.ToArray(), propertyTagsToCheck.ToArray(), null);

                DS.OID[] recurentDelete = null;

                // The strong container tags are merged across all objects and applied to every
                // object. The children found through them go to ObjectsRemover.Delete.
                if (containersPropTags.Count != 0)
                    recurentDelete = new ObjectsRemover(this, false).Delete(lockedConnection.Connection.GetChildObjects(objectOIDs, TemplateLibrary.Sets.GetKeyArray(containersPropTags), true), false);

                IAccessControlManagerInternal accessControlManager = this;
                //kotnrola objektù
                using (ObjectDataManagment.ObjectLocker.Locker objectLocker = new ObjectDataManagment.ObjectLocker.Locker(_EventsManager, accessControlManager, this.USID, this.UserManagment, this.RoleManager, _PersistentLockController, _ServerMaintainceMode))
                {
                    // Locks are checked only on the objects whose properties change. Recursively
                    // deleted objects are checked later, inside _DeleteObjectsAndSendEvents.
                    objectLocker.ValidateObjectsLocked(objectOIDs);
                }

                DS.OID[] parentOIDs = null;
                DS.TPropertyTag[][] containerTags = null;
                Dictionary<DS.OID, object> allOIDs = null;
                Dictionary<DS.OID, DS.OID> categoriesMap = null;
                ObjectModificationResult[] results;

                // Notifikace
                if (ApplicationServer.Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Parents of the children to be deleted are collected while they still exist.
                    // This is needed for the ChildRemoved events sent after the properties are
                    // deleted.
                    if (recurentDelete != null)
                    {
                        _GetParentContainers(recurentDelete, lockedConnection, out parentOIDs, out containerTags, ref allOIDs);
                    }

                    // These lists mirror objectOIDs one to one, so the offset list maps i to i.
                    // The count is zero only for an empty request.
                    List<DS.OID> objectsToGetProperties = new List<DS.OID>();
                    List<UserPropertyTag[]> objectsPropertyTagsToGetProperties = new List<UserPropertyTag[]>(objectOIDs.Length);
                    List<int> userPropertyTagsRelativeToObjectOIDOffset = new List<int>(objectOIDs.Length);

                    // získám vlastnosti pøíslušných objektù (z osmazovaných)
                    for (int i = 0; i < objectOIDs.Length; ++i)
                    {
                        objectsPropertyTagsToGetProperties.Add(userPropertyTags[i]);
                        objectsToGetProperties.Add(objectOIDs[i]);
                        userPropertyTagsRelativeToObjectOIDOffset.Add(i);
                    }

                    // Old values are read before the delete so events can report the previous
                    // values and the OIDs that were referenced.
                    DS.ObjectProperty[][] oldObjectProperties = null;

                    if (objectsToGetProperties.Count != 0)
                        oldObjectProperties = lockedConnection.Connection.GetObjectProperties(objectsToGetProperties.ToArray(), objectsPropertyTagsToGetProperties.ToArray());


                    //smaz pøedna samotné vlastnosti objektu a pokud na nì nìkdo odkazoval 
                    results = lockedConnection.Connection.DeleteObjectProperties(objectOIDs, userPropertyTags);

                    if (objectsToGetProperties.Count != 0)
                    {
                        if (allOIDs == null)
                            allOIDs = new Dictionary<DS.OID, object>(OIDConverter.EqualityComparer.Instance);

                        List<DS.OID> oidsOfObjectFromWhichChildRefsWasRemoved = new List<DS.OID>();
                        List<DS.TPropertyTag[]> propertyTagsOfObjectFromWhichChildRefsWasRemoved = new List<DS.TPropertyTag[]>();
                        List<DS.ObjectProperty[]> oldPropertiesOfObjectFromWhichChildRefsWasRemoved = new List<DS.ObjectProperty[]>();

                        // containers referencers
                        List<DS.OID> oidsOfContainerReferencers = new List<DS.OID>();
                        List<DS.TPropertyTag> containersContainerTags = new List<DS.TPropertyTag>();
                        List<DS.OID> oidsOfContainers = new List<DS.OID>();

                        if (oldObjectProperties != null)
                        {
                            for (int i = 0; i < oldObjectProperties.Length; ++i)
                            {
                                if (oldObjectProperties[i] == null)
                                    continue;

                                // Turns the index in the read result back into the index in
                                // objectOIDs and results.
                                int currentObjectOIDIndex = userPropertyTagsRelativeToObjectOIDOffset[i];

                                // pokud ta která vlastnost byla odstranìna
                                if (results[currentObjectOIDIndex].ObjectResult == ObjectResult.NoError)
                                {
                                    // Index j is assumed to line up across userPropertyTags[i],
                                    // PropertyResults and oldObjectProperties[i].
                                    bool anyOneDeleted = false;
                                    List<DS.TPropertyTag> propertyTagsWithoutContainers = new List<DS.TPropertyTag>();
                                    List<DS.ObjectProperty> oldPropertiesWithoutContainers = new List<DS.ObjectProperty>();

                                    for (int j = 0; j < oldObjectProperties[i].Length; ++j)
                                    {
                                        // A property counts only if its delete succeeded and the
                                        // old read returned a real type. Null and Error mark
                                        // properties that did not exist or could not be read.
                                        if (results[currentObjectOIDIndex].PropertyResults[j] >= 0 && oldObjectProperties[i][j].PropertyTag.Type != DS.ptNull.ConstVal &&
                                            oldObjectProperties[i][j].PropertyTag.Type != DS.ptError.ConstVal)
                                        {
                                            // A ptOID value gives one referenced OID and a ptmvOID
                                            // value gives all of its OIDs. Any other type is not a
                                            // reference and becomes part of an ObjectModified
                                            // event.
                                            DS.OID[] containerOIDs;
                                            if (oldObjectProperties[i][j].PropertyTag.Type == DS.ptOID.ConstVal)
                                            {
                                                containerOIDs = new DS.OID[] { oldObjectProperties[i][j].Value.GetoidVal() };
                                            }
                                            else if (oldObjectProperties[i][j].PropertyTag.Type == DS.ptmvOID.ConstVal)
                                            {
                                                containerOIDs = oldObjectProperties[i][j].Value.GetMVoidVal();
                                            }
                                            else
                                            {
                                                propertyTagsWithoutContainers.Add(userPropertyTags[i][j].Tag);
                                                oldPropertiesWithoutContainers.Add(oldObjectProperties[i][j]);
                                                continue;
                                            }

                                            // Each referenced OID yields one ChildRefDeleted entry
                                            // with the current object as parent. For example, a
                                            // ptmvOID holding [x,y] on object A gives entries
                                            // (A,x) and (A,y).
                                            anyOneDeleted = true;
                                            for (int k = 0; k < containerOIDs.Length; ++k)
                                            {
                                                oidsOfContainerReferencers.Add(objectOIDs[i]);
                                                containersContainerTags.Add(oldObjectProperties[i][j].PropertyTag);
                                                oidsOfContainers.Add(containerOIDs[k]);
                                                allOIDs[containerOIDs[k]] = null;
                                            }
                                        }
                                    }

                                    // An object with deleted non-OID properties gets an
                                    // ObjectModified event. One with only removed references is
                                    // still added to allOIDs so its category resolves as a parent.
                                    if (propertyTagsWithoutContainers.Count != 0)
                                    {
                                        oidsOfObjectFromWhichChildRefsWasRemoved.Add(objectOIDs[i]);
                                        propertyTagsOfObjectFromWhichChildRefsWasRemoved.Add(propertyTagsWithoutContainers.ToArray());
                                        oldPropertiesOfObjectFromWhichChildRefsWasRemoved.Add(oldPropertiesWithoutContainers.ToArray());
                                        allOIDs[objectOIDs[i]] = null;
                                    }
                                    else if (anyOneDeleted)
                                    {
                                        allOIDs[objectOIDs[i]] = null;
                                    }
                                }
                            }
                        }

                        // allOIDs may also hold OIDs from _GetParentContainers, so this block can
                        // run even when no property events were collected.
                        if (allOIDs.Count != 0)
                        {
                            List<DS.Events._Event> evnts = new List<DS.Events._Event>();
                            List<DS.OID> changedObjs = new List<DS.OID>();
                            List<DS.Events._Event> eventsStampedByTimeMgr = new List<DS.Events._Event>();

                            DS.Events._Event evntInfo = new DS.Events._Event() { AuthorInfo = { AgentId = RoleManager.ActAsUserOID }, ActingAuthorInfo = { AgentId = RoleManager.ActingUserOID } };
                            evntInfo.AuthorSessionID = USID;

                            // The categories map is built once, from all collected OIDs, and
                            // reused by the ChildRefDeleted loop and the recursive deletion.
                            if (oidsOfObjectFromWhichChildRefsWasRemoved.Count != 0)
                            {
                                categoriesMap = MakeObjectIDToCategoryOIDDictionary<object>(allOIDs);

                                DS.Events.ObjectModified objectModified = new DS.Events.ObjectModified();
                                // ePropertiesSet is the modification kind used for properties
                                // deleted here; the old values travel in
                                // OldAffectedPropertyValues.
                                objectModified.ModificationInfo = DS.Events.ObjectModificationInfo.ePropertiesSet;
                                for (int i = 0; i < oidsOfObjectFromWhichChildRefsWasRemoved.Count; ++i)
                                {
                                    objectModified.ObjectPropertyTags = propertyTagsOfObjectFromWhichChildRefsWasRemoved[i];
                                    objectModified.OldAffectedPropertyValues = oldPropertiesOfObjectFromWhichChildRefsWasRemoved[i];
                                    objectModified.ObjectId = oidsOfObjectFromWhichChildRefsWasRemoved[i];
                                    OIDConverter.SetNullableCategoryOID(ref objectModified.ObjectCategory, _GetObjectCategoryFromDictionary(categoriesMap, objectModified.ObjectId));
                                    evntInfo.Info.SetaObjectModified(objectModified);
                                    evnts.Add(evntInfo);
                                    eventsStampedByTimeMgr.Add(evntInfo);
                                    changedObjs.Add(objectModified.ObjectId);
                                }
                            }

                            if (categoriesMap == null)
                                categoriesMap = MakeObjectIDToCategoryOIDDictionary<object>(allOIDs);

                            DS.Events.ChildRefDeleted childRefDeleted = new DS.Events.ChildRefDeleted();
                            for (int i = 0; i < oidsOfContainerReferencers.Count; ++i)
                            {
                                childRefDeleted.ContainerPropertyTag = containersContainerTags[i];
                                childRefDeleted.ObjectId = oidsOfContainers[i];
                                OIDConverter.SetNullableCategoryOID(ref childRefDeleted.ObjectCategory, _GetObjectCategoryFromDictionary(categoriesMap, childRefDeleted.ObjectId));
                                childRefDeleted.ParentObjectId = oidsOfContainerReferencers[i];
                                OIDConverter.SetNullableCategoryOID(ref childRefDeleted.ParentObjectCategory, _GetObjectCategoryFromDictionary(categoriesMap, childRefDeleted.ParentObjectId));
                                evntInfo.Info.SetaChildRefDeleted(childRefDeleted);
                                evnts.Add(evntInfo); changedObjs.Add(childRefDeleted.ParentObjectId);
                            }

                            // Only ObjectModified events are passed as the set to stamp, together
                            // with the full event list.
                            if (eventsStampedByTimeMgr.Count > 0)
                                _LastModificationTimeManager.StampObjects(lockedConnection.Connection, eventsStampedByTimeMgr, evnts);

                            _EventsQueueManager.Send(evnts);
                        }
                    }
                }
                else
                {
                    //smaz pøedna samotné vlastnosti objektu a pokud na nì nìkdo odkazoval 
                    results = lockedConnection.Connection.DeleteObjectProperties(objectOIDs, userPropertyTags);
                }

                // Children found through strong container tags are marked for deferred deletion.
                // Their ChildRemoved events reuse parentOIDs, containerTags, allOIDs and
                // categoriesMap, which stay null when events are off.
                if (recurentDelete != null)
                    _DeleteObjectsAndSendEvents(lockedConnection, recurentDelete, parentOIDs, containerTags, allOIDs, categoriesMap);

                lockedConnection.CommitTransaction();

                return results;
            }
		}

        /// <summary>
        /// Returns one flag per requested OID. Children found through the weak container tags are
        /// deleted too, but get no flag of their own.
        /// </summary>
        public bool[] DeleteObjects(DS.OID[] objectOIDs)
        {
            using (TransactionLocker lockedConnection = new TransactionLocker(this.Connection, DatabaseProvider.Transactions.LockType.Write))
            {
                // ObjectsRemover.Delete may return null when there is nothing to delete
                // recursively.
                DS.OID[] recurentDelete = new ObjectsRemover(this, false).Delete(lockedConnection.Connection.GetChildObjects(objectOIDs, ApplicationServer.Validator.WeakContainerTags, false), true);

                DS.OID[] parentOIDs = null;
                DS.TPropertyTag[][] containerTags = null;
                Dictionary<DS.OID, object> allOIDs = null;
                Dictionary<DS.OID, DS.OID> categoriesMap = null;

                if (recurentDelete == null)
                    recurentDelete = new DS.OID[0];
                // Merging requested and recursive OIDs in one set removes duplicates, so each
                // object is marked only once.
                Dictionary<DS.OID, object> objectOIDsMap = new Dictionary<DS.OID, object>(objectOIDs.Length + recurentDelete.Length, OIDConverter.EqualityComparer.Instance);

                for (int i = 0; i < objectOIDs.Length; ++i)
                    objectOIDsMap[objectOIDs[i]] = null;
                for (int i = 0; i < recurentDelete.Length; ++i)
                    objectOIDsMap[recurentDelete[i]] = null;

                // Dictionary key order is not part of its contract, so the position of each
                // requested OID is looked up below instead of assumed.
                DS.OID[] newObjectOIDs = TemplateLibrary.Sets.GetKeyArray(objectOIDsMap);

                // offsets[i] is the index of objectOIDs[i] in newObjectOIDs, found by a linear
                // search. Example: requests [A,B,A] plus recursive [C] with keys [A,B,C] give
                // offsets [0,1,0] and results [r0,r1,r0].
                int[] offsets = new int[objectOIDs.Length];

                for (int i = 0; i < objectOIDs.Length; ++i)
                {
                    DS.OID oid = objectOIDs[i];
                    for (int j = 0; j < newObjectOIDs.Length; ++j)
                    {
                        if (OIDConverter.Equals(oid, newObjectOIDs[j]))
                        {
                            offsets[i] = j;
                            break;
                        }
                    }
                }

                // Notifikace
                if (ApplicationServer.Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Parents and container tags are read before the objects are marked deleted,
                    // so ChildRemoved events can name the parent.
                    _GetParentContainers(newObjectOIDs, lockedConnection, out parentOIDs, out containerTags, ref allOIDs);
                }

                // categoriesMap is null here, so _DeleteObjectsAndSendEvents builds its own from
                // allOIDs when events are on.
                bool[] deleteResult = _DeleteObjectsAndSendEvents(lockedConnection, newObjectOIDs, parentOIDs, containerTags, allOIDs, categoriesMap);

                bool[] results = new bool[objectOIDs.Length];
                for (int i = 0; i < results.Length; ++i)
                    results[i] = deleteResult[offsets[i]];

                // ACLs are cleared for every marked OID, including recursive ones, not only the
                // requested ones.
                ACLCache.ClearObjectACLs(newObjectOIDs);

                lockedConnection.CommitTransaction();

                return results;
            }
        }

        /// <summary>
        /// Odstraní definitivnì <c>count</c> objektù, které je mo¾no definitivnì smazat nebo v¹echny takových objektù, pokud je <c>count</c> záporné
        /// </summary>
        /// <remarks>
        /// <p>Metoda neprovádí kontroly zámkù èi práv, jelikoli objekty byly pro definitivní smazání ji¾ dí¾íve pøipraveny voláním
        /// operace <see cref="DeleteObjects"/>.</p>
        /// </remarks>
        /// <param name="count">Poèet objektù, které mají být smazány. Je-li záporné, jsou smazány v¹echny.</param>
        /// <returns> Pole ukazující, jaké objekty byly definitivnì smazány.</returns>
        /// <seealso cref="DeleteObjects"/>
        public bool[] DeleteDeferredObjects(int count)
        {
            using (TransactionLocker lockedConnection = new TransactionLocker(this.Connection, DatabaseProvider.Transactions.LockType.Write))
            {
                bool[] foundObjects;

                // A negative count removes every deferred object, as the summary above states.
                foundObjects = lockedConnection.Connection.DeleteDeferredObjects(count);

                lockedConnection.CommitTransaction();

                return foundObjects;
            }
        }

        /// <summary>
        /// Fills parallel arrays for objectOIDs: parentOIDs[i] and containerTags[i] describe object
        /// i. Each object and its parent are added to allOIDs, whose ref parameter lets a caller's
        /// existing set be extended.
        /// </summary>
        private void _GetParentContainers(DS.OID[] objectOIDs, TransactionLocker lockedConnection, out DS.OID[] parentOIDs, out DS.TPropertyTag[][] containerTags, ref Dictionary<DS.OID, object> allOIDs)
        {
            parentOIDs = GetParents(objectOIDs);
            // ParentObjectOID is passed as the only tag argument to GetObjectContainers.
            containerTags = lockedConnection.Connection.GetObjectContainers(objectOIDs, new DS.TPropertyTag[] { Schema.PropertyTags.ParentObjectOID });

            // The capacity is twice the object count because each object adds itself and its
            // parent.
            if (allOIDs == null)
                allOIDs = new Dictionary<DS.OID, object>(objectOIDs.Length * 2, OIDConverter.EqualityComparer.Instance);

            for (int i = 0; i < objectOIDs.Length; ++i)
            {
                allOIDs[objectOIDs[i]] = null;
                allOIDs[parentOIDs[i]] = null;
            }
        }

        /// <summary>
        /// Marks oids for deferred deletion and returns one flag per OID. parentOIDs and
        /// containerTags must line up with oids whenever allOIDs is non-null, because the event
        /// loop indexes them by the same i.
        /// </summary>
        private bool[] _DeleteObjectsAndSendEvents(TransactionLocker lockedConnection, DS.OID[] oids, IList<DS.OID> parentOIDs, DS.TPropertyTag[][] containerTags, Dictionary<DS.OID, object> allOIDs, Dictionary<DS.OID, DS.OID> categoriesMap)
        {
            //kotnrola objektù
            IAccessControlManagerInternal accessControlManager = this;
            // Locks are checked for every OID being marked, including children found recursively
            // by the callers.
            using (ObjectDataManagment.ObjectLocker.Locker objectLocker = new ObjectDataManagment.ObjectLocker.Locker(_EventsManager, accessControlManager, this.USID, this.UserManagment, this.RoleManager, _PersistentLockController, _ServerMaintainceMode))
            {
                objectLocker.ValidateObjectsLocked(oids);
            }

            DS.ObjectProperty[][] oldObjectProperties = null;

            // Získání starých vlastností k notifikaci
            if (ApplicationServer.Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents && allOIDs != null)
            {
                UserPropertyTag[][] desiredPropertyTags = lockedConnection.Connection.GetObjectAllPropertyTags(oids);

                for (int i = 0; i < desiredPropertyTags.Length; ++i)
                {
                    if (desiredPropertyTags[i] != null)
                    {
                        List<UserPropertyTag> allPropertyTags = new List<UserPropertyTag>();

                        for (int j = 0; j < desiredPropertyTags[i].Length; ++j)
                        {
                            // TypeRemoveFlags strips type flags before the comparison, so binary
                            // values of any flag variant are left out of the old values carried by
                            // events.
                            if (PropertyTagConverter.TypeRemoveFlags(desiredPropertyTags[i][j].Tag.Type) != DS.ptBinary.ConstVal)
                                allPropertyTags.Add(desiredPropertyTags[i][j]);
                        }

                        desiredPropertyTags[i] = allPropertyTags.ToArray();
                    }
                }

                // Rows for objects with no tags stay null and are passed on unchanged to
                // GetObjectProperties.
                oldObjectProperties = lockedConnection.Connection.GetObjectProperties(oids, desiredPropertyTags);

                // A map passed in by the caller is reused. A map built here stays local, because
                // the parameter is not ref.
                if (categoriesMap == null)
                    categoriesMap = MakeObjectIDToCategoryOIDDictionary<object>(allOIDs);
            }

            // Objects are only marked here. DeleteDeferredObjects removes them later, and
            // deleteResult[i] tells whether oids[i] was marked.
            bool[] deleteResult = lockedConnection.Connection.MarkObjectsToDeferredDelete(oids);

            // Notifikace
            if (ApplicationServer.Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents && allOIDs != null)
            {
                List<DS.Events._Event> evnts = new List<DS.Events._Event>();
                List<DS.OID> changedObjs = new List<DS.OID>();

                for (int i = 0; i < deleteResult.Length; ++i)
                {
                    // Events go only to objects that were marked and have at least one container
                    // tag. Each tag gives a separate ChildRemoved event naming the same parent.
                    if (deleteResult[i] && containerTags[i] != null && containerTags[i].Length > 0)
                    {
                        for (int j = 0; j < containerTags[i].Length; ++j)
                        {
                            DS.Events.ChildRemoved childRemoved = new DS.Events.ChildRemoved() { ContainerPropertyTag = containerTags[i][j], ObjectId = oids[i] };

                            if (oldObjectProperties != null)
                                childRemoved.ObjectProperties = oldObjectProperties[i];

                            OIDConverter.SetNullableCategoryOID(ref childRemoved.ObjectCategory, _GetObjectCategoryFromDictionary(categoriesMap, childRemoved.ObjectId));
                            childRemoved.ParentObjectId = parentOIDs[i];
                            OIDConverter.SetNullableCategoryOID(ref childRemoved.ParentObjectCategory, _GetObjectCategoryFromDictionary(categoriesMap, childRemoved.ParentObjectId));

                            // The author here is Connection.UserOID, and no acting-author info is
                            // set, unlike the events built in the other methods.
                            DS.Events._Event evntInfo = new DS.Events._Event() { AuthorInfo = { AgentId = this.Connection.UserOID } };
                            evntInfo.AuthorSessionID = USID;
                            evntInfo.Info.SetaChildRemoved(childRemoved);

                            evnts.Add(evntInfo);
                            changedObjs.Add(childRemoved.ParentObjectId);
                        }
                    }
                }

                _EventsQueueManager.Send(evnts);
            }

            return deleteResult;
        }

		///<summary>
		///Metoda vkládá specifikované vlastnosti do specifikovaných objektù.
		///</summary>
		///<remarks>
		///Metoda vkládá vlastnosti do objektù uvedených v poli objectOIDs. Délka tohoto
		///pole koresponduje s délkou pole obsahující pole vlastností, které chceme vkládat
		///pro každý objekt.
		///</remarks>
		///<param name="objectOIDs"> 
		///Pole OIDù objektù do kterého vkládáme.
		///</param>
        public ObjectDataManagment.ObjectModificationResult[] WriteObjectProperties(DS.OID[] objectOIDs, UserProperty[][] userProperties, bool createObjectIfNotExist)
        {
            // The public overload always checks locks.
            return WriteObjectProperties(objectOIDs, userProperties, createObjectIfNotExist, true);
        }

        /// <summary>
        /// Writes in windows of at most MAX_OBJECTS_COUNT objects and joins the per-window results
        /// in input order. Example: 1200 objects give windows of 500, 500 and 200. An empty request
        /// skips the loop and returns an empty array.
        /// </summary>
        internal ObjectModificationResult[] WriteObjectProperties(DS.OID[] objectOIDs, UserProperty[][] userProperties, bool createObjectIfNotExist, bool checkLocks)
        {
			//many objects can cause deadlock
			const int MAX_OBJECTS_COUNT = 500;

			// userProperties must be at least as long as objectOIDs, or Array.Copy throws.
			Int32 windowLength = Math.Min(objectOIDs.Length, MAX_OBJECTS_COUNT);
			List<ObjectModificationResult> resultList = new List<ObjectModificationResult>();

			DS.OID[] currentOIDs = new DS.OID[windowLength];
			UserProperty[][] currentUserProperties = new UserProperty[windowLength][];

			//cyklus, který má pevný krok MAX_OBJECTS_COUNT
			for (int index = 0; index < objectOIDs.Length; )
			{
				// Only the last window can be shorter. Because the Min takes the previous length,
				// windowLength never grows again.
				windowLength = Math.Min(objectOIDs.Length - index, windowLength);

				// alokovat nové pole je drahý, tak pokud je stejné, jenom jej vyplním
				if (currentOIDs.Length != windowLength)
				{
					// The two buffers are reallocated only when the window size changes. Otherwise
					// every call to _DoWriteObjectProperties gets the same array instances,
					// refilled.
					currentOIDs = new DS.OID[windowLength];
					currentUserProperties = new UserProperty[windowLength][];
				}

				Array.Copy(objectOIDs, index, currentOIDs, 0, windowLength);
				Array.Copy(userProperties, index, currentUserProperties, 0, windowLength);

				resultList.AddRange(_DoWriteObjectProperties(currentOIDs, currentUserProperties, createObjectIfNotExist, checkLocks));

				index += windowLength;
			}

            return resultList.ToArray();
		}
		#endregion

        #region ObjectPropertyHelpers
        /// <summary>
        /// Only the counts are compared: when the list has as many items as the array, the array is
        /// returned as is; otherwise the list is copied to a new array.
        /// </summary>
        private static T[] _GetArray<T>(List<T> partialList, T[] completeArray)
        {
            if (partialList.Count != completeArray.Length)
                return partialList.ToArray();
            else
                return completeArray;
        }
        #endregion
    }
}
