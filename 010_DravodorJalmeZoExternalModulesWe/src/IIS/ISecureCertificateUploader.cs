/*
 * Uploads certificate and password bytes, exposing a named algorithm and key XML; disposable.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IIS
{
    public interface ISecureCertificateUploader : IDisposable
    {
        string ScramblingAlgorithmName { get; }
        string ScramblingKeyXmlString { get; }

        void UploadCertificate(byte[] certificate, byte[] password);
    }
}
