/*
 * Flag mask with one bit per listener callback, used as Advise's mask. For example,
 * OnAfterPointsAdded | OnAfterPointsFinished = 8 | 256 = 264.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    [Flags]
    public enum RouteManagerEventType
    {
        None = 0,
        OnAfterRouteCreated = 1,
        OnAfterRouteStarted = 2,
        OnAfterRouteFinished = 4,
        OnAfterPointsAdded = 8,
        OnBeforePointsDeleted = 16,
        OnBeforePointsStarted = 32,
        OnBeforePointsFinished = 64,
        OnAfterPointsStarted = 128,
        OnAfterPointsFinished = 256,
        OnBeforeTemplateCreate = 512,
        OnAfterTemplateCreate = 1024,
        /// <summary>
        /// int.MaxValue sets every non-sign bit, including bits with no named event.
        /// </summary>
        All =         2147483647,
    }
}
