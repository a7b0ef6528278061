/*
 * Flags combine with |, e.g. ActiveRoutes | Executor = 1 | 8 = 9.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    [Flags]
    public enum RouteFilter
    {
        None = 0,
        ActiveRoutes = 1,
        ActiveRoutePoints = 2,
        Author = 4,
        Executor = 8,
        RouteOwner = 16
    }
}
