/*
 * Marks the given points of one route as finished for a user session, using a route contexts
 * holder. Because the point list is params, it takes one point or several.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Установка точек в состояние Прочитано
    /// </summary>
    internal interface IRoutePointsFinishProcessor : IDisposable
    {
        void SetPointFinished(ISession userSession, IRouteContextsHolder contextsHolder, OID routeOID, params OID[] pointOIDs);
    }
}
