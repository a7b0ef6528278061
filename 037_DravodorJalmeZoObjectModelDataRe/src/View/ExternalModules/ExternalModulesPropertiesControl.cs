using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules
{
    /// <summary>
    /// This class represents the properties page of an external module object.
    /// </summary>
    class ExternalModulesPropertiesControl : ObjectContainerInplaceForm
    {
        /// <summary>
        /// The unique name of the type of this <see cref="ExternalModulesPropertiesControl"/>.
        /// </summary>
        public const string UniqueName =
            "{A25FDCF5-2336-4763-A21B-C7DB7BFA418F}";

        /// <summary>
        /// A column value provider which can be used by an <see cref="ObjectContainerControl"/>.
        /// </summary>
        public class ColumnValueProvider : IColumnValueProvider
        {
            private IColumnValueProvider _ColumnValueProviderBase;
            private IObjectContainerView _ObjectContainer;

            /// <summary>
            /// Initializes a new instance of the <see cref="ColumnValueProvider"/> class.
            /// </summary>
            /// <param name="columnValueProviderBase">The base class of the column value provider.</param>
            /// <param name="containerControl">The container control.</param>
            public ColumnValueProvider(IColumnValueProvider columnValueProviderBase, IObjectContainerView containerControl)
            {
                // The container is required. The base provider is stored as given, and every
                // member except the three custom columns forwards to it.
                if (containerControl == null)
                    throw new ArgumentNullException("containerControl");
                this._ColumnValueProviderBase = columnValueProviderBase;
                this._ObjectContainer = containerControl;
            }

            #region IColumnValueProvider Members

            ///<summary>
            /// This event handler is called when the editing control is shwon.
            ///</summary>
            ///<param name="e"></param>
            public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
            {
                // All the forwarding members below keep the default grid behaviour. Only
                // QueryCellValue changes what is displayed.
                _ColumnValueProviderBase.EditingControlShowing(e);
            }

            ///<summary>
            ///This method is called when visible objects have to be cached.
            ///</summary>
            ///<param name="firstRow">The first row which shall be cached.</param>
            ///<param name="lastRow">The last row which shall be cached.</param>
            ///<param name="cachedObjects"></param>
            public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
            {
                _ColumnValueProviderBase.CacheData(firstRow, lastRow, cachedObjects);
            }

            /// <summary>
            /// This method is called when a cell is clicked.
            /// </summary>
            /// <param name="rowObject">The object of the clicked row.</param>
            /// <param name="columnFieldSettings">Settings of the clicked field.</param>
            /// <param name="e"></param>
            public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
            {
                _ColumnValueProviderBase.CellContentClick(rowObject, columnFieldSettings, e);
            }

            /// <summary>
            /// This method is called when a cell is double clicked.
            /// </summary>
            /// <param name="rowObject">The object of the selected row.</param>
            /// <param name="columnFieldSettings">Settings of the cell field.</param>
            /// <param name="e"></param>
            public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
            {
                _ColumnValueProviderBase.CellContentDoubleClick(rowObject, columnFieldSettings, e);
            }

            /// <summary>
            /// This method is called then a cell value has been committed.
            /// </summary>
            /// <param name="rowObject">The object of the selected row.</param>
            /// <param name="columnFieldSettings">Settings of the cell field.</param>
            /// <param name="e"></param>
            public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
            {
                _ColumnValueProviderBase.CellValueCommited(rowObject, columnFieldSettings, e);
            }

            /// <summary>
            /// This method is called when a cell is parsed.
            /// </summary>
            /// <param name="rowObject">The object of the row.</param>
            /// <param name="columnFieldSettings">The settings of the cell field.</param>
            /// <param name="e"></param>
            public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
            {
                _ColumnValueProviderBase.CellParsing(rowObject, columnFieldSettings, e);
            }

            /// <summary>
            /// This method is called when the cell is being currently edited in the control.
            /// </summary>
            /// <param name="rowObject">The object of the row.</param>
            /// <param name="columnFieldSettings">The values of the cell.</param>
            /// <param name="e"></param>
            public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
            {
                _ColumnValueProviderBase.CellEndEdit(rowObject, columnFieldSettings, e);
            }

            /// <summary>
            /// This method is called when the cell is going to be edited in the control.
            /// </summary>
            /// <param name="rowObject">The object of the row.</param>
            /// <param name="columnFieldSettings">The values of the cell.</param>
            /// <param name="e"></param>
            public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
            {
                _ColumnValueProviderBase.CellBeginEdit(rowObject, columnFieldSettings, e);
            }

            /// <summary>
            /// This method is called when a cell value is queried from the column value provider.
            /// </summary>
            /// <param name="rowObject">The object of the row.</param>
            /// <param name="columnFieldSettings">The values of the cell.</param>
            /// <param name="e"></param>
            /// <returns></returns>
            public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
            {
                string fieldName = columnFieldSettings.Attribute.Name;

                switch (fieldName)
                {
                    case _StartupTypeAttributeName:
                        // An unreadable or missing startup type is shown as Manual, the same
                        // fallback _RefreshActions uses, so the text and the enabled buttons
                        // agree.
                        return ModulePropertiesControl.GetStartupTypeString(ModulePropertiesControl.GetEnumValue<ExternalModuleInformation.StartupTypeEnum>(rowObject[_StartupTypeAttributeName],
                                                                                                   ExternalModuleInformation.StartupTypeEnum.Manual));

                    case _StatusAttributeName:
                        // An unreadable or missing status is shown as Stopped, matching the
                        // fallback used for the Category icon and for _RefreshActions.
                        return ModulePropertiesControl.GetStatusString(ModulePropertiesControl.GetEnumValue<ExternalModuleInformation.StatusEnum>(rowObject[_StatusAttributeName],
                                                                                                                      ExternalModuleInformation.StatusEnum.Stopped));

                    case "Category":
                        // The Category column shows a red component icon for every module whose
                        // status is anything other than Started. A missing or unreadable status
                        // counts as Stopped, so such rows also get the red icon.
                        ExternalModuleInformation.StatusEnum status = ModulePropertiesControl.GetEnumValue<ExternalModuleInformation.StatusEnum>(rowObject[_StatusAttributeName],
                                                                                                                   ExternalModuleInformation.StatusEnum.Stopped);
                        if (status != ExternalModuleInformation.StatusEnum.Started)
                        {
                            // The icon is loaded from the resources next to the Category
                            // IconManager type, so the resource name is resolved against that
                            // type's namespace.
                            System.Drawing.Icon icon = new System.Drawing.Icon(
                                typeof(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager),
                                "Icons.component_red.ico");

                            // The icon is appended to the shared ImageList, so the last index
                            // right after the Add is the image just inserted.
                            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.ImageList.Images.Add(icon);
                            icon.Dispose();
                            int index =
                                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.ImageList.Images.
                                    Count - 1;


                            // Remove background from bitmap
                            System.Drawing.Bitmap normalIcon;
                            using (System.Drawing.Image listImage =
                                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.ImageList.
                                        Images[index])
                            {
                                normalIcon = new System.Drawing.Bitmap(listImage);
                            }
                            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.ImageList.Images.RemoveAt(index);
                            // Pixels equal to IconManager.BackColor become transparent. The low
                            // and high keys are the same colour, so only that exact colour is
                            // removed.
                            System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
                            attributes.SetColorKey(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.BackColor,
                                                   Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.BackColor);
                            // The new bitmap has the same size as the list image, and the draw
                            // below copies it pixel for pixel, so only the background changes.
                            System.Drawing.Bitmap bitmap =
                                new System.Drawing.Bitmap(normalIcon.Width, normalIcon.Height);
                            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                            {
                                g.DrawImage(normalIcon, new System.Drawing.Rectangle(0, 0, normalIcon.Width, normalIcon.Height),
                                          0, 0, normalIcon.Width, normalIcon.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
                            }
                            normalIcon.Dispose();
                            attributes.Dispose();
                            return bitmap;
                        }
                        // Started modules leave the switch here and fall through to the base
                        // provider, which supplies the normal Category value.
                        break;
                    default: return _ColumnValueProviderBase.QueryCellValue(rowObject, columnFieldSettings, e);
                }
                // Reached only from the Category case for started modules. Every other path has
                // already returned.
                return _ColumnValueProviderBase.QueryCellValue(rowObject, columnFieldSettings, e);
            }

            ///<summary>
            /// This method is called when the column field is clicked.
            ///</summary>
            ///<param name="rowObject">The object of the clicked row.</param>
            ///<param name="columnFieldSettings">Settings of the clicked field.</param>
            ///<param name="e"></param>
            public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
            {
                _ColumnValueProviderBase.CellClick(rowObject, columnFieldSettings, e);
            }

            ///<summary>
            /// This method is called when the mouse moves over a cell.
            ///</summary>
            ///<param name="rowObject">The object of the row.</param>
            ///<param name="columnFieldSettings">Settings of the field.</param>
            ///<param name="e"></param>
            public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
            {
                _ColumnValueProviderBase.CellMouseMove(rowObject, columnFieldSettings, e);
            }

            ///<summary>
            /// This event handler is called when the mouse moves over the column.
            ///</summary>
            ///<param name="dataGridView">The DataGridView.</param>
            ///<param name="e"></param>
            public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
            {
                _ColumnValueProviderBase.MouseMove(dataGridView, e);
            }

            #endregion
        }

        private ExternalModuleController _Controller;

        /// <summary>
        /// The const representing the external modules ice objects hierarch entry.
        /// </summary>
        private const string _HierarchAttributeName = "External modules";

        /// <summary>
        /// The const representing the external modules connection string hierarch entry.
        /// </summary>
        private const string _ConnectionStringAttributeName = "Connection string";

        /// <summary>
        /// The const representing the external modules startup type hierarch entry.
        /// </summary>
        private const string _StartupTypeAttributeName = "Startup type";

        /// <summary>
        /// The const representing the external modules status hierarch entry.
        /// </summary>
        private const string _StatusAttributeName = "Status";

        /// <summary>
        /// These names identify the actions both in ActionInfos and in ActionPerform, so both
        /// places must use the same values.
        /// </summary>
        public static string ActionRestartName = "Restart";
        public static string ActionStartName = "Start";
        public static string ActionStopName = "Stop";
        public static string ActionReloadAllShemasName = "ReloadAllShemas";

        #region ObjectContainerInplaceForm
        ///<summary>
        ///The attribute pointing to the object container.
        ///</summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // With no object loaded there is no container attribute, so callers get null
                // instead of an exception.
                if (ObjectHolder == null)
                    return null;
                // The container attribute is the External modules container property of the
                // current object's category.
                return ObjectHolder.Category[Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema.
                    PropertyTags.ExternalModulesContainer];
            }
        }

        ///<summary>
        ///Deletion isn't allowed in the external modules category.
        ///</summary>
        public override bool DeleteAllowed
        {
            get
            {
                // Modules cannot be deleted from this page, whatever the selection.
                return false;
            }
        }

        /// <summary>
        /// Updates the actions buttons.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            // The custom buttons are refreshed before the base update runs, so the base sees their
            // current Enabled state.
            this._RefreshActions();
            base.UpdateActionsButtons();
        }

        void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
        {
            this._RefreshActions();
        }

        private void _RefreshActions()
        {
            IAction actionRestart = _FindActionByName(ExternalModulesPropertiesControl.ActionRestartName);
            IAction actionStart = _FindActionByName(ExternalModulesPropertiesControl.ActionStartName);
            IAction actionStop = _FindActionByName(ExternalModulesPropertiesControl.ActionStopName);

            ISelectionProvider selectionProvider = this.ObjectContainerView.Selection;
            DS.OID[] selection = _GetDataGridSelection(selectionProvider);
            // Start, Stop and Restart act on exactly one module, so they are disabled for an empty
            // selection and for a multi-selection.
            if (selection.Length > 1 || selection.Length == 0)
            {
                if (actionRestart != null) actionRestart.Enabled = false;
                if (actionStart != null) actionStart.Enabled = false;
                if (actionStop != null) actionStop.Enabled = false;
            }
            else
            {
                // The selected module is opened through the container's session to read its
                // current values. The using block releases the holder once the buttons are set.
                using (IObjectHolder objectHolder = ((ISessionHolder)(ObjectContainerView.ObjectContainer.ContainerAttribute)).Session.OpenObject(selection[0]))
                {
                    string connectionString = objectHolder[_ConnectionStringAttributeName].StringValue;

                    ExternalModuleInformation.StartupTypeEnum startupType = ModulePropertiesControl.GetEnumValue<ExternalModuleInformation.StartupTypeEnum>(
                        objectHolder[_StartupTypeAttributeName],
                        ExternalModuleInformation.StartupTypeEnum.Manual);
                    ExternalModuleInformation.StatusEnum status = ModulePropertiesControl.GetEnumValue<ExternalModuleInformation.StatusEnum>(
                        objectHolder[_StatusAttributeName],
                        ExternalModuleInformation.StatusEnum.Stopped);

                    // Which buttons are enabled depends on both the startup type and the status.
                    // ModulePropertiesControl decides each one.
                    if (actionStart != null) actionStart.Enabled = ModulePropertiesControl.CanStart(startupType, status);
                    if (actionStop != null) actionStop.Enabled = ModulePropertiesControl.CanStop(startupType, status);
                    if (actionRestart != null) actionRestart.Enabled = ModulePropertiesControl.CanRestart(startupType, status);
                }
            }
        }

        /// <summary>
        /// Collects the OIDs of all selected rows in grid order. An index of -1 from the provider
        /// ends the walk, and with no selection the result is an empty array, never null.
        /// </summary>
        private DS.OID[] _GetDataGridSelection(ISelectionProvider selectionProvider)
        {
            int index = selectionProvider.GetFirstSelectedIndex();
            if (index != -1)
            {
                List<DS.OID> selection = new List<DS.OID>();
                for (; index != -1; index = selectionProvider.GetNextSelectedIndex(index))
                {
                    selection.Add(selectionProvider.GetObjectOID(index));
                }
                return selection.ToArray();
            }
            return new DS.OID[0];
        }

        private void _StartModule()
        {
            try
            {
                // After the call, and whether it succeeded or failed, the buttons are recomputed
                // so that they follow the module's new status.
                _Controller.StartModule(this.SelectedService);
            }
            catch (Exception ex)
            {
                // The inner exception is the one shown to the user, under this page's caption. The
                // error does not propagate further.
                ExceptionForm.ShowException(ex.InnerException, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules.Resources.CAPTION);
            }
            _RefreshActions();
        }

        private void _StopModule()
        {
            try
            {
                _Controller.StopModule(this.SelectedService);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex.InnerException, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules.Resources.CAPTION);
            }
            _RefreshActions();
        }


        private void _RestartModule()
        {
            try
            {
                _Controller.RestartModule(this.SelectedService);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex.InnerException, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules.Resources.CAPTION);
            }
            _RefreshActions();
        }

        /// <summary>
        /// Returns the currently selected service.
        /// </summary>
        private DS.OID SelectedService
        {
            get
            {
                if (this.InvokeRequired)
                {
                    // The grid selection is read on the UI thread. A call from another thread is
                    // marshalled there and returns the same value.
                    return SynchronizeInvoker.Invoke(this, () => SelectedService);
                }
                // Only the first selected row is used. The buttons that lead here are enabled only
                // when exactly one row is selected.
                return this._GetDataGridSelection(this.ObjectContainerView.Selection)[0];
            }
        }

        /// <summary>
        /// This method is called when the view is activated.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // A new provider wraps the view's default provider each time the view is activated, so
            // only the three custom columns are overridden.
            this.ObjectContainerView.ColumnValueProvider = new ExternalModulesPropertiesControl.ColumnValueProvider(ObjectContainerView.DefaultColumnValueProvider, ObjectContainerView);
        }

        /// <summary>
        /// Initializes the actions buttons.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();

            // Appending references is hidden on this page, and the delete-references action is
            // explicitly made visible.
            IAction action = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.AppendReferences);
            if (action != null) action.Visible = false;
            IAction action1 = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.DeleteObjectsReferences);
            if (action1 != null) action1.Visible = true;
        }


        #endregion

        private IAction _FindActionByName(string name)
        {
            // Before the action manager exists, lookups return null. Every caller checks for null
            // before changing an action.
            if (this._ActionManager == null) return null;
            return _ActionManager.FindAction(name);
        }

        #region ICustomContextMenu Members

        /// <summary>
        /// Returns all the context menu commands.
        /// </summary>
        /// <param name="viewContext">Context of the view.</param>
        /// <param name="viewSite">The view site.</param>
        /// <param name="selectionContext">The selection context.</param>
        /// <param name="contextMenuItems">The resulting context menu commands.</param>
        /// <returns>True if this method is implemented.</returns>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            // No context menu commands are supplied here. Returning false reports that this method
            // is not implemented.
            contextMenuItems = null;
            return false;
        }

        /// <summary>
        /// This method is called when commands addin actions shall be updated.
        /// </summary>
        /// <param name="viewContext">Context of the view.</param>
        /// <param name="viewSite">The view site.</param>
        /// <param name="selectionContext">The selection context.</param>
        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
        }

        #endregion

        /// <summary>
        /// Gets the collection of actions this plugin will provide.
        /// </summary>
        /// <returns>Enumeration of the actions provided by this plugin.</returns>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actions = new List<IActionInfo>();
                // The standard container actions come first, followed by this page's four actions.
                actions.AddRange(ObjectContainerInplaceFormActions.ActionInfos);


                // Start-Button (Extern module start)
                ActionInfo _ActionStart = new ActionInfo(
                    ActionStartName,
                    Resources.StartText,
                    Resources.PROGRESS_START,
                    Resources.start,
                    0,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    0);
                // The final constructor argument runs 0 to 3 across Start, Stop, Restart and
                // Reload. The reload button also differs from the other three in its fifth
                // argument, 100 instead of 0.
                actions.Add(_ActionStart);
                // End of Start-Button

                // Stop-Button (Stops an external module)
                ActionInfo _ActionStop = new ActionInfo(
                    ActionStopName,
                    Resources.StopText,
                    Resources.PROGRESS_STOP,
                    Resources.stop,
                    0,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    1);
                actions.Add(_ActionStop);
                // End of Stop-Button

                // Restart-Button (Restarts an external module)
                ActionInfo _ActionRestart = new ActionInfo(
                    ActionRestartName,
                    Resources.RestartText,
                    Resources.PROGRESS_RESTART,
                    Resources.restart,
                    0,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    2);
                actions.Add(_ActionRestart);
                // End of restart button

                // Reaload schemas button (Reload all schemas)
                ActionInfo _ActionReloadAllShemas = new ActionInfo(
                    ActionReloadAllShemasName,
                    Resources.ReloadAllShemasText,
                    Resources.ReloadAllShemasText,
                    Resources.image_reloadAllSchemas,
                    100,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    3);
                // The reload action passes the same resource text for both of its first two text
                // arguments.
                actions.Add(_ActionReloadAllShemas);
                // End of reload schemas button

                return actions.ToArray();
            }
        }

        #region ReloadAllSchemas

        /// <summary>
        /// This method is called if the user wishes to reload all schemas on the server.
        /// </summary>
        private void _ReloadAllShemas_Perform()
        {
            // Nothing is deleted unless the user confirms with OK. Cancel leaves the server data
            // unchanged.
            if (MessageBox.Show(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules.Resources.ReloadShemasMessageText, 
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules.Resources.ReloadAllShemasText, 
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                // The wait cursor stays for the deletions and also while the restart notice is
                // open, because the notice is shown inside this block.
                using (new Dravodor.FUIS.SystemWaitCursor())
                {
                    // First, all schema groups under the schema dictionary are deleted.
                    DS.OID[] schemaGroups = ((ISessionHolder)(this.ObjectHolder)).Session.ObjectDataManager.
                        GetChildren(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaDictionary },
                                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.
                                        PropertyTags.SchemaGroupHierarchyTag },
                                    new DS.TableRestriction());

                    // The delete call is skipped when no schema groups are returned, whether the
                    // result is null or empty.
                    if (schemaGroups != null && schemaGroups.Length > 0)
                    {
                        ((ISessionHolder)(this.ObjectHolder)).Session.ObjectDataManager.DeleteObjects(schemaGroups);
                    }

                    // Then the Version property is removed from every external module.
                    DS.OID[] extModules = ((ISessionHolder)(this.ObjectHolder)).Session.ObjectDataManager.
                        GetChildren(Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema.Objects.ExternalModulesDictionary, Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema.PropertyTags.ExternalModulesContainer);
                    if (extModules != null && extModules.Length > 0)
                    {
                        // One tag list is needed per module: props[i] lists the properties to
                        // delete from extModules[i], so both arrays must stay the same length.
                        DS.TPropertyTag[][] props = new DS.TPropertyTag[extModules.Length][];
                        for (int i = 0; i < extModules.Length; i++)
                            props[i] = new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version };
                        
                        ((ISessionHolder)(this.ObjectHolder)).Session.ObjectDataManager.DeleteProperties(extModules, props); 
                    }

                    // The deletions do not reload anything by themselves. The user is told to
                    // restart the server, which rebuilds the schemas.
                    MessageBox.Show(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules.Resources.RestartServerText,
                                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules.Resources.ReloadAllShemasText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        #endregion

        #region ActionStop

        private void _ActionStop_Perform()
        {
            // The controller is made sure to exist before any module command runs. The same holds
            // for Stop and Restart.
            _ValidateController();
            _StopModule();
        }

        #endregion

        #region ActionStart

        private void _ActionStart_Perform()
        {
            _ValidateController();
            _StartModule();
        }

        #endregion

        #region ActionRestart

        private void _ActionRestart_Perform()
        {
            _ValidateController();
            _RestartModule();
        }

        #endregion

        private void _ValidateController()
        {
            // The controller is created once, on the first Start, Stop or Restart, and then
            // reused. It shares the session of the container attribute.
            if (_Controller == null)
            {
                _Controller = new ExternalModuleController(
                     ((ISessionHolder)(this.ObjectContainerView.ObjectContainer.ContainerAttribute)).Session);

                // The parent form and invoker are set only when the hosting context form is an
                // IWindowForm. Otherwise the controller keeps its own defaults.
                IWindowForm windowForm = this.ViewSite.ContextForm as IWindowForm;
                if (windowForm != null)
                {
                    _Controller.ParentForm = windowForm.Form;
                    _Controller.Invoker = windowForm.Form;
                }
            }
        }

        #region IActionClient Members

        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles the standard container actions first. The name checks below
            // only add this page's four actions.
            base.ActionPerform(actionUniqueName);
            // Action names are matched by string equality with the public static names. Changing
            // one of those names changes which action fires here.
            if (actionUniqueName == ExternalModulesPropertiesControl.ActionStartName)
            {
                this._ActionStart_Perform();
                return;
            }
            if (actionUniqueName == ExternalModulesPropertiesControl.ActionStopName)
            {
                this._ActionStop_Perform();
                return;
            }
            if (actionUniqueName == ExternalModulesPropertiesControl.ActionRestartName)
            {
                this._ActionRestart_Perform();
                return;
            }
            if (actionUniqueName == ExternalModulesPropertiesControl.ActionReloadAllShemasName)
            {
                this._ReloadAllShemas_Perform();
                return;
            }
        }

        #endregion
    }
}
