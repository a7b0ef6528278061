using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    /// <summary> Set of flags of valid fields of ImportInfo </summary>
    [Flags]
    [Serializable]
    public enum ImportInfoFields
    {
        None = 0,
        UserOID = 1,
        SourceObjectOID = 2,
        FolderPaths = 4,
    }
}
