/*
 * Delivers one message to one recipient set by working through a queue of host/port/wrapper
 * attempts, acting as the SmtpClient callback and forwarding each event to a per-attempt callback
 * built by ISMTPSenderSite. BeginSend dequeues attempts until a session opens. RCPT responses and
 * errors are recorded per recipient, and when a session closes OnCloseSession either reports the
 * results or, if a ReopenConnection result matches the last error code, retries the still-open
 * recipients on the next attempt. The final report gives every recipient without a result code 550
 * and passes everything to SMTPSenderContextCallbackSite.SendCompleted. _MessageWritten and
 * _MessageAccepted decide whether a later error overrides an accepted recipient.
 */
using Dravodor.InternetMail.Address;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Protocols.TCP;
using Dravodor.InternetMail.Protocols.TCP.Node;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.InternetMail.SMTP.Client
{
    internal class SMTPSenderContextCallback : ISMTPSenderContextCallback, ISmtpClientCallback
    {
        /// <summary>
        /// Throws ArgumentNullException for a null callback site, recipient list or sender site.
        /// Attempts are queued in array order, and that order is the order in which they are tried.
        /// </summary>
        public SMTPSenderContextCallback(IEnumerable<string> recipients, string from, Stream stream, ISMTPTrySendToHost[] smtpInformations,
            SMTPSenderContextCallbackSite SMTPSenderContextCallbackSite,
            ISMTPSenderSite senderSite)
        {
            #region assert
            if (SMTPSenderContextCallbackSite == null)
            {
                throw new ArgumentNullException("SMTPSenderContextCallbackSite");
            }

            if (recipients == null)
            {
                throw new ArgumentNullException("recipients");
            }

            if (senderSite == null)
            {
                throw new ArgumentNullException("senderSite");
            }
            #endregion

            this._SMTPSenderContextCallbackSite = SMTPSenderContextCallbackSite;
            this._Recipients = recipients;
            this._PrepareDestinationHosts(smtpInformations);
            this._SMTPSenderSite = senderSite;
            this._Stream = stream;
            this._From = from;
        }

        private void _PrepareDestinationHosts(ISMTPTrySendToHost[] smtpInformations)
        {
            for (int index = 0; index < smtpInformations.Length; index++)
            {
                this._DestinationHosts.Enqueue(smtpInformations[index]);
            }
        }

        #region ISmtpClientCallback Members
        /// <summary>
        /// Rebuilt for every attempt in _BeginSend; almost every client event is forwarded to it,
        /// so it is created before OpenSession is called.
        /// </summary>
        ISmtpClientCallback _SMTPSenderClientCallback;

        /// <summary>
        /// When the state is Ended, only the code is kept. Otherwise the session is marked closing
        /// and the error replaces any recipient that has no result, has a KO result, or has a
        /// Success result before the message body was accepted. For example, a recipient accepted
        /// at RCPT whose DATA then fails takes the error.
        /// </summary>
        public void OnError( ISmtpClientSession session, SmtpClientState state, string text, int code )
        {
            // OnCloseSession compares this code with the Status of ReopenConnection results to
            // decide whether to retry.
            this._LastErrorCode = code;
            if (state != SmtpClientState.Ended)
            {
                ((NetworkSessionBase) session).IsClosing = true;

                foreach (string recipient in this._Recipients)
                {
                    SendResult result;
                    // An accepted recipient is replaced too unless the message body was accepted.
                    if (!this._SendResults.TryGetValue(recipient, out result) ||
                        (result.StatusCode == Mail.StatusEnum.KO) ||
                        (result.StatusCode == Mail.StatusEnum.Success && !this._MessageAccepted))
                    {
                        this._SendResults[recipient] = new SendResult(recipient, text, code, this._SmtpSenderInformation);
                    }
                }
            }
            this._SMTPSenderClientCallback.OnError(session, state, text, code);
        }

        public void OnCreateSession( ISmtpClientSession session, out string hostname, out string fqdn )
        {
            // Reset per session, so an error code from an earlier attempt is not matched on this
            // one.
            this._LastErrorCode = 0;
            this._SMTPSenderClientCallback.OnCreateSession(session, out hostname, out fqdn);
        }

        public string GetUserLogin( ISmtpClientSession session )
        {
            return this._SMTPSenderClientCallback.GetUserLogin(session);
        }
        public string GetUserPassword( ISmtpClientSession session )
        {
            return this._SMTPSenderClientCallback.GetUserPassword(session);
        }

        public virtual Authentication.AuthenticationType GetUserAuthenticationType( ISmtpClientSession session )
        {
            return this._SMTPSenderClientCallback.GetUserAuthenticationType(session);
        }

        public void OnRequest( ISmtpClientSession session, out SmtpClientRequest request )
        {
            // A request after the message body means the server accepted it.
            this._MessageAccepted = this._MessageWritten;
            this._SMTPSenderClientCallback.OnRequest(session, out request);
        }

        public void OnMessage( ISmtpClientSession session, Stream messageData )
        {
            this._MessageWritten = true;
            this._SMTPSenderClientCallback.OnMessage(session, messageData);
        }

        public void OnVerify( ISmtpClientSession session, bool isValid, bool isLocal )
        {
            this._SMTPSenderClientCallback.OnVerify(session, isValid, isLocal);
        }

        public void OnExpand( ISmtpClientSession session, IEnumerable<string> addresses )
        {
            this._SMTPSenderClientCallback.OnExpand(session, addresses);
        }

        /// <summary>
        /// The response is stored for the first address in session.Rcpts, so the session must keep
        /// the recipient being answered at the head of that list. A later response for the same
        /// address replaces the earlier one.
        /// </summary>
        public void OnRcptResponse( ISmtpClientSession session, string text, int code )
        {
            this._SendResults[session.Rcpts.First.Value] =
                new SendResult(session.Rcpts.First.Value, text, code, this._SmtpSenderInformation);
            this._SMTPSenderClientCallback.OnRcptResponse(session, text, code);
        }
        #endregion

        #region ITcpNodeCallback<ISmtpClientSession> Members

        public TimeSpan SessionTimeout
        {
            get
            {
                return ((ITcpNodeCallback<ISmtpClientSession>) this._SMTPSenderClientCallback).SessionTimeout;
            }
        }

        /// <summary>
        /// Resets the per-session flags, so state from a failed attempt does not carry over to the
        /// next host.
        /// </summary>
        public void OnOpenSession( ISmtpClientSession session )
        {
            this._LastErrorCode = 0;
            this._MessageWritten = false;
            this._MessageAccepted = false;
            ((ITcpNodeCallback<ISmtpClientSession>) this._SMTPSenderClientCallback).OnOpenSession(session);
        }

        /// <summary>
        /// Disposes the client and forwards the close first. The send is final unless some result
        /// has StatusCode ReopenConnection and a Status equal to _LastErrorCode. For example, with
        /// last error N and one recipient at ReopenConnection/N, the next queued attempt is tried
        /// for that recipient only.
        /// </summary>
        public void OnCloseSession( ISmtpClientSession session )
        {
            if (this.SMTPClient != null)
            {
                this.SMTPClient.Dispose();
                this.SMTPClient = null;
            }
            ((ITcpNodeCallback<ISmtpClientSession>) this._SMTPSenderClientCallback).OnCloseSession(session);

            bool isFinalState = true;
            foreach (var item in this._SendResults)
            {
                if (item.Value.StatusCode == Mail.StatusEnum.ReopenConnection && item.Value.Status == this._LastErrorCode)
                {
                    isFinalState = false;
                    break;
                }
            }
            if (isFinalState)
            {
                this._CallCallbackAndSendResult();
                return;
            }

            this._LastErrorCode = 0;
            // _InternalSend returns false only when the queue is empty, and then the results
            // gathered so far are reported.
            isFinalState = this._InternalSend();
            if (!isFinalState && this._DestinationHosts.Count == 0)
            {
                this._CallCallbackAndSendResult();
            }
        }

        /// <summary>
        /// Fills in every current recipient that has no result with code 550, using the message of
        /// the last OpenSession exception or a fixed text; a non-ASCII message is passed through
        /// the transliteration helper. Results are sent on only when at least one exists.
        /// </summary>
        private void _CallCallbackAndSendResult()
        {
            #region Неопределенные получатели
            foreach (string recipient in this._Recipients)
            {
                SendResult result;
                if (!this._SendResults.TryGetValue(recipient, out result))
                {
                    string message = this._LastSendExceptionMessage != null ? this._LastSendExceptionMessage.Message
                        : "Unable to connect to desination servers.";
                    if (!CodingHelper.IsAscii(message))
                    {
                        message = SMTPAddressNormalizer.TransliterateFromRussianToEnglish(message);
                    }
                    this._SendResults[recipient] = new SendResult(recipient, message, 550, null);
                }
            }
            #endregion
            if (this._SendResults.Count != 0)
            {
                this._SMTPSenderContextCallbackSite.SendCompleted(this._SendResults.Values.ToArray());
            }
        }

        public void OnSslAuthenticate( ISmtpClientSession session, out X509CertificateCollection certificates, out SslProtocols enabledSslProtocols,
            out bool mutualAuthenticationRequired, out bool checkCertificateRevocation )
        {
            ((ITcpNodeCallback<ISmtpClientSession>) this._SMTPSenderClientCallback).OnSslAuthenticate(session, out certificates, out enabledSslProtocols,
                out mutualAuthenticationRequired, out checkCertificateRevocation);
        }

        public bool OnSslValidateCertificate( ISmtpClientSession session, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors )
        {
            return ((ITcpNodeCallback<ISmtpClientSession>) this._SMTPSenderClientCallback).OnSslValidateCertificate(session, certificate, chain, sslPolicyErrors);
        }

        public X509Certificate OnSslSelectCertificate( ISmtpClientSession session, string targetHost, X509CertificateCollection localCertificates,
            X509Certificate remoteCertificate, string[] acceptableIssuers )
        {
            return ((ITcpNodeCallback<ISmtpClientSession>) this._SMTPSenderClientCallback).OnSslSelectCertificate(session, targetHost,
                localCertificates, remoteCertificate, acceptableIssuers);
        }
        #endregion
        #region Field
        /// <summary>
        /// The client for the current attempt, replaced in _BeginSend and disposed and cleared when
        /// its session closes.
        /// </summary>
        public SmtpClient SMTPClient { get; set; }
        #endregion

        public void OnEhloReceived( ISmtpClientSession session )
        {
        }

        /// <summary>
        /// Reports at once only when no attempt could be started; otherwise reporting waits for
        /// OnCloseSession.
        /// </summary>
        public void BeginSend()
        {
            if (!this._InternalSend() && this._DestinationHosts.Count == 0)
            {
                this._CallCallbackAndSendResult();
            }
        }

        /// <summary>
        /// Dequeues the next attempt and narrows _Recipients to addresses with no result or a
        /// ReopenConnection result. If opening the session throws, it recurses to the next attempt.
        /// For example, with queue [h:25, h:465, h:587], a failure on 25 followed by success on 465
        /// returns true. It returns true without sending when no recipient is left open.
        /// </summary>
        private bool _InternalSend()
        {
            if (this._DestinationHosts.Count == 0)
            {
                return false;
            }
            this._SmtpSenderInformation = this._DestinationHosts.Dequeue();
            bool result = true;
            try
            {
                List<string> recipients = new List<string>();
                foreach (string recipient in this._Recipients)
                {
                    SendResult sendResult;
                    if (!this._SendResults.TryGetValue(recipient, out sendResult) ||
                        (sendResult.StatusCode == Mail.StatusEnum.ReopenConnection))
                    {
                        recipients.Add(recipient);
                    }
                }

                if (recipients.Any() == false)
                {
                    return true;
                }
                // The narrowed list replaces _Recipients, so later error filling and final reports
                // cover only these addresses, while _SendResults still holds the earlier ones.
                this._Recipients = recipients.ToArray();
                this._BeginSend(this._SmtpSenderInformation);
            }
            catch
            {
                result = this._InternalSend();
            }
            return result;
        }

        /// <summary>
        /// Rewinds the stream so every attempt sends the message from its start, replaces the
        /// client, and builds a new site callback for this host and recipient list. An exception
        /// from OpenSession is kept for the final report and rethrown, which lets _InternalSend
        /// move to the next attempt.
        /// </summary>
        private void _BeginSend( ISMTPTrySendToHost smtpSenderInformation )
        {
            string host = smtpSenderInformation.Host;
            // A null port means 25.
            int port = smtpSenderInformation.Port.GetValueOrDefault(25);
            if (this._Stream != null && this._Stream.Position != 0)
            {
                this._Stream.Position = 0;
            }

            if (this.SMTPClient != null)
            {
                this.SMTPClient.Dispose();
            }
            this.SMTPClient = new SmtpClient(this);
            this._SMTPSenderClientCallback = this._SMTPSenderSite.CreateSmtpSenderClientCallback(
              smtpSenderInformation.Host, this._From, this._Recipients.ToArray(), this._Stream);
            try
            {
                this._LastSendExceptionMessage = null;
                this.SMTPClient.OpenSession(smtpSenderInformation.Host, port, smtpSenderInformation.TcpConnectionWrapper);
            }
            catch (Exception ex)
            {
                this._LastSendExceptionMessage = ex;
                throw;
            }
        }

        private class DestinationHostInformation
        {
            public int Port { get; set; }
            public string Host { get; set; }
            public TcpConnectionWrapper ConnectionWrapper { get; set; }

            /// <summary>
            /// Formats as host:port/wrapper, for example "mx.example.test:465/SSL", with an empty
            /// host when Host is null.
            /// </summary>
            public override string ToString()
            {
                return String.Format("{0}:{1}/{2}", this.Host ?? String.Empty, this.Port, this.ConnectionWrapper);
            }
        }

        #region Field
        private SMTPSenderContextCallbackSite _SMTPSenderContextCallbackSite;
        private IEnumerable<string> _Recipients;
        /// <summary>
        /// Destination to hosts port number for send.
        /// </summary>
        private Queue<ISMTPTrySendToHost> _DestinationHosts = new Queue<ISMTPTrySendToHost>();
        private ISMTPSenderSite _SMTPSenderSite;
        private Stream _Stream;
        private string _From;
        /// <summary>
        /// Recipient keys are case-insensitive, so "A@x" and "a@x" share one result.
        /// </summary>
        private readonly Dictionary<string, SendResult> _SendResults = new Dictionary<string, SendResult>(StringComparer.InvariantCultureIgnoreCase);
        private int _LastErrorCode;
        private bool _MessageWritten;
        private bool _MessageAccepted;
        private ISMTPTrySendToHost _SmtpSenderInformation;
        private Exception _LastSendExceptionMessage;
        #endregion
    }
}
