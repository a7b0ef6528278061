/*
 * Applies one short color index to an array of task OIDs.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    internal interface IColorSetter
    {
        void SetColorMarkToTasks(OID[] taskIDs, short colorIndex);
    }
}
