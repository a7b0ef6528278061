namespace Dravodor.InternetMail.Protocols.TCP.Node
{
	using System;
	using System.Net;
	using System.Net.Security;
	using System.Net.Sockets;

	using Dravodor.TemplateLibrary;
	using Dravodor.TemplateLibrary.DisposableHelpers;

	/// <summary>
	/// Provides the base object to implement a TCP/IP socket node.
	/// </summary>
	public abstract class TcpNodeSocketBase : DisposableBase, ITcpNodeSocket
	{
		#region Private Members

		private Socket _Socket;
		#endregion
		#region Construction

		/// <summary>
		/// The default socket is IPv4-only (InterNetwork), so a hostname is connected only through
		/// an IPv4 address.
		/// </summary>
		protected TcpNodeSocketBase()
		{
			_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		}

		protected TcpNodeSocketBase(Socket socket)
		{
			_Socket = socket;
		}

		#endregion
		#region Protected Properties

		/// <summary>
		/// Gets the current socket object.
		/// </summary>
		protected Socket Socket
		{
			get { return _Socket; }
		}

		/// <summary>
		/// Gets the current raw stream object.
		/// </summary>
		protected NetworkStream RawStream
		{
			get;
			set;
		}
		/// <summary>
		/// Gets the current SSL stream object.
		/// </summary>
		protected TcpNodeStream SslStream
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the current stream object.
		/// </summary>
		protected System.IO.Stream CurrentStream
		{
			get;
			set;
		}

		#endregion
		#region ITcpNodeSocket Members
		/// <summary>
		/// Sends the specified count of bytes to begin asynchronous operation.
		/// </summary>
		/// <param name="buffer">
		/// An array of bytes to send to the remote node.
		/// </param>
		/// <param name="offset">
		/// An offset in the <paramref name="buffer"/> that points to the buffer space to read from.
		/// </param>
		/// <param name="size">
		/// The count of bytes to be sent.
		/// </param>
		/// <param name="callback">
		/// The delegate that is executed when <see cref="BeginSend">BeginSend</see> completes its asynchronous operation.
		/// </param>
		/// <param name="state">
		/// An user defined state object that contains information about the asynchronous operation.
		/// </param>
		/// <returns>
		/// Returns <see cref="IAsyncResult">IAsyncResult</see> represents the asynchronous status.
		/// </returns>
		public IAsyncResult BeginSend(Byte[] buffer, Int32 offset, Int32 size, AsyncCallback callback, Object state)
		{
			CheckDisposed();
			// All I/O goes through CurrentStream, which is the raw stream before TLS and the SSL
			// stream after it, so callers need not know which one is active.
			return this.CurrentStream.BeginWrite(buffer, offset, size, callback, state);
		}
		/// <summary>
		/// Sends the specified count of bytes.
		/// </summary>
		/// <param name="buffer">
		/// An array of bytes to send to the remote node.
		/// </param>
		/// <param name="offset">
		/// An offset in the <paramref name="buffer"/> that points to the buffer space to read from.
		/// </param>
		/// <param name="size">
		/// The count of bytes to be sent.
		/// </param>
		public void Send(Byte[] buffer, Int32 offset, Int32 size)
		{
			CheckDisposed();
			this.CurrentStream.Write(buffer, offset, size);
		}
		/// <summary>
		/// Ends the pending asynchronous send.
		/// </summary>
		/// <param name="asyncResult">
		/// Represents the asynchronous status.
		/// </param>
		public void EndSend(IAsyncResult asyncResult)
		{
			CheckDisposed();
			this.CurrentStream.EndWrite(asyncResult);
		}

		/// <summary>
		/// Gets the read(in bytes) from the buffer begin to begin asynchronous operation.
		/// </summary>
		/// <param name="buffer">
		/// An array of bytes to receive from the remote node.
		/// </param>
		/// <param name="offset">
		/// An offset in the <paramref name="buffer"/> that points to the buffer space to read into.
		/// </param>
		/// <param name="size">
		/// The count of bytes to be received.
		/// </param>
		/// <param name="callback">
		/// The delegate that is executed when <see cref="BeginReceive">BeginReceive</see> completes its asynchronous operation.
		/// </param>
		/// <param name="state">
		/// An user defined state object that contains information about the asynchronous operation.
		/// </param>
		/// <returns>
		/// Returns <see cref="IAsyncResult">IAsyncResult</see> represents the asynchronous status.
		/// </returns>
		public IAsyncResult BeginReceive(Byte[] buffer, Int32 offset, Int32 size, AsyncCallback callback, Object state)
		{
			CheckDisposed();
			return this.CurrentStream.BeginRead(buffer, offset, size, callback, state);
		}
		/// <summary>
		/// Gets the read(in bytes) from the network buffer.
		/// </summary>
		/// <param name="asyncResult">
		/// Represents the asynchronous status.
		/// </param>
		public Int32 EndReceive(IAsyncResult asyncResult)
		{
			CheckDisposed();
			return this.CurrentStream.EndRead(asyncResult);
		}

		/// <summary>
		/// Gets a value that indicates the <see cref="ITcpNodeSocket"/> has an active connection.
		/// </summary>
		/// <returns>
		/// Returns <c>true</c> if connected; otherwise <c>false</c>.
		/// </returns>
		/// <remarks>
		/// <para>
		/// To be considered connected, <see cref="IsConnected">IsConnected</see> must have
		/// previously called <see cref="ITcpClientSocket.Connect">Connect</see> or
		/// <see cref="ITcpListenerSocket.Accept">Accept</see> and the socket must still have
		/// the ability to communicate with the server system. Due to the nature of the
		/// Transmission Control Protocol, simply because the
		/// <see cref="ITcpNodeSocket">TcpNodeSocket</see>
		/// was connected during the last I/O operation doesn't mean it is still connected.
		/// </para> <para>
		/// If you need to determine the current state of the <see cref="ITcpNodeSocket">TcpNodeSocket</see>,
		/// make a call to <see cref="IsConnected">IsConnected</see>.
		/// Doing this will request the current state information from the underlying <see cref="Socket"/>.
		/// <see cref="IsConnected">IsConnected</see> will return
		/// <c>false</c> if the remote host was using a connection-oriented protocol and the socket is no
		/// longer connected
		/// </para> <para>
		/// The <see cref="IsConnected">IsConnected</see> method returns the state of the connection as of
		/// the last I/O operation unless you previously called <see cref="IsConnected">IsConnected</see>.
		/// To get the current state, after you make a call to <see cref="IsConnected">IsConnected</see>,
		/// call <see cref="IsConnected">IsConnected</see> again to update the cached state.
		/// </para>
		/// </remarks>
		public Boolean IsConnected
		{
			get
			{
				CheckDisposed();
				// Socket.Connected reflects the state as of the last I/O operation, not the live
				// link.
				return _Socket.Connected;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the data that the remote socket sends is encrypted before use.
		/// </summary>
		/// <remarks>
		/// Encryption is performed by an underlying cipher algorithm and in conjunction with the choice of
		/// message integrity algorithms. The value of the <see cref="IsEncrypted"/> property depends on the
		/// selection of the sslProtocols argument in the method described previously.
		/// </remarks>
		public Boolean IsEncrypted
		{
			get
			{
				CheckDisposed();
				// Each TLS property reports false or None until an SSL stream exists.
				return this.SslStream != null && this.SslStream.IsEncrypted;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the data that the host sends is signed.
		/// </summary>
		/// <remarks>
		/// The <see cref="IsSigned"/> property gets a <c>true</c> value if the stream is signed;
		/// otherwise, its value is <c>false</c>. This property is read-only.
		/// </remarks>
		public Boolean IsSigned
		{
			get
			{
				CheckDisposed();
				return this.SslStream != null && this.SslStream.IsSigned;
			}
		}
		/// <summary>
		/// Gets the value that indicates the validity of the stream.
		/// </summary>
		/// <remarks>
		/// The <see cref="IsAuthenticated"/> property indicates whether the stream is valid or not, by
		/// obtaining the validation status of each end of the stream (this computer and the remote host)
		/// and returning again; <c>true</c> the validation status of the stream, indicating if the
		/// stream is valid; otherwise, <c>false</c>.
		/// </remarks>
		public Boolean IsAuthenticated
		{
			get
			{
				CheckDisposed();
				return this.SslStream != null && this.SslStream.IsAuthenticated;
			}
		}
		/// <summary>
		/// Gets a value indicating whether both client and host have been authenticated.
		/// </summary>
		/// <remarks>
		/// The <see cref="IsMutuallyAuthenticated"/> property returns <c>true</c> if the stream
		/// is mutually authenticated; otherwise <c>false</c>.
		/// </remarks>
		public Boolean IsMutuallyAuthenticated
		{
			get
			{
				CheckDisposed();
				return this.SslStream != null && this.SslStream.IsMutuallyAuthenticated;
			}
		}

		/// <summary>
		/// Gets the protocol used to authenticate this connection.
		/// </summary>
		public System.Security.Authentication.SslProtocols SslProtocol
		{
			get
			{
				CheckDisposed();
				return this.SslStream != null ? this.SslStream.SslProtocol : System.Security.Authentication.SslProtocols.None;
			}
		}

		/// <summary>
		/// Gets the local endpoint.
		/// </summary>
		/// <returns>
		/// <para>
		/// Derived classes should return an <see cref="EndPoint"/> instance that is appropriate for the
		/// <see cref="ITcpNodeSocket">TcpNodeSocket</see>
		/// </para>
		/// </returns>
		public EndPoint LocalEndPoint
		{
			get
			{
				CheckDisposed();
				return _Socket.LocalEndPoint;
			}
		}

		/// <summary>
		/// Gets the remote endpoint.
		/// </summary>
		/// <returns>
		/// <para>
		/// Derived classes should return an <see cref="EndPoint"/> instance that is appropriate for the
		/// <see cref="ITcpNodeSocket">TcpNodeSocket</see>
		/// </para>
		/// </returns>
		public EndPoint RemoteEndPoint
		{
			get
			{
				CheckDisposed();
				return _Socket.RemoteEndPoint;
			}
		}

		#endregion
		#region DisposableBase Members

		protected override void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				// The streams are closed before the socket. RawStream was created without socket
				// ownership, so the socket needs its own Close.
				if (this.RawStream != null)
				{
					this.RawStream.Close();
					this.RawStream = null;
				}
				if (this.SslStream != null)
				{
					this.SslStream.Close();
					this.SslStream = null;
				}
				if (_Socket != null)
				{
					_Socket.Close();
					_Socket = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		public Int32 ReceiveTimeout
		{
			get { return this.Socket.ReceiveTimeout; }
			set { this.Socket.ReceiveTimeout = value; }
		}
		public Int32 SendTimeout
		{
			get { return this.Socket.SendTimeout; }
			set { this.Socket.SendTimeout = value; }
		}

	}
}
