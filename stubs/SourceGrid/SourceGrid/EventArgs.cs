// Stand-in for the event arguments and handlers of the SourceGrid library, written from their callers (part 037).
using System;
using System.Collections;

namespace SourceGrid
{
    public delegate void CellContextEventHandler(object sender, CellContextEventArgs e);

    public class CellContextEventArgs : EventArgs
    {
        public CellContextEventArgs(CellContext cellContext)
        {
            CellContext = cellContext;
        }

        public CellContext CellContext { get; private set; }
    }

    public delegate void SortRangeRowsEventHandler(object sender, SortRangeRowsEventArgs e);

    /// <summary>Raised by Grid.SortRangeRows before the rows are reordered.</summary>
    public class SortRangeRowsEventArgs : EventArgs
    {
        public SortRangeRowsEventArgs(Range range, int keyColumn, bool ascending, IComparer cellComparer)
        {
            Range = range;
            KeyColumn = keyColumn;
            Ascending = ascending;
            CellComparer = cellComparer;
        }

        public Range Range { get; private set; }
        public int KeyColumn { get; private set; }
        public bool Ascending { get; private set; }
        public IComparer CellComparer { get; private set; }
    }

    public delegate void ColumnInfoEventHandler(object sender, ColumnInfoEventArgs e);

    public class ColumnInfoEventArgs : EventArgs
    {
        public ColumnInfoEventArgs(ColumnInfo column)
        {
            Column = column;
        }

        public ColumnInfo Column { get; private set; }
    }

    public delegate void RangeRegionChangedEventHandler(object sender, RangeRegionChangedEventArgs e);

    /// <summary>Raised when the selected cells change; the grid's Selection tells the new state.</summary>
    public class RangeRegionChangedEventArgs : EventArgs
    {
    }
}
