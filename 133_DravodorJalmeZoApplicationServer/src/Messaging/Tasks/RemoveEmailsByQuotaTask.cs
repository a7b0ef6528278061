/*
 * Runs the email quota cleanup as a scheduled task. Execute accepts only the EmailAmountQuotaTask
 * ID, reads the quota settings through the session's object data manager, and passes them,
 * together with all users and the messaging manager, to a RemoveEmailsByQuota run. Stop sets that
 * run's StopRequested flag, which the remover checks between users, folders and deletion blocks.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Tasks
{
    /// <summary>
    /// Задача для удаления старых писем, согласно квотам для них.
    /// </summary>
    class RemoveEmailsByQuotaTask : ITaskExecutor2, ITaskExecutorStoppable
    {
        /// <summary>
        /// Set by Execute and read by Stop. It stays null until the settings pass the check, so a
        /// Stop that arrives before then, or when both quotas are off, does nothing.
        /// </summary>
        private RemoveEmailsByQuota _Remover;

        #region ITaskExecutor Members

        public ISession Session { get; set; }

        public void Dispose()
        {
        }

        public void Execute(OID taskOID)
        {
            // Any other task ID is rejected before the try block, so TaskNotSupportedException
            // reaches the caller instead of only being logged.
            if(OIDExtensions.IsEquals(taskOID, EmailAmountQuotaTask.ID) == false)
                 throw new TaskNotSupportedException(taskOID);
            
            try
            {
                TraceSource.Instance.TraceInformation("Remove emails by quota start");
                IObjectDataManager objDo = Session.ObjectDataManager;

                RemoveEmailsByQuotaSettings manager = new RemoveEmailsByQuotaSettings(objDo);

                // квоты не заданы - выходим
                if (manager.InboxFolderMaximumMessages <= 0 && manager.SentFolderMaximumMessages <= 0)
                {
                    // Zero or negative values for both quotas mean nothing is trimmed, so the task
                    // returns without creating a remover.
                    TraceSource.Instance.TraceError("Remove emails by quota - incorrect settings values specified, exiting");
                    return;
                }

                _Remover = new RemoveEmailsByQuota(manager, objDo,
                   Session.AccessControlManager.UserManagment.UserInfos, Session.MessagingManager, TraceSource.Instance);

                _Remover.Perform();

                TraceSource.Instance.TraceInformation("Remove emails by quota finish");
            }
            catch (Exception e)
            {
                // Every failure during the run is written to the trace and swallowed, so Execute
                // returns normally to the task manager.
                TraceSource.Instance.TraceInformation("Remove emails by quota: {0}", e.ToString());
            }
        }

        #endregion

        #region ITaskExecutorStoppable Members

        public void Stop()
        {
            if (_Remover != null)
            {
                _Remover.StopRequested = true;
                TraceSource.Instance.TraceInformation("Remove emails by quota: time exceeded, StopRequested");
            }
        }

        #endregion
    }
}
