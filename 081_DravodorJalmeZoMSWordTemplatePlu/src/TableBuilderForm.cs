/*
 * A dialog for picking attribute fields for a table. Each checked node in the attribute tree
 * becomes a column in the preview grid, and a TableFieldSettingsClient is stored for it in a
 * dictionary keyed by the node's full path. Selecting a node with a Date, DateTime or Time
 * attribute shows a format combo box, and the chosen pattern is held in CustomFormat and written
 * into that node's settings. OK gathers the columns' current layout into FieldSettingsList in
 * on-screen order. The _TreeViewSelect flag makes the checkbox and combo handlers ignore changes
 * that TreeView_AfterSelect makes in code. Options are persisted through
 * IPersistComponentSettings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.MSWordTemplate.Plugin.Properties;
using Dravodor.JalmeZo.MSWordTemplate.Plugin;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView;
using Drawing = System.Drawing;
using System.Configuration;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
	/// <summary>
	/// Dialog for building a table from attribute fields.
	/// </summary>
	internal partial class TableBuilderForm : System.Windows.Forms.Form, IPersistComponentSettings
	{
		#region Fields
		/// <summary>
		/// True only while TreeView_AfterSelect runs. The checkbox and combo handlers return early
		/// while it is set, so control changes made in code are not treated as user edits.
		/// </summary>
		private bool _TreeViewSelect;
		/// <summary>
		/// Starts as an empty array, so FieldSettingsList never returns null. It is replaced only
		/// when OK is clicked.
		/// </summary>
		private TableFieldSettingsClient[] _FieldSettings = new TableFieldSettingsClient[0];
		/// <summary>
		/// Keyed by TreeNode.FullPath, with one entry for each checked node that has a preview
		/// column. It must stay in step with the preview columns, because the OK handler looks up
		/// every column's path here.
		/// </summary>
		private Dictionary<string, TableFieldSettingsClient> _TableFieldSettingsDictionary = new Dictionary<string, TableFieldSettingsClient>();
		private TableBuilderFormSettings _Settings = new TableBuilderFormSettings();
		private bool _SaveSettings = true;
		/// <summary>
		/// Format pattern of the currently selected date/time node. It is cleared when an attribute
		/// node is selected, then set if the attribute has a Date, DateTime or Time format.
		/// </summary>
		private string _CustomFormat;
		#endregion

		private IJalmeZoSession _Session;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="TableBuilderForm"/> class.
		/// </summary>
		public TableBuilderForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// Runs after InitializeComponent so that every child control already exists.
			FontApplier.ApplyFont(this);
			
			_AttributeTreeViewControl2.LoadAttributesFromInheritedCategories = true;
			// Tree checkboxes are what add and remove preview columns, through
			// TreeView_AfterCheck.
			_AttributeTreeViewControl2.TreeView.CheckBoxes = true;
			_AttributeTreeViewControl2.TreeView.AfterCheck += new TreeViewEventHandler(TreeView_AfterCheck);
			_AttributeTreeViewControl2._CheckBox_InsertAsTable.CheckedChanged += new System.EventHandler(this._CheckBox_InsertAsTable_CheckedChanged);
			_AttributeTreeViewControl2._CheckBox_InsertAsList.CheckedChanged += new System.EventHandler(this._CheckBox_InsertAsList_CheckedChanged);
			_AttributeTreeViewControl2._RemoveEmptyTableCheckBox.CheckedChanged += new System.EventHandler(this._RemoveEmptyTableCheckBox_CheckedChanged);
			_AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.CheckedChanged += new System.EventHandler(this._CheckBox_ShowHiddenAttributes_CheckedChanged);
			// Both insert-mode checkboxes start disabled, and every tree selection disables them
			// again.
			_AttributeTreeViewControl2.CheckBoxInsertAsTableEnabled = false;
			_AttributeTreeViewControl2.CheckBoxInsertAsListEnabled = false;

			_AttributeTreeViewControl2._InsertNameFieldCheckBox.Checked = false;
			_AttributeTreeViewControl2._InsertNameFieldCheckBox.Enabled = false;

			// The number-in-words, date format and currency controls start hidden; AfterSelect
			// shows the date format combo only for date and time attributes.
			_AttributeTreeViewControl2._CheckBox_NumbersInWords.Visible = false;
			_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = false;
			
			_AttributeTreeViewControl2._InsertСurrencySymbolСheckBox.Visible = false;
			
			_AttributeTreeViewControl2.TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(TreeView_AfterSelect);
			
			_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndexChanged += new EventHandler(_FormatDateTimeComboBox_SelectedIndexChanged);
			
			// Gives the tree the initial focus.
			_AttributeTreeViewControl2.TreeView.Select();
		}

		private void _CheckBox_InsertAsList_CheckedChanged(object sender, EventArgs e)
		{
			if (_TreeViewSelect)
				return;
			InsertAsList = false;
			// Keeps the two insert modes mutually exclusive. Unchecking Table raises its own
			// handler, which sees List checked but Table unchecked and changes nothing, so the
			// handlers do not loop.
			if (_AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked && _AttributeTreeViewControl2._CheckBox_InsertAsList.Checked)
			{
				_AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked = false;
			}
		}
		
		/// <summary>
		/// Applies the chosen format to the selected node. A node that is already checked gets it
		/// at once through its dictionary entry. An unchecked node gets it from CustomFormat later,
		/// when it is checked while still selected.
		/// </summary>
		private void _FormatDateTimeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_TreeViewSelect)
				return;
			CustomFormat = ((FormatDateTimeControl.DateTimeFormatItem) _AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem).Format;
			var node = _AttributeTreeViewControl2.TreeView.SelectedNode;
			if (node != null) {
				var key = node.FullPath;
				TableFieldSettingsClient fieldSettings;
				if (_TableFieldSettingsDictionary.TryGetValue(key, out fieldSettings)) 
				{
					fieldSettings.ValueFormat = CustomFormat;
				}
			}
		}
		
		private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			_TreeViewSelect = true;
			CheckBox check_in_table = _AttributeTreeViewControl2._CheckBox_InsertAsList;
			// Chained assignment: it disables the Table, RemoveEmptyTable and List checkboxes and
			// sets boolean to false.
			bool boolean =
				_AttributeTreeViewControl2._CheckBox_InsertAsTable.Enabled =
				_AttributeTreeViewControl2._RemoveEmptyTableCheckBox.Enabled =
				check_in_table.Enabled = false;
			
			
			var path = e.Node.FullPath;	
			TableFieldSettingsClient fieldSettings;
			// fieldSettings stays null when the node is not checked, which selects the default
			// format branches below.
			_TableFieldSettingsDictionary.TryGetValue(path, out fieldSettings);
			
			_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = false;
			
			if (_AttributeTreeViewControl2.SelectedAttribute != null)
			{
				CustomFormat = null;
				// The three format branches differ only in defaults. A stored ValueFormat takes
				// priority; otherwise Date uses index 1, DateTime uses index 7 and Time uses index
				// 0.
				_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = (boolean = _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Date);
				if (boolean)
				{
					_AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);
					if (fieldSettings != null && fieldSettings.ValueFormat != null) {
						CustomFormat = fieldSettings.ValueFormat;
						_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem = new FormatDateTimeControl.DateTimeFormatItem(CustomFormat);
					}
					else
					{
						// Setting SelectedIndex raises SelectedIndexChanged, but that handler
						// returns early while _TreeViewSelect is true, so CustomFormat must be
						// assigned here as well.
						_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 1;
						CustomFormat = "MMMd M yyyy";
					}
				}
				else
				{
					_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = (boolean = _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.DateTime);
					if (boolean)
					{
						_AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);
						if (fieldSettings != null && fieldSettings.ValueFormat != null)
						{
							CustomFormat = fieldSettings.ValueFormat;
							_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem = new FormatDateTimeControl.DateTimeFormatItem(CustomFormat);
						}
						else
						{
							CustomFormat = "dd.MM.yyyy HH:mm:ss tt";
							_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 7;
						}
					}
					else
					{
						_AttributeTreeViewControl2._FormatDateTimeComboBox.Visible = (boolean = _AttributeTreeViewControl2.SelectedAttribute.Format == AttributeFormat.Time);
						if (boolean)
						{
							_AttributeTreeViewControl2._FormatDateTimeComboBox.ReloadItems(_AttributeTreeViewControl2.SelectedAttribute.Format);
							if (fieldSettings != null && fieldSettings.ValueFormat != null) 
							{
								CustomFormat = fieldSettings.ValueFormat;
								_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedItem = new FormatDateTimeControl.DateTimeFormatItem(CustomFormat);
							}
							else
							{
								// Uses the current culture's long time pattern, for example
								// "h:mm:ss tt" under en-US.
								CustomFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
								_AttributeTreeViewControl2._FormatDateTimeComboBox.SelectedIndex = 0;
							}
						}
					}
				}
			}
			// Cleared only at the end, so that every control change above is ignored by the
			// handlers.
			_TreeViewSelect = false;
		}
		#endregion

		#region Properties
		private string CustomFormat
		{
			get {
				return _CustomFormat;
			}
			set {
				_CustomFormat = value;
			}
		}
		
		private void _RemoveEmptyTableCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_TreeViewSelect)
				return;
			RemoveEmptyTable = false;
		}
		
		private void _CheckBox_ShowHiddenAttributes_CheckedChanged(object sender, EventArgs e)
		{
			// Not guarded by _TreeViewSelect. LoadComponentSettings checks this box, so this
			// handler copies the loaded value into ShowHiddenAttributes, which
			// SaveComponentSettings later writes back.
			ShowHiddenAttributes = AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.Checked;
		}

		void _CheckBox_InsertAsTable_CheckedChanged(object sender, EventArgs e)
		{
			if (_TreeViewSelect)
				return;
			InsertAsTable = false;
			// Mirror of the check in the List handler: checking Table while List is checked
			// unchecks List.
			if (_AttributeTreeViewControl2._CheckBox_InsertAsList.Checked && _AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked)
			{
				_AttributeTreeViewControl2._CheckBox_InsertAsList.Checked = false;
			}
		}
		/// <summary>
		/// Returns true only when both arrays are non-null, non-empty, of equal length and equal
		/// element by element. For example, {"A","B"} and {"A","B"} give true, {"A"} and {"A","B"}
		/// give false, and two empty arrays give false.
		/// </summary>
		public static bool PathEquals(string[] path1, string[] path2)
		{
			if (path1 == null || path2 == null || path1.Length == 0 || path2.Length == 0) 
			{ 
				return false; 
			}
			int length1 = path1.Length;
			int length2 = path2.Length; 
			if (length1 != length2)
			{
				return false;
			}
			int i = 0;
			// Stops at the first mismatch; i reaches length1 only if every element matched.
			while (i < length1 && path1[i] == path2[i])
				i++;
			if (i == length1)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Linear scan of the grid columns. Returns the first column whose Attribute is an
		/// AttributePathHelper with a matching full path. Returns null when there is no match or
		/// attributePath is null.
		/// </summary>
		private IDataGridViewFieldSettings _GetDataGridColumn(ObjectContainerControl dataGrid, string attributePath)
		{
			for (int i = 0; i < dataGrid.Columns.Count; i++)
			{
				IDataGridViewFieldSettings fieldSetting = dataGrid.Columns[i];
				if (fieldSetting != null)
				{
					AttributePathHelper attributePathHelper = fieldSetting.Attribute as AttributePathHelper;
					if (attributePath != null && attributePathHelper != null && attributePathHelper.AttributeFullPath == attributePath)
					{
						return fieldSetting;
					}
				}
			}
			return null;
		}
		private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView.TreeNodeData treeNodeData = e.Node.Tag as Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView.TreeNodeData;
			// Nodes without a TreeNodeData tag never produce columns.
			if (treeNodeData == null)
				return;

			IAttributeDescriptionHolder att = treeNodeData.Attribute;
			IDataGridViewFieldSettings columnField = _GetDataGridColumn(_PreviewContainerControl, e.Node.FullPath);
			
			if (e.Node.Checked)
			{
				// An existing column for this path means the node is already represented, so no
				// duplicate is added.
				if (columnField != null)
					return;
				IAttributeDescriptionHolder[] attributes;
				ICategoryDescriptionHolder[] categories;
				_AttributeTreeViewControl2.AttributeTreeViewControl.GetNodeAttributes(e.Node, out attributes, out categories);
				string[] attributeUniqueNames;
				string[] categoryUniqueNames;
				AttributeTreeViewControl.GetAttributeUniqueNames(attributes, out attributeUniqueNames, categories, out categoryUniqueNames);
				// The last entry of attributes is used as the column attribute, so attributes must
				// be non-empty. The node's full path is stored with it so that later lookups can
				// map the column back to the node.
				AttributePathHelper attributePath = new AttributePathHelper(attributes[attributes.Length - 1], e.Node.FullPath);
				TableFieldSettingsClient tableFieldSettings = new TableFieldSettingsClient();
				
				tableFieldSettings.DisplayName = e.Node.Text;
				tableFieldSettings.Name = treeNodeData.Attribute.Name;
				tableFieldSettings.AttributeUniqueNames = attributeUniqueNames;
				tableFieldSettings.CategoryUniqueNames = categoryUniqueNames;
				tableFieldSettings.Attribute = attributePath;
				// Initial width is 120 and minimum width is 20. The OK handler later copies the
				// actual width from the grid.
				tableFieldSettings.Width = 120;
				tableFieldSettings.MinimumWidth = 20;
				tableFieldSettings.Visible = true;
				tableFieldSettings.Resizable = true;
				
				// The grid's display properties are copied back so that the stored settings match
				// what the grid assigned.
				columnField = _PreviewContainerControl.Columns.Add(tableFieldSettings);
				columnField.Visible = true;
				tableFieldSettings.DisplayIndex = columnField.DisplayIndex;
				tableFieldSettings.DisplayFlags = columnField.DisplayFlags;
				tableFieldSettings.DisplayImage = columnField.DisplayImage;
				tableFieldSettings.BackColor =  columnField.BackColor;
				tableFieldSettings.Alignment = columnField.Alignment;
				tableFieldSettings.SortIndex = columnField.SortIndex;
				tableFieldSettings.SortOrder = (Dravodor.JalmeZo.Reporting.Templates.FieldSortOrder)columnField.SortOrder;
				
				// CustomFormat belongs to the selected node. Checking any other node therefore
				// stores no format.
				tableFieldSettings.ValueFormat = e.Node == _AttributeTreeViewControl2.TreeView.SelectedNode ? CustomFormat : null;
				
				// The indexer overwrites any stale entry for the same path instead of throwing.
				_TableFieldSettingsDictionary[e.Node.FullPath] = tableFieldSettings;
			}
			else if (columnField != null)
			{
				_TableFieldSettingsDictionary.Remove(e.Node.FullPath);
				_PreviewContainerControl.Columns.Remove(columnField);
			}
			// Skipped by the early return above; in that case the column count did not change.
			_UpdateControls();
		}

		public IJalmeZoSession Session
		{
			get
			{
				return _Session;
			}
			set
			{
				// Also hands the session to the tree control, which needs it to load attributes.
				_AttributeTreeViewControl2.Session = _Session = value;
			}
		}
		
		public bool InsertAsTable { get; set; }
		public bool InsertAsList { get; set; }
		public bool RemoveEmptyTable { get; set; }
		public bool ShowHiddenAttributes { get; set; }
		
		public string[] ExpandedNodes
		{
			get
			{
				return _AttributeTreeViewControl2.ExpandedNodes;
			}
			set
			{
				_AttributeTreeViewControl2.ExpandedNodes = value;
			}
		}

		public string SelectionPath
		{
			get
			{
				return _AttributeTreeViewControl2.SelectionPath;
			}
			set
			{
				_AttributeTreeViewControl2.SelectionPath = value;
			}
		}
		
		public AttributeTreeViewControl2 AttributeTreeViewControl2
		{
			get
			{
				return _AttributeTreeViewControl2;
			}
		}

		/// <summary>
		/// Filled by the OK handler. Entries are indexed by column display index.
		/// </summary>
		public TableFieldSettingsClient[] FieldSettingsList
		{
			get
			{
				return _FieldSettings;
			}
		}
		#endregion

		#region Event handler methods

		/// <summary>
		/// Collects the settings of the preview columns and closes the dialog.
		/// </summary>
		void _Button_OK_Click(object sender, System.EventArgs e)
		{
			// Each column is stored at its DisplayIndex, so the array follows the on-screen order.
			// For example, if column B is dragged before A, B lands in slot 0 and A in slot 1.
			// Columns whose Attribute is not an AttributePathHelper leave their slot null.
			_FieldSettings = new TableFieldSettingsClient[_PreviewContainerControl.Columns.Count];
			for (int i = 0; i < _PreviewContainerControl.Columns.Count; i++)
			{
				IDataGridViewFieldSettings columnField = _PreviewContainerControl.Columns[i];
				if (columnField != null)
				{
					AttributePathHelper attributePath = columnField.Attribute as AttributePathHelper;
					if (attributePath != null)
					{
						// Throws KeyNotFoundException if the path has no entry. Every column that
						// AfterCheck adds has one.
						TableFieldSettingsClient fieldSettings = _TableFieldSettingsDictionary[attributePath.AttributeFullPath];
						// Width, order and sort state are re-read because the user may have
						// resized, moved or sorted columns since checking the node.
						fieldSettings.DisplayIndex = columnField.DisplayIndex;
						fieldSettings.DisplayFlags = columnField.DisplayFlags;
						fieldSettings.SortIndex = columnField.SortIndex;
						fieldSettings.SortOrder = (Dravodor.JalmeZo.Reporting.Templates.FieldSortOrder)columnField.SortOrder;
						fieldSettings.Width = columnField.Width;
						_FieldSettings[columnField.DisplayIndex] = fieldSettings;
					}
				}
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Closes the dialog.
		/// </summary>
		void _Button_Cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		#endregion
		void _UpdateControls()
		{
			// OK is enabled only while at least one column is previewed.
			_Button_OK.Enabled = _PreviewContainerControl.Columns.Count > 0;
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Sets the initial OK state before the user sees the form.
			_UpdateControls();
		}
		#region IPersistComponentSettings implementation
		public void LoadComponentSettings()
		{
			// Checking the boxes below raises their CheckedChanged handlers; whether they act
			// depends on _TreeViewSelect at that time.
			_Settings.Reload();
			AttributeTreeViewControl2._CheckBox_ShowHiddenAttributes.Checked = _Settings.ShowHiddenAttributes;
			AttributeTreeViewControl2._CheckBox_InsertAsTable.Checked = _Settings.InsertAsTable;
			AttributeTreeViewControl2._CheckBox_InsertAsList.Checked = _Settings.InsertAsList;
			AttributeTreeViewControl2._RemoveEmptyTableCheckBox.Checked = _Settings.RemoveEmptyTable;
		
			// The settings store keeps expanded nodes as a StringCollection, which is converted to
			// the tree's string array.
			ExpandedNodes = AttributeTreeViewForm.StringCollectionToStringArray(_Settings.ExpandedNodes);
			SelectionPath = _Settings.SelectionPath;
			
		}

		public void ResetComponentSettings()
		{
			// Resets only the stored values; the controls on screen are left as they are.
			_Settings.Reset();
		}
		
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
			get
			{
				return _Settings.SettingsKey;
			}
			set
			{
				// Passes through to the settings store so that different keys keep separate saved
				// settings.
				_Settings.SettingsKey = value;
			}
		}
		#endregion
		
		#region Misc
		/// <summary>
		/// Closes the dialog if MS Word application window is closed.
		/// </summary>
		public void OnWordAppQuit()
		{
			// Setting DialogResult on a form shown modally closes it.
			DialogResult = DialogResult.Cancel;
		}
		#endregion
	}
}
