/*
 * Exposes the server's ticket authentication algorithm: each read of ServerAlgorithms returns a
 * new one-element array holding a fresh Authentication.Algorithm instance.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using Dravodor.JalmeZo.ApplicationServer.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication
{
    internal class AuthenticationAlgorithmsProvider : XInterface, IServerAlgorithmsProvider
    {
        public IServerAlgorithm[] ServerAlgorithms
        {
            get
            {
                return new IServerAlgorithm[] { new Authentication.Algorithm() };
            }
        }
    }
}
