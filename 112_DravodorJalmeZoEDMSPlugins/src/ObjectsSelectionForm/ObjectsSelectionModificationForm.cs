/*
 * Shows an object container's grid as a picking dialog and records the picked objects in
 * _SelectedItems, keyed by OID. The form installs itself as the grid control's column value
 * provider and style formatter, handles the check column and blocked rows itself, and forwards
 * every other call to the control's defaults. With MultiCheck the picks are toggled through
 * SelectItem from clicks, keys and edits. Without it, the grid's own row selection is read back
 * each time SelectedObjects is read. The Shown handler adds the check column and attaches the
 * container, and FormClosing saves the window size to UserSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.EDMS.Plugins.ObjectsSelectionForm
{
	public partial class ObjectsSelectionModificationForm : Form, IColumnValueProvider, IStyleFormatter
	{
		#region Private fields
		/// <summary>
		/// Column index of the last content click or double click. Space toggles rows only when
		/// this is nonzero or several rows are selected.
		/// </summary>
		private int _LastColumnClicked;
		private Color _BlockedItemsColor = Color.LightGray;
		/// <summary>
		/// Picks keyed by OID. SelectItem stores false. Values from the SelectedObjects setter are
		/// kept as given, and a true value marks a row as blocked: ApplyCellStyle greys it, and
		/// with BlockSelected, SelectItem never removes it.
		/// </summary>
		Dictionary<OID, object> _SelectedItems = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
		/// <summary>
		/// Container passed to the constructor. It is attached to the control only by the Shown
		/// handler.
		/// </summary>
		protected IObjectContainer _ObjectContainer = null;
		/// <summary>
		/// The control's default provider, captured in the constructor. Most IColumnValueProvider
		/// calls are forwarded to it.
		/// </summary>
		private IColumnValueProvider _ColumnValueProviderBase;
		private bool _MultiCheck = false;
		/// <summary>
		/// When true, the Shown handler restricts the control by the container's Restriction before
		/// attaching the container.
		/// </summary>
		private bool _SetObjectContainerRestriction = false;
		/// <summary>
		/// Cached regular-style font, together with the font it was built from, so ApplyCellStyle
		/// avoids creating a new Font for every cell.
		/// </summary>
		private Font _RegularFont;
		private Font _RegularFontBase;
		#endregion Private fields

		#region Public properties

		public IObjectContainer ObjectContainer
		{
			get { return _ObjectContainerControl.ObjectContainer; }
			set { _ObjectContainerControl.ObjectContainer = value; }
		}

		public bool SetObjectContainerRestriction
		{
			get { return _SetObjectContainerRestriction; }
			set { _SetObjectContainerRestriction = value; }
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		public string Title
		{
			get { return lbTitle.Text; }
			set { lbTitle.Text = value; }
		}

		public bool AllowOKWithoutItemSelection { get; set; }

		/// <summary>
		/// Without MultiCheck, the getter rebuilds the dictionary from the grid's selected rows
		/// with null values on every read, dropping earlier entries. With MultiCheck it returns the
		/// live dictionary. Either way, callers get the internal instance.
		/// </summary>
		public Dictionary<OID, object> SelectedObjects
		{
			get 
			{
				if (!MultiCheck)
				{
					_SelectedItems.Clear();
					var oids = _GetSelectedObjectsOIDs();
					if (oids != null && oids.Count > 0)
					{
						for (int i = 0; i < oids.Count; ++i)
						{
							_SelectedItems[oids[i]] = null;
						}
					}
				}
				return _SelectedItems; 
			}
			set
			{
				// The setter replaces all entries. Without MultiCheck, it also selects the
				// matching rows in the grid when there is at least one key.
				var val = value;
				_SelectedItems.Clear();
				List<OID> oids = new List<OID>();
				foreach (var item in val)
				{
					_SelectedItems.Add(item.Key, item.Value);
					oids.Add(item.Key);
				}
				if (!MultiCheck && oids.ToArray().Length != 0)
				{
					_ObjectContainerControl.Selection.SetSelection(oids.ToArray());
				}
			}
		}

		public bool ShowFormPreview
		{
			get { return _ObjectContainerControl.FormPreviewVisible; }
			set
			{
				if (value)
				{
					_ObjectContainerControl.ShowFormPreview();
				}
				else
				{
					_ObjectContainerControl.HideFormPreview();
				}
			}
		}

		public Orientation FormPreviewOrientation
		{
			get { return _ObjectContainerControl.FormPreviewOrientation; }
			set { _ObjectContainerControl.FormPreviewOrientation = value; }
		}

		public bool BlockSelected { get; set; }

		public bool MultiSelect
		{
			get { return _ObjectContainerControl.DataGridView.MultiSelect; }
			set { _ObjectContainerControl.DataGridView.MultiSelect = value; }
		}

		/// <summary>
		/// Turning MultiCheck off hides the check column, which is external index -1. Before Shown
		/// adds any column, index validation throws, and the exception is swallowed; the Shown
		/// handler hides the column later.
		/// </summary>
		public bool MultiCheck
		{
			get { return _MultiCheck; }
			set
			{
				_MultiCheck = value;
				if (!_MultiCheck)
				{
					try
					{
						SetColumnVisibleState(-1, false);
					}
					catch (Exception)
					{
						//AvailableColumns table is empty
					}
				}
			}
		}

		public DataGridViewSelectionMode SelectionMode
		{
			get { return _ObjectContainerControl.DataGridView.SelectionMode; }
			set { _ObjectContainerControl.DataGridView.SelectionMode = value; }
		}

		public Color BlockedItemsColor
		{
			get { return _BlockedItemsColor; }
			set { _BlockedItemsColor = value; }
		}

		public Color ObjectContainerBackgroundColor
		{
			get { return _ObjectContainerControl.DataGridView.BackgroundColor; }
			set { _ObjectContainerControl.DataGridView.BackgroundColor = value; }
		}
		#endregion Public properties

		/// <summary>
		/// This constructor does not hook the formatter, the provider or the grid events; only the
		/// container constructor does.
		/// </summary>
		public ObjectsSelectionModificationForm()
		{
			InitializeComponent();
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
		}
		/// <summary>
		/// Registering the form as formatter and provider routes the grid's cell callbacks through
		/// this class. The default provider is read afterwards so the form can delegate to it.
		/// </summary>
		public ObjectsSelectionModificationForm(IObjectContainer container)
		{
			InitializeComponent();
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
			_ObjectContainer = container;
			_ObjectContainerControl.StyleFormatter = this;
			_ObjectContainerControl.ColumnValueProvider = this;

			_ObjectContainerControl.DataGridView.KeyDown += DataGridView_KeyDown;
			_ObjectContainerControl.DataGridView.MouseDoubleClick += DataGridView_MouseDoubleClick;
			_ObjectContainerControl.DataGridView.SelectionChanged += DataGridView_SelectionChanged;
			_ColumnValueProviderBase = _ObjectContainerControl.DefaultColumnValueProvider;
		}

		private void DataGridView_SelectionChanged(object sender, EventArgs e)
		{
			UpdateButtonsStates();
		}

		/// <summary>
		/// Событие по двойному щелчку мыши
		/// </summary>
		private void DataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Right-button double clicks are ignored. The hit test requires both indexes to be
			// non-negative, so double clicks on headers do not choose a row.
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				return;
			}
			DataGridView.HitTestInfo hti = _ObjectContainerControl.DataGridView.HitTest(e.X, e.Y);
			if ((hti.ColumnIndex >= 0) && (hti.RowIndex >= 0))
			{
				ChooseCurrentItem();
			}
		}



		/// <summary>
		/// Without MultiCheck, reading SelectedObjects here also rebuilds the dictionary from the
		/// grid selection.
		/// </summary>
		protected void UpdateButtonsStates()
		{
			btnOK.Enabled = (SelectedObjects.Count > 0) || AllowOKWithoutItemSelection;
		}

		/// <summary>
		/// Does nothing unless exactly one row is selected. It toggles that row's pick and redraws
		/// the row, then closes with OK unless MultiSelect is on.
		/// </summary>
		public void ChooseCurrentItem()
		{
			if (_ObjectContainerControl.Selection.GetSelectedRowCount() != 1)
			{
				return;
			}
			int rowIndex = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
			if (rowIndex > -1)
			{
				SelectItem(_ObjectContainerControl.Selection.GetObjectOID(rowIndex));
				_ObjectContainerControl.DataGridView.InvalidateRow(rowIndex);
			}
			if (!MultiSelect)
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Steps run in order: add the check column, make it non-resizable, run the InitializeForm
		/// hook, hide the column and re-apply preset picks as the grid selection when not
		/// MultiCheck, and finally attach the container.
		/// </summary>
		private void ObjectsSelectionModificationForm_Shown(object sender, EventArgs e)
		{
			// AllCellsExceptHeader sizes the check column to its checkboxes rather than its
			// header.
			AddColumn(null, typeof(DataGridViewCheckBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
			SetColumnResizableState(-1, false);
			InitializeForm();
			if (!_MultiCheck)
			{
				try
				{
					SetColumnVisibleState(-1, false);

					List<OID> oids = new List<OID>();
					// Keys come from the SelectedObjects setter, or from SelectItem calls made
					// before the form was shown.
					foreach (var item in _SelectedItems)
					{
						oids.Add(item.Key);
					}
					_ObjectContainerControl.Selection.SetSelection(oids.ToArray());
				}
				catch (Exception)
				{
					//AvailableColumns table is empty
				}
			}
			if (_ObjectContainer != null)
			{
				_ObjectContainer.FetchedAttributes.Clear();
				if (SetObjectContainerRestriction)
				{
					_ObjectContainerControl.RestrictObjectContainer(_ObjectContainer.Restriction);
				}
				// Assigning the property hands the container to the control.
				ObjectContainer = _ObjectContainer;
			}
		}

		/// <summary>
		/// The size is saved on every close, whatever the dialog result.
		/// </summary>
		private void ObjectsSelectionModificationForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			ApplySettings();
		}

		/// <summary>
		/// Enter behaves like a double click and Escape cancels. Space toggles every selected row,
		/// unless a single row is selected and the last click was on column 0. Other keys return
		/// before the grid is redrawn.
		/// </summary>
		protected void DataGridView_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					ChooseCurrentItem();
					break;
				case Keys.Escape:
					DialogResult = System.Windows.Forms.DialogResult.Cancel;
					this.Close();
					break;
				case Keys.Space:
					if (_LastColumnClicked != 0 || _ObjectContainerControl.Selection.GetSelectedRowCount() > 1)
					{
						List<OID> oids = _GetSelectedObjectsOIDs();
						if (oids != null && oids.Count > 0)
						{
							for (int i = 0; i < oids.Count; ++i)
							{
								SelectItem(oids[i]);
							}
						}
					}
					break;
				default:
					return;
			}
			_ObjectContainerControl.DataGridView.Invalidate();
		}

		/// <summary>
		/// Walks the selection from index -1 with GetNextSelectedIndex until it returns a negative
		/// value. The result is an empty list when no row is selected.
		/// </summary>
		protected List<OID> _GetSelectedObjectsOIDs()
		{
			List<OID> ret = new List<OID>();
			ISelectionProvider selection = _ObjectContainerControl.Selection;
			int rowIdx = -1;
			while ((rowIdx = selection.GetNextSelectedIndex(rowIdx)) >= 0)
			{
				ret.Add(selection.GetObjectOID(rowIdx));
			}
			return ret;
		}

		#region Инициализация окна и закрытие окна
		/// <summary>
		/// Метод закрытия окна.
		/// </summary>
		private void _Close(DialogResult dr)
		{
			DialogResult = dr;
			Close();
			return;
		}

		/// <summary>
		/// Overrides that skip the base call stop the dialog size from being persisted.
		/// </summary>
		protected virtual void ApplySettings()
		{
			UserSettings.Default.ObjectsSelectionModificationForm_Size = Size;
			UserSettings.Default.Save();
		}

		/// <summary>
		/// Hook for subclasses, run in the Shown handler after the check column exists and before
		/// the container is attached.
		/// </summary>
		protected virtual void InitializeForm()
		{
		}
		#endregion Инициализация окна и закрытие окна

		#region IColumnValueProvider
		#region EditableDataGridView.IColumnValueProvider Members
		////////////////////////////////////////////////////////////
		/// <summary>
		///     Adds a new column to EditableDataGridView.
		/// </summary>
		/// <returns>
		///     The column settings.
		/// </returns>
		////////////////////////////////////////////////////////////
		public IDataGridViewFieldSettings AddColumn(IAttributeDescriptionHolder attribute)
		{
			return _ObjectContainerControl.Columns.Add(attribute);
		}
		////////////////////////////////////////////////////////////
		/// <summary>
		///     Adds a new column to EditableDataGridView.
		/// </summary>
		/// <returns>
		///     The column settings.
		/// </returns>
		////////////////////////////////////////////////////////////
		public IDataGridViewFieldSettings AddColumn(IAttributeDescriptionHolder attribute, Type dataGridViewColumnType)
		{
			return _ObjectContainerControl.Columns.Add(attribute, dataGridViewColumnType);
		}

		////////////////////////////////////////////////////////////
		/// <summary>
		///     Sets read-only state of specified column.
		/// </summary>
		////////////////////////////////////////////////////////////
		public void SetColumnReadOnlyState(int colIndex, bool value)
		{
			// External indexes are shifted up by one, so -1 addresses grid column 0 and 0
			// addresses column 1. For example, with no columns, -1 becomes 0, and 0 >= Count (0)
			// throws.
			colIndex++;
			_ValidateIndex(colIndex);
			_ObjectContainerControl.Columns[colIndex].DataGridViewColumn.ReadOnly = value;
		}
		////////////////////////////////////////////////////////////
		/// <summary>
		///     Sets column header width
		/// </summary>
		////////////////////////////////////////////////////////////
		public void SetColumnWidth(int colIndex, int value)
		{
			colIndex++;
			_ValidateIndex(colIndex);
			_ObjectContainerControl.Columns[colIndex].DataGridViewColumn.Width = value;
		}

		public void SetColumnResizableState(int colIndex, bool value)
		{
			colIndex++;
			_ValidateIndex(colIndex);
			_ObjectContainerControl.Columns[colIndex].Resizable = value;
		}

		public void SetColumnVisibleState(int colIndex, bool value)
		{
			colIndex++;
			_ValidateIndex(colIndex);
			_ObjectContainerControl.Columns[colIndex].DataGridViewColumn.Visible = value;
		}

		public void RestrictObjectContainer(TableRestriction? tableRestriction)
		{
			// Only a null restriction is rejected.
			if (!tableRestriction.HasValue || !tableRestriction.HasValue)
			{
				throw new ArgumentException("tableRestriction");
			}
			_ObjectContainerControl.RestrictObjectContainer(tableRestriction);
		}

		private void _ValidateIndex(int colIndex)
		{
			// Checked after the caller has already shifted the index, so the range is 0..Count-1
			// of the control's columns.
			if (colIndex < 0 || colIndex >= this._ObjectContainerControl.Columns.Count)
			{
				throw new ArgumentException("colIndex");
			}
		}

		#endregion EditableDataGridView.IColumnValueProvider Members
		#region EditableDataGridView.IColumnValueProvider.

		/// <summary>
		/// No per-cell values are stored, so there is nothing to clear.
		/// </summary>
		public void ClearStoredCellValue(OID rowObjectId, TPropertyTag tag)
		{
		}

		public void EditingControlShowing(System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
		{
			_ColumnValueProviderBase.EditingControlShowing(e);
		}

		public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
		{
			_ColumnValueProviderBase.CacheData(firstRow, lastRow, cachedObjects);
		}

		public void CellContentClick(
			IObjectHolder rowObject,
			IDataGridViewFieldSettings columnFieldSettings,
			DataGridViewCellEventArgs e)
		{
			// A click on column 0 toggles the row only when exactly one row is selected, then
			// redraws that row. Clicks on other columns toggle only when MultiCheck is off.
			_LastColumnClicked = e.ColumnIndex;
			if (e.ColumnIndex == 0)
			{
				if (_ObjectContainerControl.Selection.GetSelectedRowCount() == 1)
				{
					SelectItem(rowObject.Id);
					columnFieldSettings.DataGridViewColumn.DataGridView.InvalidateRow(e.RowIndex);
				}
			}
			else
			{
				if (!MultiCheck)
				{
					SelectItem(rowObject.Id);
				}
			}
		}

		public void CellContentDoubleClick(
			IObjectHolder rowObject,
			IDataGridViewFieldSettings columnFieldSettings,
			DataGridViewCellEventArgs e)
		{
			// Toggles the row when it is the only one selected, then closes with OK unless
			// MultiCheck is on.
			_LastColumnClicked = e.ColumnIndex;
			if (_ObjectContainerControl.Selection.GetSelectedRowCount() == 1)
			{
				SelectItem(rowObject.Id);
				columnFieldSettings.DataGridViewColumn.DataGridView.InvalidateRow(e.RowIndex);
			}
			if (!MultiCheck)
			{
				this._Close(System.Windows.Forms.DialogResult.OK);
			}
		}

		public void CellValueCommited(
			IObjectHolder rowObject,
			IDataGridViewFieldSettings columnFieldSettings,
			DataGridViewCellValueEventArgs e)
		{
			_ColumnValueProviderBase.CellValueCommited(rowObject, columnFieldSettings, e);
		}

		public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
		{
			_ColumnValueProviderBase.CellEndEdit(rowObject, columnFieldSettings, e);
		}

		public void CellBeginEdit(
			IObjectHolder rowObject,
			IDataGridViewFieldSettings columnFieldSettings,
			DataGridViewCellCancelEventArgs e)
		{
			// Columns 0 and 1 never enter editing, and their cell value is reset to false. Columns
			// 3 and 4 may be edited, and starting an edit picks the row if it was not already
			// picked. All other columns are blocked.
			int colIndex = e.ColumnIndex;
			switch (colIndex)
			{
				case 0: // Выбранная строка
				case 1:
					e.Cancel = true;
					columnFieldSettings.DataGridViewColumn.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = false;
					return;

                case 3:
                case 4:
					e.Cancel = false;
					if (!_SelectedItems.ContainsKey(rowObject.Id))
					{
						SelectItem(rowObject.Id);
					}
					break;
				default:
					e.Cancel = true;
					break;
			}
		}

		public object QueryCellValue(
			IObjectHolder rowObject,
			IDataGridViewFieldSettings columnFieldSettings,
			DataGridViewCellValueEventArgs e)
		{
			// In MultiCheck mode the check column shows whether the row's OID is picked. Every
			// other value comes from the default provider.
			if (MultiCheck && e.ColumnIndex == 0)
			{
				return _SelectedItems.ContainsKey(rowObject.Id);
			}
			return _ColumnValueProviderBase.QueryCellValue(rowObject, columnFieldSettings, e);
		}

		public void CellParsing(
			IObjectHolder rowObject,
			IDataGridViewFieldSettings columnFieldSettings,
			DataGridViewCellParsingEventArgs e)
		{
			// Only a redraw, so the row's check column and style reflect the current picks.
			_ObjectContainerControl.DataGridView.InvalidateRow(e.RowIndex);
		}

		/// <summary>
		/// Without BlockSelected this is a plain toggle: remove the OID if present, otherwise add
		/// it as false. With BlockSelected, an absent OID is added, a present null or false value
		/// is removed, and a true value stays. For example, preset {A: true} survives any number of
		/// clicks on A.
		/// </summary>
		protected void SelectItem(OID selectionOID)
		{
			if (!BlockSelected)
			{
				// Переключатель
				if (!_SelectedItems.Remove(selectionOID))
				{
					_SelectedItems[selectionOID] = false;
				}
			}
			else
			{
				object isSelected = null;
				if (!_SelectedItems.TryGetValue(selectionOID, out isSelected))
				{
					_SelectedItems[selectionOID] = false;
				}
				else
				{
					if (isSelected == null || ((bool)isSelected) == false)
					{
						if (!_SelectedItems.Remove(selectionOID))
						{
							_SelectedItems[selectionOID] = false;
						}
					}
				}
			}
			// Picks changed, so the OK button state is recomputed.
			UpdateButtonsStates();
		}

		public void CellClick(
			IObjectHolder rowObject,
			IDataGridViewFieldSettings columnFieldSettings,
			DataGridViewCellEventArgs e)
		{
			_ColumnValueProviderBase.CellClick(rowObject, columnFieldSettings, e);
		}

		public void CellMouseMove(
			IObjectHolder rowObject,
			IDataGridViewFieldSettings columnFieldSettings,
			DataGridViewCellMouseEventArgs e)
		{
			_ColumnValueProviderBase.CellMouseMove(rowObject, columnFieldSettings, e);
		}


		void Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IColumnValueProvider.MouseMove(
			DataGridView dataGridView,
			MouseEventArgs e)
		{
			_ColumnValueProviderBase.MouseMove(dataGridView, e);
		}

		#endregion EditableDataGridView.IColumnValueProvider.
		#endregion EditableDataGridView.IColumnValueProvider
		#region EditableDataGridView.IStyleFormatter
		public void ApplyRowStyle(IObjectHolder rowObject, DataGridViewRow row, int rowIndex)
		{
			_ObjectContainerControl.DefaultStyleFormatter.ApplyRowStyle(rowObject, row, rowIndex);
		}

		public void ApplyCellStyle(
			IObjectHolder rowObject,
			DataGridViewCellStyle dataGridViewCellStyle,
			IDataGridViewFieldSettings columnFieldSettings,
			int rowIndex,
			int columnIndex,
			out bool applyed)
		{
			// Rows stored as true get BlockedItemsColor, and the default formatter is skipped with
			// applyed set to false. All other rows get the regular font and then the default
			// formatting.
			object isSelected = new object();
			if (_SelectedItems.TryGetValue(rowObject.Id, out isSelected))
			{
				if (isSelected != null && (bool)isSelected)
				{
					dataGridViewCellStyle.BackColor = _BlockedItemsColor;
					applyed = false;
					return;
				}
			}
			// A regular-style Font is built once per base font and reused for unlocked cells.
			if (_RegularFont == null || !dataGridViewCellStyle.Font.Equals(_RegularFontBase))
			{
				// A new regular font is built only when the incoming font differs from the one the
				// cached font was built from.
				_RegularFontBase = dataGridViewCellStyle.Font;
				_RegularFont = new Font(dataGridViewCellStyle.Font, FontStyle.Regular);
			}
			dataGridViewCellStyle.Font = _RegularFont;
			_ObjectContainerControl.DefaultStyleFormatter.ApplyCellStyle(rowObject, dataGridViewCellStyle, columnFieldSettings, rowIndex, columnIndex, out applyed);
		}
		#endregion EditableDataGridView.IStyleFormatter

	}

}
