using System;
using SourceGrid.Cells.Controllers;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using Dravodor.TemplateLibrary;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
    /// <summary>
	/// Helps display the cell specific context menu.
	/// </summary>  
	internal class PopupMenuController : ControllerBase
    {
        #region Context menu handling
        /// <summary>
        /// Context menu strip on point properties.
        /// </summary>
        private ContextMenuStrip _ContextMenuStrip = new ContextMenuStrip();

        /// <summary>
        /// Gets or sets context menu strip for point properties.
        /// </summary>
        public ContextMenuStrip ContextMenuStrip
        {
            get { return _ContextMenuStrip; }
            // Replacing the strip drops any items appended to the previous one.
            set { _ContextMenuStrip = value; }
        }


        /// <summary>
        /// Handles <see cref="SourceGrid.Cells.Controllers.ControllerBase.OnMouseUp"/> event.
        /// </summary>
        /// <param name="sender">
        /// Cell context in an event occur.
        /// </param>
        /// <param name="e">
        /// Even argument.
        /// </param>
        public override void OnMouseUp(CellContext sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);

            // Cells that are not ICell have no row or column to focus, so they get no menu.
            ICell cell = sender.Cell as ICell;
            if (cell == null)
            {
                return;
            }

            // Focus moves to the clicked cell for any mouse button, before the menu opens, so menu
            // actions work on that cell. If focus is refused, no menu is shown.
            if (sender.Grid.Selection.Focus(new SourceGrid.Position(cell.Row.Index, cell.Column.Index), true) == false)
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                // ContextMenuStrip.Show treats the point as relative to the grid control.
                _ContextMenuStrip.Show(sender.Grid, new System.Drawing.Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Appends the specified action to the context menu.
        /// </summary>
        /// <param name="action">Some action info to add.</param>
        public virtual void AppendAction(Dravodor.FUIS.Action action)
        {
            // Items show in the order they are appended, and the one strip is shared by every cell
            // using this controller.
            _ContextMenuStrip.Items.Add(action.CreateToolStripMenuItem());
        }
        #endregion
    }
}
