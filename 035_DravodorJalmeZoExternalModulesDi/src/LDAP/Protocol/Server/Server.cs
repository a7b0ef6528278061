/*
 * Runs an LDAP server component. Start opens a TCP listener and starts an accept thread; each
 * accepted client is handed to a pooled thread that creates a connection from the
 * ConnectionFactory and lets it handle the client. The server object is the single monitor
 * guarding the running flag and client list: the accept thread waits on it at the client limit,
 * and finished handlers pulse it. Stop raises a stop flag, wakes waiters, stops the listener,
 * joins the accept thread and closes remaining clients. Settings supplies limits, timeout and
 * endpoint from application settings.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ThreadManagement;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server
{
	#region Server
	public class Server : System.ComponentModel.Component
	{
		#region Designer support
		private System.ComponentModel.IContainer components;

		public Server() : base()
		{
			InitializeComponent();
			this._Initialize();
		}

		public Server(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			this._Initialize();
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Copies the configured limit and endpoint; a malformed setting makes the constructor
		/// throw.
		/// </summary>
		private void _Initialize()
		{
			_MaximalClientsNumber = Settings.MaximalClientsNumber;
			_EndPoint = Settings.EndPoint;
		}
		#endregion

		#region EndPoint
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IPEndPoint EndPoint
		{
			// Synchronized on an instance member locks this, the same monitor used by lock(this)
			// elsewhere.
			[MethodImpl(MethodImplOptions.Synchronized)] get {return _EndPoint;}
			[MethodImpl(MethodImplOptions.Synchronized)] set {_EndPoint = value;}
		}
		private IPEndPoint _EndPoint;
		#endregion

		#region IDisposable override
		protected override void Dispose(bool disposing)
		{
			try
			{
				// Stop throws when the server is not running; that is ignored, so disposing a
				// stopped server works.
				this.Stop();
			}
			catch
			{}

			if (disposing)
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Running
		[Browsable(false)]
		public bool Running {get {return _Running;}}
		private void _ValidateNotRunning()
		{
			if ( _Running )
			{
				throw new InvalidOperationException("LDAP server is already running.");
			}
		}
		private void _ValidateRunning()
		{
			if ( !_Running )
			{
				throw new InvalidOperationException("LDAP server is not running.");
			}
		}
		#endregion
		#region Starting
		public void Start()
		{
			// The flag is set under the lock before the listener exists, so a concurrent second
			// Start fails with InvalidOperationException.
			lock(this)
			{
				this._ValidateNotRunning();
				this._ValidateConnectionFactoryPresence();
				_Running = true;
			}

			// Cleared before the accept thread starts; otherwise the true value left by an earlier
			// Stop would make it close the first client and exit.
			_StopPending = false;

			try
			{
				_TCPListener = new TcpListener(this._EndPoint);
				_TCPListener.Start();
			}
			catch
			{
				// If the listener cannot be created or started, the flag is reset so Start can be
				// retried, and the error is rethrown.
				lock(this)
				{
					_Running = false;
				}
				throw;
			}

			_ServerThread = new MonitoredThread(new ThreadStart(_ServerThreadProcedure), "DirectoryIntegration.LDAP.Protocol.Server");
			_ServerThread.Start();

			TraceSource.Instance.TraceInformation("Started.");
		}
		#endregion
		#region Stopping
		public void Stop()
		{
			lock(this)
			{
				// Throws InvalidOperationException if the server is not running.
				this._ValidateRunning();
				_Running = false;
			}

			// Signal for all threads: simply stopping no more allowed.
			TraceSource.Instance.TraceVerbose("Stop pending.");
			_StopPending = true;
			lock(this)
			{
				// Wakes the accept thread if it waits for a free slot, so it sees _StopPending,
				// closes the client it holds and returns.
				Monitor.PulseAll(this);
			}


			// Stopping TCP listener resulting in shutdown of server thread.
			TraceSource.Instance.TraceVerbose("Stopping main server loop...");

			// Stopping the listener makes the blocked accept fail; the accept thread swallows the
			// resulting SocketException because _StopPending is already set.
			_TCPListener.Stop();
			_ServerThread.Join();
			_ServerThread = null;

			TraceSource.Instance.TraceVerbose("Main server loop stopped.");


			// Stopping all active TCP connections resulting in shutdown of all active server handler threads.
			TraceSource.Instance.TraceVerbose("Stopping all active client connections...");

			// Each Close makes that client's handler fail and, in its finally block, remove the
			// client. A client stays at index 0, and is closed again, until its handler removes
			// it, so the loop ends only when every handler has finished its cleanup.
			while ( true )
			{
				TcpClient tcpClient;
				lock(this)
				{
					tcpClient = (_Clients.Count == 0) ? null : _Clients[0];
				}

				if ( tcpClient == null )
				{
					break;
				}

				tcpClient.Close();
			}

			TraceSource.Instance.TraceVerbose("All active client connections stopped.");

			TraceSource.Instance.TraceInformation("Stopped.");
		}
		#endregion

		#region MaximalClientsNumber
		/// <summary>
		/// 0 means no limit, because the accept loop skips the check for zero.
		/// </summary>
		[DefaultValue(Settings.DefaultMaximalClientsNumber)]
		public int MaximalClientsNumber
		{
			[MethodImpl(MethodImplOptions.Synchronized)] get {return _MaximalClientsNumber;}
			[MethodImpl(MethodImplOptions.Synchronized)] set {_MaximalClientsNumber = value;}
		}
		#endregion

		#region Server thread
		private void _ServerThreadProcedure()
		{
			try
			{
				while ( true )
				{
					// The connection is accepted before the limit is checked, so at the limit it
					// stays open but unserved while the thread waits.
					TcpClient tcpClient = _TCPListener.AcceptTcpClient();
					TraceSource.Instance.TraceVerbose("Accepted client connection from {0}.", tcpClient.Client.RemoteEndPoint);

					lock (this)
					{
						// With limit 8 and 8 clients registered, Wait releases the lock until a
						// handler pulses or Stop pulses all. The test is an if, not a loop, so
						// after one wake-up the client is added without the count being checked
						// again.
						if ( !_StopPending && _MaximalClientsNumber != 0 && _Clients.Count >= _MaximalClientsNumber )
						{
							TraceSource.Instance.TraceVerbose("Maximal client connections number ({0}) reached. Waiting until free connection appears.", _MaximalClientsNumber);
							Monitor.Wait(this);
						}
						// A client held while stopping is closed, and the accept thread ends.
						if ( _StopPending )
						{
							tcpClient.Close();
							return;
						}
						_Clients.Add(tcpClient);
					}

					// The client is registered before it is queued, so Stop can see and close it
					// even before its handler runs.
					MonitoredThreadPoolLocalized.QueueUserWorkItem(new WaitCallback(_HandleConnection), tcpClient, "DirectoryIntegration -> handle client connection");
				}
			}
			catch ( SocketException )
			{
				// During a stop this is the expected exit from the blocked accept; otherwise it
				// propagates and ends the accept thread.
				if ( !_StopPending )
				{
					throw;
				}
			}
		}
		#endregion
		#region Connection handling
		private void _HandleConnection(Object param)
		{
			TcpClient tcpClient = (TcpClient)param;
			EndPoint remoteEndPoint = null;
			try
			{
				try
				{
					// The endpoint is read only for trace text. ObjectDisposedException derives
					// from InvalidOperationException, so a client already closed by Stop is
					// covered too and the endpoint stays null.
					remoteEndPoint = tcpClient.Client.RemoteEndPoint;
				}
				catch ( InvalidOperationException )
				{}

				// Disposed whether Handle returns or throws; for a Connection subclass this
				// unbinds a still-bound session.
				using ( IConnection connection = this._CreateConnection() )
				{
					TraceSource.Instance.TraceVerbose("Connection with {0} created.", remoteEndPoint);

					try
					{
						connection.Handle(tcpClient);
					}
					finally
					{
						TraceSource.Instance.TraceVerbose("Connection with {0} closed.", remoteEndPoint);
					}
				}
			}
			catch( System.Exception e )
			{
				// Simply stopping is not an error.
				if ( !(
						_StopPending
						&& (
								( e is SocketException )
								|| ( e is System.ObjectDisposedException )
								|| ( e is System.IO.IOException )
							)
					)
				)
				{
					// Wrapped in an exception naming the remote endpoint and caught at once, so
					// the logged text holds both the outer message and the inner exception.
					try
					{
						throw new Exception(string.Format("При работе с клиентом {0} произошла ошибка.", remoteEndPoint), e);
					}
					// Catching to log.
					catch ( System.Exception ex )
					{
						TraceSource.Instance.TraceError(ex.ToString());
					}
				}
			}
			finally
			{
				// Closing and removing here keep the count accurate for the limit check, and Pulse
				// wakes the accept thread if it waits for a slot.
				tcpClient.Close();

				lock (this)
				{
					_Clients.Remove(tcpClient);
					Monitor.Pulse(this);
				}
			}
		}
		#endregion

		#region ConnectionFactory
		[DefaultValue(null)]
		public IConnectionFactory ConnectionFactory
		{
			[MethodImpl(MethodImplOptions.Synchronized)] get {return _ConnectionFactory;}
			// The factory cannot be replaced while the server is running.
			[MethodImpl(MethodImplOptions.Synchronized)] set {_ValidateNotRunning(); _ConnectionFactory = value;}
		}
		private void _ValidateConnectionFactoryPresence()
		{
			if ( this.ConnectionFactory == null )
			{
				throw new Exception("LDAP server ConnectionFactory not present. Please setup your implementation with ConnectionFactory property.");
			}
		}
		#endregion
		private IConnection _CreateConnection()
		{
			// Called on pool threads for each client, possibly at the same time, and not under the
			// lock.
			return this.ConnectionFactory.CreateConnection();
		}
		#region Private
		/// <summary>
		/// Volatile because the handler's catch block reads it without holding the lock.
		/// </summary>
		private volatile bool _StopPending;

		private bool _Running;
		private IConnectionFactory _ConnectionFactory;
		/// <summary>
		/// Guarded by the lock on this; the accept thread, handler threads and Stop all use it.
		/// </summary>
		private List<TcpClient> _Clients = new List<TcpClient>();
		private int _MaximalClientsNumber;

		private TcpListener _TCPListener;
		private MonitoredThread _ServerThread;
		#endregion
	}
	#endregion

	#region Settings
	/// <summary>
	/// Reads server and module options from the application settings. A missing key yields the
	/// default, while a present but unparsable value throws.
	/// </summary>
	internal static class Settings
	{
		#region DirectoryIntegration
		public static bool CreateAuthenticatedUsersAccountAutomatically
		{
			get
			{
				return _GetBoolean("Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.CreateAuthenticatedUsersAccountAutomatically", false);
			}
		}
		#endregion

		#region LDAP.Protocol.Server
		public const int DefaultMaximalClientsNumber = 8;
		public static int MaximalClientsNumber
		{
			get
			{
				return _GetInt32("Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server.MaximalClientsNumber", DefaultMaximalClientsNumber);
			}
		}
		public static int ConnectionTimeout
		{
			get
			{
				// In seconds; the default is 2 * 60 = 120.
				return _GetInt32("Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server.ConnectionTimeout", 2 * 60/*sec*/);
			}
		}
		public static IPEndPoint EndPoint
		{
			get
			{
				return _IPEndPointFromString(_GetString("Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server.IPEndPoint", "*:389"));
			}
		}
		/// <summary>
		/// Accepts only host:port, e.g. "*:389" gives IPAddress.Any on port 389. Other host names
		/// are resolved by DNS, and the first address returned is used. A value with no colon or
		/// with more than one, such as an IPv6 literal, throws ArgumentException; a port that is
		/// not a number throws FormatException.
		/// </summary>
		private static IPEndPoint _IPEndPointFromString(string s)
		{
			string host, port;
			string[] split = s.Split(':');
			if ( split.Length == 2 )
			{
				host = split[0];
				port = split[1];
			}
			else
			{
				throw new ArgumentException();
			}

			IPAddress ipAddress;
			if ( host == "0.0.0.0" || host == "*" )
			{
				ipAddress = IPAddress.Any;
			}
			else
			{
				ipAddress = new IPAddress(System.Net.Dns.GetHostEntry(host).AddressList[0].GetAddressBytes());
			}

			int intPort = int.Parse(port);

			return new IPEndPoint(ipAddress, intPort);
		}
		#endregion

		#region AppSettings
		/// <summary>
		/// A missing key returns the fallback; a present value that is not an integer throws
		/// FormatException.
		/// </summary>
		private static int _GetInt32(string key, int failbackValue)
		{
			string value = System.Configuration.ConfigurationManager.AppSettings[key];
			if ( value == null ) { return failbackValue; }
			return int.Parse(value);
		}

		private static bool _GetBoolean(string key, bool failbackValue)
		{
			string value = System.Configuration.ConfigurationManager.AppSettings[key];
			if ( value == null ) { return failbackValue; }
			return bool.Parse(value);
		}

		private static string _GetString(string key, string failbackValue)
		{
			string value = System.Configuration.ConfigurationManager.AppSettings[key];
			if ( value == null ) { return failbackValue; }
			return value;
		}
		#endregion
	}
	#endregion
}
