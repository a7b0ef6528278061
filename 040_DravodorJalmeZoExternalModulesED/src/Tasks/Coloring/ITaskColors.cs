/*
 * Three short color indexes: overdue, for today and approaching.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    internal interface ITaskColors
    {
        short Overdue { get; }
        short ForToday { get; }
        short Approaching { get; }
    }
}
