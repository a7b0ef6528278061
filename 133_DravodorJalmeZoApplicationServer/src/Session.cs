/*
 * Holds one client's session on the server. The constructor checks most of its factory arguments
 * and gives the session a fixed identifier and creation time. For non-administrative sessions it
 * also checks the server license. It then wires the advise manager, effective event sender,
 * transaction manager and object data manager together. Most other services are built lazily from
 * the injected factories, cached in fields, and many public members first call
 * EnsureLoginEventSent, which derived classes supply. Dispose releases the cached services before
 * the user connection they were built on.
 */
using System;
using System.Security.Permissions;
using AD = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.TemplateLibrary;
using Time = Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.FUIS.Localization;

namespace Dravodor.JalmeZo.ApplicationServer
{
	//--- Object of this class is existing during single client's (instance of Server) session to JALMEZO_DATUM_CORE server
	internal abstract class Session: Implementation.XInterface, ISession, Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.ControllableSession.IOriginSupplier
	{
		//--- Virtual method, will be invoked in case any method except of OriginIdent or Events is called by client
		protected abstract void EnsureLoginEventSent ();

		/// <summary>
		/// Returns the same effective sender object as EffectiveEventSender, typed as the sender
		/// interface.
		/// </summary>
		protected Dravodor.JalmeZo.ApplicationServer.Events.ISender EventsQueueManager
		{ get { return(_EffectiveEventSender); } }

		private Events.IEventsController _EventsController = null;

		internal Events.IEffectiveSender EffectiveEventSender
		{ get { return(_EffectiveEventSender); } }
		
		/// <summary>
		/// Set once in the constructor. It controls the license check at construction, the finite
		/// Remoting lease and the administrator check in WorkablingMonitoring, and it is passed to
		/// the object data manager.
		/// </summary>
		public readonly bool NonAdministrative;
		
		public Dravodor.JalmeZo.ApplicationServer.Licensing.IManager LicensingManager
		{
			get
			{
				// Double-checked creation: the unlocked test skips the lock once the manager
				// exists, and the second test inside the lock stops two racing threads from each
				// building one. The manager is built from whatever license the factory returns at
				// that moment.
				if(_LicensingManager == null)
				{
					lock(_LockRoot)
					{
						if(_LicensingManager == null)
						{
							_LicensingManager = new Dravodor.JalmeZo.ApplicationServer.Licensing.Manager(_ServerLicenseFactory.GetServerLicense());
						}
					}
				}

				return(_LicensingManager);
			}
		}

		public Dravodor.JalmeZo.ApplicationServer.UserSettings.IUserSettings UserSettings
		{
			get
			{
				// Created on first read without a lock. It is bound to the act-as user and the
				// object data manager, and both are read through properties that call
				// EnsureLoginEventSent.
				if(_UserSettings == null)
				{
					_UserSettings = new JalmeZo.ApplicationServer.UserSettings.UserSettingsManager(AccessControlManager.RoleManager.ActAsUserOID, ObjectDataManager);
				}

				return(_UserSettings);
			}
		}

		public Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.IWorkablingMonitoring WorkablingMonitoring
		{
			get
			{
				// Administrative sessions get the monitor with no check; it is whatever the
				// constructor was given, possibly null.
				if(!NonAdministrative)
				{
					return _WorkablingMonitoring;
				}
				
				// The administrator account is recognised by the connection's own user, before any
				// group lookup.
				if(Converters.OID.Equals(_UserConnection.UserOID, AD.Schema.Objects.AdministratorUserOID))
				{
					return _WorkablingMonitoring;
				}
				
				// Any other user passes only if the act-as user is in the administrators group;
				// otherwise AccessDenied is thrown instead of returning the monitor.
				if(!AccessControlManager.UserManagment.IsUserInGroup(AccessControlManager.RoleManager.ActAsUserOID, AD.Schema.Objects.AdministratorsGroupOID))
				{
					throw new AD.AccessDenied(ExternalModules.Resource.AdministratorsPermissionsNeed);
				}
				
				return _WorkablingMonitoring;
			}
		}
		
