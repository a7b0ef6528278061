// Stand-in for the selection of SourceGrid.Grid of the SourceGrid library (Grid.Selection), written from its
// callers (part 037): the focused (active) position and the selected positions, with the focus events sent to the
// controllers and SelectionChanged raised when the selection changes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SourceGrid.Cells;

namespace SourceGrid
{
    public class GridSelection
    {
        private readonly Grid _Grid;
        private List<Position> _Selected = new List<Position>();
        private bool _SuppressChanged;

        internal GridSelection(Grid grid)
        {
            _Grid = grid;
            ActivePosition = Position.Empty;
            EnableMultiSelection = true;
            FocusBackColor = Color.FromArgb(100, SystemColors.Highlight);
        }

        /// <summary>The focused cell's position (its origin, for a spanning cell); Empty when no cell has the focus.</summary>
        public Position ActivePosition { get; private set; }

        /// <summary>Whether Ctrl+click (or Focus without resetSelection) adds to the selection.</summary>
        public bool EnableMultiSelection { get; set; }

        public FocusStyle FocusStyle { get; set; }

        /// <summary>The colour laid over the selected cells (or rows).</summary>
        public Color FocusBackColor { get; set; }

        public event RangeRegionChangedEventHandler SelectionChanged;

        /// <summary>Whether the cell at that position exists, is visible and all its controllers let it take the focus.</summary>
        public bool CanReceiveFocus(Position position)
        {
            return _Grid.CanFocusCell(position);
        }

        /// <summary>Focuses the position (and brings it into view); see the three-argument overload.</summary>
        public bool Focus(Position position, bool resetSelection)
        {
            return Focus(position, resetSelection, true);
        }

        /// <summary>
        /// Moves the focus to the cell at that position, or takes it away with Position.Empty, and selects it (alone when
        /// resetSelection or when multi-selection is off). Focusing the cell that already has the focus raises no focus
        /// events. Returns false when the cell cannot take the focus or a controller keeps it on the current cell.
        /// </summary>
        public bool Focus(Position position, bool resetSelection, bool ensureVisible)
        {
            if (!position.IsEmpty)
            {
                if (!CanReceiveFocus(position))
                    return false;
                ICell cell = _Grid[position.Row, position.Column];
                position = new Position(cell.Row.Index, cell.Column.Index);
            }
            bool moved = position != ActivePosition;
            if (moved)
            {
                if (!_Grid.RaiseFocusLeaving(ActivePosition))
                    return false;
                ActivePosition = position;
            }

            List<Position> selected = resetSelection || !EnableMultiSelection ? new List<Position>() : new List<Position>(_Selected);
            if (!position.IsEmpty && !selected.Contains(position))
                selected.Add(position);
            bool changed = !selected.SequenceEqual(_Selected);
            _Selected = selected;
            if (changed || moved)
                _OnSelectionChanged();

            if (moved && !position.IsEmpty)
                _Grid.RaiseFocusEntered(position);
            if (ensureVisible && !position.IsEmpty)
                _Grid.ScrollIntoView(position);
            _Grid.Invalidate();
            return true;
        }

        /// <summary>Selecting focuses the row's first cell that can take the focus and selects all its cells.</summary>
        public void SelectRow(int row, bool select)
        {
            if (!select)
            {
                if (_Selected.RemoveAll(p => p.Row == row) > 0)
                    _OnSelectionChanged();
                _Grid.Invalidate();
                return;
            }
            for (int column = 0; column < _Grid.ColumnsCount; column++)
            {
                if (!CanReceiveFocus(new Position(row, column)))
                    continue;
                _SuppressChanged = true;
                try
                {
                    if (!Focus(new Position(row, column), true))
                        return;
                }
                finally
                {
                    _SuppressChanged = false;
                }
                for (int c = 0; c < _Grid.ColumnsCount; c++)
                {
                    ICell cell = _Grid[row, c];
                    Position position = cell == null ? Position.Empty : new Position(cell.Row.Index, cell.Column.Index);
                    if (!position.IsEmpty && !_Selected.Contains(position))
                        _Selected.Add(position);
                }
                _OnSelectionChanged();
                _Grid.Invalidate();
                return;
            }
        }

        internal bool IsSelected(Position position)
        {
            if (_Grid.SelectionMode == GridSelectionMode.Row)
                return _Selected.Exists(p => p.Row == position.Row);
            return _Selected.Contains(position);
        }

        /// <summary>Empties the selection; the focused position stays.</summary>
        internal void ClearSelection()
        {
            if (_Selected.Count == 0)
                return;
            _Selected.Clear();
            _OnSelectionChanged();
        }

        /// <summary>Follows rows or columns that moved; positions that map to Empty were removed.</summary>
        internal void OnPositionsMoved(Func<Position, Position> map)
        {
            bool changed = false;
            if (!ActivePosition.IsEmpty)
            {
                ActivePosition = map(ActivePosition);
                changed = ActivePosition.IsEmpty;
            }
            List<Position> selected = _Selected.Select(map).Where(p => !p.IsEmpty).ToList();
            changed |= selected.Count != _Selected.Count;
            _Selected = selected;
            if (changed)
                _OnSelectionChanged();
        }

        private void _OnSelectionChanged()
        {
            if (!_SuppressChanged && SelectionChanged != null)
                SelectionChanged(_Grid, new RangeRegionChangedEventArgs());
        }
    }
}
