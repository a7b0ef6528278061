/*
 * Flag mask of route fields for IRouteManager queries. Bits combine, e.g. OID | Points = 17, and
 * All = 65535 sets all sixteen low bits.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    [Flags]
    public enum RouteFields
    {
        None = 0,
        OID = 1,
        Author = 2,
        BeginDate = 4,
        FinishDate = 8,
        Points = 16,
        DisplayName = 32,
        CategoryOID = 64,
        LinkedDocument = 128,
        NextRoutes = 256,
        RouteState = 512,
        All = 65535,
    }
}
