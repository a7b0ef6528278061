/*
 * Starts, stops or restarts an external module, identified by its OID, while a progress form is
 * shown, using the session given to the constructor. Each public method builds a new
 * ProgressExecutor and sets its caption and progress text from Resources. It then applies the
 * shared font to the progress form and runs a delegate that calls the session's
 * ExternalModuleManager and waits one second. Any exception from that run is caught and shown in
 * ExceptionForm with the same caption, so callers never see a failure. ParentForm should be set
 * before these calls, because it is passed as the owner window of the progress form.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules
{
    /// <summary>
    /// Класс, управляющий внешними модулями
    /// </summary>
    internal class ExternalModuleController
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="session">Сессия</param>
        public ExternalModuleController(IJalmeZoSession session)
        {
            // The session is only dereferenced inside the progress delegates, so a null session
            // shows up as an error dialog on the first call, not here.
            this._Session = session;
        }

        /// <summary>
        /// Родительское окно
        /// </summary>
        public System.Windows.Forms.IWin32Window ParentForm
        {
            get
            {
                // Read by all three operations as the owner window for their progress forms; null
                // is passed through as is.
                return this._Parent;
            }
            set
            {
                this._Parent = value;
            }
        }

        /// <summary>
        /// Invoker
        /// </summary>
        public ISynchronizeInvoke Invoker
        {
            get
            {
                // Stored and returned only; none of the operations here read it.
                return this._Invoker;
            }
            set
            {
                this._Invoker = value;
            }
        }

        /// <summary>
        /// Запускает модуль
        /// </summary>
        /// <param name="moduleOID">OID модуля</param>
        public void StartModule(OID moduleOID)
        {
            try
            {
                ProgressExecutor executor = new ProgressExecutor();
                executor.Text = Resources.CAPTION;
                executor.ProgressString = Resources.PROGRESS_START;

                // The font is applied to the executor's progress form before it is shown, so the
                // dialog matches the rest of the application.
                FontApplier.ApplyFont(executor.ProgressForm.Form);

                // Any exception escaping this call, whether from showing the form or from the
                // module manager, lands in the catch below instead of reaching the caller.
                executor.ExecuteWithProgressForm(this.ParentForm,
                    delegate
                    {
                        _Session.ExternalModuleManager.StartExternalModule(moduleOID);
                        // The one-second wait runs after the manager call returns, so each
                        // operation takes at least a second even when the module reacts at once.
                        Thread.Sleep(1000);
                    });
            }
            catch (Exception exc)
            {
                // When the caught exception carries an inner exception, that one is shown;
                // otherwise the caught exception itself is shown.
                if (exc.InnerException != null)
                {
                    ExceptionForm.ShowException(exc.InnerException, Resources.CAPTION);
                }
                else
                {
                    ExceptionForm.ShowException(exc, Resources.CAPTION);
                }
            }
        }

        /// <summary>
        /// Останавливает модуль
        /// </summary>
        /// <param name="moduleOID">OID модуля</param>
        public void StopModule(OID moduleOID)
        {
            try
            {
                ProgressExecutor executor = new ProgressExecutor();
                executor.Text = Resources.CAPTION;
                // Same sequence as StartModule, with only the progress text and the manager call
                // differing.
                executor.ProgressString = Resources.PROGRESS_STOP;
                FontApplier.ApplyFont(executor.ProgressForm.Form);
                executor.ExecuteWithProgressForm(this.ParentForm,
                    delegate
                    {
                        _Session.ExternalModuleManager.StopExternalModule(moduleOID);
                        Thread.Sleep(1000);
                    });
            }
            catch (Exception exc)
            {
                if (exc.InnerException != null)
                {
                    ExceptionForm.ShowException(exc.InnerException, Resources.CAPTION);
                }
                else
                {
                    ExceptionForm.ShowException(exc, Resources.CAPTION);
                }
            }
        }

        /// <summary>
        /// Перезаупскает модуль
        /// </summary>
        /// <param name="moduleOID">OID модуля</param>
        public void RestartModule(OID moduleOID)
        {
            try
            {
                ProgressExecutor executor = new ProgressExecutor();
                executor.Text = Resources.CAPTION;
                executor.ProgressString = Resources.PROGRESS_RESTART;
                FontApplier.ApplyFont(executor.ProgressForm.Form);
                executor.ExecuteWithProgressForm(this.ParentForm,
                       delegate
                       {
                           // Stop and start run in one delegate under a single progress form; if
                           // StopExternalModule throws, the start is never attempted and the error
                           // dialog reports the stop failure.
                           _Session.ExternalModuleManager.StopExternalModule(moduleOID);
                           _Session.ExternalModuleManager.StartExternalModule(moduleOID);
                           Thread.Sleep(1000);
                       });
            }
            catch (Exception exc)
            {
                if (exc.InnerException != null)
                {
                    ExceptionForm.ShowException(exc.InnerException, Resources.CAPTION);
                }
                else
                {
                    ExceptionForm.ShowException(exc, Resources.CAPTION);
                }
            }
        }

        #region Fields
        /// <summary>
        /// Set once in the constructor and never replaced, so every operation goes through the same
        /// session.
        /// </summary>
        private IJalmeZoSession _Session;
        private IWin32Window _Parent;
        private ISynchronizeInvoke _Invoker;
        #endregion
    }
}
