/*
 * Connects a window form that implements IPersistObject to an object holder and runs its save and
 * delete sequences. SaveObject checks CanSave and raises BeforeSave. It optionally opens a
 * transaction, has the form save, pushes the holder's changes and raises AfterSave. It then
 * commits, calls SaveCompleted on the form and raises AfterSaveCompleted. Any save that does not
 * reach SaveCompleted calls OnAfterSaveFailed. DeleteObject follows the same Before, After and
 * Completed pattern, always inside a transaction. Subclasses can change transaction use and each
 * save step through virtual members.
 */
using System;
using System.Diagnostics;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.FUIS;
using DS;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser
{
    public class WindowFormObjectSite : IObjectSite3
    {
        private IObjectHolder _ObjectHolder;
        private IPersistObject _PersistObject;

        protected IWindowForm _WindowForm { get; private set; }

        /// <summary>
        /// Both arguments are required, and the form must also implement IPersistObject, otherwise
        /// ArgumentException is thrown.
        /// </summary>
        public WindowFormObjectSite(IWindowForm windowForm, IObjectHolder objectHolder)
        {
            #region Parameters check.
            if (windowForm == null)
                throw new ArgumentNullException("windowForm");
            if (objectHolder == null)
                throw new ArgumentNullException("objectHolder");
            #endregion

            _PersistObject = windowForm as IPersistObject;

            #region Parameters check.
            if (_PersistObject == null)
                throw new ArgumentException("Must supports IPersistObject.", "windowForm");
            #endregion

            _WindowForm = windowForm;
            _ObjectHolder = objectHolder;
        }

        protected IObjectHolder ObjectHolder
        {
            get { return _ObjectHolder; }
        }

        public event EventHandler BeforeSave;
        public event EventHandler AfterSave;
        public event EventHandler AfterSaveCompleted;

        /// <summary>
        /// When false, SaveObject opens and commits no transaction of its own.
        /// </summary>
        protected virtual bool SaveObjectInTransaction
        {
            get { return true; }
        }

        public virtual ActionStatus SaveObject()
        {
            try
            {
                // Returns Failed without raising any event when the form cannot save.
                if (!_PersistObject.CanSave)
                    return ActionStatus.Failed;

                ActionStatus result = ActionStatus.Failed;

                using (new SystemWaitCursor())
                {
                    OnBeforeSave(EventArgs.Empty);

                    bool complete = false;
                    ITransaction tr = null;
                    try
                    {
                        // The null checks below let this call return no transaction.
                        if (SaveObjectInTransaction)
                            tr = _ObjectHolder.Session.TransactionManager.BeginTransactionIfNotExist();

                        result = SavePersistObject();

                        // Only Done or DoneAndIgnoreOthers continue; any other result is returned
                        // with complete still false, so OnAfterSaveFailed runs.
                        if (result == ActionStatus.Done || result == ActionStatus.DoneAndIgnoreOthers)
                        {
                            // Returning here leaves the transaction uncommitted; the finally block
                            // disposes it and reports the failure.
                            if (!SaveChanges())
                                return ActionStatus.Failed;

                            OnAfterSave(EventArgs.Empty);

                            // The commit follows the AfterSave handlers, and SaveCompleted follows
                            // the commit.
                            if (SaveObjectInTransaction && tr != null)
                                tr.Commit();

                            _PersistObject.SaveCompleted();

                            // Set before AfterSaveCompleted, so an exception thrown from those
                            // handlers does not trigger OnAfterSaveFailed.
                            complete = true;

                            OnAfterSaveCompleted(EventArgs.Empty);

                            // Trace errors are swallowed so logging cannot fail a save that has
                            // completed.
                            try
                            {
                                Trace.WriteLine(string.Format("WindowFormObjectSite.SaveObject {0}", ObjectHolder.Id.ToStringRepresentation()));
                            }
                            catch (Exception) { }
                        }
                    }
                    finally
                    {
                        if (tr != null)
                            tr.Dispose();
                        if (!complete)
                            OnAfterSaveFailed();
                    }
                }

                return result;
            }
            catch (AccessDenied ad)
            {
                // Only AccessDenied is caught; it is shown and reported as Failed. Other
                // exceptions propagate after the finally block has run.
                AccessDeniedForm.ShowForm(ObjectHolder.Session, ad);
            }
            return ActionStatus.Failed;
        }

        protected virtual bool NeedToShowMessages { get; set; }
        protected virtual void OnAfterSaveFailed() { }

        protected virtual ActionStatus SavePersistObject()
        {
            return _PersistObject.Save();
        }

        /// <summary>
        /// Pushes the holder's changes through DS.ITransactiveEntity and always reports success;
        /// overrides may return false to stop the save.
        /// </summary>
        protected virtual bool SaveChanges()
        {
            ((DS.ITransactiveEntity)_ObjectHolder).SaveChanges();
            return true;
        }


        #region Object deleting

        public virtual ActionStatus DeleteObject()
        {
            // Returns Ignored, not Failed, and raises no events.
            if (!_PersistObject.DeleteAllowed) // False означает что объект был только что создан. или если объект не может быть удален.
                return ActionStatus.Ignored;

            // Starts as Failed, so an exception thrown before Delete returns Failed, while one
            // thrown after Delete returned Done still returns Done.
            ActionStatus result = ActionStatus.Failed;

            try
            {
                using (new SystemWaitCursor())
                {
                    OnBeforeDelete(EventArgs.Empty);

                    // Commits only on Done or DoneAndIgnoreOthers; otherwise the using block
                    // disposes the transaction uncommitted.
                    using (ITransaction tr = _ObjectHolder.Session.TransactionManager.BeginTransactionIfNotExist())
                    {
                        result = _PersistObject.Delete();

                        if (result == ActionStatus.Done || result == ActionStatus.DoneAndIgnoreOthers)
                        {
                            OnAfterDelete(EventArgs.Empty);

                            if (tr != null)
                                tr.Commit();

                            _PersistObject.DeleteCompleted();

                            OnAfterDeleteCompleted(EventArgs.Empty);
                        }
                    }
                }
            }
            catch (AccessDenied ad)
            {
                AccessDeniedForm.ShowForm(ObjectHolder.Session, ad);
            }
            catch (Exception exc)
            {
                // Any other exception is shown in an error dialog and not rethrown.
                FUIS.ErrorUI.ExceptionForm.ShowException(exc, Resource.ObjectSaving);
            }

            return result;
        }

        public event EventHandler BeforeDelete;
        public event EventHandler AfterDelete;
        public event EventHandler AfterDeleteCompleted;

        #endregion

        #region IObjectSite3 Members

        #region Save Events
        /// <summary>
        /// Each On method raises its event only when handlers are attached.
        /// </summary>
        protected virtual void OnBeforeSave(EventArgs e)
        {
            if (BeforeSave != null)
                BeforeSave(this, e);
        }

        protected virtual void OnAfterSave(EventArgs e)
        {
            if (AfterSave != null)
                AfterSave(this, e);
        }

        protected virtual void OnAfterSaveCompleted(EventArgs e)
        {
            if (AfterSaveCompleted != null)
                AfterSaveCompleted(this, e);
        }

        #endregion

        #region Delete Events

        protected virtual void OnBeforeDelete(EventArgs e)
        {
            if (BeforeDelete != null)
                BeforeDelete(this, e);
        }

        protected virtual void OnAfterDelete(EventArgs e)
        {
            if (AfterDelete != null)
                AfterDelete(this, e);
        }

        protected virtual void OnAfterDeleteCompleted(EventArgs e)
        {
            if (AfterDeleteCompleted != null)
                AfterDeleteCompleted(this, e);
        }

        #endregion

        #endregion
    }
}
