using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Performs the actions of the attachments form (see Actions and AttachmentsInplaceFormActions)
    /// on the attachments selected in its AttachmentContainerView, and keeps the actions' enabled
    /// state in step with the selection and the read-only state.
    /// </summary>
    internal class ActionController
    {
        private const string _ActionSetMainName = "AttachmentsActionController_SetMain";

        private readonly AttachmentContainerView _View;
        private readonly ActionManager _FormActionManager;
        private readonly IWin32Window _Owner;
        private IToolStripProvider _ToolStripProvider;
        private bool _CommandsInstalled;
        private FUIS.Action[] _AdditionalActions;

        public ActionController(AttachmentContainerView view, ActionManager formActionManager, IWin32Window owner)
        {
            _View = view;
            _FormActionManager = formActionManager;
            _Owner = owner;
        }

        /// <summary>
        /// Raised before any action is performed.
        /// </summary>
        public event EventHandler ActionPerforming;

        /// <summary>
        /// The object whose attachments are shown.
        /// </summary>
        public IObjectHolder ObjectHolder { get; set; }

        /// <summary>
        /// Caption of the messages shown by the actions.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Actions that others add to the form; they stay in the form's action list while the form
        /// lives (InstallAlwaysVisibleCommands).
        /// </summary>
        public FUIS.Action[] AdditionalActions
        {
            get { return _AdditionalActions; }
            set
            {
                UninstallAlwaysVisibleCommands();
                _AdditionalActions = value;
                InstallAlwaysVisibleCommands();
            }
        }

        #region Installing and updating

        public void InitializeActions()
        {
            InternalUpdateCommands();
        }

        public void InstallAlwaysVisibleCommands()
        {
            if (_AdditionalActions == null || _FormActionManager == null)
                return;
            foreach (FUIS.Action action in _AdditionalActions)
            {
                if (action != null && _FormActionManager.FindFUISAction(action.Name) == null)
                    _FormActionManager.AppendAction(action);
            }
        }

        public void UninstallAlwaysVisibleCommands()
        {
            if (_AdditionalActions == null || _FormActionManager == null)
                return;
            foreach (FUIS.Action action in _AdditionalActions)
            {
                if (action != null)
                    _FormActionManager.RemoveAction(action);
            }
        }

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            _ToolStripProvider = toolStripProvider;
            InternalUpdateCommands();
            return true;
        }

        /// <summary>
        /// The context menu offers the actions that work on the selected attachments.
        /// </summary>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            foreach (string name in new[] { Actions.OpenObjects, Actions.PrintFile, Actions.SaveAs, Actions.Rename, Actions.Copy, Actions.Paste, Actions.DeleteAttach, _ActionSetMainName })
            {
                FUIS.Action action = _FindAction(name);
                if (action != null && action.Visible)
                    items.Add(action.CreateToolStripMenuItem());
            }
            contextMenuItems = items.ToArray();
            return items.Count > 0;
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            InternalUpdateCommands();
        }

        public void InternalInstallCommands()
        {
            _CommandsInstalled = true;
            InternalUpdateCommands();
        }

        public void InternalUninstallCommands()
        {
            _CommandsInstalled = false;
        }

        /// <summary>
        /// Enables each action when it can work: adding needs a writable view, the actions on
        /// attachments need a selection (renaming, saving and making main exactly one).
        /// </summary>
        public void InternalUpdateCommands()
        {
            bool writable = !_View.ReadOnly && ObjectHolder != null;
            int selected = _View.ObjectContainerView.Selection.GetSelectedRowCount();

            _SetEnabled(Actions.AppendAttach, writable);
            _SetEnabled(Actions.Paste, writable);
            _SetEnabled(Actions.DeleteAttach, writable && selected > 0);
            _SetEnabled(Actions.Rename, writable && selected == 1);
            _SetEnabled(Actions.OpenObjects, selected > 0);
            _SetEnabled(Actions.PrintFile, selected > 0);
            _SetEnabled(Actions.Copy, selected > 0);
            _SetEnabled(Actions.SaveAs, selected > 0);
            _SetEnabled(_ActionSetMainName, writable && selected == 1 && !ObjectHolder.IsNew);

            FUIS.Action showHidden = _FindAction(Actions.ShowHiddenAttachments);
            if (showHidden != null)
                showHidden.Checked = _View.IgnoreHiddenAttach;
        }

        public void DestroyActions()
        {
            UninstallAlwaysVisibleCommands();
            _ToolStripProvider = null;
            _CommandsInstalled = false;
        }

        public void UnAdviceFromEvents()
        {
            ActionPerforming = null;
        }

        private FUIS.Action _FindAction(string name)
        {
            FUIS.Action action = null;
            if (_ToolStripProvider != null && _ToolStripProvider.ActionManager is ActionManager)
                action = ((ActionManager)_ToolStripProvider.ActionManager).FindFUISAction(name);
            if (action == null && _FormActionManager != null)
                action = _FormActionManager.FindFUISAction(name);
            return action;
        }

        private void _SetEnabled(string name, bool enabled)
        {
            FUIS.Action action = _FindAction(name);
            if (action != null)
                action.Enabled = enabled && (_CommandsInstalled || _ToolStripProvider == null);
        }

        #endregion

        #region Actions

        private void _OnActionPerforming()
        {
            if (ActionPerforming != null)
                ActionPerforming(this, EventArgs.Empty);
        }

        private IList<IAttachment> _Selected
        {
            get { return _View.ContainerIterator.SelectedAttachments; }
        }

        /// <summary>
        /// Adds the files the user picks.
        /// </summary>
        public void ActionAddAttach_Perform()
        {
            _OnActionPerforming();
            if (DocumentLockedInformer.Show(ObjectHolder, _Owner))
                return;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.Filter = Resources.SaveFileDialogFilterAllFiles;
                if (dialog.ShowDialog(_Owner) != DialogResult.OK)
                    return;
                _Run(delegate
                {
                    foreach (string fileName in dialog.FileNames)
                        _View.Attachments.Add(fileName);
                });
            }
        }

        /// <summary>
        /// Removes the selected attachments from the object.
        /// </summary>
        public void ActionRemoveAttach_Perform()
        {
            _OnActionPerforming();
            if (DocumentLockedInformer.Show(ObjectHolder, _Owner))
                return;
            IAttachment[] selected = _Selected.ToArray();
            if (selected.Length == 0)
                return;
            _Run(delegate { _View.Attachments.Remove(selected); });
        }

        public void ActionOpen_Perform()
        {
            _OnActionPerforming();
            _View.OpenSelectedAttachments();
        }

        /// <summary>
        /// Prints each selected attachment with the program its file type is printed with.
        /// </summary>
        public void ActionPrintFile_Perform()
        {
            _OnActionPerforming();
            _Run(delegate
            {
                foreach (IAttachment attachment in _Selected)
                {
                    string filePath = attachment.CreateFileInTempDirectory();
                    using (Process.Start(new ProcessStartInfo(filePath) { Verb = "print", UseShellExecute = true }))
                    {
                    }
                }
            });
        }

        /// <summary>
        /// Saves one selected attachment under a name the user picks, or several into a folder.
        /// </summary>
        public void ActionSaveAs_Perform()
        {
            _OnActionPerforming();
            IList<IAttachment> selected = _Selected;
            if (selected.Count == 0)
                return;

            if (selected.Count == 1)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.FileName = selected[0].LongFileName;
                    dialog.Filter = Resources.SaveFileDialogFilterAllFiles;
                    if (dialog.ShowDialog(_Owner) == DialogResult.OK)
                        _Run(delegate { _SaveToFile(selected[0], dialog.FileName); });
                }
                return;
            }

            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(_Owner) != DialogResult.OK)
                    return;
                _Run(delegate
                {
                    foreach (IAttachment attachment in selected)
                        _SaveToFile(attachment, Path.Combine(dialog.SelectedPath, attachment.LongFileName));
                });
            }
        }

        private static void _SaveToFile(IAttachment attachment, string filePath)
        {
            attachment.SyncStreamToObjectHolder();
            using (Stream source = attachment.GetStream())
            using (FileStream target = File.Create(filePath))
            {
                if (source != null)
                    source.CopyTo(target);
            }
        }

        /// <summary>
        /// Gives the selected attachment a new file name.
        /// </summary>
        public void ActionRename_Perform()
        {
            _OnActionPerforming();
            IList<IAttachment> selected = _Selected;
            if (selected.Count != 1)
                return;
            IAttachment attachment = selected[0];

            using (TextEditorForm.TextEditorForm form = new TextEditorForm.TextEditorForm(Resources.RenameCaption, Resources.RenamePrompt, new[] { attachment.LongFileName }, false))
            {
                if (form.ShowDialog(_Owner) != DialogResult.OK)
                    return;
                string newName = form.Values == null ? string.Empty : string.Join(" ", form.Values);
                if (newName.Trim().Length == 0 || newName != newName.Trim())
                {
                    MessageBox.Show(_Owner, Resources.NoEmptyTrimedNameAllowed, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                char[] invalid = newName.Where(c => Path.GetInvalidFileNameChars().Contains(c)).Distinct().ToArray();
                if (invalid.Length > 0)
                {
                    MessageBox.Show(_Owner, string.Format(Resources.NameContainsInvalidChars, new string(invalid)), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                _Run(delegate
                {
                    attachment.SetFileName(newName);
                    _View.SetDirtyAndRaiseEvent(true);
                    _View.Reload();
                });
            }
        }

        public void ActionCopy_Perform()
        {
            _OnActionPerforming();
            _Run(delegate { Clipboard.SetDataObject(_View.ContainerIterator.MakeDataObject(false), true); });
        }

        public void ActionPaste_Perform()
        {
            _OnActionPerforming();
            if (DocumentLockedInformer.Show(ObjectHolder, _Owner))
                return;
            IDataObject dataObject = Clipboard.GetDataObject();
            if (!_View.Attachments.IsDataObjectSupported(dataObject))
            {
                MessageBox.Show(_Owner, Resources.CannotPasteThisDataObj, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            _Run(delegate { _View.Attachments.Add(dataObject); });
        }

        /// <summary>
        /// Makes the selected attachment the main attachment of the document (through the
        /// business-logic module, which clears the mark of the others).
        /// </summary>
        public void ActionSetMainAttach_Perform()
        {
            _OnActionPerforming();
            IList<IAttachment> selected = _Selected;
            if (selected.Count != 1 || ObjectHolder == null || ObjectHolder.IsNew)
                return;
            if (MessageBox.Show(_Owner, Resources.MainAttachmentText, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            _Run(delegate
            {
                using (IAttachmentsManager manager = (IAttachmentsManager)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface(
                    "Business logic", typeof(IAttachmentsManager).FullName))
                {
                    manager.SetMainAttachment(ObjectHolder.Id, selected[0].ObjectHolder.Id);
                }
                _View.Reload();
            });
        }

        /// <summary>
        /// Shows or hides the hidden attachments: on initialization they are shown, otherwise the
        /// current state is switched. Returns whether hidden attachments are shown now.
        /// </summary>
        public bool ActionShowHiddenAttachments_Perform(IInplaceFormCollectionContainer container, bool initialization)
        {
            _OnActionPerforming();
            bool show = initialization || !_View.IgnoreHiddenAttach;
            _View.IgnoreHiddenAttach = show;
            if (_View.ObjectHolder != null)
                _View.ReloadByIgnoreHiddenAttach();
            InternalUpdateCommands();
            return show;
        }

        private void _Run(MethodInvoker action)
        {
            try
            {
                using (new FUIS.SystemWaitCursor())
                    action();
            }
            catch (Exception exception)
            {
                ExceptionForm.ShowException(exception, Text ?? Resources.AttachmentsFormName);
            }
            InternalUpdateCommands();
        }

        #endregion
    }
}
