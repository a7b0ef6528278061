// Stand-in for SourceGrid.CellContext of the SourceGrid library, written from its callers (part 037):
// a cell together with the grid and position it is met at, passed to controllers, models and views.
using SourceGrid.Cells;

namespace SourceGrid
{
    public class CellContext
    {
        public CellContext(Grid grid, Position position, ICellVirtual cell)
        {
            Grid = grid;
            Position = position;
            Cell = cell;
        }

        public Grid Grid { get; private set; }

        public Position Position { get; private set; }

        public ICellVirtual Cell { get; private set; }

        public object Value
        {
            get
            {
                ICell cell = Cell as ICell;
                return cell == null ? null : cell.Value;
            }
        }

        public string DisplayText
        {
            get
            {
                ICell cell = Cell as ICell;
                return cell == null ? string.Empty : cell.DisplayText;
            }
        }

        public void Invalidate()
        {
            if (Grid != null)
                Grid.InvalidateCell(Position);
        }
    }
}
