/*
 * A dialog that lists attributes from other categories that the current object's category does not
 * have yet, lets the user tick and edit them, and creates the ticked ones on the object.
 * LoadSourceFields fills the grid and stores an AttributeInfoHolder in each row's Tag. The cell
 * event handlers trim, validate and colour the rows, and they keep _AttributesRowIndexToAdd in
 * step with the ticked rows. The Add click reads those rows, creates one attribute per row inside
 * a single transaction and closes the dialog with OK. _Loading is shared between filling and
 * change tracking, so values set by code are not counted as user ticks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using String = System.String;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.AddingAttributes
{
	/// <summary>
	/// Summary description for AddingAttributesForm.
	/// </summary>
	public class AddingAttributesForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each value is cast to Int32 and used as a cell index, so the order must match the
		/// columns added in InitializeComponent: Add, _ColumnAttributeName, _ColumnCategoryName,
		/// _ColumnFormat, _ColumnDescription, Category, _ColumnAttributeTag.
		/// </summary>
		private enum ColumnNames
		{
			AttributeChecked, AttributeDisplayName, AttributeUniqueName, AttributeFormat, AttributeDescription, 
				CategoryDisplayName, AttributePropertyTag
		}

		/// <summary>
		/// Stored in a row's Tag. The flag stays true only while an attribute is the sole one seen
		/// with its unique name. For example, name X arrives first with tag A (true), then with tag
		/// B: A is set to false and B is created false, so both rows are painted coral.
		/// </summary>
		private class AttributeInfoHolder
		{
			private IAttributeDescriptionHolder _Attribute;
			private bool _FirstWithSameUniqueName;

			public AttributeInfoHolder(IAttributeDescriptionHolder attribute, bool firstWithSameUniqueName)
			{
				_Attribute = attribute;
				_FirstWithSameUniqueName = firstWithSameUniqueName;
			}

			public IAttributeDescriptionHolder Attribute
			{
				get { return _Attribute; }
			}

			public bool FirstWithSameUniqueName
			{
				get { return _FirstWithSameUniqueName; }
				set { _FirstWithSameUniqueName = value; }
			}
		}

		/// <summary>
		/// When the object's own category has this name, attributes of all categories are offered;
		/// otherwise only those of the document type categories are offered.
		/// </summary>
		public const string CategoryUniqueName = "JalmeZo.System.Category";

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Used as a set of ticked row indexes. Sorting moves rows, so the Sorted handler rebuilds
		/// it.
		/// </summary>
		private Dictionary<Int32, Object> _AttributesRowIndexToAdd = new Dictionary<Int32, Object>(); // Int32 - RowIndex. Value is unused
		private Button _ButtonAppendAttributes;
		private DataGridView _DataGridView;
		private Button _ButtonCancel;
		private Label _InfoLabel;
		private DataGridViewCheckBoxColumn Add;
		private DataGridViewTextBoxColumn _ColumnAttributeName;
		private DataGridViewTextBoxColumn _ColumnCategoryName;
		private DataGridViewTextBoxColumn _ColumnFormat;
		private DataGridViewTextBoxColumn _ColumnDescription;
		private DataGridViewTextBoxColumn Category;
		private DataGridViewTextBoxColumn _ColumnAttributeTag;

		private IObjectHolder _Object;
		/// <summary>
		/// True while the constructor and LoadSourceFields fill the grid, so CellValueChanged
		/// ignores values set by code.
		/// </summary>
		private Boolean _Loading;

		public AddingAttributesForm()
		{
			// 
			// Required for Windows Form Designer support
			// 
			_Loading = true;
			InitializeComponent();

			this.Icon = Properties.Resources.IconAddingAttributesForm;
			_Loading = false;
			FontApplier.ApplyFont(this);
		}

		/// <summary>
		/// Copies each ticked row's description and overrides its OID, display name and
		/// description. It then creates all of them in one transaction. On any exception the error
		/// is shown and the dialog stays open without a DialogResult.
		/// </summary>
		private void _ButtonAppendAttributes_Click(object sender, EventArgs e)
		{
			try
			{
				using (new FUIS.SystemWaitCursor())
				{
					List<AttributeDescription> attributeDescriptions = new List<AttributeDescription>(_AttributesRowIndexToAdd.Count);
					foreach (KeyValuePair<Int32, Object> kvp in _AttributesRowIndexToAdd)
					{
						AttributeInfoHolder holder = (AttributeInfoHolder)_DataGridView.Rows[kvp.Key].Tag;
						AttributeDescription attrDescription = holder.Attribute.AttributeDescription;
						// New attributes get DefaultUserOID instead of the OID of the attribute
						// they were copied from.
						attrDescription.AttributeOID = UserPropertyTag.DefaultUserOID;
						attrDescription.DisplayName = (String)_DataGridView.Rows[kvp.Key].Cells[(Int32)ColumnNames.AttributeDisplayName].Value;
						// Only a string cell overrides the description; a null cell keeps the
						// copied one.
						if (_DataGridView.Rows[kvp.Key].Cells[(Int32)ColumnNames.AttributeDescription].Value is String)
						{
							attrDescription.Description = (String)_DataGridView.Rows[kvp.Key].Cells[(Int32)ColumnNames.AttributeDescription].Value;
						}
						attributeDescriptions.Add(attrDescription);
					}

					using (ITransaction transaction = _Object.Session.TransactionManager.BeginTransactionIfNotExist())
					{
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager categoriesManager = _Object.Session.ObjectDataManager.CategoriesManager;
						for (Int32 i = 0; i < attributeDescriptions.Count; i++)
						{
							categoriesManager.CreateAttribute(_Object.Id, attributeDescriptions[i], 
								(AttributeDescription.Fields)1535);
						}
						// Commit runs only when a non-null transaction came back from
						// BeginTransactionIfNotExist.
						if (transaction != null)
						{
							transaction.Commit();
						}
					}
				}
			}
			catch (Exception ex)
			{
				ShowException(ex);
				return;
			}
			this.DialogResult = DialogResult.OK;
			return;
		}

		private void ShowException(Exception e)
		{
			ExceptionForm.ShowException(e, this.Text);
		}

		#region Fill source fields

		/// <summary>
		/// Fills the grid for the given object; a null object leaves the grid untouched. An
		/// attribute is skipped when its unique name already exists on the object, when its OID was
		/// seen earlier, or when its name and property tag were seen earlier. Errors are shown, and
		/// the rows added up to that point stay in the grid.
		/// </summary>
		public void LoadSourceFields(IObjectHolder objectHolder)
		{
			if (objectHolder == null)
			{
				return;
			}
			_Loading = true;
			try
			{
				_Object = objectHolder;

				// Set of attribute OIDs already turned into rows, so an attribute shared by
				// several categories appears once.
				Dictionary<DS.OID, Object> foundObjects = new Dictionary<DS.OID, Object>(OID.EqualityComparer.Instance);
				// Unique name, then property tag, mapped to the holder of the row already added
				// for that pair.
				Dictionary<String, Dictionary<DS.TPropertyTag, AttributeInfoHolder>> processedAttributes = new Dictionary<String, Dictionary<DS.TPropertyTag, AttributeInfoHolder>>();
				ICategoryDescriptionHolder[] categories = null;

				String displayName = _Object.DisplayName;
				if (_Object.Category.Name == CategoryUniqueName)
				{
					this.Text = String.Format(Resource.AppendAttributesToCategory, displayName);
					categories = _Object.Session.CategoriesManager.GetCategories(null);
					_InfoLabel.Text = String.Format(Resource.SelectAttributes, displayName);
				}
				else
				{
					this.Text = String.Format(Resource.AppendFieldsToDocumentType, displayName);
					_InfoLabel.Text = String.Format(Resource.SelectDocumentType, displayName);
					// If we want to append attributes only to the particular document type we need to find 
					// all categories of document types.
					ICategoryDescriptionHolder[] documentTypeCategories = _Object.Session.CategoriesManager.FindCategories(new String[] { "JalmeZo.Business logic.Document type dictionary" });
					// No document type category was found, so the grid stays empty; the finally
					// block still resets _Loading.
					if (documentTypeCategories == null || documentTypeCategories.Length == 0)
					{
						return;
					}
					// In this sample we want to get all types of all dictionaries.
					DS.OID dictionariesRootOID = Schema.Objects.RootObjectOID;
					dictionariesRootOID.uid.Data1 = 4; // Types dictionaries root
					// The "Document types" attribute tag of the first found category selects which
					// children of the dictionaries root are read; their categories become the
					// source list.
					DS.TPropertyTag dictionaryTag = documentTypeCategories[0]["Document types"].Tag;

					DS.OID[] childs = _Object.Session.ObjectDataManager.GetChildren(new DS.OID[] { dictionariesRootOID }, new DS.TPropertyTag[] { dictionaryTag }, default(DS.TableRestriction), true, true);

					categories = _Object.Session.CategoriesManager.GetCategories(childs);
				}
				// At first we ingore all attributes that are already added
				Dictionary<String, Object> assignedAttributesNames = new Dictionary<String, Object>();
				// Names of attributes the object's category already has, kept as a set to hide
				// them from the list.
				IAttributeDescriptionHolder[] attributes = _Object.Category.Attributes;
				if (attributes != null)
				{
					for (Int32 i = 0; i < attributes.Length; i++)
					{
						assignedAttributesNames[attributes[i].Name] = null;
					}
				}

				for (Int32 i = 0; i < categories.Length; i++)
				{
					if (categories[i] == null || categories[i].Attributes == null)
					{
						continue;
					}
					for (Int32 j = 0; j < categories[i].Attributes.Length; j++)
					{
						if (categories[i].Attributes[j] == null)
						{
							continue;
						}
						IAttributeDescriptionHolder attributeDescriptionHolder = categories[i].Attributes[j];
						if (assignedAttributesNames.ContainsKey(attributeDescriptionHolder.Name))
						{
							continue;
						}
						if (foundObjects.ContainsKey(attributeDescriptionHolder.AttributeDescription.AttributeOID))
						{
							continue;
						}
						foundObjects[attributeDescriptionHolder.AttributeDescription.AttributeOID] = null;

						Dictionary<DS.TPropertyTag, AttributeInfoHolder> processedAttributesWithSameName;
						Boolean firstWithSameUniqueName = false;
						// The first attribute seen with a given unique name starts a new group and
						// is marked as first.
						if (!processedAttributes.TryGetValue(attributeDescriptionHolder.Name, out processedAttributesWithSameName))
						{
							processedAttributesWithSameName = new Dictionary<DS.TPropertyTag, AttributeInfoHolder>();
							processedAttributes.Add(attributeDescriptionHolder.Name, processedAttributesWithSameName);
							firstWithSameUniqueName = true;
						}
						AttributeInfoHolder attributeInfoHolder;
						// Please note. We use only PropertyTag to check equality. Another values with the same PropertyTag may differ
						// User or system format/attributes etc.
						if (processedAttributesWithSameName.TryGetValue(attributeDescriptionHolder.Tag, out attributeInfoHolder))
						{
							continue;
						}
						// A second tag under the same unique name marks every earlier row in the
						// group as not first.
						if (!firstWithSameUniqueName)
						{
							foreach (KeyValuePair<DS.TPropertyTag, AttributeInfoHolder> kvp in processedAttributesWithSameName)
							{
								kvp.Value.FirstWithSameUniqueName = false;
							}
						}
						attributeInfoHolder = new AttributeInfoHolder(attributeDescriptionHolder, firstWithSameUniqueName);
						processedAttributesWithSameName[attributeDescriptionHolder.Tag] = attributeInfoHolder;

						// Cell values are set while _Loading is true, so these rows are not
						// tracked as ticked.
						Int32 rowIndex = _DataGridView.Rows.Add();
						_DataGridView.Rows[rowIndex].Tag = attributeInfoHolder;
						DataGridViewCellCollection cellCollection = _DataGridView.Rows[rowIndex].Cells;
						cellCollection[(Int32)ColumnNames.AttributeChecked].Value = false;
						cellCollection[(Int32)ColumnNames.AttributeDisplayName].Value = attributeDescriptionHolder.DisplayName;
						cellCollection[(Int32)ColumnNames.AttributeUniqueName].Value = attributeDescriptionHolder.Name;
						cellCollection[(Int32)ColumnNames.AttributeFormat].Value = ApplicationServer.Converters.AttributeFormat.ToString(attributeDescriptionHolder.Format);
						cellCollection[(Int32)ColumnNames.AttributeDescription].Value = attributeDescriptionHolder.AttributeDescription.Description;
						cellCollection[(Int32)ColumnNames.AttributePropertyTag].Value = PropertyTag.ToString(attributeDescriptionHolder.Tag);
						cellCollection[(Int32)ColumnNames.CategoryDisplayName].Value = attributeDescriptionHolder.ParentCategory;
					}
				}

				// Starts at 1 to skip the checkbox column. Setting AllCells for a moment measures
				// the width of the loaded content; the old mode is then restored and the measured
				// width kept, so the user can still resize the column.
				for (Int32 i = 1; i < _DataGridView.Columns.Count; i++)
				{
					DataGridViewAutoSizeColumnMode mode = _DataGridView.Columns[i].AutoSizeMode;
					_DataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
					Int32 width = _DataGridView.Columns[i].Width;
					_DataGridView.Columns[i].AutoSizeMode = mode;
					_DataGridView.Columns[i].Width = width;
				}

				this._UpdateButtonsState();
				return;
			}
			catch (Exception e)
			{
				ShowException(e);
			}
			finally
			{
				_Loading = false;
			}
			return;
		}

		#endregion

		#region Event handlers for dataGrid1

		/// <summary>
		/// The later rules override the earlier ones: odd rows get LightGray plus 20 per channel
		/// (211 to 231), name clashes get LightCoral, and ticked rows get LightGoldenrodYellow.
		/// </summary>
		private void _DataGridView_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex % 2 != 0)
			{
				// Change color of the backgroun
				e.CellStyle.BackColor = Color.FromArgb(Color.LightGray.A, Color.LightGray.R + 20, Color.LightGray.G + 20, Color.LightGray.B + 20);
			}
			AttributeInfoHolder attrHolder = _DataGridView.Rows[e.RowIndex].Tag as AttributeInfoHolder;
			if (attrHolder != null && !attrHolder.FirstWithSameUniqueName)
			{
				e.CellStyle.BackColor = Color.LightCoral;
			}
			// The cast works because every row's checkbox is set to false when the row is added.
			if ((Boolean)_DataGridView.Rows[e.RowIndex].Cells[(Int32)ColumnNames.AttributeChecked].Value)
			{
				e.CellStyle.BackColor = Color.LightGoldenrodYellow;
			}
		}

		/// <summary>
		/// Repaints the row after a checkbox edit so its ticked colour shows at once.
		/// </summary>
		private void _DataGridView_CellEndEdit(Object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == (Int32)ColumnNames.AttributeChecked)
			{
				_DataGridView.InvalidateRow(e.RowIndex);
			}
		}

		/// <summary>
		/// A display name that is empty or only whitespace keeps the cell in edit mode.
		/// </summary>
		private void _DataGridView_CellValidating(Object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (e.ColumnIndex == (Int32)ColumnNames.AttributeDisplayName && e.FormattedValue != null)
			{
				String displayName = e.FormattedValue as String;
				if (displayName != null)
				{
					displayName = displayName.Trim();
				}
				if (String.IsNullOrEmpty(displayName))
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Trims display names and descriptions before they are stored. ParsingApplied is set only
		/// when trimming changed the text, so unchanged text goes through the grid's normal
		/// parsing.
		/// </summary>
		private void _DataGridView_CellParsing(Object sender, DataGridViewCellParsingEventArgs e)
		{
			if (e.ColumnIndex == (Int32)ColumnNames.AttributeDisplayName || e.ColumnIndex == (Int32)ColumnNames.AttributeDescription)
			{
				String value = e.Value as String; 
				if (!String.IsNullOrEmpty(value))
				{
					String valueTrimmed = value.Trim();
					if (valueTrimmed != value)
					{
						e.Value = valueTrimmed;
						e.ParsingApplied = true;
					}
				}
			}
		}
		
		/// <summary>
		/// Setting the checkbox for an edited name or description raises this event again for the
		/// checkbox column. That second call adds the row to the set and enables the Add button.
		/// </summary>
		private void _DataGridView_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
		{
			if (_Loading)
			{
				return;
			}
			if (e.ColumnIndex == (Int32)ColumnNames.AttributeChecked)
			{
				if ((Boolean)_DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)
				{
					_AttributesRowIndexToAdd[e.RowIndex] = null;
				}
				else
				{
					_AttributesRowIndexToAdd.Remove(e.RowIndex);
				}
				_UpdateButtonsState();
			}
			if (e.ColumnIndex == (Int32)ColumnNames.AttributeDisplayName)
			{
				_DataGridView.Rows[e.RowIndex].Cells[(Int32)ColumnNames.AttributeChecked].Value = true;
				_DataGridView.InvalidateRow(e.RowIndex);
			}
			if (e.ColumnIndex == (Int32)ColumnNames.AttributeDescription)
			{
				_DataGridView.Rows[e.RowIndex].Cells[(Int32)ColumnNames.AttributeChecked].Value = true;
				_DataGridView.InvalidateRow(e.RowIndex);
			}
		}

		#endregion

		/// <summary>
		/// The Add button is enabled only when at least one row is ticked.
		/// </summary>
		private void _UpdateButtonsState()
		{
			_ButtonAppendAttributes.Enabled = _AttributesRowIndexToAdd.Count > 0;
		}

		/// <summary>
		/// The checkbox column sorts automatically and sorting changes row indexes, so the set is
		/// rebuilt from the rows' current checkbox values.
		/// </summary>
		private void _DataGridView_Sorted(Object sender, EventArgs e)
		{
			_AttributesRowIndexToAdd.Clear();
			foreach (DataGridViewRow row in _DataGridView.Rows)
			{
				if ((Boolean)row.Cells[(Int32)ColumnNames.AttributeChecked].Value)
				{
					_AttributesRowIndexToAdd[row.Index] = null;
				}
			}
			_UpdateButtonsState();
		}

		#region Dispose / Generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit Dispose call, not from
			// finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._ButtonAppendAttributes = new System.Windows.Forms.Button();
            this._DataGridView = new System.Windows.Forms.DataGridView();
            this.Add = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._ColumnAttributeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ColumnCategoryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ColumnFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Category = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ColumnAttributeTag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._InfoLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonAppendAttributes
            // 
            this._ButtonAppendAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonAppendAttributes.Location = new System.Drawing.Point(348, 265);
            this._ButtonAppendAttributes.Name = "_ButtonAppendAttributes";
            this._ButtonAppendAttributes.Size = new System.Drawing.Size(75, 23);
            this._ButtonAppendAttributes.TabIndex = 1;
            this._ButtonAppendAttributes.Text = "Add";
            this._ButtonAppendAttributes.UseVisualStyleBackColor = true;
            this._ButtonAppendAttributes.Click += new System.EventHandler(this._ButtonAppendAttributes_Click);
            // 
            // _DataGridView
            // 
            this._DataGridView.AllowUserToAddRows = false;
            this._DataGridView.AllowUserToDeleteRows = false;
            this._DataGridView.AllowUserToOrderColumns = true;
            this._DataGridView.AllowUserToResizeRows = false;
            this._DataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DataGridView.ColumnHeadersHeight = 20;
            this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this._DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Add,
            this._ColumnAttributeName,
            this._ColumnCategoryName,
            this._ColumnFormat,
            this._ColumnDescription,
            this.Category,
            this._ColumnAttributeTag});
            this._DataGridView.Location = new System.Drawing.Point(12, 50);
            this._DataGridView.MultiSelect = false;
            this._DataGridView.Name = "_DataGridView";
            this._DataGridView.RowHeadersVisible = false;
            this._DataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DataGridView.RowTemplate.Height = 20;
            this._DataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this._DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._DataGridView.Size = new System.Drawing.Size(489, 209);
            this._DataGridView.TabIndex = 0;
            this._DataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._DataGridView_CellFormatting);
            this._DataGridView.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this._DataGridView_CellParsing);
            this._DataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._DataGridView_CellValidating);
            this._DataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._DataGridView_CellEndEdit);
            this._DataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._DataGridView_CellValueChanged);
            this._DataGridView.Sorted += new System.EventHandler(this._DataGridView_Sorted);
            // 
            // Add
            // 
            this.Add.HeaderText = "";
            this.Add.Name = "Add";
            this.Add.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Add.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Add.Width = 25;
            // 
            // _ColumnAttributeName
            // 
            this._ColumnAttributeName.HeaderText = "Attribute name";
            this._ColumnAttributeName.Name = "_ColumnAttributeName";
            this._ColumnAttributeName.Width = 115;
            // 
            // _ColumnCategoryName
            // 
            this._ColumnCategoryName.HeaderText = "Unique name";
            this._ColumnCategoryName.Name = "_ColumnCategoryName";
            this._ColumnCategoryName.ReadOnly = true;
            this._ColumnCategoryName.Width = 114;
            // 
            // _ColumnFormat
            // 
            this._ColumnFormat.HeaderText = "Format";
            this._ColumnFormat.Name = "_ColumnFormat";
            this._ColumnFormat.ReadOnly = true;
            this._ColumnFormat.Width = 115;
            // 
            // _ColumnDescription
            // 
            this._ColumnDescription.HeaderText = "Description";
            this._ColumnDescription.Name = "_ColumnDescription";
            this._ColumnDescription.Width = 114;
            // 
            // Category
            // 
            this.Category.HeaderText = "Category";
            this.Category.Name = "Category";
            this.Category.ReadOnly = true;
            // 
            // _ColumnAttributeTag
            // 
            this._ColumnAttributeTag.HeaderText = "Property tag";
            this._ColumnAttributeTag.Name = "_ColumnAttributeTag";
            this._ColumnAttributeTag.ReadOnly = true;
            this._ColumnAttributeTag.Width = 115;
            // 
            // _ButtonCancel
            // 
            this._ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Location = new System.Drawing.Point(429, 265);
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this._ButtonCancel.TabIndex = 2;
            this._ButtonCancel.Text = "Cancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _InfoLabel
            // 
            this._InfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._InfoLabel.AutoEllipsis = true;
            this._InfoLabel.Location = new System.Drawing.Point(9, 9);
            this._InfoLabel.Name = "_InfoLabel";
            this._InfoLabel.Size = new System.Drawing.Size(492, 38);
            this._InfoLabel.TabIndex = 3;
            // 
            // AddingAttributesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.ClientSize = new System.Drawing.Size(513, 300);
            this.Controls.Add(this._InfoLabel);
            this.Controls.Add(this._ButtonCancel);
            this.Controls.Add(this._DataGridView);
            this.Controls.Add(this._ButtonAppendAttributes);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddingAttributesForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
