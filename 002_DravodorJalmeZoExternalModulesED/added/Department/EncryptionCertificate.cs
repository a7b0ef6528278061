// Gap: IDepartmentInfo.EncryptionCertificates holds these; no part holds the class. Its members are the
// ones Document.Manager.DeletingReceipt and IncomingDocumentsDownloader read (an object of the
// "JalmeZo.EDI.Encryption certificate" category, Schema.EncryptionСertificate).
namespace Dravodor.JalmeZo.ExternalModules.EDI.Department
{
    /// <summary>
    /// One encryption certificate of an organization: certificate, private key, its password and
    /// whether it is the default one for sending.
    /// </summary>
    internal class EncryptionCertificate
    {
        public EncryptionCertificate(DS.OID id, byte[] cryptingCertificate, byte[] cryptingPrivateKey, string password, bool useDefault)
        {
            ID = id;
            CryptingCertificate = cryptingCertificate;
            CryptingPrivateKey = cryptingPrivateKey;
            Password = password;
            UseDefault = useDefault;
        }

        public DS.OID ID { get; private set; }
        public byte[] CryptingCertificate { get; private set; }
        public byte[] CryptingPrivateKey { get; private set; }
        public string Password { get; private set; }
        public bool UseDefault { get; private set; }
    }
}
