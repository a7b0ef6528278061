using System;

using DevAge.Drawing;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Models;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
    using Position = SourceGrid.Position;
    /// <summary>
    /// Tool tip controller helper.
    /// </summary>
    internal class ToolTipController : ToolTipText
    {
        #region Protected methods

        ///<summary>
        /// Applies tooltip text to the cell, defined within <see cref="RouteInfoHolder"/> and <see cref="RoutePointInfoHolder"/> instances.
        ///</summary>
        ///<param name="sender">Cell context, for which tooltip should be defined.</param>
        ///<param name="e">Other event arguments.</param>
        protected override void ApplyToolTipText(CellContext sender, EventArgs e)
        {
            // Without a cell there is nothing to look up, so the default tooltip behaviour
            // applies.
            if (sender.Cell == null)
            {
                base.ApplyToolTipText(sender, e);
                return;
            }

            // If no toolip model is applied, to not handle the operation
            var cellToolTipModel = sender.Cell.Model.FindModel(typeof(IToolTipText)) as IToolTipText;
            // Cells with no tooltip model get no tooltip, and the base handling is skipped as
            // well.
            if (cellToolTipModel == null)
            {
                return;
            }

            // There should be a row
            ICell cell = sender.Cell as ICell;
            if (cell == null)
            {
                return;
            }

            // The row's Tag chooses the branch: route holder, route point holder, or neither,
            // which gives no tooltip.
            var routeHolder = cell.Row.Tag as RouteInfoHolder;
            string firstRow = string.Empty;

            if (routeHolder == null)
            {
                // If it is not a route, it could be, that it is a route point
                var routePointHolder = cell.Row.Tag as RoutePointInfoHolder;
                if (routePointHolder == null)
                {
                    return;
                }

                // What to do - depends on where are we
                sender.Grid.ToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
                sender.Grid.ToolTip.IsBalloon = true;

                // Cleared first, so text from a cell hovered earlier does not stay when a case
                // sets nothing, such as column 0 or an empty display name.
                sender.Grid.ToolTipText = string.Empty;
                sender.Grid.ToolTip.ToolTipTitle = string.Empty;

                // Column 1 shows the name with the state description. Column 2 shows the state.
                // Column 0 shows nothing. Other columns show text only when it is clipped.
                switch (cell.Column.Index)
                {
                    case 1: // Display name
                        firstRow = routePointHolder.Point.DisplayName;
                        if (string.IsNullOrEmpty(firstRow))
                        {
                            break;
                        }

                        sender.Grid.ToolTip.ToolTipTitle = firstRow;

                        PointStateInfo stateInfo1 = PointStateInfo.FromState(routePointHolder.PointState);
                        sender.Grid.ToolTipText = stateInfo1.Description;
                        break;
                    case 2: // State
                        // Points only
                        PointStateInfo stateInfo = PointStateInfo.FromState(routePointHolder.PointState);
                        sender.Grid.ToolTip.ToolTipTitle = stateInfo.Description;

                        sender.Grid.ToolTipText = " "; // Must not be empty, so that it is shown at all

                        break;
                    case 0:
                        break;
                    default:
                        var ctx1 = new CellContext(
                            cell.Grid,
                            new Position(),
                            cell);

                        // Measuring against an empty size gives the content's preferred width. If
                        // it fits the column, the text is already visible, and the cleared title
                        // and text stay empty.
                        var clientRectangle = cell.View.Measure(ctx1, new System.Drawing.Size());
                        if (clientRectangle.Width <= cell.Column.Width)
                        {
                            // It is displayed. No further handling is required
                            return;
                        }

                        firstRow = cellToolTipModel.GetToolTipText(sender);
                        if (firstRow != null && firstRow.Length > 0)
                        {
                            sender.Grid.ToolTip.ToolTipTitle = firstRow;
                            sender.Grid.ToolTipText = " "; // Must not be empty, so that it is shown at all
                        }

                        break;
                }

                return;
            }

            // Route rows take the display name as the title and the route state string as the
            // body.
            firstRow = routeHolder.Route.DisplayName;

            // A null display name becomes an empty title.
            sender.Grid.ToolTip.ToolTipTitle = string.IsNullOrEmpty(firstRow) ? string.Empty : firstRow;
            sender.Grid.ToolTipText = RoutesStateCalculator.GetRouteStateString(routeHolder.State);
            sender.Grid.ToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            sender.Grid.ToolTip.IsBalloon = true;
        }
        #endregion
    }
}
