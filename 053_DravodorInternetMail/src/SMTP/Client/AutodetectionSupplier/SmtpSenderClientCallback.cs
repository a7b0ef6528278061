/*
 * Drives one SMTP client session for autodetection and steps through login and authentication-type
 * pairs when the session fails. OnError advances an inner index over authentication types and an
 * outer index over logins, then either restarts authentication on the same session or lets it
 * close. GetUserLogin, GetUserPassword and GetUserAuthenticationType report the current pair.
 * OnRequest issues one mail request, then records the pair on the shared SubmittingStateObject and
 * asks to quit; OnMessage copies the message stream as the message data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Network;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Protocols.TCP.Node;
using Dravodor.InternetMail.Settings;
using Dravodor.InternetMail.IO;

namespace Dravodor.InternetMail.SMTP.Client.AutodetectionSupplier
{
    internal class SmtpSenderClientCallback : ISmtpClientCallback, ITcpNodeCallback<ISmtpClientSession>
    {
        private readonly string _Hostname;
        private SmtpClientRequestType _Request;

        /// <summary>
        /// Fixed at creation and read only in OnRequest to reach the SubmittingStateObject; it may
        /// be null.
        /// </summary>
        private AsyncResult _AsyncResult;

        /// <summary>Адрес отправителя письма.</summary>
        protected readonly string _From;
        /// <summary>Получатели письма.</summary>
        protected readonly string[] _To;
        protected readonly Stream _Stream;

        // идентификация для этого session
        // login и authentication используются в параметрах для попытки соединиться
        // parser использует login и authentication для построения последовательности запросов,
        // reader получет из полей session задающие параметры для соединения
        // после неудачной попытки соединиться session переходит в состояние инициализации
        // в котором reader предоставляет новый логин и новый authentication, и инициирует новую session. 
        // таким образом выполняется перебор.
        AuthenticationType[] _AuthenticationTypes;
        string[] _Logins;
        ExternalMailServerAccountSettings _ExternalMailServerAccountSettings;

        /// <summary>
        /// Indices of the pair being tried. Both start at zero, so the first attempt uses the first
        /// login with the first authentication type.
        /// </summary>
        private int _AuthenticationTypesPos;
        private int _LoginsPos;

        #region Class Constructors

        public SmtpSenderClientCallback(
            string hostname, string from, string[] to, Stream stream,
            ExternalMailServerAccountSettings externalMailServerAccountSettings,
            AuthenticationType[] authenticationTypes, string[] logins,
            AsyncResult asyncResult)
        {
            this._Hostname = hostname;
            this._From = from;
            this._To = to;
            this._Stream = stream;

            this._AuthenticationTypes = authenticationTypes;
            this._Logins = logins;

            this._ExternalMailServerAccountSettings = externalMailServerAccountSettings;
            this._AsyncResult = asyncResult;

            _SessionTimeout = TimeSpan.FromSeconds(30);
        }

        #endregion

        /// <summary>
        /// Chunk size of 32 KB used by OnMessage when copying the stream.
        /// </summary>
        protected const int _BufferSize = 32768;


        #region ISmtpClientCallback Members

        public void OnRcptResponse(ISmtpClientSession session, string text, int code)
        {
        }

        /// <summary>
        /// Only errors in the greeting, authentication or session start, close and error states
        /// lead to another try; errors in any other state close the session. Example with four
        /// types and two logins: errors move (type, login) from (0,0) through (3,0), then to (0,1)
        /// and on to (3,1). The next error pushes the login index to 2, the range check fails and
        /// the session closes, so eight pairs are tried in all.
        /// </summary>
        public void OnError(ISmtpClientSession session, SmtpClientState state, string text, int code)
        {
            if (state == SmtpClientState.Auth || state == SmtpClientState.Greeting ||
                state == SmtpClientState.SessionClosed || state == SmtpClientState.SessionError ||
                state == SmtpClientState.SessionStarting)
            {
                if (_AuthenticationTypesPos < _AuthenticationTypes.Length - 1)
                {
                    _AuthenticationTypesPos++;
                }
                else if (_LoginsPos < _Logins.Length)
                {
                    _LoginsPos++;
                    if (_LoginsPos < _Logins.Length)
                    {
                        _AuthenticationTypesPos = 0;
                    }
                }

                // Both indices in range means another pair is available. An authenticating type
                // restarts authentication and resets the multi-line parser, and in either case the
                // session is kept open.
                if (_AuthenticationTypesPos < _AuthenticationTypes.Length && _LoginsPos < _Logins.Length)
                {
                    if (_AuthenticationTypes[_AuthenticationTypesPos] != AuthenticationType.None)
                    {
                        ((NetworkSessionBase)session).BeginAuthentification();
                        ((IResponseParser)session.MultiLineParser).Reset();
                    }
                    else
                    {
                        // В случае AuthentificationType.None
                        // session не переключается в соответствующий state. Из-за этого session закрывается.
                        ((NetworkSessionBase)session).IsClosing = false;
                    }

                    ((NetworkSessionBase)session).IsClosing = false;
                    return;
                }
            }
            ((NetworkSessionBase)session).IsClosing = true;
        }

        /// <summary>
        /// The session connects to the host this callback was created for and announces itself with
        /// NetworkService.HostName.
        /// </summary>
        public void OnCreateSession(ISmtpClientSession session, out string hostname, out string fqdn)
        {
            fqdn = NetworkService.HostName;
            hostname = _Hostname;
        }

        /// <summary>
        /// AuthenticatedSmtp is tried with an empty login; every other type uses the current login.
        /// </summary>
        public string GetUserLogin(ISmtpClientSession session)
        {
            if (_AuthenticationTypes[_AuthenticationTypesPos] == AuthenticationType.AuthenticatedSmtp)
            {
                return string.Empty;
            }
            return _Logins[_LoginsPos];
        }

        /// <summary>
        /// The same account password is offered for every login and authentication type.
        /// </summary>
        public string GetUserPassword(ISmtpClientSession session)
        {
            return _ExternalMailServerAccountSettings.SMTPPassword;
        }

        public AuthenticationType GetUserAuthenticationType(ISmtpClientSession session)
        {
            return _AuthenticationTypes[_AuthenticationTypesPos];
        }

        /// <summary>
        /// When _Request is ReqAnonymous, the call returns a mail request with the sender and
        /// recipients. The following call stores the current login and authentication type on the
        /// state object and returns a quit request with no addresses. Any other state is repeated
        /// with no addresses.
        /// </summary>
        public void OnRequest(ISmtpClientSession session, out SmtpClientRequest request)
        {
            string from = null;
            IEnumerable<string> to = null;

            switch (_Request)
            {
                case SmtpClientRequestType.ReqAnonymous:
                    _Request = SmtpClientRequestType.ReqMail;
                    from = _From;
                    to = _To;

                    break;
                case SmtpClientRequestType.ReqMail:
                    // Изменяем поля _SmtpSenderContext, если все ОК

                    // как только данные request отправлены обратно в session, reader cам закрывает текущюю session
                    // и открывает новую.
                    var submittingStateObject = _AsyncResult != null ? _AsyncResult.AsyncState as SubmittingStateObject : null;
                    if (submittingStateObject != null)
                    {
                        submittingStateObject.Login = _Logins[_LoginsPos];
                        submittingStateObject.AuthenticationType = _AuthenticationTypes[_AuthenticationTypesPos];
                    }

                    _Request = SmtpClientRequestType.ReqQuit;
                    break;
            }


            request = new SmtpClientRequest(_Request, from, to);
        }

        /// <summary>
        /// Reads the message stream from its current position to the end, without rewinding it, and
        /// writes it in chunks into the session's data stream. It then appends a line end and a
        /// terminating dot only when the written data does not already end with them.
        /// </summary>
        public virtual void OnMessage(ISmtpClientSession session, Stream messageData)
        {
            var watchStream = new EndLineTrackingStream(messageData);
            var buffer = new Byte[_BufferSize];

            while (true)
            {
                int bytesRead = this._Stream.Read(buffer, 0, buffer.Length);

                if (bytesRead == 0)
                {
                    break;
                }

                watchStream.Write(buffer, 0, bytesRead);
            }

            if (!watchStream.IsEndLineInEndOfStream)
            {
                watchStream.WriteEndLine();
            }

            if (!watchStream.IsDotInEndOfStream)
            {
                watchStream.WriteDot();
            }
        }

        public void OnVerify(ISmtpClientSession session, bool isValid, bool isLocal)
        {
        }

        public void OnExpand(ISmtpClientSession session, IEnumerable<string> addresses)
        {
        }

        public void OnOpenSession(ISmtpClientSession session)
        {
        }

        public void OnCloseSession(ISmtpClientSession session)
        {
        }

        /// <summary>
        /// No client certificate, only TLS 1.0 to 1.2, and no revocation check.
        /// </summary>
        public void OnSslAuthenticate(ISmtpClientSession session, out X509CertificateCollection certificates,
                                          out SslProtocols enabledSslProtocols,
                                          out bool mutualAuthenticationRequired, out bool checkCertificateRevocation)
        {
            certificates = null;
            mutualAuthenticationRequired = false;
            enabledSslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
            checkCertificateRevocation = false;
        }

        /// <summary>
        /// Accepts the server certificate only when there are no policy errors, so a name mismatch
        /// or an untrusted chain makes a secured attempt fail.
        /// </summary>
        public bool OnSslValidateCertificate(ISmtpClientSession session, X509Certificate certificate, 
                                                X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public X509Certificate OnSslSelectCertificate(ISmtpClientSession session, string targetHost,
                                                          X509CertificateCollection localCertificates,
                                                          X509Certificate remoteCertificate,
                                                          string[] acceptableIssuers)
        {
            return null;
        }

        /// <summary>
        /// Set to 30 seconds in the constructor and not changed afterwards.
        /// </summary>
        private TimeSpan _SessionTimeout;

        public TimeSpan SessionTimeout
        {
            get { return _SessionTimeout; }
        }

        public void OnEhloReceived(ISmtpClientSession session)
        {
        }

        #endregion
    }
}
