/*
 * Extends IQueueObject with the DS.OID identifiers of a route point, its executor, document and
 * route.
 */
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue
{
    public interface IPointQueueObject: IQueueObject
    {
        DS.OID PointID { get; }
        DS.OID ExecutorID { get; }
        DS.OID DocumentID { get; }
        DS.OID RouteID { get; }
    }
}
