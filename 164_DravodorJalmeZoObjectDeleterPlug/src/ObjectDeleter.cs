/*
 * Adds a wizard for deleting the objects in chosen categories to the host's object browser menu.
 * InstallCommands acts only for the object browser: it looks up the named action through the
 * toolstrip provider's action manager, finds the menu named by that action's menu path, and adds
 * or reuses a menu item there. UpdateCommands enables that item only while something is selected
 * and keeps the session of the first selected object. ActionPerform sends the action's name to the
 * method that opens the wizard with that stored session, so a non-empty selection update has to
 * come before it.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectDeleter.Plugin.Wizard;
using Dravodor.FUIS;
using FUIS = Dravodor.FUIS;


namespace Dravodor.JalmeZo.ObjectDeleter.Plugin
{
    class ObjectDeleter : ICommandsExtension2
    {
        public static String ActionRunWizardName = "ObjectDeleterWizard";


        private IJalmeZoSession _Session;
        private IViewSite _ViewSite;
        private ToolStripMenuItem _ToolStripRunWizard;
        private IActionManager _ActionManager;

        private Dictionary<ViewContext, Object> _InstalledContexts = new Dictionary<ViewContext, object>();
      
        public ObjectDeleter()
        {
           
        }

        private void _ActionRunWizard_Perform()
        {
            ObjectDeleterWizard wizard;
            // The using scope covers both building the wizard and the modal ShowDialog call.
            using (new SystemWaitCursor())
            {
                wizard = new ObjectDeleterWizard(_Session);
                try
                {
                    var windowForm = _ViewSite.ContextForm as IWindowForm;
                    // If the context form is not an IWindowForm, the dialog opens with no owner.
                    wizard.ShowDialog(windowForm == null ? null : windowForm.Form);
                }
                finally
                {
                    // Runs in finally, so the wizard is disposed even if ShowDialog throws.
                    wizard.Dispose();
                }
            }
        }

        
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
           
            // Any other view context gets no commands and reports false.
            if (viewContext != ViewContext.ObjectBrowser)
                return false;


            if (_InstalledContexts.ContainsKey(viewContext))
                return true;


            // These fields are replaced on each install, and _ActionManager must be set before the
            // lookup below uses it.
            _ViewSite = viewSite;
            _ActionManager = toolStripProvider.ActionManager;
            MenuStrip menuStrip = toolStripProvider.MainMenu;

            FUIS.Action actionRunWizard = _FindFUISActionByName(ActionRunWizardName);

            // When the menu, the action or its menu path is missing, no item is created but true
            // is still returned, so UpdateCommands then has no item to enable.
            if (menuStrip != null && actionRunWizard != null && actionRunWizard.MenuPath != null)
            {
                // Find with true also searches nested drop-downs, and only the first item whose
                // key matches is used.
                var founded = menuStrip.Items.Find(actionRunWizard.MenuPath.Name, true);

                if (founded != null && founded.Length > 0)
                {
                    // This direct cast throws InvalidCastException if the first match is not a
                    // ToolStripMenuItem.
                    var menuOptions = (ToolStripMenuItem) founded[0];

                    if (menuOptions != null)
                    {
                        // If an item keyed by ActionRunWizardName is already there, the else
                        // branch reuses it instead of adding a second one.
                        if (!menuOptions.DropDownItems.ContainsKey(ActionRunWizardName))
                        {
                            _ToolStripRunWizard = actionRunWizard.CreateToolStripMenuItem();
                            // An index of -1, or one past the item count, appends the item. For
                            // example, with 5 items an index of 3 inserts at position 3, an index
                            // of 5 inserts at the end, and an index of 7 appends.
                            if (actionRunWizard.MenuMergeIndex == -1 ||
                                actionRunWizard.MenuMergeIndex > menuOptions.DropDownItems.Count)
                                menuOptions.DropDownItems.Add(_ToolStripRunWizard);
                            else
                                menuOptions.DropDownItems.Insert(actionRunWizard.MenuMergeIndex, _ToolStripRunWizard);

                        }
                        else
                            _ToolStripRunWizard = (ToolStripMenuItem)menuOptions.DropDownItems[ActionRunWizardName];

                    }
                }
            }
                                                                                                                     
            return true;
        }

        /// <summary>
        /// Returns null when no install has supplied an action manager yet.
        /// </summary>
        private FUIS.Action _FindFUISActionByName(string name)
        {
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
            // The item is disabled when the selection is null or empty, or when its first entry or
            // that entry's object is null.
            if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null ||
                selectionContext[0].Object == null)
            {
                if (_ToolStripRunWizard != null)
                    _ToolStripRunWizard.Enabled = false;
            } else
            {
                if (_ToolStripRunWizard != null)
                    _ToolStripRunWizard.Enabled = true;

                // This hard cast throws if the selected object is not an ISessionHolder. The
                // stored session is the one the next wizard receives.
                _Session = ((ISessionHolder)selectionContext[0].Object).Session;
            }
        }

        public void Shutdown()
        {
           
        }

        public void Dispose()
        {
          
        }

        public void ActionPerform(string actionUniqueName)
        {
            // Any other action name is ignored.
            if (actionUniqueName == ActionRunWizardName)
                _ActionRunWizard_Perform();
        }
    }
}