		/// <summary>
		/// Guards only the creation of _LicensingManager; the other lazily created services are
		/// built without a lock.
		/// </summary>
		private object _LockRoot = new object();
		private Dravodor.JalmeZo.ApplicationServer.Licensing.IManager _LicensingManager = null;
		private Dravodor.JalmeZo.ApplicationServer.UserSettings.IUserSettings _UserSettings = null;
		private Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.IWorkablingMonitoring _WorkablingMonitoring = null;
		
		public
		Session(ObjectDataManagment.DatabaseProviderGlue.IUserConnection userConnection, Licensing.IServerLicenseFactory serverLicenseFactory, IEventManagerFactory eventManagerFactory, IRemotingManagerFactory remotingManagerFactory, ISessionFactory sessionFactory, ServerSettings.IServerSettings serverSettings, IServerMaintainceMode serverMaintainceMode, ApplicationUpdater.IApplicationUpdaterFactory applicationUpdaterFactory, Events.IEventsController eventsController, ObjectDataManagment.Deployer.IServerController deployerServerController, ObjectDataManagment.VirtualContainers.IVirtualContainersController virtualContainersController, IExternalModulesManagerFactory externalModulesManagerFactory, IVersionsManagerFactory versionsManagerFactory, ITaskManagerFactory taskManagerFactory, IScriptingManagerFactory scriptingManagerFactory, IMessagingManagerFactory messagingManagerFactory, IObjectDataManagerFactoryInternal objectDataManagerFactory, bool nonAdministrative, object networkAddressOfInitiation, WorkablingMonitoring.IWorkablingMonitoring workablingMonitoring)
		{
			// Missing factories fail here with ArgumentNullException naming the parameter, instead
			// of on the first property read that needs them.
			_ServerLicenseFactory = serverLicenseFactory ?? throw new ArgumentNullException("serverLicenseFactory");
			_EventManagerFactory = eventManagerFactory ?? throw new ArgumentNullException("eventManagerFactory");
			_RemotingManagerFactory = remotingManagerFactory ?? throw new ArgumentNullException("remotingManagerFactory");
			_SessionFactory = sessionFactory ?? throw new ArgumentNullException("sessionFactory");
			_ServerSettings = serverSettings ?? throw new ArgumentNullException("serverSettings");
			_ServerMaintainceMode = serverMaintainceMode ?? throw new ArgumentNullException("serverMaintainceMode");
			_ApplicationUpdaterFactory = applicationUpdaterFactory ?? throw new ArgumentNullException("applicationUpdaterFactory");

			// userConnection is not null-checked, but its UserOID is read further down, so a null
			// connection ends construction with a NullReferenceException. It must be assigned
			// before the TransactionManager read below, which builds the transaction manager on
			// it.
			_UserConnection = userConnection;
			NonAdministrative = nonAdministrative;

			_ExternalModulesManagerFactory = externalModulesManagerFactory ?? throw new ArgumentNullException("externalModulesManagerFactory");
			_VersionsManagerFactory = versionsManagerFactory ?? throw new ArgumentNullException("versionsManagerFactory");
			_TaskManagerFactory = taskManagerFactory ?? throw new ArgumentNullException("taskManagerFactory");
			_ScriptingManagerFactory = scriptingManagerFactory ?? throw new ArgumentNullException("scriptingManagerFactory");
			_MessagingManagerFactory = messagingManagerFactory ?? throw new ArgumentNullException("messagingManagerFactory");

			_USID = Converters.OID.NewOID(98914568);
			_CreationTime = Time.ContinualTimeSource.GetTime();

			_NetworkAddressOfInitiation = networkAddressOfInitiation;

			// The license is checked only when one exists and the session is non-administrative; a
			// null license or an administrative session skips the check.
			Licensing.IServerLicense l = _ServerLicenseFactory.GetServerLicense();
			if(l != null && nonAdministrative)
			{
				l.CheckLicenseInvalid();
			}
			
			_EventsController = eventsController ?? throw new ArgumentNullException("eventsController");

			// The advise manager is tied to the connecting user. It is both wrapped by the
			// effective sender and passed to the object data manager, so it has to exist before
			// either.
			_AdviseManager = new Dravodor.JalmeZo.ApplicationServer.Events.Manager(userConnection.UserOID, _EventsController);
			
			_EffectiveEventSender = _EventsController.CreateEffectiveSender(_AdviseManager);

			ObjectDataManagment.AccessControl.LastModificationTimeManager2 lmtManager = new ObjectDataManagment.AccessControl.LastModificationTimeManager2();

			// Reading TransactionManager here calls EnsureLoginEventSent from inside this base
			// constructor, before any derived constructor body has run. It also creates the
			// transaction manager that the object data manager then shares.
			_ObjectDataManager = objectDataManagerFactory.GetObjectDataManager(userConnection, this, _USID, TransactionManager, nonAdministrative, _EffectiveEventSender, _AdviseManager, lmtManager);

			// Stored as given, possibly null; access checks happen only when the
			// WorkablingMonitoring property is read.
			_WorkablingMonitoring = workablingMonitoring;
		}
		
