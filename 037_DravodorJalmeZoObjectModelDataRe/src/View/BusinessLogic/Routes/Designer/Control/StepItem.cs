/*
 * A single entry shown in a step's cell; RowIndex stays -1 until Step.InstallItem places it, and
 * Index is its position in the step's item list.
 */
using System;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
  public class StepItem
  {
    private string _Text;
    private Image _Image;

    public StepItem()
    {
      RowIndex = -1;
    }

    public string Text
    {
      get { return _Text; }
      set
      {
        _Text = value;
        // The cell holds this item as its value and ToString returns Text, so repainting an
        // installed item's cell is enough.
        if (Step != null && Step.ColumnIndex != -1 && RowIndex != -1)
          Step.DesignerControl.Grid.InvalidateCell(new SourceGrid.Position(RowIndex, Step.ColumnIndex));
      }
    }

    public Image Image
    {
      get { return _Image; }
      set
      {
        // The cell holds its own image, so it is updated before the repaint.
        _Image = value;
        if (Step != null && Step.ColumnIndex != -1 && RowIndex != -1)
        {
          SourceGrid.Cells.ICell cell = Step.DesignerControl.Grid[RowIndex, Step.ColumnIndex];
          cell.Image = _Image;
          Step.DesignerControl.Grid.InvalidateCell(cell);
        }
      }
    }

    public object Tag { get; set; }

    public override string ToString()
    {
      return Text;
    }

    public Step Step { get; set; }

    public int RowIndex { get; internal set; }
    public int Index { get; internal set; }
  }
}
