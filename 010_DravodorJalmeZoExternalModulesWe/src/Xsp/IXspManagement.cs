using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
    public interface IXspManagement
    {
        /// <summary>
        /// Lets callers check a port before passing it to ChangePort or ApplySettings.
        /// </summary>
        bool CanUsePort(int port);

        /// <summary>
        /// Changes the port for connexion.
        /// </summary>
        /// <param name="port">The new port value.</param>
        void ChangePort(int port);

        /// <summary>
        /// Sets the port and the HTTPS mode together in one call.
        /// </summary>
        void ApplySettings(int port, bool useHTTPS);

        void UploadCertificate(byte[] newCertificate);

        /// <summary>
        /// The current certificate file and password of the built-in server.
        /// </summary>
        XspCertificateInfo XspCertificateInfo { get; }

        /// <summary>
        /// Gets the password changer (used to modify the current password).
        /// </summary>
        /// <value>The password changer.</value>
        IPasswordChanger PasswordChanger { get; }

        /// <summary>
        /// Starts the XSP server.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the XSP server.
        /// </summary>
        void Stop();

        /// <summary>
        /// Deletes the custom certificate.
        /// </summary>
        void DeleteCertificate();

        /// <summary>
        /// Gets the server state.
        /// </summary>
        /// <value>The server state.</value>
        XspServerState ServerState { get; }

        /// <summary>
        /// Snapshot of host, port, HTTPS use and certificate state.
        /// </summary>
        XspConfiguration ServerConfiguration { get; }
    }
}
