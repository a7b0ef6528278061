// Gap: the implementation of IDepartmentInfo (src/Department) that DepartmentFactory hands out; no
// part holds it. It only carries the values the factory read from the department object.
using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Department
{
    internal class DepartmentInfo : IDepartmentInfo
    {
        public DepartmentInfo(OID id, string name, string organizationName, string edrpou, string url,
            byte[] cryptingCertificate, byte[] cryptingPrivateKey, string password,
            EncryptionCertificate[] encryptionCertificates, ISyncDepartment sync, bool generateDocNameAsFileName,
            OID inboxFolderForRegistrationOID, OID approvedInboxFolderOID, OID rejectedInboxFolderOID)
        {
            ID = id;
            Name = name;
            OrganizationName = organizationName;
            Edrpou = edrpou;
            URL = url;
            CryptingCertificate = cryptingCertificate;
            CryptingPrivateKey = cryptingPrivateKey;
            Password = password;
            EncryptionCertificates = encryptionCertificates;
            Sync = sync;
            GenerateDocNameAsFileName = generateDocNameAsFileName;
            InboxFolderForRegistrationOID = inboxFolderForRegistrationOID;
            ApprovedInboxFolderOID = approvedInboxFolderOID;
            RejectedInboxFolderOID = rejectedInboxFolderOID;
        }

        public OID ID { get; private set; }
        public string Edrpou { get; private set; }

        /// <summary>
        /// No settings attribute of the department holds a sub-division code or a program id, and no
        /// caller reads them; they stay empty, as the provider's request parameters default them.
        /// </summary>
        public string Dept { get { return string.Empty; } }
        public string PrgId { get { return string.Empty; } }

        public byte[] CryptingCertificate { get; private set; }
        public byte[] CryptingPrivateKey { get; private set; }
        public string Password { get; private set; }
        public string URL { get; private set; }
        public string Name { get; private set; }
        public OID InboxFolderForRegistrationOID { get; private set; }
        public OID ApprovedInboxFolderOID { get; private set; }
        public string OrganizationName { get; private set; }
        public EncryptionCertificate[] EncryptionCertificates { get; private set; }
        public ISyncDepartment Sync { get; private set; }
        public bool GenerateDocNameAsFileName { get; private set; }
        public OID RejectedInboxFolderOID { get; private set; }
    }
}
