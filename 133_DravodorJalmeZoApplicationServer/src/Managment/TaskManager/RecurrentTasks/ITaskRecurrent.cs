/*
 * Extends ITask with recurrence data: day, month, recurrence type, finish time and the next
 * planned time.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.RecurrentTasks
{
    internal interface ITaskRecurrent : ITask
    {
        short Day { get; }
        short Month { get; }
        RecurrentTypes ReccurentType { get; }

        DateTime FinishTime { get; }
        DateTime NextPlannedTime { get; }
    }
}
