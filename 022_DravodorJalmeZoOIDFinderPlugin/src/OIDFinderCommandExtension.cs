/*
 * Adds an object-ID finder to the object browser. InstallCommands stores the view site, selection
 * and action manager and places the Find menu item, and GetContextMenuCommands offers a
 * hidden-properties item while Shift is held. ActionPerform then routes action names to handlers
 * that open OIDFinderForm modally on the first selected object. Those handlers rely on
 * InstallCommands having stored the selection context first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.VisualBasic.Devices;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.FUIS;


namespace Dravodor.JalmeZo.OIDFinder.Plugin {
    internal class OIDFinderCommandExtension : ICommandsExtension2 {
        /// <summary>
        /// These strings must match the unique names the stub gives its ActionInfo entries, because
        /// menu lookup and ActionPerform key on them.
        /// </summary>
        public static string ActionFindName = "OIDFind";
        public static string ActionHiddenPropsName = "Hidden props";

        /// <summary>
        /// Used as a set, with null values, so a repeated install for the same context returns
        /// early without adding menu items again.
        /// </summary>
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
        private IViewSite _ViewSite;
        private ISelectionContext _SelectionContext;
        private ToolStripMenuItem _MenuFind;
        private IToolStripProvider _ToolStripProvider;
        private IActionManager _ActionManager;
        private ToolStripMenuItem _ItemHiddenProps;

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider) {
            if (viewContext != ViewContext.ObjectBrowser)
                return false;
            if (_InstalledContexts.ContainsKey(viewContext))
                return true;

            _ViewSite = viewSite;
            _ToolStripProvider = toolStripProvider;
            _ActionManager = toolStripProvider.ActionManager;
            _SelectionContext = selectionContext;

            // The context is marked installed before the menu work, so a later call returns true
            // even if the item could not be placed.
            _InstalledContexts[viewContext] = null;

            MenuStrip mainMenu = toolStripProvider.MainMenu;
            Dravodor.FUIS.Action action = _FindFUISActionByName(ActionFindName);
            if (mainMenu != null && action != null && action.MenuPath != null) {
                // Searches every menu level for the item named by the action's menu path and takes
                // the first match as the parent menu.
                ToolStripItem[] menuItems = mainMenu.Items.Find(action.MenuPath.Name, true);
                if (menuItems != null && menuItems.Length > 0) {
                    ToolStripMenuItem editMenu = (ToolStripMenuItem)menuItems[0];
                    if (editMenu != null) {
                        // Reuses an existing Find item instead of adding a duplicate.
                        if (!editMenu.DropDownItems.ContainsKey(ActionFindName)) {
                            _MenuFind = action.CreateToolStripMenuItem();
                            // Insert accepts indexes up to Count, so only -1 or a larger index
                            // appends. With 4 items, index 4 inserts at the end and index 5 goes
                            // through Add.
                            if (action.MenuMergeIndex == -1 || action.MenuMergeIndex > editMenu.DropDownItems.Count)
                                editMenu.DropDownItems.Add(_MenuFind);
                            else
                                editMenu.DropDownItems.Insert(action.MenuMergeIndex, _MenuFind);
                        }
                        else
                            _MenuFind = (ToolStripMenuItem)editMenu.DropDownItems[ActionFindName];
                    }
                }
            }

            action = _FindFUISActionByName(ActionHiddenPropsName);
            if (action != null) {
                // Created but never added to a menu, so it is reached only through the Shift
                // context menu.
                _ItemHiddenProps = action.CreateToolStripMenuItem();
            }

            return true;
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems) {
            if (new Keyboard().ShiftKeyDown) {
                // is shift key pressed?
                if (viewContext == ViewContext.ObjectBrowser) {
                    // Objectbrowser context menu
                    if (_ItemHiddenProps != null) {
                        contextMenuItems = new ToolStripItem[] { _ItemHiddenProps };
                    }
                    else {
                        contextMenuItems = null;
                    }
                    // Returns true even when the hidden-props action was not found, with no items
                    // to show.
                    return true;
                }
            }

            contextMenuItems = null;
            return false;
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext) {
        }

        public void Shutdown() {
        }

        #region IDisposable Members

        public void Dispose() {
        }

        #endregion

        #region Own public methods

        public OIDFinderCommandExtension() {
        }

        /// <summary>
        /// Returns null until InstallCommands has stored the action manager, and callers treat that
        /// as a missing action.
        /// </summary>
        private Dravodor.FUIS.Action _FindFUISActionByName(String name) {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindFUISAction(name);
        }

        #endregion

        #region Actions

        private void _ActionHiddenProps_Perform() {
            // The wait cursor covers building the form and the modal dialog, and is restored when
            // the using block ends.
            using (new SystemWaitCursor()) {
                OIDFinderForm form = new OIDFinderForm(_SelectionContext[0].Object.Session, (IBrowserForm)_ViewSite.ContextForm, _ViewSite);
                form.StartPosition = FormStartPosition.CenterScreen;
                form.OID = _SelectionContext[0].Object.Id;
                form.ShowDialogInPropsMode();
                form.Dispose();
            }
        }

        private void _ActionFind_Perform() {
            OIDFinderForm form = new OIDFinderForm(_SelectionContext[0].Object.Session, (IBrowserForm)_ViewSite.ContextForm, _ViewSite);
            form.StartPosition = FormStartPosition.CenterScreen;
            // Blocks until the dialog closes. The form must then be disposed explicitly, because
            // closing a modal dialog does not dispose it.
            form.ShowDialog();
            form.Dispose();
        }

        #endregion

        #region ICommandsExtension Members

        public void ActionPerform(String actionUniqueName) {
            if (actionUniqueName == ActionHiddenPropsName) {
                _ActionHiddenProps_Perform();
                return;
            }

            if (actionUniqueName == ActionFindName) {
                _ActionFind_Perform();
            }
        }

        #endregion
    }
}
