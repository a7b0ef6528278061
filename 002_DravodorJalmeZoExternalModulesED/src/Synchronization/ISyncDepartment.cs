using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Synchronization
{
    internal interface ISyncDepartment
    {
        /// <summary>
        /// Версия документов полученных по организации
        /// </summary>
        long LastDocVer { get; set; }
        OID DepartmentID { get; }
        /// <summary>
        /// When SynchronizationMode is set, LastDocVer follows received documents.
        /// </summary>
        bool SynchronizationMode { get; }
    }
}
