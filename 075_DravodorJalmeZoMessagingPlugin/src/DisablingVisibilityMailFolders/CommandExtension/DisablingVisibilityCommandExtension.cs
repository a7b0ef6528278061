/*
 * Adds one command to the host's object-browser toolbar and File menu, shows or enables it
 * according to the current selection, and opens the wizard form when the host invokes it. The host
 * is expected to call InstallCommands first, which captures the view site, action manager and
 * session and then creates or reuses the toolbar button and menu item through _InstallCommand.
 * UpdateCommands runs afterwards on selection changes, refreshing the session and setting Visible
 * and Enabled on those two items. ActionPerform routes the action name to
 * _ActionVisibilityMailFolders_Perform, which shows the wizard modally over the view's form. The
 * session, view site and item references are fields written by the install and update calls and
 * read by the perform path.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using FUIS = Dravodor.FUIS;
using Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Wizard;
using Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders;
using Object = System.Object;

namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.CommandExtension
{
    /// <summary>
    /// Implements the host's command extension contract for the single visibility action; instances
    /// come from DisablingVisibilityCommandExtensionInfo.Create.
    /// </summary>
    public class DisablingVisibilityCommandExtension : ObjectModel.DataRepresentation.Plugins.Commands.ICommandsExtension2
    {
        /// <summary>
        /// The same string is the action's unique name in the info class's ActionInfo, the name
        /// looked up in the action manager, the key searched among existing tool strip items and
        /// the value ActionPerform compares against, so all of these must stay identical.
        /// </summary>
        public static string ACTION_VISIBILITY_MAIL_FOLDERS = "Visibility mail folders";

        /// <summary>
        /// Session of the first selected object, passed to the wizard; it stays null if no selected
        /// object was seen yet, and the wizard then receives null.
        /// </summary>
        private IJalmeZoSession _JalmeZoSession;
        private IViewSite _ViewSite;

        /// <summary>
        /// Button and menu item obtained by _InstallCommand; either stays null when the action is
        /// unknown, hidden from the toolbar or has no menu parent, and UpdateCommands skips null
        /// items.
        /// </summary>
        private ToolStripButton _VisibilityMailFoldersButton;
        private ToolStripMenuItem _VisibilityMailFolders;
        private ObjectModel.DataRepresentation.Plugins.Commands.IActionManager _ActionManager;

        /// <summary>
        /// Used as a set of contexts already handled, so repeated InstallCommands calls for the
        /// object browser do not add items twice; only keys matter, as every stored value is null.
        /// </summary>
        private Dictionary<ObjectModel.DataRepresentation.Plugins.Commands.ViewContext, Object> _InstalledContexts = new Dictionary<ObjectModel.DataRepresentation.Plugins.Commands.ViewContext, object>();


        public DisablingVisibilityCommandExtension()
        {
        }
        
        /// <summary>
        /// Any exception while building or running the wizard is shown in the host's error form
        /// instead of reaching the host; the wait cursor scope spans the whole modal dialog because
        /// ShowDialog returns only when the dialog closes.
        /// </summary>
        private void _ActionVisibilityMailFolders_Perform()
        {
            try
            {
                using (new FUIS.SystemWaitCursor())
                {
                    Form visibilityMailFoldersMaster = new DisablingVisibilityMailFoldersMaster(_JalmeZoSession);
                    visibilityMailFoldersMaster.StartPosition = FormStartPosition.CenterParent;
                    // With the view's form as owner, CenterParent centres the wizard over it; with
                    // a null owner, WinForms uses the currently active window.
                    IWin32Window win32Window = null;
                    if (_ViewSite != null && _ViewSite.ContextForm != null)
                    {
                        win32Window = _ViewSite.ContextForm as IWin32Window;
                    }
                    visibilityMailFoldersMaster.ShowDialog(win32Window);
                }
            }
            catch (Exception ex)
            {
                FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resource.FormName);
            }
        }

        /// <summary>
        /// Returns true on every path; the result that matters is in the out values, which hold
        /// items created now or found under the same name, and stay null when the action is not
        /// found, the menu parent is missing, or the toolbar button is neither visible nor already
        /// present. Merge example: with MergeIndex 2 and 5 items the button is inserted at position
        /// 2; with -1 or 7 it is appended; an index equal to the count inserts at the end.
        /// </summary>
        private bool _InstallCommand(ObjectModel.DataRepresentation.Plugins.IToolStripProvider toolStripProvider, String actionName,
        out ToolStripButton toolStripButton, out ToolStripMenuItem toolStripMenuItem)
        {
            toolStripButton = null;
            toolStripMenuItem = null;

            FUIS.Action action = this._FindFUISActionByName(actionName);

            if (action == null)
            {
                return true;
            }

            ToolStrip mainToolStrip = toolStripProvider.MainToolStrip;

            if (!mainToolStrip.Items.ContainsKey(actionName))
            {
                if (action.VisibleInToolbar)
                {
                    toolStripButton = action.CreateToolStripButton();
                    if (action.MergeIndex == -1 || action.MergeIndex > mainToolStrip.Items.Count)
                    {
                        mainToolStrip.Items.Add(toolStripButton);
                    }
                    else
                    {
                        mainToolStrip.Items.Insert(action.MergeIndex, toolStripButton);
                    }
                }
            }
            else
            {
                // An existing item with this name must be a ToolStripButton, otherwise the cast
                // throws InvalidCastException.
                toolStripButton = (ToolStripButton)mainToolStrip.Items[actionName];
            }

            // Without a menu path only the toolbar part is handled.
            if (action.MenuPath == null)
            {
                return true;
            }

            MenuStrip mainMenu = toolStripProvider.MainMenu;
            if (mainMenu != null)
            {
                // The search covers nested menus, the first match is used, and it must be a
                // ToolStripMenuItem for the cast to succeed.
                ToolStripItem[] found = mainMenu.Items.Find(action.MenuPath.Name, true);
                ToolStripMenuItem menuPath = found.Length > 0 ? (ToolStripMenuItem)found[0] : null;
                if (menuPath == null)
                {
                    return true;
                }

                if (!menuPath.DropDownItems.ContainsKey(actionName))
                {
                    toolStripMenuItem = action.CreateToolStripMenuItem();
                    // Same placement rule as the toolbar: -1 or an index past the end appends, any
                    // other index inserts there.
                    if (action.MenuMergeIndex == -1 || action.MenuMergeIndex > menuPath.DropDownItems.Count)
                    {
                        menuPath.DropDownItems.Add(toolStripMenuItem);
                    }
                    else
                    {
                        menuPath.DropDownItems.Insert(action.MenuMergeIndex, toolStripMenuItem);
                    }
                }
                else
                {
                    toolStripMenuItem = (ToolStripMenuItem)menuPath.DropDownItems[actionName];
                }
            }

            return true;
        }

        #region CommandExtension

        /// <summary>
        /// The selection context must not be null here, unlike in UpdateCommands; the session is
        /// taken only when the first selected entry has an object.
        /// </summary>
        public bool InstallCommands(ObjectModel.DataRepresentation.Plugins.Commands.ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, ObjectModel.DataRepresentation.Plugins.IToolStripProvider toolStripProvider)
        {
            // Commands are installed only for the object browser. Other contexts report that nothing
            // was installed.
            if (viewContext != ObjectModel.DataRepresentation.Plugins.Commands.ViewContext.ObjectBrowser)
            {
                return false;
            }

            // A second call for an already handled context reports success without touching the
            // tool strips.
            if (_InstalledContexts.ContainsKey(viewContext))
            {
                return true;
            }

            // The context is recorded before the items are created, so a failure further down
            // still counts as installed on later calls.
            _InstalledContexts[viewContext] = null;

            _ViewSite = viewSite;

            // The action manager must be stored before _InstallCommand runs, because
            // _FindFUISActionByName returns null without it and no item would be created.
            _ActionManager = toolStripProvider.ActionManager;

            if (selectionContext.Count > 0)
            {
                if (selectionContext[0].Object != null)
                {
                    _JalmeZoSession = selectionContext[0].Object.Session as IJalmeZoSession;
                }
            }

            ToolStripButton tempToolStripButton;
            ToolStripMenuItem tempToolStripMenuItem;

            _InstallCommand(toolStripProvider, ACTION_VISIBILITY_MAIL_FOLDERS, out tempToolStripButton, out tempToolStripMenuItem);

            // Stored references are replaced only when items were obtained, so an earlier
            // reference survives a call that produced none.
            if (tempToolStripButton != null)
            {
                _VisibilityMailFoldersButton = tempToolStripButton;
            }
            if (tempToolStripMenuItem != null)
            {
                _VisibilityMailFolders = tempToolStripMenuItem;
            }

            return true;
        }

        /// <summary>
        /// Returns null until InstallCommands has supplied an action manager.
        /// </summary>
        private FUIS.Action _FindFUISActionByName(String name)
        {
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// The extension adds no context menu items: it reports false with a null array.
        /// </summary>
        public bool GetContextMenuCommands(ObjectModel.DataRepresentation.Plugins.Commands.ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        /// <summary>
        /// An empty or missing selection leaves both items as they were. Otherwise the command is
        /// visible only when the first selected object's category is or inherits from
        /// CATEGORY_LIBRARY_MAIL, and enabled only if that object is also not new; for example a
        /// new object of that category shows a disabled item, and an object of another category
        /// hides it.
        /// </summary>
        public void UpdateCommands(ObjectModel.DataRepresentation.Plugins.Commands.ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            if (selectionContext == null || selectionContext.Count == 0
                || selectionContext[0] == null || selectionContext[0].Object == null)
            {
                return;
            }

            _JalmeZoSession = selectionContext[0].Object.Session as IJalmeZoSession;


            bool visible = false;
            bool enabled = false;

            IObjectHolder mainObject = selectionContext[0].Object;
            ICategoryDescriptionHolder categoryDescription = mainObject.Category;

            if (categoryDescription != null && categoryDescription.IsOrInheritedFrom(DisablingVisibilityCommandExtensionInfo.CATEGORY_LIBRARY_MAIL))
            {
                visible = true;
                enabled = !mainObject.IsNew;
            }

            if (_VisibilityMailFoldersButton != null)
            {
                _VisibilityMailFoldersButton.Visible = visible;
                _VisibilityMailFoldersButton.Enabled = enabled;
            }

            if (_VisibilityMailFolders != null)
            {
                _VisibilityMailFolders.Visible = visible;
                _VisibilityMailFolders.Enabled = enabled;
            }
        }

        /// <summary>
        /// Clears the context set and hides and releases the toolbar button; the menu item
        /// reference is left as is.
        /// </summary>
        public void Shutdown()
        {
            _InstalledContexts = null;

            if (_VisibilityMailFoldersButton != null)
            {
                _VisibilityMailFoldersButton.Visible = false;
                _VisibilityMailFoldersButton = null;
            }
        }

        #endregion CommandExtension

        #region IDisposable

        /// <summary>
        /// Holds nothing to release; item cleanup happens in Shutdown.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion IDisposable

        /// <summary>
        /// Only the one action name is handled, compared with case-sensitive ordinal string
        /// equality; any other name is ignored.
        /// </summary>
        public void ActionPerform(string actionUniqueName)
        {
            if (actionUniqueName == ACTION_VISIBILITY_MAIL_FOLDERS)
            {
                _ActionVisibilityMailFolders_Perform();
                return;
            }
        }
    }
}
