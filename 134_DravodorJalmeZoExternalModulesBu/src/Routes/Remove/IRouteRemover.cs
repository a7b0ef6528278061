/*
 * Removes a route in two separate calls. One unlinks it from a document. The other removes the
 * route object, with the caller supplying the helpers that set points read and remove them from
 * folders.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Remove
{
    /// <summary>
    /// Выполняет удаление маршрута.
    /// </summary>
    internal interface IRouteRemover
    {
        void RemoveRouteLinkFromDocument(Dravodor.JalmeZo.ApplicationServer.ISession session, OID routeID, OID documentID);
        void RemoveRouteObjectFromSystem(Dravodor.JalmeZo.ApplicationServer.ISession session, OID routeID,
            IPointsReadSetter pointsReadSetter, IRemovePointsFromFolders removePointsFromFolders, OID[] pointsIDs);
    }
}
