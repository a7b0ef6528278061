/*
 * Disposable task control: sets the questioning interval, forces an immediate update, or executes
 * one task by OID.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    internal interface ITaskController : IDisposable
    {
        bool SetIntervalOfQuestioning( TimeSpan interval );
        void UpdateNow();

        void ExecuteTask( DS.OID taskID );
    }

}
