/*
 * Read-only view of one department's settings: identifiers, the crypting certificate and private
 * key as raw bytes, a password and URL, inbox folder OIDs, encryption certificates and
 * synchronization state.
 */
using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Department
{
    internal interface IDepartmentInfo
    {
        OID ID { get; }
        string Edrpou { get; }
        string Dept { get; }
        string PrgId { get; }
        byte[] CryptingCertificate { get; }
        byte[] CryptingPrivateKey { get; }
        string Password { get; }
        string URL { get; }
        string Name { get; }

        OID InboxFolderForRegistrationOID { get; }
        OID ApprovedInboxFolderOID { get; }
        string OrganizationName { get; }

        EncryptionCertificate[] EncryptionCertificates { get; }
        /// <summary>
        /// ISyncDepartment has a settable LastDocVer, so holders of this read-only view can still
        /// change the stored version.
        /// </summary>
        ISyncDepartment Sync { get; }
        bool GenerateDocNameAsFileName { get; }

        OID RejectedInboxFolderOID { get; }
    }
}
