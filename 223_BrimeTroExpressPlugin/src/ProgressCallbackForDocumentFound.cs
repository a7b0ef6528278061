/*
 * Provides two progress sinks for downloads. ProgressCallback2Stub never requests cancellation and
 * discards positions. ProgressCallbackForDocumentFound shows the percentage in a WinForms label
 * and can be cancelled or shut down from another thread. Shutdown sets the cancel flag and clears
 * the control references under a lock, and SetPosition copies those references under the same
 * lock, so after Shutdown it does nothing.
 */
using System;
using System.Windows.Forms;

namespace BrimeTro.Express.Plugin
{
    class ProgressCallback2Stub : IProgressCallback2
    {
        #region IProgressCallback2 Members

        public bool CancelRequested
        {
            get { return false; }
        }

        #endregion

        #region IProgressCallback Members

        public void SetPosition(float Position)
        {
            // do nothing
        }

        #endregion

        
    }

    class ProgressCallbackForDocumentFound : IProgressCallback2, IShutDown
    {
        /// <summary>
        /// Volatile, so a thread polling these flags sees writes made on other threads without
        /// taking the lock.
        /// </summary>
        private volatile bool _CancelRequested;
        private volatile bool _Shutdowned;

        private Control _ParentControl;
        private Label _LabelDownloadDescription;

        /// <summary>
        /// Guards the two control references, so SetPosition never sees one cleared and the other
        /// still set.
        /// </summary>
        private object _LockRoot = new object();

        public bool CancelRequested
        {
            get { return _CancelRequested; }
            set
            {
                _CancelRequested = value;
            }
        }

        public bool Shutdowned { get { return _Shutdowned; } }

        public ProgressCallbackForDocumentFound(Control parentControl, Label labelDownloadDescription)
        {
            _ParentControl = parentControl;
            _LabelDownloadDescription = labelDownloadDescription;
        }

        /// <summary>
        /// Also sets CancelRequested, so a download loop polling the flag stops at its next check.
        /// </summary>
        public void Shutdown()
        {
            lock (_LockRoot)
            {
                _CancelRequested = true;
                _LabelDownloadDescription = null;
                _ParentControl = null;
                _Shutdowned = true;
            }
        }

        #region IProgressCallback Members

        public void SetPosition(float position)
        {
            Label workLabel = null;
            Control parentControl = null;
            lock (_LockRoot)
            {
                workLabel = _LabelDownloadDescription;
                parentControl = _ParentControl;
            }

            // After Shutdown both references are null and no update is attempted.
            if (workLabel == null || parentControl == null) return;

            // The cast truncates, so 74.9 is shown as 74.
            string msg = string.Format(Resource.DownloadProgress, (int)position);

            try
            {
                // Invoke runs the update on the control's thread and blocks the caller until the
                // update finishes.
                if (parentControl.InvokeRequired)
                    parentControl.Invoke(new MethodInvoker(() => { workLabel.Text = msg; }));
                else
                    workLabel.Text = msg;
            }
            catch (ObjectDisposedException)
            {
                // on callback finish shutdown handler does not called, but object state changed
            }
            
        }

        #endregion
    }
}
