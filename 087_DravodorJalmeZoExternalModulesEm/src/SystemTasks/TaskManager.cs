/*
 * Runs this module's scheduled system tasks by task ID. Only the email cleanup task ID is handled,
 * and it runs synchronously on the session given to the constructor.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.TraceSources;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.SystemTasks
{
    internal class TaskManager : DisposableMarshalByRefObject, ITaskExecutor
    {
        #region Private members...

        private ISession _Session;

        #endregion

        #region Constructor...

        public TaskManager(ISession session)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
        }

        #endregion

        #region Methods...

        public void Execute(OID taskID)
        {
            // Any other task ID is ignored without error.
            if(taskID.IsEquals(Schema.SystemTasks.EmailCleanupTaskID))
            {
                //Called by task manager
                try
                {
                    EmailCleanupTask cleanUpTask = new EmailCleanupTask(_Session);
                    cleanUpTask.Start();
                }
                catch(Exception ex)
                {
                    // The error is traced and then rethrown with its original stack, so the task
                    // manager still sees the failure even when TRACE is not defined.
                    Main.Instance.TraceError(ex.ToString());
                    throw;
                }
            }
        }

        #endregion
    }
}
