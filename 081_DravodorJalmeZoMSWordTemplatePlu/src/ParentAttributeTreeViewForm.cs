/*
 * Lets the user pick a parent object and then one of that parent's attributes to insert, along
 * with how the value is inserted and formatted. The parent reference editor controls the flow.
 * Choosing a parent loads that parent category's attributes into the attribute tree and enables
 * it. Selecting a tree node decides which number and date options are shown. Insert buttons and
 * double-clicks raise OnInsertField, and the host reads the chosen options from this form's
 * properties. Checkbox states, location and size are saved through an IPersistComponentSettings
 * settings object and loaded again in OnLoad.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.Configuration;
using Dravodor.JalmeZo.ObjectModel;
using OID = DS.OID;
using String = System.String;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin {
    /// <summary>
    /// Форма выбора атрибута объекта родителя
    /// </summary>
    public partial class ParentAttributeTreeViewForm : Form, System.Configuration.IPersistComponentSettings {

        /// <summary>
        /// Persisted store that LoadComponentSettings reads from and SaveComponentSettings writes
        /// to; SettingsKey passes straight through to it.
        /// </summary>
        private AttributeFormSettings _Settings = new AttributeFormSettings();
        private Boolean _SaveSettings = true;

        private string _CustomFormat;
        /// <summary>
        /// Must be set, with Session and Category, before the form loads, because
        /// _InitializeControls and the value-changed handler read both.
        /// </summary>
        private IObjectHolder _ObjectHolder;
        private Dictionary<OID, string> _ParentsOID;

        public ParentAttributeTreeViewForm() {
            
            // Handlers are attached after InitializeComponent because they subscribe to controls
            // nested inside the attribute tree control, which exist only once it is built.
            InitializeComponent();
            FontApplier.ApplyFont(this);
            this._AttributeTreeViewControl2.TreeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
            this._AttributeTreeViewControl2._CheckBox_InsertAsTable.CheckedChanged += new EventHandler(_CheckBox_InsertAsTable_CheckedChanged);
            this._AttributeTreeViewControl2._RemoveEmptyTableCheckBox.CheckedChanged += new EventHandler(_RemoveEmptyTableCheckBox_CheckedChanged);
            this._AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.CheckedChanged += new EventHandler(_CheckBox_ShowHiddenAttributes_CheckedChanged);
            this._AttributeTreeViewControl2.TreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeView_NodeMouseDoubleClick);
            this._AttributeTreeViewControl2._InsertNameFieldCheckBox.CheckedChanged += new EventHandler(_InsertNameFieldCheckBox_CheckedChanged);
            _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndexChanged += new EventHandler(_FormatDateTimeComboBox_SelectedIndexChanged);
            _AttributeTreeViewControl2._CheckBox_NumbersInWords.CheckedChanged += new EventHandler(_CheckBox_NumbersInWords_CheckedChanged);
            _AttributeTreeViewControl2._CheckBox_InsertAsList.CheckedChanged += new EventHandler(_CheckBox_InsertAsList_CheckedChanged);
        }

        void _CheckBox_NumbersInWords_CheckedChanged(object sender, EventArgs e) {            
            // Spelling numbers in words and a currency symbol exclude each other, so checking
            // words clears and locks the currency box; unchecking only unlocks it and leaves it
            // unchecked.
            if (_AttributeTreeViewControl2._CheckBox_NumbersInWords.Checked) {
                _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Checked = false;
                _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Enabled = false;
            } else {
                _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Enabled = true;
            }
        }

        void _RemoveEmptyTableCheckBox_CheckedChanged(object sender, EventArgs e) {
            RemoveEmptyTable = this._AttributeTreeViewControl2._RemoveEmptyTableCheckBox.Checked;
        }

        #region TreeView event handlers

        void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            // Right and middle double-clicks are ignored, and so are nodes whose Tag is not
            // TreeNodeData, so only attribute nodes trigger an insert.
            if (e.Button != MouseButtons.Left) return;
            if (!(e.Node.Tag is TreeNodeData))
                return;
            // Same path as the Insert button: raises OnInsertField without closing the form.
            _Button_Insert_Click(sender, EventArgs.Empty);
        }

        void TreeView_AfterSelect(object sender, TreeViewEventArgs e) {
            // Every selection first hides the format options and clears CustomFormat, so nothing
            // left over from the previous attribute carries into the new one.
            _Button_Insert.Enabled = this._AttributeTreeViewControl2.SelectedAttribute != null;
            
            _AttributeTreeViewControl2._CheckBox_NumbersInWords.Visible = false;
            _AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = false;
            _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Visible = false;
            CustomFormat = null;

            if (this._AttributeTreeViewControl2.SelectedAttribute != null) {
                _AttributeTreeViewControl2._InsertNameFieldCheckBox.Enabled = true;
                // Currency, Int32 and Double attributes offer both numbers in words and the
                // currency symbol.
                if (_AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Currency ||
                    _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Int32 ||
                    _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Double) {
                    _AttributeTreeViewControl2._CheckBox_NumbersInWords.Visible = true;
                    _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Visible = true;
                }
                // Each switch assigns the combo's visibility from one format test and branches on
                // the result. A match reloads the items, sets a default format and returns, so
                // later switches cannot hide the combo again. A non-date attribute passes all
                // three and ends with the combo hidden.
                switch (_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = (_AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Date)) {
                    case true:
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);
                        CustomFormat = "MMMd M yyyy";
                        // When the index actually changes, SelectedIndexChanged fires and its
                        // handler replaces CustomFormat with that item's Format.
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 1;
                        return;
                }
                switch (_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = (_AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.DateTime)) {
                    case true:
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);
                        CustomFormat = "dd.MM.yyyy HH:mm:ss tt";
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 7;
                        return;
                }
                switch (_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = (_AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Time)) {
                    case true:
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);
                        CustomFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 0;
                        return;
                }
            }
        }

        public Boolean NumbersInWords {
            get {
                // Hidden means the option does not apply to the current attribute, so a box left
                // checked from an earlier numeric attribute reports false.
                if (!_AttributeTreeViewControl2._CheckBox_NumbersInWords.Visible)
                    return false;
                return _AttributeTreeViewControl2._CheckBox_NumbersInWords.Checked;
            }
        }

        public Boolean InsertCurrencySymbol {
            get {
                if (!_AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Visible)
                    return false;
                return _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Checked;
            }
        }

        /// <summary>
        /// Null unless a Date, DateTime or Time attribute is selected, or after the format combo
        /// assigns one.
        /// </summary>
        public string CustomFormat {
            get { return _CustomFormat; }
            set { _CustomFormat = value; }
        }

        void _CheckBox_InsertAsList_CheckedChanged(object sender, EventArgs e) {
            InsertAsList = _AttributeTreeViewControl2._CheckBox_InsertAsList.Checked;
            // List and table are mutually exclusive. Unchecking the table box raises its own
            // handler, which sets InsertAsTable to false. That handler does not loop back, because
            // both boxes are no longer checked.
            if (_AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked && _AttributeTreeViewControl2._CheckBox_InsertAsList.Checked) {
                _AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked = false;
            }
        }

        void _CheckBox_InsertAsTable_CheckedChanged(object sender, EventArgs e) {
            InsertAsTable = _AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked;
            if (_AttributeTreeViewControl2._CheckBox_InsertAsList.Checked && _AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked) {
                _AttributeTreeViewControl2._CheckBox_InsertAsList.Checked = false;
            }
        }

        void _CheckBox_ShowHiddenAttributes_CheckedChanged(object sender, EventArgs e) {
            ShowHiddenAttributes = this._AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.Checked;
        }

        void _InsertNameFieldCheckBox_CheckedChanged(object sender, EventArgs e) {
            InsertFieldName = this._AttributeTreeViewControl2._InsertNameFieldCheckBox.Checked;
        }

        void _FormatDateTimeComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // Copies the chosen item's format string, overriding the default set in
            // TreeView_AfterSelect.
            CustomFormat = ((FormatDateTimeControl.DateTimeFormatItem)_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem).Format;
        }

        #endregion TreeView event handlers
        
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            // Reasserted after showing so the form stays above the window that opened it.
            this.TopMost = true;
            this.BringToFront();
        }

        public IObjectHolder ObjectHolder {
            get {
                return _ObjectHolder;
            }
            set {
                _ObjectHolder = value;
                // The tree gets a session only from a holder that has one; a null holder leaves
                // the tree's previous session in place.
                if ((value != null) && (value.Session != null))
                    this._AttributeTreeViewControl2.Session = value.Session;
            }
        }

        public Dictionary<OID, string> ParentsOID {
            get {
                return _ParentsOID;
            }
            set {
                _ParentsOID = value;
            }
        }

        private void _InitializeControls() {
            ICategoryDescriptionHolder _CategoryDataStorage = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { Categories.CategoryDataStorageOID })[0];
            this._ParentObjectReferenceValueEditorControl.OnValueChanged += new EventHandler(_ParentObjectReferenceValueEditorControl_OnValueChanged);
            this._ParentObjectReferenceValueEditorControl.DictionaryContainerContents = PropertyTag.FromUInt32(0x00080F00);
            this._ParentObjectReferenceValueEditorControl.Attribute = ObjectHolder.Category[PropertyTag.FromUInt32(0xF06D0F00)];
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            _InitializeControls();
            LoadComponentSettings();
            // Keys of ParentsOID become extra entries in the parent editor, so ParentsOID must be
            // non-null before the form loads.
            this._ParentObjectReferenceValueEditorControl.AdditionalContentsItemOIDs = ParentsOID.Select(item => item.Key).ToArray();
            // The tree stays disabled, and Insert stays off, until a parent is chosen in the
            // editor.
            _AttributeTreeViewControl2.Enabled = false;
            _UpdateButtonsState();
        }

        private void _UpdateButtonsState() {
            _Button_Insert.Enabled = true;
            // Insert depends only on whether a parent is selected, not on whether an attribute
            // node is selected.
            if (this._ParentObjectReferenceValueEditorControl.Value == null) {
                _Button_Insert.Enabled = false;
            }
        }

        public event EventHandler OnInsertField;
        public event EventHandler OnFormClose;

        void _ParentObjectReferenceValueEditorControl_OnValueChanged(object sender, EventArgs e) {
            if (this._ParentObjectReferenceValueEditorControl.Value == null) {
                this._AttributeTreeViewControl2.Enabled = false;
                _UpdateButtonsState();
                return;
            }
            // The editor's value is used as a category OID, and that category's description
            // supplies the attributes for the tree.
            ICategoryDescriptionHolder _CategoryDescirption = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { (OID)this._ParentObjectReferenceValueEditorControl.Value })[0];
            
            this._AttributeTreeViewControl2.AppendAttributes(
                _CategoryDescirption
                );
            this._AttributeTreeViewControl2.Enabled = true;
            // Selecting the first root node raises AfterSelect, which sets up the format options.
            // _UpdateButtonsState runs afterwards, so Insert ends up enabled whenever a parent is
            // selected.
            _AttributeTreeViewControl2.TreeView.SelectedNode = _AttributeTreeViewControl2.TreeView.Nodes[0];
            _UpdateButtonsState();
        }

        void _Button_Insert_Click(object sender, EventArgs e) {
            if (OnInsertField != null)
                OnInsertField(this, EventArgs.Empty);
        }

        void _Button_Close_Click(object sender, EventArgs e) {
            this.Close();
        }

        protected override void OnClosed(EventArgs e) {
            // Subscribers are notified before the base close processing.
            if (OnFormClose != null)
                OnFormClose(this, EventArgs.Empty);
            base.OnClosed(e);
        }

        public Boolean InsertAsTable {
            get;
            set;
        }

        public Boolean InsertAsList {
            get;
            set;
        }

        public Boolean RemoveEmptyTable {
            get;
            set;
        }

        public Boolean ShowHiddenAttributes {
            get;
            set;
        }

        public Boolean InsertFieldName {
            get;
            set;
        }

        internal AttributeTreeViewControl2 AttributeTreeViewControl2 {
            get {
                return _AttributeTreeViewControl2;
            }
        }

        /// <summary>
        /// Конвертирует строковый массив в StringCollection
        /// </summary>
        public static StringCollection StringArrayToStringCollection(string[] array) {
            // Null stays null, and an empty array gives an empty collection rather than null.
            if (array == null)
                return null;
            StringCollection result = new StringCollection();
            if (array.Length == 0)
                return result;
            result.AddRange(array);
            return result;
        }

        /// <summary>
        /// Конвертирует StringCollection в строковый массив
        /// </summary>
        public static string[] StringCollectionToStringArray(StringCollection collection) {
            if (collection == null)
                return null;
            // The array is sized from Count up front, so an empty collection gives a zero-length
            // array.
            string[] result = new string[collection.Count];
            if (collection.Count == 0)
                return result;
            collection.CopyTo(result, 0);
            return result;
        }
        
        public void LoadComponentSettings() {
            // Reload discards unsaved in-memory values and rereads the stored ones.
            _Settings.Reload();
            this.AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.Checked = _Settings.ShowHiddenAttributes;
            // Setting Checked raises CheckedChanged when the value changes, and those handlers
            // copy the state into the public properties. Order matters: if both table and list
            // were saved as true, checking list second clears table, so InsertAsTable ends up
            // false.
            this.AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked = _Settings.InsertAsTable;
            this.AttributeTreeViewControl2._RemoveEmptyTableCheckBox.Checked = _Settings.RemoveEmptyTable;
            this.AttributeTreeViewControl2._CheckBox_InsertAsList.Checked = _Settings.InsertAsList;
            Location = _Settings.Location;
            Size = _Settings.Size;
            this.AttributeTreeViewControl2._InsertNameFieldCheckBox.Checked = _Settings.InsertFieldName;
        }

        public void ResetComponentSettings() {
            _Settings.Reset();
        }

        public void SaveComponentSettings() {
            // Values are taken from the properties, which the checkbox handlers keep in sync, not
            // from the checkboxes directly.
            _Settings.InsertAsTable = this.InsertAsTable;
            _Settings.ShowHiddenAttributes = this.ShowHiddenAttributes;
            _Settings.Location = this.Location;
            _Settings.Size = this.Size;
            _Settings.InsertFieldName = this.InsertFieldName;
            _Settings.RemoveEmptyTable = this.RemoveEmptyTable;
            _Settings.InsertAsList = this.InsertAsList;
            _Settings.Save();
        }

        /// <summary>
        /// Свойство управляет сохранением параметров файла настроек
        /// </summary>
        public Boolean SaveSettings {
            get {
                return this._SaveSettings;
            }
            set {
                this._SaveSettings = value;
            }
        }

        /// <summary>
        /// Свойство управляет ключем файла настроек
        /// </summary>
        public String SettingsKey {
            get {
                return this._Settings.SettingsKey;
            }
            set {
                // Set this before LoadComponentSettings so that load and save use the keyed
                // settings entry.
                this._Settings.SettingsKey = value;
            }
        }
    }
}
