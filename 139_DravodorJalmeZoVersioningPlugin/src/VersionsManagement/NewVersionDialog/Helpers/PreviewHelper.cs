/*
 * Drives the preview pane of the create-version dialog and serves as both object site and
 * selection context for the forms shown there. The constructor places a hidden message control in
 * the preview box and subscribes to selection changes in the projects and files views. It then
 * creates the forms support with this object as site and context. Choosing a project clears the
 * file selection and closes any preview, while choosing exactly one file raises BeforeSelect and
 * then AfterSelect. Selection queries are forwarded to the files view, and Dispose undoes the
 * subscriptions.
 */
namespace Dravodor.JalmeZo.Versioning.Plugin.VersionsManagement.NewVersionDialog.Helpers {
    using System;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using System.Windows.Forms;
    using Dravodor.TemplateLibrary;
    using EmptyControl = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog.Helpers.EmptyControl;

    public class PreviewHelper : IObjectSite, ISelectionContext {
        public ICreateVersionDialog Dialog { get; private set; }

        public PreviewHelper(ICreateVersionDialog dialog) {
            Dialog = dialog;

            // The message control fills the preview box and shows the text passed to
            // _ShowWarningInFormsContainer in place of a preview.
            this._EmptyControl = new EmptyControl();
            _EmptyControl.Visible = false;

            Dialog.PreviewGroupBox.Controls.Add(_EmptyControl);
            _EmptyControl.Dock = DockStyle.Fill;
            _EmptyControl.Visible = false;

            var projectsView = Dialog.ProjectsAttachmentContainerView.ObjectContainerView as ObjectContainerControl;
            if (projectsView != null) {
                projectsView.SelectionChanged += this.ProjectsAttachmentContainerView_SelectionChanged;
            }
            var filesView = Dialog.UsersAttachmentContainerView.ObjectContainerView as ObjectContainerControl;
            if (filesView != null) {
                filesView.SelectionChanged += this.UsersAttachmentContainerView_SelectionChanged;
            }

            this._FormsSupport = new FormsSupport(this, Dialog.Session.ViewSite, this, Dialog.PreviewGroupBox);
            // The handler blocks the attachments in-place form from being installed in this
            // preview.
            _FormsSupport.BeforeInstallForm += this._FormsSupport_BeforeInstallForm;
            FormsSupport.InplaceFromShutdownMode = ShutdownMode.SaveChanges;

            // Until a file is chosen the pane shows the no-files message.
            _ShowWarningInFormsContainer(Resources.NoFiles);
        }

        /// <summary>
        /// A project change makes the file selection stale: it is reset, and the open preview form
        /// is shut down with its changes saved before the message appears.
        /// </summary>
        private void ProjectsAttachmentContainerView_SelectionChanged(object sender, EventArgs e) {
            ISelectionProvider filesSelectionProvider = Dialog.UsersAttachmentContainerView.ObjectContainerView.Selection;
            if (filesSelectionProvider != null) {
                filesSelectionProvider.ResetSelection();
            }
            this._ShutdownForm();
            this._ShowWarningInFormsContainer(Dialog.NoFormMessage);
        }

        /// <summary>
        /// Zero or several selected files produce a message and no events. Only a single selection
        /// hides the message and raises BeforeSelect, and AfterSelect follows only if no handler
        /// cancelled it.
        /// </summary>
        private void UsersAttachmentContainerView_SelectionChanged(object sender, EventArgs e) {
            var selectionProvider = Dialog.UsersAttachmentContainerView.ObjectContainerView.Selection;
            int countSelected = selectionProvider.GetSelectedRowCount();
            if (countSelected == 0) {
                _ShowWarningInFormsContainer(Resources.SelectFileToPreview);
                return;
            }
            if (countSelected > 1) {
                _ShowWarningInFormsContainer(Resources.TooManyFilesSelected);
                return;
            }

            _ShowWarningInFormsContainer(string.Empty);

            var eBefore = new System.ComponentModel.CancelEventArgs();
            OnBeforeSelect(eBefore);
            if (eBefore.Cancel) {
                return;
            }

            OnAfterSelect(new EventArgs());
        }

        #region IObjectSite Members

        public IFormsSupport FormsSupport {
            get {
                return _FormsSupport;
            }
        }

        private void _FormsSupport_BeforeInstallForm(object sender, BeforeInstallFormEventArgs e) {
            if (e.FormInfo.UniqueName == AttachmentsInplaceForm.UniqName) {
                e.Cancel = true;//AttachmentsInplaceForm should not be used in this case
            }
        }

        #endregion

