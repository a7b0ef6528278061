namespace Dravodor.InternetMail.Protocols.TCP.Node
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Globalization;
	using System.Net.Security;
	using System.Net.Sockets;
	using System.Security.Cryptography.X509Certificates;
	using System.Threading;

	using Dravodor.TemplateLibrary;
	using Dravodor.TemplateLibrary.DisposableHelpers;

	/// <summary>
	/// Provides the base class to implement custom <see cref="NetworkSessionBase"/> instances, based on the TCP/IP protocol.
	/// </summary>
	/// <typeparam name="TSession">
	/// Represents the type that implements the custom <see cref="NetworkSessionBase"/>.
	/// </typeparam>
	/// <typeparam name="TCallback">
	/// Represents the type that implements the callback of the custom <see cref="NetworkSessionBase"/>.
	/// </typeparam>
	/// <remarks>
	/// This type is an abstract class, thus an abstract type. This class cannot be instantiated.
	/// To use it, you must derive from this class and provide at least the specified abstract methods.
	/// You must also apply your managed type to the generic parameter <typeparamref name="TSession"/>.
	/// For more information about extensibility, see the example in the remarks section.
	/// </remarks>
	public abstract class TcpNodeBase<TSession, TCallback> : DisposableBase
		where TSession : NetworkSessionBase
		where TCallback : ITcpNodeCallback<TSession>
	{
		#region Private Members

		/// <summary>
		/// Cleared to null on dispose, so every reader copies it under the instance lock and checks
		/// for null before use.
		/// </summary>
		private TCallback _Callback;

		/// <summary>
		/// Counts running sessions so WaitForSessions can block until the count returns to zero; it
		/// is null once the node is disposed.
		/// </summary>
		private ReverseSemaphore _Semaphore;

		/// <summary>
		/// Marks that RunSession incremented the semaphore for some session.
		/// It is one flag shared by all sessions of the node, not one per session.
		/// </summary>
		private volatile Boolean _SessionRunned;

		/// <summary>
		/// Holds the sessions for which RunSession incremented the semaphore, so CloseSession
		/// decrements once per such session.
		/// </summary>
		private readonly HashSet<TSession> _RunSessions = new HashSet<TSession>();

		/// <summary>
		/// Drives the I/O loop: pending outgoing bytes are sent first, and only when the send queue
		/// is empty is another receive posted. This keeps the session alternating between send and
		/// receive.
		/// </summary>
		private void ProcessIO(TSession session)
		{
			this.CheckDisposed();

			// A session without a connected socket cannot continue, so this throws to the caller
			// instead of posting I/O.
			if (session.Socket == null ||
				session.Socket.IsConnected == false)
			{
				throw new SocketException(1229);
			}

			// A closing session posts no further I/O; routing through OnException still reaches
			// CloseSession.
			if (session.IsClosing)
			{
				OnException(session, new SocketException(1236));
				return;
			}

			if (0 < session.SendSize)
			{
				Send(session);
			}
			else
			{
				Receive(session);
			}
		}
		/// <summary>
		/// Completion handler for a receive. It runs on a pool thread, so the node culture is
		/// applied before any session code runs.
		/// </summary>
		private void OnReceive(IAsyncResult asyncResult)
		{
			if (this.CultureInfo != null)
			{
				Thread.CurrentThread.CurrentCulture = this.CultureInfo;
				Thread.CurrentThread.CurrentUICulture = this.CultureInfo;
			}

			TSession session = (TSession)asyncResult.AsyncState;

			try
			{
				this.CheckDisposed();

				// The flag is cleared before EndReceive, so a Receive call made from OnReceive
				// below is not skipped as a duplicate.
				lock (session)
				{
					session.IsReceiving = false;
				}

				Int32 receivedSize = session.Socket.EndReceive(asyncResult);

				// Zero bytes means the remote peer closed its end, so the session is closed
				// instead of posting another read.
				if (receivedSize == 0)
				{
					OnException(session, new SocketException(1229));
					return;
				}

				// Received bytes are appended to the logical length of the buffer before the
				// handler parses them.
				session.ReceiveBuffer.Count += receivedSize;
				session.WriteReceiveLog();

				Int32 previousReceiveSize;

				// Calls the handler again as long as it keeps consuming bytes. The loop stops when
				// nothing was consumed, because the message is incomplete, or when the buffer is
				// empty. For example, with 120 bytes buffered, a handler that takes 50 per call
				// runs three times (120, 70, 20) and stops once 20 is left unchanged.
				do
				{
					previousReceiveSize = session.ReceiveSize;

					OnReceive(session);

					session.ShrinkReceiveBuffer();

				} while (session.ReceiveSize != previousReceiveSize && session.ReceiveSize != 0);

				ProcessIO(session);
			}
			catch (Exception ex)
			{
				try { OnException(session, ex); }
				catch (Exception e)
				{
					Trace.TraceError(e.ToString());
				}
			}
		}
		/// <summary>
		/// Completion handler for a send; it mirrors OnReceive for the send direction.
		/// </summary>
		private void OnSend(IAsyncResult asyncResult)
		{
			if (this.CultureInfo != null)
			{
				Thread.CurrentThread.CurrentCulture = this.CultureInfo;
				Thread.CurrentThread.CurrentUICulture = this.CultureInfo;
			}

			TSession session = (TSession)asyncResult.AsyncState;

			try
			{
				this.CheckDisposed();

				lock (session)
				{
					session.IsSending = false;
				}

				session.Socket.EndSend(asyncResult);

				lock (session)
				{
					// Advances the offset past the bytes just written, so ShrinkSendBuffer can
					// drop them before the handler queues more.
					session.SendOffset += session.SendSize;
				}

				Int32 previousSendSize;

				// Lets the handler queue further data until the send size stops changing or
				// reaches zero.
				do
				{
					previousSendSize = session.SendSize;

					session.ShrinkSendBuffer();
					OnSend(session);

				} while (session.SendSize != previousSendSize && session.SendSize != 0);

				ProcessIO(session);
			}
			catch (Exception ex)
			{
				try { OnException(session, ex); }
				catch (Exception e)
				{
					Trace.TraceError(e.ToString());
				}
			}
		}
		#endregion
		#region Protected Properties

		/// <summary>
		/// Gets or sets the culture applied to the threads that complete the asynchronous operations.
		/// </summary>
		protected CultureInfo CultureInfo
		{
			get;
			set;
		}

		#endregion
		#region Protected Methods

		/// <summary>
		/// Provides the operation to initialize a new instance of the custom <see cref="NetworkSessionBase"/>,
		/// its underlying socket, stream and transfer buffers.
		/// </summary>
		/// <returns>
		/// Returns the instance of the custom <see cref="NetworkSessionBase"/>.
		/// </returns>
		/// <remarks>
		/// <para>
		/// Before initializing an instance of the custom <see cref="NetworkSessionBase"/> the derived managed type can do additional operations. For example:
		/// </para>
		/// <para>
		/// <code>
		/// public class ServerNode : TcpServerNode&lt;ServerSession, ServerCallback&gt;
		/// {
		/// 	protected override ServerSession CreateSession()
		/// 	{
		/// 		ServerSession session;
		///
		/// 		if (RawStream != null)
		/// 		{
		/// 			RawStream.Close();
		/// 			RawStream = null;
		/// 		}
		/// 		if (SslStream != null)
		/// 		{
		/// 			SslStream.Close();
		/// 			SslStream = null;
		/// 		}
		///
		/// 		session = new ServerSession();
		///
		/// 		session.ReceiveBuffer = new ByteQueue();
		/// 		session.ReceiveBuffer.Capacity = 16384;
		/// 		session.SendBuffer = new ByteQueue();
		/// 		session.SendBuffer.Capacity = 16384;
		///
		/// 		RawStream = new NetworkStream(session.Socket, false);
		/// 		CurrentStream = RawStream;
		/// 		return session;
		/// 	}
		/// }
		/// </code>
		/// </para>
		/// </remarks>
		protected abstract TSession CreateSession();

		/// <summary>
		/// Provides an overridable method to implement the operation when receiving data after data has been received.
		/// </summary>
		/// <param name="session">
		/// Defines the session that received data.
		/// </param>
		/// <remarks>
		/// <para>
		/// This operation shoulde be implemented in a derived class. An example, after your class received data from remote socket peer:
		/// </para>
		/// <para>
		/// <code>
		/// public class ServerNode : TcpServerNode&lt;ServerSession, ServerCallback&gt;
		/// {
		/// 	protected override void OnReceive(ServerSession session)
		/// 	{
		/// 		session.Handler(session);
		/// 	}
		/// }
		/// </code>
		/// </para>
		/// </remarks>
		protected abstract void OnReceive(TSession session);

		/// <summary>
		/// Provides an overridable method to implement the operation when sending data after data has been sent to the socket peer.
		/// </summary>
		/// <param name="session">
		/// Defines the session that sent data.
		/// </param>
		/// <remarks>
		/// <para>
		/// This operation shoulde be implemented in a derived managed type.
		/// An example, after your class sent data to remote socket peer:
		/// </para>
		/// <para>
		/// <code>
		/// public class ServerNode : TcpServerNode&lt;ServerSession, ServerCallback&gt;
		/// {
		/// 	protected override void OnSend(ServerSession session)
		/// 	{
		/// 	}
		/// }
		/// </code>
		/// </para>
		/// </remarks>
		protected abstract void OnSend(TSession session);

		/// <summary>
		/// Provides a method when an exception has occurred.
		/// </summary>
		/// <param name="session">
		/// Represents the session that holds the socket which holds the communication with the remote socket peer.
		/// </param>
		/// <param name="exception">
		/// Represents the exception that occurred while communicating with the remote socket.
		/// </param>
		/// <remarks>
		/// This method raises the <see cref="NetworkSessionBase.Exception">Exception</see> event once per session
		/// and then closes the session.
		/// </remarks>
		protected void OnException(TSession session, Exception exception)
		{
			if (session.IsClosing == false)
			{
				session.IsClosing = true;
				session.RaiseException(exception);
			}

			CloseSession(session);
		}
		/// <summary>
		/// Provides a method to increment the reverse semaphore and process input/output with the remote socket peer.
		/// </summary>
		/// <param name="session">
		/// Defines the session that holds the socket and communicates with remote socket peer.
		/// </param>
		protected void RunSession(TSession session)
		{
			// The semaphore is read under the lock because Dispose may replace it with null
			// concurrently.
			ReverseSemaphore semaphore;

			lock (this)
			{
				semaphore = _Semaphore;
			}

			if (semaphore != null)
			{
				_SessionRunned = true;
				lock (_RunSessions)
				{
					_RunSessions.Add(session);
				}
				semaphore.Increment();
			}

			// Starts the first send or receive; later I/O is chained from the completion handlers.
			ProcessIO(session);
		}

		/// <summary>
		/// Order matters: the count is released and the callback notified before the socket is
		/// disconnected, so OnCloseSession still sees a live session object.
		/// </summary>
		private void CloseSession(TSession session)
		{
			TCallback callback = default(TCallback);
			ReverseSemaphore semaphore;

			lock (this)
			{
				callback = _Callback;
				semaphore = _Semaphore;
			}

			if (session != null)
			{
				Boolean sessionRunned;
				lock (_RunSessions)
				{
					sessionRunned = _RunSessions.Remove(session);
				}
				// Without this check, a session closed before RunSession would decrement a
				// count it never raised.
				if (semaphore != null && sessionRunned == true)
				{
					semaphore.Decrement();
				}
				if (callback != null)
				{
					callback.OnCloseSession(session);
				}
				session.Disconnect();
			}

			// The flag is reset even when session is null.
			_SessionRunned = false;
		}

		#endregion
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="TcpNodeBase{TSession, TCallback}"/> class
		/// using the given callback, to provide the event sink.
		/// </summary>
		/// <param name="callback">
		/// Defines the event sink to implement the communication.
		/// </param>
		/// <remarks>
		/// The parameter <paramref name="callback"/> must be an implementation of <typeparamref name="TCallback"/>.
		/// <para>
		/// <code>
		/// public class ServerNode : TcpServerNode&lt;ServerSession, ServerCallback&gt;
		/// 	protected ServerNode(ServerCallback callback): base(callback)
		/// 	{
		/// 	}
		/// 	public static ServerNode CreateInstance(ServerCallback callback)
		/// 	{
		/// 		if (callback == null)
		/// 		{
		/// 			throw new ArgumentNullException("callback");
		/// 		}
		/// 		return new ServerNode(callback);
		/// 	}
		/// }
		/// </code>
		/// </para>
		/// </remarks>
		protected TcpNodeBase(TCallback callback)
		{
			if (callback == null)
			{
				throw new ArgumentNullException("callback");
			}

			lock (this)
			{
				// The callback and semaphore are set under the same lock that all readers take.
				_Callback = callback;
				_Semaphore = new ReverseSemaphore();
			}
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Provides a method to make the calling thread wait until all the sockets has been removed from the session list.
		/// </summary>
		/// <remarks>
		/// This method is blocking. The calling thread is locked until all socket are disconnected,
		/// so, be careful when using this operation in the same thread of the user interface.
		/// </remarks>
		public void WaitForSessions()
		{
			ReverseSemaphore semaphore = null;

			lock (this)
			{
				semaphore = _Semaphore;
			}

			if (semaphore != null)
			{
				semaphore.WaitOne();
			}
		}

		/// <summary>
		/// Provides a method to make the calling thread wait until all the sockets has been removed from the session list.
		/// </summary>
		/// <param name="timeout">
		/// Defines the time-out in which the system will stop waiting for session to be closed.
		/// </param>
		/// <param name="exitContext">
		/// Defines the exit-context flag passed to the underlying wait operation.
		/// </param>
		/// <remarks>
		/// This method is blocking. The thread is locked until all socket are disconnected or the specified time-out elapses,
		/// so, be careful when using this operation from the same thread of the user interface.
		/// </remarks>
		public void WaitForSessions(Int32 timeout, Boolean exitContext)
		{
			ReverseSemaphore semaphore = null;

			lock (this)
			{
				semaphore = _Semaphore;
			}
			if (semaphore != null)
			{
				semaphore.WaitOne(timeout, exitContext);
			}
		}

		/// <summary>
		/// Provides a method to send specified buffer to the destination socket.
		/// </summary>
		/// <param name="session">
		/// Defines the session that holds the socket which to send data.
		/// </param>
		protected void Send(TSession session)
		{
			this.CheckDisposed();

			lock (session)
			{
				// Only one send may be pending per session; a second call while one is in flight
				// returns and relies on OnSend to pick up the new data.
				if (session.IsSending)
				{
					return;
				}

				session.WriteSendLog();
				session.IsSending = true;
				// BeginSend is posted while the session lock is held, so the flag and the pending
				// operation change together.
				session.Socket.BeginSend(session.SendBuffer.DangerousGetArray(), session.SendOffset, session.SendSize, new AsyncCallback(OnSend), session);
			}
		}

		/// <summary>
		/// Provides method to receive data from the client socket.
		/// </summary>
		/// <param name="session">
		/// Defines the session that holds the socket which to receive from.
		/// </param>
		protected void Receive(TSession session)
		{
			this.CheckDisposed();

			lock (session)
			{
				// Only one receive may be pending per session, so concurrent callers cannot post
				// overlapping reads into the same buffer.
				if (session.IsReceiving == true)
				{
					return;
				}

				session.IsReceiving = true;

				// Reads into the free tail of the buffer, from ReceiveOffset up to Capacity. For
				// example, with capacity 16384 and offset 1000, at most 15384 bytes are requested.
				session.Socket.BeginReceive(session.ReceiveBuffer.DangerousGetArray(), session.ReceiveOffset, session.ReceiveBuffer.Capacity - session.ReceiveOffset, new AsyncCallback(OnReceive), session);
			}
		}

		#endregion
		#region Protected Properties

		/// <summary>
		/// Gets the reference to the <see cref="ITcpNodeCallback{TSession}"/> object
		/// which holds the event sink for custom implementation.
		/// </summary>
		protected TCallback Callback
		{
			[DebuggerStepThrough]
			get
			{
				lock (this)
				{
					return _Callback;
				}
			}
		}

		#endregion
		#region Protected Methods

		/// <summary>
		/// Releases all resources used by this <see cref="TcpNodeBase{TSession, TCallback}"/>.
		/// </summary>
		/// <param name="disposing">
		/// Defines whether to release both managed and unmanaged resources or just unmanaged resources. <c>true</c> to release both managed and unmanaged resources;
		/// <c>false</c> releases only unmanaged resources.
		/// </param>
		/// <remarks>
		/// Call <see cref="DisposableBase.Dispose()">Dispose</see> when you are finished using the <see cref="TcpNodeBase{TSession, TCallback}"/>.
		/// The <see cref="DisposableBase.Dispose()">Dispose</see> method leaves the <see cref="TcpNodeBase{TSession, TCallback}"/> in an unusable state. After calling
		/// <see cref="DisposableBase.Dispose()">Dispose</see>, you must release all references to the <see cref="TcpNodeBase{TSession, TCallback}"/> so
		/// the memory it was occupying can be reclaimed by garbage collection.
		/// <para>
		/// For example:
		/// </para>
		/// <para>
		/// <code>
		/// public class ServerNode : TcpServerNode&lt;ServerSession, ServerCallback&gt;
		/// {
		/// 	protected override void Dispose(Boolean disposing)
		/// 	{
		/// 		if (disposing)
		/// 		{
		/// 			if (Callback != null)
		/// 			{
		/// 				Callback = null;
		/// 			}
		/// 		}
		/// 		base.Dispose(disposing);
		/// 	}
		/// }
		/// </code>
		/// </para>
		/// </remarks>
		protected override void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				lock (this)
				{
					// Clearing the callback and semaphore makes later CloseSession and
					// WaitForSessions calls skip them instead of using disposed objects.
					_Callback = default(TCallback);

					if (_Semaphore != null)
					{
						_Semaphore.Dispose();
						_Semaphore = null;
					}
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// Provides the default security callback.
		/// </summary>
		protected sealed class TcpSecurityCallback : ITcpSecurityCallback
		{
			#region Private Members

			private readonly TSession _Session;
			private readonly TCallback _Callback;

			#endregion
			#region Construction

			public TcpSecurityCallback(TSession session, TCallback callback)
			{
				_Session = session;
				_Callback = callback;
			}
			#endregion
			#region ITcpSecurityCallback Members

			/// <summary>
			/// Provides a method to validate the server SSL certificate.
			/// </summary>
			/// <param name="certificate">
			/// The certificate used to authenticate the remote party.
			/// </param>
			/// <param name="chain">
			/// The certificate chain used to authenticate the remote party.
			/// </param>
			/// <param name="sslPolicyErrors">
			/// One or more <see cref="SslPolicyErrors">Errors</see> associated with the remote certificate.
			/// </param>
			/// <returns>
			/// Returns <c>true</c> if certificate is valid; otherwise <c>false</c>.
			/// </returns>
			public Boolean OnValidateRemoteCertificate(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
			{
				// Delegates certificate validation for this session to the node callback; the
				// certificate is accepted or rejected by that callback alone.
				TCallback callback = _Callback;
				return callback.OnSslValidateCertificate(_Session, certificate, chain, sslPolicyErrors);
			}
			/// <summary>
			/// Provides a method to select the SSL certificate.
			/// </summary>
			/// <param name="targetHost">
			/// A <see cref="String"/> containing the name of the server the client is trying to connect to.
			/// </param>
			/// <param name="localCertificates">
			/// Any <see cref="X509CertificateCollection">Collection</see> of <see cref="X509Certificate"/> that can be selected.
			/// </param>
			/// <param name="remoteCertificate">
			/// The remote party must be able to validate the certificate chain.
			/// </param>
			/// <param name="acceptableIssuers">
			/// A <see cref="String"/>[] containing a list of an acceptable client issuers sorted in the order of preference.
			/// </param>
			/// <returns>
			/// Returns a <see cref="X509Certificate"/> being used for authentication.
			/// </returns>
			public X509Certificate OnSelectLocalCertificate(String targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, String[] acceptableIssuers)
			{
				TCallback callback = _Callback;
				return callback.OnSslSelectCertificate(_Session, targetHost, localCertificates, remoteCertificate, acceptableIssuers);
			}

			#endregion
		}
	}
}
