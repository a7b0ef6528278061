/*
 * A step is one grid column of the route holding an ordered list of items, with item i shown in
 * row i. InstallItem writes an item into its cell and adds rows when the column is too short.
 * UninstallItem clears a removed item's cell, moves the cells below it up one row and trims spare
 * rows. Both work only after StepsCollection has set DesignerControl and ColumnIndex; ColumnIndex
 * stays -1 until then.
 */
using System.Windows.Forms;
using SourceGrid.Cells;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
  public class Step
  {
    private StepItemsCollection _Items;

    public Step()
    {
      _Items = new StepItemsCollection(this);
      ColumnIndex = -1;
    }

    public StepItemsCollection Items
    {
      get { return _Items; }
    }

    public int Index { get; internal set; }

    public int ColumnIndex { get; internal set; }

    public object Tag { get; set; }

    public DesignerControl DesignerControl { get; internal set; }

    internal void InstallItem(int rowIndex, StepItem item)
    {
      if (DesignerControl == null)
        return;

      int columnNumber = ColumnIndex;

      while (DesignerControl.Grid.RowsCount <= rowIndex)
        DesignerControl.AddRow();

      item.Step = this;
      item.RowIndex = rowIndex;

      ICell cell = DesignerControl.Grid[rowIndex, columnNumber];
      cell.Image = item.Image;
      // Value feeds the focus handler, and Tag feeds the reselection after removals.
      cell.Value = item;
      cell.Tag = item;
    }

    internal void InstallAllItems()
    {
      if (DesignerControl == null)
        return;

      for (int i = 0; i < Items.Count; i++)
        InstallItem(i, Items[i]);
    }

    /// <summary>
    /// Runs after the item has left Items, so Items.Count is already the new count. For example,
    /// with A, B and C in rows 0 to 2, removing B moves C from row 2 to row 1 and clears row 2.
    /// </summary>
    internal void UninstallItem(StepItem item)
    {
      var rowIndex = item.RowIndex;

      //get information about current selection
      bool? removedcurRow = null;
      if (rowIndex == DesignerControl.Grid.Selection.ActivePosition.Row
          && item.Step.ColumnIndex == DesignerControl.Grid.Selection.ActivePosition.Column)
      {
        // When NeedSetSelection is false, the selection is left alone and nothing is reselected.
        if (DesignerControl.NeedSetSelection)
        {
          DesignerControl.SelectedItem = null;
          removedcurRow = true;
        }
      }
      //uninstall
      int itemRowIndex = item.RowIndex;
      int colIdx = item.Step.ColumnIndex;

      DesignerControl.Grid[itemRowIndex, colIdx].Value = null;
      DesignerControl.Grid[itemRowIndex, colIdx].Image = null;
      DesignerControl.Grid[itemRowIndex, colIdx].Tag = null;

      for (int i = itemRowIndex; i < Items.Count; i++)
      {
        Items[i].RowIndex--;
        if (DesignerControl.Grid[i + 1, colIdx] != null)
        {
          DesignerControl.Grid[i, colIdx].Value = DesignerControl.Grid[i + 1, colIdx].Value;
          DesignerControl.Grid[i, colIdx].Image = DesignerControl.Grid[i + 1, colIdx].Image;
          DesignerControl.Grid[i, colIdx].Tag = DesignerControl.Grid[i + 1, colIdx].Tag;
        }
      }
        

      DesignerControl.Grid[Items.Count, colIdx].Value = null;
      DesignerControl.Grid[Items.Count, colIdx].Image = null;
      DesignerControl.Grid[Items.Count, colIdx].Tag = null;

      DesignerControl.RemoveUnnecessaryRows();
      //select on the left side
      if (removedcurRow == true)
      {
        int newFoucusedRowIndex = -1;

        // Reselects the nearest item at or above the removed row, so removing the last item
        // selects the one before it.
        for (int i = rowIndex; i >= 0; i--)
        {
          if (i < DesignerControl.Grid.RowsCount && DesignerControl.Grid[i, colIdx].Value != null)
          {
            newFoucusedRowIndex = i;
            break;
          }
        }
        if (newFoucusedRowIndex != -1)
        {
          StepItem stepItem = DesignerControl.Grid[newFoucusedRowIndex, item.Step.ColumnIndex].Tag as StepItem;
          DesignerControl.SelectedItem = stepItem;
        }
      }
    }
  }
}
