using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.IO;
using Dravodor.InternetMail.SMTP.Client;

using System;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.OutboundMessagesController
{
    /// <summary>
    /// Smtp external account new callback for sending emails
    /// </summary>
    public class SmtpExternalAccountClientCallback : ISmtpClientCallback
    {
        Dravodor.InternetMail.Settings.MailServerAccountSettings _ExternalAccount;
        readonly string _Hostname;
        protected readonly string _From;
        protected readonly string[] _To;
        protected readonly Stream _Stream;
        SmtpClientRequestType _Request = SmtpClientRequestType.ReqAnonymous;
        AuthenticationType _AuthenticationType = AuthenticationType.None;
        const int _BufferSize = 32768;
        TimeSpan _SessionTimeout;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hostname">hostname of sending session</param>
        /// <param name="from">from address</param>
        /// <param name="to">to address array</param>
        /// <param name="stream">data stream</param>
        /// <param name="externalAccount">external account for sending mail</param>
        public SmtpExternalAccountClientCallback(string hostname, string from, string[] to, Stream stream, Dravodor.InternetMail.Settings.MailServerAccountSettings externalAccount)
        {
            _Hostname = hostname;
            _From = from;
            _To = to;
            _Stream = stream;
            _ExternalAccount = externalAccount;
            // Each session started through this callback gets a fixed 30-second timeout.
            _SessionTimeout = TimeSpan.FromSeconds(30);
        }

        #region ISmtpClientCallback Members

        /// <summary>
        /// Error callback
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="state">session state</param>
        /// <param name="text">error message</param>
        /// <param name="code">error code</param>
        public void OnError(ISmtpClientSession session, SmtpClientState state, string text, int code)
        {
            // Only a failure during the authentication exchange is handled here; errors in any
            // other state are left to the session.
            switch (state)
            {
                case SmtpClientState.Authenticating:
                    // Falls back through CRAM_MD5, LOGIN, PLAIN, APOP, one step per failure, so a
                    // server that rejects a method still gets the next one. The chain starts from
                    // whatever GetUserAuthenticationType picked, including a fixed type from the
                    // account settings.
                    if (_AuthenticationType == AuthenticationType.CRAM_MD5)
                    {
                        // Try LOGIN authentication type
                        _AuthenticationType = AuthenticationType.LOGIN;
                    }
                    else if (_AuthenticationType == AuthenticationType.LOGIN)
                    {
                        // Try PLAIN authentication type
                        _AuthenticationType = AuthenticationType.PLAIN;
                    }
                    else if (_AuthenticationType == AuthenticationType.PLAIN)
                    {
                        // Try APOP authentication type
                        _AuthenticationType = AuthenticationType.APOP;
                    }
                    else
                    {
                        // No more authentication types to try, so we can't continue
                        session.IsClosing = true;
                        break;
                    }

                    // The parser may still hold part of the rejected multi-line reply; it is
                    // cleared before the next attempt starts.
                    session.MultiLineParser.Reset();

                    session.BeginAuthentification();

                    break;
            }
        }

        /// <summary>
        /// Retrieves the HELO hostname
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="hostname">hostname</param>
        /// <param name="fqdn">fully qualified domain name (FQDN)</param>
        public void OnCreateSession(ISmtpClientSession session, out string hostname, out string fqdn)
        {
            // The name handed back as hostname is the account's SMTP server address, not the
            // hostname given to the constructor; fqdn is this machine's host name.
            hostname = _ExternalAccount.SMTP.Address;
            fqdn = Dravodor.InternetMail.Network.NetworkService.HostName;
        }

        /// <summary>
        /// Retrieval the user name
        /// </summary>
        /// <param name="session">session</param>
        /// <returns>user name</returns>
        public string GetUserLogin(ISmtpClientSession session)
        {
            // Missing credentials are passed on as empty strings, never null.
            return _ExternalAccount.SMTPLogin == null ? string.Empty : _ExternalAccount.SMTPLogin;
        }

        /// <summary>
        /// Retrieval the user password
        /// </summary>
        /// <param name="session">session</param>
        /// <returns>user password</returns>
        public string GetUserPassword(ISmtpClientSession session)
        {
            return _ExternalAccount.SMTPPassword == null ? string.Empty : _ExternalAccount.SMTPPassword;
        }

        /// <summary>
        /// Retrieval the user authentication type
        /// </summary>
        /// <param name="session">session</param>
        /// <returns>user authentication type</returns>
        public AuthenticationType GetUserAuthenticationType(ISmtpClientSession session)
        {
            // The type is chosen once per callback instance; after that OnError alone moves it, so
            // a retry does not go back to the server's first option.
            if (_AuthenticationType == AuthenticationType.None)
            {
                // An explicit account setting wins over what the server advertises; only Auto lets
                // the server options decide.
                if (_ExternalAccount.SMTP.AuthenticationType != AuthenticationType.None)
                {
                    _AuthenticationType = _ExternalAccount.SMTP.AuthenticationType;
                }
                else if (session.GetOptionSupported(SmtpClientOptions.AUTH_CRAM_MD5) == true)
                {
                    _AuthenticationType = AuthenticationType.CRAM_MD5;
                }
                else if (session.GetOptionSupported(SmtpClientOptions.AUTH_LOGIN) == true)
                {
                    _AuthenticationType = AuthenticationType.LOGIN;
                }
                else if (session.GetOptionSupported(SmtpClientOptions.AUTH_PLAIN) == true)
                {
                    _AuthenticationType = AuthenticationType.PLAIN;
                }
                else if (session.GetOptionSupported(SmtpClientOptions.AUTH_APOP) == true)
                {
                    _AuthenticationType = AuthenticationType.APOP;
                }
            }

            return _AuthenticationType;
        }

        /// <summary>
        /// Request callback
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="request">request</param>
        public void OnRequest(ISmtpClientSession session, out SmtpClientRequest request)
        {
            string sender = null;
            IEnumerable<string> receivers = null;

            // Steps through a fixed sequence: the first request carries the sender and recipients,
            // the second resets the transaction, the third quits. The other cases leave the state
            // unchanged.
            switch (_Request)
            {
                case SmtpClientRequestType.ReqAnonymous:
                    _Request = SmtpClientRequestType.ReqMail;
                    sender = _From;
                    receivers = _To;
                    break;

                case SmtpClientRequestType.ReqMail:
                    _Request = SmtpClientRequestType.RSET;
                    break;

                case SmtpClientRequestType.VRFY:
                    break;

                case SmtpClientRequestType.EXPN:
                    break;

                // The library's client (147/053) asks again after every RSET reply; repeating RSET
                // would never end the session, and the send result is only reported when the
                // session closes. After the RSET the session quits.
                case SmtpClientRequestType.RSET:
                    _Request = SmtpClientRequestType.ReqQuit;
                    break;
            }

            // Sender and receivers are only set on the HELO step; later requests carry null for
            // both.
            request = new SmtpClientRequest(_Request, sender, receivers);
        }

        /// <summary>
        /// Message callback
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="messageData">message data</param>
        public void OnMessage(ISmtpClientSession session, Stream messageData)
        {
            // Copies the whole source stream in 32768-byte chunks. It reads from the position the
            // stream is at, and it never rewinds it, so one callback sends one message. Lines
            // starting with a dot get a second one (see DotStuffing).
            EndLineTrackingStream memoryStream = new EndLineTrackingStream(messageData);

            DotStuffing.CopyStuffed(_Stream, memoryStream, _BufferSize);

            // The message must end with a line break before the terminating dot; the wrapper
            // tracks whether the copied bytes already did.
            if (memoryStream.IsEndLineInEndOfStream == false)
            {
                memoryStream.WriteEndLine();
            }

            // Appends the end-of-data dot only when the copied content did not already end with
            // one, so it is never written twice.
            if (memoryStream.IsDotInEndOfStream == false)
            {
                memoryStream.WriteDot();
            }
        }

        /// <summary>
        /// Verify callback
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="isValid">validation flag</param>
        /// <param name="isLocal">local validation flag</param>
        public void OnVerify(ISmtpClientSession session, bool isValid, bool isLocal)
        {
        }

        /// <summary>
        /// Expand DL callback
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="addresses">addresses</param>
        public void OnExpand(ISmtpClientSession session, IEnumerable<string> addresses)
        {
        }

        /// <summary>
        /// Rcpt response callback
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="text">error message</param>
        /// <param name="code">error code</param>
        public void OnRcptResponse(ISmtpClientSession session, string text, int code)
        {
        }

        /// <summary>
        /// Open session call back
        /// </summary>
        /// <param name="session">session</param>
        public void OnOpenSession(ISmtpClientSession session)
        {
        }

        /// <summary>
        /// Close session call back
        /// </summary>
        /// <param name="session">session</param>
        public void OnCloseSession(ISmtpClientSession session)
        {
        }

        /// <summary>
        /// SSL ssl authenticate as client callback
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="certificates">certificates</param>
        /// <param name="enabledSslProtocols">enabled ssl protocols</param>
        /// <param name="mutualAuthenticationRequired">mutual authentication required</param>
        /// <param name="checkCertificateRevocation">check certificate revocation</param>
        public void OnSslAuthenticate(ISmtpClientSession session, out System.Security.Cryptography.X509Certificates.X509CertificateCollection certificates, out System.Security.Authentication.SslProtocols enabledSslProtocols, out bool mutualAuthenticationRequired, out bool checkCertificateRevocation)
        {
            certificates = new System.Security.Cryptography.X509Certificates.X509CertificateCollection();
            // Only TLS 1.0 to 1.2 are offered; SSL 3 and older are left out.
            enabledSslProtocols = System.Security.Authentication.SslProtocols.Tls |
                                  System.Security.Authentication.SslProtocols.Tls11 |
                                  System.Security.Authentication.SslProtocols.Tls12;
            mutualAuthenticationRequired = true;
            checkCertificateRevocation = false;
        }

        /// <summary>
        /// SSL certificate validation callback
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="certificate">certificate</param>
        /// <param name="chain">chain</param>
        /// <param name="sslPolicyErrors">errors</param>
        /// <returns>true if certificate is valid</returns>
        public bool OnSslValidateCertificate(ISmtpClientSession session,
                                         System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                         System.Security.Cryptography.X509Certificates.X509Chain chain,
                                         System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // The server certificate is accepted only when the platform reports no policy errors
            // at all, so a name mismatch or an untrusted chain fails the handshake.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Selects an SSL certificate.
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="targetHost">target host</param>
        /// <param name="localCertificates">local certificates</param>
        /// <param name="remoteCertificate">remote certificate</param>
        /// <param name="acceptableIssuers">acceptable issuers</param>
        /// <returns>local certificate</returns>
        public System.Security.Cryptography.X509Certificates.X509Certificate OnSslSelectCertificate(ISmtpClientSession session,
                                                                                                string targetHost,
                                                                                                System.Security.Cryptography.X509Certificates.X509CertificateCollection localCertificates,
                                                                                                System.Security.Cryptography.X509Certificates.X509Certificate remoteCertificate,
                                                                                                string[] acceptableIssuers)
        {
            return new System.Security.Cryptography.X509Certificates.X509Certificate();
        }

        /// <summary>
        /// Retrieves the session timeout
        /// </summary>
        public TimeSpan SessionTimeout
        {
            get { return _SessionTimeout; }
        }

        /// <summary>
        /// Ehlo received callback
        /// </summary>
        /// <param name="session">session</param>
        public void OnEhloReceived(ISmtpClientSession session)
        {
        }
        #endregion
    }
}
