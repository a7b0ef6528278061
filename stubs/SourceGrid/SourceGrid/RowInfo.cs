// Stand-in for SourceGrid.RowInfo of the SourceGrid library, written from its callers (part 037):
// one row of a grid: its index, height, visibility and a caller's tag.
namespace SourceGrid
{
    public class RowInfo
    {
        private int _Height;
        private bool _Visible = true;

        internal RowInfo(Grid grid)
        {
            Grid = grid;
            _Height = grid.DefaultHeight;
        }

        public Grid Grid { get; private set; }

        /// <summary>The row's current place in the grid; -1 once the row is removed.</summary>
        public int Index { get; internal set; }

        public int Height
        {
            get { return _Height; }
            set
            {
                _Height = value;
                Grid.PerformGridLayout();
            }
        }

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
    }
}
