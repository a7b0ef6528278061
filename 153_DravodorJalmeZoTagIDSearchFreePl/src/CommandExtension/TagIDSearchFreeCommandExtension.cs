/*
 * Adds a tag ID search item to a menu of the object browser view and opens the search dialog when
 * the action runs. InstallCommands stores the action manager, finds or creates the menu item under
 * the action's menu path and takes a session from the first selected object; the menu item and
 * action manager exist only after it has run. UpdateCommands then enables the item by selection,
 * refreshes the session and shows the item only when a server setting allows it. ActionPerform
 * opens the dialog modally with whatever session was stored last.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.TagIDSearchFree.Plugin.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer;
using ServerSettings = Dravodor.JalmeZo.ApplicationServer.ServerSettings;

using DS;

namespace Dravodor.JalmeZo.TagIDSearchFree.Plugin.CommandExtension
{
    /// <summary>
    /// Implements ICommandsExtension2 what is avaibale to add toolstrip commands.
    /// </summary>
    class TagIDSearchFreeCommandExtension : ICommandsExtension2
    {
        /// <summary>
        /// Name shared with the stub's ActionInfo; it is used to find the action, to key the item
        /// among the menu's drop-down items and to match in ActionPerform.
        /// </summary>
        public static string ActionTagIDSearchFreeName = "TagID search free";
        private ISelectionContext _Context = null;
        ToolStripMenuItem _ActionTagIDSearchFree;
        IViewSite _ViewSite;

        IJalmeZoSession _JalmeZoSession;
        IActionManager _ActionManager;

        /// <summary>
        /// Used as a set: values are always null and only keys are read, so each view context is
        /// installed once per extension instance.
        /// </summary>
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

        #region ICommandsExtension2 Members

        #region Action Perfeorm
        private void _ActionTagIDSearchFree_Perform()
        {
            // The using block disposes the form after the modal dialog closes; the session is the
            // one last stored by InstallCommands or UpdateCommands.
            using (TagIDSearchFreeForm form = new TagIDSearchFreeForm(_JalmeZoSession))
            {
                form.ShowDialog();
            }
        }
        #endregion

        #region ICommandsExtension Members

        /// <summary>
        /// Only the ObjectBrowser context is handled. Returning true tells the caller the context was taken,
        /// even when nothing could be added.
        /// </summary>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            if (ViewContext.ObjectBrowser != viewContext )
                return false;

            // A repeated call for the same context returns at once, so the menu item is not added
            // a second time.
            if (_InstalledContexts.ContainsKey(viewContext))
                return true;

            _InstalledContexts[viewContext] = null;

            _ViewSite = viewSite;
            // Must be set before the lookup below, since _FindFUISActionByName returns null while
            // no action manager is known.
            _ActionManager = toolStripProvider.ActionManager;

            MenuStrip mainMenu = toolStripProvider.MainMenu;

            FUIS.Action _action;
            _action = _FindFUISActionByName(ActionTagIDSearchFreeName);
            #region if the system don't want do install Actions or Action's MenuPath is null
            // The context was already recorded above, so returning true here also means later
            // calls for it will not try again to add the item.
            if (mainMenu == null || _action == null || _action.MenuPath == null)
                return true;

            // Find with true searches nested items too, matching the menu path's Name; the first
            // match is taken and cast to a menu item.
            ToolStripItem[] found = mainMenu.Items.Find(_action.MenuPath.Name, true);
            ToolStripMenuItem menu = found.Length > 0 ? (ToolStripMenuItem)found[0] : null;
            if (menu == null)
                return true;
            #endregion

            // If an item named after the action already exists in that menu it is reused rather
            // than added twice.
            if (!menu.DropDownItems.ContainsKey(ActionTagIDSearchFreeName))
            {
                #region if Action end MenuPath are intitalized
                _ActionTagIDSearchFree = _action.CreateToolStripMenuItem();
                // Example with 3 items: index 1 inserts before the second, -1 or 4 appends, and 3
                // also lands at the end through Insert.
                if (_action.MenuMergeIndex == -1 || _action.MenuMergeIndex > menu.DropDownItems.Count)
                    menu.DropDownItems.Add(_ActionTagIDSearchFree);
                else
                    menu.DropDownItems.Insert(_action.MenuMergeIndex, _ActionTagIDSearchFree);
                #endregion
            }
            else
            {
                _ActionTagIDSearchFree = (ToolStripMenuItem)menu.DropDownItems[ActionTagIDSearchFreeName];
            }
            #region My code
            // With an empty selection the session stays unset here until UpdateCommands sees a
            // selected object.
            if (selectionContext.Count != 0 && selectionContext[0].Object != null)         // for Toll menu and main icon
            {
                _JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;
            }
            #endregion
            return true;
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            #region GetContextMenuCommands
            // setting an output arguments and status that we don't have ToolStripItem array 
            contextMenuItems = null;

            // return nessesary status 
            return false;
            #endregion
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            #region Update
            // Any missing piece of the selection disables the item but keeps the session from an
            // earlier selection.
            if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null || selectionContext[0].Object == null)
            {
                if (_ActionTagIDSearchFree != null)
                {
                    _ActionTagIDSearchFree.Enabled = false;
                }
            }
            else
            {
                _Context = selectionContext;
                if (_ActionTagIDSearchFree != null)
                    _ActionTagIDSearchFree.Enabled = true;
                _JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;
            }
            // Runs whenever a session has been seen, even with an empty selection, so visibility
            // follows the server setting on each update.
            if(_JalmeZoSession != null)
            {
                #region Check Settings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu
                // Only the one setting attribute is requested from the settings object, and the
                // holder is disposed after reading.
                using (IObjectHolder holder = _JalmeZoSession.OpenObject(ServerSettings.Schema.Settings.ObjectID,
                                                                         new TPropertyTag[] { ServerSettings.Schema.Settings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag}))
                {
                    // Hidden by default: when the property is missing or absent the item stays
                    // invisible.
                    Boolean visible = false;
                    IObjectPropertyHolder prop = holder[ServerSettings.Schema.Settings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag];
                    if (prop != null && prop.Exists)
                    {
                        visible = prop.BoolValue;
                    }
                    if (_ActionTagIDSearchFree != null)
                        _ActionTagIDSearchFree.Visible = visible;
                }
                #endregion
            }
            #endregion
        }

        public void Shutdown()
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region Helpers

        private FUIS.Action _FindFUISActionByName(string name)
        {
            // Null until InstallCommands has stored the action manager.
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindFUISAction(name);
        }
        #endregion

        public void ActionPerform(string actionUniqueName)
        {
            // Any other action name is ignored.
            if (ActionTagIDSearchFreeName == actionUniqueName)
            {
				_ActionTagIDSearchFree_Perform();
            }
        }

        #endregion
    }
}
