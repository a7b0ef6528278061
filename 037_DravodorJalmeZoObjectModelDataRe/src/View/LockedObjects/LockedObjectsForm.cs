/*
 * A control with no UI of its own that adds an unlock command to the container form view titled
 * "Locked objects". When installed, it finds that view, hides the container's append-reference,
 * delete-reference and separator actions, and subscribes to the view's activation and selection
 * events. Activation creates or reuses the toolbar button and menu item for the unlock action and
 * shows it. Deactivation hides the action, and the action is enabled only while a row is selected.
 * Performing the action asks for confirmation, collects the OIDs of all selected rows, unlocks
 * them and reloads the container. InstallCommands must supply the toolbar provider before any
 * items can be created.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Windows.Forms;
using DS;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.LockedObjects
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    class LockedObjectsForm : BasePropertiesControl, ICommandsExtension
    {
        public static string UniqName = "{EA050512-A2CE-41f5-9F53-7B8D2C5B0EBF}";
        /// <summary>
        /// Title used to look up the container form view in InstallInContainerComplete.
        /// </summary>
        public static string ContainerName = "Locked objects";

        /// <summary>
        /// A single name is used as the action name, as the key of the toolbar and menu items, and
        /// as the match in ActionPerform.
        /// </summary>
        public static string ActionUnlockName = "ActionUnlock";
 
        private IObjectContainerInplaceForm _ContainerForm;

        /// <summary>
        /// Only the keys are used, to record which view contexts already have commands installed.
        /// </summary>
        private Dictionary<ViewContext, object> _InstalledContext = new Dictionary<ViewContext, object>();

        /// <summary>
        /// Set by InstallCommands; while it is null, _CreateButton adds nothing.
        /// </summary>
        private IToolStripProvider _ToolStripProvider;
        private ToolStripItem _ActionToolStripButton;
        private ToolStripMenuItem _ActionToolStripMenuItem;

        /// <summary>
        /// Kept so Shutdown can detach the handlers; it is set only when the container view was
        /// found.
        /// </summary>
        private IInplaceFormView _Form;

        public LockedObjectsForm()
        {
        }
        
        #region Action "ActionUnlock"

        private void _ActionUnlock_Perform()
        {
            // Nothing happens unless the user answers Yes.
            DialogResult result = MessageBox.Show(Resources.MsgBoxText, Resources.MsgBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
                return;

            ISelectionProvider objectSelection = _ContainerForm.ObjectContainerView.Selection;
            int firstSelectedItemPosition = objectSelection.GetFirstSelectedIndex();

            if (firstSelectedItemPosition != -1)
            {
                List<OID> oids = new List<OID>();
                // Walks the selection until -1; for example, rows 2 and 5 selected yield the OID
                // of row 2, then that of row 5.
                while (firstSelectedItemPosition != -1)
                {
                    oids.Add(objectSelection.GetObjectOID(firstSelectedItemPosition));
                    firstSelectedItemPosition = objectSelection.GetNextSelectedIndex(firstSelectedItemPosition);
                }

                // The container is reloaded only after the unlock succeeds; an exception from
                // either call is shown in an error dialog and goes no further.
                try
                {
                    ObjectHolder.Session.ObjectDataManager.UnlockObjects(oids.ToArray());
                    _ContainerForm.Reload();
                }
                catch (Exception exc)
                {
                    ExceptionForm.ShowException(exc, Resources.MsgBoxCaption);
                }
            }
        }

        #endregion

        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            // Only the first matching view is used; if none is found, no container handlers are
            // attached and _ContainerForm stays unset.
            IInplaceFormView[] frms = InplaceFormCollectionContainer.FindFormView(ContainerName);
            
            IInplaceFormView mainFormView = null;

            if (frms != null && frms.Length > 0)
                _Form = mainFormView = frms[0];
          
            if (mainFormView != null)
            {
                _ContainerForm = (IObjectContainerInplaceForm)mainFormView.InplaceForm;

                // Each container action is hidden only if its action manager has it.
                IAction act = _ContainerForm.ActionManager.FindAction(
                    ObjectContainer.InplaceForm.Actions.AppendReferences);
                if (act != null) act.Visible = false;
 
                act = _ContainerForm.ActionManager.FindAction(
                    ObjectContainer.InplaceForm.Actions.DeleteObjectsReferences);
                if (act != null) act.Visible = false;

                act = _ContainerForm.ActionManager.FindAction(
                    ObjectContainer.InplaceForm.Actions.Separator);
                if (act != null) act.Visible = false;

                _ContainerForm.ObjectContainerView.SelectionChanged += new EventHandler(ObjectContainerView_SelectionChanged);
    
                mainFormView.OnInplaceFormActivated +=
                    new InplaceFormActivationChanged(MainFormView_OnInplaceFormActivated);
                mainFormView.OnInplaceFormDeactivated +=
                    new InplaceFormActivationChanged(MainFormView_OnInplaceFormDeactivated);
            }

            // The unlock action starts hidden and disabled; activation shows it and a selection
            // enables it.
            IAction unlockAction = _FindActionByName(ActionUnlockName);
            if (unlockAction != null)
            {
                unlockAction.Visible = false;
                unlockAction.Enabled = false;
            }
        }

        /// <summary>
        /// Both lookups return null when there is no action manager, so every caller checks for
        /// null.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        private Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Handlers are detached only if the view was found; clearing _Form makes a second call
        /// skip this step. Base Shutdown runs in every case.
        /// </summary>
        public override void Shutdown()
        {
            if (_Form != null)
            {
                _Form.OnInplaceFormActivated -= MainFormView_OnInplaceFormActivated;
                _Form.OnInplaceFormDeactivated -= MainFormView_OnInplaceFormDeactivated;
                _ContainerForm.ObjectContainerView.SelectionChanged -= ObjectContainerView_SelectionChanged;
                _Form = null;
            }
            
            base.Shutdown();
        }

        /// <summary>
        /// Only hides the action; the toolbar button and menu item stay in place.
        /// </summary>
        private void MainFormView_OnInplaceFormDeactivated()
        {
            IAction act = _FindActionByName(ActionUnlockName);
            if (act != null)
                act.Visible = false;
            
        }

        /// <summary>
        /// The items are created first, then the action is shown and its enabled state set from the
        /// selection.
        /// </summary>
        private void MainFormView_OnInplaceFormActivated()
        {
            _CreateButton();

            IAction unlockAction = _FindActionByName(ActionUnlockName);
            if (unlockAction != null)
                unlockAction.Visible = true;

            UpdateActionsButtons();
        }

        /// <summary>
        /// Reuses a toolbar or menu item already keyed by the action name, so repeated activations
        /// add no second copy; otherwise it creates the item from the FUIS action. The menu item
        /// goes under the main-menu item, searched through all levels, whose name matches the
        /// action's menu path. It is inserted at MenuMergeIndex, or appended when that index is -1
        /// or larger than the item count; for example, index 7 with 4 items appends.
        /// </summary>
        private void _CreateButton()
        {
            Dravodor.FUIS.Action unlockAction_FUIS = _FindFUISActionByName(ActionUnlockName);
            if (unlockAction_FUIS != null && _ToolStripProvider != null)
            {
                if (_ToolStripProvider.MainToolStrip != null)
                {
                    if (_ToolStripProvider.MainToolStrip.Items.ContainsKey(ActionUnlockName))
                        _ActionToolStripButton = _ToolStripProvider.MainToolStrip.Items[ActionUnlockName];
                    else
                    {
                        _ActionToolStripButton = unlockAction_FUIS.CreateToolStripButton();
                        _ToolStripProvider.MainToolStrip.Items.Add(_ActionToolStripButton);
                    }
                }
                if (unlockAction_FUIS.MenuPath != null)
                {
                    ToolStripMenuItem parentMenuItem =
                        (ToolStripMenuItem)_ToolStripProvider.MainMenu.Items.Find(
                        unlockAction_FUIS.MenuPath.Name, true)[0];
                    if (parentMenuItem != null)
                    {
                        if (parentMenuItem.DropDownItems.ContainsKey(ActionUnlockName))
                            _ActionToolStripMenuItem =
                                (ToolStripMenuItem)parentMenuItem.DropDownItems[ActionUnlockName];
                        else
                        {
                            _ActionToolStripMenuItem = unlockAction_FUIS.CreateToolStripMenuItem();
                            if (unlockAction_FUIS.MenuMergeIndex == -1 ||
                                unlockAction_FUIS.MenuMergeIndex > parentMenuItem.DropDownItems.Count)
                                parentMenuItem.DropDownItems.Add(_ActionToolStripMenuItem);
                            else
                                parentMenuItem.DropDownItems.Insert(unlockAction_FUIS.MenuMergeIndex,
                                    _ActionToolStripMenuItem);
                        }
                    }    
                }
            }
        }

        private void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
        {
            UpdateActionsButtons();
        }

        /// <summary>
        /// Enabled exactly when the container selection has a first index other than -1.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            IAction unlockAction = _FindActionByName(ActionUnlockName);
            if (unlockAction != null)
                unlockAction.Enabled = _ContainerForm.ObjectContainerView.Selection.GetFirstSelectedIndex() != -1;

            base.UpdateActionsButtons();
        }

        #region Editor Members

        /// <summary>
        /// No control of its own is shown; the form works only through the container's commands.
        /// </summary>
        public override Control Control
        {
            get { return null; }
        }

        public override bool DeleteAllowed
        {
            get { return false; }
        }
    
        #endregion

        #region ICommandsExtension Members

        /// <summary>
        /// Repeat calls for an installed context return true and change nothing; only the
        /// InplaceForm context is accepted. The stored provider is what _CreateButton later uses.
        /// </summary>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            if (_InstalledContext.ContainsKey(viewContext))
                return true;

            if (viewContext != ViewContext.InplaceForm)
                return false;
            
            _InstalledContext[viewContext] = null;

            _ToolStripProvider = toolStripProvider;

            return true;
        }

        /// <summary>
        /// Adds no context-menu items.
        /// </summary>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
        }

        /// <summary>
        /// Removes the toolbar button that _CreateButton added or reused, if the button and the
        /// main toolbar both exist.
        /// </summary>
        void ICommandsExtension.Shutdown()
        {
            if (_ToolStripProvider != null && _ToolStripProvider.MainToolStrip != null && _ActionToolStripButton != null)
            {
                _ToolStripProvider.MainToolStrip.Items.Remove(_ActionToolStripButton);
            }
        }

        #endregion

        /// <summary>
        /// Base handling runs first for every action; the unlock runs only for its own name.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == LockedObjectsForm.ActionUnlockName)
            {
                _ActionUnlock_Perform();
                return;
            }
        }

    }
}