		public override Object
		InitializeLifetimeService ()
		{
			// Non-administrative sessions take the Remoting lease time, and each call (the client's
			// pings too) renews the lease to its whole length: the session controller renews the
			// objects the session holds after it (SessionDescriptor.Update). Returning null gives
			// administrative sessions an infinite lease, so they are never collected by the lease
			// manager.
			if (NonAdministrative)
			{
				// leasing disabled only for administrative session
				System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
				// Lease properties can be changed only while the lease is still in its Initial
				// state, so the renew-on-call time is set only then; a lease past that state is
				// returned unchanged.
				if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
					lease.RenewOnCallTime = lease.InitialLeaseTime;
				return lease;
			}
			    
			//--- Leasing disable mean forever
			return( null );
		}
		
		//--- Internal fields
		private ObjectDataManagment.IObjectDataManagerInternal _ObjectDataManager = null;
		private Events.Manager _AdviseManager = null;
		private Events.IEventManager _EventManagerSimple = null;
		private ExternalModules.IManagerInternal _ExternalModulesManager = null;
		private Managment.TaskManager.ReccurentTaskManager _ReccurentTaskManager = null;
		private VersionsManagement.IVersionsManagerInternal _VersionsManager = null;
		private Managment.TaskManager.ITaskManagerInternal _TaskManager = null;
		private Messaging.IMessagingManagerInternal _MessagingManager = null;
		private Localization.Manager _LocalizationManager = null;
		private Events.IEffectiveSender _EffectiveEventSender = null;
		private Remoting.IRemotingManager _RemotingManager = null;
		/// <summary>
		/// Protected so derived sessions can reach the connection; Dispose disposes it last, after
		/// the transaction and object data managers built on it.
		/// </summary>
		protected ObjectDataManagment.DatabaseProviderGlue.IUserConnection _UserConnection = null;

		public Scripting.IManager ScriptingManager
		{
			get
			{
				if(_ScriptingManager == null)
				{
					// Created on first read from the factory, without the EnsureLoginEventSent
					// call that many other properties make.
					_ScriptingManager = _ScriptingManagerFactory.GetScriptingManager();
				}

				return(_ScriptingManager);
			}
		}

		private Scripting.IScriptingManagerInternal _ScriptingManager = null;

		#region Implementation of ISession interface

		//--- Check for server features presented, supported by client (case of client version major version less than server version)
		public Features	Features
		{ get {return(default(Features));} }
		
		//--- Unique Session ID - property
		public DS.OID	USID
		{ get {return(_USID);} }
		
		private readonly DS.OID _USID;
		
		//--- USID construction time
		public DateTime
		CreationTime
		{ get {EnsureLoginEventSent(); return(_CreationTime);} }
		
		private readonly DateTime _CreationTime;
		
