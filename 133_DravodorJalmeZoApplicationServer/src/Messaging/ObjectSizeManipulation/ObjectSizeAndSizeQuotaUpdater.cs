/*
 * Keeps stored object sizes (ObjectSize and ObjectSizeOwn) and per-user private folder totals up
 * to date as objects change, and caches per-user quota limits. Callers queue work through
 * AddObjects and ResetUserQuotaSizeInformationCache. A one-shot timer, re-armed after each run,
 * copies and clears those queues under lock(this) and processes the copies outside the lock: quota
 * cache resets first, then changed objects through RecalculateSize, then parents of removed
 * objects through RecalculateSizeForRemovedObjects. Both recalculation paths turn per-object
 * deltas into sums for ancestor objects and attachments and for the owning user's private folder,
 * then write them with object locks ignored. RecalculateObjectSizes rebuilds a user's sizes
 * directly, and GetUserQuotaSizeInformation serves limits and folder totals from a cache guarded
 * by a lock on that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Trace = Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.ObjectSizeManipulation
{
    /// --------------------------------------------------------------------
    internal class ObjectSizeAndSizeQuotaUpdater : IDisposable
    {
        /// <summary>
        /// Used for every data, messaging and access-control call; Dispose sets it to null, after
        /// which RecalculateSize returns at once.
        /// </summary>
        private ISession _Session = null;

        /// <summary>
        /// Compared with the discriminator of each size or quota-limit value read back; only a
        /// value with this discriminator is read with GetliVal, and any other value is skipped or
        /// given a default.
        /// </summary>
        private const int _BulkObjectCount = 20;
        private const int _SleepTime = 999;
        /// <summary>
        /// One-shot timer: each arm uses a 3000 ms due time and an Infinite period, so one run
        /// never overlaps the next; null when not started as a background task, or after Dispose.
        /// </summary>
        private System.Threading.Timer _Timer;
        /// <summary>
        /// Queue of changed objects. The value is a marker read by RecalculateSize: -2 asks for
        /// child messages and attachments to be added, and other values are replaced there.
        /// AddObjects keeps the first non-zero value per key.
        /// </summary>
        private Dictionary<DS.OID, long> _AffectedObjects = new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Queue of parents whose children were removed, keyed by parent, with the summed size
        /// change to push up the tree; AddObjects adds repeated deltas together.
        /// </summary>
        private Dictionary<DS.OID, long> _ParentOfRemovedObjects = new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Maps an object to the user whose private folder total it counts toward; a later entry
        /// for the same object replaces the earlier one.
        /// </summary>
        private Dictionary<DS.OID, DS.OID> _ObjectOIDsOnContextUserOIDs = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Queued quota OIDs mapped to the user they belonged to, so the cache entry can still be
        /// dropped after the quota object is gone.
        /// </summary>
        private Dictionary<DS.OID, DS.OID> _AffectedUserQuotas = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Cache of per-user quota limit, private folder and folder total; guarded by a lock on
        /// this dictionary itself, separate from the lock(this) used for the queues.
        /// </summary>
        private Dictionary<DS.OID, UserQuotaSizeInformation> _UsersQuotaSizeInformation = new Dictionary<DS.OID, UserQuotaSizeInformation>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Category ids that _FilterForbiddenObjects excludes, together with the user category.
        /// </summary>
        private static DS.OID _EMPLOYEE_CATEGORY_ID = Converters.OID.FromString(
            "00000004E502AEC72DB44F34AD082BD7E7A24584");
        private static DS.OID _USER_MAILDEPARTMENT_CATEGORY_ID = Converters.OID.FromString(
            "000000045DDC2E59CE2E40C5BAAC9454274957BA");
        /// --------------------------------------------------------------------
        // Constructor.
        /// --------------------------------------------------------------------
        internal ObjectSizeAndSizeQuotaUpdater(ISession session, bool startAsBackgroundTask)
        {
            _Session = session;
            // Without the background flag no timer exists, so queued work is not processed
            // automatically; RecalculateObjectSizes and the public quota methods still work.
            if (startAsBackgroundTask)
            {
                _Timer = new System.Threading.Timer(new TimerCallback(_ThreadEntryPoint));
                // First run comes 3000 ms after construction; the Infinite period makes it fire
                // once, and each run re-arms the timer in its finally block.
                _Timer.Change(3000, Timeout.Infinite);
            }
        }
        /// --------------------------------------------------------------------
        private void _ThreadEntryPoint(object state)
        {
            // Disarms the timer for the length of the run; the null check covers a run that races
            // with Dispose.
            lock (this)
            {
                if (_Timer != null)
                    _Timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            try
            {
                lock (this)
                {
                    // Nothing is queued: the return still passes through finally, which re-arms
                    // the timer.
                    if (_AffectedObjects.Count == 0
                        && _ParentOfRemovedObjects.Count == 0
                        && _ObjectOIDsOnContextUserOIDs.Count == 0
                        && _AffectedUserQuotas.Count == 0)
                        return;
                }
                // Empty defaults let each stage below test Count without a null check when its
                // queue was empty.
                Dictionary<DS.OID, long> affectedObjects = new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
                Dictionary<DS.OID, long> parentOfRemovedObjects = new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
                Dictionary<DS.OID, DS.OID> objectOIDsOnContextUserOIDs = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);
                Dictionary<DS.OID, DS.OID> affectedUserQuotas = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);
                // Copying and clearing under one lock means entries queued while this run works go
                // into the fresh queues and are picked up by the next run.
                lock (this)
                {
                    if (_AffectedObjects.Count > 0)
                    {
                        affectedObjects = new Dictionary<DS.OID, long>(_AffectedObjects,
                            Converters.OID.EqualityComparer.Instance);
                        _AffectedObjects.Clear();
                    }
                    if (_ParentOfRemovedObjects.Count > 0)
                    {
                        parentOfRemovedObjects = new Dictionary<DS.OID, long>(_ParentOfRemovedObjects,
                            Converters.OID.EqualityComparer.Instance);
                        _ParentOfRemovedObjects.Clear();
                    }
                    if (_ObjectOIDsOnContextUserOIDs.Count > 0)
                    {
                        objectOIDsOnContextUserOIDs = new Dictionary<DS.OID, DS.OID>(
                            _ObjectOIDsOnContextUserOIDs,
                            Converters.OID.EqualityComparer.Instance);
                        _ObjectOIDsOnContextUserOIDs.Clear();
                    }
                    if (_AffectedUserQuotas.Count > 0)
                    {
                        affectedUserQuotas = new Dictionary<DS.OID, DS.OID>(
                            _AffectedUserQuotas,
                            Converters.OID.EqualityComparer.Instance);
                        _AffectedUserQuotas.Clear();
                    }
                }
                try
                {
                    // Quota cache resets run first, so quota lookups made later in this run, when
                    // private folder totals are updated, reload the changed limits.
                    if (affectedUserQuotas.Count > 0)
                    {
                        _DoResetUserQuotaCache(affectedUserQuotas);
                    }
                }
                catch (ThreadAbortException)
                {
                    // ThreadAbortException is rethrown at each stage so the outer handler can log
                    // it; any other failure is logged, and that stage's copy is put back in the
                    // queue.
                    throw;
                }
                catch (Exception ex1)
                {
                    Trace.TraceSource.Instance.TraceError("ObjectSizeAndSizeQuotaUpdater: Thread. _DoResetUserQuotaCache exception!");
                    Trace.TraceSource.Instance.TraceError(ex1.ToString());
                    // Puts the object, context and quota copies back into the queues for the next
                    // run.
                    AddObjects(affectedObjects, null, objectOIDsOnContextUserOIDs);
                    ResetUserQuotaSizeInformationCache(affectedUserQuotas);
                }
                try
                {
                    if (affectedObjects.Count > 0)
                    {
                        // Commit happens only when a transaction object was returned; if
                        // RecalculateSize throws, the using block disposes it without commit and
                        // the catch puts the copy back in the queue.
                        using (ITransaction transaction = this._Session.TransactionManager.BeginTransactionIfNotExist())
                        {
                            this.RecalculateSize(affectedObjects, objectOIDsOnContextUserOIDs);
                            if (transaction != null)
                                transaction.Commit();
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (Exception ex2)
                {
                    Trace.TraceSource.Instance.TraceError("ObjectSizeAndSizeQuotaUpdater: Thread. RecalculateSize exception!");
                    Trace.TraceSource.Instance.TraceError(ex2.ToString());
                    AddObjects(affectedObjects, null, objectOIDsOnContextUserOIDs);
                }
                try
                {
                    if (parentOfRemovedObjects.Count > 0)
                    {
                        using (ITransaction transaction = this._Session.TransactionManager.BeginTransactionIfNotExist())
                        {
                            this.RecalculateSizeForRemovedObjects(parentOfRemovedObjects, objectOIDsOnContextUserOIDs);
                            if (transaction != null)
                                transaction.Commit();
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (Exception ex1)
                {
                    Trace.TraceSource.Instance.TraceError("ObjectSizeAndSizeQuotaUpdater: Thread. RecalculateSizeForRemovedObjects exception!");
                    Trace.TraceSource.Instance.TraceError(ex1.ToString());
                    // Deltas put back in the queue are added by AddObjects to any new deltas
                    // queued for the same parent in the meantime.
                    AddObjects(null, parentOfRemovedObjects, objectOIDsOnContextUserOIDs);
                }
            }
            catch (ThreadAbortException)
            {
                // Logged as a warning and rethrown; the finally block still re-arms the timer.
                Trace.TraceSource.Instance.TraceWarning("ObjectSizeAndSizeQuotaUpdater: Thread. Thread was aborted.");
                throw;
            }
            catch (System.Exception ex)
            {
                Trace.TraceSource.Instance.TraceError(ex.ToString());
            }
            finally
            {
                // Re-arms for the next run unless Dispose has set the timer to null in the
                // meantime.
                lock (this)
                {
                    if (_Timer != null)
                        _Timer.Change(3000, Timeout.Infinite);
                }
            }
        }
        /// --------------------------------------------------------------------
        internal void AddObjects(Dictionary<DS.OID, long> affectedObjects, 
            Dictionary<DS.OID, long> parentOfRemovedObjects,
            Dictionary<DS.OID, DS.OID> objectOIDsOnContextUserOIDs)
        {
            // Merges a caller's batch into the queues under the same lock the timer run uses for
            // its copy; any argument may be null to skip that queue.
            lock (this)
            {
                if (affectedObjects != null)
                {
                    foreach (KeyValuePair<DS.OID, long> pair in affectedObjects)
                    {
                        long size;
                        this._AffectedObjects.TryGetValue(pair.Key, out size);
                        // A missing key gives 0, so a new key is added and an existing non-zero
                        // marker is kept; for example, queuing -2 and then -1 for one object
                        // leaves -2.
                        if (size == 0)
                            this._AffectedObjects[pair.Key] = pair.Value;
                    }
                }
                if (parentOfRemovedObjects != null)
                {
                    foreach (KeyValuePair<DS.OID, long> pair in parentOfRemovedObjects)
                    {
                        long size;
                        this._ParentOfRemovedObjects.TryGetValue(pair.Key, out size);
                        // Deltas for the same parent accumulate: queuing 300 and then -100 gives
                        // 200.
                        size += pair.Value;
                        this._ParentOfRemovedObjects[pair.Key] = size;
                    }
                }
                if (objectOIDsOnContextUserOIDs != null)
                {
                    foreach (KeyValuePair<DS.OID, DS.OID> pair in objectOIDsOnContextUserOIDs)
                    {
                        // A later context user for the same object overwrites the earlier one.
                        this._ObjectOIDsOnContextUserOIDs[pair.Key] = pair.Value;
                    }
                }
            }
        }
        /// -----------------------------------------------------------------
        private void RecalculateSizeForRemovedObjects(
            Dictionary<DS.OID, long> parentOfRemovedObjects, Dictionary<DS.OID,
            DS.OID> objectOIDsOnContextUserOIDs)
        {
            // Walks up from each removed object's parent, adds its delta to every object or
            // attachment ancestor and to the user's private folder total, then writes the results;
            // an empty batch does nothing.
            if (parentOfRemovedObjects.Count == 0)
                return;

            // Shared by all entries in the batch, so a later entry stops climbing at the first
            // node an earlier entry already visited; this also bounds the walk if parent links
            // loop.
            Dictionary<DS.OID, object> processedItems = new Dictionary<DS.OID,object>(Converters.OID.EqualityComparer.Instance);
            Dictionary<DS.OID, long> summaryDeltasOnObjects = 
                new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
            Dictionary<DS.OID, long> summaryDeltasOnUserPrivateFolders = 
                new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);

            // Category and parent lookups for the walk go through this helper, seeded with the
            // parent OIDs.
            CashedHelper cache = new CashedHelper(this._Session,
               Dravodor.TemplateLibrary.Sets.GetKeyArray(parentOfRemovedObjects));

            foreach (KeyValuePair<DS.OID, long> removedObjPair in parentOfRemovedObjects)
            {
                DS.OID currentObjOID = removedObjPair.Key;
                DS.OID privateFolderOID = Converters.OID.Unspecified;

                DS.OID userOID;
                // A private folder is resolved only when the entry has a context user; otherwise
                // only the object tree is updated.
                if (objectOIDsOnContextUserOIDs.TryGetValue(currentObjOID, out userOID))
                {
                    privateFolderOID = _Session.MessagingManager.GetUsersPrivateFolders(new DS.OID[] { userOID })[0];
                }

                // The starting parent is passed even when it is neither an object nor an
                // attachment; from the second node on, such a node ends the walk.
                bool firstPath = true;

                while (true)
                {
                    // prevent long loop.
                    //
                    if (processedItems.ContainsKey(currentObjOID))
                        break;
                    else
                        processedItems[currentObjOID] = null;

                    bool isObject = false;
                    bool isAttachment = false;
                    
                    // A node belongs to the tree if it is in the object-with-attached-file
                    // category or, failing that, the attachment category.
                    isObject = cache.IsObjectBelongsToCategory(currentObjOID, Messaging.Schema.ObjectWithAttachedFile.Category.OID);
                    if (!isObject)
                        isAttachment = cache.IsObjectBelongsToCategory(currentObjOID, Messaging.Schema.Attachment.CategoryOID);

                    // Treminal node.
                    //
                    if (!firstPath && !isObject && !isAttachment)
                        break;
                    firstPath = false;

                    // Add size to tree.
                    //
                    long summarySize;
                    // Deltas of several removed entries under the same node add up, but only
                    // object and attachment nodes keep an entry, so a plain first parent is passed
                    // through without a record; for example, deltas -40 and -60 under one message
                    // give -100 for it.
                    summaryDeltasOnObjects.TryGetValue(currentObjOID, out summarySize);
	                summarySize += removedObjPair.Value;
                    if (isObject || isAttachment)
                        summaryDeltasOnObjects[currentObjOID]= summarySize;

                    // When the loop ends, currentObjOID is the node at which the walk stopped, and
                    // the private-folder search below starts from it.
                    currentObjOID = cache.GetParent(currentObjOID);                    
                }

                // Add size to user private folder.
                //
                if (!Converters.OID.IsEmptyOrUnspecified(privateFolderOID))
                {
                    // Climbs further until the private folder is met; an empty parent or a node
                    // already in processedItems ends the search without a match, and the folder
                    // total is then left unchanged for this entry.
                    bool findedInPrivateFolder = false;
                    while (true)
                    {
                        if (Converters.OID.Equals(privateFolderOID, currentObjOID))
                        {
                            findedInPrivateFolder = true;
                            break;
                        }
                        
                        currentObjOID = cache.GetParent(currentObjOID);

                        // prevent long loop.
                        //
                        if (Converters.OID.IsEmptyOrUnspecified(currentObjOID))
                            break;
                        if (processedItems.ContainsKey(currentObjOID))
                            break;
                        
                        processedItems[currentObjOID] = null;
                    }

                    if (findedInPrivateFolder)
                    {
                        long summarySize;
                        // Totals are kept per user, not per folder, and
                        // _UpdateUserPrivateFoldersSummarySizes applies them as deltas to the
                        // cached folder total.
                        summaryDeltasOnUserPrivateFolders.TryGetValue(userOID, out summarySize);
                        
                        summarySize += removedObjPair.Value;
                        summaryDeltasOnUserPrivateFolders[userOID] = summarySize;
                    }
                }
            }

            // No stored totals are passed, so only nodes that already hold an ObjectSize value get
            // new totals.
            _UpdateSummarySizes(summaryDeltasOnObjects, null);
            _UpdateUserPrivateFoldersSummarySizes(summaryDeltasOnUserPrivateFolders);
        }
        /// -----------------------------------------------------------------
        internal void RecalculateSize(Dictionary<DS.OID, long> affectedObjects, 
            Dictionary<DS.OID, DS.OID> objectOIDsOnContextUserOIDs)
        {
            // For each object, compares the saved own size with the current size, writes the new
            // own size, and pushes the difference to ancestor objects, attachments and the user's
            // private folder total; after Dispose the session is null and nothing happens.
            if (affectedObjects.Count == 0 || _Session == null)
                return;

            // Objects marked -2 that have a context user are grouped by that user so their child
            // messages and attachments can be gathered per user; -2 entries without a context user
            // are handled like any other entry.
            Dictionary<DS.OID, List<DS.OID>> objectsByUser = new Dictionary<DS.OID, List<DS.OID>>(Converters.OID.EqualityComparer.Instance);
            foreach (KeyValuePair<DS.OID, long> pair in affectedObjects)
            {
                DS.OID userOID;
                if (pair.Value == (long)-2 && objectOIDsOnContextUserOIDs.TryGetValue(pair.Key, out userOID))
                {
                    List<DS.OID> objectList;
                    if (!objectsByUser.TryGetValue(userOID, out objectList))
                    {
                        objectList = new List<DS.OID>();
                        objectsByUser[userOID] = objectList;
                    }
                    objectList.Add(pair.Key);
                }
            }

            Dictionary<DS.OID, long> allFindedObjects = new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
            foreach (KeyValuePair<DS.OID, List<DS.OID>> pair in objectsByUser)
            {
                // Adds every message and attachment reachable under each user's grouped objects,
                // each marked -1, including the grouped objects themselves.
                ProcessChildMessagesAndAttachments(pair.Key, pair.Value.ToArray(), allFindedObjects, objectOIDsOnContextUserOIDs);
            }

            // Found objects overwrite any existing entry with -1, so the former -2 entries and
            // everything below them are treated below as having no previous own size.
            foreach (KeyValuePair<DS.OID, long> pair in allFindedObjects)
                affectedObjects[pair.Key] = pair.Value;

            // Stored sizes of all found objects are removed before the sizes are read back below.
            DeleteObjectsSizes(
                Dravodor.TemplateLibrary.Sets.GetKeyArray(allFindedObjects));

            DS.OID[] allAffectedObjects = Dravodor.TemplateLibrary.Sets.GetKeyArray(affectedObjects);
            // Reads ObjectSize at index 0 and ObjectSizeOwn at index 1 for every entry, in the
            // order of allAffectedObjects.
            DS.ObjectProperty[][] properties = this._Session.ObjectDataManager.GetProperties(
                allAffectedObjects,
                new DS.TPropertyTag[] { 
                    ObjectDataManagment.Schema.PropertyTags.ObjectSize,
                    ObjectDataManagment.Schema.PropertyTags.ObjectSizeOwn
                }
            );
            Dictionary<DS.OID, long> existingObject = new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < properties.Length; ++i)
            {
                // An entry is dropped and not recalculated when its properties are missing, when
                // its ObjectSize has another discriminator, or when its ObjectSize is 0.
                if (properties[i] == null)
                {
                    affectedObjects.Remove(allAffectedObjects[i]);
                    continue;
                }
                if (properties[i][0].Value.Discriminator != _BulkObjectCount)
                {
                    affectedObjects.Remove(allAffectedObjects[i]);
                    continue;
                }

                long objectSize = properties[i][0].Value.GetliVal();
                if (objectSize == 0)
                {
                    affectedObjects.Remove(allAffectedObjects[i]);
                    continue;
                }

                // existingObject holds the stored total ObjectSize of every kept entry; it later
                // receives own-size changes and is written back by _UpdateSummarySizes.
                existingObject[allAffectedObjects[i]] = objectSize;

                long summarySize;
                affectedObjects.TryGetValue(allAffectedObjects[i], out summarySize);
                // A -1 marker becomes 0, meaning no previous own size; any other value is replaced
                // below by the stored ObjectSizeOwn.
                if (summarySize == -1)
                {
                    affectedObjects[allAffectedObjects[i]] = 0;
                }
                else
                {
                    // An ObjectSizeOwn with another discriminator counts as 0, the same as no
                    // previous own size.
                    if (properties[i][1].Value.Discriminator != _BulkObjectCount)
                    {
                        affectedObjects[allAffectedObjects[i]] = 0;
                        continue;
                    }

                    affectedObjects[allAffectedObjects[i]] = properties[i][1].Value.GetliVal();
                }
            }

            // Keys are read again because entries were dropped above; the arrays below must line
            // up with this order.
            allAffectedObjects = Dravodor.TemplateLibrary.Sets.GetKeyArray(affectedObjects);
            if (allAffectedObjects == null || allAffectedObjects.Length == 0)
                return;

            List<UserProperty[]> objectSetupedProperties = new List<UserProperty[]>();
            List<DS.OID> setupedObjectList = new List<DS.OID>();

            // Current own sizes, in the same order as allAffectedObjects.
            long[] objectCurrentSizes = this._Session.ObjectDataManager.GetObjectSizes(allAffectedObjects);
            List<long> setupedCurrentSizes = new List<long>();
            for (int i = 0; i < allAffectedObjects.Length; ++i)
            {
                long saved;
                affectedObjects.TryGetValue(allAffectedObjects[i], out saved);

                // Only objects whose saved own size differs from the current one are rewritten and
                // walked: saved 100 with current 100 is skipped, and saved 0 with current 150 is
                // kept.
                if (saved != objectCurrentSizes[i])
                {
                    setupedObjectList.Add(allAffectedObjects[i]);
                    setupedCurrentSizes.Add(objectCurrentSizes[i]);
                    objectSetupedProperties.Add(new UserProperty[] { 
                        UserPropertyBuilder.Create(objectCurrentSizes[i], ObjectDataManagment.Schema.PropertyTags.ObjectSizeOwn) 
                    });
                }
            }

            ObjectDataManagment.AccessControl.Manager accessControlManager = this._Session.AccessControlManager as ObjectDataManagment.AccessControl.Manager;

            if (setupedObjectList.Count == 0)
                return;

            // Object locks are ignored for the write, and the previous setting is restored in
            // finally, so an exception does not leave the manager ignoring locks.
            bool backupIgnoreObjectLocks = accessControlManager.IgnoreObjectLocks;
            accessControlManager.IgnoreObjectLocks = true;
            try
            {
                accessControlManager.WriteObjectProperties(setupedObjectList.ToArray(), 
                    objectSetupedProperties.ToArray(), false);
            }
            finally
            {
                accessControlManager.IgnoreObjectLocks = backupIgnoreObjectLocks;
            }

            // The helper covers all remaining entries and is built before the list is narrowed to
            // the changed ones.
            CashedHelper cache = new CashedHelper(this._Session, allAffectedObjects);

            // From here on, the two arrays line up index by index with the changed objects only.
            allAffectedObjects = setupedObjectList.ToArray();
            objectCurrentSizes = setupedCurrentSizes.ToArray();
            Dictionary<DS.OID, long> summaryDeltasOnObjects =
                new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
            Dictionary<DS.OID, long> summaryDeltasOnUserPrivateFolders =
                new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < allAffectedObjects.Length; ++i)
            {
                long deltaSize;
                bool wasAdded = false;
                
                deltaSize = affectedObjects[allAffectedObjects[i]];
                // A saved own size of 0 marks an object with no previous own size; using its
                // current size as deltaSize makes realDelta 0 and sets wasAdded.
                if (deltaSize == 0)
                {
                    deltaSize = objectCurrentSizes[i];
                    wasAdded = true;
                }
                // Normal case: saved 100 and current 150 give realDelta 50.
                long realDelta = objectCurrentSizes[i] - deltaSize;
                if (realDelta == 0 && !wasAdded)
                {
                    Trace.TraceSource.Instance.TraceWarning(
                        System.String.Format("ObjectSizeAndSizeQuotaUpdater: RecalculateSize. Existen object '{0}'. Has zero size.",
                        OID.ToString(allAffectedObjects[i])));
                    continue;
                }
                
                long summarySize;
                // The object's own total moves by the same delta: a stored ObjectSize of 400 plus
                // 50 gives 450.
                existingObject.TryGetValue(allAffectedObjects[i], out summarySize);
                summarySize += realDelta;
                existingObject[allAffectedObjects[i]] = summarySize;

                if (realDelta == 0)
                {
                    if (wasAdded)
                    {
                        // For an object without a previous own size, its whole stored total is
                        // pushed up: stored ObjectSize 300 with current own size 120 sends 300 to
                        // its ancestors.
                        realDelta = summarySize;
                    }
                    else
                    {
                        // No sence to recalculate for this object!
                        Trace.TraceSource.Instance.TraceWarning(
                            System.String.Format("ObjectSizeAndSizeQuotaUpdater: RecalculateSize. Object '{0}'. Size not changed! Recalculate requesetd. Skipped.",
                            OID.ToString(allAffectedObjects[i])));
                        continue;
                    }
                }
                
                // The walk starts at the object itself, which is marked visited but gets no entry
                // in summaryDeltasOnObjects, because its own total is kept in existingObject.
                DS.OID parentOID = allAffectedObjects[i];

                DS.OID privateFolderOID = Converters.OID.Unspecified;
                DS.OID userOID;
                if (objectOIDsOnContextUserOIDs.TryGetValue(parentOID, out userOID))
                {
                    privateFolderOID = _Session.MessagingManager.GetUsersPrivateFolders(new DS.OID[] { userOID })[0];
                }

                // The visited set is per object here, so objects whose paths overlap each add
                // their delta to the ancestors they share.
                Dictionary<DS.OID, object> processedItems = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
                
                while (true)
                {
                    // prevent long loop.
                    //
                    if (processedItems.ContainsKey(parentOID))
                        break;
                   
                    processedItems[parentOID] = null;

                    // Steps to the parent first and tests it afterwards; the first parent that is
                    // neither an object nor an attachment ends the walk and becomes the start of
                    // the private-folder search.
                    parentOID = cache.GetParent(parentOID);

                    bool isObject = false;
                    bool isAttachment = false;
                    
                    isObject = cache.IsObjectBelongsToCategory(parentOID, Messaging.Schema.ObjectWithAttachedFile.Category.OID);
                    if (!isObject)
                        isAttachment = cache.IsObjectBelongsToCategory(parentOID, Messaging.Schema.Attachment.CategoryOID);

                    // Terminal node.
                    //
                    if (!isObject && !isAttachment)
                        break;


                    // Add size to tree.
                    //
                    long parentAffectSize;
                    // Two attachments of one message that change by 50 and -20 leave 30 for that
                    // message and for each object ancestor above it.
                    summaryDeltasOnObjects.TryGetValue(parentOID, out parentAffectSize);
	                parentAffectSize += realDelta;
                    summaryDeltasOnObjects[parentOID] = parentAffectSize;
                }

                // Add size to user private folder.
                //
                if (!Converters.OID.IsEmptyOrUnspecified(privateFolderOID))
                {
                    // Same search as in RecalculateSizeForRemovedObjects, continuing with this
                    // object's visited set.
                    bool findedInPrivateFolder = false;
                    while (true)
                    {
                        if (Converters.OID.Equals(privateFolderOID, parentOID))
                        {
                            findedInPrivateFolder = true;
                            break;
                        }
                        
                        parentOID = cache.GetParent(parentOID);

                        // prevent long loop.
                        //
                        if (Converters.OID.IsEmptyOrUnspecified(parentOID))
                            break;
                        if (processedItems.ContainsKey(parentOID))
                            break;
                        
                        processedItems[parentOID] = null;
                    }

                    if (findedInPrivateFolder)
                    {
                        long userFolderAffectedSize;
                        summaryDeltasOnUserPrivateFolders.TryGetValue(userOID, out userFolderAffectedSize);
                        
                        userFolderAffectedSize += realDelta;
                        summaryDeltasOnUserPrivateFolders[userOID] = userFolderAffectedSize;
                    }
                }
            }
            
            // existingObject supplies the changed objects' new totals; an ancestor's total is
            // computed from its stored ObjectSize plus the summed deltas and replaces any
            // existingObject entry for the same OID.
            _UpdateSummarySizes(summaryDeltasOnObjects, existingObject);
            _UpdateUserPrivateFoldersSummarySizes(summaryDeltasOnUserPrivateFolders);
        }
        /// --------------------------------------------------------------------
        private void _UpdateSummarySizes(
            Dictionary<DS.OID, long> objectDeltasForQueryAndUpdateSummarySizes,
            Dictionary<DS.OID, long> summarySizesForObjects)
        {
            // Turns ancestor deltas into absolute ObjectSize values and writes them, together with
            // the given totals, in one call.
            ObjectDataManagment.AccessControl.Manager accessControlManager = this._Session.AccessControlManager as ObjectDataManagment.AccessControl.Manager;
            
            UserProperty[][] setProperties = null;
            DS.ObjectProperty[][] getProperties = null;

            if (summarySizesForObjects == null)
                summarySizesForObjects = new Dictionary<DS.OID, long>(Converters.OID.EqualityComparer.Instance);
                
            // Zero deltas are removed from the caller's dictionary first, so those objects are
            // neither read nor written unless they are also in summarySizesForObjects.
            List<DS.OID> zeroValueObjects = new List<DS.OID>();
            
            foreach (KeyValuePair<DS.OID, long> pair in objectDeltasForQueryAndUpdateSummarySizes)
            {
                if (pair.Value == 0L)
                    zeroValueObjects.Add(pair.Key);
            }

            foreach (DS.OID zvObj in zeroValueObjects)
            {
                objectDeltasForQueryAndUpdateSummarySizes.Remove(zvObj);
            }

            DS.OID[] objectForGetOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(objectDeltasForQueryAndUpdateSummarySizes);
            if (objectForGetOIDs.Length != 0)
            {
                // Only objects that exist and already hold an ObjectSize with the expected
                // discriminator are updated; all others are left out of the write.
                bool[] existAll = this._Session.ObjectDataManager.GetExistance(objectForGetOIDs);
                getProperties = this._Session.ObjectDataManager.GetProperties(
                    objectForGetOIDs,
                    new DS.TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.ObjectSize, }
                    );

                for (int i = 0; i < objectForGetOIDs.Length; ++i)
                {
                    if (getProperties[i] != null
                        && existAll[i]
                        && getProperties[i][0].Value.Discriminator == _BulkObjectCount)
                    {
                        // delta is exist. processed into objects.
                        //
                        long delta;
                        objectDeltasForQueryAndUpdateSummarySizes.TryGetValue(objectForGetOIDs[i], out delta);
                        if (delta == 0)
                            continue;

                        // The new total is the stored value plus the delta: 1000 and -200 give
                        // 800. If the sum falls to 0 or below, for example 100 and -300, the size
                        // is computed afresh with GetObjectSizes.
                        long real = getProperties[i][0].Value.GetliVal();
                        real += delta;
                        if (real <= 0)
                            real = this._Session.ObjectDataManager.GetObjectSizes(new DS.OID[] { objectForGetOIDs[i] })[0];

                        summarySizesForObjects[objectForGetOIDs[i]] = real;
                    }
                }
            }
            // Writes every entry in summarySizesForObjects, including entries passed in by the
            // caller that no delta touched.
            setProperties = new UserProperty[summarySizesForObjects.Count][];
            DS.OID[] objectForSetOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(summarySizesForObjects);
            for (int i = 0; i < objectForSetOIDs.Length; ++i)
            {
                long deltaSize;
                summarySizesForObjects.TryGetValue(objectForSetOIDs[i], out deltaSize);

                setProperties[i] = new UserProperty[] { 
                        UserPropertyBuilder.Create(deltaSize,
                        ObjectDataManagment.Schema.PropertyTags.ObjectSize) };
            }

            bool backupIgnoreObjectLocks = accessControlManager.IgnoreObjectLocks;
            accessControlManager.IgnoreObjectLocks = true;
            try
            {
                accessControlManager.WriteObjectProperties(objectForSetOIDs, setProperties, false);
            }
            finally
            {
                accessControlManager.IgnoreObjectLocks = backupIgnoreObjectLocks;
            }
        }
        /// --------------------------------------------------------------------
        private void _UpdateUserPrivateFoldersSummarySizes(Dictionary<DS.OID, long> userOIDsOnSummaryDeltaSize)
        {
            // Adds each user's delta to the cached private folder total and writes the result as
            // the folder's ObjectSize; an empty map does nothing.
            if (userOIDsOnSummaryDeltaSize.Count == 0)
                return;

            ObjectDataManagment.AccessControl.Manager accessControlManager = this._Session.AccessControlManager as ObjectDataManagment.AccessControl.Manager;

            DS.OID[] userOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(userOIDsOnSummaryDeltaSize);
            // Cache misses are loaded here, and the results line up with userOIDs.
            UserQuotaSizeInformation[] userSizeInformation = GetUserQuotaSizeInformation(userOIDs);

            List<UserProperty[]> objectSetupedProperties = new List<UserProperty[]>();
            List<DS.OID> setupedObjectList = new List<DS.OID>();

            for(int i = 0; i < userSizeInformation.Length;++i)
            {
                if (userSizeInformation[i] == null)
                    continue;
                
                long addDeltaSize;
                userOIDsOnSummaryDeltaSize.TryGetValue(userOIDs[i], out addDeltaSize);
                if (addDeltaSize == 0)
                    continue;
                
                // The info objects come from the quota cache, so later lookups see the new total
                // as well: 5000 plus -700 gives 4300, and a total of 0 or below is replaced by
                // GetObjectSizes on the folder.
                userSizeInformation[i].SummarySize += addDeltaSize;
                if (userSizeInformation[i].SummarySize <= 0)
                {
                    userSizeInformation[i].SummarySize = this._Session.ObjectDataManager.GetObjectSizes(new DS.OID[] { 
                        userSizeInformation[i].PrivateFolderOID })[0];
                }
                setupedObjectList.Add(userSizeInformation[i].PrivateFolderOID);
                
                objectSetupedProperties.Add(new UserProperty[] { 
                    UserPropertyBuilder.Create(userSizeInformation[i].SummarySize, ObjectDataManagment.Schema.PropertyTags.ObjectSize) });
            }

            // No user had both a non-zero delta and cached info, so nothing is written.
            if (setupedObjectList.Count == 0)
                return;
            
            bool backupIgnoreObjectLocks = accessControlManager.IgnoreObjectLocks;
            accessControlManager.IgnoreObjectLocks = true;
            try
            {
                accessControlManager.WriteObjectProperties(setupedObjectList.ToArray(),
                    objectSetupedProperties.ToArray(), false);
            }
            finally
            {
                accessControlManager.IgnoreObjectLocks = backupIgnoreObjectLocks;
            }
        }
        /// --------------------------------------------------------------------
        public UserQuotaSizeInformation[] GetUserQuotaSizeInformation(params DS.OID[] userOIDs)
        {
            // Returns, for each requested user in the same order, the private folder, its stored
            // total and the effective size limit; cache hits are served under the dictionary lock,
            // and only misses are loaded.
            if (userOIDs == null || userOIDs.Length == 0)
                return new UserQuotaSizeInformation[0];

            UserQuotaSizeInformation[] result = new UserQuotaSizeInformation[userOIDs.Length];
            // Maps each missing user to its index in result, so loaded values go into the right
            // slot.
            Dictionary<DS.OID, int> notInCache = new Dictionary<DS.OID, int>(
                Converters.OID.EqualityComparer.Instance);

            lock (this._UsersQuotaSizeInformation)
            {
                for (int i = 0; i < userOIDs.Length; ++i)
                {
                    if (!this._UsersQuotaSizeInformation.TryGetValue(userOIDs[i], out result[i]))
                    {
                        notInCache[userOIDs[i]] = i;
                    }
                }
            }
            if (notInCache.Count == 0)
                return result;


            // Get quota size
            //
            long defaultCommonQuotaSize = long.MaxValue;
            // The default limit comes from the quota storage object; when it is absent or 0 there
            // is no limit, which stays as long.MaxValue.
            DS.ObjectProperty[] properties = this._Session.ObjectDataManager.GetProperties(
                QuotaStorage.Objects.QuotaStorageOID, 
                new DS.TPropertyTag[] { BaseQuota.Attributes.DataStorageSizeLimit.Tag });
            if (properties != null && properties[0].Value.Discriminator == _BulkObjectCount)
            {
                if (properties[0].Value.GetliVal() != 0)
                    defaultCommonQuotaSize = properties[0].Value.GetliVal();
            }

            // Get user private folders.
            //
            userOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(notInCache);
            // Private folders come back in userOIDs order, so index i of this array and of
            // sizeProperties refers to the same user.
            DS.OID[] privateFolders = this._Session.MessagingManager.GetUsersPrivateFolders(userOIDs);
            Dictionary<DS.OID, UserQuotaSizeInformation> infoToUser = 
                new Dictionary<DS.OID, UserQuotaSizeInformation>(Converters.OID.EqualityComparer.Instance);

            DS.ObjectProperty[][] sizeProperties = this._Session.ObjectDataManager.GetProperties(
                privateFolders, 
                new DS.TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.ObjectSize });
            for (int i = 0; i < sizeProperties.Length; ++i)
            {
                // A folder without an ObjectSize of the expected discriminator starts with a total
                // of 0.
                long size = 0;
                if (sizeProperties[i] != null
                    && sizeProperties[i][0].Value.Discriminator == _BulkObjectCount)
                {
                    size = sizeProperties[i][0].Value.GetliVal();
                }
                infoToUser[userOIDs[i]] = new UserQuotaSizeInformation(
                    privateFolders[i], defaultCommonQuotaSize, size);
            }

            // Query for user quota size.
            //
            DS.ObjectProperty userOIDsProperty = new DS.ObjectProperty();
            // Builds a multi-valued OID restriction, so a single GetChildren call returns the user
            // quotas of all missing users.
            userOIDsProperty.PropertyTag = UserQuota.Attributes.User.Tag;
            userOIDsProperty.PropertyTag.Type = DS.ptmvOID.ConstVal;
            userOIDsProperty.Value.SetMVoidVal(userOIDs);
            DS.TableRestriction tblRestriction = new TableRestrictionHelper(DS.resProperty.ConstVal, 
                new IRestrictionHelper[] 
                { 
                    new PropertyRestrictionHelper(UserQuota.Attributes.User.Tag, 
                        userOIDsProperty, DS.relopEQ.ConstVal)
                }).GetTableRestriction();

            DS.OID[] quotas = this._Session.ObjectDataManager.GetChildren(new DS.OID[]{ QuotaStorage.Objects.QuotaStorageOID }, 
                new DS.TPropertyTag[] { QuotaStorage.Attributes.Quotas.Tag }, 
                tblRestriction);
            if (quotas != null && quotas.Length > 0)
            {
                sizeProperties = this._Session.ObjectDataManager.GetProperties(quotas, 
                    new DS.TPropertyTag[] { 
                        UserQuota.Attributes.User.Tag,
                        BaseQuota.Attributes.DataStorageSizeLimit.Tag
                        });
                for (int i = 0; i < sizeProperties.Length; ++i)
                {
                    // Quotas whose user or limit is missing or has an unexpected type are skipped.
                    if (sizeProperties[i] == null
                        || sizeProperties[i][0].Value.Discriminator != DS.ptOID.ConstVal
                        || sizeProperties[i][1].Value.Discriminator != _BulkObjectCount)
                    {
                        continue;
                    }
                    DS.OID userOID = sizeProperties[i][0].Value.GetoidVal();
                    long quotaSize = sizeProperties[i][1].Value.GetliVal();
                    UserQuotaSizeInformation userQuotaInfo;
                    if (!infoToUser.TryGetValue(userOID, out userQuotaInfo))
                        userQuotaInfo = new UserQuotaSizeInformation(Converters.OID.Unspecified, long.MinValue, 0);
                    
                    // A user still at the default takes the first quota found, where 0 means
                    // unlimited; after that, only a smaller non-zero quota lowers the limit. With
                    // default 1000, quotas 500 and then 300 give 300; with default MaxValue, a
                    // quota of 800 gives 800.
                    if (defaultCommonQuotaSize == userQuotaInfo.SizeLimit)
                    {
                        if (quotaSize == 0)
                            userQuotaInfo.SizeLimit = long.MaxValue;
                        else
                            userQuotaInfo.SizeLimit = quotaSize;
                    }
                    else
                    {
                        if (quotaSize != 0 && quotaSize < userQuotaInfo.SizeLimit)
                            userQuotaInfo.SizeLimit = quotaSize;
                    }
                }
            }

            // Fill cache and  results and cleanup errors.
            //
            foreach (KeyValuePair<DS.OID, int> pair in notInCache)
            {
                // Users that could not be loaded get a placeholder with an Unspecified folder and
                // limit long.MinValue; placeholders are cached too, until a reset removes them.
                if (!infoToUser.TryGetValue(pair.Key, out result[pair.Value]))
                    result[pair.Value] = new UserQuotaSizeInformation(Converters.OID.Unspecified, long.MinValue, 0);
                lock (this._UsersQuotaSizeInformation)
                {
                    _UsersQuotaSizeInformation[pair.Key] = result[pair.Value];
                }
            }

            return result;
        }
        /// --------------------------------------------------------------------
        public void ResetQuotaSizeInformationCache(params DS.OID[] userOIDs)
        {
            // Passing the quota storage OID means the global limit changed: the whole cache is
            // cleared, and any ids after it are not looked at.
            if (userOIDs == null)
                return;

            lock (this._UsersQuotaSizeInformation)
            {
                foreach (DS.OID userOID in userOIDs)
                {
                    if (Converters.OID.Equals(QuotaStorage.Objects.QuotaStorageOID, userOID))
                    {
                        Trace.TraceSource.Instance.TraceVerbose("ObjectSizeAndSizeQuotaUpdater: ResetQuotaSizeInformationCache. Global quota changed. All cache reseted.");
                        this._UsersQuotaSizeInformation.Clear();
                        return;
                    }
                    this._UsersQuotaSizeInformation.Remove(userOID);
                }
            }
        }
        /// --------------------------------------------------------------------
        private void _DoResetUserQuotaCache(Dictionary<DS.OID, DS.OID> affectedUserQuotas)
        {
            // Drops the cache entries of users whose quota objects changed; the timer runs this
            // before size recalculation.
            if (affectedUserQuotas.Count == 0)
                return;

            DS.OID[] affectedQuotas = Dravodor.TemplateLibrary.Sets.GetKeyArray(affectedUserQuotas);

            DS.ObjectProperty[][] userProperties = this._Session.ObjectDataManager.GetProperties(
                affectedQuotas,
                new DS.TPropertyTag[] { UserQuota.Attributes.User.Tag });

            for(int i=0;i<userProperties.Length;++i)
            {
                // A quota without a readable user property is treated as removed, and the user
                // recorded when it was queued is used instead.
                if (userProperties[i] == null || 
                    userProperties[i][0].Value.Discriminator != DS.ptOID.ConstVal)
                {
                    DS.OID user;
                    affectedUserQuotas.TryGetValue(affectedQuotas[i], out user);
                    Trace.TraceSource.Instance.TraceVerbose(
                        System.String.Format("ObjectSizeAndSizeQuotaUpdater: _DoResetUserQuotaCache. User '{0}' quota '{1}' removed.", 
                        OID.ToString(user), OID.ToString(affectedQuotas[i])));
                    lock (this._UsersQuotaSizeInformation)
                    {
                        this._UsersQuotaSizeInformation.Remove(user);
                    }
                }
                else
                {
                    Trace.TraceSource.Instance.TraceVerbose(
                        System.String.Format("ObjectSizeAndSizeQuotaUpdater: _DoResetUserQuotaCache. User '{0}' quota '{1}' cache reseted.",
                        OID.ToString(userProperties[i][0].Value.GetoidVal()), OID.ToString(affectedQuotas[i])));
                    lock (this._UsersQuotaSizeInformation)
                    {
                        // Otherwise the user currently stored on the quota is dropped, which may
                        // differ from the user recorded in the queue.
                        this._UsersQuotaSizeInformation.Remove(userProperties[i][0].Value.GetoidVal());
                    }
                }
            }
        }
        /// --------------------------------------------------------------------
        internal void ResetUserQuotaSizeInformationCache(Dictionary<DS.OID, DS.OID> affectedUserQuotas)
        {
            // Only queues the quota-to-user pairs; the cache entries are removed on the next timer
            // run by _DoResetUserQuotaCache, and a later pair for the same quota replaces the
            // earlier user.
            lock (this)
            {
                foreach (KeyValuePair<DS.OID, DS.OID> pair in affectedUserQuotas)
                {
                    this._AffectedUserQuotas[pair.Key] = pair.Value;
                }
            }
        }
        /// --------------------------------------------------------------------
        public void Dispose()
        {
            // The timer is disposed and set to null under lock(this), so a running callback sees
            // null in its finally block and does not re-arm.
            lock (this)
            {
                if (this._Timer != null)
                    this._Timer.Dispose();
                this._Timer = null;
            }
            this._Session = null;
        }
        /// --------------------------------------------------------------------
        internal void ProcessChildMessagesAndAttachments(DS.OID userOID, DS.OID[] allMessageOIDs,
            Dictionary<DS.OID, long> affectedObjects, Dictionary<DS.OID, DS.OID> objectOIDsOnContextUserOIDs)
        {
            // Recursively adds messages, their attachments and the objects held in those
            // attachments to affectedObjects, each marked -1; presence in affectedObjects doubles
            // as the visited check, so each OID is expanded at most once and the recursion ends.
            List<DS.OID> messagesForProcess = new List<DS.OID>();
            foreach (DS.OID m in allMessageOIDs)
            {
                if (!affectedObjects.ContainsKey(m))
                {
                    affectedObjects[m] = -1;
                    messagesForProcess.Add(m);
                }
            }

            if (messagesForProcess.Count == 0)
                return;
            allMessageOIDs = messagesForProcess.ToArray();

            // One call fetches the attachments of all new messages at once.
            DS.OID[] attachmentObjects = this._Session.ObjectDataManager.GetChildren(allMessageOIDs,
                new DS.TPropertyTag[] { Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS },
                new DS.TableRestriction());

            if (attachmentObjects == null || attachmentObjects.Length == 0)
                return;

            messagesForProcess.Clear();
            
            for (int i = 0; i < attachmentObjects.Length; ++i)
            {
                if (affectedObjects.ContainsKey(attachmentObjects[i]))
                    continue;
                messagesForProcess.Add(attachmentObjects[i]);
                affectedObjects[attachmentObjects[i]] = -1;
                // Attachments are tied to the user so that RecalculateSize can reach the user's
                // private folder from them; messages keep whatever context the caller set.
                objectOIDsOnContextUserOIDs[attachmentObjects[i]] = userOID;
            }

            if (messagesForProcess.Count == 0)
                return;
            attachmentObjects = messagesForProcess.ToArray();

            // Objects reached through PR_ATTACH_DATA_OBJ become the messages of the next recursion
            // level.
            allMessageOIDs = this._Session.ObjectDataManager.GetChildren(attachmentObjects,
                new DS.TPropertyTag[] { Messaging.Schema.Attachment.PR_ATTACH_DATA_OBJ, },
                new DS.TableRestriction());

            if (allMessageOIDs == null || allMessageOIDs.Length == 0)
                return;

            ProcessChildMessagesAndAttachments(userOID, allMessageOIDs, affectedObjects, objectOIDsOnContextUserOIDs);
        }
        /// -----------------------------------------------------------------
        internal void DeleteObjectsSizes(DS.OID[] allAffectedObjectOIDs)
        {
            // Removes both ObjectSize and ObjectSizeOwn from every given object, with object locks
            // ignored for the call; null or empty input does nothing.
            if (allAffectedObjectOIDs == null || allAffectedObjectOIDs.Length == 0)
                return;

            ObjectDataManagment.AccessControl.Manager accessControlManager = this._Session.AccessControlManager as ObjectDataManagment.AccessControl.Manager;

            UserPropertyTag[][] allAffectedTags = new UserPropertyTag[allAffectedObjectOIDs.Length][];
            UserPropertyTag[] setOfTagsForDeletion = new UserPropertyTag[] { 
                    new UserPropertyTag(ObjectDataManagment.Schema.PropertyTags.ObjectSize), 
                    new UserPropertyTag(ObjectDataManagment.Schema.PropertyTags.ObjectSizeOwn)
            };
            for (int i = 0; i < allAffectedTags.Length; ++i)
            {
                // All objects share the same tag array; the manager receives one tag list per
                // object.
                allAffectedTags[i] = setOfTagsForDeletion;
            }

            bool backupIgnoreObjectLocks = accessControlManager.IgnoreObjectLocks;
            accessControlManager.IgnoreObjectLocks = true;
            try
            {
                accessControlManager.DeleteObjectProperties(allAffectedObjectOIDs, allAffectedTags);
            }
            finally
            {
                accessControlManager.IgnoreObjectLocks = backupIgnoreObjectLocks;
            }
        }
        /// -----------------------------------------------------------------
        internal void RecalculateObjectSizes(DS.OID[] usersOIDs, IManager manager)
        {
            // Rebuilds sizes for each user in turn; a null or empty list throws ArgumentException,
            // and the IManager supplies the special folders and private folders.
            if (usersOIDs == null || usersOIDs.Length == 0)
                throw new ArgumentException("usersOIDs");
            
            for( int i = 0; i < usersOIDs.Length; ++i)
                _RecalculateObjectSizesForUser(usersOIDs[i], manager);
        }
        /// -----------------------------------------------------------------
        private DS.OID[] _FilterForbiddenObjects(DS.OID[] source)
        {
            // Drops objects in the user category and in the two categories held in the static
            // fields; null or empty input is returned as is, and the categories line up with
            // source by index.
            if (source == null || source.Length == 0)
            {
                return source;
            }

            List<DS.OID> result = new List<DS.OID>();

            DS.OID[] sourceCategoryID = this._Session.ObjectDataManager.CategoriesManager.GetObjectsCategory(source);
            for(int i=0;i<source.Length; ++i)
            {
                DS.OID objectCategory = sourceCategoryID[i];
                if (DS.OIDExtensions.IsEquals(objectCategory, AccessControl.Schema.Categories.CategoryUserOID)
                    || DS.OIDExtensions.IsEquals(objectCategory, _EMPLOYEE_CATEGORY_ID)
                    || DS.OIDExtensions.IsEquals(objectCategory, _USER_MAILDEPARTMENT_CATEGORY_ID))
                {
                    // Filtered!
                    //
                }
                else
                {
                    result.Add(source[i]);
                }
            }

            return result.ToArray();
        }
        /// -----------------------------------------------------------------
        internal void _RecalculateObjectSizesForUser(DS.OID userOID, IManager manager)
        {
            // Collects a user's special folders, their folder contents, the private folder, the
            // filtered container contents and every message and attachment below, all marked -1,
            // then clears their stored sizes and recalculates them from scratch.
            Dictionary<DS.OID, long> affectedObjects = new Dictionary<DS.OID, long>(
                Converters.OID.EqualityComparer.Instance);
            
            DS.OID[] system = manager.GetSpecialMessagingFolders(userOID, new SpecialMessagingFolder[] {
                SpecialMessagingFolder.Inbox,
                SpecialMessagingFolder.Outbox,
                SpecialMessagingFolder.SentMessages,
                SpecialMessagingFolder.WasteBasket,
                SpecialMessagingFolder.Drafts,
                SpecialMessagingFolder.Contacts,
                SpecialMessagingFolder.SuggestedContacts,
            });
            if (system != null && system.Length != 0)
            {
                for (int i = 0; i < system.Length; ++i)
                {
                    DS.OID folder = system[i];
                    // Special folders that come back empty or unspecified are skipped.
                    if (DS.OIDExtensions.IsEmptyOrUnspecified(folder))
                        continue;
                    affectedObjects[folder] = -1;
                }
            }

            // The folders gathered so far are asked for their folder contents, and each child is
            // marked -1 as well.
            DS.OID[] users = Dravodor.TemplateLibrary.Sets.GetKeyArray(affectedObjects);
            if (users != null && users.Length != 0)
            {
                DS.OID[] children = this._Session.ObjectDataManager.GetChildren(users,
                    new DS.TPropertyTag[] { Messaging.Schema.MessagesFolder.PR_FOLDER_CONTENTS },
                    new DS.TableRestriction(), false);
                if (children != null && children.Length != 0)
                {
                    for (int i = 0; i < children.Length; ++i)
                    {
                        affectedObjects[children[i]] = -1;
                    }
                }
            }

            // The private folder is included, so its ObjectSize is rebuilt with the rest.
            DS.OID[] userPrivateFolder = manager.GetUsersPrivateFolders(new DS.OID[] { userOID });
            if (userPrivateFolder != null && userPrivateFolder.Length != 0)
                affectedObjects[userPrivateFolder[0]] = -1;

            DS.OID[] parentOfRemovedObjects = Dravodor.TemplateLibrary.Sets.GetKeyArray(affectedObjects);

            // Filtering applies to this array only; affectedObjects keeps every entry for the
            // deletion and recalculation below.
            parentOfRemovedObjects = _FilterForbiddenObjects(parentOfRemovedObjects);
            if (parentOfRemovedObjects == null || parentOfRemovedObjects.Length == 0)
                return;

            Dictionary<DS.OID, DS.OID> objectOIDsOnContextUserOIDs = new Dictionary<DS.OID, DS.OID>(
                Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < parentOfRemovedObjects.Length; ++i)
            {
                // Each kept object is tied to the user, so attachment sizes reach that user's
                // private folder total.
                objectOIDsOnContextUserOIDs[parentOfRemovedObjects[i]] = userOID;
            }


            // Objects listed in PR_CONTAINER_CONTENTS of the kept objects are fetched and filtered
            // the same way before their messages and attachments are expanded.
            DS.OID[] messageFolderContainer = this._Session.ObjectDataManager.GetChildren(parentOfRemovedObjects,
                    new DS.TPropertyTag[] { Messaging.Schema.MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag },
                    new DS.TableRestriction());


            messageFolderContainer = _FilterForbiddenObjects(messageFolderContainer);

            if (messageFolderContainer != null && messageFolderContainer.Length != 0)
            {
                ProcessChildMessagesAndAttachments(userOID, messageFolderContainer,
                        affectedObjects, objectOIDsOnContextUserOIDs);
            }

            DS.OID[] objectsOnDelete = Dravodor.TemplateLibrary.Sets.GetKeyArray(affectedObjects);
            // Stored sizes are removed for every collected object before RecalculateSize reads
            // them back.
            DeleteObjectsSizes(objectsOnDelete);
            
            // With every marker at -1, the saved own size counts as 0 for each object that still
            // holds an ObjectSize, so each such object is treated as having no previous own size.
            RecalculateSize(affectedObjects, objectOIDsOnContextUserOIDs);
        }
        /// --------------------------------------------------------------------
     }
    /// --------------------------------------------------------------------
}
