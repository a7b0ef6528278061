/*
 * Contracts a certificate-management UI implements: password, paths, key-deletion confirmation,
 * button state and file filters for certificate operations.
 */
namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML
{
    public interface ICertificateSite
    {
        string GetPasswordForCertificate { get; }

        bool DeleteExistingKey(string warningText);
        string ExportKeyPath { get; }
        string ImportKeyPath { get; }
        bool DisableAllButtons { get; set; }

        string SaveFilterFilesExtension { get; set; }
        string ImportFilterFilesExtension { get; set; }
    }
}
