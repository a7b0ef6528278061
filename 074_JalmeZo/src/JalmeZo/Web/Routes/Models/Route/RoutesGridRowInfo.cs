/*
 * Wraps one grid row value, either a route or a route point, together with its field settings.
 * Route and RoutePoint cast Value with as, so each gives null when Value is not of its type.
 */
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;

namespace JalmeZo.Web.Routes.Models.Route
{
    public class RoutesGridRowInfo
    {
        public object Value;
        public RouteGridFieldSettings[] RouteGridFieldSettings;

        public BaseRouteInfoHolder Route
        {
            get
            {
                return Value as BaseRouteInfoHolder;
            }
        }
        public BaseRoutePointInfoHolder RoutePoint
        {
            get
            {
                return Value as BaseRoutePointInfoHolder;
            }
        }
    }
}
