/*
 * Declares a contract that holds an executor OID array and a PointNode structure, with bulk add
 * and delete of executors and an ExecutorNodeStructureChanged event.
 */
using System;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RoutePointArrange
{
    public interface IExecutorArranger
    {
        OID[] Executors { get; set; }
        PointNode[] PointNodeStructure { get; set; }
        void AddExecutors(OID[] executorsOIDs);
        void DeleteExecutors(OID[] executorsOIDs);
        event EventHandler ExecutorNodeStructureChanged;
    }
}
