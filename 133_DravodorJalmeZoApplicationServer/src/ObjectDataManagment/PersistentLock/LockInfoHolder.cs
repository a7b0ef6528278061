/*
 * Holds one lock's state: the locked object, its owner, an optional expiry and whether the last
 * lock call renewed an existing lock. The controller shares instances with the writer; UnlockTime
 * of DateTime.MinValue means the lock never expires.
 */
using System;

using DS;
using Dravodor.JalmeZo.ApplicationServer.Time;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock
{
    internal class LockInfoHolder
    {
        public LockInfoHolder(OID objectOID, OID userOID)
        {
            ObjectOID = objectOID;
            UserOID = userOID;
        }

        public LockInfoHolder(OID objectOID, OID userOID, DateTime unlockTime)
            : this(objectOID, userOID)
        {
            UnlockTime = unlockTime;
        }

        public OID ObjectOID { get; private set; }
        public OID UserOID { get; private set; }
        public DateTime UnlockTime { get; set; }
        /// <summary>
        /// Будут возобновлены новые блокировки или будут обнолены временные рамки текущих
        /// </summary>
        public bool ContinueLocking { get; set; }

        /// <summary>
        /// True only when an expiry is set and the current time has reached it; for example, an
        /// UnlockTime of 10:05 reads false at 10:04 and true from 10:05 on.
        /// </summary>
        public bool ReadyToUnlock
        {
            get
            {
                if (UnlockTime == DateTime.MinValue)
                {
                    return false;
                }
                else
                {
                    if (ContinualTimeSource.GetTime() >= UnlockTime)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
