/*
 * Serves as the remotely published entry point for authentication: clients list the available
 * methods and request a per-attempt context by method id. The context comes either from the
 * process monitor or from a matching server algorithm in the registry. Public entries that touch
 * the algorithms or server identity are bracketed by _BeginEnsureNotInMaintainceMode and
 * _EndEnsureNotInMaintainceMode, which hold a reader lock for the whole call, so setting a
 * maintenance description waits for running calls. A non-null description rejects new calls unless
 * the current logical call context was marked to skip the check. Assigning SessionFactory opens an
 * internal administrative session and hands it to the registry, and the brute-force objects are
 * built lazily from that session, so the factory must be set before a login context is requested.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication
{
	using System.Reflection;
	using Dravodor.JalmeZo.ApplicationServer.Implementation;
	using Dravodor.TemplateLibrary;

	/// <summary>
	/// Declares to the IIOP.NET remoting layer that this object is presented as
	/// DSA.IAuthentication.
	/// </summary>
	[Ch.Elca.Iiop.Idl.SupportedInterface(typeof(DSA.IAuthentication))]
	internal class AccessRoot : Pingable, IAccessRootInternal
	{
		/// <summary>
		/// Name under which Publish registers this object with .NET remoting.
		/// </summary>
		public const string URI = "AccessRoot";

		public AccessRoot()
		{
			_AlgorithmsRegistry = new Algorithms.Registry();
		}
		/// <summary>
		/// Random per-instance key for the call-context slot that exempts a logical context from
		/// the maintenance check; because the key is private and differs per instance, only this
		/// object's Skip and Unskip methods set that slot.
		/// </summary>
		private readonly string _MaintainceModeSecret = Guid.NewGuid( ).ToString( );
		/// <summary>
		/// Normal requests take the reader side between Begin and End; the
		/// MaintainceModeDescription setter takes the writer side, so switching maintenance mode
		/// waits until in-flight requests release their reader locks. A timeout of -1 waits
		/// indefinitely.
		/// </summary>
		private readonly System.Threading.ReaderWriterLock _MaintainceModeRWLock = new System.Threading.ReaderWriterLock( );
		private Algorithms.Registry _AlgorithmsRegistry;
		/// <summary>
		/// Null means the server is not in maintenance mode; any non-null value, even an empty
		/// string, makes checked calls throw ServerIsInMaintainceMode carrying this text.
		/// </summary>
		private string _MaintainceModeDescription;

		/// <summary>
		/// Guards the one-time lazy creation inside _BruteForceProtection.
		/// </summary>
		private object _LockRoot = new object();
		private IBruteForceProtection __BruteForceProtection;
		private AccountsLockoutThreshold.ISettings _BruteForceSettings;
		private AccountsLockoutThreshold.SettingsMonitor _BruteForceSettingsMonitor;
		private bool _BruteForceProtectionLoaded;
		/// <summary>
		/// On first access builds the settings, a settings monitor fed by the administrative
		/// session's events, and the protection object, then returns the cached instance on later
		/// reads; it dereferences _AdministrativeSession, so SessionFactory must already be set.
		/// </summary>
		private IBruteForceProtection _BruteForceProtection
		{
			get
			{
				lock (_LockRoot)
				{
					if (!_BruteForceProtectionLoaded)
					{
						_BruteForceSettings = new AccountsLockoutThreshold.Settings(_AdministrativeSession.ObjectDataManager);
						_BruteForceSettingsMonitor = new AccountsLockoutThreshold.SettingsMonitor(_AdministrativeSession.EventsManager, _BruteForceSettings);
						__BruteForceProtection = new AccountsLockoutThreshold.BruteForceProtection(_AdministrativeSession.AccessControlManager.UserManagment, _BruteForceSettings);
						_BruteForceProtectionLoaded = true;
					}
					return __BruteForceProtection;
				}
			}
		}

		/// <summary>
		/// Setting a non-null value puts the server into maintenance mode and null takes it out;
		/// the writer lock makes the setter wait for calls currently inside a Begin/End pair.
		/// </summary>
		public string MaintainceModeDescription
		{
			get
			{
				this._ValidateNotDisposed();
				this._MaintainceModeRWLock.AcquireReaderLock(-1);
				try
				{
					return this._MaintainceModeDescription;
				}
				finally
				{
					this._MaintainceModeRWLock.ReleaseReaderLock( );
				}
			}
			set
			{
				this._ValidateNotDisposed();
				this._MaintainceModeRWLock.AcquireWriterLock(-1);
				try
				{
					this._MaintainceModeDescription = value;
				}
				finally
				{
					this._MaintainceModeRWLock.ReleaseWriterLock( );
				}
			}
		}

		/// <summary>
		/// After a normal return the reader lock stays held and must be released by
		/// _EndEnsureNotInMaintainceMode, so callers pair the two with try/finally; it is released
		/// here only when the check throws. The nested read of MaintainceModeDescription takes a
		/// second reader lock on the same thread, which ReaderWriterLock allows and which that
		/// getter releases itself.
		/// </summary>
		private void _BeginEnsureNotInMaintainceMode()
		{
			this._ValidateNotDisposed();
			this._MaintainceModeRWLock.AcquireReaderLock(-1);
			try
			{
				if(!this._MaintainceModeCheckSkipped)
				{
					var maintainceModeDescription = this.MaintainceModeDescription;
					if(maintainceModeDescription != null)
					{
						throw new DSA.ServerIsInMaintainceMode( ) { Description = maintainceModeDescription };
					}
				}
			}
			catch
			{
				this._MaintainceModeRWLock.ReleaseReaderLock( );
				throw;
			}
		}
		/// <summary>
		/// Releases the reader lock left held by a successful _BeginEnsureNotInMaintainceMode.
		/// </summary>
		private void _EndEnsureNotInMaintainceMode()
		{
			this._ValidateNotDisposed();
			this._MaintainceModeRWLock.ReleaseReaderLock( );
		}

		/// <summary>
		/// Exempts the current logical call context, and contexts that flow from it, from
		/// maintenance-mode rejection until Unskip clears the slot.
		/// </summary>
		public void SkipMaintainceModeCheckForCurrentLogicalContext()
		{
			this._ValidateNotDisposed();
			System.Runtime.Remoting.Messaging.CallContext.LogicalSetData(_MaintainceModeSecret, "FDMM");
		}

		private bool _MaintainceModeCheckSkipped
		{
			get
			{
				this._ValidateNotDisposed();
				// True only when the slot keyed by this instance's secret holds the marker string
				// written by SkipMaintainceModeCheckForCurrentLogicalContext.
				return (string)System.Runtime.Remoting.Messaging.CallContext.LogicalGetData(_MaintainceModeSecret) == "FDMM";
			}
		}

		public void UnskipMaintainceModeCheckForCurrentLogicalContext()
		{
			this._ValidateNotDisposed();
			// Storing null makes _MaintainceModeCheckSkipped false again for this logical context.
			System.Runtime.Remoting.Messaging.CallContext.LogicalSetData(_MaintainceModeSecret, null);
		}

		public ISessionFactoryInternal SessionFactory
		{
			get
			{
				this._ValidateNotDisposed();
				return this._SessionFactory;
			}
			// Replacing the factory tears down the old administrative session before a new one is
			// opened from the new factory; assigning the same instance does nothing, and assigning
			// null only tears down, which Dispose relies on.
			set
			{
				this._ValidateNotDisposed();
				if(object.ReferenceEquals(this._SessionFactory, value))
					return;

				if(this._SessionFactory != null)
				{
					this._ServerTeardown( );
				}
				this._SessionFactory = value;
				if(this._SessionFactory != null)
				{
					this._ServerSetup( );
				}
			}
		}
		public Monitoring.IProcessMonitorFactory ProcessMonitorFactory { get; set; }
		private ISessionFactoryInternal _SessionFactory;
		private ISession _AdministrativeSession;

		private void _ServerSetup()
		{
			this._ValidateNotDisposed();
			// Shared session: contexts reach it through Site, and the registry uses it for its
			// event subscription and module lookups.
			this._AdministrativeSession = this._SessionFactory.CreateInternalAdministrativeSession( );
			this._AlgorithmsRegistry.Session = this._AdministrativeSession;
		}
		private void _ServerTeardown()
		{
			this._ValidateNotDisposed();
			this._AlgorithmsRegistry.Session = null;
			TemplateLibrary.Disposable.TryDisposeAndClear(ref this._AdministrativeSession);
		}
		internal ISession AdministrativeSession
		{
			get
			{
				this._ValidateNotDisposed();
				return this._AdministrativeSession;
			}
		}
		/// <summary>
		/// Returning null gives the published object an unlimited remoting lifetime, so its lease
		/// never expires while it is marshaled.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
		public void Publish()
		{
			this._ValidateNotDisposed();
			System.Runtime.Remoting.RemotingServices.Marshal(this, URI);
		}
		/// <summary>
		/// Rebuilt from the registry on every read, so methods from external modules appear or
		/// disappear as those modules activate or deactivate.
		/// </summary>
		public DSA.AuthMethod[] AuthenticationMethods
		{
			get
			{
				this._BeginEnsureNotInMaintainceMode();
				try
				{
					IServerAlgorithm[] serverAlgorithms = this._AlgorithmsRegistry.ServerAlgorithms;
					DSA.AuthMethod[] authMethods = new DSA.AuthMethod[serverAlgorithms.Length];
					for(int i = 0 ; i < serverAlgorithms.Length ; i++)
					{
						authMethods[i] = serverAlgorithms[i].AuthMethod;
					}
					return authMethods;
				}
				finally
				{
					this._EndEnsureNotInMaintainceMode( );
				}
			}
		}
		public DSA.IContext GetAuthenticationContext(string id)
		{
			TraceSource.Instance.TraceInformation("GetAuthenticationContext id={0}, time:{1}", id , System.DateTime.Now);
			this._BeginEnsureNotInMaintainceMode();
			try
			{
				// The id "ProcessMonitor" is matched case-insensitively before the registry lookup
				// and gets a context checked against application settings; other ids are compared
				// case-sensitively with registered methods, and no match throws BadMethod.
				if(string.Compare(id, "ProcessMonitor", true) == 0)
					return new Algorithms.ProcessMonitor.ProcessMonitorContext(this.ProcessMonitorFactory);

				foreach(IServerAlgorithm serverAlgorithm in this._AlgorithmsRegistry.ServerAlgorithms)
				{
					if(serverAlgorithm.AuthMethod.Id == id)
					{
						// Each context gets its own Site holding the caller's address from the
						// remoting tracking context, no blocked-user table, and the lazily built
						// brute-force protection.
						Algorithms.Site site = new Algorithms.Site(this, Remoting.ClientNetworkAddressTracking.Context.Address, null, this._BruteForceProtection);
						return serverAlgorithm.CreateContext(site);
					}
				}
				throw new DSA.BadMethod();
			}
			finally
			{
				this._EndEnsureNotInMaintainceMode( );
			}
		}
		private void _ValidateNotDisposed()
		{
			if(this._Disposed)
			{
				throw new System.ObjectDisposedException(this.ToString( ));
			}
		}
		/// <summary>
		/// Disconnects from remoting first so no new remote calls arrive, then releases the
		/// session, registry and brute-force objects; a second Dispose throws
		/// ObjectDisposedException from the first check.
		/// </summary>
		public void Dispose()
		{
			this._ValidateNotDisposed();
			Remoting.Marker.Context.EnsureNotMarked( );
			System.Runtime.Remoting.RemotingServices.Disconnect(this);
			this.SessionFactory = null;
			TemplateLibrary.Disposable.TryDisposeAndClear(ref this._AlgorithmsRegistry);
			TemplateLibrary.Disposable.TryDisposeAndClear(ref this.__BruteForceProtection);
			TemplateLibrary.Disposable.TryDisposeAndClear(ref this._BruteForceSettingsMonitor);
			this._BruteForceSettings = null;
			this._Disposed = true;
		}
		private bool _Disposed;
		private System.Nullable<DS.DCEUUID> _ServerUID;
		private string _ServerName;
		private readonly object _ServerNameLockObject = new object( );

		/// <summary>
		/// Throws the maintenance exception until SetServerUID has supplied a value.
		/// </summary>
		public DS.DCEUUID ServerUID
		{
			get
			{
				this._BeginEnsureNotInMaintainceMode();
				try
				{
					lock(_ServerUIDSyncRoot)
					{
						if(!this._ServerUID.HasValue)
						{
							throw new DSA.ServerIsInMaintainceMode( ) { Description = "Server UID not initialized!" };
						}
						return this._ServerUID.Value;
					}
				}
				finally
				{
					this._EndEnsureNotInMaintainceMode( );
				}
			}
		}
		public void SetServerUID(DS.DCEUUID id)
		{
			this._ServerUID = id;
		}
		public string ServerName
		{
			get
			{
				this._BeginEnsureNotInMaintainceMode();
				try
				{
					lock (this._ServerNameLockObject)
					{
						if (this._ServerName == null)
						{
							// ServerName should be constant and never change during lifetime.
							// Server instances are determined by their configuration files' names.
							System.String useModuleLocation = Assembly.GetEntryAssembly().Location;
							useModuleLocation = System.IO.Path.GetDirectoryName(useModuleLocation);

							string instanceConfigurationPath = Server.InstanceConfigurationPath;
							// When the instance configuration directory equals the entry
							// assembly's directory, the name is empty; otherwise it is the last
							// path segment, so a configuration folder named Alpha gives Alpha.
							this._ServerName = (instanceConfigurationPath == useModuleLocation) ? string.Empty : System.IO.Path.GetFileName(instanceConfigurationPath);
						}
						return this._ServerName;
					}
				}
				finally
				{
					this._EndEnsureNotInMaintainceMode();
				}
			}
		}
		public FD.TVersion Version
		{
			get
			{
				this._BeginEnsureNotInMaintainceMode();
				try
				{
					FD.TVersion version;
					version.Name = "Highwaynus";
					System.Version assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
					// Packs major and minor versions into one number, so assembly version 4.2
					// gives 4*100+2 = 402.
					version.Number = (assemblyVersion.Major * 100) + assemblyVersion.Minor;

					return version;
				}
				finally
				{
					this._EndEnsureNotInMaintainceMode();
				}
			}
		}
		/// <summary>
		/// Opens a user session through the session factory; Site calls this once a context has
		/// authenticated.
		/// </summary>
		internal MarshalByRefObject CreateWorkingInterface(DS.OID userOID, object networkAddressOfInitiation)
		{
			return (MarshalByRefObject)this._SessionFactory.CreateSession(userOID, networkAddressOfInitiation);
		}
		private static readonly object _ServerUIDSyncRoot = new object();
	}
}
