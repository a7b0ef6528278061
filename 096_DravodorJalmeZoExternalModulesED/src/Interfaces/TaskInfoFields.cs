using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    /// <summary> Set of flags of valid fields of TaskInfo </summary>
    [Flags]
    [Serializable]
    public enum TaskInfoFields
    {
        None = 0,
        Executor = 1,
        PlannedExecutionDate = 2,
        Subject = 4,
        TaskType = 8,
        Author = 16,
        Text = 32,
        Notes = 64,
        DueDate = 128,
        LinkedDocument = 256,
        LinkedDocuments = 512,
        PreviousTasks = 1024,
        RouteID = 2048,
        ReportDate = 4096,
        ReportText = 8192,
        Options = 16384,
    }
}
