/*
 * Queues work on the thread pool with the shared culture applied first, or runs the work inline
 * when the switch is off.
 */
using System;
using System.Threading;

namespace Dravodor.FUIS.Localization
{
    public static class ThreadPoolLocalized
    {
        static private bool _Enabled;
        /// <summary>
        /// True if localization settings should be automatically applied to ThreadPool threads
        /// </summary>
        static public bool Enabled { get { return _Enabled; } set { _Enabled = value; } }
        static public void QueueUserWorkItemForce(WaitCallback callBack)
        {
            // The pool thread takes on LocalizationManager.CurrentCulture before the callback
            // runs, and the callback always receives null as its state.
            WaitCallback safeCallBack = delegate(Object state)
            {
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                callBack(null);
            };
            ThreadPool.QueueUserWorkItem(safeCallBack);
        }
        static public void QueueUserWorkItem(WaitCallback callBack)
        {
            // When Enabled is false, which is its default, the callback runs synchronously on the
            // caller's thread and nothing is queued.
            if (Enabled == false)
            {
                callBack(null);
                return;
            }
            QueueUserWorkItemForce(callBack);
        }
    }
}
