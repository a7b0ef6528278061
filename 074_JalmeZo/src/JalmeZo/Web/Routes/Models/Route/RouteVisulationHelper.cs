/*
 * Turns route and route-point states into display data: an inline CSS style string, an icon file
 * name for points, and a tag holding the object's OID as a string. The two Inintialize overloads
 * fill the instance properties from a route holder or a point holder. The static helpers can also
 * be called on their own. A route's colour is used as background, a point's as text colour.
 */
using System.Drawing;

using DS;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using RouteState = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers.RouteState;

namespace JalmeZo.Web.Routes.Models.Route
{
    public class RouteVisulationHelper
    {
        public void Inintialize(BaseRouteInfoHolder baseRouteInfoHolder)
        {
            // The route overload does not set ImageName, so on an instance filled only from a
            // route it stays null.
            Style = GetRouteStyle(baseRouteInfoHolder.State);
            Tag = baseRouteInfoHolder.Route.OID.ToStringRepresentation();
        }

        public void Inintialize(BaseRoutePointInfoHolder baseRoutePointInfoHolder)
        {
            Style = GetPointStyle(baseRoutePointInfoHolder.PointState);
            Tag = baseRoutePointInfoHolder.Point.OID.ToStringRepresentation();
            ImageName = GetImageName(baseRoutePointInfoHolder.PointState);
        }


        /// <summary>
        /// A colour that ColorTranslator.ToHtml renders as "#FF0000" gives
        /// "background-color:#FF0000;cursor:pointer;". Known named colours come out as names
        /// instead of hex.
        /// </summary>
        public static string GetRouteStyle(RouteState routeState)
        {
            return "background-color:" + System.Drawing.ColorTranslator.ToHtml(RoutesStateCalculator.GetRouteStateColor(routeState)) + ";" + "cursor:pointer;";
        }

        /// <summary>
        /// The colour comes from PointStateInfo.FromState rather than from RoutesStateCalculator,
        /// and it sets the text colour, not the background.
        /// </summary>
        public static string GetPointStyle(PointState pointState)
        {
            PointStateInfo pointStateInfo = PointStateInfo.FromState(pointState);
            return "color:" + System.Drawing.ColorTranslator.ToHtml(pointStateInfo.StateColor) + ";" + "cursor:pointer;";
        }

        /// <summary>
        /// Each listed state maps to a file of the same name, except None, which maps to
        /// "Unknown.png". Any state not listed falls through to the final return and also gets
        /// "Unknown.png".
        /// </summary>
        public static string GetImageName(PointState pointState)
        {
            switch (pointState)
            {
                case (PointState.None):
                    return "Unknown.png";
                case (PointState.NotDelivered):
                    return "NotDelivered.png";
                case (PointState.NotExamined):
                    return "NotExamined.png";
                case (PointState.TimedOut):
                    return "TimedOut.png";
                case (PointState.Executing):
                    return "Executing.png";
                case (PointState.Executed):
                    return "Executed.png";
                case (PointState.Closed):
                    return "Closed.png";
                case (PointState.NotExaminedAndTimedOut):
                    return "NotExaminedAndTimedOut.png";
                // States of another version: this version's PointState (154) has none of these four.
                //case (PointState.MovedToNextRound):
                //    return "Closed.png";
                //case (PointState.RemovedFromRoute):
                //    return "RemovePoint.png";
                //case (PointState.InvisibleRoute):
                //    return "DeleteGray.png";
                //case (PointState.InvisiblePoint):
                //    return "DeleteGray.png";
            }
            return "Unknown.png";
        }

        /// <summary>
        /// All three properties have private setters, so only the Inintialize overloads assign
        /// them.
        /// </summary>
        public string Tag
        {
            get;
            private set;
        }
        public string Style
        {
            get;
            private set;
        }
        public string ImageName
        {
            get;
            private set;
        }
    }
}
