using System.Collections.Generic;
using SourceGrid.Cells.Views;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using RouteState = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers.RouteState;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.GridHelpers
{
    /// <summary>
    /// Holds and gets cell views for the route and route point rows.
    /// </summary>
    internal class ViewsHolder
    {
        #region Private fields

        /// <summary>
        /// Self contained holder of views.
        /// </summary>
        private static Dictionary<PointState, Cell> _PointViews = new Dictionary<PointState, Cell>();

        /// <summary>
        /// Self contained holder of views.
        /// </summary>
        private static Dictionary<RouteState, Cell> _RouteViews = new Dictionary<RouteState, Cell>();

        #endregion

        /// <summary>
        /// Gets view for a point cell.
        /// </summary>
        /// <param name="state">
        /// State of the point in the route.
        /// </param>
        /// <returns>
        /// View for the point route in the context of the current route state.
        /// </returns>
        internal static Cell GetPointCellView(PointState state)
        {
            Cell result;
            // One view per state, made on first request and cached in a static field for the life
            // of the process. The caches have no locking, so calls must stay on one thread.
            if (_PointViews.TryGetValue(state, out result) == false)
            {
                // The view is shared by every cell with this state, so changing a returned view
                // changes all of them.
                _PointViews[state] = result = new Cell();

                PointStateInfo info = PointStateInfo.FromState(state);
                // Point views set only the text colour.
                result.ForeColor = info.StateColor;
            }

            return result;
        }

        /// <summary>
        /// Gets view for a route cell.
        /// </summary>
        /// <param name="state">
        /// State of the route.
        /// </param>
        /// <returns>
        /// View for a route cell based on the specified route state.
        /// </returns>
        internal static Cell GetRouteCellView(RouteState state)
        {
            Cell result;
            if (_RouteViews.TryGetValue(state, out result) == false)
            {
                _RouteViews[state] = result = new Cell();
                // Route views set only the background colour.
                result.BackColor = RoutesStateCalculator.GetRouteStateColor(state);
            }

            return result;
        }
    }
}
