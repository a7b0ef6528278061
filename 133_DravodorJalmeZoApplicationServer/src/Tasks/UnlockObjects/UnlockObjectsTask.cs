/*
 * Unlocks every object listed as a LockedObjectHierarchy child of the locked-object dictionary, in
 * blocks of BLOCK_COUNT, and traces the count and the elapsed milliseconds. Only the dedicated
 * unlock task OID is accepted. A failure in one block is logged by _DoUnlock and does not stop
 * later blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Tasks.UnlockObjects
{
    /// <summary>
    /// Делает Unlock у всех объектов, которые побыли залоченными слишком долго (указано в HierarchyLockTTL).
    /// </summary>
    class UnlockObjectsTask : ITaskExecutor2  
    {
        public ISession Session { get; set; }

        public const int BLOCK_COUNT = 20;

        public void Execute(DS.OID taskOID)
        {
            // Elapsed time is measured from here, before the OID check and the children query, and
            // is reported as the TickCount difference.
            int tick = Environment.TickCount;

            //
            // Если ИД объекта не соответствует задаче
            if(!DS.OIDExtensions.IsEquals(taskOID, ObjectDataManagment.Schema.Tasks.UnlockObjectsTaskOID))
                throw new TaskNotSupportedException(taskOID);

            //
            // Получаем список LockedObject-объектов, которые истекли по MaxTime
            DS.OID[] lockInfoObjects = Session.ObjectDataManager.GetChildren(Objects.LockedObjectDictionaryOID, PropertyTags.LockedObjectHierarchy);

            // A null or empty list ends the task before any count or timing is traced.
            if (lockInfoObjects == null || lockInfoObjects.Length == 0)
            {
                // блокированных объектов с истекшим временем нет
                return;
            }

            TraceSourceTasks.Instance.TraceInformation(string.Format("UnlockObjectsTask {0} objects for unlock", lockInfoObjects.Length));

            List<DS.OID> unlockOids = new List<DS.OID>();
            for (int i = 0; i < lockInfoObjects.Length; i++)
            {
                unlockOids.Add(lockInfoObjects[i]);

                // Forty-five listed objects are unlocked in three calls of 20, 20 and 5; the
                // leftover block is sent after the loop.
                if (unlockOids.Count >= BLOCK_COUNT)
                {
                    _DoUnlock(unlockOids.ToArray());
                    unlockOids.Clear();
                }
            }

            if (unlockOids.Count > 0)
            {
                _DoUnlock(unlockOids.ToArray());
                unlockOids.Clear();
            }

            tick = Environment.TickCount - tick;

            TraceSourceTasks.Instance.TraceInformation(string.Format("UnlockObjectsTask unlocking done for {0} ms", tick));
        }

        private void _DoUnlock(DS.OID[] ids)
        {
            // Errors are traced and swallowed so the remaining blocks still get unlocked; callers
            // cannot tell which blocks failed.
            try
            {
                Session.ObjectDataManager.UnlockObjects(ids);
            }
            catch (Exception ex)
            {
                TraceSourceTasks.Instance.TraceError(string.Format("UnlockObjectsTask _DoUnlock {0}", ex.ToString()));
            }
        }


        public void Dispose()
        {
            
        }
    }
}
