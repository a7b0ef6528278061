/*
 * Hosts the application server as a component: construction checks module strong names and
 * validates a license, and Start brings services up in a fixed sequence. Start applies the
 * licensed culture, logs license details, checks the remoting channel entries of the application
 * configuration against local ports and IPv4 interfaces, configures remoting once through a nested
 * static class, sets thread pool limits, publishes an access root in maintenance mode, then
 * creates the database provider and finally a ServerInstance built from this shared state. The
 * started state is defined by the database provider being non-null, so setters guarded by
 * _EnsureNotStarted only work before that point. A deployer can tear down and recreate the server
 * instance or the database provider through the controller interface, and most entry points are
 * synchronized on the instance.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Xml;

using Dravodor.DualServiceModel;

using mdl = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Deployer;
using db = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using ts = Dravodor.JalmeZo.ApplicationServer.Time.UnhackableTimeSource;
using atc = Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using Dravodor.JalmeZo.ThreadManagement;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Dravodor.JalmeZo.ApplicationServer
{
	/// <summary>
	/// LicenseManager.Validate in _InitializeLicensing uses the provider named here, so a missing
	/// or invalid license makes every constructor throw.
	/// </summary>
	[LicenseProvider(typeof(Licensing.Provider))]
	[DesignTimeVisible(false)]
	public class Server : Component, mdl.IServerController, ICommandSupplier
	{
		// data
		private string[] _CommandLineArguments;
		/// <summary>
		/// Wrapper around the system event log; when null, the start notice goes to Trace instead.
		/// </summary>
		private EventLog _EventLog;

		/// <summary>
		/// The Started property reads this field, so its lifetime marks the started state: it is
		/// set near the end of Start and disposed in Stop.
		/// </summary>
		private db.IProvider _DatabaseProvider;
		private atc.AccessRoot _AccessRoot;

		/// <summary>
		/// Built last in Start from the fields above; while started, the deployer may destroy and
		/// rebuild it through IServerController.
		/// </summary>
		private ServerInstance _ServerInstance;
		/// <summary>
		/// These static caches are filled lazily by the synchronized static getters below and
		/// computed at most once per process.
		/// </summary>
		private static string _InstanceConfigurationPath;
		private static string _ApplicationServerFolderPath;
		private static string _ProductName;
		private static string _VersionName;
		private static string _CopyrightName;

		private Licensing.License _License;

		private IContainer components;

		/// <summary>
		/// Runs on whichever thread first touches the type, before any instance exists.
		/// </summary>
		static Server()
		{
			Localization.Controller.ApplyLocalizationToCurrentThread();
		}

		/// <summary>
		/// A damaged module or an invalid license throws from here, so no unlicensed instance can
		/// be created.
		/// </summary>
		public Server()
		{
			InitializeComponent();

			_Initialize();
		}

		/// <summary>
		/// Registering with the container first means the container's disposal later disposes this
		/// server too.
		/// </summary>
		public Server(IContainer container)
		{
			container.Add(this);

			InitializeComponent();

			_Initialize();
		}

		/// <summary>
		/// A running server is stopped before the license is released, so the server instance and
		/// provider never outlive it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(Started) Stop();
				_DestroyLicensing();

				TemplateLibrary.Disposable.TryDisposeAndClear(ref components);
			}

			base.Dispose(disposing);
		}

		private void _Initialize()
		{
			// The time source is initialized before the integrity check and license validation
			// that follow.
			ts.Initialize();

			_CheckSelfCRC();

			_InitializeLicensing();
		}

		[ DefaultValue(null), Browsable(false)]
		public string[] CommandLineArguments
		{
			get { return _CommandLineArguments; }
			set
			{
				// Only assignable before Start, because the arguments are handed to ServerInstance
				// when it is created.
				_EnsureNotStarted();
				_CommandLineArguments = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Diagnostics.EventLog EventLog
		{
			// Exposes the wrapped system log, or null when none was set; the setter wraps a new
			// value.
			get { return _EventLog == null ? null : _EventLog.UnderlyingEventLog; }
			set
			{
				_EnsureNotStarted();

				if(value == null) _EventLog = null; else _EventLog = new EventLog(value);
			}
		}

		private void _EnsureNotStarted()
		{
			if(Started) throw new InvalidOperationException(Resource.ServerStarted);
		}
		private void _EnsureStarted()
		{
			if(!Started) throw new InvalidOperationException(Resource.ServerNotStarted);
		}

		/// <summary>
		/// Synchronized on the instance, so it never observes Start or Stop halfway through.
		/// </summary>
		public bool Started
		{
			[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
			get { return _DatabaseProvider != null; }
		}

		internal db.IProvider DatabaseProvider { get { return _DatabaseProvider; } }
		internal atc.AccessRoot AccessRoot { get { return _AccessRoot; } }

		private Boolean _PortAvailable(Int32 port)
		{
			Boolean result = true;

			IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
			TcpConnectionInformation[] tcpConnections = properties.GetActiveTcpConnections();

			foreach (TcpConnectionInformation tcpi in tcpConnections)
			{
				if (tcpi.LocalEndPoint.Port == port)
				{
					result = false;
					break;
				}
			}

			IPEndPoint[] tcpListeners = properties.GetActiveTcpListeners();
			if (tcpListeners != null)
			{
				foreach (IPEndPoint ep in tcpListeners)
				{
					if (ep.Port == port)
					{
						result = false;
						break;
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Problems with remoting channels are only traced, never thrown, so Start carries on and
		/// the later remoting configuration reports real failures itself.
		/// </summary>
		private void _ValidateAppConfig()
		{
			try
			{
				String configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

				XmlDocument doc = new XmlDocument();
				// Without a resolver, loading the config cannot fetch external DTDs or entities.
				doc.XmlResolver = null;
				doc.Load(configFile);

				// get nodes channel
				String xPathCondition = "/configuration/system.runtime.remoting/application/channels/channel";

				XmlNodeList nodeList = doc.SelectNodes(xPathCondition);

				// Used as a set of local IPv4 addresses; the values are never read.
				var networkInterfaces = new System.Collections.Generic.Dictionary<String, Object>();

				// Get interfaces
				NetworkInterface[] networkInterfaceArray = NetworkInterface.GetAllNetworkInterfaces();
				if (networkInterfaceArray != null)
				{

					foreach (NetworkInterface networkInterface in networkInterfaceArray)
					{
						if (networkInterface.OperationalStatus == OperationalStatus.Up &&
							networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
						{
							IPInterfaceProperties properties = networkInterface.GetIPProperties();

							foreach (UnicastIPAddressInformation ipInfo in properties.UnicastAddresses)
							{
								if (ipInfo.Address.AddressFamily == AddressFamily.InterNetwork) // IPv4
								{
									var ip = ipInfo.Address.ToString();
									networkInterfaces[ip] = null;
								}
							}
						}
					}
				}


				

				if ((nodeList != null) && (nodeList.Count > 0))
				{
					for (Int32 i = 0; i < nodeList.Count; i++)
					{
						XmlNode node = nodeList.Item(i);
						

						// Empty, non-numeric and in-use ports each get their own message;
						// port="abc" traces PortIncorrectly, and an occupied 9000 traces
						// PortNotAvailable.
						XmlAttribute portAttribute = node.Attributes["port"];
						if (portAttribute != null)
						{
							var sPort = portAttribute.Value;
							if (string.IsNullOrWhiteSpace(sPort))
							{
								MainTraceSource.Instance.TraceError(Resource.PortIncorrectlyEmptyValue);
							}
							else
							{
								Int32 port;
								if (!Int32.TryParse(sPort, out port))
								{
									MainTraceSource.Instance.TraceError(Resource.PortIncorrectly, sPort);
								}
								else if (!_PortAvailable(port))
								{
									MainTraceSource.Instance.TraceError(Resource.PortNotAvailable, port);
								}
							}
						}

						XmlAttribute bindToAttribute = node.Attributes["bindTo"];
						if (bindToAttribute != null)
						{
							var ip = bindToAttribute.Value;
							if (!networkInterfaces.ContainsKey(ip))
							{
								MainTraceSource.Instance.TraceError(Resource.NetworkInterfaceNotFound, ip);
								continue;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while loading or querying the config, such as a missing file, is
				// traced rather than stopping Start.
				MainTraceSource.Instance.TraceError(ex.ToString());
			}
		}

		[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
		public void Start()
		{
			_EnsureNotStarted();

			// Localization is reapplied because Start may run on a thread other than the one that
			// loaded the type.
			Localization.Controller.ApplyLocalizationToCurrentThread();

			string eVersion = "Release";

			string localization = string.Empty;

			if (License.Info != null)
				License.TryGetInfoValue("Localization", out localization);

			// An unknown culture name in the license throws here and aborts Start before anything
			// is published.
			if (!string.IsNullOrWhiteSpace(localization))
			{
				var thread = Thread.CurrentThread;
				thread.CurrentUICulture = thread.CurrentCulture = new System.Globalization.CultureInfo(localization);
			}

			MainTraceSource.Instance.TraceInformation(Resource.Starting, eVersion);

			// Relative paths used later then resolve against the application base folder rather
			// than the launch folder.
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

			string owner = "<Owner not found>";
			if (License.Info != null)
				License.TryGetInfoValue("LicenseOwner", out owner);

			MainTraceSource.Instance.TraceInformation(Resource.UsingLicense, owner, License.MaxUserAccounts, License.ID);

			// validate app.config for errors
			_ValidateAppConfig();

			// Calling the empty method forces the nested static constructor, so remoting is
			// configured once per AppDomain even if Start runs again after Stop.
			StartSingleton.Activate();

			int nCurrent, nMax;
			// nCurrent holds the worker limit; the optional app setting replaces it, and a
			// non-integer value makes int.Parse throw.
			MonitoredThreadPool.GetMaxThreads(out nCurrent, out nMax);

			string sWorkersLimit = System.Configuration.ConfigurationManager.AppSettings["ThreadPool.MaxWorkerThreads"];
			if (sWorkersLimit != null)
				nCurrent = int.Parse(sWorkersLimit);
			
			MonitoredThreadPool.SetMaxThreads(nCurrent, nMax);

			// Read again so the log shows the limits actually in effect rather than the requested
			// ones.
			MonitoredThreadPool.GetMaxThreads(out nCurrent, out nMax);
			MainTraceSource.Instance.TraceInformation(Resource.ThreadsPool, nCurrent, nMax);
				

			try
			{
				// The access root is published in maintenance mode first, so clients reaching it
				// before the database is up see the starting note.
				_AccessRoot = new atc.AccessRoot();
				_AccessRoot.MaintainceModeDescription = Resource.NoteServerIsStarting;
				_AccessRoot.Publish();

				var culture = System.Threading.Thread.CurrentThread.CurrentCulture; // без этого появлялось исключение в Mono

				try
				{
					if (_EventLog != null)
					{
						try
						{ _EventLog.WriteEntry(Resource.ServiceStarted, System.Diagnostics.EventLogEntryType.Information); }
						catch(Exception exc)
						{ System.Diagnostics.Trace.WriteLine(exc); }
					}
					else
					{
						System.Diagnostics.Trace.TraceInformation(Resource.ServiceStarted);
					}
				}
				catch
				{
					// If the start notice fails, the published access root is disposed before
					// rethrowing, so none is left behind while Started stays false.
					TemplateLibrary.Disposable.DisposeAndClear(ref _AccessRoot);
					throw;
				}
			}
			catch
			{
				throw;
			}

			// After this call Started becomes true; the server instance needs both the provider
			// and the access root.
			_StartDatabaseProvider();

			_CreateServerInstance();
		}

		/// <summary>
		/// Retries creating the provider once per second until it succeeds, except that a
		/// DataBaseFaultException ends the process. The license's database type is then parsed
		/// case-insensitively and compared with the provider's reported type; a missing or
		/// unparsable value, or one whose enum value is below the provider's, also ends the
		/// process.
		/// </summary>
		private void _StartDatabaseProvider()
		{
			while (true)
			{
				try
				{
					_DatabaseProvider = new ObjectDataManagment.DatabaseProviderGlue.Manager();
				}
				catch (Exception ex)
				{
					if (ex is DatabaseProvider.DataBaseFaultException)
					{
						MainTraceSource.Instance.TraceError(ex.ToString());					
						System.Diagnostics.Process.GetCurrentProcess().Kill();
					}

					Thread.Sleep(1000);
					MainTraceSource.Instance.TraceError(ex.ToString());
					continue;
				}
				break;
			}

			try
			{
				if (string.IsNullOrEmpty(License.DatabaseType))
				{
					throw new JalmeZoException(Resource.NotSpecifiedTypeDatabase);
				}
				else
				{
					if ((DatabaseProvider.DatabaseTypeEnum)Enum.Parse(typeof(DatabaseProvider.DatabaseTypeEnum), License.DatabaseType, true) < _DatabaseProvider.Features.DatabaseType)
						throw new JalmeZoException(Resource.InvalidDatabaseType);
				}
			}
			catch (Exception exc)
			{
				MainTraceSource.Instance.TraceInformation(exc.ToString());
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
		}

		/// <summary>
		/// Teardown runs in reverse dependency order: server instance, then access root, then
		/// database provider.
		/// </summary>
		[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
		public void Stop()
		{
			System.Diagnostics.Trace.WriteLine(Resource.ServiceStopping);

			_EnsureStarted();

			// The instance can be absent when a deployer stop destroyed it and no deployer start
			// followed.
			if(_ServerInstanceExists) _DestroyServerInstance();

			TemplateLibrary.Disposable.DisposeAndClear(ref _AccessRoot);
			TemplateLibrary.Disposable.DisposeAndClear(ref _DatabaseProvider);

			// Win32Exception from the event log is ignored silently; other failures are traced so
			// Stop still completes.
			if(_EventLog != null) try
			{ _EventLog.WriteEntry(Resource.ServiceStopped, System.Diagnostics.EventLogEntryType.Information); }
			catch(System.ComponentModel.Win32Exception)
			{ }
			catch(Exception exc)
			{ System.Diagnostics.Trace.WriteLine(exc); }

			System.Diagnostics.Trace.WriteLine(Resource.ServiceStopped);
		}

		private bool _ServerInstanceExists
		{
			[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
			get { return _ServerInstance != null; }
		}

		/// <summary>
		/// Throws if an instance already exists, so the deployer must call Stop before Start.
		/// </summary>
		[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
		private void _CreateServerInstance()
		{
			if(_ServerInstanceExists) throw new InvalidOperationException();

			mdl.IServerController serverController = this;

			_ServerInstance =
				new ServerInstance(
					_CommandLineArguments,
					_EventLog,
					_License,
					DatabaseProvider,
					serverController,
					(atc.IAccessRootInternal) _AccessRoot
				);
		}

		[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
		private void _DestroyServerInstance()
		{
			if(!_ServerInstanceExists) throw new InvalidOperationException();

			TemplateLibrary.Disposable.DisposeAndClear(ref _ServerInstance);
		}

		/// <summary>
		/// Rebuilds the instance after deployment, then announces that deployment finished through
		/// the new instance's event controller.
		/// </summary>
		[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
		void mdl.IServerController.Start()
		{
			_CreateServerInstance();

			if(_ServerInstance.EventsController.NeedGenerateEvents)
			{
				DS.Events._Event @event = new DS.Events._Event();

				@event.Info.SetaSolutionDeploymentFinished(new DS.Events.Empty());

				_ServerInstance.EventsController.Send(@event);
			}
		}

		/// <summary>
		/// Requires a live instance: maintenance mode is set and the deployment-started event is
		/// sent through the old instance before it is destroyed.
		/// </summary>
		[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
		void mdl.IServerController.Stop()
		{
			_AccessRoot.MaintainceModeDescription = Resource.ServerNotRespondsImporting;

			if(_ServerInstance.EventsController.NeedGenerateEvents)
			{
				DS.Events._Event @event = new DS.Events._Event();

				@event.Info.SetaSolutionDeploymentStarted(new DS.Events.Empty());

				_ServerInstance.EventsController.Send(@event);
			}

			_DestroyServerInstance();
		}

		/// <summary>
		/// Replaces the provider in place; unlike Start, construction here is not retried.
		/// </summary>
		[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
		void mdl.IServerController.RestartDatabaseProvider()
		{
			((IDisposable) (_DatabaseProvider)).Dispose();

			_DatabaseProvider = new ObjectDataManagment.DatabaseProviderGlue.Manager();
		}

		db.IProvider mdl.IServerController.DatabaseProvider
		{
			[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
			get { return _DatabaseProvider; }
		}

		public static string InstanceConfigurationPath
		{
			[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
			get
			{
				// The folder holding the application's configuration file.
				if(_InstanceConfigurationPath == null) _InstanceConfigurationPath = Path.GetDirectoryName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

				return _InstanceConfigurationPath;
			}
		}
		public static string ApplicationServerFolderPath
		{
			[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
			get
			{
				if(_ApplicationServerFolderPath == null) _ApplicationServerFolderPath = AppDomain.CurrentDomain.BaseDirectory;

				return _ApplicationServerFolderPath;
			}
		}
		public static string ProductName
		{
			[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
			get
			{
				if(_ProductName == null) _ProductName = ((System.Reflection.AssemblyProductAttribute) typeof(Server).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false)[0]).Product;

				return _ProductName;
			}
		}
		public static string VersionName
		{
			[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
			get
			{
				if(_VersionName == null) _VersionName = typeof(Server).Assembly.GetName().Version.ToString();

				return _VersionName;
			}
		}
		public static string CopyrightName
		{
			[ System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized) ]
			get
			{
				if(_CopyrightName == null) _CopyrightName = ((System.Reflection.AssemblyCopyrightAttribute) typeof(Server).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false)[0]).Copyright;

				return _CopyrightName;
			}
		}
		internal Licensing.License License
		{
			get { return _License; }
		}

		/// <summary>
		/// Validates the strong names of the modules in the base folder; the out string is inserted
		/// into the FilesDamaged message. The error is traced and rethrown, so construction fails.
		/// </summary>
		private void _CheckSelfCRC()
		{
			try
			{
				JalmeZo.StrongNameValidator validator = new JalmeZo.StrongNameValidator();

				string mainFolder = AppDomain.CurrentDomain.BaseDirectory;

				string crs;
				if (!validator.ValidateModulesStrongName(mainFolder, false, out crs))
				{
					throw new System.ApplicationException(string.Format(Resource.FilesDamaged, crs));
				}
			}
			catch (Exception ex)
			{
				MainTraceSource.Instance.TraceError(ex.Message);
				throw ex;
			}
		}

		private void _InitializeLicensing()
		{
			try
			{
				// The cast assumes the provider named on the class returns a Licensing.License.
				_License = (Licensing.License) LicenseManager.Validate(typeof(Server), this);
			}
			catch(Exception)
			{
				throw;
			}
		}

		private void _DestroyLicensing()
		{
			// The Try variant tolerates a license that was never assigned.
			TemplateLibrary.Disposable.TryDisposeAndClear(ref _License);
		}

		public ICommand[] Commands
		{
			// A new empty array on each call: this server supplies no commands.
			get { return new ICommand[] { }; }
		}

		private void InitializeComponent()
		{
			components = new Container();
		}

		/// <summary>
		/// Its static constructor runs at most once per AppDomain, which Start relies on through
		/// Activate.
		/// </summary>
		static class StartSingleton
		{
			static StartSingleton()
			{
				AssembliesVersionInheritance.Activate();

				// корректировка кодировок wchar и char для CORBA
				omg.org.CORBA.OrbServices.GetSingleton().OverrideDefaultCharSets(
					Ch.Elca.Iiop.Services.CharSet.UTF8,
					Ch.Elca.Iiop.Services.WCharSet.UTF16
				);

				// Channels are read from the same configuration file whose channel entries
				// _ValidateAppConfig checked beforehand.
				System.Runtime.Remoting.RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
			}

			public static void Activate()
			{ }
		}
	}
}
