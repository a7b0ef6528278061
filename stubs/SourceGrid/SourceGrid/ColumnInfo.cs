// Stand-in for SourceGrid.ColumnInfo of the SourceGrid library, written from its callers (part 037):
// one column of a grid: its index, width, sizing mode, visibility and a caller's tag.
namespace SourceGrid
{
    public class ColumnInfo
    {
        private int _Width;
        private bool _Visible = true;

        internal ColumnInfo(Grid grid)
        {
            Grid = grid;
            _Width = grid.DefaultWidth;
            AutoSizeMode = AutoSizeMode.Default;
        }

        public Grid Grid { get; private set; }

        /// <summary>The column's current place in the grid; -1 once the column is removed.</summary>
        public int Index { get; internal set; }

        /// <summary>Setting it raises the grid's Columns.ColumnWidthChanged.</summary>
        public int Width
        {
            get { return _Width; }
            set { SetWidth(value, true); }
        }

        public AutoSizeMode AutoSizeMode { get; set; }

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                if (_Visible == value)
                    return;
                _Visible = value;
                Grid.PerformGridLayout();
            }
        }

        public object Tag { get; set; }

        /// <summary>The grid's own fitting to its width sets widths without reporting them as changed.</summary>
        internal void SetWidth(int width, bool notify)
        {
            if (width < 0)
                width = 0;
            if (_Width == width)
                return;
            _Width = width;
            Grid.PerformGridLayout();
            if (notify && Index >= 0)
                Grid.Columns.OnColumnWidthChanged(this);
        }
    }
}
