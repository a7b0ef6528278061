/*
 * Maps routes to their display state from their dates and provides per-state colours and captions.
 * GetRoutesStates classifies each route. The two static arrays are positional tables with one
 * entry per state, and the inline comments give the state each slot belongs to.
 */
using System.Diagnostics.CodeAnalysis;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm
{
    internal static class RoutesStateCalculator
    {
        /// <summary>
        /// Keep this array in the same slot order as RoutesStatesStrings, so that one index selects
        /// both the colour and the caption of a state.
        /// </summary>
        internal static System.Drawing.Color[] RoutesStatesColors = new[]
            {
                // Not Applicable State
                System.Drawing.SystemColors.Window,
                // NotStarted State
                System.Drawing.Color.LightYellow,
                // Executing State
                System.Drawing.SystemColors.Window,
                // Closed State 
                System.Drawing.Color.LightCyan
            };

        internal static string[] RoutesStatesStrings = new[]
            {
                // Not Applicable 
                string.Empty,
                // NotStarted State
                Resource.RouteRouteStateNotStarted,
                // Executing State
                Resource.RouteRouteStateExecuting,
                // Closed State 
                Resource.RouteRouteStateClosed
            };

        /// <summary>
        /// Returns one state per route, in the list's order, or null when the list is null. An
        /// empty list gives an empty array. The session parameter is not read.
        /// </summary>
        internal static RouteState[] GetRoutesStates(IJalmeZoSession session, System.Collections.Generic.IList<Route> routes)
        {
            if (routes == null)
            {
                return null;
            }

            var statesArray = new RouteState[routes.Count];
            for (var i = 0; i < routes.Count; i ++)
            {
                // A default DateTime means the date is unset. The finish date is checked first, so
                // a route with both dates set is Closed rather than Executing. A route with
                // neither date is NotStarted, and this method never yields the Not Applicable
                // slot.
                if (routes[i].FinishDate != default(System.DateTime))
                {
                    statesArray[i] = RouteState.Closed;
                    continue;
                }
                if (routes[i].BeginDate != default(System.DateTime))
                {
                    statesArray[i] = RouteState.Executing;
                    continue;
                }
                statesArray[i] = RouteState.NotStarted;
            }
            return statesArray;
        }
    }
}
