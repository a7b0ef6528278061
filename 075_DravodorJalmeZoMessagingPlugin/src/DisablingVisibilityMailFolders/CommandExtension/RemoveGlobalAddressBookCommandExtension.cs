/*
 * Adds a "Remove global address book" command to the object browser's toolbar and File menu. The
 * command is shown only when the selected object's category is or inherits the global address book
 * category, and is enabled only when that object is not new. InstallCommands has to run first: it
 * records the context, the action manager, the session and the created toolbar and menu items.
 * UpdateCommands then toggles those items, and ActionPerform asks for confirmation and deletes the
 * global address book object through the stored session.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.FUIS;
using Object = System.Object;

namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.CommandExtension
{
    public class RemoveGlobalAddressBookCommandExtension : ICommandsExtension2
    {
        private IJalmeZoSession _JalmeZoSession;
        private IViewSite _ViewSite;

        private ToolStripButton _DeleteGlobalBookButton;
        private ToolStripMenuItem _DeleteGlobalBook;
        private IActionManager _ActionManager;
        /// <summary>
        /// Keys record the view contexts already installed, and the values are always null;
        /// Shutdown replaces the whole dictionary with null.
        /// </summary>
        private Dictionary<ViewContext, Object> _InstalledContexts = new Dictionary<ViewContext, object>();

        /// <summary>
        /// Serves as the action key here, in the extension info and in ActionPerform, and as the
        /// toolbar and menu item key that _InstallCommand checks with ContainsKey.
        /// </summary>
        public static String ACTION_REMOVE_GLOBAL_ADDRESS_BOOK = "Remove global address book";
        
        #region ICommandsExtension Members

        public RemoveGlobalAddressBookCommandExtension()
		{
        }

        /// <summary>
        /// Nothing is deleted unless the user answers OK. A wait cursor is shown during the delete,
        /// and any exception is shown in an error form rather than passed to the caller.
        /// </summary>
        private void _ActionRemoveGlobalAddressBook_Perform()
        {
            try
            {
                if (MessageBox.Show(Resource.RemoveGlobalAddressBookConfirm, Resource.RemoveGlobalAddressBookText,
                       MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;
                using (new SystemWaitCursor())
                {
                    _JalmeZoSession.ObjectDataManager.DeleteObjects(
                        new OID[] { GlobalAddressBook.Objects.GlobalAddressBookOID }
                    );
                }
            }
            catch (Exception exc)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, Resource.FormName);
            }
        }

        #region Installing

        /// <summary>
        /// Reuses a toolbar item already keyed by actionName, otherwise creates a button when the
        /// action is visible in the toolbar. It then does the same inside the menu named by
        /// MenuPath, searched recursively. Every path returns true, and the out items stay null
        /// when the action or the menu is not found.
        /// </summary>
        private Boolean _InstallCommand(IToolStripProvider toolStripProvider, String actionName,
            out ToolStripButton toolStripButton, 
            out ToolStripMenuItem toolStripMenuItem)
        {
            toolStripButton = null;
            toolStripMenuItem = null;

            FUIS.Action a = _FindFUISActionByName(actionName);
            if (a == null)
                return true;

            //toolbar
            ToolStrip toolStrip = toolStripProvider.MainToolStrip;
            if (toolStrip.Items.ContainsKey(actionName))
                toolStripButton = (ToolStripButton) toolStrip.Items[actionName];
            else
            {
                if (a.VisibleInToolbar)
                {
                    toolStripButton = a.CreateToolStripButton();
                    // An index of -1, or one past the end, appends instead of inserting; for
                    // example, a MergeIndex of 3 on a strip holding 2 items goes to the end.
                    if (a.MergeIndex == -1 || a.MergeIndex > toolStrip.Items.Count)
                        toolStrip.Items.Add(toolStripButton);
                    else
                        toolStrip.Items.Insert(a.MergeIndex, toolStripButton);
                }
            }

            //menu
            if (a.MenuPath == null)
                return true;
            MenuStrip mainMenu = toolStripProvider.MainMenu;
            if (mainMenu != null)
            {
                // Find returns an empty array if no item with that name exists; a missing menu
                // gives null here.
                ToolStripItem[] found = mainMenu.Items.Find(a.MenuPath.Name, true);
                ToolStripMenuItem menuItem = found.Length > 0 ? (ToolStripMenuItem)found[0] : null;
                if (menuItem == null)
                    return true;
                if (!(menuItem.DropDownItems.ContainsKey(actionName)))
                {
                    toolStripMenuItem = a.CreateToolStripMenuItem();
                    if (a.MenuMergeIndex == -1 || a.MenuMergeIndex > menuItem.DropDownItems.Count)
                        menuItem.DropDownItems.Add(toolStripMenuItem);
                    else
                        menuItem.DropDownItems.Insert(a.MenuMergeIndex, toolStripMenuItem);
                }
                else
                    toolStripMenuItem = (ToolStripMenuItem)menuItem.DropDownItems[actionName];
            }

            return true;
        }

        /// <summary>
        /// Only the ObjectBrowser context is handled, and other contexts get false. A repeat call
        /// for an already recorded context returns true without creating items again.
        /// </summary>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite,
            ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            if (viewContext != ViewContext.ObjectBrowser)
                return false;

            if (_InstalledContexts.ContainsKey(viewContext))
                return true;
            // The context is recorded before the items are created, so even a failed lookup counts
            // as installed.
            _InstalledContexts[viewContext] = null;

            _ViewSite = viewSite;
            _ActionManager = toolStripProvider.ActionManager;

            // The session is taken from the first selected object if one exists; UpdateCommands
            // refreshes it later.
            if (selectionContext.Count > 0 && selectionContext[0].Object != null)
                _JalmeZoSession = selectionContext[0].Object.Session;

            ToolStripButton toolStripButton;
            ToolStripMenuItem toolStripMenuItem;
            _InstallCommand(toolStripProvider, ACTION_REMOVE_GLOBAL_ADDRESS_BOOK, 
                out toolStripButton, out toolStripMenuItem);
            if (toolStripButton != null)
                _DeleteGlobalBookButton = toolStripButton;

            if (toolStripMenuItem != null)
                _DeleteGlobalBook = toolStripMenuItem;

            return true;
        }

        private FUIS.Action _FindFUISActionByName(String name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindFUISAction(name);
        }

        #endregion


        #region ICommandsExtension2 Members

        /// <summary>
        /// No context menu items are offered, and false is returned.
        /// </summary>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext,
            out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        #endregion

        /// <summary>
        /// An empty or null selection returns early and leaves the items as they were. Otherwise
        /// the session is taken from the first selected object; for example, an unsaved new global
        /// address book makes the command visible but disabled.
        /// </summary>
        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite,
            ISelectionContext selectionContext)
        {
            if (selectionContext == null || selectionContext.Count == 0
                        || selectionContext[0] == null || selectionContext[0].Object == null)
                return;

            _JalmeZoSession = selectionContext[0].Object.Session;

            Boolean visible = false;
            Boolean enabled = false;

            IObjectHolder o = selectionContext[0].Object;
            ICategoryDescriptionHolder c = o.Category;
            if (c != null && c.IsOrInheritedFrom(RemoveGlobalAddressBookCommandExtensionInfo.CATEGORY_GLOBAL_ADDRESS_BOOK))
            {
                visible = true;
                enabled = ! o.IsNew;
            }

            if (_DeleteGlobalBookButton != null)
            {
                _DeleteGlobalBookButton.Visible = visible;
                _DeleteGlobalBookButton.Enabled = enabled;
            }
            if (_DeleteGlobalBook != null)
            {
                _DeleteGlobalBook.Visible = visible;
                _DeleteGlobalBook.Enabled = enabled;
            }
        }

        #region ICommandsExtension2 Members

        /// <summary>
        /// Only the toolbar button is hidden and released here.
        /// </summary>
        public void Shutdown()
        {
            _InstalledContexts = null;
            if (_DeleteGlobalBookButton != null)
            {
                _DeleteGlobalBookButton.Visible = false;
                _DeleteGlobalBookButton = null;
            }
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Dispose does nothing.
        /// </summary>
        public void Dispose() { }
        #endregion


        #endregion


        #region ICommandsExtension Members

        /// <summary>
        /// Only the remove action name is handled, and other names are ignored.
        /// </summary>
        public void ActionPerform(String actionUniqueName)
        {
            if (actionUniqueName == ACTION_REMOVE_GLOBAL_ADDRESS_BOOK)
            {
                _ActionRemoveGlobalAddressBook_Perform();
            }

        }

        #endregion
    }
}
