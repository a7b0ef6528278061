using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    /// <summary> Set of flags of valid fields of DepartmentInfo </summary>
    [Flags]
    [Serializable]
    public enum DepartmentInfoFields
    {
        None = 0
    }
}
