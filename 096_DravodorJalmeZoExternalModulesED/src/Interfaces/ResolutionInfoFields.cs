using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    /// <summary> Set of flags of valid fields of ResolutionInfo </summary>
    [Flags]
    [Serializable]
    public enum ResolutionInfoFields
    {
        None = 0,
        ParentDocument = 1,
        Author = 2,
        Text = 4,
        Tasks = 8,
    }
}
