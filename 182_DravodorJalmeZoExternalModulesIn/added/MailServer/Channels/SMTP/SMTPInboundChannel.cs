// Gap: ChannelsController creates, sets up, starts and disposes the inbound SMTP channels of the
// mail server ("new SMTPInboundChannel(oid, name, this)", then Port, UseIPv6, Address,
// ConnectionTimeout, ChannelType, ChannelCertificate, AddressTranslations, FQDN,
// SocketSecurityManager.MaxSessionCount, RelayingAllowed, Start, Dispose); no part holds the class.
// It is the mail library's SMTP server (147, SMTPServer) on one port, like POP3Channel is its POP3
// server: a message is written to the module's inbound queue folder while it comes in, then handed to
// the JalmeZo mailbox of each local recipient the way the module hands over mail downloaded from
// external accounts, and mail for other domains is relayed through the outbound channels, for a
// signed-in sender and only where the channel allows relaying.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;

using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.SMTP.Server;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.SMTP
{
    internal class SMTPInboundChannel : SMTPServer
    {
        private readonly Dictionary<string, InboundFile> _Files = new Dictionary<string, InboundFile>();

        public SMTPInboundChannel(DS.OID id, string name, ChannelsController channelsController)
        {
            Id = id;
            Name = name;
            ChannelsController = channelsController;
            SocketSecurityManager = new SocketSecurityManager();
            ChannelType = Dravodor.InternetMail.ChannelType.Anonymous;
        }

        internal ChannelsController ChannelsController { get; private set; }

        public DS.OID Id { get; protected set; }

        public string Name { get; protected set; }

        public X509Certificate ChannelCertificate { get; set; }

        public override X509Certificate Certificate
        {
            get { return ChannelCertificate; }
        }

        public string FQDN { get; set; }

        /// <summary>This channel's own translations; they go before the mail server's.</summary>
        public AddressTranslation[] AddressTranslations { get; set; }

        /// <summary>Holds the limit of connections from one host.</summary>
        public SocketSecurityManager SocketSecurityManager { get; private set; }

        public bool RelayingAllowed { get; set; }

        public override string HostName
        {
            get { return string.IsNullOrEmpty(FQDN) ? ChannelsController.DefaultFQDN : FQDN; }
        }

        public override AuthenticationType SupportedAuthenticationTypes
        {
            get
            {
                AuthenticationType types = AuthenticationType.DIGEST_MD5 | AuthenticationType.CRAM_MD5 | AuthenticationType.PLAIN | AuthenticationType.LOGIN;
                if (ChannelsController.ServerSession.IsNtlmSupported)
                    types |= AuthenticationType.NTLM;
                return types;
            }
        }

        public override int MaxMessageSize
        {
            get { return ChannelsController.MaxMessageSize; }
        }

        public override int MaxMessageCountPerSession
        {
            get { return ChannelsController.MaxMessageCountPerSesson; }
        }

        public override int MaxConnectionsFromOneHost
        {
            get { return SocketSecurityManager.MaxSessionCount; }
            set { SocketSecurityManager.MaxSessionCount = value; }
        }

        protected override void OnException(Exception x)
        {
            TransportLoggerFactory.Logger.WriteError(null, "SMTP[S][{0}]: {1}", Name, x.ToString());
        }

        protected override ISMTPSessionSite AuthentificateUser(IAuthenticationSite authenticationSite)
        {
            string actualLogin;
            ISession session = ChannelsController.MailServerService.AuthentificateUser(authenticationSite, out actualLogin);
            if (session == null)
                return null;
            return new SMTPSessionSite(session, actualLogin);
        }

        protected override bool ValidateClientConnected(EndPoint enpoint)
        {
            return true;
        }

        /// <summary>
        /// A sender in one of the server's own domains must sign in, unless the address is one the
        /// server does not check (its own address among them).
        /// </summary>
        protected override bool ValidateMailFrom(ISMTPSession session, string mailAddress)
        {
            if (string.IsNullOrEmpty(mailAddress) || ((SMTPSession)session).Authenticated)
                return true;
            if (ChannelsController.FromAddressesNotToCheck != null)
            {
                foreach (string address in ChannelsController.FromAddressesNotToCheck)
                {
                    if (string.Equals(address, mailAddress, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return !ChannelsController.IsLocalDomain(_Domain(mailAddress));
        }

        /// <summary>
        /// A recipient of the server's domains must be a mailbox of the server; any other one is
        /// relayed only for a signed-in sender on a channel that allows relaying.
        /// </summary>
        protected override bool ValidateMailTo(ISMTPSession session, string recipientEmail, out string forwardPath)
        {
            forwardPath = Translate(recipientEmail);
            if (ChannelsController.IsLocalDomain(_Domain(forwardPath)))
                return ChannelsController.ServerSession.UsersAddresses.GetInternalAddressDescriptionByAddress(forwardPath) != null;
            return RelayingAllowed && ((SMTPSession)session).Authenticated;
        }

        protected override bool ValidateMailBoxSize(ISMTPSession session, string recipientEmail, long messageSize)
        {
            return true;
        }

        protected override Stream BeginMessage(SMTPSession session)
        {
            string path = Path.Combine(AppSettings.InboundQueuesPath, Guid.NewGuid().ToString("N") + ".eml");
            var file = new InboundFile(path);
            lock (_Files)
                _Files[session.SessionID] = file;
            return file.Stream;
        }

        protected override void CommitMessage(SMTPSession session)
        {
            InboundFile file = _TakeFile(session);
            if (file == null)
                return;
            try
            {
                file.Stream.Dispose();
                // The file holds the DATA lines as they came, dot-stuffed and with the ending "."
                // line: the mail library's reader (MailReader) undoes the stuffing and stops at
                // that line, so the data is loaded as it is.
                _Deliver(session.MailFrom, session.MailTo, File.ReadAllBytes(file.Path));
            }
            catch (Exception ex)
            {
                OnException(ex);
            }
            finally
            {
                _Delete(file.Path);
            }
        }

        protected override void RollbackMessage(SMTPSession session)
        {
            InboundFile file = _TakeFile(session);
            if (file == null)
                return;
            file.Stream.Dispose();
            _Delete(file.Path);
        }

        /// <summary>
        /// The recipient after the channel's and then the mail server's address translations; the
        /// first entry whose key is the address (in any case) gives its value.
        /// </summary>
        internal string Translate(string address)
        {
            foreach (var list in new[] { AddressTranslations, ChannelsController.GlobalAddressTranslationList })
            {
                if (list == null)
                    continue;
                foreach (AddressTranslation translation in list)
                {
                    if (string.Equals(translation.Key, address, StringComparison.OrdinalIgnoreCase))
                        return translation.Value;
                }
            }
            return address;
        }

        private void _Deliver(string from, string[] recipients, byte[] data)
        {
            ServerSession serverSession = ChannelsController.ServerSession;
            var relayed = new List<RecipientAddressDescription>();

            foreach (string recipient in recipients)
            {
                if (!ChannelsController.IsLocalDomain(_Domain(recipient)))
                {
                    relayed.Add(new RecipientAddressDescription(recipient, "SMTP", recipient));
                    continue;
                }

                AddressDescription2 address = serverSession.UsersAddresses.GetInternalAddressDescriptionByAddress(recipient);
                var user = serverSession.UsersAddresses.GetInternalUserAddressesByAddress(recipient);
                if (address == null || user == null)
                {
                    TransportLoggerFactory.Logger.WriteError(null, "SMTP[S][{0}]: no mailbox for '{1}'", Name, recipient);
                    continue;
                }

                using (MailMessage message = _Load(data))
                {
                    if (message == null)
                        return;
                    var information = new InboundMessageInformation { RecipientAddress = address, Message = message, SenderAddress = from };
                    using (ISession clone = serverSession.Session.Clone())
                    {
                        clone.AccessControlManager.RoleManager.BeginActAs(user.UserOID);
                        var supplier = serverSession.GetInterface((FD.IUserSession)clone, "Dravodor.JalmeZo.InternetMail.TransportSupplier") as IProvidersSupplier;
                        clone.MessagingManager.StartInboundMessageReception(supplier.Providers[0], information);
                    }
                }
            }

            if (relayed.Count > 0)
            {
                using (MailMessage message = _Load(data))
                {
                    if (message != null)
                        ChannelsController.MailServerService.SendMessage(message, relayed.ToArray());
                }
            }
        }

        /// <summary>
        /// Null when the message cannot be read; it is then kept in the bad messages folder.
        /// </summary>
        private MailMessage _Load(byte[] data)
        {
            var loader = new MailMessageStreamLoader(new MemoryStream(data));
            if (loader.Message == null)
            {
                TransportLoggerFactory.Logger.WriteError(null, "SMTP[S][{0}]: message not loaded and stored in '{1}'. Reason: '{2}'", Name,
                    loader.SaveToFile(ChannelsController.ServerSession.PathHelper.BadMessagesPath), loader.LoadExceptionsStringRepresentation);
            }
            return loader.Message;
        }

        private InboundFile _TakeFile(SMTPSession session)
        {
            lock (_Files)
            {
                InboundFile file;
                if (!_Files.TryGetValue(session.SessionID, out file))
                    return null;
                _Files.Remove(session.SessionID);
                return file;
            }
        }

        private static void _Delete(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch (IOException)
            {
            }
        }

        private static string _Domain(string address)
        {
            int at = address == null ? -1 : address.LastIndexOf('@');
            return at < 0 ? string.Empty : address.Substring(at + 1);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
                SocketSecurityManager.Dispose();
        }

        private class InboundFile
        {
            public InboundFile(string path)
            {
                Path = path;
                Stream = File.Create(path);
            }

            public string Path { get; private set; }
            public FileStream Stream { get; private set; }
        }
    }
}
