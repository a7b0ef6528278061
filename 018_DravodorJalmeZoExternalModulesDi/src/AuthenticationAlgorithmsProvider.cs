/*
 * Publishes the digital signature module's server authentication algorithms to the application
 * server. The ServerAlgorithms getter returns a one-element array holding a new
 * Authentication.Algorithm. ExternalModule creates one instance of this provider lazily, and
 * ServerSession.GetInterface hands it out under the name "Server Authentication Algorithms
 * Provider".
 */
namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    /// <summary>
    /// Implementation of <see cref="IServerAlgorithmsProvider">IServerAlgorithmsProvider</see>.
    /// </summary>
    class AuthenticationAlgorithmsProvider : Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface, Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.IServerAlgorithmsProvider
    {
        #region IServerAlgorithmsProvider implementation

        /// <summary>
        /// Implementation of <see cref="IServerAlgorithmsProvider.ServerAlgorithms">IServerAlgorithmsProvider.ServerAlgorithms</see>.
        /// </summary>
        public Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.IServerAlgorithm[] ServerAlgorithms
        {
            get
            {
                // Every read builds a fresh array and a fresh Algorithm object, so separate reads
                // never share algorithm instances.
                Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.IServerAlgorithm[] result = new Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.IServerAlgorithm[1];
                result[0] = new Dravodor.JalmeZo.ExternalModules.DigitalSignature.Authentication.Algorithm();
                return result;
            }
        }

        #endregion
    }
}
