/*
 * Remotable wrapper that forwards interval changes, immediate updates and single-task execution to
 * the task controller given at construction.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary;
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    sealed class TaskManager : DisposableMarshalByRefObject, ITaskManagerInternal
    {
        private ISession _Session;
        private ITaskController _Controller;

        internal TaskManager(ISession session, ITaskController controller)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
            _Controller = controller ?? throw new ArgumentNullException(nameof(controller));
        }

        #region ITaskManagerInternal Members

        /// <summary>
        /// Returns the controller's result unchanged.
        /// </summary>
        public bool SetIntervalOfQuestioning(TimeSpan interval)
        {
            return _Controller.SetIntervalOfQuestioning(interval);
        }

        #endregion

        #region ICommonProcessor Members

        public void UpdateNow()
        {
            _Controller.UpdateNow();
        }

        #endregion

        #region IProcessor Members

        public void ExecuteTask(DS.OID taskOID)
        {
            _Controller.ExecuteTask(taskOID);
        }

        #endregion


        /// <summary>
        /// Explicit disposal drops both references, so any later call on this object throws
        /// NullReferenceException.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Session = null;
                _Controller = null;
            }

            base.Dispose(disposing);
        }
    }
}
