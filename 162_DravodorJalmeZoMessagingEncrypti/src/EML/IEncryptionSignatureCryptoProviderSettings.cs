/*
 * Settings contract for a crypto provider: create, delete, import and export certificates by email
 * through an ICertificateSite, save settings and list certificates with file-filter extensions.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML
{
    public interface IEncryptionSignatureCryptoProviderSettings
    {
        void CreateCertificate(string email, ICertificateSite certificateSite);
        void DeleteCertificate(string email, ICertificateSite certificateSite);
        void ImportCertificate(ICertificateSite certificateSite);
        void ExportCertificate(string email, ICertificateSite certificateSite);
        void SaveSettings();

        IEnumerable<string> Certificates { get; }

        string SaveFilterFilesExtension { get; }
        string ImportFilterFilesExtension { get; }
    }
}
