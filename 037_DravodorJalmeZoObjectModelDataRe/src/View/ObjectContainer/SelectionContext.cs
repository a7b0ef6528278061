/*
 * Nested helper types of ObjectContainerControl. SelectionState records the selection by OID
 * before the grid rows are rebuilt and applies it to the new row order afterwards.
 * DataGridViewFieldSettings wraps one grid column with its attribute, sort state and display
 * options and stores itself in the column's Tag. Its nested DataGridViewFieldSettingsCollection
 * creates such columns, exposes them through the grid's column list and passes changes on as
 * CollectionChanged. SelectionContext is the one-item context the preview reads, with BeforeSelect
 * and AfterSelect raised by the control.
 */
#region ============================================================= Using def

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer 
{
    public partial class ObjectContainerControl
    {

        #region ==================================================== Classes

        /// <summary>
        /// Holds the selection across a rebuild of the grid rows. Store maps selected row indexes
        /// to OIDs through the current _ObjectOIDs, and Restore walks the new OID array and selects
        /// the rows whose OIDs were stored. SelectionStored is true between the calls, which makes
        /// the control ignore grid SelectionChanged until Restore raises it once.
        /// </summary>
        private class SelectionState
        {
            public bool SelectionStored { get; private set; }
            /// <summary>
            /// Grid row count at Store time; used to check that a select-all still applies.
            /// </summary>
            private int RowCount { get; set; }
            private bool _IsSelectAll = false;
            /// <summary>
            /// A select-all counts only while the row count equals the stored one. After rows are
            /// added or removed, the stored OIDs are matched one by one instead.
            /// </summary>
            private bool IsSelectAll
            {
                get
                {
                    if (RowCount != _DataGridViewEx.RowCount)
                        return false;
                    return _IsSelectAll;
                }
                set
                {
                    _IsSelectAll = value;
                }
            }
            #region Fields
            private DataGridViewEx _DataGridViewEx;
            private ObjectContainerControl _ObjectContainerControl;
            /// <summary>
            /// Stored OIDs, compared with OID.EqualityComparer; every value is null and only the
            /// keys are used.
            /// </summary>
            private System.Collections.Generic.Dictionary<DS.OID, object> _SelectedObjects = new System.Collections.Generic.Dictionary<DS.OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            /// <summary>
            /// OID of the first selected row that was on screen, used to scroll back to it.
            /// </summary>
            private DS.OID? _FirstSelectedOID;
            /// <summary>
            /// Index of that row, used when no stored OID is found after the rebuild.
            /// </summary>
            private int _FirstDisplayedSelected;
            private int _ColumnIndex;
            #endregion // Fields

            public SelectionState(ObjectContainerControl objectContainerControl)
            {
                _ObjectContainerControl = objectContainerControl;
                _DataGridViewEx = _ObjectContainerControl.DataGridView as DataGridViewEx;
            }

            internal void Store(DS.OID[] objectOIDs)
            {
                // Null OIDs (no container) store nothing and leave SelectionStored false, so the
                // matching Restore also returns early.
                if( objectOIDs == null )
                    return ;
		        // Set first; Restore clears it again in its finally block.
		        this.SelectionStored = true;
                this._Clear();
                // The old state is cleared before recording, so each Store starts empty.
                RowCount = _DataGridViewEx.RowCount;
                this.IsSelectAll = _DataGridViewEx.AreAllCellsSelected(true);
                // With everything selected, every OID is recorded so a reload with a different
                // row count can match them; the grid selection is left as it is.
                if (this.IsSelectAll && RowCount > 1)
                {
                    foreach (DS.OID oid in objectOIDs)
                        _SelectedObjects[oid] = null;
                    return;
                }
		        // First row that is both displayed and selected; its OID becomes the scroll target
		        // for Restore.
		        int firstDisplayedSelected = _DataGridViewEx.Rows.GetFirstRow (System.Windows.Forms.DataGridViewElementStates.Displayed | System.Windows.Forms.DataGridViewElementStates.Selected);

		        _FirstDisplayedSelected = firstDisplayedSelected;
                if (firstDisplayedSelected >= 0)
                {
                    // Relies on grid row i showing objectOIDs[i].
                    _FirstSelectedOID = objectOIDs[firstDisplayedSelected];
                }

		        _ColumnIndex = _DataGridViewEx.CurrentCell == null ? 0 : _DataGridViewEx.CurrentCell.ColumnIndex;

				  // Every selected row index is turned into its OID.
				  int rowIndex = _DataGridViewEx.Rows.GetFirstRow (System.Windows.Forms.DataGridViewElementStates.Selected);
				  while (rowIndex >= 0)
				  {
					  if( rowIndex >= 0 )
					  _SelectedObjects[objectOIDs[rowIndex]] = null;
					  int nextRowIdx = _DataGridViewEx.Rows.GetNextRow (rowIndex, System.Windows.Forms.DataGridViewElementStates.Selected);
                      rowIndex = nextRowIdx;
				  }
            }

            private void _Clear()
            {
                // Resets everything Store records.
                RowCount = 0;
                _FirstSelectedOID = null;
                _FirstDisplayedSelected = -1;
		        _ColumnIndex = 0;
                _IsSelectAll = false;
                _SelectedObjects.Clear();
            }

            public void Restore(DS.OID[] objectOIDs, bool restoreFirstDisplayedVisibility)
            {
                // Runs on the grid's thread. Rows whose OID was stored are selected and all others
                // deselected; then it scrolls to the stored first row when asked to, falls back to
                // a row near the old position if nothing matched, and sets the current cell. Past
                // the null check, the finally block ends the stored state.
                if (objectOIDs == null)
                    return;
                if (_DataGridViewEx.InvokeRequired)
                {
                    Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(_DataGridViewEx,
                        delegate() { Restore(objectOIDs, restoreFirstDisplayedVisibility); });
                    return;

                }
                try
                {
                    if (objectOIDs == null)
                        return;
                    // While the select-all still applies, the grid keeps its own selection.
                    if ( this.IsSelectAll )
                        return;
                    
                    System.Windows.Forms.DataGridViewRow firstSelectedRow = null;
                    // Read before any row is reselected: the row displayed and selected at this
                    // moment, which later gets the current cell.
                    int firstDisplayedSelected = _DataGridViewEx.Rows.GetFirstRow(
                        System.Windows.Forms.DataGridViewElementStates.Displayed |
                        System.Windows.Forms.DataGridViewElementStates.Selected);
                    int colIndex = _DataGridViewEx.CurrentCell == null ? 0 : _DataGridViewEx.CurrentCell.ColumnIndex;
                    System.Collections.Generic.List<int> unselectedRow = new System.Collections.Generic.List<int>();
                    
                    // One pass over the new OID order selects matching rows and finds the row of
                    // _FirstSelectedOID. Example: stored {B} with new order C, B, A selects row 1.
                    for (int rowIndex = 0; rowIndex < objectOIDs.Length; rowIndex++)
                    {
                        if (_SelectedObjects.ContainsKey(objectOIDs[rowIndex]))
                            _DataGridViewEx.SetSelectedRow(rowIndex, true);
                        else
                            unselectedRow.Add(rowIndex);
                        if ( _FirstSelectedOID != null && ApplicationServer.Converters.OID.Equals(_FirstSelectedOID.Value, objectOIDs[rowIndex]))
                            if (rowIndex < _DataGridViewEx.RowCount)
                                firstSelectedRow = _DataGridViewEx.Rows[rowIndex];
                    }
                    // Deselection is a second pass, with each index checked against RowCount
                    // first.
                    for (int i = 0; i < unselectedRow.Count; i++)
                        if (unselectedRow[i] < _DataGridViewEx.RowCount)
                            _DataGridViewEx.SetSelectedRow(unselectedRow[i], false);
                    if ( firstSelectedRow != null &&
                        restoreFirstDisplayedVisibility )
                        if (firstSelectedRow.Index < this._DataGridViewEx.RowCount)
                            _DataGridViewEx.FirstDisplayedScrollingRowIndex = firstSelectedRow.Index;
                    // Nothing matched, e.g. the objects are gone: the row at the old on-screen
                    // index is selected, or the last row if the list got shorter. Example: old
                    // index 7 with 5 rows left selects row 4.
                    if (
                        _DataGridViewEx.SelectedRows.Count == 0 &&
                        _DataGridViewEx.RowCount != 0 &&
                        _FirstDisplayedSelected != -1)
                    {
                        if (_FirstDisplayedSelected < _DataGridViewEx.RowCount)
                        {
                            _DataGridViewEx.SetSelectedRow(_FirstDisplayedSelected, true);
                        }
                        else if (_FirstDisplayedSelected == 0 && _FirstDisplayedSelected < this._DataGridViewEx.RowCount)
                        {
                            _DataGridViewEx.SetSelectedRow(_FirstDisplayedSelected, true);

                        }
                        else if (_FirstDisplayedSelected >= this._DataGridViewEx.RowCount && this._DataGridViewEx.RowCount != 0)
                        {
                            _FirstDisplayedSelected = this._DataGridViewEx.RowCount;
                            _DataGridViewEx.SetSelectedRow(--_FirstDisplayedSelected, true);
                        }
                    }
                    // The current cell is put on the row read at the start, in the column of the
                    // current cell then.
                    if (firstDisplayedSelected != -1 &&
                        firstDisplayedSelected < _DataGridViewEx.RowCount &&
                        _DataGridViewEx.RowCount != 0)
                    {
                        System.Windows.Forms.DataGridViewCellCollection nextRow = _DataGridViewEx.Rows[firstDisplayedSelected].Cells;
                        _DataGridViewEx.CurrentCell = nextRow[colIndex];
                    }
                }
                finally
                {
                    this.SelectionStored = false;
                    // Called directly because the grid's own SelectionChanged was ignored while
                    // the selection was stored.
                    _ObjectContainerControl.DoSelectionChanged();
                }
		        
	        }
        }

        #region ------------------------------------------------- DataGridViewFieldSettings

        /// <summary>
        /// Settings for one grid column. Most properties read and write the wrapped
        /// DataGridViewColumn directly, so changes show at once; sort state, image, display flags
        /// and value format are kept here. Each setter raises the owning collection's
        /// CollectionChanged with Changed.
        /// </summary>
        private class DataGridViewFieldSettings : IDataGridViewFieldSettings, Dravodor.JalmeZo.ObjectModel.Data.Views.ISubFieldSettings
        {

            private readonly IDataGridViewFieldSettingsCollection _FieldSettingsCollection;
            private System.Windows.Forms.DataGridViewColumn _DataGridViewColumn;
            private readonly ObjectModel.Data.IAttributeDescriptionHolder _AttributeDescriptionHolder;
            private int _SortIndex = -1;
            private SortOrder _SortOrder;
            private Image _DisplayImage;
            private DisplayFlags _DisplayFlags;
            private System.Drawing.Color? _BackColor;
            private System.Windows.Forms.VisualStyles.ContentAlignment _Alignment;
            private string _ValueFormat;
            private string[] _SequenceFieldNames;
            private string _Kind;
            private int _KindType;

            /// <summary>
            /// Creates the column by creating the given type from its assembly by full name, points
            /// its Tag at this object and makes it sortable. The header starts as the attribute's
            /// display name, when there is an attribute.
            /// </summary>
            private DataGridViewFieldSettings(IDataGridViewFieldSettingsCollection fieldSettingsCollection, Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder attributeDescriptionHolder, System.Type dataGridViewColumnType)
            {

                if (fieldSettingsCollection == null)
                    throw new ArgumentNullException( "fieldSettingsCollection" );

                _DataGridViewColumn = (System.Windows.Forms.DataGridViewColumn)dataGridViewColumnType.Assembly.CreateInstance( dataGridViewColumnType.FullName );
                if( _DataGridViewColumn == null )
                    throw new ArgumentException( "dataGridViewColumnType" );
                _FieldSettingsCollection = fieldSettingsCollection;
                _AttributeDescriptionHolder = attributeDescriptionHolder;
                // Every way back from a grid column to its settings, in the control and in the
                // collection, goes through this Tag.
                _DataGridViewColumn.Tag = this; // The one point of complication
                _DataGridViewColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                if (_AttributeDescriptionHolder != null)
                {
                    _DataGridViewColumn.HeaderText = _AttributeDescriptionHolder.DisplayName;
                }
            }



            /// <summary>
            /// Chains to the attribute constructor with the source's attribute, then copies the
            /// source's layout and style onto the new column.
            /// </summary>
            private DataGridViewFieldSettings(IDataGridViewFieldSettingsCollection fieldSettingsCollection, Dravodor.JalmeZo.ObjectModel.Data.Views.IFieldSettings sourceFieldSettings, System.Type dataGridViewColumnType)
                : this(fieldSettingsCollection, sourceFieldSettings != null ? sourceFieldSettings.Attribute : null, dataGridViewColumnType)
            {
                if (fieldSettingsCollection == null)
                    throw new ArgumentNullException( "fieldSettingsCollection" );
                _FieldSettingsCollection = fieldSettingsCollection;
                if( sourceFieldSettings != null )
                    this._InitializeDataGridViewColumn (_DataGridViewColumn, sourceFieldSettings);
            }

            /// <summary>
            /// Copies style, sub-field data, name and header (falling back to the attribute's
            /// display name when empty), width, visibility, resizability, back color, alignment and
            /// sort state. DataGridViewColumnType also calls it with this object as source to carry
            /// settings to a new column.
            /// </summary>
            private void _InitializeDataGridViewColumn(System.Windows.Forms.DataGridViewColumn dataGridViewColumn, Dravodor.JalmeZo.ObjectModel.Data.Views.IFieldSettings sourceFieldSettings)
            {
                dataGridViewColumn.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle( sourceFieldSettings.Style );
                Dravodor.JalmeZo.ObjectModel.Data.Views.ISubFieldSettings subFieldSettings = sourceFieldSettings as Dravodor.JalmeZo.ObjectModel.Data.Views.ISubFieldSettings;
                if( subFieldSettings != null )
                {
                    this._SequenceFieldNames = subFieldSettings.SequenceFieldNames;
                    _Kind = subFieldSettings.Kind;
                    _KindType = subFieldSettings.KindType;
                }
                String displayName = sourceFieldSettings.DisplayName;
                if ( String.IsNullOrEmpty( displayName ) &&
                    sourceFieldSettings.Attribute != null)
                    displayName = sourceFieldSettings.Attribute.DisplayName;
                    
                dataGridViewColumn.Name = displayName;
                dataGridViewColumn.HeaderText = displayName;

                // Values below 2 are ignored, since DataGridViewColumn rejects a MinimumWidth
                // under 2.
                if( sourceFieldSettings.MinimumWidth >= 2 )
                    dataGridViewColumn.MinimumWidth = sourceFieldSettings.MinimumWidth;

                dataGridViewColumn.Visible = sourceFieldSettings.Visible;
                dataGridViewColumn.Resizable = sourceFieldSettings.Resizable ? System.Windows.Forms.DataGridViewTriState.True : System.Windows.Forms.DataGridViewTriState.False;
                dataGridViewColumn.Width = sourceFieldSettings.Width;
                // Columns whose attribute type is 0x000B show false for a null value.
                if (sourceFieldSettings.Attribute != null && sourceFieldSettings.Attribute.Tag.Type == 0x000B)
                    dataGridViewColumn.DefaultCellStyle.NullValue = false;

                if (sourceFieldSettings.BackColor != null)
                    this.BackColor = sourceFieldSettings.BackColor;
                dataGridViewColumn.DefaultCellStyle.Alignment = this._ContentAlignmentToDatagridViewCelAlignment( sourceFieldSettings.Alignment);

                this._SortOrder = sourceFieldSettings.SortOrder;
                this._SortIndex = sourceFieldSettings.SortIndex;

            }

            /// <summary>
            /// Keeps only the horizontal part: each top, middle and bottom variant maps to Left,
            /// Center or Right, and NotSet or unknown values to Left. Example: TopRight becomes
            /// Right, which maps back to MiddleRight.
            /// </summary>
            private System.Windows.Forms.VisualStyles.ContentAlignment _DatagridViewCelAlignmentToContentAlignment(System.Windows.Forms.DataGridViewContentAlignment dataGridViewContentAlignment)
            {
                switch (dataGridViewContentAlignment)
                {
                    case System.Windows.Forms.DataGridViewContentAlignment.BottomCenter:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Center;
                    case System.Windows.Forms.DataGridViewContentAlignment.BottomLeft:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Left;
                    case System.Windows.Forms.DataGridViewContentAlignment.BottomRight:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Right;
                    case System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Center;
                    case System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Left;
                    case System.Windows.Forms.DataGridViewContentAlignment.MiddleRight:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Right;
                    case System.Windows.Forms.DataGridViewContentAlignment.NotSet:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Left;
                    case System.Windows.Forms.DataGridViewContentAlignment.TopCenter:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Center;
                    case System.Windows.Forms.DataGridViewContentAlignment.TopLeft:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Left;
                    case System.Windows.Forms.DataGridViewContentAlignment.TopRight:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Right;
                    default:
                        return System.Windows.Forms.VisualStyles.ContentAlignment.Left;
                }
            }

            /// <summary>
            /// Maps back to the Middle row of alignments; unknown values give MiddleLeft.
            /// </summary>
            private System.Windows.Forms.DataGridViewContentAlignment _ContentAlignmentToDatagridViewCelAlignment(System.Windows.Forms.VisualStyles.ContentAlignment contentAlignment)
            {
                switch (contentAlignment)
                {
                    case System.Windows.Forms.VisualStyles.ContentAlignment.Center:
                        return System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    case System.Windows.Forms.VisualStyles.ContentAlignment.Left:
                        return System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                    case System.Windows.Forms.VisualStyles.ContentAlignment.Right:
                        return System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
                    default:
                        return System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                }
            }

            public Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder Attribute
            {
                get { return this._AttributeDescriptionHolder; }
            }
            #region IFieldSettings Members

            public string DisplayName
            {
                get
                {
                    // Setting it changes only the header text, not the column Name set at
                    // initialisation.
                    return _DataGridViewColumn.HeaderText;
                }
                set
                {
                    _DataGridViewColumn.HeaderText = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public int DisplayIndex
            {
                get
                {
                    // The grid's display order; setting it moves the column on screen and raises
                    // Changed.
                    return _DataGridViewColumn.DisplayIndex;
                }
                set
                {

                    _DataGridViewColumn.DisplayIndex = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public System.Windows.Forms.SortOrder SortOrder
            {
                get
                {
                    // Set by sorting and by copying from source settings; ApplySorting reads it
                    // together with SortIndex.
                    return _SortOrder;
                }
                set
                {
                    _SortOrder = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            private void _OnCollectionChanged(DataGridViewFieldSettingsCollectionChangedEventArgs e)
            {
                // Only a collection of the nested type is notified; any other owner gets no change
                // events.
                if (!(_FieldSettingsCollection is ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl.DataGridViewFieldSettings.DataGridViewFieldSettingsCollection))
                    return;
                (_FieldSettingsCollection as ObjectContainerControl.DataGridViewFieldSettings.DataGridViewFieldSettingsCollection).OnCollectionChanged(e); 
            }

            public int SortIndex
            {
                get
                {
                    // Position of this column in the current sort key, or -1 when it is not
                    // sorted.
                    return _SortIndex;
                }
                set
                {
                    _SortIndex = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public int Width
            {
                get
                {
                    // When called off the grid's thread, the read runs through SynchronizeInvoker.
                    // The setter calls itself again on that thread, and Changed is raised from
                    // there.
                    if (_DataGridViewColumn.DataGridView != null && _DataGridViewColumn.DataGridView.InvokeRequired)
                    {
                        int width = 0;
                        Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(_DataGridViewColumn.DataGridView,
                            delegate {width = _DataGridViewColumn.Width;});
                        return width;
                    }
                    else
                        return _DataGridViewColumn.Width;
                }
                set
                {
                    if (_DataGridViewColumn.DataGridView != null && _DataGridViewColumn.DataGridView.InvokeRequired)
                    {
                        Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(_DataGridViewColumn.DataGridView,
                            delegate {this.Width = value;});
                        return;
                    }
                    
                    _DataGridViewColumn.Width = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public int MinimumWidth
            {
                get
                {
                    return _DataGridViewColumn.MinimumWidth;
                }
                set
                {
                    _DataGridViewColumn.MinimumWidth = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public System.Windows.Forms.DataGridViewCellStyle Style
            {
                get
                {
                    // The column's DefaultCellStyle itself, so changes to it apply to the column
                    // directly.
                    return _DataGridViewColumn.DefaultCellStyle;
                }
                
            }

            public bool Resizable
            {
                get
                {
                    // Only DataGridViewTriState.True counts as resizable; NotSet reads as false.
                    return _DataGridViewColumn.Resizable ==  System.Windows.Forms.DataGridViewTriState.True;
                }
                set
                {
                    _DataGridViewColumn.Resizable = value ? System.Windows.Forms.DataGridViewTriState.True : System.Windows.Forms.DataGridViewTriState.False;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public bool Visible
            {
                get
                {
                    return _DataGridViewColumn.Visible;
                }
                set
                {
                    _DataGridViewColumn.Visible = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public System.Type DataGridViewColumnType
            {
                get
                {
                    // Changing the type creates a new column of that type, copies the settings to
                    // it, removes and disposes the old column and inserts the new one at the same
                    // index. If the type cannot be created, the old column is still removed. The
                    // column must already be in a grid.
                    return _DataGridViewColumn.GetType();
                }
                set
                {
                    System.Windows.Forms.DataGridViewColumn column = (System.Windows.Forms.DataGridViewColumn)value.Assembly.CreateInstance( value.FullName );
                    if (column != null)
                    {
                        column.SortMode = DataGridViewColumnSortMode.Automatic;
                        column.Tag = this;
                        // Called before the old column is removed, so the values read through this
                        // object still come from the old column.
                        _InitializeDataGridViewColumn(column, this);
                    }
                    System.Windows.Forms.DataGridView grid = this._DataGridViewColumn.DataGridView;
                    int index = grid.Columns.IndexOf(this._DataGridViewColumn);
                    grid.Columns.Remove(this._DataGridViewColumn);
                    this._DataGridViewColumn.Dispose();
                    if (column != null)
                    {
                        grid.Columns.Insert(index, column);
                        this._DataGridViewColumn = column;
                    }
                }
            }

            public System.Windows.Forms.DataGridViewColumn DataGridViewColumn
            {
                get
                {
                    return _DataGridViewColumn;
                }
            }

            public Image DisplayImage
            {
                get
                {
                    return _DisplayImage;
                }
                set
                {
                    _DisplayImage = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public DisplayFlags DisplayFlags
            {
                get
                {
                    return _DisplayFlags;
                }
                set
                {
                    _DisplayFlags = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public Color? BackColor
            {
                get
                {
                    // Null until a color is set explicitly; after that the column's
                    // DefaultCellStyle.BackColor is returned. Setting null resets the column to
                    // Control.DefaultBackColor.
                    if (this._BackColor == null)
                        return null;
                    return DataGridViewColumn.DefaultCellStyle.BackColor;
                }
                set
                {
                    _BackColor = value;
                    if (value != null)
                        DataGridViewColumn.DefaultCellStyle.BackColor = value.Value;
                    else
                        DataGridViewColumn.DefaultCellStyle.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

				public System.Windows.Forms.VisualStyles.ContentAlignment Alignment
            {
                get
                {
					// Read from the column style, so alignment set on the column directly also
					// shows here.
					return _DatagridViewCelAlignmentToContentAlignment( DataGridViewColumn.DefaultCellStyle.Alignment);
                }
                set
                {
                    DataGridViewColumn.DefaultCellStyle.Alignment = _ContentAlignmentToDatagridViewCelAlignment(value);
                    _Alignment = value;
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            public string ValueFormat
            {
                get
                {
                    // Kept here only; copied from source settings when columns are created from
                    // field settings.
                    return _ValueFormat;
                }
                set
                {
                    _ValueFormat = value;
                  
                    this._OnCollectionChanged( new DataGridViewFieldSettingsCollectionChangedEventArgs( this, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed ) );
                }
            }

            #endregion

            #region ISubField Content

            public string[] SequenceFieldNames
            {
                // Copied from source settings that implement ISubFieldSettings; null otherwise.
                get { return this._SequenceFieldNames; }
            }

            public string Kind
            {
                get { return this._Kind; }
            }

            public int KindType
            {
                get { return this._KindType; }
            }

            #endregion
            #region ==================================================================== Nested Classes
            /// <summary>
            /// The grid's columns seen as field settings: count, indexer and enumeration all read
            /// the grid's column list through each column's Tag, so a column added to the grid
            /// without DataGridViewFieldSettings in its Tag gives null or an exception here.
            /// </summary>
            public class DataGridViewFieldSettingsCollection : IDataGridViewFieldSettingsCollection,
                System.Collections.Generic.IEnumerable<IDataGridViewFieldSettings>
            {

                private readonly ObjectContainerControl _ObjectContainerControl;
                private readonly System.Windows.Forms.DataGridView _DataGridView;

                public DataGridViewFieldSettingsCollection( ObjectContainerControl objectContainerControl )
                {
                    this._ObjectContainerControl = objectContainerControl;
                    this._DataGridView = objectContainerControl.DataGridView;
                    // Width, sort mode, display index and removal events of grid columns are
                    // passed on as CollectionChanged.
                    this._DataGridView.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(_DataGridView_ColumnWidthChanged);
                    this._DataGridView.ColumnSortModeChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(_DataGridView_ColumnSortModeChanged);
                    this._DataGridView.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(_DataGridView_ColumnDisplayIndexChanged);
                    this._DataGridView.ColumnRemoved += new System.Windows.Forms.DataGridViewColumnEventHandler(_DataGridView_ColumnRemoved);
                    this._DataGridView.Columns.CollectionChanged += Columns_CollectionChanged;

                }

                void Columns_CollectionChanged(object sender, CollectionChangeEventArgs e)
                {
                }
                
                void _DataGridView_ColumnRemoved(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
                {
                       // Reported after the grid has removed the column, with the settings taken
                       // from its Tag.
                       IDataGridViewFieldSettings settings = e.Column.Tag as IDataGridViewFieldSettings;
                        this.OnCollectionChanged(
                            new DataGridViewFieldSettingsCollectionChangedEventArgs( settings, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Removed ) );

                }

                void _DataGridView_ColumnDisplayIndexChanged(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
                {
                    // The settings are found through this collection's indexer at the column's
                    // current index.
                    this.OnCollectionChanged(
                        new DataGridViewFieldSettingsCollectionChangedEventArgs(this[e.Column.Index],DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed));
                }

                void _DataGridView_ColumnSortModeChanged(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
                {
                    this.OnCollectionChanged(
                        new DataGridViewFieldSettingsCollectionChangedEventArgs(this[e.Column.Index],DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed));
                }

                void _DataGridView_ColumnWidthChanged(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
                {
                    this.OnCollectionChanged(
                        new DataGridViewFieldSettingsCollectionChangedEventArgs(this[e.Column.Index],DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Changed));
                }

                private static System.Type _GetDataGridViewColumnType(ObjectModel.Data.IAttributeDescriptionHolder attribute)
                {
                    // Text box column by default, check box column for type 0x000B with the MU
                    // flag removed; a null attribute throws.
                    if (attribute == null)
                        throw new ArgumentNullException("attribute");
                    System.Type columnType = typeof(System.Windows.Forms.DataGridViewTextBoxColumn);
                    if (ApplicationServer.Converters.PropertyTag.TypeRemoveMUFlag(attribute.Tag.Type) == 0x000B)
                        columnType = typeof(System.Windows.Forms.DataGridViewCheckBoxColumn);
                    return columnType;
                }

                #region IDataGridViewFieldSettingsCollection Members

                public IDataGridViewFieldSettings Add(Type dataGridViewColumnType)
                {
                    // Every Add overload inserts at Count.
                    return this.Insert( this.Count, (IAttributeDescriptionHolder)null, dataGridViewColumnType );
                }

                public IDataGridViewFieldSettings Insert(int index, Type dataGridViewColumnType)
                {
                    return this.Insert( index, (IAttributeDescriptionHolder)null, dataGridViewColumnType );
                }

                public IDataGridViewFieldSettings Add(ObjectModel.Data.Views.IFieldSettings baseFieldSettings, Type dataGridViewColumnType)
                {
                    return this.Insert( this.Count, baseFieldSettings, dataGridViewColumnType );
                }

                public IDataGridViewFieldSettings Add(ObjectModel.Data.Views.IFieldSettings baseFieldSettings)
                {
                    return this.Insert(this.Count,baseFieldSettings);
                }

                public IDataGridViewFieldSettings Add(IDataGridViewFieldSettings baseFieldSettings)
                {
                    return this.Insert(this.Count,baseFieldSettings);
                }

                public IDataGridViewFieldSettings Add(IDataGridViewFieldSettings baseFieldSettings, Type dataGridViewColumnType)
                {
                    return this.Insert( this.Count, baseFieldSettings, dataGridViewColumnType );
                }

                public IDataGridViewFieldSettings Add(ObjectModel.Data.IAttributeDescriptionHolder attribute, Type dataGridViewColumnType)
                {
                    return this.Insert( this.Count, attribute, dataGridViewColumnType );
                }

                public IDataGridViewFieldSettings Add(ObjectModel.Data.IAttributeDescriptionHolder attribute)
                {
                    return this.Insert(this.Count, attribute);
                }

                public IDataGridViewFieldSettings Insert(int index, ObjectModel.Data.IAttributeDescriptionHolder attribute)
                {
                    // The column type is chosen from the attribute, so the attribute must not be
                    // null.
                    return this.Insert(index,attribute,_GetDataGridViewColumnType(attribute));
                }
                public IDataGridViewFieldSettings Insert(int index, ObjectModel.Data.Views.IFieldSettings baseFieldSettings)
                {
                    // baseFieldSettings.Attribute must not be null here, because
                    // _GetDataGridViewColumnType throws for null.
                    return this.Insert( index, baseFieldSettings, _GetDataGridViewColumnType(baseFieldSettings.Attribute) );
                }

                public IDataGridViewFieldSettings Insert(int index, ObjectModel.Data.IAttributeDescriptionHolder attribute,
                    Type dataGridViewColumnType)
                {
                    // Creates the settings and their column, then inserts the column into the
                    // grid.
                    DataGridViewFieldSettings fieldSettings = _CreateDataGridViewFieldSettings( attribute, dataGridViewColumnType );
                    return this._InternalInsertColumn( index, fieldSettings );
                }

                private DataGridViewFieldSettings _CreateDataGridViewFieldSettings(object filedSettings, Type dataGridViewColumnType)
                {
                    // Takes either field settings or an attribute. Without an attribute it builds
                    // a plain column of the given type. Some known attributes get an image and an
                    // image column 24 wide, not resizable, drawn as an icon, with a transparent
                    // image for null; otherwise the requested type is used.
                    ObjectModel.Data.Views.IFieldSettings fieldSettingsBase = filedSettings as ObjectModel.Data.Views.IFieldSettings;
                    ObjectModel.Data.IAttributeDescriptionHolder attribute = filedSettings as ObjectModel.Data.IAttributeDescriptionHolder;
                    if( fieldSettingsBase != null )
                        attribute = fieldSettingsBase.Attribute;
                    if (attribute == null)
                        return new DataGridViewFieldSettings(
                                this, fieldSettingsBase, dataGridViewColumnType);

                    Image displayImage = null;

                    if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
                        attribute.Tag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_IMPORTANCE))
                        displayImage = Resource.ImageImportance;

                    if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
                        attribute.Tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Icon))
                        displayImage = Resource.ImageCategory;

                    // The category OID test starts an else-if chain with the flag and attachment
                    // tests. The importance and icon tests stand alone, and a later match replaces
                    // an earlier image.
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
                        attribute.Tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
                        displayImage = Resource.ImageCategory;

                    else if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
                        attribute.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag))
                        displayImage = Resource.ImageFlag;
                    else if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
                        attribute.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_HAS_ATTACH.Tag))
                        displayImage = Resource.ImageAttach;

                    if (displayImage != null)
                        dataGridViewColumnType = typeof(System.Windows.Forms.DataGridViewImageColumn);

                    DataGridViewFieldSettings newCol;
                    if (
                        fieldSettingsBase != null )
                    {
                        newCol = new DataGridViewFieldSettings( this, fieldSettingsBase, dataGridViewColumnType );
                        // The source-settings constructor does not copy ValueFormat, so it is set
                        // here.
                        newCol.ValueFormat = fieldSettingsBase.ValueFormat;
                    }
                    else
                       newCol = new DataGridViewFieldSettings( this, attribute, dataGridViewColumnType );

                    if (displayImage != null)
                    {

                        newCol.Resizable = false;
                        newCol.Width = 24;
                        newCol.DisplayImage = displayImage;
                        newCol.DisplayFlags = ObjectModel.Data.Views.DisplayFlags.Icon;
                        newCol.Style.NullValue = Resource.IconEmptyTransparent;
                    }

                    return newCol;
                }

                private IDataGridViewFieldSettings _InternalInsertColumn(int index, DataGridViewFieldSettings fieldSettings)
                {
                    // Runs on the grid's thread. The insert also raises the grid's
                    // Columns.CollectionChanged, through which the control adds the column's
                    // attribute to the fetched attributes; Added is raised here afterwards.
                    if (_DataGridView.InvokeRequired)
                    {
                        IDataGridViewFieldSettings result = null;
                        Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(_DataGridView,
                            delegate{result = this._InternalInsertColumn(index,fieldSettings);});
                        return result;
                    }
                    
                    _DataGridView.Columns.Insert( index, fieldSettings.DataGridViewColumn);
                    var eargs = new DataGridViewFieldSettingsCollectionChangedEventArgs( fieldSettings, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Added );
                    this.RaiseCollectionChanged(eargs);

                    return fieldSettings;
                }


                public IDataGridViewFieldSettings Insert(int index, ObjectModel.Data.Views.IFieldSettings baseFieldSettings,
                    Type dataGridViewColumnType)
                {
                    DataGridViewFieldSettings fieldSettings = _CreateDataGridViewFieldSettings(baseFieldSettings,dataGridViewColumnType);

                    return this._InternalInsertColumn( index, fieldSettings);
                }

                public IDataGridViewFieldSettings Insert(int index,
                    IDataGridViewFieldSettings baseFieldSettings)
                {
                    // The column type comes from the settings' attribute, which must not be null.
                    return this.Insert(index,baseFieldSettings,_GetDataGridViewColumnType(baseFieldSettings.Attribute));
                }

                public IDataGridViewFieldSettings Insert(int index, IDataGridViewFieldSettings baseFieldSettings,
                    Type dataGridViewColumnType)
                {
                   // The cast is what selects the IFieldSettings overload, so the settings are
                   // copied into a new column and not moved.
                   return this.Insert(index, (ObjectModel.Data.Views.IFieldSettings)baseFieldSettings,dataGridViewColumnType);
                }

                private void RaiseCollectionChanged( DataGridViewFieldSettingsCollectionChangedEventArgs e  )
                {
                    if( CollectionChanged != null )
                        CollectionChanged( this, e );
                }

                public void AssignFrom(Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings.IFieldSettingsCollection fieldSettingsCollection)
                {
                    // Replaces every column: Clear raises one Removed with null settings, then
                    // each field raises Added.
                    this.Clear();
                    foreach (ObjectModel.Data.Views.IFieldSettings fieldSettings in (System.Collections.Generic.IEnumerable<ObjectModel.Data.Views.IFieldSettings>)fieldSettingsCollection)
                    {
                        this.Add(fieldSettings);
                    }
                }

                public void AssignFrom(IDataGridViewFieldSettingsCollection fieldSettingsCollection)
                {
                    this.Clear();
                    foreach (IDataGridViewFieldSettings fieldSettings in (System.Collections.Generic.IEnumerable<IDataGridViewFieldSettings>)fieldSettingsCollection)
                    {
                        this.Add(fieldSettings);
                    }
                }

                public event DataGridViewFieldSettingsCollectionChangedEventHandler CollectionChanged;

                #endregion

                #region IDataGridViewFieldSettingsCollection Members

                public int IndexOf(IDataGridViewFieldSettings item)
                {
                    // Index of the settings' column in the grid, or -1 if it is not there.
                    return this._DataGridView.Columns.IndexOf(item.DataGridViewColumn);
                }

                public void RemoveAt(int index)
                {
                    // The settings are read first, since the indexer works through the grid
                    // column. Subscribers also get Removed from the grid's ColumnRemoved handler.
                    IDataGridViewFieldSettings removedItem = this[index];
                    this._DataGridView.Columns.RemoveAt(index);
                    DataGridViewFieldSettingsCollectionChangedEventArgs args = new DataGridViewFieldSettingsCollectionChangedEventArgs(removedItem, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Removed);
                    this.RaiseCollectionChanged(args);
                }

                public IDataGridViewFieldSettings  this[int index]
                {
                    get
                    {
                        return (IDataGridViewFieldSettings)this._DataGridView.Columns[index].Tag;
                    }
                }

                public void Clear()
                {
                    _ClearColumns();
                    // A single Removed with null settings stands for the whole clear.
                    this.RaiseCollectionChanged(new DataGridViewFieldSettingsCollectionChangedEventArgs(null, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Removed));
                }

                private void _ClearColumns()
                {
                    // Runs on the grid's thread. The control's grid handlers are detached around
                    // Columns.Clear and attached again afterwards; errors from Clear are
                    // swallowed.
                    if ( this._DataGridView.InvokeRequired )
                    {
                        Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke( this._DataGridView, this._ClearColumns );
                        return ;
                    }
                    this._ObjectContainerControl._UnadviseFromDataGridEvents();
                    try
                    {
                        this._DataGridView.Columns.Clear();
                    }
                    catch
                    {
                    }
                    this._ObjectContainerControl._AdviseOnDataGridEvents();
                }

                public bool Contains(IDataGridViewFieldSettings item)
                {
                    return this._DataGridView.Columns.Contains(item.DataGridViewColumn);
                }

                public void CopyTo(IDataGridViewFieldSettings[] array, int arrayIndex)
                {
                    // Throws ArgumentNullException both for a null array and for one too small
                    // from arrayIndex.
                    if (array == null)
                        throw new ArgumentNullException();
                    if (array.Length - arrayIndex < this._DataGridView.Columns.Count || array.Length + arrayIndex < 0)
                        throw new ArgumentNullException();
                    for (int i = 0; i < _DataGridView.Columns.Count; i++)
                    {
                        array[arrayIndex + i] = (IDataGridViewFieldSettings)this._DataGridView.Columns[i].Tag;
                    }

                }

                public int Count
                {
                    get
                    {
                        return this._DataGridView.Columns.Count;
                    }
                }

                public bool Remove(IDataGridViewFieldSettings item)
                {
                    // Returns false without raising anything when the column is not in this grid.
                    bool result = this._DataGridView.Columns.Contains(item.DataGridViewColumn);
                    if (!result)
                        return false;
                    this._DataGridView.Columns.Remove(item.DataGridViewColumn);

                    this.RaiseCollectionChanged(new DataGridViewFieldSettingsCollectionChangedEventArgs(item, DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Removed));
                    return result;
                }

                #endregion

                #region Члены IEnumerable<IDataGridViewFieldSettings>

                public System.Collections.Generic.IEnumerator<IDataGridViewFieldSettings> GetEnumerator()
                {

                    // The enumerator reads the grid's columns as it goes; it takes no snapshot.
                    return new DataGridViewFieldSettingsEnumerator(this._DataGridView);
                }

                #endregion

                #region Члены IEnumerable
                System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
                {
                    return this.GetEnumerator();
                }
                #endregion
                #region DataGridViewFieldSettingsCollection Implementation

                internal void OnCollectionChanged(DataGridViewFieldSettingsCollectionChangedEventArgs e)
                {
                    // Raises CollectionChanged only when there are subscribers.
                    if (this.CollectionChanged == null)
                        return ;
                    this.CollectionChanged( this, e );
                }

                public void ApplySorting()
                {
                    // Rebuilds the sort from each column's SortIndex and SortOrder: columns with
                    // SortIndex 0 or more and a direction are ordered by SortIndex, and for a
                    // repeated index the later column wins. None at all clears the user sort.
                    // Example: SortIndex 2 on A and 0 on B sorts by B, then A.
                    System.Collections.Generic.SortedDictionary<int, IDataGridViewFieldSettings> fieldsToSort = new System.Collections.Generic.SortedDictionary<int, IDataGridViewFieldSettings>();
                    System.Collections.Generic.SortedDictionary<int, SortOrder> orderToSort = new System.Collections.Generic.SortedDictionary<int, SortOrder>();
                    for (int i = 0; i < this.Count; i++)
                        if (this[i].SortIndex >= 0 && this[i].SortOrder != SortOrder.None)
                        {
                            fieldsToSort[this[i].SortIndex] = this[i];
                            orderToSort[this[i].SortIndex] = this[i].SortOrder;
                        }
                    if (fieldsToSort.Count == 0)
                    {
                        this._ObjectContainerControl.Sort(null, null);
                        return;
                    }
                    this._ObjectContainerControl.Sort(Dravodor.TemplateLibrary.Sets.GetValueArray<int, IDataGridViewFieldSettings>(
                        fieldsToSort), Dravodor.TemplateLibrary.Sets.GetValueArray<int, SortOrder>(orderToSort));
                }

                #endregion // DataGridViewFieldSettingsCollection Implementation
                #region Nested Classes
                private class DataGridViewFieldSettingsEnumerator : 
                    System.Collections.Generic.IEnumerator<IDataGridViewFieldSettings>
                {
                    private readonly System.Windows.Forms.DataGridView _Grid;

                    /// <summary>
                    /// Starts before the first column; Current reads the column's Tag at the time
                    /// of each call.
                    /// </summary>
                    private int _Index = -1;

                    public DataGridViewFieldSettingsEnumerator(System.Windows.Forms.DataGridView grid)
                    {
                        _Grid = grid;
                    }

                    #region IEnumerator<IDataGridViewFieldSettings> Members

                    public IDataGridViewFieldSettings Current
                    {
                        get { return this._Grid.Columns[_Index].Tag as IDataGridViewFieldSettings; }
                    }

                    #endregion

                    #region IDisposable Members

                    public void Dispose()
                    {
                    }

                    #endregion

                    #region IEnumerator Members

                    object System.Collections.IEnumerator.Current
                    {
                        get { return this._Grid.Columns[_Index].Tag as IDataGridViewFieldSettings; }
                    }

                    public bool MoveNext()
                    {
                        _Index++;
                        if (_Index >= _Grid.Columns.Count)
                            return false;
                        return true;
                    }

                    public void Reset()
                    {
                        _Index = -1;
                    }

                    #endregion
                }
                #endregion // Nested Classes
            }
            #endregion // Nested Classes

        }
        #endregion // DataGridViewFieldSettings

        #region ----------------------------------------------------- SelectionContext

        /// <summary>
        /// One-item ISelectionContext that the preview's FormsSupport is built on; the control sets
        /// SelectedItem and raises the events.
        /// </summary>
        public class SelectionContext : ObjectModel.DataRepresentation.ISelectionContext
        {

				public ISelectedItem SelectedItem
				{
					get;
					set;
				}

            #region ISelectionContext Members

            public bool IsContextActive
            {
                get { return true; }
            }

            public int Count
            {
                // 1 while an item is set, otherwise 0; the indexer ignores its index and returns
                // that item.
                get { return this.SelectedItem != null ? 1 : 0; }
            }

            public ISelectedItem this[int index]
            {
                get { return this.SelectedItem; }
            }

            public void SelectItems( params ISelectedItem[] items )
            {
            }

            public void SelectAll()
            {
            }

            #endregion // ISelectionContext Members

            public void Reload()
            {
            }

            public event EventHandler AfterSelect;

            public event CancelEventHandler BeforeSelect;

            /// <summary>
            /// Subscribing throws NotSupportedException; removing does nothing.
            /// </summary>
            public event ContextEventHandler ContextChanged
            {
                add { throw new NotSupportedException(); }
                remove { }
            }

            public bool IsEventSubscribtionValid
            {
                // The control drives the preview only while both events have a handler.
                // RaiseBeforeSelect and RasieAfterSelect call the delegates without a null check,
                // so this must be checked first.
                get
                {
                    return this.AfterSelect != null && this.BeforeSelect != null;
                }
            }

            public System.ComponentModel.CancelEventArgs RaiseBeforeSelect()
            {
                // A fresh args object is returned so the caller can read Cancel after all handlers
                // ran.
                CancelEventArgs args = new CancelEventArgs();
                BeforeSelect(this, args);
                return args;
            }

            public void RasieAfterSelect()
            {
                AfterSelect(this, EventArgs.Empty);
            }
        }

        #endregion // PreviewContext
        #endregion // Classes
    }
}
