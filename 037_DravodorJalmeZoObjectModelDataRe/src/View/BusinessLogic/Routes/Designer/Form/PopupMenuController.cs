/*
 * A SourceGrid cell controller that opens a context menu when the mouse is released over a route
 * designer grid cell. It ignores the first and last columns and image cells. A cell holding a
 * StepItem makes that step the designer control's selected item; any other cell just gets grid
 * focus. The menu contains the items built from the actions passed to AppendAction.
 */
using System;
using System.Windows.Forms;


using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS;
using SourceGrid.Cells.Controllers;
using SourceGrid;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    using Position = SourceGrid.Position;
    internal class PopupMenuController : SourceGrid.Cells.Controllers.ControllerBase
    {
        private DesignerForm _DesignerForm;
        private ContextMenuStrip _ContextMenuStrip = new ContextMenuStrip();
        internal PopupMenuController(DesignerForm designerForm)
        {
            _DesignerForm = designerForm;
        }
        public ContextMenuStrip ContextMenuStrip
        {
            get { return _ContextMenuStrip; }
        }

        public override void OnMouseUp(SourceGrid.CellContext sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);

            // Flag test: any release that does not include the right button is ignored.
            if ((e.Button & System.Windows.Forms.MouseButtons.Right) == 0)
                return;
            SourceGrid.Cells.ICell cell = sender.Cell as SourceGrid.Cells.ICell;
            if (cell == null)
                return;
            if (cell.Column.Index == 0 || cell.Column.Index == cell.Grid.ColumnsCount - 1) 
                return;
            if (cell is SourceGrid.Cells.Image)
                return;
            StepItem step = cell.Value as StepItem;
            if (step != null)
            {
                _DesignerForm.DesignerControl.SelectedItem = step;
            }
            else
            {
                cell.Grid.Selection.Focus(new Position(cell.Row.Index, cell.Column.Index), true);
            }
           
            // Selection has already changed above; the menu opens only when Right is the only
            // button value, not when it is combined with other buttons.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenuStrip.Show(sender.Grid, new System.Drawing.Point(e.X, e.Y));
            }
        }

        public virtual void AppendAction(Dravodor.FUIS.Action action)
        {
            // Each call appends a new item with no duplicate check, so adding the same action
            // twice gives two menu entries.
            ContextMenuStrip.Items.Add(action.CreateToolStripMenuItem());
        }

    }
}
