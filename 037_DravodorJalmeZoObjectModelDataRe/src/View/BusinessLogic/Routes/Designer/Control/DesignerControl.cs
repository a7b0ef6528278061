/*
 * Shows a route in a SourceGrid grid: Begin and End columns at the edges, and between them step
 * columns each preceded by an arrow image column, with each step's items stacked one per row.
 * StepsCollection and Step reshape the grid through AddColumn, RemoveColumn, AddRow and
 * RemoveUnnecessaryRows. Begin, End and arrow cells sit only in row 0 and span every row. The
 * nested cell controller turns focus moves into a cancelable BeforeSelectionChange and an
 * AfterSelectionChange, and records the focused item in SelectedStepItem. Initialize must run
 * first, because AddColumn expects the two edge columns it builds; Shutdown empties both the grid
 * and the step list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using Image = SourceGrid.Cells.Image;
using AutoSizeMode = SourceGrid.AutoSizeMode;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
    using Position = SourceGrid.Position;
  public class DesignerControl: UserControl
  {
    #region Events

    public event BeforeSelectionChangeEventHandler BeforeSelectionChange;
    public event AfterSelectionChangeEventHandler AfterSelectionChange;

    protected virtual void OnBeforeSelectionChange(BeforeSelectionChangeEventArgs e)
    {
      var handler = BeforeSelectionChange;
      if (handler != null)
        handler(this, e);
    }

    /// <summary>
    /// Item in the cell that last received focus, written by the cell controller; null when that
    /// cell holds no item, or after Shutdown.
    /// </summary>
    protected virtual StepItem SelectedStepItem { get; set; }

    protected virtual void OnAfterSelectionChange(AfterSelectionChangeEventArgs e)
    {
      var handler = AfterSelectionChange;
      if (handler != null)
        handler(this, e);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Prefers the focused item's step; otherwise it matches the active column against each step's
    /// ColumnIndex, so an empty cell in a step column still yields its step, while edge or arrow
    /// columns give null.
    /// </summary>
    public Step SelectedStep
    {
      get
      {
        if (SelectedStepItem!=null)
          return SelectedStepItem.Step;

        Position pos = Grid.Selection.ActivePosition;
        if (pos.Column < 0)
          return null;

        foreach (Step st in Steps)
        {
          if (st.ColumnIndex == pos.Column)
            return st;
        }

        return null;
      }
    }

    public StepItem SelectedItem
    {
      get
      {
        return SelectedStepItem;
      }
      set
      {
        if (value == null)
        {
          _Grid.Selection.Focus(Position.Empty, true);
          SelectedStepItem = null;

          return;
        }

        // An item that is not installed in a column (no step, or a step or row index of -1) is
        // ignored, and the selection stays as it was.
        if (value.Step == null)
          return;

        int StepColumnIndex = value.Step.ColumnIndex;
        int ItemRowIndex = value.RowIndex;
        if (StepColumnIndex == -1 || ItemRowIndex == -1)
          return;

        // With no stored item but focus already on the target cell, focus is first moved away, so
        // the final Focus call is a real change of cell that reaches the controller's
        // focus-entered handler.
        if (SelectedStepItem == null)
        {
          if (_Grid.Selection.ActivePosition.Column == StepColumnIndex)
            if (_Grid.Selection.ActivePosition.Row == ItemRowIndex)
              _Grid.Selection.Focus(Position.Empty, true);
        }
       // SelectedStepItem is not written here; the controller sets it when this focus lands, and a
       // handler that cancels BeforeSelectionChange can keep focus where it was.
       _Grid.Selection.Focus(new Position(ItemRowIndex, StepColumnIndex), true);
      }
    }

    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility
         .Hidden)]
      [System.ComponentModel.Browsable(false)]
      public SourceGrid.Grid Grid
      {
        get { return _Grid; }
      }
    #endregion

    #region Private fields

    private SourceGrid.Grid _Grid;
    private StepsCollection _Steps;
    private CellController _CellController;

    #endregion

    #region Constructors

    public DesignerControl()
    {
      InitializeComponent();

      _Grid.SelectionMode = GridSelectionMode.Cell;
      _Grid.Selection.EnableMultiSelection = false;
      _Grid.Selection.FocusStyle = FocusStyle.RemoveSelectionOnLeave;
      _Grid.Selection.FocusBackColor = Color.FromArgb(75, SystemColors.Highlight);

      _CellController = new CellController(this);
      Grid.Controller.AddController(_CellController);

      _Steps = new StepsCollection(this);

      //it must not has NULL value, because the MaxSpan is used to optimize AutoSize of Row or Column (NULL = Search ALL elements in the selected row or column, VALUE number = Search the max number of element span)
      _Grid.MaxSpan = int.MaxValue;
      _Grid.BorderStyle = BorderStyle.None;
      _Grid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    }

    #endregion

    #region Interface implementation

    public void Initialize()
    {
      // The guard makes the height change happen once even if Initialize runs again after
      // Shutdown; for example, a default of 20 becomes 52.
      if (!_HeightInitialized)
      {
        _Grid.DefaultHeight = _Grid.DefaultHeight * 2 + 12;
        _HeightInitialized = true;
      }
      // One row and two columns, Begin at 0 and End at 1, which AddColumn later splits.
      _Grid.Redim(1, 2);

      _CreateStartStopCell(0, Resources.Begin, Resources.ImageStart);
      _CreateStartStopCell(1, Resources.End, Resources.ImageFinish);

      _AutoSize();
    }

    public void Shutdown()
    {
      // The grid is emptied first, so clearing Steps only drops the list without touching columns.
      Grid.Redim(0, 0);

      Steps.Clear();

      SelectedStepItem = null;
    }

    public bool NeedSetSelection { get; set; } = true;

    #endregion

    #region Cell Controller

    private class CellController : ControllerBase
    {
      private DesignerControl _DesignerControl;
      /// <summary>
      /// Set while a focus callback runs, so focus changes made by event handlers, for example
      /// through SelectedItem, do not re-enter the controller.
      /// </summary>
      private bool _SelectionChangingEvent;

      internal CellController(DesignerControl designerControl)
      {
        _DesignerControl = designerControl;
      }

      public override void OnFocusEntered(CellContext sender, EventArgs e)
      {
        if (_SelectionChangingEvent)
          return;
        _SelectionChangingEvent = true;
        try
        {
          base.OnFocusEntered(sender, e);

          // The cell value is the StepItem written by Step.InstallItem; an empty cell gives null,
          // which is still stored and reported.
          StepItem item = sender.Value as StepItem;
          _DesignerControl.SelectedStepItem = item;

          AfterSelectionChangeEventArgs args = new AfterSelectionChangeEventArgs(item);
          _DesignerControl.OnAfterSelectionChange(args);
        }
        finally
        {
          _SelectionChangingEvent = false;
        }
      }

      public override void OnFocusLeaving(CellContext sender, System.ComponentModel.CancelEventArgs e)
      {
        if (_SelectionChangingEvent)
          return;
        _SelectionChangingEvent = true;
        try
        {
          base.OnFocusLeaving(sender, e);

          StepItem item = sender.Value as StepItem;
          if (item == null)
            return;
          BeforeSelectionChangeEventArgs args = new BeforeSelectionChangeEventArgs(item);
          _DesignerControl.OnBeforeSelectionChange(args);
          // A cancel from any handler is passed back to the grid, which keeps focus on the current
          // cell.
          if (args.Cancel)
            e.Cancel = true;
        }
        finally
        {
          _SelectionChangingEvent = false;
        }
      }

      /// <summary>
      /// called to check the cells are able to receive the focus, 
      /// if cell can receive focus, it will be added in the Editing specific position
      /// </summary>
      public override bool CanReceiveFocus(CellContext sender, EventArgs e)
      {
        ICell cell = sender.Cell as ICell;

        //if it is the first-left or the last-right cell, forbid selection
        if (cell.Column.Index == 0 || cell.Column.Index == cell.Grid.ColumnsCount - 1)
          return false;

        //Can be focused only cells without a fixed editor, for example forbid Image cells
        if (cell is Image)
          return false;

        return base.CanReceiveFocus(sender, e);
      }

      public override void OnEditStarting(CellContext sender, System.ComponentModel.CancelEventArgs e)
      {
        // Editing is always cancelled, so cells never open an editor; items change only through
        // the model classes.
        e.Cancel = true;
        base.OnEditStarting(sender, e);
      }
    }

    #endregion

    #region Private methods

    private void _AutoSize()
    {
    }

    /// <summary>
    /// Fills a newly inserted step column with one word-wrapping cell per current row; AddRow adds
    /// the cells for later rows.
    /// </summary>
    internal void CreateCommonCell(int index)
    {
      for (int i = 0; i < _Grid.RowsCount; i++)
      {
        ICell cell = new Cell();
        _Grid[i, index] = cell;
        cell.View.WordWrap = true;
      }

      //Creates a column with Smart auto size
      _Grid.Columns[index].AutoSizeMode = SourceGrid.AutoSizeMode.Default;
      _Grid.Columns[index].Width = 150;
    }

    private void _CreateStartStopCell(int index, string text, Bitmap img)
    {
      var cell = new SpannedCell(text);
      _Grid[0, index] = cell;

      // FixSpan reads the owning grid, so the cell must be placed before it is called.
      cell.FixSpan();
      cell.Column.Width = 80;
      cell.RowSpan = _Grid.RowsCount;

      cell.Image = img;

      _Grid.Columns[index].AutoSizeMode = SourceGrid.AutoSizeMode.EnableAutoSizeView;
    }

    /// <summary>
    /// Builds an arrow column: one image cell in row 0 that spans all rows, two pixels wider than
    /// the arrow image.
    /// </summary>
    internal void CreateImageCell(int index)
    {
      var cell = new SpannedImageCell(Resources.RightArrowHS);
      _Grid[0, index] = cell;

      cell.FixSpan();
      cell.RowSpan = _Grid.RowsCount;
      _Grid.Columns[index].AutoSizeMode = SourceGrid.AutoSizeMode.EnableAutoSizeView;
      _Grid.Columns[index].Width = Resources.RightArrowHS.Width + 2;
    }

    private bool _HeightInitialized;

    #endregion

    #region Public methods

    /// <summary>
    /// Appends a row and returns its index; plain columns get a new cell, while spanned columns
    /// only stretch their row-0 cell over the new row.
    /// </summary>
    public int AddRow()
    {
      _Grid.SuspendLayout();
      try
      {
        int rowNr = _Grid.RowsCount;
        _Grid.Rows.Insert(rowNr);
        for (int i = 0; i < _Grid.Columns.Count; i++)
        {
          if (!_IsSpannablePlace(i))
            _Grid[rowNr, i] = new Cell();
          else
            _Grid[0, i].RowSpan = _Grid.Rows.Count;
        }
        return rowNr;
      }
      finally
      {
        _Grid.ResumeLayout();
      }
    }

    private bool _IsSpannablePlace(int i)
    {
      if (Grid[0, i] is SpannedCell)
        return true;
      if (Grid[0, i] is SpannedImageCell)
        return true;
      return false;
    }

    /// <summary>
    /// Deletes a step column and the arrow column before it, and reports the count so callers can
    /// shift later columns. For example, with Begin, arrow, S0 at 2, arrow, S1 at 4, arrow, End,
    /// removing 2 deletes columns 2 and 1, leaving S1 at 2 and columnsDeleted 2.
    /// </summary>
    internal void RemoveColumn(int columnIndex, out int columnsDeleted)
    {
      Position position = Grid.Selection.ActivePosition;
      int stepColumnIndex = position.Column;
      bool? removedcurRow = null;
      if (stepColumnIndex == columnIndex)
      {
        SelectedItem = null;
        removedcurRow = true;
      }

      columnsDeleted = 0;

      Grid.Columns.Remove(columnIndex);
      ++columnsDeleted;

      Grid.Columns.Remove(columnIndex - 1);
      ++columnsDeleted;

      // Three columns left means Begin, arrow and End with no step, so the lone arrow goes too and
      // the grid is back to its two initial columns.
      if (Grid.Columns.Count == 3)
      {
        Grid.Columns.Remove(1);
        ++columnsDeleted;
      }

      if (removedcurRow == true)
      {
        //select on the right side
        int newFoucusedColumnIndex = -1;

        // Searches right from the old index, then left down to column 1, for a focusable row-0
        // cell; CanReceiveFocus skips arrow images and the edge columns.
        for (int i = stepColumnIndex; i < Grid.ColumnsCount; i++)
          if (Grid.Selection.CanReceiveFocus(new Position(0, i)))
          {
            newFoucusedColumnIndex = i;
            break;
          }
        if (newFoucusedColumnIndex == -1)// or on left
        {
          for (int i = stepColumnIndex; i > 0; i--)
          {
            if (i < Grid.ColumnsCount && Grid.Selection.CanReceiveFocus(new Position(0, i)))
            {
              newFoucusedColumnIndex = i;
              break;
            }
          }
        }

        if (newFoucusedColumnIndex != -1)
        {
          // The row-0 Tag is the step's first item, or null for a step without items, which just
          // clears the selection.
          StepItem stepItem = Grid[0, newFoucusedColumnIndex].Tag as StepItem;
          SelectedItem = stepItem;
        }
      }
    }

    /// <summary>
    /// Drops trailing rows beyond the longest step's item count, keeping at least one row, and
    /// shrinks the spanned cells to match. For example, 4 rows with a longest step of 2 items
    /// removes 2 rows, and the spans go from 4 to 2.
    /// </summary>
    public void RemoveUnnecessaryRows()
    {
      if (Grid.RowsCount == 1)
        return;

      int maxCountOfItems = 0;
      for (int i = 0; i < Steps.Count; i++)
        maxCountOfItems = Math.Max(Steps[i].Items.Count, maxCountOfItems);

      int removedRowsCount = 0;

      while (Grid.RowsCount > Math.Max(maxCountOfItems, 1))
      {
        Grid.Rows.Remove(Grid.RowsCount - 1);
        ++removedRowsCount;
      }

      if (removedRowsCount != 0)
      {
        for (int i = 0; i < Grid.ColumnsCount; i++)
        {
          if (_IsSpannablePlace(i))
            Grid[0, i].RowSpan -= removedRowsCount;
        }
      }
    }

    /// <summary>
    /// Inserts a step column at indexAfter and an arrow column after it, returning the step
    /// column's index. For example, on an empty route AddColumn(2) adds the leading arrow and gives
    /// Begin, arrow, step at 2, arrow, End; it returns 2 and reports 2, because the leading arrow
    /// is not counted.
    /// </summary>
    public int AddColumn(int indexAfter, out int columnsInserted)
    {
      _Grid.SuspendLayout();

      columnsInserted = 0;
      try
      {
        if (_Grid.ColumnsCount == 2)
        {
          _Grid.Columns.Insert(1);
          CreateImageCell(1);
        }

        // Column 0 is Begin, so index 0 maps to 2, just after the leading arrow.
        if (indexAfter == 0)
          indexAfter += 2;

        _Grid.Columns.Insert(indexAfter);
        ++columnsInserted;
        CreateCommonCell(indexAfter);

        int result = indexAfter;
        _Grid.Columns.Insert(++indexAfter);
        ++columnsInserted;
        CreateImageCell(indexAfter);

        return result;
      }
      finally
      {
        _Grid.ResumeLayout();
        _AutoSize();
      }
    }

    #endregion

    #region InitializeComponent

    // Required method for Designer suppor
    private void InitializeComponent()
    {
      _Grid = new SourceGrid.Grid();
      SuspendLayout();

      //
      // _Grid
      //
      _Grid.Dock = DockStyle.Fill;
      _Grid.Location = new Point(0, 0);
      _Grid.Name = "grid1";
      _Grid.Text = "Grid in DesignerControl";
      _Grid.OptimizeMode = CellOptimizeMode.ForRows;
      _Grid.SelectionMode = GridSelectionMode.Cell;
      _Grid.Size = new Size(432, 280);
      _Grid.TabIndex = 0;
      _Grid.TabStop = true;
      _Grid.ToolTipText = "";
      Controls.Add(_Grid);

      Name = "Control";
      Text = "DesignerControl";
      Size = new Size(432, 280);

      ResumeLayout(false);
    }

    #endregion

    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility
       .Hidden)]
      [System.ComponentModel.Browsable(false)]
      public StepsCollection Steps
      {
        get { return _Steps; }
      }
      [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility
         .Hidden)]
        [System.ComponentModel.Browsable(false)]
        public int VisibleHeight
        {
          get
          {
            // Height that shows every row without vertical scrolling: the row heights plus 2 px of
            // border, plus 15 when the horizontal scrollbar is shown. For example, rows of 52 and
            // 52 give 106, or 121 with the scrollbar.
            int height = 0;
            for (int i = 0; i < _Grid.Rows.Count; i++)
              height += _Grid.Rows.GetHeight(i);

            height += 2; // 1px border height top and bottom
            if (_Grid.HScrollBarVisible)
              return height + 15;

            return height;
          }
        }
    }
}
