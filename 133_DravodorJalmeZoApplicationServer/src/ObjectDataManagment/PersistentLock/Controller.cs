/*
 * Keeps an in-memory table of which user holds a persistent lock on which object and mirrors every
 * change into the database through a DatabaseWriter. The constructor first rebuilds the table from
 * the locked-object dictionary stored in the database. Lock, unlock and query methods then update
 * the table under a lock on this instance, and hand persistence to the writer afterwards. Expired
 * locks are released by UnlockObjectsByTimeout, which unlocks as admin. Dispose releases the
 * writer and clears the connection, after which owner names in lock errors fall back to "Unknown".
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Events;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock
{
    internal class Controller : IPersistentLockController, IDisposable
    {
        #region private IUserConnection UserConnection ...
        /// <summary>
        /// Read through the locked property because Dispose sets it to null; readers must handle
        /// null after disposal.
        /// </summary>
        private IUserConnection _UserConnection;
        private IUserConnection UserConnection
        {
            get { lock (this) { return _UserConnection; } }
        }
        #endregion

        #region private DatabaseWriter _DatabaseWriter ...
        private DatabaseWriter _DatabaseWriter;
        #endregion

        #region _LockInfo // Dictionary<OID objectOID, LockInfoHolder lockInfo>
        /// <summary>
        /// <para>Key - objectOID</para>
        /// <para>Value - lock info</para>
        /// </summary>
        private Dictionary<OID, LockInfoHolder> _LockInfo = new Dictionary<OID, LockInfoHolder>(Converters.OID.EqualityComparer.Instance);
        #endregion

        #region public Controller (IUserConnection userConnection)
        /// <summary>
        /// The writer is built before the table is loaded, and both share the same connection;
        /// loading reads the database directly and does not go through the writer.
        /// </summary>
        public Controller(IUserConnection userConnection, ISender eventsSender, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ILastModificationTimeManager2 lastModificationTimeManager)
        {
            this._UserConnection = userConnection;
            this._DatabaseWriter = new DatabaseWriter(this.UserConnection, eventsSender, lastModificationTimeManager);

            _LoadLockedObjects();
        }

        /// <summary>
        /// Rebuilds _LockInfo from the database in one read transaction. The dictionary object's
        /// LockedObjectHierarchy property lists the locked object OIDs, and each object's LockOwner
        /// and UnlockTime properties fill one LockInfoHolder.
        /// </summary>
        private void _LoadLockedObjects()
        {
            using (TransactionLocker tl = new TransactionLocker(this.UserConnection, LockType.Read))
            {
                OID[] objectOIDs = new OID[] { Schema.Objects.LockedObjectDictionaryOID };
                ObjectProperty[][] op = tl.Connection.GetObjectProperties(objectOIDs,
                            new UserPropertyTag[] {
                                new UserPropertyTag(Schema.PropertyTags.LockedObjectHierarchy)
                                                  }
                        );
                // Property arrays come back in request order, so index 0 is the requested tag; a
                // type mismatch there means the property is absent, and then there is nothing to
                // load.
                if (op[0] == null || op[0][0].PropertyTag.Type != Schema.PropertyTags.LockedObjectHierarchy.Type)
                {
                    return;
                }

                OID[] lockedObjectOIDs = op[0][0].Value.GetMVoidVal();
                // The result array lines up with lockedObjectOIDs by index, which lets
                // lockedObjectOIDs[i] name the object for opp_array[i].
                ObjectProperty[][] opp_array = tl.Connection.GetObjectProperties(lockedObjectOIDs,
                            new UserPropertyTag[] {
                                new UserPropertyTag(Schema.PropertyTags.LockOwner),
                                new UserPropertyTag(Schema.PropertyTags.UnlockTime)
                                                  }
                        );
                for (int i = 0; i < opp_array.Length; i++)
                {
                    ObjectProperty[] opp = opp_array[i];
                    // A null entry means nothing came back for that object, so it is left unlocked
                    // in memory.
                    if (opp == null)
                        continue;

                    OID objectOID = lockedObjectOIDs[i];
                    // Defaults cover missing properties: no owner gives DefaultUserOID, and no
                    // unlock time gives MinValue, which ReadyToUnlock treats as a lock that never
                    // expires.
                    OID userOID = UserPropertyTag.DefaultUserOID;
                    DateTime unlockTime = DateTime.MinValue;
                    if (opp[0].PropertyTag.Type == Schema.PropertyTags.LockOwner.Type) 
                    {
                        userOID = opp[0].Value.GetoidVal();
                    }
                    if (opp[1].PropertyTag.Type == Schema.PropertyTags.UnlockTime.Type)
                    {
                        // The stored value is a UTC FILETIME tick count, so the loaded UnlockTime
                        // is in UTC.
                        unlockTime = DateTime.FromFileTimeUtc(opp[1].Value.GettVal());
                    }

                    // The indexer, not Add, so a duplicate OID in the stored list overwrites the
                    // earlier entry instead of throwing.
                    _LockInfo[objectOID] = new LockInfoHolder(objectOID, userOID, unlockTime);
                }
            }
        }
        #endregion

        private DatabaseWriter DatabaseWriter { get { return _DatabaseWriter; } }

        #region private void _ThrowJalmeZoObjectLockedException (OID objectOID, OID userOID)
        /// <summary>
        /// Always ends by throwing JalmeZoObjectLockedException. It first tries to read the owner's
        /// login and display name so the message can name them; either value stays "Unknown" if the
        /// read is skipped or the property is missing.
        /// </summary>
        private void _ThrowJalmeZoObjectLockedException(OID objectOID, OID userOID)
        {
            const string UNKNOWN_USER_LOGIN = "Unknown";
            const string UNKNOWN_DISPLAY_NAME = UNKNOWN_USER_LOGIN;
            string userLogin = UNKNOWN_USER_LOGIN;
            string userDisplayname = UNKNOWN_DISPLAY_NAME;

            // After Dispose the connection is null, so the lookup is skipped and both names stay
            // "Unknown".
            IUserConnection userConnection = this.UserConnection;
            if (userConnection != null)
            {
                using (TransactionLocker tl = new TransactionLocker(userConnection, LockType.Read))
                {
                    ObjectProperty[][] op = tl.Connection.GetObjectProperties(new OID[] { userOID },
                            new UserPropertyTag[] {
                                             new UserPropertyTag(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin),
                                             new UserPropertyTag(Schema.PropertyTags.DisplayName)
                                             }
                            );
                    if (op[0] != null)
                    {
                        if (op[0][0].PropertyTag.Type == Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin.Type)
                        {
                            userLogin = op[0][0].Value.GetstrVal();
                        }
                        if (op[0][1].PropertyTag.Type == Schema.PropertyTags.DisplayName.Type)
                        {
                            userDisplayname = op[0][1].Value.GetstrVal();
                        }
                    }
                }
            }
            throw new JalmeZoObjectLockedException(objectOID, userOID,
                string.Format(Resource.ObjectLockedByUserEx, Converters.OID.ToString(objectOID), userDisplayname, userLogin));
        }
        #endregion

        #region public void ValidateObjectsLocked (OID userThatWantsToLockOID, OID[] objectOIDs)
        /// <summary>
        /// Passes when each object is either unlocked or already locked by the requesting user; the
        /// first object held by someone else raises the locked exception and stops the loop.
        /// </summary>
        public void ValidateObjectsLocked(OID userThatWantsToLockOID, OID[] objectOIDs)
        {
            for (int i = 0; i < objectOIDs.Length; i++)
			{
                OID lockOwnerOID;
                if (TryGetLockObjectInfo(objectOIDs[i], out lockOwnerOID) &&
                    false == Converters.OID.Equals(userThatWantsToLockOID, lockOwnerOID))
                {
                    _ThrowJalmeZoObjectLockedException(objectOIDs[i], lockOwnerOID);
                }
			}
        }
        #endregion

        #region public void LockObject2 (OID userThatWantsToLockOID, OID actingUserOID, OID usid, OID objectOID, TimeSpan lockTime, bool managerNeedGenerateEvents)
        /// <summary>
        /// Blocking wrapper around TryLockObject2 that retries while another user holds the lock.
        /// </summary>
        public void LockObject2(OID userThatWantsToLockOID, OID actingUserOID, OID usid, OID objectOID, TimeSpan lockTime, bool managerNeedGenerateEvents)
        {
            const int WAIT_COUNT = 10;
            const int WAIT_TIME = 1000;
            int waitCount = WAIT_COUNT;
            bool locked = false;
            OID lockOwnerOID = UserPropertyTag.DefaultUserOID;
            // Up to WAIT_COUNT attempts with a WAIT_TIME sleep after each failure, including the
            // last, so a lock that never frees blocks the thread for about 10 × 1000 ms = 10 s
            // before throwing.
            while (waitCount != 0)
            {
                --waitCount;
                if (TryLockObject2(userThatWantsToLockOID, actingUserOID, usid, objectOID, managerNeedGenerateEvents, out lockOwnerOID, lockTime))
                {
                    locked = true;
                    break;
                }
                System.Threading.Thread.Sleep(WAIT_TIME);
            }
            if (false == locked)
            {
                // lockOwnerOID comes from the last failed attempt, so the error names the owner
                // seen most recently.
                _ThrowJalmeZoObjectLockedException(objectOID, lockOwnerOID);
            }
        }
        #endregion

        #region public bool TryLockObject2 (OID userThatWantsToLockOID, OID actingUserOID, OID usid, OID objectOID, out OID userOID, TimeSpan lockTimeSpan, bool managerNeedGenerateEvents)
        /// <summary>
        /// Three outcomes under the instance lock: unlocked objects get a new entry owned by the
        /// requester; objects the requester already owns get their unlock time renewed; objects
        /// owned by someone else return false with userOID set to that owner.
        /// </summary>
        public bool TryLockObject2(OID userThatWantsToLockOID, OID actingUserOID, OID usid, OID objectOID, bool managerNeedGenerateEvents, out OID userOID, TimeSpan lockTimeSpan)
        {
            lock (this)
            {
                if (TryGetLockObjectInfo(objectOID, out userOID))
                {
                    // Re-locking by the owner extends the existing entry rather than failing.
                    if (OIDExtensions.IsEquals(userThatWantsToLockOID, userOID))
                    {
                        LockInfoHolder lockInfo = null;
                        if (false == this._LockInfo.TryGetValue(objectOID, out lockInfo))
                        {
                            return false;
                        }
                        // TimeSpan.MaxValue maps to MinValue, meaning no expiry; otherwise the
                        // deadline is now plus the span, e.g. a 5-minute span requested at 10:00
                        // gives an UnlockTime of 10:05.
                        lockInfo.UnlockTime = lockTimeSpan == TimeSpan.MaxValue ? DateTime.MinValue : Time.ContinualTimeSource.GetTime() + lockTimeSpan;
                        // Marks the entry as a renewal, so the writer emits an ObjectModified
                        // event for UnlockTime instead of a modification-started event.
                        lockInfo.ContinueLocking = true;
                        // The writer receives the same holder object kept in _LockInfo, not a
                        // copy.
                        DatabaseWriter.WriteLock(actingUserOID, usid, managerNeedGenerateEvents, lockInfo);
                        return true;
                    }
                    return false;
                }
                // On success the out value reports the new owner, which is the requester.
                userOID = userThatWantsToLockOID;
                LockInfoHolder info = new LockInfoHolder(objectOID, userOID, lockTimeSpan == TimeSpan.MaxValue ? DateTime.MinValue : Time.ContinualTimeSource.GetTime() + lockTimeSpan);
                this._LockInfo.Add(objectOID, info);

                //пишем в AO
                DatabaseWriter.WriteLock(actingUserOID, usid, managerNeedGenerateEvents, info);
                return true;
            }
        }
        #endregion

        #region public bool TryGetLockObjectInfo (OID objectOID, out OID userOID)
        /// <summary>
        /// Reports DefaultUserOID when the object is not locked, so callers must check the return
        /// value before trusting userOID.
        /// </summary>
        public bool TryGetLockObjectInfo(OID objectOID, out OID userOID)
        {
            userOID = UserPropertyTag.DefaultUserOID;
            lock (this)
            {
                LockInfoHolder lockInfo;
                bool result = _LockInfo.TryGetValue(objectOID, out lockInfo);
                if (result)
                {
                    userOID = lockInfo.UserOID;
                }
                return result;
            }
        }
        #endregion

        #region public void GetLockObjectsInfo (out OID[] objectOIDs, out OID[] userOIDs)
        /// <summary>
        /// Snapshot of all locks as two parallel arrays, where objectOIDs[i] is owned by
        /// userOIDs[i]; taken under the lock so both arrays come from one consistent state.
        /// </summary>
        public void GetLockObjectsInfo(out OID[] objectOIDs, out OID[] userOIDs)
        {
            lock (this)
            {
                objectOIDs = new OID[_LockInfo.Count];
                userOIDs = new OID[_LockInfo.Count];
                int count = 0;
                foreach (KeyValuePair<OID, LockInfoHolder> kvp in _LockInfo)
                {
                    objectOIDs[count] = kvp.Key;
                    userOIDs[count] = kvp.Value.UserOID;
                    ++count;
                }
            }
        }
        #endregion

        #region public void UnlockObjectsByTimeout(OID userOID, OID actingUserOID, OID usid)
        /// <summary>
        /// Finds all entries whose UnlockTime has passed and releases them in one batch as admin,
        /// so the ownership check is skipped; userOID is recorded as the user performing the
        /// unlock.
        /// </summary>
        public void UnlockObjectsByTimeout(OID userOID, OID actingUserOID, OID usid, bool managerNeedGenerateEvents)
        {
            List<OID> readyToUnlockObjects = new List<OID>();

            lock (this)
            {
                //Получаем все объекты, срок блокировки которых прошел и их нужно отблокировать.
                foreach (KeyValuePair<OID, LockInfoHolder> kvp in _LockInfo)
                {
                    // Keys are collected first because removing from _LockInfo while enumerating
                    // it would throw InvalidOperationException.
                    if (kvp.Value.ReadyToUnlock == true)
                    {
                        readyToUnlockObjects.Add(kvp.Key);
                    }
                }
                if (readyToUnlockObjects.Count != 0)
                {
                    // Runs inside the same lock as the scan, so no entry can be renewed between
                    // being found expired and being removed; the lock on this is re-entrant.
                    this.UnlockObjects(userOID, actingUserOID, usid, readyToUnlockObjects.ToArray(), true, managerNeedGenerateEvents);
                }
            }
        }
        #endregion

        #region public void UnlockObject (OID userOID, OID actingUserOID, OID usid, OID objectOID, bool isAdmin, bool managerNeedGenerateEvents)
        /// <summary>
        /// Single-object unlock that writes the change to the database immediately.
        /// </summary>
        public void UnlockObject(OID userOID, OID actingUserOID, OID usid, OID objectOID, bool isAdmin, bool managerNeedGenerateEvents)
        {
            UnlockObject(userOID, actingUserOID, usid, objectOID, isAdmin, true, managerNeedGenerateEvents);
        }
        #endregion

        /// <summary>
        /// writeUnlock false removes the entry only from memory and leaves persistence to the
        /// caller.
        /// </summary>
        internal void UnlockObject(OID userThatWantsToUnlockOID, OID actingUserOID, OID usid, OID objectOID, bool isAdmin, bool writeUnlock, bool managerNeedGenerateEvents)
        {
            LockInfoHolder lockInfo = null;
            this.InternalUnlockObject(userThatWantsToUnlockOID, actingUserOID, usid, objectOID, isAdmin, writeUnlock, managerNeedGenerateEvents, out lockInfo);
        }

        #region internal void InternalUnlockObject (OID userThatWantsToUnlockOID, OID actingUserOID, OID usid, OID objectOID, bool isAdmin, bool writeUnlock, bool managerNeedGenerateEvents, out LockInfoHolder lockInfo)
        /// <summary>
        /// Without isAdmin, only the lock owner may unlock. An unlocked object always throws
        /// JalmeZoObjectNotLockedException, admin or not. lockInfo returns the removed entry so
        /// callers can write a batch later.
        /// </summary>
        internal void InternalUnlockObject(OID userThatWantsToUnlockOID, OID actingUserOID, OID usid, OID objectOID, bool isAdmin, bool writeUnlock, bool managerNeedGenerateEvents, out LockInfoHolder lockInfo)
        {
            lock (this)
            {
                // Admins skip both the ownership check and the owner lookup.
                if (false == isAdmin)
                {
                    OID lockOwnerUserOID;
                    //узнам владельца блокировки
                    if (false == TryGetLockObjectInfo(objectOID, out lockOwnerUserOID))
                    {
                        throw new JalmeZoObjectNotLockedException(objectOID, string.Format(Resource.ObjectWasNotLocked, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectOID)));
                    }
                    //Если отблокировать хочет не владелец - ошибка
                    if (false == Converters.OID.Equals(lockOwnerUserOID, userThatWantsToUnlockOID))
                    {
                        _ThrowJalmeZoObjectLockedException(objectOID, lockOwnerUserOID);
                    }
                }

                //отблокируем
                lockInfo = null;
                // This second lookup also covers the admin path, where no earlier check has run.
                if (false == this._LockInfo.TryGetValue(objectOID, out lockInfo))
                {
                    throw new JalmeZoObjectNotLockedException(objectOID, string.Format(Resource.ObjectWasNotLocked, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectOID)));
                }
                this._LockInfo.Remove(objectOID);
                //пишем в AO
                if (writeUnlock)
                {
                    // The removed holder is passed to the writer, so the database write still
                    // knows the object and its former owner.
                    DatabaseWriter.WriteUnlock(userThatWantsToUnlockOID, actingUserOID, usid, managerNeedGenerateEvents, lockInfo);
                }
            }
        }
        #endregion

        #region UnlockObjects
        /// <summary>
        /// Unlocks each object in memory, then writes all successes in one database batch. Result i
        /// is true only when objectOIDs[i] was removed from memory. For example, [A locked by the
        /// caller, B unlocked] gives [true, false] and a single write for A; a duplicate OID fails
        /// its second time because the entry is already gone.
        /// </summary>
        public bool[] UnlockObjects(OID userOID, OID actingUserOID, OID usid, OID[] objectOIDs, bool isAdmin, bool managerNeedGenerateEvents)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
            {
                throw new ArgumentException("objectOIDs");
            }

            List<LockInfoHolder> lockInfos = new List<LockInfoHolder>();
            bool[] unLocked = new bool[objectOIDs.Length];

            for (int i = 0; i < objectOIDs.Length; i++)
			{
                // Any failure, whether not locked or owned by someone else, is swallowed so that
                // one object cannot stop the rest; that index stays false.
                try
		        {
                    // выполняем отблокировку в памяти.
                    LockInfoHolder info = null;
                    InternalUnlockObject(userOID, actingUserOID, usid, objectOIDs[i], isAdmin, false, managerNeedGenerateEvents, out info);
                    lockInfos.Add(info);
                    unLocked[i] = true;
		        }
		        catch { continue; }
			}

            // пишем в AO
            // если пишем в AO из-за  deadlock'a - транзанция откатывается и мы ничего не записываем.
            // все объекты, для которых метод вернул TRUE - гарантированно отблокированы, остальные - либо не заблокированы еще, либо транзакция откатилась.
            if (lockInfos.Count != 0)
            {
                // Skipped when nothing was unlocked, so no empty batch reaches the writer.
                DatabaseWriter.WriteUnlock(userOID, actingUserOID, usid, managerNeedGenerateEvents, lockInfos.ToArray());
            }
            return unLocked;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the writer first and then clears the shared connection under the lock, so later
        /// readers of UserConnection see null.
        /// </summary>
        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _DatabaseWriter);

            lock (this)
            {
                this._UserConnection = null;
            }
        }

        #endregion
    }
}
