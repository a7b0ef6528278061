// Stand-in for SourceGrid.Grid of the SourceGrid library, written from its callers (part 037): a custom-painted
// WinForms grid that holds rows, columns and cells (cells may span rows and columns), scrolls with fixed header
// rows, keeps a focused position and selection, sorts rows, sizes columns, opens cell editors and sends mouse,
// key and focus events to the controllers of the cells and of the grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Real;

namespace SourceGrid
{
    public partial class Grid : UserControl
    {
        private static readonly Cells.Views.Cell _DefaultView = new Cells.Views.Cell();

        private readonly CellMatrix _Cells = new CellMatrix();
        private readonly List<GridRow> _RowList = new List<GridRow>();
        private readonly List<GridColumn> _ColumnList = new List<GridColumn>();
        private GridSelectionMode _SelectionMode;
        private int _FixedRows;
        private Position _MouseDownPosition = Position.Empty;
        private Position _HoverPosition = Position.Empty;
        private int _ResizingColumn = -1;
        private int _ResizeLeft;

        public Grid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            DefaultHeight = 20;
            DefaultWidth = 50;
            MaxSpan = 10;
            BackColor = SystemColors.Window;
            AutoScroll = true;
            TabStop = true;
            Rows = new GridRows(this);
            Columns = new GridColumns(this);
            Selection = new GridSelection(this);
            Controller = new ControllerContainer();
            ToolTip = new ToolTip();
            ToolTipText = string.Empty;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridRows Rows { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridColumns Columns { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridSelection Selection { get; private set; }

        /// <summary>Controllers that receive the events of every cell.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControllerContainer Controller { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTip ToolTip { get; private set; }

        /// <summary>The tooltip shown for the cell under the mouse, set by ToolTipText controllers.</summary>
        public string ToolTipText { get; set; }

        /// <summary>The height of rows added from now on.</summary>
        public int DefaultHeight { get; set; }

        /// <summary>The width of columns added from now on.</summary>
        public int DefaultWidth { get; set; }

        /// <summary>How many rows and columns back a spanning cell is looked for.</summary>
        public int MaxSpan { get; set; }

        public CellOptimizeMode OptimizeMode { get; set; }

        public GridSelectionMode SelectionMode
        {
            get { return _SelectionMode; }
            set
            {
                _SelectionMode = value;
                Invalidate();
            }
        }

        /// <summary>The count of top rows that stay in place when the grid scrolls.</summary>
        public int FixedRows
        {
            get { return _FixedRows; }
            set
            {
                _FixedRows = value;
                PerformGridLayout();
            }
        }

        /// <summary>Whether a resize of the grid sizes the stretchable columns to fill its width.</summary>
        public bool AutoStretchColumnsToFitWidth { get; set; }

        [Browsable(false)]
        public bool HScrollBarVisible
        {
            get { return HorizontalScroll.Visible; }
        }

        public int RowsCount
        {
            get { return _RowList.Count; }
            set
            {
                while (_RowList.Count < value)
                    InsertRow(_RowList.Count);
                while (_RowList.Count > value)
                    RemoveRow(_RowList.Count - 1);
            }
        }

        public int ColumnsCount
        {
            get { return _ColumnList.Count; }
            set
            {
                while (_ColumnList.Count < value)
                    InsertColumn(_ColumnList.Count);
                while (_ColumnList.Count > value)
                    RemoveColumn(_ColumnList.Count - 1);
            }
        }

        /// <summary>
        /// The cell at that position: the cell placed there, or else the cell whose span covers it (null if none).
        /// Setting places a cell (taking it out of any grid it was in) or, with null, clears the position.
        /// </summary>
        public ICell this[int row, int column]
        {
            get { return _Cells[row, column] ?? _FindSpanningCell(row, column); }
            set
            {
                Cells.Cell old = _Cells[row, column];
                Cells.Cell cell = (Cells.Cell)value;
                if (ReferenceEquals(old, cell))
                    return;
                if (old != null)
                    _Detach(old);
                if (cell != null)
                {
                    if (cell.Grid != null)
                        cell.Grid[cell.Row.Index, cell.Column.Index] = null;
                    cell.Grid = this;
                    cell.Row = _RowList[row];
                    cell.Column = _ColumnList[column];
                }
                _Cells[row, column] = cell;
                Invalidate();
            }
        }

        public void Redim(int rowsCount, int columnsCount)
        {
            RowsCount = rowsCount;
            ColumnsCount = columnsCount;
        }

        /// <summary>Raised by SortRangeRows before it reorders the rows.</summary>
        public event SortRangeRowsEventHandler SortingRangeRows;

        /// <summary>
        /// Reorders the rows of the range by the cells of the key column (the cell covering each position), with the
        /// comparer (cell values when null); descending turns the comparer's result about. Equal rows keep their order.
        /// </summary>
        public void SortRangeRows(Range range, int keyColumn, bool ascending, IComparer cellComparer)
        {
            if (SortingRangeRows != null)
                SortingRangeRows(this, new SortRangeRowsEventArgs(range, keyColumn, ascending, cellComparer));

            IComparer comparer = cellComparer ?? new ValueCellComparer();
            int first = range.Start.Row;
            int count = range.End.Row - first + 1;
            ICell[] keys = new ICell[count];
            for (int i = 0; i < count; i++)
                keys[i] = this[first + i, keyColumn];
            int[] order = Enumerable.Range(0, count).OrderBy(i => i, Comparer<int>.Create((a, b) =>
            {
                int result = comparer.Compare(keys[a], keys[b]);
                return ascending ? result : -result;
            })).ToArray();

            List<GridRow> rows = _RowList.GetRange(first, count);
            int[] newIndex = new int[count];
            for (int i = 0; i < count; i++)
            {
                _RowList[first + i] = rows[order[i]];
                newIndex[order[i]] = first + i;
            }
            _Cells.ReorderRows(first, order);
            _Renumber();
            Selection.OnPositionsMoved(p => p.Row >= first && p.Row < first + count ? new Position(newIndex[p.Row - first], p.Column) : p);
            Invalidate();
        }

        /// <summary>
        /// Sizes the visible columns that auto-size to the widest content of their one-column cells, then, when the grid
        /// stretches its columns, stretches them to fill the grid.
        /// </summary>
        public void AutoSizeCells()
        {
            _AutoSizeColumns(true);
            if (AutoStretchColumnsToFitWidth)
                _StretchColumns(true);
        }

        public void InvalidateCell(Position position)
        {
            Invalidate();
        }

        public void InvalidateCell(ICell cell)
        {
            Invalidate();
        }

        public void InvalidateRange(Range range)
        {
            Invalidate();
        }

        #region Rows, columns and layout

        internal void InsertRow(int index)
        {
            _RowList.Insert(index, new GridRow(this));
            _Cells.InsertRow(index);
            _Renumber();
            Selection.OnPositionsMoved(p => p.Row >= index ? new Position(p.Row + 1, p.Column) : p);
            PerformGridLayout();
        }

        internal void RemoveRow(int index)
        {
            foreach (Cells.Cell cell in _Cells.RemoveRow(index))
                if (cell != null)
                    _Detach(cell);
            _RowList[index].Index = -1;
            _RowList.RemoveAt(index);
            _Renumber();
            _HoverPosition = Position.Empty;
            Selection.OnPositionsMoved(p => p.Row == index ? Position.Empty : p.Row > index ? new Position(p.Row - 1, p.Column) : p);
            PerformGridLayout();
        }

        internal void InsertColumn(int index)
        {
            _ColumnList.Insert(index, new GridColumn(this));
            _Cells.InsertColumn(index);
            _Renumber();
            Selection.OnPositionsMoved(p => p.Column >= index ? new Position(p.Row, p.Column + 1) : p);
            PerformGridLayout();
        }

        internal void RemoveColumn(int index)
        {
            foreach (Cells.Cell cell in _Cells.RemoveColumn(index))
                if (cell != null)
                    _Detach(cell);
            _ColumnList[index].Index = -1;
            _ColumnList.RemoveAt(index);
            _Renumber();
            _HoverPosition = Position.Empty;
            Selection.OnPositionsMoved(p => p.Column == index ? Position.Empty : p.Column > index ? new Position(p.Row, p.Column - 1) : p);
            PerformGridLayout();
        }

        internal void SwapColumns(int a, int b)
        {
            GridColumn column = _ColumnList[a];
            _ColumnList[a] = _ColumnList[b];
            _ColumnList[b] = column;
            _Cells.SwapColumns(a, b);
            _Renumber();
            Selection.OnPositionsMoved(p => p.Column == a ? new Position(p.Row, b) : p.Column == b ? new Position(p.Row, a) : p);
            PerformGridLayout();
        }

        internal void PerformGridLayout()
        {
            int width = 0;
            int height = 0;
            foreach (GridColumn column in _ColumnList)
                if (column.Visible)
                    width += column.Width;
            foreach (GridRow row in _RowList)
                if (row.Visible)
                    height += row.Height;
            AutoScrollMinSize = new Size(width, height);
            Invalidate();
        }

        private void _Renumber()
        {
            for (int i = 0; i < _RowList.Count; i++)
                _RowList[i].Index = i;
            for (int i = 0; i < _ColumnList.Count; i++)
                _ColumnList[i].Index = i;
        }

        private static void _Detach(Cells.Cell cell)
        {
            cell.Grid = null;
            cell.Row = null;
            cell.Column = null;
        }

        private ICell _FindSpanningCell(int row, int column)
        {
            int firstRow = Math.Max(0, row - MaxSpan);
            int firstColumn = Math.Max(0, column - MaxSpan);
            for (int r = row; r >= firstRow; r--)
                for (int c = column; c >= firstColumn; c--)
                {
                    Cells.Cell cell = _Cells[r, c];
                    if (cell != null && r + cell.RowSpan > row && c + cell.ColumnSpan > column)
                        return cell;
                }
            return null;
        }

        private void _AutoSizeColumns(bool notify)
        {
            foreach (GridColumn column in _ColumnList)
            {
                if (!column.Visible || (column.AutoSizeMode & SourceGrid.AutoSizeMode.EnableAutoSizeView) == 0)
                    continue;
                int width = -1;
                for (int r = 0; r < _RowList.Count; r++)
                {
                    Cells.Cell cell = _Cells[r, column.Index];
                    if (cell == null || cell.ColumnSpan > 1 || !_RowList[r].Visible)
                        continue;
                    width = Math.Max(width, (cell.View ?? _DefaultView).Measure(cell.CreateContext(), Size.Empty).Width);
                }
                if (width >= 0)
                    column.SetWidth(width, notify);
            }
        }

        internal void _StretchColumns(bool notify)
        {
            List<GridColumn> stretchable = _ColumnList.FindAll(c => c.Visible && (c.AutoSizeMode & SourceGrid.AutoSizeMode.EnableStretch) != 0);
            if (stretchable.Count == 0)
                return;
            int extra = ClientSize.Width - _ColumnList.Where(c => c.Visible).Sum(c => c.Width);
            if (extra <= 0)
                return;
            for (int i = 0; i < stretchable.Count; i++)
                stretchable[i].SetWidth(stretchable[i].Width + extra / stretchable.Count + (i < extra % stretchable.Count ? 1 : 0), notify);
        }

        private int[] _RowOffsets()
        {
            int[] offsets = new int[_RowList.Count + 1];
            for (int i = 0; i < _RowList.Count; i++)
                offsets[i + 1] = offsets[i] + (_RowList[i].Visible ? _RowList[i].Height : 0);
            return offsets;
        }

        private int[] _ColumnOffsets()
        {
            int[] offsets = new int[_ColumnList.Count + 1];
            for (int i = 0; i < _ColumnList.Count; i++)
                offsets[i + 1] = offsets[i] + (_ColumnList[i].Visible ? _ColumnList[i].Width : 0);
            return offsets;
        }

        /// <summary>The cell's rectangle in client coordinates; fixed rows do not scroll vertically.</summary>
        private Rectangle _CellBounds(Cells.Cell cell, int[] columnOffsets, int[] rowOffsets)
        {
            int row = cell.Row.Index;
            int column = cell.Column.Index;
            int lastRow = Math.Min(_RowList.Count, row + cell.RowSpan);
            int lastColumn = Math.Min(_ColumnList.Count, column + cell.ColumnSpan);
            int scrollY = row < FixedRows ? 0 : AutoScrollPosition.Y;
            return Rectangle.FromLTRB(columnOffsets[column] + AutoScrollPosition.X, rowOffsets[row] + scrollY,
                columnOffsets[lastColumn] + AutoScrollPosition.X, rowOffsets[lastRow] + scrollY);
        }

        private int _FixedHeight(int[] rowOffsets)
        {
            return rowOffsets[Math.Min(FixedRows, _RowList.Count)];
        }

        /// <summary>The position (of the covering cell's origin, if any) under a client point; Empty outside rows.</summary>
        private Position _PositionAt(Point point)
        {
            int[] columnOffsets = _ColumnOffsets();
            int[] rowOffsets = _RowOffsets();
            int y = point.Y < _FixedHeight(rowOffsets) ? point.Y : point.Y - AutoScrollPosition.Y;
            int row = _IndexAt(rowOffsets, y);
            int column = _IndexAt(columnOffsets, point.X - AutoScrollPosition.X);
            if (row < 0 || column < 0)
                return Position.Empty;
            Cells.Cell cell = (Cells.Cell)this[row, column];
            return cell == null ? new Position(row, column) : cell.Position;
        }

        private static int _IndexAt(int[] offsets, int value)
        {
            for (int i = 0; i < offsets.Length - 1; i++)
                if (value >= offsets[i] && value < offsets[i + 1])
                    return i;
            return -1;
        }

        private Cells.Cell _CellAt(Position position)
        {
            if (position.IsEmpty || position.Row >= _RowList.Count || position.Column >= _ColumnList.Count)
                return null;
            return (Cells.Cell)this[position.Row, position.Column];
        }

        internal void ScrollIntoView(Position position)
        {
            Cells.Cell cell = _CellAt(position);
            if (cell == null || cell.Row.Index < FixedRows)
                return;
            int[] rowOffsets = _RowOffsets();
            Rectangle bounds = _CellBounds(cell, _ColumnOffsets(), rowOffsets);
            int fixedHeight = _FixedHeight(rowOffsets);
            int x = -AutoScrollPosition.X;
            int y = -AutoScrollPosition.Y;
            if (bounds.Top < fixedHeight)
                y -= fixedHeight - bounds.Top;
            else if (bounds.Bottom > ClientSize.Height)
                y += Math.Min(bounds.Bottom - ClientSize.Height, bounds.Top - fixedHeight);
            if (bounds.Left < 0)
                x += bounds.Left;
            else if (bounds.Right > ClientSize.Width)
                x += Math.Min(bounds.Right - ClientSize.Width, bounds.Left);
            AutoScrollPosition = new Point(x, y);
            Invalidate();
        }

        #endregion

        #region Controllers, focus and editing

        private void _ForEachController(Position position, Action<ControllerBase, CellContext> action)
        {
            Cells.Cell cell = _CellAt(position);
            if (cell == null)
                return;
            CellContext context = new CellContext(this, cell.Position, cell);
            foreach (ControllerBase controller in cell.Controllers.Concat(Controller.Controllers).ToArray())
                action(controller, context);
        }

        internal bool CanFocusCell(Position position)
        {
            Cells.Cell cell = _CellAt(position);
            if (cell == null || !cell.Focusable || !cell.Row.Visible || !cell.Column.Visible)
                return false;
            bool result = true;
            _ForEachController(position, (controller, context) => result &= controller.CanReceiveFocus(context, EventArgs.Empty));
            return result;
        }

        /// <summary>False when a controller keeps the focus on the cell at that position.</summary>
        internal bool RaiseFocusLeaving(Position position)
        {
            CancelEventArgs args = new CancelEventArgs();
            _ForEachController(position, (controller, context) => controller.OnFocusLeaving(context, args));
            return !args.Cancel;
        }

        internal void RaiseFocusEntered(Position position)
        {
            _ForEachController(position, (controller, context) => controller.OnFocusEntered(context, EventArgs.Empty));
        }

        private void _BeginEdit(Position position)
        {
            Cells.Cell cell = _CellAt(position);
            if (cell == null || cell.Editor == null)
                return;
            CancelEventArgs args = new CancelEventArgs();
            _ForEachController(position, (controller, context) => controller.OnEditStarting(context, args));
            if (!args.Cancel)
                cell.Editor.BeginEdit(cell.CreateContext(), _CellBounds(cell, _ColumnOffsets(), _RowOffsets()));
        }

        private void _MoveFocus(int rowStep, int columnStep)
        {
            Position from = Selection.ActivePosition;
            Cells.Cell cell = _CellAt(from);
            if (cell == null)
            {
                for (int r = Math.Min(FixedRows, _RowList.Count); r < _RowList.Count; r++)
                    for (int c = 0; c < _ColumnList.Count; c++)
                        if (Selection.Focus(new Position(r, c), true))
                            return;
                return;
            }
            int row = rowStep > 0 ? from.Row + cell.RowSpan : from.Row + rowStep;
            int column = columnStep > 0 ? from.Column + cell.ColumnSpan : from.Column + columnStep;
            while (row >= 0 && row < _RowList.Count && column >= 0 && column < _ColumnList.Count)
            {
                Position position = new Position(row, column);
                if (CanFocusCell(position))
                {
                    Selection.Focus(position, true);
                    return;
                }
                row += rowStep;
                column += columnStep;
            }
        }

        private int _ResizeColumnAt(Point point)
        {
            Cells.ColumnHeader header = _CellAt(_PositionAt(point)) as Cells.ColumnHeader;
            if (header == null || !header.ResizeEnabled)
                return -1;
            Rectangle bounds = _CellBounds(header, _ColumnOffsets(), _RowOffsets());
            return bounds.Right - point.X <= 4 ? header.Column.Index + header.ColumnSpan - 1 : -1;
        }

        private void _SetHover(Position position)
        {
            if (position == _HoverPosition)
                return;
            Position old = _HoverPosition;
            _HoverPosition = position;
            _ForEachController(old, (controller, context) => controller.OnMouseLeave(context, EventArgs.Empty));
            _ForEachController(position, (controller, context) => controller.OnMouseEnter(context, EventArgs.Empty));
            if (string.IsNullOrEmpty(ToolTipText))
            {
                ToolTip.Hide(this);
            }
            else
            {
                Point point = PointToClient(Cursor.Position);
                ToolTip.Show(ToolTipText, this, point.X, point.Y + 20, ToolTip.AutoPopDelay);
            }
        }

        #endregion

        #region Painting and input

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int[] columnOffsets = _ColumnOffsets();
            int[] rowOffsets = _RowOffsets();
            int fixedCount = Math.Min(FixedRows, _RowList.Count);
            Region clip = e.Graphics.Clip;
            e.Graphics.IntersectClip(Rectangle.FromLTRB(0, rowOffsets[fixedCount], ClientSize.Width, ClientSize.Height));
            _PaintRows(e.Graphics, fixedCount, _RowList.Count, columnOffsets, rowOffsets, e.ClipRectangle);
            e.Graphics.Clip = clip;
            _PaintRows(e.Graphics, 0, fixedCount, columnOffsets, rowOffsets, e.ClipRectangle);
        }

        private void _PaintRows(Graphics graphics, int firstRow, int endRow, int[] columnOffsets, int[] rowOffsets, Rectangle clip)
        {
            for (int r = firstRow; r < endRow; r++)
                for (int c = 0; c < _ColumnList.Count; c++)
                {
                    Cells.Cell cell = _Cells[r, c];
                    if (cell == null)
                        continue;
                    Rectangle bounds = _CellBounds(cell, columnOffsets, rowOffsets);
                    if (bounds.Width <= 0 || bounds.Height <= 0 || !bounds.IntersectsWith(clip))
                        continue;
                    CellContext context = new CellContext(this, new Position(r, c), cell);
                    (cell.View as Cells.Views.Cell ?? _DefaultView).Draw(graphics, bounds, context);
                    if (Selection.IsSelected(context.Position))
                        using (Brush brush = new SolidBrush(Selection.FocusBackColor))
                            graphics.FillRectangle(brush, bounds);
                    if (Focused && Selection.ActivePosition == context.Position)
                        ControlPaint.DrawFocusRectangle(graphics, bounds);
                }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused)
                Focus();
            base.OnMouseDown(e);
            _MouseDownPosition = Position.Empty;
            if (e.Button == MouseButtons.Left)
            {
                _ResizingColumn = _ResizeColumnAt(e.Location);
                if (_ResizingColumn >= 0)
                {
                    _ResizeLeft = e.X - _ColumnList[_ResizingColumn].Width;
                    return;
                }
            }
            Position position = _PositionAt(e.Location);
            if (_CellAt(position) == null)
                return;
            _MouseDownPosition = position;
            if (CanFocusCell(position))
                Selection.Focus(position, (ModifierKeys & Keys.Control) == 0);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_ResizingColumn >= 0)
            {
                _ColumnList[_ResizingColumn].Width = Math.Max(4, e.X - _ResizeLeft);
                return;
            }
            Cursor = _ResizeColumnAt(e.Location) >= 0 ? Cursors.VSplit : Cursors.Default;
            _SetHover(_PositionAt(e.Location));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_ResizingColumn >= 0)
            {
                _ResizingColumn = -1;
            }
            else
            {
                Position position = _PositionAt(e.Location);
                _ForEachController(position, (controller, context) => controller.OnMouseUp(context, e));
                if (e.Button == MouseButtons.Left && !position.IsEmpty && position == _MouseDownPosition)
                    _ForEachController(position, (controller, context) => controller.OnClick(context, EventArgs.Empty));
            }
            _MouseDownPosition = Position.Empty;
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Left)
                _BeginEdit(_PositionAt(e.Location));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _SetHover(Position.Empty);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _ForEachController(Selection.ActivePosition, (controller, context) => controller.OnKeyDown(context, e));
            if (!e.Handled)
                base.OnKeyDown(e);
            if (e.Handled)
                return;
            switch (e.KeyCode)
            {
                case Keys.Up: _MoveFocus(-1, 0); break;
                case Keys.Down: _MoveFocus(1, 0); break;
                case Keys.Left: _MoveFocus(0, -1); break;
                case Keys.Right: _MoveFocus(0, 1); break;
                case Keys.F2: _BeginEdit(Selection.ActivePosition); break;
                default: return;
            }
            e.Handled = true;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (Selection.FocusStyle == FocusStyle.RemoveSelectionOnLeave)
                Selection.ClearSelection();
            Invalidate();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (AutoStretchColumnsToFitWidth)
            {
                _AutoSizeColumns(false);
                _StretchColumns(false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ToolTip.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
