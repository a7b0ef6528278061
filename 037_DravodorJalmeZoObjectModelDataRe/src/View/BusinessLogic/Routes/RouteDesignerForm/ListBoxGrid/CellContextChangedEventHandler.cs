/*
 * Declares the event delegate that receives CellContextCancelEventArgs.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm.ListBoxGrid
{
   public delegate void CellContextCancelEventHandler(object sender, CellContextCancelEventArgs e);
}
