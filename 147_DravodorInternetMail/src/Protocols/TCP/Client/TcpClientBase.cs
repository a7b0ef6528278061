/*
 * Opens client TCP sessions. A fresh session is connected, the callback's OnOpenSession runs, and
 * an SSL client handshake follows if one was requested. The session is then passed to RunSession
 * and returned. Certificate and protocol settings for the handshake come from the callback at
 * handshake time.
 */
using System.Globalization;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Dravodor.InternetMail.Protocols.TCP.Node;
using Dravodor.InternetMail.Logging;
using System;

namespace Dravodor.InternetMail.Protocols.TCP.Client
{
    public abstract class TcpClientBase<TSession, TCallback> : TcpNodeBase<TSession, TCallback>
        where TSession : NetworkSessionBase
        where TCallback : ITcpNodeCallback<TSession>
    {
        protected TcpClientBase(TCallback callback)
            : base(callback)
        { }

        /// <summary>
        /// Asks the callback for client certificates, allowed protocols and the revocation-check
        /// flag, then runs the client-side handshake on the session's socket, validated against
        /// hostname. The clientCertificateRequired value is received here but not passed to
        /// AuthenticateAsClient.
        /// </summary>
        protected void SslAuthenticate(TSession session, string hostname)
        {
            X509CertificateCollection certificates;
            bool checkRevoke;
            SslProtocols protocol;
            bool clientCertificateRequired;
            Callback.OnSslAuthenticate(session, out certificates, out protocol, out clientCertificateRequired, out checkRevoke);
            session.Socket.AuthenticateAsClient(hostname, certificates, protocol, checkRevoke);
        }
		
		public TSession OpenSession(string hostname, int port, TcpConnectionWrapper wrapper)
        {
            CheckDisposed();
            // The first opened session fixes CultureInfo to the calling thread's culture, and
            // later calls keep that value.
            if (CultureInfo == null)
            {
                CultureInfo = Thread.CurrentThread.CurrentCulture;
            }
            var session = CreateSession();
            var running = false;
            try
            {
                if (LoggerFactory.Logger != null)
                    LoggerFactory.Logger.WriteInformation(session, "Connecting to '{0}:{1}' using {2}", hostname, port, wrapper.ToString());

                // The plain TCP connection exists and OnOpenSession has fired before any
                // handshake, so the callback sees an unencrypted connected socket.
                session.Connect(new TcpSecurityCallback(session, Callback), hostname, port);
                Callback.OnOpenSession(session);
                if (LoggerFactory.Logger != null)
                    LoggerFactory.Logger.WriteInformation(session, "Connected to '{0}:{1}' using {2}", hostname, port, wrapper.ToString());
                // Only the SSL wrapper triggers a handshake here. Any other value leaves the
                // connection as it was after Connect.
                switch (wrapper)
                {
                    case TcpConnectionWrapper.SSL:
                        SslAuthenticate(session, hostname);
                        break;
                }
                running = true;
                RunSession(session);
                return session;
            }
            catch (Exception exception)
            {
                // A session that failed before RunSession was never counted, so it is only
                // disconnected; a running one is reported to the node. The exception is then
                // rethrown, so callers still see the failure.
                if (running)
                    OnException(session, exception);
                else
                    session.Disconnect();
                throw;
            }
        }
	}
}
