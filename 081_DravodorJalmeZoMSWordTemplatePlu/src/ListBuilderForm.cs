/*
 * Lets the user build an ordered list of fields for a Word template by ticking attributes in an
 * attribute tree. Each tick adds an entry to a list view that can be reordered and renamed, and
 * each untick removes it. Two dictionaries keyed by the tree node's full path link a node to its
 * field settings and to its list item's generated key, so an untick can find what to remove.
 * Selecting a date, date-time or time attribute shows a format combo box whose choice is kept in
 * CustomFormat. Pressing OK copies the list items' settings, in list order, into
 * FieldSettingsList. Tree options, expanded nodes and the selection path are loaded into the tree
 * control and saved back from this form's properties through the IPersistComponentSettings
 * methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView;
using Dravodor.JalmeZo.Reporting.Templates;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using AttributeTreeView = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{ 
    partial class ListBuilderForm : Form, IPersistComponentSettings
    {
        #region Private fields
        /// <summary>
        /// Filled only by the OK button handler, so FieldSettingsList returns an empty array if OK
        /// was never pressed.
        /// </summary>
        private ListFieldSettingsClient[] _FieldSettings = new ListFieldSettingsClient[0];
        /// <summary>
        /// True while TreeView_AfterSelect runs. Handlers fired by its own control changes (format
        /// combo, option checkboxes) see it and return early instead of treating those changes as
        /// user edits.
        /// </summary>
        private bool _TreeViewSelect = false;
        private IJalmeZoSession _Session;
        /// <summary>
        /// Date or time format for the currently selected node. It is set by the selection defaults
        /// or by a combo choice, and copied into a field's settings when that node is ticked.
        /// </summary>
        private string _CustomFormat;
        /// <summary>
        /// Keyed by tree node FullPath and holding each ticked node's settings. It is the same
        /// instance stored in the list item's Tag, so a format change made through this map reaches
        /// the OK result.
        /// </summary>
        private Dictionary<string, ListFieldSettingsClient> _ListFieldSettingsDictionary = new Dictionary<string, ListFieldSettingsClient>();
        /// <summary>
        /// Maps a node's FullPath to the GUID string key of its list item, which RemoveByKey uses
        /// when the node is unticked.
        /// </summary>
        private Dictionary<string, string> _AttributeNameOnStringKey = new Dictionary<string, string>();
        /// <summary>
        /// Per-user store read by LoadComponentSettings and written by SaveComponentSettings;
        /// SettingsKey forwards to it.
        /// </summary>
        ListBuilderFormSettings _Settings = new ListBuilderFormSettings();
        /// <summary>
        /// Only stored and returned by the SaveSettings property.
        /// </summary>
        private bool _SaveSettings = true;

        #endregion

        #region Constructor
        public ListBuilderForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
           
            // Tree checkboxes are switched on because ticking a node is how a field gets added;
            // AfterCheck keeps the list in step.
            _AttributeTreeViewControl2.LoadAttributesFromInheritedCategories = true;
            _AttributeTreeViewControl2.TreeView.CheckBoxes = true;
            _AttributeTreeViewControl2.TreeView.AfterCheck += new TreeViewEventHandler(TreeView_AfterCheck);
            _AttributeTreeViewControl2._CheckBox_InsertAsTable.CheckedChanged += new EventHandler(_CheckBox_InsertAsTable_CheckedChanged);
            _AttributeTreeViewControl2._CheckBox_InsertAsList.CheckedChanged += new EventHandler(_CheckBox_InsertAsList_CheckedChanged);
            _AttributeTreeViewControl2._RemoveEmptyTableCheckBox.CheckedChanged +=new EventHandler(_RemoveEmptyTableCheckBox_CheckedChanged);
            _AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.CheckedChanged += new EventHandler(_CheckBox_ShowHiddenAttributes_CheckedChanged);
            // The table and list options are disabled, and the name, number-in-words, date format
            // and currency options are switched off or hidden. TreeView_AfterSelect shows the date
            // format combo again only for date-like attributes.
            _AttributeTreeViewControl2.CheckBoxInsertAsTableEnabled = false;
            _AttributeTreeViewControl2.CheckBoxInsertAsListEnabled = false;
            _AttributeTreeViewControl2._InsertNameFieldCheckBox.Checked = false;
            _AttributeTreeViewControl2._InsertNameFieldCheckBox.Enabled = false;
            _AttributeTreeViewControl2._CheckBox_NumbersInWords.Visible = false;
            _AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = false;
            _AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Visible = false;
            
            _AttributeTreeViewControl2.TreeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
            _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndexChanged += new EventHandler(_FormatDateTimeComboBox_SelectedIndexChanged);
            _AttributeTreeViewControl2.TreeView.Select();
            
            // The list shares the tree's image list, so
            // AttributeTreeViewControl.AttributeFormatToImageIndex gives each added field the same
            // icon its node has.
            _AttributesList.SmallImageList = _AttributeTreeViewControl2.TreeView.ImageList;

            _AttributesList.SelectedIndexChanged += new EventHandler(_AttributesList_SelectedIndexChanged);

            // Nothing is selected yet, so this leaves Edit, Up and Down disabled.
            _UpdateAttributesUpDownState();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Stores the picked format as CustomFormat and, when the selected node is already ticked,
        /// in that node's settings too, so the choice reaches the OK result.
        /// </summary>
        void _FormatDateTimeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_TreeViewSelect)
                return;

            CustomFormat = ((FormatDateTimeControl.DateTimeFormatItem)_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem).Format;

            TreeNode node = _AttributeTreeViewControl2.TreeView.SelectedNode;

            if (node != null)
            {
                string path = node.FullPath;

                ListFieldSettingsClient ls;
                if (_ListFieldSettingsDictionary.TryGetValue(path, out ls))
                {
                    ls.ValueFormat = CustomFormat;                 
                }
            }
        }

        /// <summary>
        /// Shows the format combo for Date, DateTime and Time attributes and preselects either the
        /// format stored for that node or a default for its type, leaving CustomFormat equal to the
        /// selection. Example: a Time attribute with no stored format gets index 0 and the
        /// culture's LongTimePattern.
        /// </summary>
        void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            _TreeViewSelect = true;

            CheckBox check_box_insert_as_list = _AttributeTreeViewControl2._CheckBox_InsertAsList;

            // The table, list and remove-empty-table options are disabled on every selection.
            _AttributeTreeViewControl2._CheckBox_InsertAsTable.Enabled = _AttributeTreeViewControl2._RemoveEmptyTableCheckBox.Enabled = check_box_insert_as_list.Enabled = false;

            string path = e.Node.FullPath;

            ListFieldSettingsClient ls;
            // ls stays null for nodes that are not ticked, which sends each branch below to its
            // default.
            _ListFieldSettingsDictionary.TryGetValue(path, out ls);

            _AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = false;
            if (_AttributeTreeViewControl2.SelectedAttribute != null)
            {
                // Other formats leave CustomFormat null, so ticking such a node stores no format.
                CustomFormat = null;

                if (_AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Date)
                {
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = true;
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);

                    if (ls != null && ls.ValueFormat != null)
                    {
                        CustomFormat = ls.ValueFormat;
                        // Picks the combo entry from the stored format string rather than from an
                        // index.
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem = new FormatDateTimeControl.DateTimeFormatItem(CustomFormat);
                    }
                    else
                    {
                        // Because _TreeViewSelect is set, this index change does not reach
                        // CustomFormat; the string on the next line is what a tick will store.
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 1;
                        CustomFormat = "MMMd M yyyy";
                    }
               }
                else if (_AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.DateTime)
                {
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = true;
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);

                    if (ls != null && ls.ValueFormat != null)
                    {
                        CustomFormat = ls.ValueFormat;
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem = new FormatDateTimeControl.DateTimeFormatItem(CustomFormat);
                    }
                    else
                    {
                        CustomFormat = "dd.MM.yyyy HH:mm:ss tt";
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 7;
                    }

                }
                else if (_AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Time)
                {
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = true;
                    _AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);

                    if (ls != null && ls.ValueFormat != null)
                    {
                        CustomFormat = ls.ValueFormat;
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem = new FormatDateTimeControl.DateTimeFormatItem(CustomFormat);
                    }
                    else
                    {
                        CustomFormat = DateTimeFormatInfo.CurrentInfo.LongTimePattern;
                        _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 0;
                    }
                }

                
            }

            // Cleared last so that later combo and checkbox changes count as user input again.
            _TreeViewSelect = false;
        }

        /// <summary>
        /// Ticking a node builds a ListFieldSettingsClient from the node's attributes and appends
        /// it to the list under a fresh GUID key. Unticking removes it through the two path-keyed
        /// dictionaries. Example: ticking and then unticking one node adds one item and then
        /// deletes it by its stored key.
        /// </summary>
        void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {      
            AttributeTreeView.TreeNodeData tnd = e.Node.Tag as AttributeTreeView.TreeNodeData;
            // Nodes without TreeNodeData are ignored, so ticking them adds nothing.
            if (tnd == null)
                return;

            if (e.Node.Checked == true)
            {
                IAttributeDescriptionHolder[] attributes;
                ICategoryDescriptionHolder[] categories;
                _AttributeTreeViewControl2.AttributeTreeViewControl.GetNodeAttributes(e.Node, out attributes, out categories);
                string[] attributeUniqueNames;
                string[] categoryUniqueNames;
                AttributeTreeViewControl.GetAttributeUniqueNames(attributes, out attributeUniqueNames, categories, out categoryUniqueNames);

                // The last entry of attributes becomes the field's attribute.
                AttributePathHelper attrPath = new AttributePathHelper(attributes[attributes.Length - 1], e.Node.FullPath);
                // Attribute is assigned last, and its setter replaces DisplayName and Name with
                // attrPath's values, so the list item shows attrPath's display name rather than
                // e.Node.Text.
                ListFieldSettingsClient fieldSettings = new ListFieldSettingsClient() { DisplayName = e.Node.Text, Name = tnd.Attribute.Name, AttributeUniqueNames = attributeUniqueNames, CategoryUniqueNames = categoryUniqueNames, Attribute = attrPath };
                // A GUID key keeps list keys distinct even when two fields share a display name.
                var key = Guid.NewGuid().ToString();
                _AttributesList.Items.Add(key, fieldSettings.DisplayName, AttributeTreeViewControl.AttributeFormatToImageIndex(tnd.Attribute.Format)).Tag = fieldSettings;
                // Captures the format last picked, or the default set by the selection, only when the
                // ticked node is the selected one; another node gets no format.
                fieldSettings.ValueFormat = e.Node == _AttributeTreeViewControl2.TreeView.SelectedNode ? CustomFormat : null;
  
                // The indexer overwrites any earlier entry for the same path.
                _ListFieldSettingsDictionary[e.Node.FullPath] = fieldSettings;
                _AttributeNameOnStringKey[e.Node.FullPath] = key;
            }
            else
            {
                // Dictionary.Remove on a path that is not present does nothing.
                _ListFieldSettingsDictionary.Remove(e.Node.FullPath);
                string userAttrPattern = e.Node.FullPath;
                string attrKey = string.Empty;

                if (_AttributeNameOnStringKey.TryGetValue(userAttrPattern, out attrKey))
                {

                    // RemoveByKey does nothing if no item has that key.
                    _AttributesList.Items.RemoveByKey(attrKey);

                    _AttributesList.BeginUpdate();
                    try
                    {
                        _AttributeNameOnStringKey.Remove(userAttrPattern);
                    }
                    finally
                    {
                        _AttributesList.EndUpdate();
                    }
                }
            }
            // OK stays enabled only while the list holds at least one item.
            _UpdateControls();
        }

        /// <summary>
        /// Acts only on user toggles: it resets InsertAsTable to false and unticks the list option
        /// when both options are ticked, so at most one of the two stays checked.
        /// </summary>
        void _CheckBox_InsertAsTable_CheckedChanged(object sender, EventArgs e)
        {
            if (_TreeViewSelect)
                return;

            InsertAsTable = false;
            if (_AttributeTreeViewControl2._CheckBox_InsertAsList.Checked == true && _AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked == true)
                _AttributeTreeViewControl2._CheckBox_InsertAsList.Checked = false;
        }

        /// <summary>
        /// Mirror of the table handler: it resets InsertAsList and unticks the table option when
        /// both options are ticked.
        /// </summary>
        void _CheckBox_InsertAsList_CheckedChanged(object sender, EventArgs e)
        {
            if (_TreeViewSelect)
                return;
            InsertAsList = false;
            if (_AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked == true && _AttributeTreeViewControl2._CheckBox_InsertAsList.Checked == true)
                _AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked = false;
        }

        /// <summary>
        /// On user toggles, resets RemoveEmptyTable to false.
        /// </summary>
        void _RemoveEmptyTableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_TreeViewSelect)
                return;
            RemoveEmptyTable = false;
        }

        void _CheckBox_ShowHiddenAttributes_CheckedChanged(object sender, EventArgs e)
        {
            // Not gated by _TreeViewSelect; it copies the checkbox state into
            // ShowHiddenAttributes, which SaveComponentSettings then stores.
            ShowHiddenAttributes = AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.Checked;
        }
        #endregion 

        #region Public properties

        /// <summary>
        /// Gets or sets jalmezo session which is used to get attributes from server.
        /// </summary>
        public IJalmeZoSession Session
        {
            get { return _Session; }
            // The tree control needs the session to load attributes, so both the field and the
            // control get the same value.
            set { _AttributeTreeViewControl2.Session = _Session = value; }
        }

        private string CustomFormat
        {
            get { return _CustomFormat; }
            set { _CustomFormat = value; }
        }

        /// <summary>
        /// SaveComponentSettings stores these four, while LoadComponentSettings writes the stored
        /// values into the tree checkboxes instead of into these properties.
        /// </summary>
        public bool InsertAsTable { get; set; }

        public bool InsertAsList { get; set; }

        public bool RemoveEmptyTable { get; set; }

        public bool ShowHiddenAttributes { get; set; }

        /// <summary>
        /// Forwards to the tree control; the settings methods store it as a StringCollection.
        /// </summary>
        public string[] ExpandedNodes
        {
            get { return _AttributeTreeViewControl2.ExpandedNodes; }
            set { _AttributeTreeViewControl2.ExpandedNodes = value; }
        }

        public string SelectionPath
        {
            get { return _AttributeTreeViewControl2.SelectionPath; }
            set { _AttributeTreeViewControl2.SelectionPath = value; }
        }

        public AttributeTreeViewControl2 AttributeTreeViewControl2
        {
            get { return _AttributeTreeViewControl2; }
        }
        #endregion

        #region Control events
        /// <summary>
        /// Copies each list item's settings in current display order, so Up, Down and renames all
        /// shape the result. Setting DialogResult then closes the modal dialog.
        /// </summary>
        private void _Button_OK_Click(object sender, EventArgs e)
        {
            _FieldSettings = new ListFieldSettingsClient[_AttributesList.Items.Count];
            for (int i = 0; i < _AttributesList.Items.Count; i++)
            {
                ListFieldSettingsClient fs = _AttributesList.Items[i].Tag as ListFieldSettingsClient;
                _FieldSettings[i] = fs;
            }

            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Private methods
        private void _UpdateControls()
        {
            _Button_OK.Enabled = _AttributesList.Items.Count > 0;
        }

        #endregion

        #region Overriden methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs on load so that OK starts disabled while no field is listed.
            _UpdateControls();
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets attribute list.
        /// </summary>
        public ListFieldSettingsClient[] FieldSettingsList
        {
            get { return _FieldSettings; }
        }
        #endregion



        #region Control events
        private void _Button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region IPersistComponentSettings methods
        /// <summary>
        /// Setting the tree checkboxes here raises their CheckedChanged handlers whenever a value
        /// actually changes.
        /// </summary>
        public void LoadComponentSettings()
        {
            _Settings.Reload();
            AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.Checked = _Settings.ShowHiddenAttributes;
            AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked = _Settings.InsertAsTable;
            AttributeTreeViewControl2._CheckBox_InsertAsList.Checked = _Settings.InsertAsList;
            AttributeTreeViewControl2._RemoveEmptyTableCheckBox.Checked = _Settings.RemoveEmptyTable;
            // Converts the stored StringCollection into the array the tree control takes.
            ExpandedNodes = AttributeTreeViewForm.StringCollectionToStringArray(_Settings.ExpandedNodes);
            SelectionPath = _Settings.SelectionPath;
        }

        public void ResetComponentSettings()
        {
            // Resets only the stored values; the controls keep their current state.
            _Settings.Reset();
        }

        /// <summary>
        /// Reads from the form's properties rather than from the checkboxes, then writes the values
        /// to the per-user store.
        /// </summary>
        public void SaveComponentSettings()
        {
            _Settings.SelectionPath = SelectionPath;
            _Settings.ExpandedNodes = AttributeTreeViewForm.StringArrayToStringCollection(ExpandedNodes);
            _Settings.InsertAsTable = InsertAsTable;
            _Settings.InsertAsList = InsertAsList;
            _Settings.RemoveEmptyTable = RemoveEmptyTable;
            _Settings.ShowHiddenAttributes = ShowHiddenAttributes;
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

        public string SettingsKey
        {
            get { return _Settings.SettingsKey; }
            // Different keys let separate form instances keep separate stored settings.
            set { _Settings.SettingsKey = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Closes the dialog as cancelled, leaving FieldSettingsList as it was.
        /// </summary>
        public void OnWordAppQuit()
        {
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        private void _AttributesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            _UpdateAttributesUpDownState();
        }

        /// <summary>
        /// Edit needs exactly one selected item; Up is enabled unless that item is first, and Down
        /// unless it is last. Example: with 3 items and index 2 selected, Down is off and Up is on.
        /// </summary>
        private void _UpdateAttributesUpDownState()
        {            
            _EditButton.Enabled = true;
            if (_AttributesList.SelectedIndices.Count != 1)
            {
                _EditButton.Enabled = _UpButton.Enabled = _DownButton.Enabled = false;
                return;
            }

            int index = _AttributesList.SelectedIndices[0];

            if (index < _AttributesList.Items.Count - 1)
                _DownButton.Enabled = true;
            else
                _DownButton.Enabled = false;

            if (index > 0)
                _UpButton.Enabled = true;
            else
                _UpButton.Enabled = false;
        }


        /// <summary>
        /// Moves the selected item up one place by removing it and inserting it at i-1.
        /// Precondition: the item is not first; _UpdateAttributesUpDownState keeps Up disabled in
        /// that case.
        /// </summary>
        private void _UpButton_Click(object sender, EventArgs e)
        {
            if (_AttributesList.SelectedIndices.Count != 1)
                return;
            int i = _AttributesList.SelectedIndices[0];
            if (i > _AttributesList.Items.Count - 1)
                return;
            _AttributesList.BeginUpdate();
            try
            {
                ListViewItem lvi = _AttributesList.Items[i];
                _AttributesList.Items.Remove(lvi);
                i--;
                _AttributesList.Items.Insert(i, lvi);
                // Reselecting the moved item fires SelectedIndexChanged, which refreshes Up and
                // Down for its new position.
                _AttributesList.Items[i].Selected = true;
            }
            finally
            {
                _AttributesList.EndUpdate();
            }
            // Gives focus back to the list after the button click took it.
            _AttributesList.Focus();
        }

        /// <summary>
        /// Moves the selected item down one place by inserting it at i+1. Precondition: the item is
        /// not last, which Down's enabled state enforces.
        /// </summary>
        private void _DownButton_Click(object sender, EventArgs e)
        {
            if (_AttributesList.SelectedIndices.Count != 1)
                return;
            _AttributesList.BeginUpdate();
            try
            {

                int i = _AttributesList.SelectedIndices[0];
                ListViewItem lvi = _AttributesList.Items[i];
                _AttributesList.Items.Remove(lvi);
                i++;
                _AttributesList.Items.Insert(i, lvi);
                _AttributesList.Items[i].Selected = true;
            }
            finally
            {
                _AttributesList.EndUpdate();
            }
            _AttributesList.Focus();
        }

        /// <summary>
        /// Double-click and the Edit button both start in-place label editing; AfterLabelEdit
        /// checks the result.
        /// </summary>
        private void _AttributesList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if(_AttributesList.SelectedItems.Count == 1)
               _AttributesList.SelectedItems[0].BeginEdit();
        }

        

        /// <summary>
        /// Accepts a new label only if visible text remains once control characters are stripped.
        /// The cleaned text becomes the field's DisplayName. Example: "Total" followed by a tab
        /// becomes "Total". A null label from a cancelled edit is rejected by the first check.
        /// </summary>
        private void _AttributesList_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Item < 0)
            {
                e.CancelEdit = true; 
                return;
            }
            string newText = e.Label;
            if (string.IsNullOrWhiteSpace(newText))
            {
                e.CancelEdit = true;
                return;
            }
            char[] chrs = newText.Where(c => !char.IsControl(c)).ToArray();
            string s = new string(chrs);
            if (string.IsNullOrWhiteSpace(s))
            {
                e.CancelEdit = true;
                return;
            }
            (_AttributesList.Items[e.Item].Tag as ListFieldSettingsClient).DisplayName = s;
        }

        private void _EditButton_Click(object sender, EventArgs e)
        {
            if (_AttributesList.SelectedItems.Count == 1)
                _AttributesList.SelectedItems[0].BeginEdit();
        }

        /// <summary>
        /// Read live from the checkbox, so it gives the state at the moment the caller asks.
        /// </summary>
        public bool HideFieldNames
        { 
            get 
            {
                return _HideFieldNamesCheckBox.Checked;
            } 
        }
    }
}
