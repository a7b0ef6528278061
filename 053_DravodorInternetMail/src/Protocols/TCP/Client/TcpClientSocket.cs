namespace Dravodor.InternetMail.Protocols.TCP.Client
{
	using System;
	using System.IO;
	using System.Net.Security;
	using System.Net.Sockets;
	using System.Security.Authentication;
	using System.Security.Cryptography.X509Certificates;

	using Dravodor.InternetMail.Protocols.TCP.Node;

	/// <summary>
	/// Client-side socket that connects by hostname and can later be upgraded to TLS in place.
	/// </summary>
	public sealed class TcpClientSocket : TcpNodeSocketBase, ITcpClientSocket
	{
		#region Private Members

		private ITcpSecurityCallback _SecurityCallback;
		#endregion
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="TcpClientSocket"/> class
		/// from a specified existing <see cref="Socket"/>.
		/// </summary>
		/// <param name="socket">
		/// The socket from which to initialize this instance
		/// </param>
		public TcpClientSocket(Socket socket)
			: base(socket)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TcpClientSocket"/> class.
		/// </summary>
		public TcpClientSocket()
		{
		}

		#endregion
		#region ITcpClientSocket Members
		/// <summary>
		/// Connects to the remote socket using the specified hostname and port number.
		/// </summary>
		/// <param name="securityCallback">
		/// Defines the callback used when the connection is secured.
		/// </param>
		/// <param name="hostname">
		/// Defines the hostname to connect.
		/// </param>
		/// <param name="port">
		/// Defines the port number to connect.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="hostname"/> parameter is null
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The <paramref name="port"/> parameter is not between  <see cref="IPEndPoint.MinPort"/> and <see cref="IPEndPoint.MaxPort"/> inclusively
		/// </exception>
		/// <exception cref="UnauthorizedAccessException">
		/// Permission to access a network resource was denied
		/// </exception>
		/// <exception cref="SocketException">
		/// An error occurred when attempting to access the socket
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		/// The <see cref="DisposableBase">DisposableBase</see>-derived object has been disposed
		/// </exception>
		public void Connect(ITcpSecurityCallback securityCallback, String hostname, Int32 port)
		{
			CheckDisposed();

			// Stored now because the SSL stream is built later, in AuthenticateAsClient, and needs
			// the callback then.
			_SecurityCallback = securityCallback;

			this.Socket.Connect(hostname, port);

			// false means the stream does not own the socket, so closing the stream leaves the
			// socket to be closed in Dispose.
			RawStream = new NetworkStream(this.Socket, false);
			CurrentStream = RawStream;
		}
		/// <summary>
		/// Authenticates the specified target-host by the given client certificates, SSL protocol, and security policy.
		/// </summary>
		/// <param name="targetHost">
		/// A <see cref="String"/> representing the target to authenticate to.
		/// </param>
		/// <param name="clientCertificates">
		/// A certificate to provide authentication.
		/// </param>
		/// <param name="enabledSslProtocols">
		/// The SSL protocol to use when authenticating.
		/// </param>
		/// <param name="checkCertificateRevocation">
		/// Whether to check for certificate revocation during authentication.
		/// </param>
		/// <remarks>
		/// <para>
		/// This method wraps the raw stream into a secure stream and authenticates as client.
		/// The authentication process may require a series of message exchanges
		/// with the server.
		/// </para> <para>
		/// In cases where you need to determine if mutual authentication occurred (both client and
		/// server provided a certificate),
		/// check the value of the <see cref="IsMutuallyAuthenticated"/> property.
		/// </para> <para>
		/// In some cases, the remote server may require that the client provide a client certificate.
		/// If a client certificate is required, but one was not provided, the server
		/// disconnects the connection.
		/// </para>
		/// </remarks>
		public void AuthenticateAsClient(String targetHost, X509CertificateCollection clientCertificates, SslProtocols enabledSslProtocols, Boolean checkCertificateRevocation)
		{
			CheckDisposed();

			// Must follow Connect, since it wraps RawStream, which Connect creates.
			SslStream = new TcpNodeStream(_SecurityCallback, this.RawStream);

			SslStream.AuthenticateAsClient(targetHost, clientCertificates, enabledSslProtocols, checkCertificateRevocation);

			// The switch to the SSL stream happens only after the handshake succeeds; if it
			// throws, CurrentStream still points to the raw stream.
			CurrentStream = SslStream;
		}

		#endregion
		#region ITcpNodeSocket Members

		public Stream SocketStream
		{
			get { return this.CurrentStream; }
		}

		#endregion
	}
}
