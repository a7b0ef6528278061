using System;
using System.Collections.Generic;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using SourceGrid.Cells;
using DevAge.Drawing.VisualElements;
using GridRow = SourceGrid.Grid.GridRow;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
    /// <summary>
    /// Represent controller for the folding rows.
    /// </summary>
    public class RouteRowController : ControllerBase
    {
        #region Private fields

        /// <summary>
        /// A set of rows, which state should be updated with apropriate reaction
        /// of the on show - on hide of this row.
        /// </summary>
        private Dictionary<GridRow, object> _ChildRows = new Dictionary<GridRow, object>();

        /// <summary>
        /// Whether child rows are visible or not.
        /// </summary>
        private bool _ChildRowsVisible;

        /// <summary>
        /// Main row cell.
        /// </summary>
        private ICell _Cell;

        #endregion

        /// <summary>
        /// Gets or sets whether child rows are visible or not.
        /// </summary>
        public bool Expanded
        {
            get { return _ChildRowsVisible; }
            // Goes through ShowChildRows, so row visibility, the flag and the expand or collapse
            // image stay in step.
            set { ShowChildRows(value); }
        }

        /// <summary>
        /// Attaches a controller to the cell.
        /// </summary>
        /// <param name="cell">
        /// Cell to be attached to.
        /// </param>
        public virtual void Attach(ICell cell)
        {
            // _Cell must be set before ShowChildRows, which writes its Image. Expanded,
            // ShowChildRows and GetLastChildRowCount all need Attach to have run first.
            _Cell = cell;
            cell.AddController(this);

            // This toggles rather than sets. On a first Attach the flag is false, so child rows
            // added so far become visible and the cell shows the collapse image.
            ShowChildRows(!_ChildRowsVisible);
        }

        /// <summary>
        /// Detaches the specified controller from the cell.
        /// </summary>
        /// <param name="cell">
        /// Cell to be detached from.
        /// </param>
        public virtual void Detach(ICell cell)
        {
            cell.RemoveController(this);
            // Only the child set is cleared. _Cell and the expanded flag are kept.
            _ChildRows.Clear();
        }

        /// <summary>
        /// Return if a cell can receives the focus.
        /// </summary>
        /// <param name="sender">cell context</param>
        /// <param name="e">info</param>
        /// <returns>True if the cell is focusable, otherwise false.</returns>
        public override bool CanReceiveFocus(CellContext sender, EventArgs e)
        {
            return true;
        }

        /// <summary>
        /// Handles expand events.
        /// </summary>
        /// <param name="sender">
        /// Sender of the event.
        /// </param>
        /// <param name="e">
        /// Event args.
        /// </param>
        public override void OnClick(CellContext sender, EventArgs e)
        {
            base.OnClick(sender, e);

            // Only a click in column 0 toggles expansion. Other columns get just the base
            // handling.
            if (sender.Position.Column == 0)
            {
                ShowChildRows(!_ChildRowsVisible);
            }
        }

        /// <summary>
        /// Shows or hides child rows of the current row.
        /// </summary>
        /// <param name="visible">
        /// Get whether or not child rows should be shown or hidden.
        /// </param>
        public void ShowChildRows(bool visible)
        {
            // Only rows already in the set are changed. Rows added later keep their own visibility
            // until the next call.
            foreach (KeyValuePair<GridRow, object> pair in _ChildRows)
            {
                pair.Key.Visible = visible;
            }

            _ChildRowsVisible = visible;
            _Cell.Image = visible ? Resources.ImageCollapse : Resources.ImageExpand;
        }

        /// <summary>
        /// Gets an array of child rows.
        /// </summary>
        /// <returns>
        /// An array of child rows.
        /// </returns>
        public GridRow[] GetChildRows()
        {
            return Sets.GetKeyArray(_ChildRows);
        }

        /// <summary>
        /// Adds a row to the set of child rows.
        /// </summary>
        /// <param name="row">
        /// Row to be added.
        /// </param>
        public void AddChildRow(GridRow row)
        {
            // The dictionary works as a set, so adding a row twice keeps one entry. The row's
            // visibility is left as it is.
            _ChildRows[row] = null;
        }

        /// <summary>
        /// Removes row from the set of child rows.
        /// </summary>
        /// <param name="row">
        /// Row to be removed.
        /// </param>
        public void RemoveChildRow(GridRow row)
        {
            // Removing a row that is not in the set does nothing.
            _ChildRows.Remove(row);
        }

        /// <summary>
        /// Gets the index of the lowest row in the row grid in the context 
        /// of the current subroute.
        /// </summary>
        /// <returns>
        /// Index of the lowest lowest row in the grid in the context of current subroute.
        /// </returns>
        public int GetLastChildRowCount()
        {
            // Returns a row index, not a count. It starts at the owner row, so with no children
            // the result is the owner's own index. Example: owner at 3 and children at 4, 5 and 7
            // give 7.
            int result = _Cell.Row.Index;
            foreach (KeyValuePair<GridRow, object> pair in _ChildRows)
            {
                result = Math.Max(result, pair.Key.Index);
            }
            return result;
        }
    }
}
