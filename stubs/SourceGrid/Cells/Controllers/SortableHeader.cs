// Stand-in for SourceGrid.Cells.Controllers.SortableHeader of the SourceGrid library, written from its callers
// (part 037): a click on a ColumnHeader sorts the rows by that column, ascending first and then turning about.
using System;

namespace SourceGrid.Cells.Controllers
{
    public class SortableHeader : ControllerBase
    {
        private readonly RangeLoader _RangeToSort;
        private readonly RangeLoader _HeaderRange;

        /// <param name="rangeToSort">The rows to sort; null sorts every row below the fixed rows.</param>
        /// <param name="headerRange">The headers whose sort mark is cleared when another one sorts; null takes the
        /// clicked header's row.</param>
        public SortableHeader(RangeLoader rangeToSort, RangeLoader headerRange)
        {
            _RangeToSort = rangeToSort;
            _HeaderRange = headerRange;
        }

        public override void OnClick(CellContext sender, EventArgs e)
        {
            base.OnClick(sender, e);
            ColumnHeader header = sender.Cell as ColumnHeader;
            if (header == null)
                return;
            Grid grid = sender.Grid;
            bool ascending = header.SortStatus != SortStatus.Ascending;

            Range headers = _HeaderRange != null
                ? _HeaderRange.GetRange(grid)
                : new Range(sender.Position.Row, 0, sender.Position.Row, grid.ColumnsCount - 1);
            for (int row = headers.Start.Row; row <= headers.End.Row && row < grid.RowsCount; row++)
                for (int column = headers.Start.Column; column <= headers.End.Column && column < grid.ColumnsCount; column++)
                {
                    ColumnHeader other = grid[row, column] as ColumnHeader;
                    if (other != null)
                        other.SortStatus = SortStatus.None;
                }
            header.SortStatus = ascending ? SortStatus.Ascending : SortStatus.Descending;

            Range rows = _RangeToSort != null
                ? _RangeToSort.GetRange(grid)
                : new Range(grid.FixedRows, 0, grid.RowsCount - 1, grid.ColumnsCount - 1);
            if (rows.End.Row > rows.Start.Row)
                grid.SortRangeRows(rows, sender.Position.Column, ascending, header.SortComparer);
            grid.Invalidate();
        }
    }
}
