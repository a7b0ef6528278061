/*
 * Persistent object locks. It validates objects against a user who wants to lock them, and locks
 * one object for a time span through LockObject2 or TryLockObject2; the latter returns a bool and
 * a user OID. It lists or queries current locks, and unlocks by timeout, singly or in batches.
 * Most calls carry the requesting user, the acting user and a usid, plus a flag telling whether
 * the manager needs to generate events.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock
{
    internal interface IPersistentLockController : IDisposable
    {
        void ValidateObjectsLocked( DS.OID userThatWantsToLockOID, DS.OID[] objectOIDs );
        void LockObject2( DS.OID userThatWantsToLockOID, DS.OID actingUserOID, DS.OID usid, DS.OID objectOID, TimeSpan lockTime, bool managerNeedGenerateEvents );
        bool TryLockObject2( DS.OID userThatWantsToLockOID, DS.OID actingUserOID, DS.OID usid, DS.OID objectOID, bool managerNeedGenerateEvents, out DS.OID userOID, TimeSpan lockTimeSpan);
        void GetLockObjectsInfo( out DS.OID [] objectOIDs, out DS.OID [] userOIDs );
        bool TryGetLockObjectInfo( DS.OID objectOID, out DS.OID userOID );

        void UnlockObjectsByTimeout( DS.OID userOID, DS.OID actingUserOID, DS.OID usid, bool managerNeedGenerateEvents );
        void UnlockObject( DS.OID userOID, DS.OID actingUserOID, DS.OID usid, DS.OID objectOID, bool isAdmin, bool managerNeedGenerateEvents );
        bool[] UnlockObjects( DS.OID userOID, DS.OID actingUserOID, DS.OID usid, DS.OID[] objectOIDs, bool isAdmin, bool managerNeedGenerateEvents );
    }
}
