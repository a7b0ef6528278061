// Part of the stand-in for the SourceGrid library (namespace SourceGrid.Cells.Real, which callers in part 037
// import), written from those callers: the row-major store of the cells placed in a grid, by their top-left
// (origin) position.
using System.Collections.Generic;

namespace SourceGrid.Cells.Real
{
    internal class CellMatrix
    {
        private readonly List<List<Cell>> _Rows = new List<List<Cell>>();
        private int _ColumnsCount;

        internal Cell this[int row, int column]
        {
            get { return _Rows[row][column]; }
            set { _Rows[row][column] = value; }
        }

        internal void InsertRow(int index)
        {
            _Rows.Insert(index, new List<Cell>(new Cell[_ColumnsCount]));
        }

        internal List<Cell> RemoveRow(int index)
        {
            List<Cell> removed = _Rows[index];
            _Rows.RemoveAt(index);
            return removed;
        }

        internal void InsertColumn(int index)
        {
            foreach (List<Cell> row in _Rows)
                row.Insert(index, null);
            _ColumnsCount++;
        }

        internal List<Cell> RemoveColumn(int index)
        {
            List<Cell> removed = new List<Cell>();
            foreach (List<Cell> row in _Rows)
            {
                removed.Add(row[index]);
                row.RemoveAt(index);
            }
            _ColumnsCount--;
            return removed;
        }

        internal void SwapColumns(int a, int b)
        {
            foreach (List<Cell> row in _Rows)
            {
                Cell cell = row[a];
                row[a] = row[b];
                row[b] = cell;
            }
        }

        /// <summary>Puts the rows first.. in the given order of their offsets from first.</summary>
        internal void ReorderRows(int first, IList<int> order)
        {
            List<List<Cell>> rows = _Rows.GetRange(first, order.Count);
            for (int i = 0; i < order.Count; i++)
                _Rows[first + i] = rows[order[i]];
        }
    }
}