        #region ISelectionContext Members

        private void OnContextChanged(ContextEventArgs e) {
            if (ContextChanged != null)
                ContextChanged(this, e);
        }

        private void OnAfterSelect(EventArgs e) {
            if (AfterSelect != null)
                AfterSelect(this, e);
        }

        private void OnBeforeSelect(System.ComponentModel.CancelEventArgs e) {
            if (BeforeSelect != null)
                BeforeSelect(this, e);
        }

        /// <summary>
        /// Occurs when selection in container is changed
        /// </summary>
        public event EventHandler AfterSelect;

        /// <summary>
        /// Occurs before selection in container is changed
        /// </summary>
        public event System.ComponentModel.CancelEventHandler BeforeSelect;

        /// <summary>
        /// Occurs when context changed
        /// </summary>
        public event ContextEventHandler ContextChanged;

        #endregion

        EmptyControl _EmptyControl;
        FormsSupport _FormsSupport;
        
        /// <summary>
        /// A null or empty message hides the control and uncovers the preview. Any other text shows
        /// it with that message.
        /// </summary>
        void _ShowWarningInFormsContainer(string message) {
            if (!string.IsNullOrEmpty(message)) {
                _EmptyControl.Visible = true;
                _EmptyControl.LabelMessage.Text = message;
            } else {
                _EmptyControl.Visible = false;
            }
        }

        void _ShutdownForm() {
            _FormsSupport.ShutdownInplaceForm(ShutdownMode.SaveChanges);
        }

        #region IDisposable Members

        /// <summary>
        /// The forms support is unhooked, its form shut down and then disposed before the view
        /// handlers are removed. Dialog is cleared last, so a second call skips the view block.
        /// </summary>
        public void Dispose() {
            if (this._FormsSupport != null) {
                this._FormsSupport.BeforeInstallForm -= this._FormsSupport_BeforeInstallForm;
                this._ShutdownForm();
                Disposable.TryDisposeAndClear(ref _FormsSupport);
            }
            if (null != this.Dialog) {
                var projectsView = Dialog.ProjectsAttachmentContainerView.ObjectContainerView as ObjectContainerControl;
                if (projectsView != null) {
                    projectsView.SelectionChanged -= this.ProjectsAttachmentContainerView_SelectionChanged;
                }
                var filesView = Dialog.UsersAttachmentContainerView.ObjectContainerView as ObjectContainerControl;
                if (filesView != null) {
                    filesView.SelectionChanged -= this.UsersAttachmentContainerView_SelectionChanged;
                }
            }
            Dialog = null;
        }

        #endregion

        #region IObjectSite Members

        /// <summary>
        /// Saving from the preview always shows a warning and returns Failed, so nothing is saved
        /// through this site.
        /// </summary>
        public ActionStatus SaveObject() {
            System.Windows.Forms.MessageBox.Show(
                Resources.CannotSaveChanges, 
                Resources.SavingChangesCaption, 
                System.Windows.Forms.MessageBoxButtons.OK, 
                System.Windows.Forms.MessageBoxIcon.Warning);
            return ActionStatus.Failed;
        }

        /// <summary>
        /// Deletion is refused with NotSupportedException.
        /// </summary>
        public ActionStatus DeleteObject() {
            throw new NotSupportedException();
        }

        #endregion

        #region ISelectionContext Members

        /// <summary>
        /// Every selection member below forwards to the files view. When that view is not a
        /// selection context, the answer is inactive, zero, null or nothing done.
        /// </summary>
        public bool IsContextActive {
            get {
                var selectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
                return selectionContext != null && selectionContext.IsContextActive;
            }
        }

        public int Count {
            get {
                var selectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
                if (selectionContext != null) {
                    return selectionContext.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// The selected file is not returned itself: a new item wraps its ACL parent object. Null
        /// comes back when there is no item at that index.
        /// </summary>
        public ISelectedItem this[int index] {
            get {
                var selectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
                if (selectionContext != null) {
                    var item = selectionContext[index];
                    if (item != null) {
                        return new SelectedItem(item.Object.ACLParent);
                    }
                }
                return null;
            }
        }

        public void SelectItems(params ISelectedItem[] items) {
            var selectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
            if (selectionContext != null) {
                selectionContext.SelectItems(items);
            }
        }

        public void SelectAll() {
            var selectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
            if (selectionContext != null) {
                selectionContext.SelectAll();
            }
        }

        public void Reload() {
            var selectionContext = Dialog.UsersAttachmentContainerView as ISelectionContext;
            if (selectionContext != null) {
                selectionContext.Reload();
            }
        }

        #endregion
    }
}
