/*
 * Wraps a server session and, once Start has created a ChannelsController bound to this instance,
 * routes outgoing mail through the controller's SMTP outbound channels and authenticates users for
 * mail protocols. SendMessage filters recipients per channel by address masks, submits the message
 * to each channel that matched, and then records on every recipient whether some channel accepted
 * it. AuthentificateUser picks a strategy by authentication type and obtains a session through the
 * remoting connector, using the URL of the first registered receiving channel. The
 * channel-dependent members need Start to have run, and Dispose releases the controller and drops
 * both references.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.SMTP;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Mail;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.Remoting.Channels;
using System.Text.RegularExpressions;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer
{
    /// <summary>
    /// Publicates service itself and its dependensies.
    /// </summary>
    partial class MailServerService : IDisposable
    {
        #region Fields

        /// <summary>
        /// Session passed to the constructor; authentication reads the stored user passwords and
        /// the NTLM support flag from it, and Dispose sets it to null.
        /// </summary>
        private ServerSession _ServerSession;
        /// <summary>
        /// Null until Start runs and again after Dispose; ServerEMailAddress, DefaultFQDN,
        /// IsLocalDomain and SendMessage dereference it, so calling them outside that window throws
        /// a NullReferenceException.
        /// </summary>
        private ChannelsController _ChannelsController;

        #endregion

        #region Constructor and destructor

        public MailServerService(ServerSession session)
        {
            _ServerSession = session;
        }

        #endregion

        #region Properties

        public ServerSession ServerSession
        {
            get { return _ServerSession; }
        }

        public string ServerEMailAddress
        {
            get { return _ChannelsController.ServerEMailAddress; }
        }

        public string DefaultFQDN
        {
            get { return _ChannelsController.DefaultFQDN; }
        }

        #endregion
        #region Public functions

        /// <summary>
        /// Determines if given domain belongs to the server.
        /// </summary>
        /// <param name="domainName">Domain name to test.</param>
        /// <returns><b>True</b> if domain belongs to the server or <b>false</b> in other case.</returns>
        public bool IsLocalDomain(string domainName)
        {
            return _ChannelsController.IsLocalDomain(domainName);
        }

        /// <summary>
        /// Recipients are marked in place: Responsibility tells the caller whether a channel
        /// accepted the address, and ReportText carries the reason when none did.
        /// </summary>
        public void SendMessage(MailMessage mailMessage, RecipientAddressDescription[] recipients)
        {
            // A missing sender returns early and leaves every recipient's Responsibility and
            // ReportText unchanged.
            if (mailMessage.From == null)
            {
                TransportLoggerFactory.Logger.WriteError(null, "Failed to send message. From address not specified. Subject:'{0}'. Id:'{1}'.",
                    mailMessage.Subject, mailMessage.MessageId);
                return;
            }

            // With no outbound channels every recipient is rejected, and the log lists each
            // address quoted on its own tab-indented line.
            if (_ChannelsController.SMTPOutboundChannels.Count == 0)
            {
                string info = string.Empty;
                foreach (RecipientAddressDescription recipient in recipients)
                {
                    recipient.Responsibility = false;
                    recipient.ReportText = Resource.NoActiveTransports;
                    info += "\r\n\t'" + recipient.Address + "'";
                }
                TransportLoggerFactory.Logger.WriteError(null, Resource.NoActiveTransportsTrace,
                    mailMessage.Subject, mailMessage.From == null ? string.Empty : mailMessage.From.ToString(), info);

                return;
            }

            // Addresses taken by at least one channel; it is not consulted when building each
            // channel's list, so an address can be submitted again through a later channel.
            HashSet<string> messageWasSent = new HashSet<string>();
            // Holds the size of the last non-empty submission, not a running total.
            int recepientsWasSet = 0;

            // Channels are tried in the dictionary's enumeration order.
            foreach (KeyValuePair<int, SMTPOutboundChannel> kvp in _ChannelsController.SMTPOutboundChannels)
            {
                List<string> submitRecipients = new List<string>();
                // A channel without masks accepts every recipient.
                if (kvp.Value.RecipientAddressMasks == null)
                {
                    foreach (var recipient in recipients)
                    {
                        submitRecipients.Add(recipient.Address);
                        messageWasSent.Add(recipient.Address);
                    }
                }
                else
                {
                    // A recipient matching several masks of one channel is added only once to the
                    // submitted list. Masks are regular
                    // expressions and need anchors to match the whole address.
                    foreach (string mask in kvp.Value.RecipientAddressMasks)
                    {
                        foreach (var recipient in recipients)
                        {
                            if (!submitRecipients.Contains(recipient.Address) &&
                                Regex.IsMatch(recipient.Address, mask, RegexOptions.IgnoreCase))
                            {
                                submitRecipients.Add(recipient.Address);
                                messageWasSent.Add(recipient.Address);
                            }
                        }
                    }
                }

                if (submitRecipients.Count != 0)
                {
                    kvp.Value.SubmitMessage(mailMessage, submitRecipients.ToArray());
                    recepientsWasSet = submitRecipients.Count;
                }

                // Ends the loop only when one channel's list is as long as the whole recipient
                // array: with 3 recipients, a channel taking all 3 stops it, while two channels
                // taking 2 and then 1 leave the count at 1 and the loop runs on.
                if (recepientsWasSet == recipients.Length)
                {
                    break;
                }
            }

            // Stays null while every address was accepted, so the error is logged only when at
            // least one recipient was left without a channel.
            string info1 = null;
            foreach (var recipient in recipients)
            {
                if (messageWasSent.Contains(recipient.Address))
                    recipient.Responsibility = true;
                else
                {
                    recipient.Responsibility = false;
                    recipient.ReportText = Resource.NonDeliveryReason;
                    if (info1 == null)
                        info1 = Resource.MessageNotSent1;

                    info1 += Environment.NewLine + "\t" + recipient.Address;
                }
            }
            if (info1 != null)
            {
                // The assembled text is used as the format string, with the subject and sender as
                // its arguments.
                info1 += Environment.NewLine + Resource.MessageNotSent2;
                TransportLoggerFactory.Logger.WriteError(null, info1,
                    mailMessage.Subject, mailMessage.From == null ? string.Empty : mailMessage.From.ToString());
            }
        }

        /// <summary>
        /// A second call throws while a controller exists.
        /// </summary>
        public void Start()
        {
            if (_ChannelsController != null)
                throw new InvalidOperationException("Service already started.");

            _ChannelsController = new ChannelsController(this);
        }

        #endregion

        #region Private functions

        private static string ServerUrl
        {
            get
            {
                string serverUrl = string.Empty;
                foreach (IChannel chnl in ChannelServices.RegisteredChannels)
                {
                    IChannelReceiver chnlReceiver = chnl as IChannelReceiver;
                    if (chnlReceiver != null)
                    {
                        string[] urls = chnlReceiver.GetUrlsForUri("AccessRoot");

                        if (urls != null && urls.Length >= 1)
                        {
                            serverUrl = urls[0];
                            if (serverUrl.StartsWith("iiop://"))
                                serverUrl = serverUrl.Replace("iiop://", "corbaloc::1.2@");
                            else
                                break;
                            break;
                        }
                    }
                }
                return serverUrl;
            }
        }

        #endregion

        #region Session

        /// <summary>
        /// LOGIN and PLAIN pass the client's password straight to the connector. CRAM-MD5 and
        /// DIGEST-MD5 fetch the stored password so the site can verify the response, return null on
        /// mismatch, and otherwise connect with the stored password. NTLM may replace login with
        /// the name it reports, and an empty result falls back to the client's login. Any other
        /// type returns a null session.
        /// </summary>
        internal ISession AuthentificateUser(IAuthenticationSite authenticationSite, out string login)
        {
            ISession session = null;

            login = authenticationSite.Login;

            switch (authenticationSite.AuthenticationType)
            {
                case AuthenticationType.LOGIN:
                case AuthenticationType.PLAIN:
                    session = _ConnectToServer(authenticationSite.Login, authenticationSite.Password);
                    break;

                case AuthenticationType.CRAM_MD5:
                case AuthenticationType.DIGEST_MD5:
                    string userPassword = ServerSession.UsersAddresses.GetUserPassword(authenticationSite.Login);
                    if (!authenticationSite.IsPasswordsEquals(userPassword))
                        return null;

                    session = _ConnectToServer(authenticationSite.Login, userPassword);
                    break;

                case AuthenticationType.NTLM:
                    session = _ConnectToServerViaNTLM(authenticationSite.CreateNegotiateStream(), out login);
                    break;
            }

            if (string.IsNullOrEmpty(login))
                login = authenticationSite.Login;

            return session;
        }

        private ISession _ConnectToServer(string login, string password)
        {
            // The JalmeZo algorithm is tried first; Windows authentication is attempted only when
            // that fails and the server supports NTLM.
            ISession session = _ConnectToServer(login, password, "JalmeZo");
            if (session != null)
                return session;

            if (ServerSession.IsNtlmSupported)
            {
                return _ConnectToServer(login, password, "Windows");
            }

            return null;
        }

        /// <summary>
        /// Any connection failure is logged at information level and turned into a null result, so
        /// callers test for null rather than catch.
        /// </summary>
        private ISession _ConnectToServer(string login, string password, string authenticationAlgorithm)
        {
            StringDictionary sd = new StringDictionary();
            sd["URL"] = ServerUrl;
            sd["AuthenticationAlgorithm"] = authenticationAlgorithm;
            sd["Login"] = login;
            sd["Password"] = password;

            string connectionString = ConnectionString.Compile(sd);

            try
            {
                return (ISession)Connector.Connect(connectionString);
            }
            catch (Exception exc)
            {
                // Placeholder {2} is the algorithm name, which comes first in the text but last in
                // the arguments.
                TransportLoggerFactory.Logger.WriteInformation(null,
                                "{2} authentification rejected. Login:'{0}' Error:'{1}'", login, exc.Message, authenticationAlgorithm);
            }
            return null;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // Disposes the controller before clearing the references, so a later Dispose call
            // finds null and releases nothing more.
            if (_ChannelsController != null)
                _ChannelsController.Dispose();
            _ChannelsController = null;
            _ServerSession = null;
        }

        #endregion
    }
}