		//--- String, supplied by client side for identification purposes via server's "Advise" server-side object and revisionsing feature
		public string
		Origin		
		{
			// Synchronized on an instance member locks on this, the same monitor the setter takes,
			// so a read cannot interleave with the setter's check-and-store.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get {return(_ClientSideOrigin);}

			set
			{
				// Null is rejected so a null field can keep meaning that no origin has been
				// supplied yet.
				if (value == null)
				    throw new ArgumentNullException();

				lock (this) //--- Added to prevent 2 calls of this method
				{
					// The origin can be set only once; a second set throws, even with the same
					// value.
					if (_ClientSideOrigin != null)
					    throw new InvalidOperationException(Resource.URLInstallOnlyOnce);
				    	
					_ClientSideOrigin = value;
				}

				// The event is raised after the lock is released, with the stored value read back
				// through the getter.
				OnOriginSupplied(Origin);
			}
		}
		
		private string _ClientSideOrigin = null;
		
		/// <summary>
		/// Read here only by ToString, and cleared by Dispose.
		/// </summary>
		protected object _NetworkAddressOfInitiation = null;
		
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager ObjectDataManager
		{
			get
			{
				EnsureLoginEventSent();

				return(_ObjectDataManager);
			}
		}

		public AD.IManager AccessControlManager
		{
			get
			{
				EnsureLoginEventSent();

				// Returns null rather than throwing when no object data manager is held.
				if (_ObjectDataManager == null)
				    return (null);

				return (_ObjectDataManager.AccessManager);
			}
		}
		
		//--- Interface to the Events submodule of this session
		public Events.IManager EventsManager
		{
			get
			{
				EnsureLoginEventSent();

				return(_AdviseManager);
			}
		}

		public Events.IEventManager EventsManagerSimple
		{
			get
			{
				EnsureLoginEventSent();

				if(_EventManagerSimple == null)
				{
					_EventManagerSimple = _EventManagerFactory.GetEventManager();
				}

				return(_EventManagerSimple);
			}
		}
		
		//--- Interface to the ExternalModules (Scripting is another
		//--- submodule) submodule of this session
		
		public ExternalModules.IManager
		    ExternalModulesManager
		{
			get
			{
				EnsureLoginEventSent();

				if (_ExternalModulesManager == null)
				{
					// The session is cast to FD.IUserSession for the manager; the explicit cast
					// throws InvalidCastException if the concrete session does not implement it.
					_ExternalModulesManager = _ExternalModulesManagerFactory.GetExternalModulesManager((FD.IUserSession)this, _UserConnection.UserOID);
				}
			    	
				return(_ExternalModulesManager);
			}
		}
		
		//--- Interface to the TimeServices
		public Managment.TaskManager.IReccurentTaskManager
		    ReccurentTaskManager
		{
			get
			{
				EnsureLoginEventSent();

				if(_ReccurentTaskManager == null)
				{
					_ReccurentTaskManager = new Managment.TaskManager.ReccurentTaskManager();
				}
			    	
				return(_ReccurentTaskManager);

			}
		}
		
		//--- UTC Time on JALMEZO server
		public DateTime
		UTCTime
		{ get {EnsureLoginEventSent(); return(Time.ContinualTimeSource.GetTime());} }

		public IO.StreamEx CreateStream(StreamKind streamKind)
		{
			EnsureLoginEventSent();

			// Each call wraps a new stream from the temporary storage service.
			return new IO.ServerSideStreamExWrapper(Dravodor.TemplateLibrary.TemporaryStorageService.CreateStream());
		}

		public Localization.IManager LocalizationManager
		{
			get
			{
				if(_LocalizationManager == null)
				{
					_LocalizationManager = new JalmeZo.ApplicationServer.Localization.Manager();
				}

				return(_LocalizationManager);
			}
		}

		public VersionsManagement.IVersionsManager VersionsManager
		{
			get
			{
				if(_VersionsManager == null)
				{
					_VersionsManager = _VersionsManagerFactory.GetVersionsManager(this);
				}

				return(_VersionsManager);
			}
		}

		public Managment.TaskManager.ITaskManager TaskManager
		{
			get
			{
				if(_TaskManager == null)
				{
					_TaskManager = _TaskManagerFactory.GetTaskManager(this);
				}

				return(_TaskManager);
			}
		}

