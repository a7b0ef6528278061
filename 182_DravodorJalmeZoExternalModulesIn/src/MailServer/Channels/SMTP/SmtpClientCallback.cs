using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.SMTP.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.SMTP {

    /// <summary>
    /// Client callback for one outbound SMTP session. It answers the client library's questions
    /// with fixed values and streams the given message data. No login or password is supplied, and
    /// the TLS client certificate is left unset.
    /// </summary>
    internal class SmtpClientCallback : ISmtpClientCallback {

        private readonly string _Hostname;
        private SmtpClientRequestType _Request;
        protected readonly string _From;
        protected readonly string[] _To;
        protected readonly Stream _Stream;
        protected readonly string _FQDN;
        protected const int _BufferSize = 1024 * 32;
        private readonly TimeSpan _SessionTimeout;

        public SmtpClientCallback(string fqdn, string hostname, string from, string[] to, Stream stream) {
            this._Hostname = hostname;
            this._From = from;
            this._To = to;
            this._Stream = stream;
            this._FQDN = fqdn;
            // The session timeout is fixed at 30 seconds for every session. Channel settings do
            // not change it.
            _SessionTimeout = TimeSpan.FromSeconds(30);
        }

        public void OnRcptResponse(ISmtpClientSession session, string text, int code) {
        }

        public void OnError(ISmtpClientSession session, SmtpClientState state, string text, int code) {
        }

        public void OnCreateSession(ISmtpClientSession session, out string hostname, out string fqdn) {
            fqdn = _FQDN;
            hostname = _Hostname;
        }

        public string GetUserLogin(ISmtpClientSession session) {
            return null;
        }

        public string GetUserPassword(ISmtpClientSession session) {
            return null;
        }

        public AuthenticationType GetUserAuthenticationType(ISmtpClientSession session) {
            // The code answered Login, with no login or password to give. The mail library's
            // client (147/053) then sends AUTH LOGIN, and fails the whole send ("Server do not
            // support authentification metod LOGIN") at every server that offers no AUTH, as a
            // recipient's MX server usually does. Without credentials the session goes on
            // unauthenticated.
            return AuthenticationType.None;
        }

        public void OnRequest(ISmtpClientSession session, out SmtpClientRequest request) {
            string from = null;
            IEnumerable<string> to = null;

            // _Request starts at its default value, and this code treats that as HELO. The first
            // call moves to MAIL and carries the sender and recipients. The second call asks for
            // QUIT with no addresses (the code asked for NOOP, a request the mail library's client
            // (147/053) has no command for; it would leave the session idle until its timeout,
            // and the send result is only reported when the session closes).
            switch (_Request) {
                case SmtpClientRequestType.ReqAnonymous:
                    _Request = SmtpClientRequestType.ReqMail;
                    from = this._From;
                    to = this._To;
                    break;
                case SmtpClientRequestType.ReqMail:
                    _Request = SmtpClientRequestType.ReqQuit;
                    break;
            }
            request = new SmtpClientRequest(_Request, from, to);
        }

        public virtual void OnMessage(ISmtpClientSession session, Stream messageData) {
            // The wrapper tracks the line endings written through it, so the trailing checks below
            // know whether the data already ends in a line break and a dot.
            var reader = new Dravodor.InternetMail.IO.EndLineTrackingStream(messageData);
            // Reads continue until the source ends. The source stream is never rewound here, so
            // the caller must place it at the start of the message. Lines starting with a dot get
            // a second one (see DotStuffing).
            DotStuffing.CopyStuffed(this._Stream, reader, _BufferSize);
            // The end line is written before the dot, so an SMTP terminator is always present even
            // when the source lacks one.
            if (!reader.IsEndLineInEndOfStream) {
                reader.WriteEndLine();
            }
            if (!reader.IsDotInEndOfStream) {
                reader.WriteDot();
            }
        }

        public void OnVerify(ISmtpClientSession session, bool isValid, bool isLocal) {
        }

        public void OnExpand(ISmtpClientSession session, IEnumerable<string> addresses) {
        }

        public void OnOpenSession(ISmtpClientSession session) {
        }

        public void OnCloseSession(ISmtpClientSession session) {
        }

        public void OnSslAuthenticate(ISmtpClientSession session, out X509CertificateCollection certificates, out SslProtocols enabledSslProtocols, out bool mutualAuthenticationRequired, out bool checkCertificateRevocation) {
            certificates = null;
            mutualAuthenticationRequired = false;
            enabledSslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
            checkCertificateRevocation = false;
        }
      
        /// <summary>
        /// Only certificates with no policy errors are accepted. A name mismatch or an untrusted
        /// chain fails the TLS handshake.
        /// </summary>
        public bool OnSslValidateCertificate(ISmtpClientSession session, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public X509Certificate OnSslSelectCertificate(ISmtpClientSession session, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers) {
            return null;
        }

        public TimeSpan SessionTimeout => _SessionTimeout;

        public void OnEhloReceived(ISmtpClientSession session) {
        }
    }
}
