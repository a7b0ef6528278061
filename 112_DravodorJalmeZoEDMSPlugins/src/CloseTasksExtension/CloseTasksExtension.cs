/*
 * Adds a "close tasks" command to a view's toolbar and menu, and shows it only when exactly one
 * selected object belongs to a category that is or inherits from DocumentWithCloseTasks.
 * CloseTasksExtensionInfo describes the action template and creates the extension. InstallCommands
 * places or reuses the button and menu item for each supported view context. UpdateCommands
 * toggles them and stores the selected object, which the perform method later reads, so a
 * qualifying selection must have gone through UpdateCommands before ActionPerform runs. Performing
 * the command lists the document's unfinished tasks in a dialog, then, for each chosen task,
 * writes any report, stamps the real finish date and saves.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

using DS;

//=============================================================
namespace Dravodor.JalmeZo.EDMS.Plugins.CloseTasksExtension
{
    //=============================================================
    class CloseTasksExtension : ICommandsExtension2
    {
        #region private fields

        /// <summary>
        /// These controls are shared by every installed view context: InstallCommands sets them,
        /// UpdateCommands toggles them and Shutdown drops them.
        /// </summary>
        private ToolStripMenuItem _ActionCloseTasks;
        private ToolStripButton _CloseTasksButton;
        /// <summary>
        /// Holds the single qualifying selected object, or null; UpdateCommands resets it on each
        /// call and the perform method reads it.
        /// </summary>
        private IObjectHolder _ObjectHolder;
        private IActionManager _ActionManager;
        /// <summary>
        /// Used as a set, since every value stored is null; it records which view contexts have
        /// already been through installation.
        /// </summary>
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

        /// <summary>
        /// Type codes compared with each dialog column tag's Type to tell the date column from the
        /// report text column.
        /// </summary>
        private const short PropertyTypeString = 30;
        private const short PropertyTypeDateTime = 64;

        #endregion

        #region static public fields

        /// <summary>
        /// Also exposed through CloseTasksExtensionInfo.UniqueName.
        /// </summary>
        static public string UniqueName = "CloseTasksExtension";

        /// <summary>
        /// One key serves as the action name in the template, the FUIS lookup name, the toolbar and
        /// menu item key, and the value ActionPerform matches.
        /// </summary>
        static public string ActionCloseTasksName = "CloseTasks";

        #endregion

        //-------------------------------------------------------------
        public CloseTasksExtension()
        {
        }

        //-------------------------------------------------------------
        void _ActionCloseTasks_Perform()
        {
            // Any exception in the command is shown in an error form instead of propagating to the
            // caller.
            try
            {
                IJalmeZoSession session = _ObjectHolder.Session;
                // The children container of the execution field is disposed only after the dialog
                // closes, so the dialog may keep reading it while it is shown.
                using (IObjectContainer taskContainer = _ObjectHolder[PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION].OpenChildrenObjectsContainer())
                {
                    // The restriction is NOT(exists real finish date), so only tasks without a
                    // real finish date are offered.
                    taskContainer.Restriction = new TableRestrictionHelper(
                            DS.resNOT.ConstVal,
                            new ExistRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL)).
                        GetTableRestriction();

                    using (CloseTasksDialog form = new CloseTasksDialog(session, taskContainer))
                    {
                        if (form.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }

                        // The outer key is each chosen task's OID, and the inner map pairs a
                        // column tag with the value entered for it.
                        Dictionary<OID, Dictionary<TPropertyTag, object>> selectedTasks = form.SelectedObjectsWithProperties;
                        using (new SystemWaitCursor())
                        {
                            foreach (var selectedTask in selectedTasks)
                            {
                                // MinValue marks "no report date given" and is tested below.
                                DateTime reportDate = DateTime.MinValue;
                                string execReport = string.Empty;
                                // Columns are classified only by type code, so if two columns
                                // share a type, the one enumerated last wins.
                                foreach (var columnWithValue in selectedTask.Value)
                                {
                                    switch (columnWithValue.Key.Type)
                                    {
                                        case PropertyTypeDateTime:
                                            reportDate = (DateTime) columnWithValue.Value;
                                            break;

                                        case PropertyTypeString:
                                            execReport = (string) columnWithValue.Value;
                                            break;
                                    }
                                }

                                using (IObjectHolder task = session.OpenObject(selectedTask.Key))
                                {
                                    // Report text and date are written only when a date was
                                    // supplied; for example, a date with empty text stores
                                    // Resource.ReportTextDefault, while text with no date is
                                    // dropped.
                                    if (reportDate != DateTime.MinValue)
                                    {
                                        if (String.IsNullOrEmpty(execReport))
                                        {
                                            execReport = Resource.ReportTextDefault;
                                        }

                                        task[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT].StringValue = execReport;
                                        task[PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE].DateValue = reportDate;
                                    }

                                    // The real finish date is always set to local now, whether or
                                    // not a report was given. Each task saves on its own, so a
                                    // failure part-way leaves earlier tasks saved and skips the
                                    // rest.
                                    task[PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL].DateValue = DateTime.Now;
                                    task.SaveChanges();
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ExceptionForm.ShowException(ex, ex.Message);
            }
        }

        #region ICommandsExtension Members

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            // Commands are offered only in the in-place form and the object browser; any other
            // context returns false.
            if (viewContext != ViewContext.InplaceForm && viewContext != ViewContext.ObjectBrowser)
            {
                return false;
            }

            // A repeat call for an installed context returns true without touching any controls.
            if (_InstalledContexts.ContainsKey(viewContext))
            {
                return true;
            }

            // The context is marked installed before the action lookup, so if the action is
            // missing this context is not tried again.
            _InstalledContexts[viewContext] = null;
            // Each newly installed context replaces the action manager with the one from its own
            // provider.
            _ActionManager = toolStripProvider.ActionManager;
            Dravodor.FUIS.Action fuisAction = _FindFUISActionByName(ActionCloseTasksName);

            // A missing action still returns true, but no button or menu item is created.
            if (fuisAction == null)
            {
                return true;
            }

            // An existing toolbar item with the same key is reused rather than duplicated; the
            // cast expects it to be a ToolStripButton.
            if (toolStripProvider.MainToolStrip.Items.ContainsKey(ActionCloseTasksName))
            {
                _CloseTasksButton = (ToolStripButton)toolStripProvider.MainToolStrip.Items[ActionCloseTasksName];
            }
            else if (fuisAction.VisibleInToolbar)
            {
                _CloseTasksButton = fuisAction.CreateToolStripButton();
                // A MergeIndex of -1, or one past the item count, appends. With 4 items, an index
                // of 4 inserts at the end, while 5 appends.
                if (fuisAction.MergeIndex == -1 || fuisAction.MergeIndex > toolStripProvider.MainToolStrip.Items.Count)
                {
                    toolStripProvider.MainToolStrip.Items.Add(_CloseTasksButton);
                }
                else
                {
                    toolStripProvider.MainToolStrip.Items.Insert(fuisAction.MergeIndex, _CloseTasksButton);
                }
            }

            if (fuisAction.MenuPath != null)
            {
                MenuStrip mainMenu = toolStripProvider.MainMenu;
                if (mainMenu != null)
                {
                    // Find searches submenus too and takes the first match.
                    ToolStripItem[] found = mainMenu.Items.Find(fuisAction.MenuPath.Name, true);
                    // The first match is cast to ToolStripMenuItem, so a match of another item
                    // type throws.
                    ToolStripMenuItem menuItem = found.Length > 0 ? (ToolStripMenuItem)found[0] : null;
                    if (menuItem != null)
                    {
                        if (!menuItem.DropDownItems.ContainsKey(ActionCloseTasksName))
                        {
                            _ActionCloseTasks = fuisAction.CreateToolStripMenuItem();
                            // This uses the same placement rule as the toolbar, but counted
                            // against the submenu's drop-down items.
                            if (fuisAction.MenuMergeIndex == -1 || fuisAction.MenuMergeIndex > menuItem.DropDownItems.Count)
                            {
                                menuItem.DropDownItems.Add(_ActionCloseTasks);
                            }
                            else
                            {
                                menuItem.DropDownItems.Insert(fuisAction.MenuMergeIndex, _ActionCloseTasks);
                            }
                        }
                        else
                        {
                            _ActionCloseTasks = (ToolStripMenuItem)menuItem.DropDownItems[ActionCloseTasksName];
                        }
                    }
                }
            }
            return true;
        }

        //--------------------------------------------
        // gets an FUIS.Action object by it's name
        private Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            // The action manager is null until InstallCommands has assigned it.
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindFUISAction(name);
        }

        //-------------------------------------------------------------
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, 
            out ToolStripItem[] contextMenuItems)
        {
            // The extension adds no context menu items in any view.
            contextMenuItems = null;
            return false;
        }

        //--------------------------------------------------
        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            bool isShow = false;
            bool isEnabled = false;
            // The stored object is cleared first so that a previous selection is never acted on
            // after the selection changes.
            _ObjectHolder = null;

            if (selectionContext.Count == 1)
            {
                IObjectHolder objectHolder = selectionContext[0].Object;
                ICategoryDescriptionHolder category = objectHolder.Category;

                // The command is shown for the category or any descendant, but it is enabled only
                // for objects that are already saved (not new).
                if (category != null && category.IsOrInheritedFrom(DocumentWithCloseTasks.Category.OID))
                {
                    isShow = true;
                    isEnabled = !objectHolder.IsNew;
                    _ObjectHolder = objectHolder;
                }
            }

            // Either control may be null if installation did not create it; the same shared
            // controls are updated whatever viewContext is passed.
            if (_ActionCloseTasks != null)
            {
                _ActionCloseTasks.Visible = isShow;
                _ActionCloseTasks.Enabled = isEnabled;
            }
            if (_CloseTasksButton != null)
            {
                _CloseTasksButton.Visible = isShow;
                _CloseTasksButton.Enabled = isEnabled;
            }
        }
        //-------------------------------------------------------------
        public void Shutdown()
        {
            // Only the references are dropped here; the button and menu item are neither removed
            // from their strips nor disposed.
            _InstalledContexts = null;

            if (_ActionCloseTasks != null)
            {
                _ActionCloseTasks = null;
            }
            if (_CloseTasksButton != null)
            {
                _CloseTasksButton = null;
            }
        }

        //-------------------------------------------------------------
        public void Dispose()
        {
        }

        //-------------------------------------------------------------
        public void ActionPerform(string actionUniqueName)
        {
            // Any other action name is ignored.
            if (actionUniqueName == ActionCloseTasksName)
            {
                _ActionCloseTasks_Perform();
            }
            return;
        }

        #endregion
    }

    //=============================================================
    /// <summary>
    /// Actions templates for CloseTasksExtension
    /// </summary>
    public class CloseTasksExtensionInfo : ICommandsExtensionInfo
    {
        #region ICommandsExtensionInfo Members

        /// <summary>
        /// Each call returns a new instance with its own installed-context set and control
        /// references.
        /// </summary>
        public ICommandsExtension Create()
        {
            return new CloseTasksExtension();
        }
        //------------------------------------------
        public System.Drawing.Image Icon
        {
            get
            {
                // No icon is supplied for the extension.
                return null;
            }
        }
        //------------------------------------------
        public string UniqueName
        {
            get
            {
                return CloseTasksExtension.UniqueName;
            }
        }
        //------------------------------------------
        public string Name
        {
            get
            {
                return Resource.ExtensionName;
            }
        }
        //------------------------------------------
        public string Description
        {
            get
            {
                return Resource.ActionCloseTasksHint;
            }
        }
        //------------------------------------------
        public string[] CategoryNames
        {
            get
            {
                // The extension declares one category name.
                return new string[]{ "JalmeZo.EDMS.Document with close tasks ability" };
            }
        }
        //--------------------------------------------------
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // No attribute names are declared for any category.
            return null;
        }

        //------------------------------------------
        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new array holding one action is built on every read; its name equals
                // ActionCloseTasksName, so InstallCommands can find it by that name.
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                // добавляем нужные действия
                ActionInfo actionInfo =
                    new ActionInfo(
                    CloseTasksExtension.ActionCloseTasksName,
                    Resource.ActionCloseTasks,
                    Resource.ActionCloseTasksHint,
                    Resource.image_CloseTasks,
                    4,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile, // меню для файла
                    null,
                    false,
                    Shortcut.None,
                    4);

                actionInfos.Add(actionInfo);

                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
