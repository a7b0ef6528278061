/*
 * Runs the asynchronous read/write loop for each TCP session and tracks how many sessions are
 * open. RunSession increments the semaphore and calls ProcessIO, which posts a send if output is
 * pending and a receive otherwise. Each completion callback ends the socket call, lets the
 * subclass hook consume or produce data until the sizes stop changing, and then returns to
 * ProcessIO. Every failure goes to OnException, which raises the error once and closes the
 * session. WaitForSessions waits on the same semaphore that RunSession increments and CloseSession
 * decrements.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

using Dravodor.InternetMail.Network;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Settings;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.Collections;
using Dravodor.TemplateLibrary.DisposableHelpers;

namespace Dravodor.InternetMail.Protocols.TCP.Node
{
	public abstract class TcpNodeBase<TSession, TCallback>:
		DisposableBase
		where TSession : NetworkSessionBase
		where TCallback : ITcpNodeCallback<TSession>
	{
		#region Private Fields

		private TCallback _Callback;
		/// <summary>
		/// Set to null by Dispose, so every reader first copies it under lock(this) and then checks
		/// it for null.
		/// </summary>
		private ReverseSemaphore _Semaphore;
		/// <summary>
		/// When set, this culture is applied to each completion thread before any session code
		/// runs.
		/// </summary>
		private CultureInfo _CultureInfo;

		#endregion


		#region Protected Abstract Methods

		/// <summary>
		/// Subclasses parse the buffered input here and may queue output.
		/// </summary>
		protected abstract TSession CreateSession();

		protected abstract void OnReceive(TSession session);

		protected abstract void OnSend(TSession session);

		#endregion


		#region Protected Properteis

		/// <summary>
		/// Gets or sets the culture info.
		/// </summary>
		/// <value>The culture info.</value>
		protected CultureInfo CultureInfo
		{
			get { return _CultureInfo; }
			set { _CultureInfo = value; }
		}

		#endregion


		#region Private Methods

		/// <summary>
		/// Processes the IO.
		/// </summary>
		/// <param name="session">The session.</param>
		private void ProcessIO(TSession session)
		{
			CheckDisposed();

			// ProcessIO does not catch this. Inside the completion callbacks it reaches
			// OnException through their catch blocks, but from RunSession it goes to the caller.
			if (session.Socket == null || !session.Socket.IsConnected)
			{
				throw new SocketException(1229);
			}

			// A session that is already closing is not read or written again. OnException then
			// skips RaiseException and only closes the session.
			if (session.IsClosing)
			{
				OnException(session, new SocketException(1236));
			}
			else
			{
				// Pending output is sent before another receive is posted, so each pass starts
				// exactly one I/O operation.
				if (session.SendSize > 0)
				{
					Send(session);
				}
				else
				{
					Receive(session);
				}
			}
		}

		/// <summary>
		/// Called when Receive.
		/// </summary>
		/// <param name="asyncResult">The async result.</param>
		private void OnReceive(IAsyncResult asyncResult)
		{
			{
				// Completion callbacks run on threads the socket chooses, so the culture has to be
				// set on every call.
				if (CultureInfo != null)
				{
					Thread.CurrentThread.CurrentCulture = CultureInfo;
					Thread.CurrentThread.CurrentUICulture = CultureInfo;
				}
				// This check sits outside the try block, so a disposed node throws here without
				// passing through OnException.
				CheckDisposed();

				TSession session = (TSession)asyncResult.AsyncState;

				try
				{
					object syncRoot;

					lock (syncRoot = session)
					{
						// The flag is cleared before EndReceive so that a later ProcessIO can post
						// the next receive.
						session.IsReceiving = false;
					}

					int size = session.Socket.EndReceive(asyncResult);

					// A zero-byte read means the peer has closed the connection.
					if (size == 0)
					{
						OnException(session, new SocketException(1229));
						return;
					}

					session.ReceiveBuffer.Count += size;
					session.WriteReceiveLog();

					int i;

					// The hook runs again only while it changed ReceiveSize and some data remains.
					// For example, 100 bytes that become 60 trigger another pass, but 60 that stay
					// 60 (an incomplete line) or drop to 0 end the loop.
					while (true)
					{
						i = session.ReceiveSize;

						OnReceive(session);
						session.ShrinkReceiveBuffer();

						if (!(session.ReceiveSize != i && session.ReceiveSize != 0))
						{
							break;
						}
					}

					ProcessIO(session);
				}
				catch (Exception ex)
				{
					// A failure inside OnException is only traced, so no exception escapes onto
					// the callback thread.
					try
					{
						OnException(session, ex);
					}
					catch (Exception exception)
					{
						Trace.TraceError(exception.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Called when Send.
		/// </summary>
		/// <param name="asyncResult">The async result.</param>
		private void OnSend(IAsyncResult asyncResult)
		{
			{
				if (CultureInfo != null)
				{
					Thread.CurrentThread.CurrentCulture = CultureInfo;
					Thread.CurrentThread.CurrentUICulture = CultureInfo;
				}
				CheckDisposed();

				TSession session = (TSession)asyncResult.AsyncState;

				try
				{
					object syncRoot;

					lock (syncRoot = session)
					{
						session.IsSending = false;
					}

					session.Socket.EndSend(asyncResult);

					lock (syncRoot = session)
					{
						// Moves the offset past the whole segment that Send posted.
						session.SendOffset += session.SendSize;
					}

					int size;

					// The loop shrinks the buffer, lets the subclass add more data, and repeats
					// while SendSize changed and is not zero.
					while (true)
					{
						size = session.SendSize;

						session.ShrinkSendBuffer();

						OnSend(session);

						if (!(session.SendSize != size && session.SendSize != 0))
						{
							break;
						}
					}

					ProcessIO(session);
				}
				catch (Exception ex)
				{
					try
					{
						OnException(session, ex);
					}
					catch (Exception exception)
					{
						Trace.TraceError(exception.ToString());
					}
				}
			}
		}

		#endregion


		#region Protected Methods

		protected void Receive(TSession session)
		{
			CheckDisposed();

			// Checking the flag under the session lock allows only one outstanding receive. A
			// second call is ignored.
			lock (session)
			{
				if (!session.IsReceiving)
				{
					session.IsReceiving = true;
					// Reads into the free space between ReceiveOffset and the buffer's capacity.
					session.Socket.BeginReceive(
						session.ReceiveBuffer.DangerousGetArray(),
						session.ReceiveOffset,
						session.ReceiveBuffer.Capacity - session.ReceiveOffset,
						new AsyncCallback(OnReceive),
						session);
				}
			}
		}

		protected void Send(TSession session)
		{
			CheckDisposed();

			lock (session)
			{
				if (!session.IsSending)
				{
					session.WriteSendLog();
					session.IsSending = true;
					session.Socket.BeginSend(
						session.SendBuffer.DangerousGetArray(),
						session.SendOffset,
						session.SendSize,
						new AsyncCallback(OnSend),
						session);
				}
			}
		}

		/// <summary>
		/// The fields are copied under lock(this) because Dispose may clear them at the same time.
		/// The session is then counted down, reported to the callback and disconnected, in that
		/// order.
		/// </summary>
		private void CloseSession(TSession session)
		{
			TCallback client;
			ReverseSemaphore serverSemaphore;

			lock (this)
			{
				client = _Callback;
				serverSemaphore = _Semaphore;
			}

			if (session != null)
			{
				if (serverSemaphore != null)
				{
					serverSemaphore.Decrement();
				}

				if (client != null)
				{
					client.OnCloseSession(session);
				}

				session.Disconnect();
			}
		}

		/// <summary>
		/// The first call marks the session as closing and raises the exception. Later calls only
		/// run CloseSession.
		/// </summary>
		protected void OnException(TSession session, Exception exception)
		{
			bool isClosing = session.IsClosing;

			if (!isClosing)
			{
				session.IsClosing = true;
				session.RaiseException(exception);
			}

			CloseSession(session);
		}

		/// <summary>
		/// The session is counted before its first I/O is started.
		/// </summary>
		protected void RunSession(TSession session)
		{
			ReverseSemaphore serverSemaphore;
			lock (this)
			{
				serverSemaphore = _Semaphore;
			}
			if (serverSemaphore != null)
			{
				serverSemaphore.Increment();
			}

			ProcessIO(session);
		}

		#endregion


		/// <summary>
		/// A null callback is rejected because CloseSession and the SSL hooks report to it.
		/// </summary>
		protected TcpNodeBase(TCallback callback)
		{
			if (callback == null)
				throw new ArgumentNullException("callback");

			lock (this)
			{
				_Callback = callback;
				_Semaphore = new ReverseSemaphore();
			}
		}


		#region Public Methods

		/// <summary>
		/// Blocks on the semaphore that tracks open sessions. After Dispose this returns at once.
		/// </summary>
		public void WaitForSessions()
		{
			ReverseSemaphore serverSemaphore = null;
			lock (this)
			{
				serverSemaphore = _Semaphore;
			}
			if (serverSemaphore != null)
			{
				serverSemaphore.WaitOne();
			}
		}

		public void WaitForSessions(int timeout, bool exitContext)
		{
			ReverseSemaphore serverSemaphore = null;
			lock (this)
			{
				serverSemaphore = _Semaphore;
			}
			if (serverSemaphore != null)
			{
				serverSemaphore.WaitOne(timeout, exitContext);
			}
		}

		#endregion


		#region Properties

		protected TCallback Callback
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				lock (this)
				{
					return _Callback;
				}
			}
		}

		#endregion


		#region Overrides

		/// <summary>
		/// The callback and semaphore are cleared under the same lock that their readers use.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				lock (this)
				{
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


		#region Protected Class

		/// <summary>
		/// TcpSecurityCallback
		/// </summary>
		protected sealed class TcpSecurityCallback:
			ITcpSecurityCallback
		{
			/// <summary>
			/// Pairs the session with the callback, so that the SSL validation and selection hooks
			/// receive the session they belong to.
			/// </summary>
			private readonly TSession _Session;
			private readonly TCallback _Callback;

			#region ITcpSecurityCallback Members

			public TcpSecurityCallback(TSession session, TCallback callback)
			{
				_Session = session;
				_Callback = callback;
			}

			public bool OnValidateRemoteCertificate(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
			{
				ITcpNodeCallback<TSession> callback = _Callback;
				return callback.OnSslValidateCertificate(_Session, certificate, chain, sslPolicyErrors);
			}

			public X509Certificate OnSelectLocalCertificate(string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
			{
				ITcpNodeCallback<TSession> callback = _Callback;
				return callback.OnSslSelectCertificate(_Session, targetHost, localCertificates, remoteCertificate, acceptableIssuers);
			}

			#endregion
		}

		#endregion
	}
}