		public Remoting.IRemotingManager RemotingManager
		{
			get
			{
				if(_RemotingManager == null)
				{
					_RemotingManager = _RemotingManagerFactory.GetRemotingManager();
				}

				return(_RemotingManager);
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			// Teardown runs only on the disposing path; otherwise only the base class is called.
			if(disposing)
			{
                // _EventsController is set to null below, so a repeated Dispose skips the teardown
                // unless the external modules manager field is still set.
                if(_EventsController != null || _ExternalModulesManager != null)
				{
					// EnsureLoginEventSent runs before any service is released, while they all
					// still exist.
					EnsureLoginEventSent();

					// Services created from the session go first. The object data manager is
					// released before the advise and transaction managers it was constructed with.
					Disposable.TryDisposeAndClear(ref _ScriptingManager);
					Disposable.TryDisposeAndClear(ref _TaskManager);
					Disposable.TryDisposeAndClear(ref _VersionsManager);
					Disposable.TryDisposeAndClear(ref _LocalizationManager);
					Disposable.TryDisposeAndClear(ref _MessagingManager);
					Disposable.TryDisposeAndClear(ref _ObjectDataManager);
					Disposable.TryDisposeAndClear(ref _AdviseManager);
					Disposable.TryDisposeAndClear(ref _TransactionManager);
					Disposable.TryDisposeAndClear(ref _ReccurentTaskManager);

					Disposable.TryDisposeAndClear(ref _ExternalModulesManager);

					// References that are not disposed are only dropped, which also detaches every
					// OriginSupplied subscriber.
					_LicensingManager = null;
					_EventsController = null;
					_EffectiveEventSender = null;
					_EventManagerSimple = null;
					_OriginSuppliedEventHandler = null;
					_NetworkAddressOfInitiation = null;
					_RemotingManager = null;

					// The user connection goes last because the transaction manager and the object
					// data manager were built on it.
					Disposable.TryDisposeAndClear(ref _UserConnection);
				}
			}

			base.Dispose (disposing);
		}

		public override string
		ToString()
		{
			// Origin is null until the client sets it, so an empty string is substituted; the
			// network address is formatted as it is.
			return(String.Format(Resource.USID_Origin_Notice, Converters.OID.ToString(USID), Origin ?? String.Empty, _NetworkAddressOfInitiation));
		}

		#endregion

		#region Implementation of IControllableSession interface
		public event Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.ControllableSession.OriginSuppliedHandler OriginSupplied
		{
			add {_OriginSuppliedEventHandler += value;}
			remove {_OriginSuppliedEventHandler -= value;}
		}

		protected void OnOriginSupplied (string origin)
		{
			// Handlers run only if at least one is subscribed, and each receives the origin string
			// just stored.
			if(_OriginSuppliedEventHandler != null)
				_OriginSuppliedEventHandler(origin);
		}
		#endregion
		
		
		private AD.UserSessionManagment.ControllableSession.OriginSuppliedHandler _OriginSuppliedEventHandler = null;
		
		#region Transactions management

		public ITransactionManager TransactionManager
		{
			get
			{
				EnsureLoginEventSent();

				if(_TransactionManager == null)
				{
					// Built on the user connection on first read. The constructor already reads
					// this property, so the object data manager and later callers share one
					// instance.
					_TransactionManager = new TransactionsManagment.TransactionManager(_UserConnection);
				}

				return(_TransactionManager);
			}
		}

		public Messaging.IManager MessagingManager
		{
			get
			{
				EnsureLoginEventSent();

				if(_MessagingManager == null)
				{
					// The messaging manager gets this session and the same effective sender that
					// the constructor gave the object data manager.
					_MessagingManager = _MessagingManagerFactory.GetMessagingManager(this, _EffectiveEventSender);
				}
				
				return(_MessagingManager);
			}
		}

		public ISession Clone()
		{
			// The clone is a new session made by the factory for the current user, not a copy of
			// this one. If the result is not an ICloneableSession, the as-cast yields null and the
			// next line throws NullReferenceException.
			ISession result = _SessionFactory.CreateSession(AccessControlManager.CurrentUserOID, true, true);

			(result as ICloneableSession).MarkSessionAsCloned(this);

			return(result);
		}

		public void GetCurrentUserProfile(out DS.OID profileOID, out DateTime modificationTime)
		{
			// Defaults to the current server time, so the caller gets now whenever no profile or
			// no usable modification time is found.
			modificationTime = Time.ContinualTimeSource.GetTime();

			profileOID = _GetUserProfile(AccessControlManager.CurrentUserOID);

			// No profile was found, so the default time from above is returned.
			if(Converters.OID.IsEmptyOrUnspecified(profileOID))
			{
				return;
			}

			DS.ObjectProperty[] props = ObjectDataManager.GetProperties(profileOID, new DS.TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime });

			// Exactly one property of time type is required; anything else keeps the default time.
			if(props == null || props.Length != 1 || props[0].Value.Discriminator != DS.ptTime.ConstVal)
			{
				return;
			}

			// The stored value is a Windows file time in 100-nanosecond intervals, converted here
			// to a UTC DateTime.
			modificationTime = DateTime.FromFileTimeUtc(props[0].Value.GettVal());
		}

