// Stand-in for SourceGrid.Cells.ICellVirtual and SourceGrid.Cells.ICell of the SourceGrid library, written from
// their callers (part 037): what every cell offers (models, view, editor, controllers) and what a cell placed in
// a grid adds (place, span, value, image, tooltip, tag).
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Views;

namespace SourceGrid.Cells
{
    public interface ICellVirtual
    {
        ModelContainer Model { get; set; }
        IView View { get; set; }
        EditorBase Editor { get; set; }
        void AddController(ControllerBase controller);
        void RemoveController(ControllerBase controller);
    }

    public interface ICell : ICellVirtual
    {
        Grid Grid { get; }
        Grid.GridRow Row { get; }
        Grid.GridColumn Column { get; }
        int RowSpan { get; set; }
        int ColumnSpan { get; set; }
        object Value { get; set; }
        string DisplayText { get; }
        System.Drawing.Image Image { get; set; }
        string ToolTipText { get; set; }
        object Tag { get; set; }
    }
}
