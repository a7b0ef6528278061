// Stand-in for the rows and columns of SourceGrid.Grid of the SourceGrid library (Grid.GridRow, Grid.GridColumn and
// their collections Grid.Rows and Grid.Columns), written from their callers (part 037).
using System.Collections;
using System.Collections.Generic;

namespace SourceGrid
{
    public partial class Grid
    {
        public class GridRow : RowInfo
        {
            internal GridRow(Grid grid) : base(grid)
            {
            }
        }

        public class GridColumn : ColumnInfo
        {
            internal GridColumn(Grid grid) : base(grid)
            {
            }
        }

        public class GridRows
        {
            private readonly Grid _Grid;

            internal GridRows(Grid grid)
            {
                _Grid = grid;
            }

            public int Count
            {
                get { return _Grid._RowList.Count; }
            }

            public GridRow this[int index]
            {
                get { return _Grid._RowList[index]; }
            }

            /// <summary>Inserts an empty row at that index.</summary>
            public void Insert(int index)
            {
                _Grid.InsertRow(index);
            }

            public void Remove(int index)
            {
                _Grid.RemoveRow(index);
            }

            /// <summary>The row's height as laid out: 0 for a hidden row.</summary>
            public int GetHeight(int index)
            {
                GridRow row = this[index];
                return row.Visible ? row.Height : 0;
            }
        }

        public class GridColumns : IEnumerable<GridColumn>
        {
            private readonly Grid _Grid;

            internal GridColumns(Grid grid)
            {
                _Grid = grid;
            }

            public int Count
            {
                get { return _Grid._ColumnList.Count; }
            }

            public GridColumn this[int index]
            {
                get { return _Grid._ColumnList[index]; }
            }

            /// <summary>Raised when a column's width is set (by the program or by dragging a header's edge).</summary>
            public event ColumnInfoEventHandler ColumnWidthChanged;

            /// <summary>Inserts an empty column at that index.</summary>
            public void Insert(int index)
            {
                _Grid.InsertColumn(index);
            }

            public void Remove(int index)
            {
                _Grid.RemoveColumn(index);
            }

            /// <summary>Exchanges two columns together with their cells.</summary>
            public void Swap(int columnA, int columnB)
            {
                _Grid.SwapColumns(columnA, columnB);
            }

            /// <summary>Shares the grid's spare width out among the visible stretchable columns.</summary>
            public void StretchToFit()
            {
                _Grid._StretchColumns(true);
            }

            /// <summary>Lays the grid out again after its columns were changed.</summary>
            public void ColumnsChanged()
            {
                _Grid.PerformGridLayout();
            }

            internal void OnColumnWidthChanged(ColumnInfo column)
            {
                if (ColumnWidthChanged != null)
                    ColumnWidthChanged(this, new ColumnInfoEventArgs(column));
            }

            public IEnumerator<GridColumn> GetEnumerator()
            {
                return _Grid._ColumnList.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
