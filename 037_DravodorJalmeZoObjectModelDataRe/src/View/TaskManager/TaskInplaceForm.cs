/*
 * Provides a "run now" command for tasks in two places: the object browser context menu, and the
 * main toolbar and main menu of a window form. InstallCommands builds these items from an action
 * that the tool strip provider's action manager finds by name. UpdateCommands stores the current
 * selection and shows each item only for a saved, non-recurrent task. ActionPerform routes that
 * action name to a handler that asks the session's task manager to execute the selected object.
 * InstallCommands must run first, because the action lookup reads the stored provider and
 * UpdateCommands only touches items that have already been created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.TaskManager
{
    /// <summary>
    /// Command extension for the "run task now" action. It adds one toolbar button and one
    /// main-menu item, and a separate menu item for the object tree context menu.
    /// </summary>
    internal class TaskInplaceForm : ICommandsExtension2
    {
        /// <summary>
        /// Serves both as the action name passed to the action manager and as the item key used to
        /// detect toolbar or menu items that are already present.
        /// </summary>
        public static string ActionRunNowName = @"_ActionTaskManagement";
        
        private System.Windows.Forms.ToolStripMenuItem _RunNowMenuCommand;
        private System.Windows.Forms.ToolStripMenuItem _RunNowContextMenuCommand;
        protected System.Windows.Forms.ToolStripButton _RunNowButton;
        protected ISelectionContext _SelectionContext;

        private IToolStripProvider _ToolStripProvider;

        /// <summary>
        /// Records the contexts whose toolbar and menu installation has been done; the values are
        /// always null. Only WindowForm is ever added.
        /// </summary>
        protected Dictionary<ViewContext, object> _InstalledContexts =
            new Dictionary<ViewContext, object>();

        public TaskInplaceForm( )
        {
        }
        
        #region Реализация ICommandsExtension

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            // Stored before the switch because _FindFUISActionByName reads this field.
            _ToolStripProvider = toolStripProvider;

            switch (viewContext)
            {
                case ViewContext.ObjectBrowser:
                    FUIS.Action action = _FindFUISActionByName(TaskInplaceForm.ActionRunNowName);
                    if (action != null)
                    {
                        // The item is kept for GetContextMenuCommands. The method reports success
                        // even when no action is found, and the context menu then stays empty.
                        _RunNowContextMenuCommand = action.CreateToolStripMenuItem();
                    }
                    return true;


                case ViewContext.WindowForm:
                    if (toolStripProvider == null)
                        return true;

                    if (toolStripProvider.MainToolStrip == null)
                        return true;

                    if (_InstalledContexts.ContainsKey(viewContext))
                    {
                        return true;
                    }

                    // Marked before the action lookup, so if the action is missing now, later
                    // calls for this context do not retry.
                    _InstalledContexts[viewContext] = null; // Контекст инсталлирован

                    action = _FindFUISActionByName(TaskInplaceForm.ActionRunNowName);
                    if (action == null)
                        return true;
                    // Reuses a button already on the shared toolbar under this key instead of
                    // adding a duplicate; the cast expects that item to be a ToolStripButton.
                    if (_ToolStripProvider.MainToolStrip.Items.ContainsKey(TaskInplaceForm.ActionRunNowName))
                        _RunNowButton = (ToolStripButton)toolStripProvider.MainToolStrip.Items[TaskInplaceForm.ActionRunNowName];
                    else
                        if (action.VisibleInToolbar)
                    {
                        _RunNowButton = action.CreateToolStripButton();

                        // A merge index of -1 or past the end appends. For example, with 5 items
                        // an index of 7 appends, while 2 inserts at position 2; an index of
                        // exactly 5 goes through Insert, which also places the button at the end.
                        if (action.MergeIndex == -1 || action.MergeIndex > _ToolStripProvider.MainToolStrip.Items.Count)
                            _ToolStripProvider.MainToolStrip.Items.Add(_RunNowButton);
                        else
                            _ToolStripProvider.MainToolStrip.Items.Insert(action.MergeIndex, _RunNowButton);
                    }

                    if (action.MenuPath != null)
                    {
                        MenuStrip mainMenu = toolStripProvider.MainMenu;
                        if (mainMenu != null)
                        {
                            // Выдернуть рутовый пункт меню между топ-уровневыми пунктами меню
                            ToolStripItem[] foundItems = mainMenu.Items.Find(action.MenuPath.Name, true);
                            // Find with true searches nested items as well, and the first match is
                            // used as the parent for the command.
                            ToolStripMenuItem rootMenuItem =
                                foundItems.Length > 0 ? (ToolStripMenuItem)foundItems[0] : null;

                            if (rootMenuItem != null)
                            {
                                // Same reuse rule as the toolbar button: an existing item with
                                // this key is taken over rather than added again.
                                if (!rootMenuItem.DropDownItems.ContainsKey(TaskInplaceForm.ActionRunNowName))
                                {
                                    _RunNowMenuCommand = action.CreateToolStripMenuItem();
                                    if (action.MenuMergeIndex == -1 || action.MenuMergeIndex > rootMenuItem.DropDownItems.Count)
                                    {
                                        rootMenuItem.DropDownItems.Add(_RunNowMenuCommand);
                                    }
                                    else
                                    {
                                        rootMenuItem.DropDownItems.Insert(action.MenuMergeIndex, _RunNowMenuCommand);
                                    }
                                }
                                else
                                {
                                    _RunNowMenuCommand = (ToolStripMenuItem)rootMenuItem.DropDownItems[TaskInplaceForm.ActionRunNowName];
                                }
                            }
                        }
                    }
                    return true;
            }

            // Any context other than ObjectBrowser or WindowForm is left unhandled and reported as
            // false.
            return false;
        }

        private FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ToolStripProvider.ActionManager == null)
                return null;

            return _ToolStripProvider.ActionManager.FindFUISAction(name);
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out System.Windows.Forms.ToolStripItem[] contextMenuItems)
        {
            // Returns true with null items when the context menu item was never created, because
            // the action was missing at install.
            if (viewContext != ViewContext.ObjectBrowser || selectionContext[0] == null || selectionContext[0].Object == null)
            {
                contextMenuItems = null;
                return false;
            }

            contextMenuItems = null;

            if (_RunNowContextMenuCommand != null)
                contextMenuItems = new ToolStripItem[] { _RunNowContextMenuCommand };

            return true;
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            _SelectionContext = selectionContext;

            // For example, a saved object whose category derives from the task category but not
            // from the recurrent category enables the command. A recurrent task, a new unsaved
            // object or an empty selection disables it.
            bool enable = selectionContext != null
                && selectionContext.Count > 0
                && selectionContext[0] != null
                && selectionContext[0].Object != null
                && selectionContext[0].Object.IsNew == false
                && selectionContext[0].Object.Category != null
                && selectionContext[0].Object.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Categories.TaskCategoryOID)
                && selectionContext[0].Object.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.Categories.CategoryRecurrentOID) == false;

            // Visible and Enabled are set together, so an unavailable command is hidden rather
            // than greyed out.
            if (_RunNowButton != null)
                _RunNowButton.Visible = _RunNowButton.Enabled = enable;

            if (_RunNowMenuCommand != null)
                _RunNowMenuCommand.Visible = _RunNowMenuCommand.Enabled = enable;

            if (_RunNowContextMenuCommand != null)
                _RunNowContextMenuCommand.Visible = _RunNowContextMenuCommand.Enabled = enable;
        }

        public void Shutdown()
        {
        }

        #endregion Реализация ICommandsExtension

        #region Реализация IDisposable

        public void Dispose()
        {
        }

        #endregion

        
        /// <summary>
        /// Works on the selection stored by the last UpdateCommands call and runs only the first
        /// selected object, using its Id as the task OID.
        /// </summary>
        private void _ActionRunNow_Perform()
        {
            try
            {
                if (_SelectionContext == null)
                {
                    MessageBox.Show(@"_SelectionContext == null", Resource.Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                if (_SelectionContext.Count == 0)
                {
                    MessageBox.Show(@"_SelectionContext.Count == 0", Resource.Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                IObjectHolder obj = _SelectionContext[0].Object;
                IJalmeZoSession session = obj.Session;

                DS.OID taskOID = obj.Id;

                session.Session.TaskManager.ExecuteTask(taskOID); 
            }
            catch (Exception err)
            {
                // Any failure, including one from the task manager, is shown in an error form, and
                // the "task started" message is then skipped.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(err.Message, err.ToString(), Resource.Name);
                return;
            }

            // Сообщаем о факте запуска задачи
            MessageBox.Show(Resource.TaskStarted, Resource.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ActionPerform(string actionUniqueName)
        {
            // Other action names are ignored.
            if (actionUniqueName == TaskInplaceForm.ActionRunNowName)
            {
                _ActionRunNow_Perform();
                return;
            }
        }
    }
}
