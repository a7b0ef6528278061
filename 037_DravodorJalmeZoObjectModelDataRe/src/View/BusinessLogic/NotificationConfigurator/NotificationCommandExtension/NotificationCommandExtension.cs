/*
 * Adds a checkable notification toggle to the object browser's toolbar and a main-menu drop-down,
 * keeps it in step with the selected folder, and passes the toggled state to
 * NotificationConfiguratorHelper when the action runs. InstallCommands must run first: it takes
 * the action manager from the tool strip provider and creates or reuses the button and menu item.
 * UpdateCommands then stores the selected object in the shared helper and sets visibility,
 * enablement and check state. ActionPerform toggles notification through that same helper for the
 * folder last selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.NotificationConfigurator;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator;
using Action = Dravodor.FUIS.Action;
using SchemaFolder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator.NotificationCommandExtension
{
    public class NotificationCommandExtension : ICommandsExtension2
    {
        private ISelectionContext _Context;
        private IViewSite _ViewSite;
        private ToolStripButton _NotificationFolderButton;
        private ToolStripMenuItem _ActionNotificationFolder;
        private IActionManager _ActionManager;
        public static string UniqueName = "NotificationCommandExtension";
        /// <summary>
        /// Serves as the action lookup name, the drop-down key searched in the menu and the name
        /// ActionPerform matches.
        /// </summary>
        public static string ActionNotificationFolderName = "Notify on new documents";

        /// <summary>
        /// Used as a set, with values always null; a present key makes repeated InstallCommands
        /// calls for that context return early.
        /// </summary>
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

        /// <summary>
        /// Shared state: UpdateCommands stores the selected folder here, and the toggle reads its
        /// folder name and applies the change through it.
        /// </summary>
        private readonly NotificationConfiguratorHelper _NotificationConfiguratorHelper = new NotificationConfiguratorHelper();

        public NotificationCommandExtension() {
        }

        private void _ActionNotificationFolder_Perform()
        {
            _CheckNotificationToFolder();
        }

        /// <summary>
        /// Toggles notification for the helper's folder and mirrors the new state on both controls.
        /// </summary>
        private void _CheckNotificationToFolder()
        {
            // With no notification folder name in the helper, both controls are hidden and nothing
            // is changed.
            if (string.IsNullOrEmpty(_NotificationConfiguratorHelper.NotificationFolderUniqueName))
            {
                if (_NotificationFolderButton != null)
                {
                    _NotificationFolderButton.Visible = false;
                }

                if (_ActionNotificationFolder != null)
                {
                    _ActionNotificationFolder.Visible = false;
                }

                return;
            }

            var pressed = false;

            if (_NotificationFolderButton != null)
            {
                pressed = _NotificationFolderButton.Checked;
            }

            // The menu item is read after the button, so when both exist its state decides; e.g.
            // button checked and item unchecked gives pressed false, and true is passed on.
            if (_ActionNotificationFolder != null)
            {
                pressed = _ActionNotificationFolder.Checked;
            }

            // The helper receives the inverted state before the controls change, so both then show
            // the value just requested.
            _NotificationConfiguratorHelper.ChangesNotification(!pressed);

            if (_NotificationFolderButton != null)
            {
                _NotificationFolderButton.Checked = !pressed;
            }

            if (_ActionNotificationFolder != null)
            {
                _ActionNotificationFolder.Checked = !pressed;
            }
        }

        /// <summary>
        /// Returns null until InstallCommands has stored an action manager.
        /// </summary>
        private Action _FindFUISActionByName(string name) {
            if(_ActionManager == null)
                return null;
            else
                return _ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Runs only for the object browser and once per context; the context is marked before any
        /// lookup, so a missing action or menu still counts as installed and later calls return
        /// true without retrying.
        /// </summary>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider) {
            if(viewContext != ViewContext.ObjectBrowser)
                return false;
            if(_InstalledContexts.ContainsKey(viewContext))
		        return true;
			_InstalledContexts[viewContext] = null;

            _ViewSite = viewSite;
            _ActionManager = toolStripProvider.ActionManager;

            // Without a registered action no controls are created, yet true is returned.
            var action = _FindFUISActionByName(ActionNotificationFolderName);
            if(action == null)
            {
                return true;
            }
            // An existing toolbar item with the resource name is reused rather than adding a
            // second one.
            if (toolStripProvider.MainToolStrip.Items.ContainsKey(Resource.NotificationButtonName))
            {
                _NotificationFolderButton = (ToolStripButton)toolStripProvider.MainToolStrip.Items[Resource.NotificationButtonName];
            }
            else if (action != null && action.VisibleInToolbar)
            {
                _NotificationFolderButton = action.CreateToolStripButton();
                _NotificationFolderButton.ToolTipText = Resource.NotificationButtonName;

                // MergeIndex -1 or past the item count appends; e.g. 5 on a three-item strip
                // appends, while 2 inserts before the current third item.
                if (action.MergeIndex == -1 || action.MergeIndex > toolStripProvider.MainToolStrip.Items.Count)
                {
                    toolStripProvider.MainToolStrip.Items.Add(_NotificationFolderButton);
                }
                else
                {
                    toolStripProvider.MainToolStrip.Items.Insert(action.MergeIndex, _NotificationFolderButton);
                }
            }
            if (action.MenuPath != null && toolStripProvider.MainMenu != null && toolStripProvider.MainMenu.Items != null)
            {
                // Searches the whole menu tree, nested drop-downs included, for the item named by
                // the action's menu path and takes the first match.
                var foundItems = toolStripProvider.MainMenu.Items.Find(action.MenuPath.Name, true);
                var menuStrip = foundItems.Length > 0 ? (ToolStripMenuItem)foundItems[0] : null;

                // If that parent menu is absent, any toolbar button stays but no menu item is
                // created.
                if (menuStrip == null)
                {
                    return true;
                }

                // Creates the entry only when none is keyed by the action name, placing it by
                // MenuMergeIndex with the same append rule as the toolbar.
                if (!menuStrip.DropDownItems.ContainsKey(ActionNotificationFolderName))
                {
                    _ActionNotificationFolder = action.CreateToolStripMenuItem();

                    if (action.MenuMergeIndex == -1 || action.MenuMergeIndex > menuStrip.DropDownItems.Count)
                    {
                        menuStrip.DropDownItems.Add(_ActionNotificationFolder);
                    }
                    else
                    {
                        menuStrip.DropDownItems.Insert(action.MenuMergeIndex, _ActionNotificationFolder);
                    }
                }
                else
                {
                    _ActionNotificationFolder = (ToolStripMenuItem)menuStrip.DropDownItems[ActionNotificationFolderName];
                }
            }


            return true;	
        }

        /// <summary>
        /// No context-menu items are supplied.
        /// </summary>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems) {
            contextMenuItems = null;
	        return false;	
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext) {
            // An empty or null selection, or a first entry without an object, hides both controls
            // and leaves the helper's folder unchanged.
            if(selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null || selectionContext[0].Object == null) {
                if(_NotificationFolderButton != null)
                    _NotificationFolderButton.Visible = false;
                if(_ActionNotificationFolder != null)
                    _ActionNotificationFolder.Visible = false;
                return;
            } else {
                if(_NotificationFolderButton != null)
                    _NotificationFolderButton.Visible = true;
                if(_ActionNotificationFolder != null)
                    _ActionNotificationFolder.Visible = true;
            }
            _Context = selectionContext;

	        var visible = false;
	        var enabled = false;

	        IObjectHolder selectionObjectHolder = selectionContext[0].Object;

	        // Only the first selected object is used; it becomes the folder later toggled by
	        // ActionPerform and the source of the check state read below.
	        _NotificationConfiguratorHelper.FolderHolder = selectionObjectHolder;

            ICategoryDescriptionHolder category = selectionObjectHolder.Category;
            // Shown only for objects of, or inherited from, the notification folder category that
            // have no existing document-filter tag; enabled only when the object is not new.
            if(category != null && category.IsOrInheritedFrom("JalmeZo.Business logic.Folders with notification")) {
                IObjectPropertyHolder tagProp = selectionObjectHolder[SchemaFolder.Attributes.DocumentFilters.Tag];
                if(tagProp == null || !tagProp.Exists) {
                    visible = true;
                    enabled = !selectionObjectHolder.IsNew;
                }
            }

            if (_NotificationFolderButton != null)
            {
                _NotificationFolderButton.Visible = visible;
                _NotificationFolderButton.Enabled = enabled;
                _NotificationFolderButton.Checked = _NotificationConfiguratorHelper.CheckNotificationForCurrentFolder;
            }

            if (_ActionNotificationFolder != null)
            {
                _ActionNotificationFolder.Visible = visible;
                _ActionNotificationFolder.Enabled = enabled;
                _ActionNotificationFolder.Checked = _NotificationConfiguratorHelper.CheckNotificationForCurrentFolder;
            }	
        }

       /// <summary>
       /// Only clears references; the controls are not removed from their tool strips here.
       /// </summary>
       public void Shutdown() {
            _InstalledContexts = null;
           _NotificationFolderButton = null;
           _ActionNotificationFolder = null;
       }

        public void Dispose() {
        }

        /// <summary>
        /// Other action names are ignored.
        /// </summary>
        public void ActionPerform(string actionUniqueName)
        {
            if (actionUniqueName == ActionNotificationFolderName)
            {
                _ActionNotificationFolder_Perform();
            }
        }
    }
}
