/*
 * Serves as the control's ISelectionProvider3 over the grid's selection. With full-row selection,
 * indexes are grid row indexes. In CellSelect mode they are positions in the SelectedCells
 * snapshot that GetFirstSelectedIndex takes; GetNextSelectedIndex skips repeated rows and
 * GetObjectOID turns a position back into a row. SetSelection selects rows by OID, or keeps the
 * OIDs for _LoadContainer while no container is loaded. It re-raises the control's
 * SelectionChanged and its own SelectedObjectsChoosed.
 */
#region ============================================================ Using def

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using DS;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer 
{
    /// <summary>
    /// RESPONSIBILITY: serve as <see cref="ISelectionProvider"/>
    /// </summary>
    public partial class ObjectContainerControl
    {
        #region ==================================================================== SelectionProvider
			private class SelectionProvider : 
            ISelectionProvider3
        {


            #region Fields
            private ObjectContainerControl _ObjectContainerControl;
            /// <summary>
            /// CellSelect iteration state: the SelectedCells snapshot, the current position in it,
            /// that position's row, and the rows already reported. GetFirstSelectedIndex resets all
            /// of it, so an iteration must start there.
            /// </summary>
            private System.Windows.Forms.DataGridViewSelectedCellCollection _DataGridViewSelectedCellCollection;
            private int _LastSelectedCellIndex;
            private int _LastSelectedCellRowIndex;
            private HashSet<int> _ReportedCellRows = new HashSet<int>();
            /// <summary>
            /// OIDs passed to SetSelection while no container was loaded; _LoadContainer applies
            /// them, and the next SetSelection with a non-empty array clears them.
            /// </summary>
            private OID[] _DefferedObjectsToSelect;
            private SelectionModeEnum _SelectionMode;
            #endregion // Fields 

            public SelectionProvider(ObjectContainerControl objectContainerControl)
            {
                // Subscribes to the control's SelectionChanged; Dispose removes the subscription
                // again.
                _ObjectContainerControl = objectContainerControl;

                _ObjectContainerControl.SelectionChanged += this._ObjectContainerControl_SelectionChanged;
            }

            void _ObjectContainerControl_SelectionChanged(object sender, EventArgs e)
            {
                if (this.SelectionChanged != null)
                    this.SelectionChanged(this._ObjectContainerControl, e);
            }

            #region ISelectionProvider implementation

            /// <summary>
            /// Indicate, that all items in the collection are selected
            /// </summary>
            public bool AreAllSelected
            {
                // Counts invisible cells too, the same test SelectionState uses for select-all.
                get { return _ObjectContainerControl._DataGridView.AreAllCellsSelected(true); }
            }

            /// <summary>
            /// Get quantity of selected rows.
            /// </summary>
            public int GetSelectedRowCount()
            {
                return _ObjectContainerControl._DataGridView.Rows.GetRowCount(DataGridViewElementStates.Selected);
            }

            /// <summary>
            /// Gets the first selected index.
            /// </summary>
            /// <returns></returns>
            public int GetFirstSelectedIndex()
            {
                // In CellSelect mode the result is 0 (a position in SelectedCells) or -1, not a
                // row index.
                if (_ObjectContainerControl._DataGridView.SelectionMode == DataGridViewSelectionMode.CellSelect)
                {
                    _DataGridViewSelectedCellCollection = _ObjectContainerControl._DataGridView.SelectedCells;
                    _ReportedCellRows.Clear();
                    if (_DataGridViewSelectedCellCollection.Count != 0)
                    {
                        _LastSelectedCellIndex = 0;
                        _LastSelectedCellRowIndex = _DataGridViewSelectedCellCollection[_LastSelectedCellIndex].RowIndex;
                        _ReportedCellRows.Add(_LastSelectedCellRowIndex);
                    }
                    else
                        _LastSelectedCellIndex = -1;

                    return _LastSelectedCellIndex;
                }
                else
                {
                    return _ObjectContainerControl._DataGridView.Rows.GetFirstRow(DataGridViewElementStates.Selected);
                }
            }

            /// <summary>
            /// Gets the next selected index.
            /// </summary>
            /// <param name="startIndex"></param>
            /// <returns></returns>
            public int GetNextSelectedIndex(int startIndex)
            {
                if (_ObjectContainerControl._DataGridView.SelectionMode == DataGridViewSelectionMode.CellSelect)
                {
                    // Without an earlier GetFirstSelectedIndex, or after the end, the last value
                    // is returned again. startIndex is not used in this mode.
                    if (_LastSelectedCellIndex < 0 || _DataGridViewSelectedCellCollection == null)
                        return _LastSelectedCellIndex;

                    // Skips further selected cells on an already reported row, so each row is reported once.
                    do
                    {
                        // Example: selected cells on rows 3, 3, 5 give positions 0, then 2, then
                        // -1.
                        _LastSelectedCellIndex++;
                        if (_LastSelectedCellIndex >= _DataGridViewSelectedCellCollection.Count)
                        {
                            _LastSelectedCellIndex = -1;
                            break;
                        }

                    }
                    while (!_ReportedCellRows.Add(_DataGridViewSelectedCellCollection[_LastSelectedCellIndex].RowIndex));

                    if (_LastSelectedCellIndex >= 0)
                        _LastSelectedCellRowIndex = _DataGridViewSelectedCellCollection[_LastSelectedCellIndex].RowIndex;

                    return _LastSelectedCellIndex;
                }
                else
                {
                    return _ObjectContainerControl._DataGridView.Rows.GetNextRow(startIndex, DataGridViewElementStates.Selected);
                }
            }


            /// <summary>
            /// Gets the OID selected for the specified selection index.
            /// </summary>
            public OID GetObjectOID(int selectedIndex)
            {
                // Throws without a container. The full OID list is fetched from the container on
                // every call, and an index past its end gives OID.Unspecified.
                if (_ObjectContainerControl.ObjectContainer == null)
                    throw new InvalidOperationException();
                if (_ObjectContainerControl._DataGridView.SelectionMode == DataGridViewSelectionMode.CellSelect)
                {
                    if (_DataGridViewSelectedCellCollection == null)
                        throw new InvalidOperationException();

                    if (selectedIndex >= _DataGridViewSelectedCellCollection.Count)
                        throw new ArgumentException("selectedIndex");
                    selectedIndex = _DataGridViewSelectedCellCollection[selectedIndex].RowIndex;
                }
                OID[] objectOIDs = _ObjectContainerControl.ObjectContainer.GetObjectOIDs(0, true);

                if (objectOIDs.Length <= selectedIndex)
                    return ApplicationServer.Converters.OID.Unspecified;

                return objectOIDs[selectedIndex];
            }

            public OID[] DefferedObjectsToSelect { get { return _DefferedObjectsToSelect; } }

            public void SetSelection(OID[] objectsToSelect)
            {
                // A null or empty array is ignored and also keeps an earlier deferred request.
                // With a container, the grid selection is cleared, each row whose OID is asked for
                // is selected and the first such row is scrolled to the top.
                if (objectsToSelect == null || objectsToSelect.Length == 0)
                    return;
                _DefferedObjectsToSelect = null;

                if (_ObjectContainerControl.ObjectContainer != null)
                {
                    _ObjectContainerControl.DataGridView.ClearSelection();
                    OID[] oids = _ObjectContainerControl.ObjectContainer.GetObjectOIDs(0, true);
                    // Lookup by OID with OID.EqualityComparer; repeated OIDs in the request
                    // collapse into one entry.
                    Dictionary<OID, int> searchTable = new Dictionary<OID, int>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
                    for (int i = 0; i < objectsToSelect.Length; i++)
                    {
                        searchTable[objectsToSelect[i]] = i;
                    }

                    List<int> realOIDs = new List<int>();
                    for (int i = 0; i < oids.Length; i++)
                    {
                        int index = 0;
                        if (searchTable.TryGetValue(oids[i], out index))
                            realOIDs.Add(i);
                    }

                    int minFDIndex = -1;
                    for (int i = 0; i < realOIDs.Count; i++)
                    {
                        // Indexes at or past RowCount are skipped.
                        if (realOIDs[i] < this._ObjectContainerControl.DataGridView.RowCount)
                        {
                            ((DataGridViewEx)this._ObjectContainerControl.DataGridView).SetSelectedRow(realOIDs[i], true);
                            if (minFDIndex < 0)
                                minFDIndex = this._ObjectContainerControl.DataGridView.Rows[realOIDs[i]].Index;
                        }
                    }
                    if (minFDIndex >= 0)
                        _ObjectContainerControl.DataGridView.FirstDisplayedScrollingRowIndex = minFDIndex;
                }
                else
                {
                    // Kept until a container is assigned; _LoadContainer then calls SetSelection
                    // with these OIDs.
                    _DefferedObjectsToSelect = objectsToSelect;
                }

            }

            public void SelectAll()
            {
                // Selects all grid cells, which AreAllSelected then reports.
                _ObjectContainerControl.DataGridView.SelectAll();
            }

            public void ResetSelection()
            {
                _ObjectContainerControl._DataGridView.ClearSelection();
            }

					#endregion // ISelectionProvider implementation

					#region ---------------------------------------------- ISelectionProvider2

            public event CancelEventHandler SelectedObjectsChoosed;

            internal virtual void OnSelectedObjectsChoosed( CancelEventArgs e )
            {
                // Raised by the control after its own event, with this provider as sender.
                if (this.SelectedObjectsChoosed != null)
                    this.SelectedObjectsChoosed( this, e );
            }

            public SelectionModeEnum SelectionMode
            {
                // The value is kept as given. MultiSelect and None both allow multiple selection;
                // only SingleSelect turns the grid's MultiSelect off.
                get
                {
                    return this._SelectionMode;
                }
                set
                {
                    this._SelectionMode = value;
                    switch (value)
                    {
                        case SelectionModeEnum.MultiSelect:
                            {
                                this._ObjectContainerControl.DataGridView.MultiSelect = true;
                                break;
                            }
                        case SelectionModeEnum.None:
                            {
                                this._ObjectContainerControl.DataGridView.MultiSelect = true;
                                break;
                            }
                        case SelectionModeEnum.SingleSelect:
                            {
                                this._ObjectContainerControl.DataGridView.MultiSelect = false;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }

            /// <summary>
            /// Read by _PrepareRestrict and combined into the container's restriction at the next
            /// restriction or container load.
            /// </summary>
            public TableRestriction? ContentsRestriction { get; set; }
            #endregion ISelectionProvider2

            #region ISelectionProvider3 Members

			public event EventHandler SelectionChanged;

				#endregion

				public void Dispose()
				{
						// Only removes the subscription made in the constructor; the control calls
						// this from its own Dispose.
						this._ObjectContainerControl.SelectionChanged -= _ObjectContainerControl_SelectionChanged;
				}
			}
			#endregion // SelectionProvider
    }

}
