/*
 * Gives access to task types keyed by OID, through an indexer or the whole dictionary, plus a
 * notification check by type OID.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskTypes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    internal interface ITaskTypeManager
    {
        TaskType this[DS.OID taskTypeID] { get; }
        Dictionary<DS.OID, TaskType> TaskTypeRecords { get; }
        bool TaskTypeIsNotification(DS.OID taskTypeID);
    }
}
