/*
 * Builds a connected pair of loopback TCP sockets inside one process. Bytes written to StreamA can
 * be read from StreamB, and the other way round. The constructor opens a listener on a free port,
 * connects client A, and blocks until the accept callback stores client B and pulses the shared
 * monitor. It then checks that the two ends really belong to each other.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Utility
{
	internal class DataPipe : IDisposable
	{
		#region Data Members

		private TcpClient _TcpClientA;
		private TcpClient _TcpClientB;

		#endregion

		#region Init / Term

		public DataPipe()
		{
			TcpListener tcpListener = new TcpListener(IPAddress.Loopback, 0);

			tcpListener.Start();
			// The accept runs asynchronously because the connect below would otherwise have no
			// pending accept to meet.
			tcpListener.BeginAcceptTcpClient(this._TcpListenerAcceptTcpClientAsyncCallback, tcpListener);

			this._TcpClientA = new TcpClient();
			this._TcpClientA.Connect((IPEndPoint)tcpListener.Server.LocalEndPoint);
			this._TcpClientA.NoDelay = true;

			// Monitor.Wait releases the lock so the callback can take it, set _TcpClientB and
			// pulse. The loop guards against waking before B is set.
			lock (this)
			{
				while (this._TcpClientB == null)
				{
					System.Threading.Monitor.Wait(this);
				}
			}

			// The accepted socket must be the one A opened. If some other local connection reached
			// the port first, the endpoints differ, and both clients are closed before throwing.
			if (!this._TcpClientB.Client.RemoteEndPoint.Equals(this._TcpClientA.Client.LocalEndPoint)
					|| !this._TcpClientB.Client.LocalEndPoint.Equals(this._TcpClientA.Client.RemoteEndPoint))
			{
				this.Dispose();
				throw new ApplicationException(Resource.Mistiming);
			}
		}

		private void _TcpListenerAcceptTcpClientAsyncCallback(IAsyncResult ar)
		{
			TcpListener tcpListener = (TcpListener)ar.AsyncState;

			TcpClient tcpClientB = (tcpListener.EndAcceptTcpClient(ar));
			tcpClientB.NoDelay = true;
			lock (this)
			{
				this._TcpClientB = tcpClientB;
				System.Threading.Monitor.Pulse(this);
			}

			// The listener is stopped after a single accept, so no further connection can reach
			// the pipe's port.
			tcpListener.Stop();
		}

		#endregion

		#region Properties

		public Stream StreamA
		{
			get
			{
				return this._TcpClientA.GetStream();
			}
		}

		public Stream StreamB
		{
			get
			{
				return this._TcpClientB.GetStream();
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// The null checks make repeated calls harmless.
		/// </summary>
		public void Dispose()
		{
			if (this._TcpClientA != null)
			{
				this._TcpClientA.Close();
				this._TcpClientA = null;
			}

			if (this._TcpClientB != null)
			{
				this._TcpClientB.Close();
				this._TcpClientB = null;
			}
		}

		#endregion
	}
}
