/*
 * Shows a tool window around an attribute tree control where the user picks an attribute and its
 * insert options, then raises OnInsertField for the host to perform the insertion. The constructor
 * wires the control's checkboxes, combo box and tree events to handlers that copy each checkbox
 * state into a matching auto-property. Choosing a tree node decides which number, currency and
 * date/time options are shown and sets CustomFormat. LoadComponentSettings runs in OnLoad and sets
 * the checkboxes, which fires those handlers; SaveComponentSettings writes the properties back to
 * the settings store. The Show Field button maps the form field selected in Word back to a tree
 * selection path.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Specialized;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using AttributeTreeView = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    /// <summary>
    /// Implements IPersistComponentSettings so its checkbox states, selection path, location and
    /// size persist between sessions through an AttributeFormSettings store.
    /// </summary>
    public class AttributeTreeViewForm : Form, IPersistComponentSettings
    {
        #region Private fields

        /// <summary>
        /// Date/time format string for the selected attribute; it stays null unless a date,
        /// date-time or time attribute is selected.
        /// </summary>
        private string _CustomFormat = null;
        private IJalmeZoSession _Session;
        /// <summary>
        /// Settings store that LoadComponentSettings reloads and SaveComponentSettings writes;
        /// SettingsKey is passed straight through to it.
        /// </summary>
        private AttributeFormSettings _Settings = new AttributeFormSettings();
        private bool _SaveSettings = true;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _Button_Close;
        private System.Windows.Forms.Button _Button_Insert;
        private System.Windows.Forms.Label label1;
        private AttributeTreeViewControl2 _AttributeTreeViewControl2;
        private System.Windows.Forms.Button _ShowFieldButton;

        #endregion

        #region Constructors

        public AttributeTreeViewForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the font is applied to controls that already
            // exist.
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
            // Handlers are attached here, before OnLoad, so that LoadComponentSettings setting the
            // checkboxes also updates the matching properties through these handlers.
            _AttributeTreeViewControl2.TreeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
            _AttributeTreeViewControl2._CheckBox_InsertAsTable.CheckedChanged += new EventHandler(_CheckBox_InsertAsTable_CheckedChanged);
            _AttributeTreeViewControl2._RemoveEmptyTableCheckBox.CheckedChanged += new EventHandler(_RemoveEmptyTableCheckBox_CheckedChanged);
            _AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.CheckedChanged += new EventHandler(_CheckBox_ShowHiddenAttributes_CheckedChanged);
            _AttributeTreeViewControl2.TreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeView_NodeMouseDoubleClick);
            _AttributeTreeViewControl2._InsertNameFieldCheckBox.CheckedChanged += new EventHandler(_InsertNameFieldCheckBox_CheckedChanged);
            _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndexChanged += new EventHandler(_FormatDateTimeComboBox_SelectedIndexChanged);
            _AttributeTreeViewControl2._CheckBox_NumbersInWords.CheckedChanged += new EventHandler(_CheckBox_NumbersInWords_CheckedChanged);
            _AttributeTreeViewControl2._CheckBox_InsertAsList.CheckedChanged += new EventHandler(_CheckBox_InsertAsList_CheckedChanged);

            _ToolTopButtonShowField = new System.Windows.Forms.ToolTip();
            _ToolTopButtonShowField.SetToolTip(this._ShowFieldButton, Resources.ShowFieldToolTipText);
        }

        #endregion

        /// <summary>
        /// Numbers in words and the currency symbol exclude each other: checking the first clears
        /// and disables the second, and unchecking it only re-enables the second without restoring
        /// its earlier check.
        /// </summary>
        void _CheckBox_NumbersInWords_CheckedChanged(object sender, EventArgs e)
        {
            if (_AttributeTreeViewControl2._CheckBox_NumbersInWords.Checked)
            {                
                _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Checked = false;
                _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Enabled = false;
            }
            else
            {
                _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Enabled = true;
            }
        }

        #region Event Handlers

        private void _RemoveEmptyTableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.RemoveEmptyTable = _AttributeTreeViewControl2._RemoveEmptyTableCheckBox.Checked;
        }

        private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only left-button double-clicks on nodes whose Tag is TreeNodeData count as an insert
            // request; other nodes ignore the double-click here.
            if (e.Button != MouseButtons.Left) return;
            if (!(e.Node.Tag is AttributeTreeView.TreeNodeData)) return;

            // Reuses the Insert button path, so a double-click and the button both raise
            // OnInsertField the same way.
            this._Button_Insert_Click(sender, EventArgs.Empty);
        }

        private void _CheckBox_ShowHiddenAttributes_CheckedChanged(object sender, EventArgs e)
        {
            this.ShowHiddenAttributes = this.AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.Checked;
        }

        private void _CheckBox_InsertAsTable_CheckedChanged(object sender, EventArgs e)
        {
            this.InsertAsTable = _AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked;

            // Table and list exclude each other. If list was checked, clearing it fires the list
            // handler, which sets InsertAsList to false; table stays checked, so no further
            // toggling follows.
            if (_AttributeTreeViewControl2._CheckBox_InsertAsList.Checked && _AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked)
            {
                _AttributeTreeViewControl2._CheckBox_InsertAsList.Checked = false;
            }
        }

        private void _CheckBox_InsertAsList_CheckedChanged(object sender, EventArgs e)
        {
            this.InsertAsList = _AttributeTreeViewControl2._CheckBox_InsertAsList.Checked;

            if (_AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked && _AttributeTreeViewControl2._CheckBox_InsertAsList.Checked)
            {
                _AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked = false;
            }
        }

        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Insert is enabled only while an attribute is selected.
            this._Button_Insert.Enabled = this._AttributeTreeViewControl2.SelectedAttribute != null;

            // Every format option is hidden and CustomFormat is cleared first, so options left
            // over from the last attribute never carry over; the checks below show them again by
            // format.
            _AttributeTreeViewControl2._CheckBox_NumbersInWords.Visible = false;
            _AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = false;
            _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Visible = false;

            this.CustomFormat = null;
            if (this._AttributeTreeViewControl2.SelectedAttribute != null)
            {
                this._AttributeTreeViewControl2._InsertNameFieldCheckBox.Enabled = true;

                // Int32 and Double show only numbers in words, while Currency also shows the
                // currency symbol option.
                if (_AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Int32 ||
                            _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Double)
                {
                    _AttributeTreeViewControl2._CheckBox_NumbersInWords.Visible = true;
                }

                if (_AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Currency)
                {
                    _AttributeTreeViewControl2._CheckBox_NumbersInWords.Visible = true;
                    _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Visible = true;
                }

                // The condition assigns to Visible the result of the whole || test, since = binds
                // loosest. Each else-if assigns again, so a Time attribute sets it false, false,
                // then true, and a non-date attribute leaves it false.
                if (_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible =
                    _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Date ||
                    _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.DateUTC)
                {
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);
                    // Setting SelectedIndex raises SelectedIndexChanged only when the index
                    // changes; that handler then replaces CustomFormat with the item's Format.
                    // This literal remains when the index was already 1.
                    this.CustomFormat = "d MMMM yyyy";
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 1;
                }
                else if (_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible =
                    _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.DateTime ||
                    _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.DateTimeUTC)
                {
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);
                    this.CustomFormat = "dd.MM.yyyy HH:mm:ss tt";
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 7;
                }
                else if (_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible =
                    _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Time ||
                    _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.TimeUTC)
                {
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);
                    // Time attributes default to the current culture's long time pattern and the
                    // first combo item.
                    this.CustomFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 0;
                }
            }
        }

        public bool NumbersInWords
        {
            get
            {
                // Returns false while the checkbox is hidden, so a check left from an earlier
                // numeric attribute does not apply to the current one.
                if (!_AttributeTreeViewControl2._CheckBox_NumbersInWords.Visible) return false;

                return _AttributeTreeViewControl2._CheckBox_NumbersInWords.Checked;
            }
        }

        public bool InsertCurrencySymbol
        {
            get
            {
                // Returns false while hidden, for the same reason as NumbersInWords.
                if (!_AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Visible) return false;

                return _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Checked;
            }
        }

        public string CustomFormat
        {
            get { return _CustomFormat; }
            set
            {
                _CustomFormat = value;
            }
        }

        public IJalmeZoSession Session
        {
            get
            {
                return _Session;
            }
            // The session is also handed to the tree control.
            set
            {
                _Session = value;
                _AttributeTreeViewControl2.Session = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Settings are loaded after base.OnLoad; if that leaves a node selected, the tree
            // scrolls to show it.
            this.LoadComponentSettings();
            if (this._AttributeTreeViewControl2.TreeView.SelectedNode != null)
                this._AttributeTreeViewControl2.TreeView.SelectedNode.EnsureVisible();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Sets TopMost again on every show and brings the window forward.
            this.TopMost = true;
            this.BringToFront();
        }

        private void _Button_Insert_Click(object sender, EventArgs e)
        {
            // With no subscribers, Insert does nothing besides the button's DialogResult.
            if (this.OnInsertField != null)
            {
                this.OnInsertField(this, EventArgs.Empty);
            }
        }

        private void _Button_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // OnFormClose is raised before base.OnClosed, so subscribers see the form before the
            // Closed event.
            if (this.OnFormClose != null)
                this.OnFormClose(this, EventArgs.Empty);

            base.OnClosed(e);
        }

        #endregion

        #region Properties

        internal AttributeTreeViewControl2 AttributeTreeViewControl2
        {
            get
            {
                return _AttributeTreeViewControl2;
            }
        }

        public string[] ExpandedNodes
        {
            get
            {
                return this.AttributeTreeViewControl2.ExpandedNodes;
            }
            set
            {
                this.AttributeTreeViewControl2.ExpandedNodes = value;
            }
        }

        public string SelectionPath
        {
            get
            {
                return this.AttributeTreeViewControl2.SelectionPath;
            }
            set
            {
                this.AttributeTreeViewControl2.SelectionPath = value;
            }
        }

        /// <summary>
        /// Set by the checkbox CheckedChanged handlers and read by SaveComponentSettings.
        /// </summary>
        public bool InsertAsTable { get; set; }
        public bool InsertAsList { get; set; }
        public bool RemoveEmptyTable { get; set; }
        public bool ShowHiddenAttributes { get; set; }
        public bool InsertFieldName { get; set; }


        #endregion

        #region Fields
        private System.Windows.Forms.ToolTip _ToolTopButtonShowField = new System.Windows.Forms.ToolTip();
        #endregion

        #region Methods

        /// <summary>
        /// Null gives null and an empty array gives an empty collection; otherwise every element is
        /// copied, so ["a","b"] gives a collection of two.
        /// </summary>
        public static StringCollection StringArrayToStringCollection(string[] array)
        {
            if (array == null) return null;
            StringCollection res = new StringCollection();
            if (array.Length == 0) return res;
            res.AddRange(array);
            return res;
        }

        /// <summary>
        /// Null gives null; otherwise the array has collection.Count slots filled in order, and is
        /// empty when the collection is.
        /// </summary>
        public static string[] StringCollectionToStringArray(StringCollection collection)
        {
            if (collection == null) return null;
            string[] res = new string[collection.Count];
            if (collection.Count == 0) return res;
            collection.CopyTo(res, 0);
            return res;
        }

        #endregion

        #region IPersistComponentSettings Members

        public void LoadComponentSettings()
        {
            _Settings.Reload();

            // Each assignment fires its CheckedChanged handler only when the value changes. With
            // table and list both saved as true, table is set first, then list's handler unchecks
            // table, so list wins and InsertAsTable ends false.
            this.AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.Checked = _Settings.ShowHiddenAttributes;
            this.AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked = _Settings.InsertAsTable;
            this.AttributeTreeViewControl2._RemoveEmptyTableCheckBox.Checked = _Settings.RemoveEmptyTable;
            this.AttributeTreeViewControl2._CheckBox_InsertAsList.Checked = _Settings.InsertAsList;

            // ChangeSelectionPath is set by the Show Field button, and in that case the stored
            // path is not applied over the path it chose.
            if (!this.AttributeTreeViewControl2.ChangeSelectionPath)
            {
                this.SelectionPath = _Settings.SelectionPath;
            }
            this.Location = _Settings.Location;
            this.Size = _Settings.Size;
            this.AttributeTreeViewControl2._InsertNameFieldCheckBox.Checked = _Settings.InsertFieldName;
        }

        public void ResetComponentSettings()
        {
            // Only the store is reset; controls and properties keep their current values until the
            // next load.
            _Settings.Reset();
        }

        public void SaveComponentSettings()
        {
            // Saves the handler-maintained properties rather than reading the checkboxes; number,
            // currency and date format choices are not stored.
            _Settings.SelectionPath = SelectionPath;
            _Settings.InsertAsTable = InsertAsTable;
            _Settings.ShowHiddenAttributes = ShowHiddenAttributes;
            _Settings.Location = this.Location;
            _Settings.Size = this.Size;
            _Settings.InsertFieldName = this.InsertFieldName;
            _Settings.RemoveEmptyTable = this.RemoveEmptyTable;
            _Settings.InsertAsList = this.InsertAsList;
            _Settings.Save();
        }

        public bool SaveSettings
        {
            get { return _SaveSettings; }
            set { _SaveSettings = value; }
        }

        public string SettingsKey
        {
            get { return _Settings.SettingsKey; }
            set { _Settings.SettingsKey = value; }
        }

        #endregion


        public event EventHandler OnInsertField;
        public event EventHandler OnFormClose;

        private void _FormatDateTimeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen item's Format becomes CustomFormat, overriding the default set in
            // TreeView_AfterSelect.
            this.CustomFormat = ((FormatDateTimeControl.DateTimeFormatItem)(_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem)).Format;
        }

        private void _InsertNameFieldCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.InsertFieldName = this._AttributeTreeViewControl2._InsertNameFieldCheckBox.Checked;
        }
        
        public WordTemplateManager WordTemplateManager { get; set; }

        /// <summary>
        /// Takes the first form field name in Word's current selection and finds the template field
        /// whose first TemplateFieldNames entry equals it with a case-sensitive string.Compare. Its
        /// AttributeUniqueNames are joined with backslashes, so ["A","B","C"] gives A\B\C, and that
        /// path becomes the tree selection.
        /// </summary>
        private void _ShowFieldButton_Click(object sender, EventArgs e)
        {
            if (this.WordTemplateManager == null) return;

            List<string> SelectionFields = new List<string>();

            try
            {
                if (WordTemplateManager.CurrentDocument.Application.Selection.FormFields.Count > 0)
                {
                    foreach (Microsoft.Office.Interop.Word.FormField fld in WordTemplateManager.CurrentDocument.Application.Selection.FormFields)
                    {
                        SelectionFields.Add(fld.Name);
                    }

                    string SelectedFieldName = String.Empty;
                    if (SelectionFields.Count > 0)
                        SelectedFieldName = SelectionFields[0];

                    foreach (Dravodor.JalmeZo.Reporting.Templates.FieldInfo fi in this.WordTemplateManager.TemplateFieldSettings.Fields)
                    {
                        if (string.Compare(fi.TemplateFieldNames[0], SelectedFieldName) == 0)
                        {
                            string Path = String.Empty;
                            for (int PathIndex = 0; PathIndex < fi.AttributeUniqueNames.Length; PathIndex++)
                            {
                                Path += fi.AttributeUniqueNames[PathIndex];

                                if (PathIndex != fi.AttributeUniqueNames.Length - 1)
                                {
                                    Path += "\\";
                                }
                            }

                            // Set before the path so that a later LoadComponentSettings does not
                            // replace this selection with the stored one.
                            this._AttributeTreeViewControl2.ChangeSelectionPath = true;
                            this._AttributeTreeViewControl2.SelectionPath = Path;

                            // Only the first matching template field is used.
                            break;
                        }
                    }
                }


            }
            catch { }

            // Focus returns to the tree control whether or not a field was found.
            _AttributeTreeViewControl2.Focus();
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // The tree control is cleared on every Dispose call, before the components container
            // is disposed.
            _AttributeTreeViewControl2.Clear();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Insert has DialogResult OK and Close has Cancel, the form starts TopMost, and the tree
        /// control starts with its table and list checkboxes disabled and no expanded or checked
        /// nodes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeTreeViewForm));
            this._Button_Close = new System.Windows.Forms.Button();
            this._Button_Insert = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._ShowFieldButton = new System.Windows.Forms.Button();
            this._AttributeTreeViewControl2 = new AttributeTreeViewControl2();
            this.SuspendLayout();
            // 
            // _Button_Close
            // 
            resources.ApplyResources(this._Button_Close, "_Button_Close");
            this._Button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Button_Close.Name = "_Button_Close";
            this._Button_Close.UseVisualStyleBackColor = true;
            this._Button_Close.Click += new System.EventHandler(this._Button_Close_Click);
            // 
            // _Button_Insert
            // 
            resources.ApplyResources(this._Button_Insert, "_Button_Insert");
            this._Button_Insert.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._Button_Insert.Name = "_Button_Insert";
            this._Button_Insert.UseVisualStyleBackColor = true;
            this._Button_Insert.Click += new System.EventHandler(this._Button_Insert_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _ShowFieldButton
            // 
            resources.ApplyResources(this._ShowFieldButton, "_ShowFieldButton");
            this._ShowFieldButton.Name = "_ShowFieldButton";
            this._ShowFieldButton.UseVisualStyleBackColor = true;
            this._ShowFieldButton.Click += new System.EventHandler(this._ShowFieldButton_Click);
            // 
            // _AttributeTreeViewControl2
            // 
            resources.ApplyResources(this._AttributeTreeViewControl2, "_AttributeTreeViewControl2");
            this._AttributeTreeViewControl2.ChangeSelectionPath = false;
            this._AttributeTreeViewControl2.CheckBoxInsertAsListEnabled = false;
            this._AttributeTreeViewControl2.CheckBoxInsertAsTableEnabled = false;
            this._AttributeTreeViewControl2.CheckedNodes = new string[0];
            this._AttributeTreeViewControl2.ExpandedNodes = new string[0];
            this._AttributeTreeViewControl2.LoadAttributesFromInheritedCategories = true;
            this._AttributeTreeViewControl2.Name = "_AttributeTreeViewControl2";
            this._AttributeTreeViewControl2.SelectionPath = null;
            this._AttributeTreeViewControl2.Session = null;
            this._AttributeTreeViewControl2.ShowHiddenAttributes = false;
            // 
            // AttributeTreeViewForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ShowFieldButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._AttributeTreeViewControl2);
            this.Controls.Add(this._Button_Close);
            this.Controls.Add(this._Button_Insert);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AttributeTreeViewForm";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
