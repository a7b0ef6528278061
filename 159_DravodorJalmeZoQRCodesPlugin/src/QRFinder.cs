/*
 * Adds a QR search command to the object browser and runs it. InstallCommands stores the view
 * site, action manager and selection for the object-browser context, then places a menu item for
 * the FUIS action named ActionQRFinder under that action's parent menu. When the host calls
 * ActionPerform with that name, a finder dialog opens on the first selected object's session, and
 * on OK the found object is opened in a form. The remaining command hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    internal class QRFinder : ICommandsExtension2, ICommandsExtension, IDisposable
    {
        /// <summary>
        /// QRFinderStub registers the action under this name, and it is also the key used to find
        /// an existing menu item.
        /// </summary>
        public static string ActionQRFinderName = "ActionQRFinder";

        private IViewSite _ViewSite;
        private ISelectionContext _SelectionContext;
        private ToolStripMenuItem _MenuFind;
        private IActionManager _ActionManager;
        /// <summary>
        /// Used as a set, with every value null, so installation happens once per context.
        /// </summary>
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            // Only the object browser gets the command; returning false reports that nothing was
            // installed.
            if (viewContext != ViewContext.ObjectBrowser)
                return false;

            // A repeated install for the same context keeps the site and selection stored by the
            // first call.
            if (_InstalledContexts.ContainsKey(viewContext))
                return true;

            _ViewSite = viewSite;
            _ActionManager = toolStripProvider.ActionManager;
            _SelectionContext = selectionContext;
            // The context is marked installed before the menu checks, so a missing menu, action or
            // parent menu still counts as installed and is not retried.
            _InstalledContexts[viewContext] = null;

            MenuStrip mainMenu = toolStripProvider.MainMenu;
            if (mainMenu == null)
                return true;

            Dravodor.FUIS.Action action = _FindFUISActionByName(ActionQRFinderName);
            if (action == null || action.MenuPath == null)
                return true;

            // Searches every menu level for an item named like the action's menu path, and uses
            // the first match only if it is a menu item.
            ToolStripItem[] foundItems = mainMenu.Items.Find(action.MenuPath.Name, true);
            ToolStripMenuItem parentMenu = foundItems.Length > 0 ? foundItems[0] as ToolStripMenuItem : null;
            if (parentMenu == null)
                return true;

            // An item already under the parent is reused, so repeated installs never add a
            // duplicate.
            if (!parentMenu.DropDownItems.ContainsKey(ActionQRFinderName))
            {
                _MenuFind = action.CreateToolStripMenuItem();
                // Example: with 4 items, merge index 2 inserts the item third, while 5 or -1
                // appends it.
                if (action.MenuMergeIndex == -1 || action.MenuMergeIndex > parentMenu.DropDownItems.Count)
                    parentMenu.DropDownItems.Add(_MenuFind);
                else
                    parentMenu.DropDownItems.Insert(action.MenuMergeIndex, _MenuFind);
            }
            else
            {
                _MenuFind = (ToolStripMenuItem)parentMenu.DropDownItems[ActionQRFinderName];
            }

            return true;
        }

        private Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            // Before InstallCommands has stored an action manager, no action can be found.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindFUISAction(name);
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
        }

        public void Shutdown()
        {
        }

        public void Dispose()
        {
        }

        private void _ActionFind_Perform()
        {
            // Needs at least one selected object that is an ISessionHolder; that same session
            // opens the found object below.
            using (FinderForm finderForm = new FinderForm(((ISessionHolder)_SelectionContext[0].Object).Session))
            {
                if (finderForm.ShowDialog() == DialogResult.OK)
                {
                    IFormManager formManager = _ViewSite.CreateFormManager();
                    IObjectHolder foundObject = ((ISessionHolder)_SelectionContext[0].Object).Session.OpenObject(finderForm.ObjectOID);
                    // The form is opened through the found object's parent and containing
                    // attribute, using the OID the dialog returned.
                    formManager.OpenForm(foundObject.Parent, foundObject.ParentContainerAttribute, finderForm.ObjectOID, null);
                }
            }
        }

        public void ActionPerform(string actionUniqueName)
        {
            // Any other action name is ignored.
            if (actionUniqueName == ActionQRFinderName)
                _ActionFind_Perform();
        }
    }
}
