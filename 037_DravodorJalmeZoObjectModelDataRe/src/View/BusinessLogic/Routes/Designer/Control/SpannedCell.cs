/*
 * A plain grid cell with value, tooltip and image models, used for the Begin and End columns;
 * FixSpan stretches it over all current rows once it is placed in a grid.
 */
using System;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
  class SpannedCell : Cell
  {
    public SpannedCell() : this(null)
    {
    }

    public SpannedCell(object cellValue)
    {
      Model = new ModelContainer();
      Model.ValueModel = new ValueModel();
      Model.AddModel(new SourceGrid.Cells.Models.ToolTip());
      Model.AddModel(new SourceGrid.Cells.Models.Image());

      Value = cellValue;
    }

    public SpannedCell(object cellValue, Type pType)
        : this(cellValue)
    {
      // SourceGrid's editor factory chooses the editor from the given value type.
      Editor = Factory.Create(pType);
    }

    public SpannedCell(object cellValue, EditorBase pEditor)
        : this(cellValue)
    {
      Editor = pEditor;
    }


    internal void FixSpan()
    {
      RowSpan = Grid.RowsCount;
    }
  }
}
