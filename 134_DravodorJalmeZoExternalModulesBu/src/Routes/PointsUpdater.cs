/*
 * Pushes a batch of point property lists into a route context. For each point OID it calls
 * RouteContext.UpdatePoint with null next points, so existing links are kept and only the given
 * properties are applied; OIDs not in the route change nothing.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
   class PointsUpdater
   {
      public static void UpdateRoutesPoints( RouteContext context, Dictionary<DS.OID, ObjectPropertyList> props )
      {
         foreach (var item in props)
         {
            context.UpdatePoint( item.Key, null, item.Value.ToArray() );
         }
      }//public static void UpdateRoutesPoints(...)
   }//internal class PointsUpdater
}
