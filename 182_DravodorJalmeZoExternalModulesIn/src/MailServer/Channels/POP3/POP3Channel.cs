/*
 * A POP3 server for one mail server channel: it advertises the authentication mechanisms, uses the
 * channel's certificate for encrypted connections and turns a successful login into a
 * POP3SessionSite. Authentication goes through the controller's mail server service. Log lines go
 * both to the base server log and to the transport logger.
 */
using System.Security.Cryptography.X509Certificates;

using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.POP3.Server;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.POP3
{
    /// <summary>
    /// Представляте канал протокол POP3 сервера, используется на одном порту.
    /// </summary>
    class POP3Channel : POP3Server
    {
        internal ChannelsController ChannelsController { get; private set; }

        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        public DS.OID Id { get; protected set; }

        /// <summary>
        /// Имя объекта.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Сертификат канала.
        /// </summary>
        public X509Certificate ChannelCertificate { get; set; }

        /// <summary>
        /// Использует для шифрованного сетевого взаимодействия
        /// сертификат установленый на данный канал
        /// </summary>
        public override X509Certificate Certificate
        {
            get { return ChannelCertificate; }
        }

        public override AuthenticationType SupportedAuthenticationTypes
        {
           
            get 
            {
                // The four password mechanisms are always offered; NTLM is OR-ed in only when the
                // server session reports NTLM support.
                AuthenticationType types = AuthenticationType.DIGEST_MD5 |
                    AuthenticationType.CRAM_MD5 | 
                    AuthenticationType.PLAIN |
                    AuthenticationType.LOGIN;
                if (ChannelsController.ServerSession.IsNtlmSupported)
                {
                    types |= AuthenticationType.NTLM;
                }
                return types; 
            }
        }

        public override IPOP3SessionSite AuthentificateUser(IAuthenticationSite authenticationSite)
        {
            string actualLogin;
            // The service returns the user's session and can hand back a different actual login
            // through the out parameter; a null session ends the attempt with a null site.
            JalmeZo.ApplicationServer.ISession session = ChannelsController.MailServerService.AuthentificateUser(authenticationSite, out actualLogin);
            if (session == null)
            {
                return null;
            }

            // The site receives the user session plus the controller's shared Session, which it
            // later clones to commit changes; an empty actualLogin makes the site fall back to the
            // authentication site's Login.
            POP3SessionSite logonSessionSite = new POP3SessionSite(authenticationSite, this, session, ChannelsController.Session, actualLogin);
            return logonSessionSite;
        }

        public POP3Channel(DS.OID id, string name, ChannelsController channelsController)
        {
            this.Id = id;
            this.Name = name;
            this.ChannelsController = channelsController;
            // These are static settings, so each new channel sets the black and white list paths
            // for the whole process.
            Dravodor.InternetMail.Protocols.SocketSecurityManager.BlackListsPath = ChannelsController.ServerSession.PathHelper.BlackListPath;
            Dravodor.InternetMail.Protocols.SocketSecurityManager.WhiteListPath = ChannelsController.ServerSession.PathHelper.WhiteListPath;
        }

        public override void WriteToLog(string message)
        {
            base.WriteToLog(message);
            var l = ExternalModules.InternetMail.Transport.Logger.TransportLoggerFactory.Logger;
            if (l != null)
            {
                // A null site makes the single-file transport log write the line without a session
                // name.
                l.WriteInformation(null, message);
            }
        }

        public override string SessionName
        {
            get { return string.Empty; }
        }

        public override string LoggerName
        {
            // Example: a channel named "Main" logs as "POP3[S][Main]".
            get { return string.Format("POP3[S][{0}]", Name); }
        }
    }
}
