/*
 * Scheduled task contract. It carries identity, category, start time, execution period, external
 * module name, a duration limit in hours, a stoppable handle and a processing start time. Run
 * executes the task inside a session and receives an ITaskEventRaiser plus a forcedRun flag.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;


namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    internal interface ITask
    {
        DS.OID ID { get; }
        String Name { get; }

        DS.OID CategoryID { get; }
        DateTime StartTime { get; }
        TimeSpan ExecutionPeriod { get; }
        string ExternalModuleName { get; }
        int DurationLimitInHours { get; }
        ITaskExecutorStoppable Stoppable { get; }
        DateTime StartProcessTime { get; }

        void Run( ISession session, ITaskEventRaiser taskEventRaiser, bool forcedRun );
    }
}
