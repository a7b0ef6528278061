/*
 * Sets color highlighting on any number of point OIDs.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    internal interface IColorTaskOnStart
    {
        void SetColorHighlightingForPoints(params OID[] pointsOIDs);
    }
}