		private DS.OID _GetUserProfile(DS.OID userOID)
		{
			// The current user's own DefaultProfile attribute is tried first. It counts only if
			// exactly one OID-typed value comes back.
			DS.ObjectProperty[] props = ObjectDataManager.GetProperties(AccessControlManager.CurrentUserOID, new DS.TPropertyTag[] { JalmeZo.ApplicationServer.Profiles.Schema.User.Attributes.DefaultProfile.Tag });

			if(props != null && props.Length == 1 && props[0].Value.Discriminator == DS.ptOID.ConstVal)
			{
				return(props[0].Value.GetoidVal());
			}

			// Otherwise the global default stored on the profile dictionary object is used, under
			// the same one-OID-value rule.
			props = ObjectDataManager.GetProperties(JalmeZo.ApplicationServer.Profiles.Schema.ProfileDictionary.OID, new DS.TPropertyTag[] { JalmeZo.ApplicationServer.Profiles.Schema.ProfileDictionary.Attributes.GlobalDefaultProfile.Tag });

			if(props != null && props.Length == 1 && props[0].Value.Discriminator == DS.ptOID.ConstVal)
			{
				return(props[0].Value.GetoidVal());
			}

			// Neither source gave an OID, so Unspecified is returned for the caller to test.
			return(Converters.OID.Unspecified);
		}

		private ServerSettings.IServerSettings _ServerSettings = null;
		private IServerMaintainceMode _ServerMaintainceMode = null;
		private ApplicationUpdater.IApplicationUpdaterFactory _ApplicationUpdaterFactory = null;
		private Licensing.IServerLicenseFactory _ServerLicenseFactory = null;
		private ISessionFactory _SessionFactory = null;
		private IEventManagerFactory _EventManagerFactory = null;
		private IRemotingManagerFactory _RemotingManagerFactory = null;
		private IExternalModulesManagerFactory _ExternalModulesManagerFactory = null;
		private IVersionsManagerFactory _VersionsManagerFactory = null;
		private ITaskManagerFactory _TaskManagerFactory = null;
		private IScriptingManagerFactory _ScriptingManagerFactory = null;
		private IMessagingManagerFactory _MessagingManagerFactory = null;

		public ServerSettings.IServerSettings ServerSettings
		{
			get{return(_ServerSettings);}
		}

		public ApplicationUpdater.IApplicationUpdater ApplicationUpdater
		{
			get{
				// Throws while the server is in maintenance mode or the factory has no updater
				// yet, so callers never receive a null updater. The factory property is read again
				// for the return value.
				if (_ServerMaintainceMode.InMaintainceMode || _ApplicationUpdaterFactory.ApplicationUpdater == null)
					throw new ApplicationException (Resource.NoteServerIsStarting);
				return _ApplicationUpdaterFactory.ApplicationUpdater;
			}
		}
		#endregion
		
		private TransactionsManagment.TransactionManager _TransactionManager = null;
	}
}
