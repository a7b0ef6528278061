/*
 * Shows a dialog for choosing task objects in a grid and entering report fields for each chosen
 * task. Once the form is shown, it finds the task category, adds seven fixed columns and installs
 * itself as the grid's value provider and style formatter. Most provider calls are passed on to
 * the grid's default provider. Ticking a row, either by clicking column 0 or by pressing Space,
 * adds the row's OID to _SelectedItems and creates an empty edit map for it in _ModifiedProps.
 * Edits to columns 3 and 4 are stored in that map rather than in the object.
 * SelectedObjectsWithProperties returns these maps, and the OK button is enabled only while at
 * least one row is selected.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.DataGridUI;
using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using System.ComponentModel;
using System.Resources;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.CloseTasksExtension
{
    public class CloseTasksDialog : Form, IColumnValueProvider, IStyleFormatter
    {
        private readonly IObjectContainer _Container;
        private readonly IJalmeZoSession _Session;
        private ICategoryDescriptionHolder taskCategory;

        /// <summary>
        /// Keys are the selected task OIDs; each value maps a property tag to the value parsed from
        /// column 3 or 4.
        /// </summary>
        public Dictionary<OID, Dictionary<TPropertyTag, object>> SelectedObjectsWithProperties
        {
            get { return this._ModifiedProps; }
        }

        /// <summary>
        /// Works as a set of selected OIDs, compared with the OID equality comparer; the stored
        /// values are always null.
        /// </summary>
        internal Dictionary<OID, object> _SelectedItems =
            new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

        internal Dictionary<OID, Dictionary<TPropertyTag, object>> _ModifiedProps =
            new Dictionary<OID, Dictionary<TPropertyTag, object>>();

        public CloseTasksDialog(IJalmeZoSession s, IObjectContainer c)
        {
            InitializeComponent();

            // The size comes from saved settings and is written back when the form closes.
            Size = CloseTaskFormSettings.Default.Size;

            FontApplier.ApplyFont(this);

            this._Container = c;
            this._Session = s;
            // The grid's original provider is captured here before Shown replaces it with this
            // dialog, so delegated calls reach the default behaviour rather than this dialog.
            this._ColumnValueProviderBase = this._ObjectContainer.DefaultColumnValueProvider;
            _ModifiedProps = new Dictionary<OID, Dictionary<TPropertyTag, object>>();
            // OK is disabled until SelectItem records at least one selected row.
            this._OKButton.Enabled = false;
            this._ObjectContainer.DataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // While a cell is being edited, Escape is not processed as a dialog key here, so it
            // does not reach the form's own dialog-key handling.
            if (this._ObjectContainer.DataGridView.IsCurrentCellInEditMode && keyData == Keys.Escape)
                return false;
            return base.ProcessDialogKey(keyData);
        }

        private void CloseTasksForm_Shown(object sender, EventArgs e)
        {
            // Attributes already fetched on the source container are cleared before the new
            // columns are added.
            _Container.FetchedAttributes.Clear();

            ICategoryDescriptionHolder[] categories = _Session.CategoriesManager.FindCategories
                (new string[] { "Dravodor.Document.CA.Task" });

            // Unless exactly one non-null category is found, the method returns with no columns
            // added and the container unbound.
            if (categories == null || categories.Length != 1 || categories[0] == null)
            {
                return;
            }

            this.taskCategory = categories[0];

            IDataGridViewFieldSettings field;

            // The column indexes used throughout the class follow this order: 0 check box, 1
            // category icon, 2 executor, 3 report date, 4 executor report, 5 document content, 6
            // finish deadline.
            field = this._ObjectContainer.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;

            this._ObjectContainer.Columns.Add(
                this.taskCategory[PropertyTags.ObjectCategoryOID],
                typeof(DataGridViewImageColumn));
            field = this._ObjectContainer.Columns.Add(this.taskCategory[ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR]);
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            field = this._ObjectContainer.Columns.Add(
                this.taskCategory[ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE],
                typeof(DataGridViewDateTimeColumn));
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            field = this._ObjectContainer.Columns.Add(
                this.taskCategory[ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT]);
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            this._ObjectContainer.Columns.Add(
                this.taskCategory[ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT]);
            field = this._ObjectContainer.Columns.Add(
                this.taskCategory[ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE]);
            field.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;

            this._ObjectContainer.StyleFormatter = this;
            this._ObjectContainer.ColumnValueProvider = this;

            this._ObjectContainer.Columns[0].Resizable = false;
            this._ObjectContainer.Columns[1].DataGridViewColumn.Width = 24;
            this._ObjectContainer.Columns[1].Resizable = false;

            // Only the report date and report text columns are made editable; CellBeginEdit
            // cancels edits in every other column.
            this._ObjectContainer.Columns[3].DataGridViewColumn.ReadOnly = false;
            this._ObjectContainer.Columns[4].DataGridViewColumn.ReadOnly = false;

            this._ObjectContainer.DataGridView.KeyDown += new KeyEventHandler(DataGridView_KeyDown);
            this._ObjectContainer.DataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this._ObjectContainer.DataGridView.MultiSelect = false;
            this._ObjectContainer.RestrictObjectContainer(_Container.Restriction);
            // The container is assigned last, after the restriction, provider and formatter are in
            // place.
            this._ObjectContainer.ObjectContainer = this._Container;

            this._ObjectContainer.DataGridView.DataError += DataGridView_DataError;
        }

        private void DataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Bad input in a cell does not raise an exception; the edit is cancelled and the
            // previous value stays.
            e.ThrowException = false;
            this._ObjectContainer.DataGridView.CancelEdit();
        }

        void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            var selection = this._ObjectContainer.Selection;

            switch (e.KeyCode)
            {
                case Keys.Delete:
                    // Clears the stored edit for the current cell in an editable column, so the
                    // cell again shows the value from the base provider.
                    if (!this._ObjectContainer.DataGridView.IsCurrentCellInEditMode
                        && !this._ObjectContainer.DataGridView.CurrentCell.ReadOnly)
                    {
                        OID tmpOID = selection.GetObjectOID(this._ObjectContainer.DataGridView.CurrentRow.Index);
                        TPropertyTag tmpPropertyTag =
                            this._ObjectContainer.Columns[this._ObjectContainer.DataGridView.CurrentCell.ColumnIndex].
                            Attribute.Tag;
                        ClearStoredCellValue(tmpOID, tmpPropertyTag);
                        this._ObjectContainer.DataGridView.InvalidateCell
                            (this._ObjectContainer.DataGridView.CurrentCell);
                    }
                    break;
                case Keys.Space:
                    // Every selected grid row is toggled in turn; an index below zero ends the
                    // walk.
                    int t = selection.GetFirstSelectedIndex();
                    if (t >= 0)
                    {
                        int idx = t;
                        do
                        {
                            SelectItem(selection.GetObjectOID(idx));
                            idx = selection.GetNextSelectedIndex(idx);
                        } while (idx >= 0);                        
                        this._ObjectContainer.DataGridView.Invalidate();
                    }
                    break;
                case Keys.Return:
                    // Enter starts editing only in a non-read-only cell that is not already being
                    // edited.
                    if (!this._ObjectContainer.DataGridView.IsCurrentCellInEditMode
                        && !this._ObjectContainer.DataGridView.CurrentCell.ReadOnly)
                        this._ObjectContainer.DataGridView.BeginEdit(false);
                    break;
            }
        }

        void CloseTasksForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseTaskFormSettings.Default.Size = Size;
            CloseTaskFormSettings.Default.Save();
        }

        public void ClearStoredCellValue(OID rowObjectId, TPropertyTag tag)
        {
            Dictionary<TPropertyTag, object> props = null;
            // A row with no edit map is not selected, so there is nothing to clear.
            if (!_ModifiedProps.TryGetValue(rowObjectId, out props)) return;

            props.Remove(tag);
        }

        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            _ColumnValueProviderBase.EditingControlShowing(e);
        }

        public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
            _ColumnValueProviderBase.CacheData(firstRow, lastRow, cachedObjects);
        }

        public void CellContentClick
            (IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            // A click on the check box column toggles the row's selection and repaints that row.
            if (e.ColumnIndex == 0)
            {
                SelectItem(rowObject.Id);
                columnFieldSettings.DataGridViewColumn.DataGridView.InvalidateRow(e.RowIndex);
            }
        }

        public void CellContentDoubleClick
            (IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
        }

        public void CellValueCommited(
            IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            _ColumnValueProviderBase.CellValueCommited(rowObject, columnFieldSettings, e);
        }

        public void CellEndEdit
            (IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _ColumnValueProviderBase.CellEndEdit(rowObject, columnFieldSettings, e);
        }

        public void CellBeginEdit(
            IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                // The check box and icon columns never enter edit mode; the cell value is reset to
                // false.
                case 0:
                case 1:
                    e.Cancel = true;
                    columnFieldSettings.DataGridViewColumn.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = false;
                    break;
                case 3:
                case 4:
                    e.Cancel = false;
                    // Editing a report column on an unselected row selects that row first, which
                    // creates its edit map; the edit still proceeds.
                    if (!_SelectedItems.ContainsKey(rowObject.Id))
                    {
                        SelectItem(rowObject.Id);

                        return;
                    }
                    break;
                default:
                    e.Cancel = true;
                    break;
            }
        }

        public object QueryCellValue
            (IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                case 0:
                    // Column 0 shows whether the row is selected.
                    return _SelectedItems.ContainsKey(rowObject.Id);
                case 3:
                case 4:
                    // A stored edit is shown only for a selected row that has a value for this
                    // column. In every other case the base provider supplies the value.
                    if (_SelectedItems.ContainsKey(rowObject.Id))
                    {
                        Dictionary<TPropertyTag, object> tmp = null;
                        if (_ModifiedProps.TryGetValue(rowObject.Id, out tmp))
                        {
                            object tmpProp = null;
                            if (tmp.TryGetValue(columnFieldSettings.Attribute.Tag, out tmpProp)) return tmpProp;
                        }
                    }
                    break;
            }

            return _ColumnValueProviderBase.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        public void CellParsing
            (IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
            // Any earlier error shown on the error label is cleared before the new value is
            // handled.
            _ErrorProvider.SetError(_ErrorLabel, string.Empty);
            _ErrorLabel.Visible = false;

            e.ParsingApplied = true;

            IAttributeDescriptionHolder attribute = columnFieldSettings.Attribute;

            // SelectItem creates a row's edit map together with its selection entry, so the
            // indexer finds a map for every selected row. Values parsed on unselected rows are not
            // stored.
            if (attribute != null && this._SelectedItems.ContainsKey(rowObject.Id))
            {
                this._ModifiedProps[rowObject.Id][attribute.Tag] = e.Value;
            }
            _ObjectContainer.DataGridView.InvalidateRow(e.RowIndex);
        }

        internal void SelectItem(OID selectionOID)
        {
            // Определяем, выбрали или сняли выделение
            if (!this._SelectedItems.Remove(selectionOID))
            {
                this._SelectedItems[selectionOID] = null;
                this._ModifiedProps[selectionOID] = new Dictionary<TPropertyTag, object>();
            }
            else
            {
                this._ModifiedProps.Remove(selectionOID);
            }

            this._OKButton.Enabled = this._SelectedItems.Count > 0;
        }

        public void CellClick
            (IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
        }

        public void CellMouseMove
            (IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
        {
        }

        void IColumnValueProvider.MouseMove(DataGridView dataGridView, MouseEventArgs e)
        {
        }

        public void ApplyRowStyle(IObjectHolder rowObject, DataGridViewRow row, int rowIndex)
        {
            ((IStyleFormatter)_ObjectContainer.DefaultStyleFormatter).ApplyRowStyle(rowObject, row, rowIndex);
        }

        public void ApplyCellStyle(
            IObjectHolder rowObject, DataGridViewCellStyle dataGridViewCellStyle,
            IDataGridViewFieldSettings columnFieldSettings, int rowIndex, int columnIndex, out bool applyed)
        {
            switch (columnIndex)
            {
                // The editable report columns get a fixed background colour; applyed is set to
                // false.
                case 3:
                case 4:
                    Color tmpColor = Color.FromArgb(0xB7, 0xFF, 0xB7);
                    dataGridViewCellStyle.BackColor = tmpColor;
                    applyed = false;
                    break;
                default:
                    Font tmpFont;
                    // Regular-style fonts are cached per source font, so repainting does not
                    // create a new Font for each cell. The cached fonts are disposed in Dispose.
                    if (!_RegularFonts.TryGetValue(dataGridViewCellStyle.Font, out tmpFont))
                    {
                        tmpFont = new System.Drawing.Font(
                            dataGridViewCellStyle.Font, System.Drawing.FontStyle.Regular);
                        _RegularFonts[dataGridViewCellStyle.Font] = tmpFont;
                    }
                    dataGridViewCellStyle.Font = tmpFont;
                    ((IStyleFormatter)_ObjectContainer.DefaultStyleFormatter).ApplyCellStyle(rowObject, dataGridViewCellStyle, columnFieldSettings, rowIndex, columnIndex, out applyed);
                    break;
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Fonts made for _RegularFonts are owned by this form and disposed here.
                foreach (Font regularFont in _RegularFonts.Values)
                    regularFont.Dispose();
                _RegularFonts.Clear();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloseTasksDialog));
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this._ErrorLabel = new System.Windows.Forms.Label();
            this._ObjectContainer = new ObjectContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _ErrorLabel
            // 
            resources.ApplyResources(this._ErrorLabel, "_ErrorLabel");
            this._ErrorLabel.AutoEllipsis = true;
            this._ErrorLabel.Name = "_ErrorLabel";
            // 
            // _ObjectContainer
            // 
            resources.ApplyResources(this._ObjectContainer, "_ObjectContainer");
            this._ObjectContainer.Name = "_ObjectContainer";
            // 
            // CloseTasksForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ErrorLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._ObjectContainer);
            this.Name = "CloseTasksForm";
            this.Shown += new System.EventHandler(this.CloseTasksForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CloseTasksForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        private ObjectContainerControl _ObjectContainer;
        private IColumnValueProvider _ColumnValueProviderBase;
        private readonly Dictionary<Font, Font> _RegularFonts = new Dictionary<Font, Font>();
        private IContainer components;
        private Button _OKButton;
        private Button _CancelButton;
        private ErrorProvider _ErrorProvider;
        private Label label1;
        private Label _ErrorLabel;
    }
}
