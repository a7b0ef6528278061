using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    #region RegistrationInfoFields

    /// <summary>
    /// Bit flags that select which RegistrationInfo fields to read or change; they can be combined.
    /// </summary>
    [Serializable]
    [Flags]
    public enum RegistrationInfoFields
    {
        None = 0x00000,
        /// <summary>
        /// The flags start at 0x2; 0x1 is left unassigned.
        /// </summary>
        OID = 0x00002,
        FormattedNumber = 0x00004,
        Number = 0x00008,
        Date = 0x00010,
        DepartmentOID = 0x00020,
        Registrator = 0x00040
    }
    #endregion
}
