namespace Dravodor.InternetMail.Protocols.TCP.Client
{
	using System;
	using System.Net.Security;
	using System.Net.Sockets;
	using System.Security.Authentication;
	using System.Security.Cryptography.X509Certificates;
	using System.Threading;

	using Dravodor.InternetMail.Logging;
	using Dravodor.InternetMail.Protocols.TCP.Node;

	/// <summary>
	/// Provides the base class to implement custom <see cref="NetworkSessionBase"/> instances that will communicate with the remote server.
	/// </summary>
	/// <typeparam name="TSession">
	/// Represents the type that implements the custom <see cref="NetworkSessionBase"/> to implement communication.
	/// </typeparam>
	/// <typeparam name="TCallback">
	/// Represents the type that implements the custom callback to provide the event sinks to handle the events associated with a custom <see cref="NetworkSessionBase"/>.
	/// </typeparam>
	public abstract class TcpClientBase<TSession, TCallback> : TcpNodeBase<TSession, TCallback>
		where TSession : NetworkSessionBase
		where TCallback : ITcpNodeCallback<TSession>
	{
		#region Protected Members

		/// <summary>
		/// Provides a method to authenticate the socket of the session to the specified SSL server.
		/// </summary>
		/// <param name="session">
		/// Represents the session that holds the socket which will be authenticated to the server.
		/// </param>
		/// <param name="hostname">
		/// Represents the hostname of the server to authenticate to.
		/// </param>
		/// <remarks>
		/// The client certificates, enabled protocols and revocation policy are obtained from the callback
		/// and then passed to the socket, which authenticates as client to the server.
		/// </remarks>
		protected void SslAuthenticate(TSession session, String hostname)
		{
			// check is filled by the callback but never passed on; only policy reaches the
			// revocation argument.
			X509CertificateCollection certs;
			Boolean check;
			SslProtocols enable;
			Boolean policy;

			this.Callback.OnSslAuthenticate(session, out certs, out enable, out check, out policy);

			session.Socket.AuthenticateAsClient(hostname, certs, enable, policy);
		}

		#endregion
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="TcpClientBase{TSession, TCallback}"/> class
		/// using the given callback, to provide the event sink.
		/// </summary>
		/// <param name="callback">
		/// Defines the event sink to implement the communication.
		/// </param>
		/// <remarks>
		/// The parameter <paramref name="callback"/> must be an implementation of <typeparamref name="TCallback"/>.
		/// <para>
		/// <code>
		/// public class ClientNode : TcpClientBase&lt;ClientSession, ClientCallback&gt;
		/// 	protected ClientNode(ClientCallback callback): base(callback)
		/// 	{
		/// 	}
		/// 	public static ClientNode CreateInstance(ClientCallback callback)
		/// 	{
		/// 		if (callback == null)
		/// 		{
		/// 			throw new ArgumentNullException("callback");
		/// 		}
		/// 		return new ClientNode(callback);
		/// 	}
		/// }
		/// </code>
		/// </para>
		/// </remarks>
		protected TcpClientBase(TCallback callback)
			: base(callback)
		{
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Provides a method to open a TCP connection with a the specified hostname and port number.
		/// </summary>
		/// <param name="hostname">
		/// The remote host to which you intend to connect.
		/// </param>
		/// <param name="port">
		/// The remote port to which you intend to connect.
		/// </param>
		/// <param name="wrapper">
		/// Defines how the use to communicate with the specified endpoint.
		/// </param>
		/// <returns>
		/// Returns an instance of the session that opens the connection.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// The the <paramref name="hostname"/> parameter is null.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The <paramref name="port"/> parameter is not between <see cref="IPEndPoint.MinPort"/> and <see cref="IPEndPoint.MaxPort"/>, inclusively.
		/// </exception>
		/// <exception cref="UnauthorizedAccessException">
		/// Permission to access a network resource was denied.
		/// </exception>
		/// <exception cref="SocketException">
		/// An error occurred when attempting to access the socket of the session.
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		/// The <see cref="DisposableBase">DisposableBase</see>-derived object has been disposed.
		/// </exception>
		/// <remarks>
		/// Events are used to notify the user about the connection and specify SSL authentication settings to use.
		/// </remarks>
		public TSession OpenSession(String hostname, Int32 port, TcpConnectionWrapper wrapper)
		{
			this.CheckDisposed();

			// The opener's culture is captured once and later applied to the completion threads,
			// so formatting there matches the opening thread.
			if (this.CultureInfo == null)
			{
				this.CultureInfo = Thread.CurrentThread.CurrentCulture;
			}

			TSession session = CreateSession();

			try
			{
				if (LoggerFactory.Logger != null)
				{
					// Logging is optional; a null logger disables it.
					LoggerFactory.Logger.WriteInformation(session as ILoggerSite, "Connecting to '{0}:{1}' using {2}", hostname, port, wrapper.ToString());
				}

				// The security callback is bound to this session before the connection exists, so
				// a later TLS handshake can reach it.
				session.Connect(new TcpSecurityCallback(session, this.Callback), hostname, port);
				// OnOpenSession runs before TLS is set up and before any I/O is posted.
				this.Callback.OnOpenSession(session);

				if (LoggerFactory.Logger != null)
				{
					LoggerFactory.Logger.WriteInformation(session as ILoggerSite, "Connected to '{0}:{1}' using {2}", hostname, port, wrapper.ToString());
				}

				// TLS is negotiated synchronously here, before RunSession posts the first I/O, so
				// no plaintext reads or writes can race the handshake.
				if (wrapper == TcpConnectionWrapper.Ssl)
				{
					SslAuthenticate(session, hostname);
				}

				// The session counts towards WaitForSessions only from here on; a failure in an
				// earlier step rethrows to the caller without entering the count.
				RunSession(session);
				return session;
			}
			catch
			{
				// Sessions are not IDisposable; Disconnect disposes the socket.
				try { session.Disconnect(); }
				catch { }
				throw;
			}
		}

		#endregion
	}
}
