/*
 * Shows the typical text records held under the current object in a grid, filtered by a chosen
 * text group and a search string, with add, edit and delete offered through a context menu and
 * through the action manager. ActivateRoutine wires the controls, builds the grid columns, opens
 * the children container and starts a 250 ms timer. Changes to the group and typing in the search
 * box restart that timer. Its tick builds a restriction from the group and a case-insensitive
 * substring match on the text, then selects the first matching row. The selected group is saved as
 * a string through the component settings, selection is exposed as a single row, and Shutdown or
 * Dispose releases the container, stops the timer and disposes the menu.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using DS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts
{
    /// <summary>
    /// Keeps the control out of the designer's property browser and toolbox; it is created in code.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class RecordContainerInplaceForm
        : BasePropertiesControl
        , System.Configuration.IPersistComponentSettings
        , ISelectionProvider2
    {
        /// <summary>
        /// FormUniqueName returns this full type name; _ActionAdd_Perform finds the record editor
        /// by RecordInplaceForm's counterpart of this field.
        /// </summary>
        public static string UniqueName = typeof(RecordContainerInplaceForm).FullName;
		
		/// <summary>
		/// Persists the selected group as a string in SelectedTextListGroup, under the key held in
		/// SettingsKey.
		/// </summary>
		private Settings _Settings = new Settings();
        private bool _SaveSettings = true;

        /// <summary>
        /// Starts as Unspecified; while it stays empty or unspecified, _InternalLoadSettings may
        /// apply the saved group instead.
        /// </summary>
        private DS.OID _InitialTextGroupOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        /// <summary>
        /// The three menu items are created here in add, edit, delete order, but the menu is
        /// attached to the grid only in _InitializeControls.
        /// </summary>
        public RecordContainerInplaceForm()
        {
            InitializeComponent();

            // Called after InitializeComponent, once the designer-created controls are in place.
            FontApplier.ApplyFont(this);

            _ContextMenuStrip = new ContextMenuStrip();

            _ToolStripItemAddObject = _ContextMenuStrip.Items.Add(
                Resource.ActionAdd_Description, 
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Resources.image_Document_Add);
            _ToolStripItemAddObject.Click += this.toolStripItemAddObject_Click;

            _ToolStripItemOpenObject = _ContextMenuStrip.Items.Add(
                Resource.ActionEdit_Description,
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Resources.image_Document_Edit);
            _ToolStripItemOpenObject.Click += this.toolStripItemOpenObject_Click;

            _ToolStripItemDeleteObject = _ContextMenuStrip.Items.Add(
                Resource.ActionDelete_Description,
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Resources.image_Document_Delete);
            _ToolStripItemDeleteObject.Click += this.toolStripItemDeleteObject_Click;
        }

        private void toolStripItemAddObject_Click(object sender, EventArgs e)
        {
            _ActionAdd_Perform();
        }

        private void toolStripItemOpenObject_Click(object sender, EventArgs e)
        {
            _ActionEdit_Perform();
        }

        private void toolStripItemDeleteObject_Click(object sender, EventArgs e)
        {
            _ActionDelete_Perform();
        }

        /// <summary>
        /// Caption for the delete confirmation and for the exception dialogs shown by this form.
        /// </summary>
        protected override string MessageBoxCaption
        {
            get
            {
                return Resource.RecordContainerInplaceFormText;
            }
        }

        /// <summary>
        /// Removing a record goes through ActionDelete, which unlinks the selected child, so the
        /// standard object delete is hidden along with both save actions.
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                // do not allow to save record as it would cause exception
                return new string[] {
                    StandardActionNames.ActionSaveObject, 
                    StandardActionNames.ActionSaveObjectAndCloseForm,
                    StandardActionNames.ActionDeleteObject
                };
            }
        }

        /// <summary>
        /// Edit and delete are enabled only while the grid has a selected row;
        /// GetFirstSelectedIndex gives a negative value when none is selected. Either action may be
        /// missing, in which case it is skipped.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            var actionDelete = _FindActionByName(ActionNames.ActionDelete);
            if (actionDelete != null)
            {
                actionDelete.Enabled = _RecordsContainerControl.Selection.GetFirstSelectedIndex() >= 0;
            }

            var actionEdit = _FindActionByName(ActionNames.ActionEdit);
            if (actionEdit != null)
            {
                actionEdit.Enabled = _RecordsContainerControl.Selection.GetFirstSelectedIndex() >= 0;
            }

        }

        /// <summary>
        /// Returns null when no action manager is attached, so callers must check the result before
        /// using it.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (this._ActionManager == null)
            {
                return null;
            }

            return this._ActionManager.FindAction(name);
        }

        /// <summary>
        /// Removes the selected record from the holder's TextRecordsHierarchy rather than deleting
        /// the record object itself, and only after the user confirms.
        /// </summary>
        private void _ActionDelete_Perform()
        {
            int firstSelectedIndex = _RecordsContainerControl.Selection.GetFirstSelectedIndex();
            if (firstSelectedIndex < 0)
            {
                return;
            }

            // Any answer other than Yes, including closing the dialog, leaves the record in place.
            if (MessageBox.Show(
                    Resource.DoYouWantToRemoveRecord, 
                    MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                ObjectHolder.Session.ObjectDataManager.RemoveChild(
                    ObjectHolder.Id,
                    TextDictionary.Attributes.TextRecordsHierarchy.Tag,
                    _RecordsContainerControl.Selection.GetObjectOID(firstSelectedIndex));

                // Reload runs only after a successful removal, so the grid drops the unlinked row.
                // If the removal fails, the grid is left as it was.
                _RecordsContainerControl.Reload();
            }
            catch (AccessDenied ex)
            {
                // this exception is handled separate because it required special message
                AccessDeniedForm.ShowForm(this, ObjectHolder.Session, ex);
            }
            catch (Exception ex)
            {
                // The AccessDenied catch has to stay before this one; C# rejects a more specific
                // catch placed after Exception.
                ExceptionForm.ShowException(ex, MessageBoxCaption);
            }
        }

        /// <summary>
        /// With no selection this does nothing. Otherwise it opens the selected record's form
        /// through the "Typical texts" attribute, with this control as owner.
        /// </summary>
        private void _ActionEdit_Perform()
        {
            int firstSelectedIndex = _RecordsContainerControl.Selection.GetFirstSelectedIndex();
            if (firstSelectedIndex < 0)
            {
                return;
            }

            FormManager.OpenForm(
                ObjectHolder,
                ObjectHolder.Category["Typical texts"],
                _RecordsContainerControl.Selection.GetObjectOID(firstSelectedIndex),
                this);
        }

        /// <summary>
        /// Creates a new-record form for the contained category of "Typical texts". The form and
        /// the new object holder are both disposed when the modal dialog closes.
        /// </summary>
        private void _ActionAdd_Perform()
        {
            IAttributeDescriptionHolder recordsAttribute = ObjectHolder.Category["Typical texts"];
            using (IWindowForm form = FormManager.CreateNewForm(
                ObjectHolder,
                recordsAttribute, recordsAttribute.ContainedCategory,
                this, false,
                out IObjectHolder objectHolder))
            {

                // A null form means there is nothing to show, so the modal step is skipped.
                if (form == null)
                {
                    return;
                }

                using (objectHolder)
                {
                    // When a group is chosen, the new record's editor is seeded with that group,
                    // so the record starts in the group currently being viewed.
                    if (_ComboBoxTextGroup.Value != null)
                    {
                        if (form is IDefaultWindowForm defaultWindowForm)
                        {
                            // Only the first RecordInplaceForm found in the window is seeded.
                            var collection = defaultWindowForm.InplaceFormCollectionContainer.FindFormView(RecordInplaceForm.UniqueName);
                            if (collection != null && collection.Length > 0)
                            {
                                (collection[0].InplaceForm as RecordInplaceForm).InitialTextGroupOID = (OID)_ComboBoxTextGroup.Value;
                            }
                        }
                    }

                    form.ShowModal();
                }

            }
        }

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// The timer starts after the controls are set up, so its first tick applies the initial
        /// group and search restriction to the grid.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _InitializeControls();
            _Timer.Start();
        }

        private void _InitializeControls()
        {
            // Asks for the single Text category description and takes element 0; the group, column
            // and shortcut attributes are read from it.
            ICategoryDescriptionHolder category =
                ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Category.OID })[0];

            _ComboBoxTextGroup.Attribute = category["Typical text group"];
            _ComboBoxTextGroup.OnValueChanged += _ComboBoxTextGroup_OnValueChanged;
            _ComboBoxTextGroup.UnresolvedTextInputted += _ComboBoxTextGroup_UnresolvedTextInputted;
            // The preset group is applied only if it is set and the object still exists; otherwise
            // the combo keeps its current value.
            if (!InitialTextGroupOID.IsEmptyOrUnspecified() &&
                ObjectHolder.Session.ObjectDataManager.GetExistance(InitialTextGroupOID))
            {
                _ComboBoxTextGroup.Value = InitialTextGroupOID;
            }

            _TextBoxSearch.TextChanged += _TextBoxSearch_TextChanged;

            // Single selection is what lets GetSelectedRowCount, GetNextSelectedIndex and
            // AreAllSelected report at most one row.
            _RecordsContainerControl.DataGridView.MultiSelect = false;

            _RecordsContainerControl.SelectedObjectsChoosed += Selection_SelectedObjectsChoosed;
            _RecordsContainerControl.SelectionChanged += _RecordsContainerControl_SelectionChanged;

            _RecordsContainerControl.ContextMenuStrip = _ContextMenuStrip;
            _ContextMenuStrip.Opening += _ContextMenuStrip_Opening;

            // The columns are rebuilt in this order: Category, a narrow Replace shortcut column
            // sized to its header, and Display name filling the remaining width.
            _RecordsContainerControl.Columns.Clear();
            _RecordsContainerControl.Columns.Add(category["Category"]);

            IDataGridViewFieldSettings fieldSettings = _RecordsContainerControl.Columns.Add(
                category["Replace shortcut"]);

            fieldSettings.DataGridViewColumn.FillWeight = 10f;
            fieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;

            fieldSettings = _RecordsContainerControl.Columns.Add(category["Display name"]);
            fieldSettings.DataGridViewColumn.FillWeight = 70f;
            fieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // This form owns the children container; _ReleaseAll detaches it from the grid and
            // disposes it.
            _RecordsContainer = ObjectHolder["Typical texts"].OpenChildrenObjectsContainer();
            this._RecordsContainerControl.ObjectContainer = _RecordsContainer;
        }

        /// <summary>
        /// Add is always offered. Open and delete are greyed out when the grid reports index -1,
        /// meaning no row is selected.
        /// </summary>
        private void _ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _ToolStripItemAddObject.Enabled = true;
            _ToolStripItemOpenObject.Enabled = true;
            _ToolStripItemDeleteObject.Enabled = true;

            if (_RecordsContainerControl.Selection.GetFirstSelectedIndex() == -1)
            {
                _ToolStripItemOpenObject.Enabled = false;
                _ToolStripItemDeleteObject.Enabled = false;
            }
        }

        private void _RecordsContainerControl_SelectionChanged(object sender, EventArgs e)
        {
            UpdateActionsButtons();
        }

        /// <summary>
        /// While the search box has focus, Down always moves focus to the grid and forwards the key
        /// there. Return does so only when a row is selected; otherwise Return falls through to the
        /// base handling. Returning true marks the key as handled, so the search box does not also
        /// process it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Down || keyData == Keys.Return)
            {
                if (_TextBoxSearch.Focused)
                {
                    if (keyData == Keys.Down ||
                        (keyData == Keys.Return && _RecordsContainerControl.Selection.GetFirstSelectedIndex() >= 0)
                        )
                    {
                        _RecordsContainerControl.Focus();
                        _RecordsContainerControl.PreProcessMessage(ref msg);
                        return true;
                    }
                }
            }


            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The same CancelEventArgs is passed on, so a listener that sets Cancel is seen by the
        /// grid that raised the event.
        /// </summary>
        private void Selection_SelectedObjectsChoosed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.OnSelectedObjectsChoosed(e);
        }

        // Search 
        private void _TextBoxSearch_TextChanged(object sender, EventArgs e)
        {
            _Timer.Stop();
            _Timer.Start();
        }

        /// <summary>
        /// Text in the group combo that matches no group is handed to the helper, which creates a
        /// new record group from it.
        /// </summary>
        private void _ComboBoxTextGroup_UnresolvedTextInputted(object sender, System.ComponentModel.CancelEventArgs e)
        {
            RecordGruopCreateHelper.CreateNewRecordGroup(ObjectHolder.Session, _ComboBoxTextGroup, FormText);
        }

        private void _ComboBoxTextGroup_OnValueChanged(object sender, EventArgs e)
        {
            _RestrictRecordsContainer();
        }


        /// <summary>
        /// Returns false with an empty restriction when no group is chosen. Otherwise it returns a
        /// single property restriction requiring the Group attribute to equal the chosen OID.
        /// </summary>
        private bool _MakeTextGroupRectrict(out TableRestriction restriction)
        {
            restriction = new TableRestriction();

            if (_ComboBoxTextGroup.Value == null)
            {
                return false;
            }


            restriction = new TableRestriction();
            restriction.RestrictionType = DS.resProperty.ConstVal;
            // A resProperty restriction carries its PropertyRestriction as the only element of
            // this object array.
            restriction.Restriction = new object[1];
            var propertyRestriction = new PropertyRestriction();
            propertyRestriction.PropertyTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.Group.Tag;
            propertyRestriction.relop = (byte)DS.relopEQ.ConstVal;
            propertyRestriction.PropertyValue.PropertyTag = propertyRestriction.PropertyTag;
            propertyRestriction.PropertyValue.Value = new PropertyValue();
            propertyRestriction.PropertyValue.Value.SetoidVal((OID)_ComboBoxTextGroup.Value);
            ((object[])(restriction.Restriction))[0] = propertyRestriction;

            return true;
        }


        /// <summary>
        /// A chosen group is applied at once, as the group condition alone and without restarting
        /// the timer, so the search text is not part of this restriction.
        /// </summary>
        private void _RestrictRecordsContainer()
        {
            // With no group chosen, the timer is restarted; its tick lifts the group restriction.
            if (_MakeTextGroupRectrict(out TableRestriction restriction))
            {
                _RecordsContainerControl.RestrictObjectContainer(restriction);
            }
            else
            {
                _Timer.Stop();
                _Timer.Start();
            }
        }

        // Settings

        private void _InternalLoadSettings()
        {
            try
            {
                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(InitialTextGroupOID))
                {
                    DS.OID selectedNode = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(
                        _Settings.SelectedTextListGroup);

                    if (ObjectHolder.Session.ObjectDataManager.GetExistance(selectedNode))
                    {
                        _ComboBoxTextGroup.Value = selectedNode;
                    }
                }

            }
            catch
            {
                _ComboBoxTextGroup.SetSelectionOnFirstItem();
            }
        }

        /// <summary>
        /// The settings are reloaded from the store before they are applied to the combo.
        /// </summary>
        public void LoadComponentSettings()
        {
            _Settings.Reload();
            _InternalLoadSettings();
        }

        /// <summary>
        /// After the reset, the default value of SelectedTextListGroup is applied the same way as a
        /// loaded one.
        /// </summary>
        public void ResetComponentSettings()
        {
            _Settings.Reset();
            _InternalLoadSettings();
        }

        /// <summary>
        /// Stores the chosen group OID as a string, or String.Empty when no group is chosen, then
        /// writes the settings.
        /// </summary>
        public void SaveComponentSettings()
        {
            if (_ComboBoxTextGroup.Value != null)
            {
                _Settings.SelectedTextListGroup = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(
                    (DS.OID)_ComboBoxTextGroup.Value);
            }
            else
            {
                _Settings.SelectedTextListGroup = String.Empty;
            }
            _Settings.Save();
        }

        public bool SaveSettings
        {
            get
            {
                return _SaveSettings;
            }
            set
            {
                _SaveSettings = value;
            }
        }

        /// <summary>
        /// Delegates to _Settings, which decides under which key the group is stored.
        /// </summary>
        public string SettingsKey
        {
            get
            {
                return _Settings.SettingsKey;
            }
            set
            {
                _Settings.SettingsKey = value;
            }
        }
        
        /// <summary>
        /// Stopping first makes each burst of changes produce a single tick. The group restriction,
        /// or null when no group is chosen, is applied first. Without search text the method stops
        /// there. With text, an AND restriction replaces it. For example, group G with search "hel"
        /// gives [content, group]; with no group the array holds only the content condition.
        /// </summary>
        private void _Timer_Tick(object sender, EventArgs e)
        {
            _Timer.Stop();

            TableRestriction? tableRestriction;
            if (_MakeTextGroupRectrict(out TableRestriction restriction))
            {
                tableRestriction = restriction;
            }
            else
            {
                tableRestriction = null;
            }


            _RecordsContainerControl.RestrictObjectContainer(tableRestriction);


            String contentFilter = _TextBoxSearch.Text;

            if (string.IsNullOrEmpty(contentFilter))
            {
                return;
            }

            // text search is performed only on text itself, but not on "typical text init" field
            TableRestriction newTableRestriction = new TableRestriction();
            newTableRestriction.RestrictionType = DS.resAND.ConstVal;
            // The array size follows the same choice: 2 elements with a group, 1 without.
            newTableRestriction.Restriction = new object[tableRestriction.HasValue ? 2 : 1];

            ContentRestriction contentRestriction = new ContentRestriction();
            // Matches the search text anywhere in the record text, ignoring case.
            contentRestriction.FuzzyLevel = DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal;
            contentRestriction.PropertyTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.Text.Tag;
            contentRestriction.PropertyValue.PropertyTag = contentRestriction.PropertyTag;
            contentRestriction.PropertyValue.Value.SetstrVal(contentFilter);


            ((object[])newTableRestriction.Restriction)[0] = contentRestriction;
            if (tableRestriction.HasValue)
            {
                ((object[])newTableRestriction.Restriction)[1] = restriction;
            }


            _RecordsContainerControl.RestrictObjectContainer(newTableRestriction);

            // Selects the first row returned under the combined restriction, so Return in the
            // search box (ProcessCmdKey) finds a selected row to move to.
            var rows = _RecordsContainerControl.ObjectContainer.QueryObjects(1, true);
            if ((rows != null) && (rows.Length > 0) && (rows[0] != null))
            {
                IObjectHolder objectHolder = rows[0];
                _RecordsContainerControl.Selection.SetSelection(new OID[] { objectHolder.Id });
            }
        }

        /// <summary>
        /// Initial text group OID
        /// </summary>
        public OID InitialTextGroupOID
        {
            get
            {
                return _InitialTextGroupOID;
            }
            set
            {
                _InitialTextGroupOID = value;
            }
        }

        public SelectionModeEnum SelectionMode
        {
            get
            {
                return _SelectionMode;
            }
            set
            {
                _SelectionMode = value;
            }
        }

        public TableRestriction? ContentsRestriction
        {
            get
            {
                return _ContentsRestriction;
            }
            set
            {
                _ContentsRestriction = value;
            }
        }

        /// <summary>
        /// Always false, since the grid allows only one selected row.
        /// </summary>
        public bool AreAllSelected { get { return false; } }

        public int GetFirstSelectedIndex()
        {
            return _RecordsContainerControl.Selection.GetFirstSelectedIndex();
        }

        /// <summary>
        /// Reports at most a single selected row, in line with the grid's single-selection mode.
        /// </summary>
        public int GetSelectedRowCount()
        {
            // Returns 1 when the grid has a selected row and 0 otherwise.
            return GetFirstSelectedIndex() >= 0 ? 1 : 0;
        }

        /// <summary>
        /// Always -1: with single selection there is no row after the first, so iteration that
        /// starts from GetFirstSelectedIndex ends after one row.
        /// </summary>
        public int GetNextSelectedIndex(int startIndex)
        {
            return -1;
        }

        /// <summary>
        /// Expects an index as returned by GetFirstSelectedIndex and resolves it through the grid's
        /// selection.
        /// </summary>
        public OID GetObjectOID(int selectedIndex)
        {
            return _RecordsContainerControl.Selection.GetObjectOID(selectedIndex);
        }

        public void SetSelection(OID[] objectOIDs)
        {
            _RecordsContainerControl.Selection.SetSelection(objectOIDs);
        }

        public void ResetSelection()
        {
            _RecordsContainerControl.Selection.ResetSelection();
        }

        public event System.ComponentModel.CancelEventHandler SelectedObjectsChoosed;

        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        protected virtual void OnSelectedObjectsChoosed(System.ComponentModel.CancelEventArgs e)
        {
            if (SelectedObjectsChoosed != null)
            {
                SelectedObjectsChoosed(this, e);
            }
        }





        #region Dispose

        /// <summary>
        /// When disposing, the container, the timer and the menu are released first, then the
        /// designer components, then the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ReleaseAll();

                // Nulling the menu after disposing it lets a Dispose that follows Shutdown skip
                // the menu.
                if (_ContextMenuStrip != null)
                {
                    _ContextMenuStrip.Dispose();
                    _ContextMenuStrip = null;
                }

                // components cleanup
                // When we have our own components        
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // base dispose all other components
            base.Dispose(disposing);

        }

        /// <summary>
        /// The context menu is disposed and its reference dropped after release, so the menu is not reused once this
        /// form has been shut down.
        /// </summary>
        public override void Shutdown()
        {
            // Performs the same release as Dispose, so a shut-down form no longer holds its
            // container or a running timer.
            base.Shutdown();

            _ReleaseAll();

            if (_ContextMenuStrip != null)
            {
                _ContextMenuStrip.Dispose();
                _ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// The grid is detached before the container is disposed, so it does not keep a disposed
        /// container. The timer is stopped so a pending tick cannot restrict the released
        /// container.
        /// </summary>
        private void _ReleaseAll()
        {
            this._RecordsContainerControl.ObjectContainer = null;
            Disposable.TryDisposeAndClear(ref _RecordsContainer);
            _Timer.Stop();
        }
        #endregion
        #region Action processing


        /// <summary>
        /// The base class handles every action first. Add, edit and delete are then also run here,
        /// and any other name is left to the base alone.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionNames.ActionAdd)
            {
                _ActionAdd_Perform();
                return;
            }
            if (actionUniqueName == ActionNames.ActionEdit)
            {
                _ActionEdit_Perform();
                return;
            }
            if (actionUniqueName == ActionNames.ActionDelete)
            {
                _ActionDelete_Perform();
                return;
            }
        }

        #endregion
		
		
        /// <summary>
        /// Designer setup. The timer belongs to components and is disposed with them. The search
        /// label, search box, group label and group combo fill columns 0 to 3 of the layout table's
        /// first row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordContainerInplaceForm));
            this._ComboBoxTextGroup = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._LabelTextListGroup = new System.Windows.Forms.Label();
            this._RecordsContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._LabelSearch = new System.Windows.Forms.Label();
            this._TextBoxSearch = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._Timer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ComboBoxTextGroup
            // 
            resources.ApplyResources(this._ComboBoxTextGroup, "_ComboBoxTextGroup");
            this._ComboBoxTextGroup.Autocomplete = false;
            this._ComboBoxTextGroup.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_ComboBoxTextGroup.ButtonImageEdit")));
            this._ComboBoxTextGroup.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_ComboBoxTextGroup.ButtonImageOpen")));
            this._ComboBoxTextGroup.ContentsRestriction = null;
            this._ComboBoxTextGroup.DisableAutoselect = false;
            this._ComboBoxTextGroup.DisplayAttributeTag = null;
            this._ComboBoxTextGroup.FormManager = null;
            this._ComboBoxTextGroup.Name = "_ComboBoxTextGroup";
            this._ComboBoxTextGroup.ReadOnly = false;
            this._ComboBoxTextGroup.RecursiveDictionaryQuery = false;
            this._ComboBoxTextGroup.SelectButtonOnly = false;
            this._ComboBoxTextGroup.SelectIfContentMatched = false;
            this._ComboBoxTextGroup.UseObjectModelForm = false;
            // 
            // _LabelTextListGroup
            // 
            resources.ApplyResources(this._LabelTextListGroup, "_LabelTextListGroup");
            this._LabelTextListGroup.Name = "_LabelTextListGroup";
            // 
            // _RecordsContainerControl
            // 
            resources.ApplyResources(this._RecordsContainerControl, "_RecordsContainerControl");
            this._RecordsContainerControl.IsHorizontalSplitterMoved = false;
            this._RecordsContainerControl.IsVerticalSplitterMoved = false;
            this._RecordsContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_RecordsContainerControl.LinkedDocumentParentOID")));
            this._RecordsContainerControl.Name = "_RecordsContainerControl";
            this._RecordsContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._RecordsContainerControl.SaveSettings = false;
            this._RecordsContainerControl.ShowLinkedDocument = false;
            this._RecordsContainerControl.ViewSite = null;
            // 
            // _LabelSearch
            // 
            resources.ApplyResources(this._LabelSearch, "_LabelSearch");
            this._LabelSearch.Name = "_LabelSearch";
            // 
            // _TextBoxSearch
            // 
            resources.ApplyResources(this._TextBoxSearch, "_TextBoxSearch");
            this._TextBoxSearch.Name = "_TextBoxSearch";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Name = "label1";
            // 
            // _Timer
            // 
            this._Timer.Interval = 250;
            this._Timer.Tick += new System.EventHandler(this._Timer_Tick);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._LabelSearch, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._TextBoxSearch, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._LabelTextListGroup, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._ComboBoxTextGroup, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // RecordContainerInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._RecordsContainerControl);
            this.Name = "RecordContainerInplaceForm";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }



        #region Declaration of variables of forms and components a other variables

        /// <summary>
        /// Opened in _InitializeControls and released in _ReleaseAll.
        /// </summary>
        private IObjectContainer _RecordsContainer;

        /// <summary>
        /// Owned by this form, attached to the grid, and disposed in Dispose or Shutdown.
        /// </summary>
        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripItem _ToolStripItemAddObject;
        private ToolStripItem _ToolStripItemOpenObject;
        private ToolStripItem _ToolStripItemDeleteObject;

        /// <summary>
        /// Mode of selection, which is allowed
        /// </summary>
        private SelectionModeEnum _SelectionMode;

        /// <summary>
        /// Additional restriction of container content
        /// </summary>
        private TableRestriction? _ContentsRestriction;

        #endregion

        #region Declaration of variables - Controls of form
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ComboBoxTextGroup;
        private System.Windows.Forms.Label _LabelTextListGroup;
        private ObjectContainerControl _RecordsContainerControl;
        private System.Windows.Forms.Label _LabelSearch;
        private System.Windows.Forms.TextBox _TextBoxSearch;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Debounce timer with a 250 ms interval; _Timer_Tick stops it, so each start yields at
        /// most one tick.
        /// </summary>
        private System.Windows.Forms.Timer _Timer;

        #endregion


        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components;
    }
}
