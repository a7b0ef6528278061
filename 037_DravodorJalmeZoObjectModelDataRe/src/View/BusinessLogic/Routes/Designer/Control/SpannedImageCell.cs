using System.Linq;
using System.Drawing;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
  /// <summary>
  /// Arrow image cell; the image is kept in a separate model rather than in the cell value.
  /// </summary>
  class SpannedImageCell : SourceGrid.Cells.Image
  {
    public SpannedImageCell() : this(null) { }
    public SpannedImageCell(object value) : base(value)
    {
      //Remove the Image model from ModelContainer to disable the standard image change
      Model.RemoveModel( Model.FindModel(typeof(SourceGrid.Cells.Models.Image)));
      //Add the ValueImage model to avoid the use of the cell value to store the image resource
      Model.AddModel(ValueImage.Default);

      //Set the Image picker editor
      Editor = new ImagePicker();
    }

    /// <summary>
    /// Must be called only after the cell is placed in a grid.
    /// </summary>
    internal void FixSpan()
    {
      RowSpan = Grid.RowsCount;
    }
  }
}
