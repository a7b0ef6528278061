/*
 * Contract for controlling an IIS-hosted site: start and stop it, check and change its port or
 * bindings, report installation prerequisites, state, configuration and available certificates.
 */
namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IIS
{
    public interface IWebSiteManagement
    {
        void Start();
        void Stop();
        bool CanUsePort(int port);
        void ChangePort(int port);
        void ChangeBinding(BindInfo[] bindInfos);
        bool IsIisInstalled { get; }
        bool IsDotnetFrameworkInstalled { get; }
        IISServerState ServerState { get; }
        IISConfiguration ServerConfiguration { get; }
        SSLCertificateInfo[] SSlCertificates { get; }
        ISecureCertificateUploader CertificateUploader { get; }
    }
}
