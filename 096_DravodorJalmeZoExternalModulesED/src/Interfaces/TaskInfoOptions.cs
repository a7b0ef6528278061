using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    /// <summary> Options of the task </summary>
    [Flags]
    [Serializable]
    public enum TaskInfoOptions
    {
        None = 0
    }
}
