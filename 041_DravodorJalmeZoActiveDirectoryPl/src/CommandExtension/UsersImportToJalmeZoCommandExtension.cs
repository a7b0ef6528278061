/*
 * Adds one "UsersImportToJalmeZo" item to an existing main-menu drop-down of the object browser.
 * When that item is chosen, it opens a modal import form bound to the session of the selected
 * object. InstallCommands must run first, because it stores the view site and action manager and
 * places the menu item. UpdateCommands then keeps the item's enabled state and the session in step
 * with the selection, and ActionPerform dispatches by action name to the dialog. The menu item,
 * view site and session are shared fields, so the latest call overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin.CommandExtension {

    public class UsersImportToJalmeZoCommandExtension : ICommandsExtension2 {
        ISelectionContext _Context;
        ToolStripMenuItem _ActionUsersImportToJalmeZo;

        public static string ActionUsersImportToJalmeZoName = "UsersImportToJalmeZo";

        IViewSite _ViewSite;
        IJalmeZoSession _JalmeZoSession;
        IActionManager _ActionManager;

        /// <summary>
        /// Records which view contexts are already set up. Only the keys matter, so a repeated
        /// InstallCommands call for the same context returns early instead of adding a second menu
        /// item.
        /// </summary>
        Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

        public UsersImportToJalmeZoCommandExtension() {
        }

        /// <summary>
        /// The form is owned by the context form when the view site's form is an IWindowForm, and
        /// has no owner otherwise. Any exception while building or showing the form goes to an
        /// error dialog with its full text instead of propagating.
        /// </summary>
        void _ActionUsersExportToJalmeZo_Perform() {
            using (new Dravodor.FUIS.SystemWaitCursor()) {
                try {
                    using (var form = new ImportUsersToJalmeZoForm(_JalmeZoSession)) {
                        form.StartPosition = FormStartPosition.CenterParent;
                        form.ShowDialog((_ViewSite.ContextForm as IWindowForm)?.Form);
                    }
                } catch (Exception exc) {
                    ExceptionForm.ShowException("Данный сервер не позволяет выполнить синхронизацию с Active Directory", exc.ToString(), "JalmeZo");
                }
            }
        }

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider) {
            if (viewContext != ViewContext.ObjectBrowser)
                return false;

            if (_InstalledContexts.ContainsKey(viewContext))
                return true;

            _InstalledContexts[viewContext] = null;

            this._ViewSite = viewSite;
            _ActionManager = toolStripProvider.ActionManager;

            // The first selected object is cast to ISessionHolder, so a selected object of any
            // other type throws here.
            if (selectionContext.Count > 0 && selectionContext[0].Object != null)
                _JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;

            var menu = toolStripProvider.MainMenu;
            // The action is found by name through the action manager, and its MenuPath name is
            // searched recursively through every level of the main menu.
            var action = _FindFUISActionByName(ActionUsersImportToJalmeZoName);
            if (menu != null && action != null && action.MenuPath != null) {
                var found = menu.Items.Find(action.MenuPath.Name, true);
                var dropDown = found.Length > 0 ? (ToolStripMenuItem)found[0] : null;
                if (dropDown != null) {
                    // If an item with this name already exists in the drop-down, it is reused, so
                    // the menu never gets a duplicate.
                    if (!dropDown.DropDownItems.ContainsKey(ActionUsersImportToJalmeZoName)) {
                        _ActionUsersImportToJalmeZo = action.CreateToolStripMenuItem();
                        // A merge index of -1 or greater than the item count appends. For example,
                        // with 3 items, index 5 appends and index 1 inserts as the second item.
                        if (action.MenuMergeIndex == -1 || action.MenuMergeIndex > dropDown.DropDownItems.Count)
                            dropDown.DropDownItems.Add(_ActionUsersImportToJalmeZo);
                        else
                            dropDown.DropDownItems.Insert(action.MenuMergeIndex, _ActionUsersImportToJalmeZo);
                    } else
                        _ActionUsersImportToJalmeZo = (ToolStripMenuItem)dropDown.DropDownItems[ActionUsersImportToJalmeZoName];
                }
            }
            return true;
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems) {
            // no context menu handling
            contextMenuItems = null;
            return false;
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext) {
            // With no usable selection the item is disabled, and the stored session and context
            // keep their previous values.
            if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null || selectionContext[0].Object == null) {
                if (_ActionUsersImportToJalmeZo != null) {
                    _ActionUsersImportToJalmeZo.Enabled = false;
                }
            } else {
                _Context = selectionContext;

                if (_ActionUsersImportToJalmeZo != null)
                    _ActionUsersImportToJalmeZo.Enabled = true;

                _JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;

            }
        }

        public void Shutdown() {
        }

        public void Dispose() {
        }

        Dravodor.FUIS.Action _FindFUISActionByName(string name) {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindFUISAction(name);
        }

        public void ActionPerform(string actionUniqueName) {
            if (actionUniqueName == ActionUsersImportToJalmeZoName)
                _ActionUsersExportToJalmeZo_Perform();
        }
    }
}
