using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    /// <summary> Set of flags of valid fields of RegInfo </summary>
    [Flags]
    [Serializable]
    public enum RegInfoFields
    {
        None = 0,
        Korrespondent = 1,
        SourceRegistrationNumber = 2,
        SourceRegistrationDate = 4,
    }
}
