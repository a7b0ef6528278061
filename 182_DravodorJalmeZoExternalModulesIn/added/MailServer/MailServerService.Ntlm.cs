// Gap: MailServerService is a partial class; AuthentificateUser calls _ConnectToServerViaNTLM for
// SMTP and POP3 clients that sign in with NTLM (offered only when the server has its "Active
// Directory" module), and no part holds that half. The client's NTLM handshake is completed on the
// stream the protocol site gives; the Windows account it proves is looked up among the server's
// users, and the module's own session, cloned, acts as that user (as the module does for the owners
// of external accounts).
using System;
using System.Net.Security;
using System.Security.Principal;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer
{
    partial class MailServerService
    {
        /// <summary>
        /// Null when the handshake fails or the Windows account is no user of the server.
        /// </summary>
        private ISession _ConnectToServerViaNTLM(NegotiateStream negotiateStream, out string login)
        {
            login = null;
            try
            {
                if (!negotiateStream.IsAuthenticated)
                {
                    negotiateStream.AuthenticateAsServer(System.Net.CredentialCache.DefaultNetworkCredentials,
                        ProtectionLevel.None, TokenImpersonationLevel.Identification);
                }
                login = negotiateStream.RemoteIdentity.Name;
            }
            catch (Exception exc)
            {
                TransportLoggerFactory.Logger.WriteInformation(null, "NTLM authentification rejected. Error:'{0}'", exc.Message);
                return null;
            }

            DS.OID? userOID = ServerSession.UsersAddresses.GetUserOidByLogin(login);
            int slash = login.IndexOf('\\');
            if (userOID == null && slash >= 0)
            {
                userOID = ServerSession.UsersAddresses.GetUserOidByLogin(login.Substring(slash + 1));
            }
            if (userOID == null)
            {
                TransportLoggerFactory.Logger.WriteInformation(null, "NTLM authentification rejected. Login:'{0}' is no user of the server", login);
                return null;
            }

            ISession session = ServerSession.Session.Clone();
            session.AccessControlManager.RoleManager.BeginActAs(userOID.Value);
            return session;
        }
    }
}
