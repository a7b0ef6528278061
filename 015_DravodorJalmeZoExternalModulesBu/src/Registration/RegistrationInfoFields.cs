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
        Registrator = 0x00040,
        /// <summary>
        /// The document's registration records (RegistrationInfo.RegistrationRecordInfo), each
        /// with its number, date, department and registrator.
        /// </summary>
        RegistrationRecordInfo = 0x00080,
        /// <summary>
        /// Request flags without a RegistrationInfo field of their own.
        /// </summary>
        LinkedDocument = 0x00100,
        Direction = 0x00200,
        /// <summary>
        /// Other names of the same flags.
        /// </summary>
        RegistrationDepartment = DepartmentOID,
        RegistratorOID = Registrator,
        RegRecord = RegistrationRecordInfo,
        RegRecordDepartment = RegistrationRecordInfo,
        /// <summary>
        /// Everything a registered document stores: number, date, department, registrator and its
        /// registration records.
        /// </summary>
        AllRegInfo = Number | Date | DepartmentOID | Registrator | RegistrationRecordInfo
    }
    #endregion
}
