/*
 * Extends IDocumentCardField by one member, the field's ControlsGridRow from the FUIS controls
 * grid.
 */
using Dravodor.FUIS.ControlsGrid;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    public interface IDocumentCardGridField : IDocumentCardField
    {
        Dravodor.FUIS.ControlsGrid.ControlsGridRow ControlsGridRow { get;}
    }    
}
