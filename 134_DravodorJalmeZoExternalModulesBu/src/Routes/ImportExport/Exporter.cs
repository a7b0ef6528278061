/*
 * Loads the route identified by the template OID through the given session and returns its
 * serialized form as a stream; each Export call loads the route again.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.ImportExport
{
    internal class Exporter
    {
        ISession _Session;
        OID _RouteTemplateOID;

        public Exporter(ISession session, OID routeTemplateOID)
        {
            _Session = session;
            _RouteTemplateOID = routeTemplateOID;
        }

        public StreamEx Export()
        {
            Route route = new Route();
            route.Load(_Session, _RouteTemplateOID);
            return route.Serialize();
        }
    }
}
