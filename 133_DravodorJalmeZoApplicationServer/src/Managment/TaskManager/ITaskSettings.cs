/*
 * Task manager settings: the check period, and SetCheckPeriod, which returns a bool.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    internal interface ITaskSettings
    {
        TimeSpan CheckPeriod { get; }
        bool SetCheckPeriod( TimeSpan period );
    }
}
