/*
 * Works through the access control manager's deferred deletions in batches until a call returns
 * nothing, the task is stopped, or failures persist. Stop sets the flag from another thread, which
 * is why the flag is volatile. The flag is checked only after a batch succeeds, so a stop
 * requested during the sleep takes effect after the next batch.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Tasks.DeleteObjects
{
    class DeleteAllDeferredObjectsTask : ITaskExecutor2, ITaskExecutorStoppable
    {
        private volatile bool _StopRequested = false;  

        public ISession Session { get; set; }

        public void Execute(DS.OID taskOID)
        {
            if (!DS.OIDExtensions.IsEquals(taskOID, ObjectDataManagment.Schema.Tasks.DeleteAllDeferredObjectsTaskOID))
                throw new TaskNotSupportedException(taskOID);

            IAccessControlManagerInternal acm = (IAccessControlManagerInternal)Session.ObjectDataManager.AccessControlManager;

            int blockSize = 100;
            // Все рекурсивные удаляемые объекты будут поставлены в таблицу. В обработку возмем не больше чем blockSize.

            while (true)
            {
                try
                {
                    // Each call handles at most blockSize objects and returns one entry per object
                    // processed; a null or empty result means nothing is left.
                    bool[] res = acm.DeleteDeferredObjects(blockSize);

                    if (res == null || res.Length == 0)
                        break;

                    TraceSourceTasks.Instance.TraceInformation(string.Format("DeleteDeferredObjects processed {0} dead objects", res.Length));

                    // Можно остановить таск по его требованию, таск литло прерывается при остановке сервера.
                    if (_StopRequested)
                    {
                        TraceSourceTasks.Instance.TraceInformation("DeleteDeferredObjects task stopped (limited by work time)");
                        break;
                    }
                    
                    // Сон
                    System.Threading.Thread.Sleep(1000);
                }
                catch(Exception ex)
                {
                    // A failure halves the batch and retries at once with no sleep: 100, 50, 25,
                    // 12, 6, 3, 1, and a seventh consecutive failure at size 1 is rethrown. The
                    // size never grows back after a success.
                    if (blockSize < 2)
                        throw;

                    blockSize /= 2;
                    TraceSourceTasks.Instance.TraceWarning(string.Format("Failed DeleteDeferredObjects, reduce bulk size to {0} and retry.", blockSize) + ex.ToString());
                }
            }
        }

        public void Dispose()
        {
        }


        public void Stop()
        {
            _StopRequested = true;
        }
    }
}
