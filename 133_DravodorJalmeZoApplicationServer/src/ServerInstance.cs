/*
 * Starts the application server process: it checks the database, migrates stored data, deploys
 * schemas, brings up every server-side controller and then publishes the service on the network.
 * One ServerInstance implements the many factory interfaces that sessions, managers and
 * controllers use to get shared controllers, so most parts receive this same object under
 * different interface views. Startup runs inside the public constructor in a fixed order:
 * maintenance mode is on throughout, a single database transaction covers the server UID, events
 * and schema validation, and then an internal administrative session runs the deployers and
 * conversions. Publishing turns maintenance mode off, and Dispose unpublishes before it tears the
 * controllers down.
 */
namespace Dravodor.JalmeZo.ApplicationServer
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Reflection;
	using System.Runtime.Remoting.MetadataServices;
	using System.ComponentModel;

	using TL = Dravodor.TemplateLibrary;
	using DBP = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
	using AC = Dravodor.JalmeZo.ApplicationServer.AccessControl;
	using OT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.ObjectsCategoryCache;
	using AD = Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
	using LM = Dravodor.JalmeZo.ApplicationServer.Licensing;
	using GL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
	using MS = Dravodor.JalmeZo.ApplicationServer.Messaging;
	using SC = Dravodor.JalmeZo.ApplicationServer.Scripting;
	using UM = Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
	using SS = Dravodor.JalmeZo.ApplicationServer.ServerSettings;
	using ILA = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using EXM = Dravodor.JalmeZo.ApplicationServer.ExternalModules;
	using VCM = Dravodor.JalmeZo.ApplicationServer.VersionControl;
	using TM = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
	using ILC = Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks;
	using C = Dravodor.JalmeZo.ApplicationServer.Converters;
	using U1 = Dravodor.JalmeZo.ApplicationServer.UserSession1;
	using AT = Dravodor.JalmeZo.ApplicationServer.AsyncTrigger;
	using SCR = Dravodor.JalmeZo.ApplicationServer.SchemaValidatorStubs;
	using VM = Dravodor.JalmeZo.ApplicationServer.VersionsManagement;
	using SnS = Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring;
	using res = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
	using D2 = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
	using CSP = Dravodor.JalmeZo.ApplicationServer.CryptoProviders;
	using ASR = Dravodor.JalmeZo.ApplicationServer.Resources;
	using FS = Dravodor.JalmeZo.ApplicationServer.CategoryScript;
	using EventsC = Dravodor.JalmeZo.ApplicationServer.Events;

	using RemotingTools = Dravodor.JalmeZo.ApplicationServer.Remoting;

	internal class ServerInstance : Component,
		IDataBaseProviderFactory,
		ISessionFactory,
		ISessionFactoryInternal, 
		IServerStarted,
		IServerMaintainceMode,
		UM.IApplicationUpdaterFactory,
		LM.IServerLicenseFactory,
		Monitoring.IProcessMonitorFactory,
		IExternalModulesManagerFactory,
		IVersionsManagerFactory,
		ITaskManagerFactory,
		IScriptingManagerFactory,
		IMessagingManagerFactory,
		IObjectDataManagerFactoryInternal,
		IAccessControlManagerFactory,
		IXmlObjectDeployerFactory,
		IEventManagerFactory,
		IRemotingManagerFactory,
		IDigitalSignatureControllerFactory,
		IUserSessionsCreationNotificatorFactory,
		IServerPublishInformation,
        CSP.ICryptoProviderInternalFactory
		
	{
		#region Members
		/// <summary>
		/// Designer container, created by InitializeComponent and disposed with the other members
		/// in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Guards the lazy creation of the process monitor and the access-control assistant, so
		/// concurrent callers get one shared instance.
		/// </summary>
		private readonly object _LockRoot = new object();

		/// <summary>
		/// Database provider that every user connection and session is built on; set once in the
		/// constructor and disposed there if startup fails.
		/// </summary>
		private readonly DBP.IProvider _DatabaseProvider;
		/// <summary>
		/// Starts as true so the server is in maintenance mode for the whole of startup; only
		/// _Publish sets it to false.
		/// </summary>
		private bool _InMaintainceMode = true;
		/// <summary>
		/// Connection opened as the default user; the startup conversions, the localization
		/// controller, the access-control assistant and the crypto provider all work through it.
		/// </summary>
		private GL.IUserConnection _UserConnection;
		private AD.IAccessRootInternal _AccessRoot;
		private Localization.ILocalizationController _LocalizationController;
		private EXM.IExtModulesController _ExternalModulesManagerController;
		private ILA.Categories.ICategoriesController _ObjectDataManagmentCategoriesController;

		/// <summary>
		/// Queue timer that drives the object-to-category cache; the same cache instance is handed
		/// to the categories controller.
		/// </summary>
		private TL.Queue.IQueueTimer _ObjectCategoryCacheCleanupTimer;

		private res.IPersistentLockController _PersistentLockController;

		private ILA.VirtualContainers.IVirtualContainersController _VirtualContainersController;
		private ILA.Deployer.IServerController _ServerController;
		private LM.IServerLicense _ServerLicense;
		private LM.License _License;
		/// <summary>
		/// Created after the license guard during startup and disposed with the other controllers.
		/// </summary>
		private ILA.ObjectUnlockerManager _ObjectUnlockerManager;

		private TM.Controller _TaskManager;
		private AT.Controller _AsyncTriggerController;
		private VM.Controller _VersionsManagementController;
		private SC.ServerSide.Controller _ScriptingController;
		private ILA.FullDataSearch.Controller _ObjectDataManagmentFullDataSearchController;
		private MS.Controller _MessagingController;
		private CSP.ICryptoProviderInternal _InternalCryptoProvider;
		/// <summary>
		/// Monitoring manager created before the main try block, so it is passed to every session
		/// even though its controller is created near the end of startup.
		/// </summary>
		private SnS.IWorkablingMonitoring _WorkablingMonitoring;
		private SnS.Controller _WorkablingMonitoringController;

		private D2.IDigitalSignatureController _DigitalSignatureController;

		private ILA.AccessControl.Extensions.ExtensionsManager _AccessControlExtensionsManager;
		private AccessControl.UserSessionManagment.Controller _UserSessionManagmentController;

		/// <summary>
		/// Network advertiser created by _Publish; stays null if publishing throws, and _Unpublish
		/// disposes and clears it.
		/// </summary>
		private Dravodor.ServiceAdvertising.Publisher _ServicePublisher;
		/// <summary>
		/// Cache for ServiceProperties: null until the first read, after which the computed value
		/// is reused for the life of the instance.
		/// </summary>
		private ServiceAdvertising.ServiceProperties? _ServiceProperties;

		/// <summary>
		/// Gives internal code the events controller; it is null until startup creates it inside
		/// the first transaction.
		/// </summary>
		internal EventsC.Controller EventsController
		{
			get { return _EventsController; }
		}

		/// <summary>
		/// Events controller created inside the startup transaction; _CreateSession throws while it
		/// is still null, so no session can exist before it.
		/// </summary>
		private EventsC.Controller _EventsController;

		/// <summary>
		/// Server identity, read from the database or migrated from a file by _GetServerUID.
		/// </summary>
		private DS.DCEUUID _ServerUID;
		/// <summary>
		/// Set by _GetServerUID when the UID was not in the database, so _SaveServerUID writes it
		/// in the same transaction.
		/// </summary>
		private bool _CreateServerUID = false;

		/// <summary>
		/// Created on first read of ProcessMonitor, under _LockRoot.
		/// </summary>
		private Monitoring.IProcessMonitor _ProcessMonitor;

		/// <summary>
		/// Created on the first GetEventManager call, over an internal administrative session that
		/// stays with it.
		/// </summary>
		private EventsC.EventManager _EventManagerSimple;

		#region Versions updater callbacks
		/// <summary>
		/// Data updaters that _PerformConvertations runs one after another, in the order of this
		/// array, each through its own VersionUpdater.
		/// </summary>
		private readonly VCM.IVersionUpdaterCallback[] _VersionUpdaterCallbacks = new VCM.IVersionUpdaterCallback[]
		{
			new VersionUpdaterCallbacks.UsersNGroupsDictionaryVersionUpdater(),
			new VersionUpdaterCallbacks.CategoriesStorageVersionUpdater(),
			new VersionUpdaterCallbacks.AuxilaryRootVersionUpdater(),
			new VersionUpdaterCallbacks.AddressbooksRootVersionUpdater(),
			new VersionUpdaterCallbacks.PublicContactsUpdater()
		};
		#endregion
        #endregion

		/// <summary>
		/// Runs once per process, before any instance exists, to fix the administrator OID used for
		/// administrative sessions and to turn off boxed-in-any mapping in the IIOP mapping
		/// configuration, a process-wide setting.
		/// </summary>
		static ServerInstance()
		{
			_AdministrativeUser = AC.Schema.Objects.AdministratorUserOID;

			Ch.Elca.Iiop.Idl.MappingConfiguration.Instance.UseBoxedInAny = false;
		}

		/// <summary>
		/// Designer-only constructor: it builds the component container and nothing else, so an
		/// instance made this way has no controllers.
		/// </summary>
		private ServerInstance()
        {
            InitializeComponent();
        }
		
		/// <summary>
		/// Read through the IServerMaintainceMode view by sessions and managers; the constructor
		/// keeps it true until _Publish clears it.
		/// </summary>
		public bool InMaintainceMode
		{
			get { return _InMaintainceMode; }
			set { _InMaintainceMode = value; }
		}

		/// <summary>
		/// Throws until the constructor has created the provider, which happens after the startup
		/// transaction has been committed.
		/// </summary>
		public CSP.ICryptoProviderInternal GetCryptoProviderInternal()
		{
			if (_InternalCryptoProvider == null) throw new ApplicationException("Unexpected: _InternalCryptoProvider == null");
			return _InternalCryptoProvider;
		}

		/// <summary>
		/// Throws until the digital signature controller exists; the constructor creates it near
		/// the end of startup, after the deployers have run.
		/// </summary>
		public ILA.DigitalSignature.IDigitalSignatureController GetDigitalSignatureController()
		{
			if(_DigitalSignatureController == null) throw new InvalidOperationException("_DigitalSignatureController == null");
			return _DigitalSignatureController;
		}

		#region Constructors
		/// <summary>
		/// Does the whole startup. Arguments are checked first, then settings and monitoring are
		/// set up, then a single transaction checks the database, migrates the server UID, starts
		/// events, persistent locks, virtual containers and categories, and validates the schema.
		/// An administrative session then runs the deployers and conversions. After that the
		/// remaining controllers start and the instance is published. Any exception, and a license
		/// terms violation in particular, is traced, the provider is disposed and the process exits
		/// with code 1, so the constructor never returns a half-started instance.
		/// </summary>
		public ServerInstance
			(
				string[] arguments, 
				DualServiceModel.EventLog eventLog,
				
				LM.License license,
				DBP.IProvider provider,
				ILA.Deployer.IServerController serverController,
				AD.IAccessRootInternal accessRoot
			)
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();

			// These checks run before the try block, so a null argument raises
			// ArgumentNullException to the caller instead of ending the process.
			if(license == null) throw new ArgumentNullException("license");
			if(serverController == null) throw new ArgumentNullException("serverController");
			if(accessRoot == null) throw new ArgumentNullException("accessRoot");
			if(provider == null) throw new ArgumentNullException("provider");

			_License = license;
			_ServerController = serverController;
			_AccessRoot = accessRoot;
			_DatabaseProvider = provider;
			// File stream settings read through the provider; ServerSettings uses them.
			var _FileStreamSettings = new ServerSettings.FileStreamSettings(provider);

			ISessionFactory sessionFactory = this;
			ServerSettings = new SS.ServerSettings(this, _FileStreamSettings);

			// Lets the startup code on this logical context reach data while the server is in
			// maintenance mode; the finally block at the end of startup removes the exemption.
			_AccessRoot.SkipMaintainceModeCheckForCurrentLogicalContext();

			var serverStartupSettings = new SnS.SettingsLoader(this);
			var emailSender = new SnS.EmailSender();
			var queueFileStorage = new SnS.QueueFileStorage(serverStartupSettings);
			// The emergency queue is built now but only started at the very end of startup, after
			// every controller is in place.
			var emergencyQueue = new SnS.Queue(this, serverStartupSettings, emailSender, queueFileStorage);
			_WorkablingMonitoring = new SnS.WorkablingMonitoringManager(this, serverStartupSettings, emergencyQueue, emailSender, queueFileStorage);

			try
			{
				InMaintainceMode = true;

				try
				{
					_UserConnection = new GL.UserConnection(provider, ILA.UserPropertyTag.DefaultUserOID);

					_LocalizationController = new Localization.Controller(_UserConnection, license);

					var back = new OT.ObjectToCategoryCache();
					// The same cache instance feeds both the cleanup timer and the categories
					// controller, so entries the controller adds are the ones the timer processes.
					_ObjectCategoryCacheCleanupTimer = 
						new TL.Queue.QueueTimer((TL.Queue.IQueueProcessing) back, 14400, 600, null);

					_ObjectDataManagmentCategoriesController = new ILA.Categories.CategoriesController(this, back);

					// ACL format conversion runs before the startup transaction, through its own
					// transactions on _UserConnection.
					_ConvertAccessRights();

					ILA.VirtualContainers.Manager.ConvertFilterSources(_UserConnection);

					bool isEmptyDataBase;
					using(var locker = new GL.TransactionLocker(_UserConnection))
					{
						// A count of zero objects in the containers marks a fresh database; the
						// license guard gets this flag later.
						isEmptyDataBase = locker.Connection.GetObjectsInContainersCount(null, default(DS.TableRestriction)) == 0;
						// The UID must be on the access root before the events controller starts,
						// because Start reads it from there.
						_AccessRoot.SetServerUID(_GetServerUID(locker));
						// The maintenance check is turned back on only while the events controller
						// is created, and the finally restores the exemption so the rest of
						// startup still runs in maintenance mode.
						_AccessRoot.UnskipMaintainceModeCheckForCurrentLogicalContext();
						try
						{
							_EventsController = new EventsC.Controller();
						}
						finally
						{
							_AccessRoot.SkipMaintainceModeCheckForCurrentLogicalContext();
						}
						// This one last-modification-time manager goes to the persistent lock
						// controller; GetAccessManager builds a fresh one for each call.
						var lastModificationTimeManager = new ILA.AccessControl.LastModificationTimeManager2();
						_EventsController.Start(((FD.IAccessRoot) _AccessRoot).ServerUID);
						_PersistentLockController = new res.Controller(_UserConnection, _EventsController, lastModificationTimeManager);

						_VirtualContainersController = 
							new ILA.VirtualContainers.VirtualContainersController();

						// Virtual containers and categories are initialized before schema
						// validation, which is given this instance as its access-control and
						// object-data factories.
						_VirtualContainersController.Initialize(this, _UserConnection);
						_ObjectDataManagmentCategoriesController.Initialize();
						_ExternalModulesManagerController = new EXM.Controller();

						IAccessControlManagerFactory accessControlManagerFactory = this;
						IObjectDataManagerFactoryInternal objectDataManagerFactory = this;

						SchemaValidatorMain.Validate(provider, _EventsController, _UserConnection, _LocalizationController, accessControlManagerFactory, objectDataManagerFactory);

						// Writes the migrated server UID (if any) inside the same transaction, so
						// the commit persists it together with the validated schema.
						_SaveServerUID(locker);
						locker.CommitTransaction();
					}

					// create wrappers instances
					_InternalCryptoProvider = new CSP.InternalCryptoProvider(_UserConnection);

					// Session management and the license guard are created only after the startup
					// transaction has been committed.
					_UserSessionManagmentController = new AccessControl.UserSessionManagment.Controller(this, license);
					RemoveSessionsAfterUserModification = new AccessControl.UserSessionManagment.RemoveSessionsAfterModification(_UserSessionManagmentController);

					// From here on the access root creates sessions and gets the process monitor
					// through this instance.
					_AccessRoot.SessionFactory = this;
					_AccessRoot.ProcessMonitorFactory = this;

					_ObjectDataManagmentFullDataSearchController = new ILA.FullDataSearch.Controller(this, provider);
					// The license guard is given the empty-database flag computed in the
					// transaction above.
					_ServerLicense = new LM.TrialModeLicenseTermsGuard(license, this, isEmptyDataBase, _UserConnection);
					_ObjectUnlockerManager = new ILA.ObjectUnlockerManager(this);
					_ScriptingController = new SC.ServerSide.Controller(this);

					// Every deployer and conversion below runs through this one internal
					// administrative session, which is disposed once the license guard has been
					// told the server started.
					using(ISession sessionOnStart = CreateInternalAdministrativeSession())
					{
						ILA.IXmlObjectDeployer deployer = sessionOnStart.ObjectDataManager.XmlObjectDeployer;
						ILA.IObjectDataManager objectDataManager = sessionOnStart.ObjectDataManager;
						var digitalSignatureDeployer = new D2.Deployer(deployer, objectDataManager);
						digitalSignatureDeployer.Deploy();

						IServerStarted srv = this;
						// The category object definitions and their localized texts come from
						// embedded resources of this assembly and are imported through the
						// session's XML deployer.
						using(var stream = new IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Objects.xml")))
						using (var rsrc = new ASR.ResourceManager("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Objects", Assembly.GetExecutingAssembly()))
						{
							deployer.LocalizableImport(stream, rsrc, true);
						}

						// When the password policy object exists but its TermOfActionOfPasswords
						// property is absent, the property is written with the value 30; an
						// existing value is left as it is.
						if(objectDataManager.GetExistance(AC.Schema.PasswordPolicy.Objects.PasswordPolicy.OID))
						{
							DS.ObjectProperty[] properties = objectDataManager.GetProperties(AC.Schema.PasswordPolicy.Objects.PasswordPolicy.OID, new DS.TPropertyTag[]{AC.Schema.PasswordPolicy.Attributes.TermOfActionOfPasswords.Tag});
							// A returned tag that differs from the requested one is taken to mean
							// the property is absent.
							if(properties == null || !DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, AC.Schema.PasswordPolicy.Attributes.TermOfActionOfPasswords.Tag))
							{
								objectDataManager.SetProperties(AC.Schema.PasswordPolicy.Objects.PasswordPolicy.OID, new DS.ObjectProperty[]
																								 {
																									 Converters.Properties.ObjectPropertyBuilder.Create(30,  AC.Schema.PasswordPolicy.Attributes.TermOfActionOfPasswords.Tag)
																								 
																								 });

							}
						}

						// The remoting controller is created here, so GetRemotingManager returns
						// null until this point.
						_RemotingController = new RemotingTools.Controller();
						_RemotingController.Initialize(this);


						var newViewsDeployer = new ILA.Views.Schema.Deployer(sessionOnStart);
						newViewsDeployer.Deploy();

	                    var convertAddressbookDeployer = new MS.AddressBook.Deployer(sessionOnStart);
	                    convertAddressbookDeployer.Deploy();

						var convertTaskDeployer = new MS.Schema.Tasks.Deployer(sessionOnStart);
						convertTaskDeployer.Deploy();

						var convertTaskDeployer2 = new Tasks.Deployer(sessionOnStart);
						convertTaskDeployer2.Deploy();

						var convertServerParametersDeployer = new SS.Schema.Deployer(sessionOnStart);
						convertServerParametersDeployer.Deploy();

						// The messaging controller gets the shared access-control extensions
						// manager, which is created on first access.
						_MessagingController = new MS.Controller(sessionFactory, srv, this.AccessControlExtensionsManager);
						_MessagingController.Initialize();

						_MessagingController.LoadViews();

						// Version updaters run after the schema deployers above and before the
						// named properties are created.
						_PerformConvertations(sessionOnStart);

						// The contacts' e-mail address named properties (003's EmailAddressNamedPropertiesHelper, which a
						// mail's address editors read) are made here by the administrator, as the conversion above makes
						// its own: a user may not add attributes to the schema.
						var addressNamedTags = new Utilities.Messaging.Contacts.EmailAddressNamedPropertiesHelper(sessionOnStart).NamedTags;
						// So are the distribution lists' named properties, which 154's DistributionListHelper asks for as a
						// distribution group's card opens.
						sessionOnStart.MessagingManager.MAPIMessaging.GetIDsFromNames(Messaging.GetIDsFromNamesFlags.MAPI_CREATE, new[] {
							Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListMembers.MAPIName,
							Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListOneOffMembers.MAPIName,
							Messaging.Schema.DistributionList.NamedProperties.PidLidFileUnder.MAPIName,
							Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListName.MAPIName,
							Messaging.Schema.DistributionList.NamedProperties.PidLidAddressBookProviderArrayType.MAPIName,
							Messaging.Schema.DistributionList.NamedProperties.PidLidDistributionListChecksum.MAPIName });

						// Quota, event-log dictionary, category script and monitoring settings
						// schemas are deployed in this order, all in the same administrative
						// session.
						var qd = new MS.Schema.Quotas.Deployer(sessionOnStart);
						qd.Deploy();

						var ev_dd = new EventLogDictionary.Deployer(sessionOnStart);
						ev_dd.Deploy();

	                    var sd = new FS.Schema.Deployer(sessionOnStart);
	                    sd.Deploy();

						var swm_settings = new SnS.Schema.Deployer(sessionOnStart);
						swm_settings.Deploy();

						// Clears stored schema bodies; a version mark in the schema dictionary
						// makes later starts skip this step.
						_DeleteSchemasBody(sessionOnStart);

						// Told only after all deployers and conversions have finished without
						// throwing.
						_ServerLicense.ServerStarted();
					}

					// Messaging settings are loaded after the administrative session has been
					// disposed.
					_MessagingController.LoadSettings();
					// The Plugins folder under the instance folder is emptied at each start: it is
					// renamed to Plugins.bak (replacing any leftover .bak), the renamed copy is
					// deleted and an empty Plugins folder is created.
					string extensionsPath = Path.Combine(ServerSettings.InstanceFolderPathInAllUsers, "Plugins");
					if(Directory.Exists(extensionsPath))
					{
						try
						{
							string tempFolderSchemas = extensionsPath + ".bak";
							if (Directory.Exists(tempFolderSchemas))
							{
								Directory.Delete(tempFolderSchemas, true);
							}

							Directory.Move(extensionsPath, tempFolderSchemas);
							Directory.Delete(tempFolderSchemas, true);
							Directory.CreateDirectory(extensionsPath);
						}
						catch(Exception x)
						{
							Trace.TraceError("Error moving folder {0} - {1}", extensionsPath, x.ToString());
						}
					}

					 // External modules start after the Plugins folder has been emptied, with the
					 // events controller passed in.
					 _ExternalModulesManagerController.StartController(this, _EventsController);

					_TaskManager = new TM.Controller(this, _EventsController);

					_LocalizationController.InitializePhase2(this);

					_AsyncTriggerController = new AT.Controller(this);
					// Async triggers subscribe to the scripting event manager, so the scripting
					// controller must already exist.
					_ScriptingController.EventManager.AddSubscriber(_AsyncTriggerController);

					_VersionsManagementController = new VM.Controller(this);
					
					// Created here, so GetDigitalSignatureController throws for any call made
					// earlier in startup.
					_DigitalSignatureController = new ILA.DigitalSignature.Controller(this, _DatabaseProvider);

					_ObjectDataManagmentCategoriesController.Start();

					_MessagingController.NotifyServerStarted();

					// The monitoring controller is created only after the messaging controller has
					// been notified that the server started.
					_WorkablingMonitoringController = new SnS.Controller(this, serverStartupSettings);

					//Start Emetgency Queue
					emergencyQueue.Start();

				}
				finally
				{
					// Removes the maintenance-mode exemption for this context whether startup
					// succeeded or threw.
					_AccessRoot.UnskipMaintainceModeCheckForCurrentLogicalContext();
				}

				// The application updater is created after the maintenance exemption has been
				// removed and before publishing, so it is never set if startup fails earlier.
				ApplicationUpdater = new UM.ApplicationUpdaterController(ServerSettings);

				// Publishing is the step that takes the server out of maintenance mode.
				_Publish();

				
				// Stays null unless the current digital signature provider names a components
				// folder, in which case that folder is the only plug-in directory given to the
				// updater.
				string[] plugInDirs = null;

				string providerDigitalDir = _DigitalSignatureController.GetCurrentProviderComponentsFolderName();
				if(!String.IsNullOrEmpty(providerDigitalDir))
				{
					plugInDirs = new string[]{providerDigitalDir};
				}

				ApplicationUpdater.Initialize(plugInDirs);
				// Subscribers are told the server started only after publishing and updater setup.
				_FireOnSeverStarted();

			}
			catch(LM.TermsViolatedException x)
			{
				Trace.TraceError(x.Message);
				_DisposeProvider(provider);
				System.Environment.Exit(1);
			}
			catch(Exception x)
			{
				Trace.TraceError(x.ToString());
				_DisposeProvider(provider);
				System.Environment.Exit(1);
			}
		}

		/// <summary>
		/// удаление пред.расписаний не философский уже
		/// куча места занимает
		/// сделал запись в словарь EVERSION и пропуск этапа на последующих
		/// стартах
		/// </summary>
		/// <param name="session"></param>
		private void _DeleteSchemasBody(ISession session)
		{
			// Reads the schema version mark from the schema dictionary object.
			var prop = session.ObjectDataManager.GetProperties(ILA.SchemaManagement.Schema.Objects.SchemaDictionary
					, new DS.TPropertyTag[] { EXM.Schema.PropertyTags.SchemaVersion });

			// The mark counts as present only when the returned tag equals the requested tag, and
			// then the cleanup is skipped.
			if (prop != null && prop.Length > 0 
				&& DS.TPropertyTagExtensions.IsEquals(prop[0].PropertyTag, EXM.Schema.PropertyTags.SchemaVersion))
			{
				return;
			}

			//пропустили версии меньше последней
			var roots = session.ObjectDataManager.GetChildren(ILA.SchemaManagement.Schema.Objects.SchemaDictionary
						, ILA.SchemaManagement.Schema.PropertyTags.SchemaGroupHierarchyTag);

			// Schema runs are the children, under the schema hierarchy tag, of each group found
			// under the schema dictionary through the group hierarchy tag; groups without children
			// add nothing.
			if (roots != null && roots.Length > 0)
			{
				List<DS.OID> schemaRuns = new List<DS.OID>();

				for (int i = 0; i < roots.Length; i++)
				{
					DS.OID[] child = session.ObjectDataManager.GetChildren(roots[i],
						ILA.SchemaManagement.Schema.PropertyTags.SchemaHierarchyTag);

					if (child != null && child.Length > 0)
					{
						schemaRuns.AddRange(child);
					}
				}

				// The SchemaXml property is deleted 50 objects per call; for example, 120 runs
				// give calls of 50, 50 and 20, and the last call is forced by the check for the
				// final index.
				const int SIZE_BUFFER = 50;
				if (schemaRuns.Count > 0)
				{
					int count = 0;
					var oids = new List<DS.OID>(SIZE_BUFFER);
					var propGrps = new List<DS.TPropertyTag[]>();

					for (int i = 0; i < schemaRuns.Count; i++)
					{
						oids.Add(schemaRuns[i]);
						propGrps.Add(new DS.TPropertyTag[] { ILA.SchemaManagement.Schema.PropertyTags.SchemaXml });
						++count;

						if (count >= SIZE_BUFFER || i == schemaRuns.Count - 1)
						{
							session.ObjectDataManager.DeleteProperties(oids.ToArray(), propGrps.ToArray());
							count = 0;
							oids.Clear();
							propGrps.Clear();
						}
					}
				}
			}

			// Writes version 1 to the dictionary even when nothing was deleted, so the next start
			// returns at the check above.
			session.ObjectDataManager.SetProperties(ILA.SchemaManagement.Schema.Objects.SchemaDictionary,
			new DS.ObjectProperty[] 
			{ 
				Converters.Properties.ObjectPropertyBuilder.Create(1, EXM.Schema.PropertyTags.SchemaVersion)
			});
		}

		/// <summary>
		/// Used only on the startup failure path, right before the process exits; an exception from
		/// Dispose is swallowed so that the exit still happens.
		/// </summary>
		private void _DisposeProvider(DBP.IProvider provider)
		{
			try
			{
				provider.Dispose();
			}
			catch(Exception)
			{
			}
		}
		#endregion

		#region OnSeverStarted Event
		/// <summary>
		/// Raised once, at the end of a successful constructor.
		/// </summary>
		public event EventHandler OnSeverStarted;
		public void _FireOnSeverStarted()
		{
			if(OnSeverStarted != null)
				OnSeverStarted(this, EventArgs.Empty);
		}
		#endregion

		#region Convert Routining
		/// <summary>
		/// Each updater gets its own VersionUpdater over the shared session; an exception from any
		/// updater stops the loop and reaches the constructor's handler.
		/// </summary>
		private void _PerformConvertations(ISession session)
		{
			Trace.WriteLine(Resource.ConvStartSeekingList);
			foreach(VCM.IVersionUpdaterCallback callBack in _VersionUpdaterCallbacks)
			{
				var updater = new VCM.VersionUpdater(session, callBack);
				updater.StartUpdate();
			}
			Trace.WriteLine(Resource.ConvEndSeekingList);
		}
		#endregion

		#region Server UID staff
		/// <summary>
		/// Does nothing unless _GetServerUID had to create or migrate the UID; the UID is then
		/// stored as a string property on the object with the default OID.
		/// </summary>
		private void _SaveServerUID(GL.TransactionLocker locker)
		{
			if(_CreateServerUID)
			{
				locker.Connection.WriteObjectProperties(new DS.OID[]{new DS.OID()}, new ILA.UserProperty[][]{new ILA.UserProperty[]{Converters.Properties.UserPropertyBuilder.Create(Converters.DCEUUID.ToString(_ServerUID),AC.Schema.PropertyTags.ServerUID)}}, false);
			}
		}
		#region Helper for converting previos version of DB to SQLite
		/// <summary>
		/// Reads the server UID property from the object with the default OID and parses its string
		/// value when the returned tag has type 30. Otherwise it takes the UID from ServerUID.xml
		/// in the instance configuration folder, or makes a new one, deletes the file and flags the
		/// UID for saving.
		/// </summary>
		private DS.DCEUUID _GetServerUID(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.TransactionLocker locker)
		{
			DS.ObjectProperty[][] props = locker.Connection.GetObjectProperties(new DS.OID[1]{new DS.OID()}, new ILA.UserPropertyTag[]{new ILA.UserPropertyTag(AC.Schema.PropertyTags.ServerUID)});
			if(props != null && props.Length > 0 && props[0] != null && props[0][0].PropertyTag.Type == 30)
			{
				_ServerUID = Converters.DCEUUID.FromString(props[0][0].Value.GetstrVal());
			}
			else
			{
				string filename = Path.Combine(Server.InstanceConfigurationPath, "ServerUID.xml");
				// OpenOrCreate makes an empty file when none exists, so deserialization then
				// throws and the catch below creates a new UID.
				using(BufferedStream stream = new BufferedStream(File.Open(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite)))
				{
					var serializer = new System.Xml.Serialization.XmlSerializer(typeof(DS.DCEUUID));
					try
					{
						// DTD processing is prohibited and no resolver is set, so only the file's
						// own content is read.
						var readerSettings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };
						using(System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream, readerSettings))
						{
							_ServerUID = (DS.DCEUUID) serializer.Deserialize(reader);
						}
					}
					catch
					{
						// Any failure to read the file, including an empty or malformed one, gives
						// a freshly generated UID.
						_ServerUID = Converters.OID.NewOID().uid;
					}
				}
				// The file is deleted once it has been read; a failed delete is only traced,
				// because the UID is stored in the database from now on.
				try
				{
					File.Delete(filename);
				}
				catch(Exception x)
				{
					Trace.WriteLine(x.ToString());
				}
				_CreateServerUID = true;
			}
			return _ServerUID;
		}
		#endregion
		#endregion

		#region Convertation of Inheritance mechanism
		/// <summary>
		/// Reads the root object's ACL blob. It returns true when the blob deserializes with the
		/// legacy formatter, meaning a full conversion is needed. Otherwise it returns false and
		/// reports in version the first four bytes of the blob read as an Int32, or 0 when the blob
		/// is missing or could not be read.
		/// </summary>
		private bool _NeedConvertFromBibaryFormatterToCustomSerialization(out int version)
		{
			version = 0;
			using(GL.TransactionLocker locker = new GL.TransactionLocker(_UserConnection))
			{
				byte[][] acls = null;
				try
				{
					acls = locker.Connection.GetACLInfos(new DS.OID[]{ILA.Schema.Objects.RootObjectOID});
					// A missing root ACL returns false with version left at 0, which makes the
					// caller run _ConvertAccessRights2.
					if(acls[0] == null)
						return false;
					using(MemoryStream stream = new MemoryStream(acls[0]))
					{
#pragma warning disable 168
                        ILA.DataSerialization.DeserializationFormatter.CreateInstance().Deserialize(stream);
#pragma warning restore 168
					}
					return true;
				}
				catch
				{
				}
				// Only a blob that the legacy formatter rejects has its leading Int32 taken as the
				// format version.
				if(acls != null) version = BitConverter.ToInt32(acls[0], 0);
			}
			return false;
		}
		
		/// <summary>
		/// Both ACL conversions are reached through this entry point, which the constructor calls
		/// before the startup transaction.
		/// </summary>
		private void _ConvertAccessRights()
		{
			_ConvertFromBibaryFormatterToCustomSerialization();
		}

		/// <summary>
		/// Rewrites every object's ACL in the custom format, taking owner, parent and inheritance
		/// from the object's own properties. It runs in batches of 2000 under a read-lock
		/// transaction that is committed after the last batch. An exception is traced and the
		/// transaction is not committed.
		/// </summary>
		private void _ConvertAccessRights2()
		{
			using(GL.TransactionLocker locker = new GL.TransactionLocker(_UserConnection, DBP.Transactions.LockType.Read))
			{
				try
				{
					DS.OID[] allObjectOIDs = locker.Connection.GetObjectsInContainers(null, default(DS.TableRestriction), default(DS.SortOrderSet));
					Trace.WriteLine(string.Format(Resource.ConvertingWillBeForObjects, allObjectOIDs.Length, "custom serialization"));
					int batch = 2000;
					// Batch size: for example, 4500 objects give 2000, 2000 and 500, and the
					// buffer is shrunk to 500 for the last pass; with no objects the loop never
					// runs and the empty transaction is committed.
					if(allObjectOIDs.Length <= batch) batch = allObjectOIDs.Length;
					DS.OID[] buffer = new DS.OID[batch];
					for(int left = 0; left < allObjectOIDs.Length; )
					{
						batch = Math.Min(batch, allObjectOIDs.Length - left);
						Array.Copy(allObjectOIDs, left, buffer, 0, batch);
						if(buffer.Length != batch)
							Array.Resize(ref buffer, batch);
						_UpdateObjectsACL2(locker, buffer);
						left += batch;
						Trace.Write(string.Format("Processed objects {0}\\{1}\n", left, allObjectOIDs.Length));
					}
					locker.CommitTransaction();
					Trace.WriteLine(Resource.ConvertingSuccessfulEnd);
				}
				catch(Exception x)
				{
					Trace.WriteLine(Resource.ErrorAccessConverting);
					Trace.WriteLine(x.ToString());
				}
			}
		}
		/// <summary>
		/// Chooses a conversion path: blobs still in the legacy formatter format get a full
		/// re-serialization, a root ACL whose version is below 3 (or missing) gets the second
		/// conversion, and version 3 or above needs nothing.
		/// </summary>
		private void _ConvertFromBibaryFormatterToCustomSerialization()
		{
			int version;
			if(!_NeedConvertFromBibaryFormatterToCustomSerialization(out version))
			{
				if(3 > version) // версия < 3
				{
					_ConvertAccessRights2();
				}
				return;
			}
			
			Trace.WriteLine(Resource.AccessRightsConverting);
			using(GL.TransactionLocker locker = new GL.TransactionLocker(_UserConnection))
			{
				try
				{
					DS.OID[] allObjectOIDs = locker.Connection.GetObjectsInContainers(null, default(DS.TableRestriction), default(DS.SortOrderSet));
					Trace.WriteLine(string.Format(Resource.ConvertingWillBeForObjects, allObjectOIDs.Length, "custom serialization"));
					// One formatter instance decodes the blobs of every batch.
					System.Runtime.Serialization.IFormatter formatter = ILA.DataSerialization.DeserializationFormatter.CreateInstance();
					int batch = 2000;
					if(allObjectOIDs.Length <= batch) batch = allObjectOIDs.Length;
					DS.OID[] buffer = new DS.OID[batch];
					Trace.Write("\tConverting objects...");
					// Same batching as in _ConvertAccessRights2, with a dot traced for each batch
					// of 2000.
					for(int left = 0; left < allObjectOIDs.Length; )
					{
						batch = Math.Min(batch, allObjectOIDs.Length - left);
						Array.Copy(allObjectOIDs, left, buffer, 0, batch);
						if(buffer.Length != batch)
							Array.Resize(ref buffer, batch);
						_UpdateObjectsACL(locker, buffer, formatter);
						Trace.Write(".");
						left += batch;
					}
					locker.CommitTransaction();
					Trace.WriteLine(Resource.ConvertingSuccessfulEnd);
				}
				catch(Exception x)
				{
					Trace.WriteLine(Resource.ErrorAccessConverting);
					Trace.WriteLine(x.ToString());
				}
			}
		}
		/// <summary>
		/// For one batch, reads the ACL blobs and, by position, the InheritACLFromParent,
		/// ObjectOwnerOID and ParentObjectOID properties. It then writes each existing blob back
		/// with those three values.
		/// </summary>
		private static void _UpdateObjectsACL2(GL.TransactionLocker locker, DS.OID[] allObjectOIDs)
		{
			byte[][] acls = locker.Connection.GetACLInfos(allObjectOIDs);
			List<byte[]> aclsList = new List<byte[]>(allObjectOIDs.Length);
			ObjectDataManagment.AccessControl.ObjectACLs[] structure = new ObjectDataManagment.AccessControl.ObjectACLs[allObjectOIDs.Length];

			// Те же ObjectACLs-ы, но другим образом.
			// Из-за того, что в контейнерах неописанных объектов нет, записать InheritACLFromParent, ObjectOwnerOID и ParentObjectOID
			// в десериализованный ObjectACLs не получится.
			// Все эти свойства есть у sys-объекта, откуда мы их и читаем.
			DS.ObjectProperty[][] props = locker.Connection.GetObjectProperties(allObjectOIDs,
				new ILA.UserPropertyTag[]{
											new ILA.UserPropertyTag(ILA.AccessControl.Schema.PropertyTags.InheritACLFromParent),
											new ILA.UserPropertyTag(ILA.AccessControl.Schema.PropertyTags.ObjectOwnerOID),
											new ILA.UserPropertyTag(ILA.AccessControl.Schema.PropertyTags.ParentObjectOID)});
			// Each returned property is checked against its tag, so a property the object lacks
			// leaves that field at its default; an object with no property row gets Unspecified
			// owner and parent.
			for(int i = 0; i < props.Length; i++)
			{
				if(structure[i] == null)
					structure[i] = new ObjectDataManagment.AccessControl.ObjectACLs();
				if(props[i] == null)
				{
					structure[i].ParentOID = Converters.OID.Unspecified;
					structure[i].OwnerOID = Converters.OID.Unspecified;
				}
				else
				{
					// Any non-zero stored value counts as Set; zero counts as Reset.
					if(Converters.PropertyTag.Equals(props[i][0].PropertyTag, ILA.AccessControl.Schema.PropertyTags.InheritACLFromParent))
						structure[i].InheritACL = props[i][0].Value.GetlVal() != 0 ? ObjectDataManagment.AccessControl.InheritanceModificationFlags.Set : ObjectDataManagment.AccessControl.InheritanceModificationFlags.Reset;
					if(Converters.PropertyTag.Equals(props[i][1].PropertyTag, ILA.AccessControl.Schema.PropertyTags.ObjectOwnerOID))
						structure[i].OwnerOID = props[i][1].Value.GetoidVal();
					if(Converters.PropertyTag.Equals(props[i][2].PropertyTag, ILA.AccessControl.Schema.PropertyTags.ParentObjectOID))
						structure[i].ParentOID = props[i][2].Value.GetoidVal();
				}
			}
			List<DS.OID> sendingOIDs = new List<DS.OID>();
			// Objects without an ACL blob are left out of the write, so sendingOIDs and aclsList
			// stay the same length and in the same order.
			for(int i = 0; i < acls.Length; i++)
			{
				byte[] aclData = acls[i];
				if(aclData != null)
				{
					ObjectDataManagment.AccessControl.ObjectACLs acl = ObjectDataManagment.AccessControl.ObjectACLsSerializationFactory.Deserialize(aclData);
					acl.ParentOID = structure[i].ParentOID;
					acl.OwnerOID = structure[i].OwnerOID;
					acl.InheritACL = structure[i].InheritACL;
					using(System.IO.MemoryStream sending = new System.IO.MemoryStream(512))
					{
						ObjectDataManagment.AccessControl.ObjectACLsSerializationFactory.Serialize(acl, sending);
						sendingOIDs.Add(allObjectOIDs[i]);
						aclsList.Add(sending.ToArray());
					}
				}
			}
			locker.Connection.SetACLInfos(sendingOIDs.ToArray(), aclsList.ToArray());
		}

		/// <summary>
		/// Decodes each existing ACL blob with the legacy formatter and re-encodes it with the
		/// custom serializer; objects without a blob are skipped and one SetACLInfos call writes
		/// the batch.
		/// </summary>
		private static void _UpdateObjectsACL(GL.TransactionLocker locker, DS.OID[] allObjectOIDs, System.Runtime.Serialization.IFormatter formatter)
		{
			byte[][] acls = locker.Connection.GetACLInfos(allObjectOIDs);
			List<byte[]> aclsList = new List<byte[]>(allObjectOIDs.Length);
			List<DS.OID> convertedOIDs = new List<DS.OID>(allObjectOIDs.Length);
			for(int i = 0; i < acls.Length; i++)
			{
				byte[] aclData = acls[i];
				if(aclData != null)
				{
					ObjectDataManagment.AccessControl.ObjectACLs acl = (ObjectDataManagment.AccessControl.ObjectACLs) formatter.Deserialize(new MemoryStream(aclData));
					using(MemoryStream memory = new MemoryStream(512))
					{
						ObjectDataManagment.AccessControl.ObjectACLsSerializationFactory.Serialize(acl, memory);
						convertedOIDs.Add(allObjectOIDs[i]);
						aclsList.Add(memory.ToArray());
					}
				}
			}
			locker.Connection.SetACLInfos(convertedOIDs.ToArray(), aclsList.ToArray());
		}
		#endregion

		#region IEventManagerFactory Members
		/// <summary>
		/// Built on first call over a new internal administrative session, and the same manager is
		/// returned afterwards; Dispose releases it.
		/// </summary>
		public EventsC.IEventManager GetEventManager()
		{
			if(_EventManagerSimple == null)
			{
				ISession session = CreateInternalAdministrativeSession();
				_EventManagerSimple = new EventsC.EventManager(session, true);
			}
			return _EventManagerSimple;
		}
		#endregion

		/// <summary>
		/// Unpublishes first, which also clears the access root's session factory. It then disposes
		/// the controllers roughly in the reverse order of creation: the events controller and the
		/// startup connection go near the end, followed by the monitoring controller and the
		/// application updater.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_Unpublish();

				TL.Disposable.TryDisposeAndClear(ref _DigitalSignatureController);
				TL.Disposable.TryDisposeAndClear(ref _MessagingController);

				TL.Disposable.TryDisposeAndClear(ref _AsyncTriggerController);
				TL.Disposable.TryDisposeAndClear(ref _ScriptingController);
				TL.Disposable.TryDisposeAndClear(ref _TaskManager);
				TL.Disposable.TryDisposeAndClear(ref _VirtualContainersController);
				TL.Disposable.TryDisposeAndClear(ref _VersionsManagementController);
				TL.Disposable.TryDisposeAndClear(ref _EventManagerSimple);
				TL.Disposable.TryDisposeAndClear(ref _RemotingController);
				TL.Disposable.TryDisposeAndClear(ref _ObjectUnlockerManager);
				TL.Disposable.TryDisposeAndClear(ref _ServerLicense);
				TL.Disposable.TryDisposeAndClear(ref _ObjectDataManagmentFullDataSearchController);
				TL.Disposable.TryDisposeAndClear(ref _ExternalModulesManagerController);
				TL.Disposable.TryDisposeAndClear(ref _UserSessionManagmentController);
				TL.Disposable.TryDisposeAndClear(ref _ObjectCategoryCacheCleanupTimer);
				TL.Disposable.TryDisposeAndClear(ref _ObjectDataManagmentCategoriesController);
				TL.Disposable.TryDisposeAndClear(ref _PersistentLockController);
				TL.Disposable.TryDisposeAndClear(ref _EventsController);
				TL.Disposable.TryDisposeAndClear(ref _LocalizationController);
				TL.Disposable.TryDisposeAndClear(ref _UserConnection);
                TL.Disposable.TryDisposeAndClear(ref components);



				TL.Disposable.TryDisposeAndClear(ref _WorkablingMonitoringController);

				((IDisposable)this.ApplicationUpdater).Dispose();
				this.ApplicationUpdater = null;
			}
			base.Dispose( disposing );
		}

		#region Designer Stuff
		#region Designer stuff
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion

		#region IServerStarted Members
		/// <summary>
		/// Computed on first read and cached. It holds the host's DNS name (or the machine name
		/// when DNS lookup fails), the server name and the first URL of each receiving channel for
		/// the access root.
		/// </summary>
		private ServiceAdvertising.ServiceProperties ServiceProperties
		{
			get
			{
				if(_ServiceProperties.HasValue) return _ServiceProperties.Value;

				var result = new ServiceAdvertising.ServiceProperties();

				string thisComputerDnsName = null;
				// Used as a set, so an address listed twice in the host entry becomes a single
				// key.
				var ipAddressDictionary = new Dictionary<string, object>();

				try
				{
					System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
					thisComputerDnsName = host.HostName;
					result.HostName = thisComputerDnsName;
					if (host.AddressList != null)
						foreach (System.Net.IPAddress address in host.AddressList)
						{
							string addr = address.ToString();
							ipAddressDictionary[addr] = null;
						}
				}
				catch(Exception)
				{
					//Ignore any exceptions

					try
					{
						result.HostName = Environment.MachineName;
					}
					catch(Exception x)
					{
						Trace.WriteLine(x.ToString());
					}
				}
				var channels = new List<ServiceAdvertising.ServiceProperties.Channel>(
					System.Runtime.Remoting.Channels.ChannelServices.RegisteredChannels.Length);
				foreach(System.Runtime.Remoting.Channels.IChannel channel in
					System.Runtime.Remoting.Channels.ChannelServices.RegisteredChannels)
				{
					System.Runtime.Remoting.Channels.IChannelReceiver receiver
						= channel as System.Runtime.Remoting.Channels.IChannelReceiver;
					if (receiver != null)
					{
						// Only the first URL of a channel is advertised, and a receiving channel
						// with no URL for the access root is skipped.
						string[] urls = receiver.GetUrlsForUri("AccessRoot");
						if (urls == null || urls.Length < 1)
							continue;
						string url = urls[0];
						if(channel is Ch.Elca.Iiop.IiopChannelSSL)
						{
							// transfer to url-format, according to omg specification
							if(url.StartsWith("iiop://")) url = url.Replace("iiop://", "iiop-ssl://");
						}
						else
						{
							// A plain iiop URL is rewritten into corbaloc form, which puts '@'
							// right before the address.
							if(url.StartsWith("iiop://")) url = url.Replace("iiop://", "corbaloc::1.2@");
						}

						// Необходимо заменить ip-адреса, указанные в url, на dns-имена локального компьютера
						if (!String.IsNullOrWhiteSpace(thisComputerDnsName))
						{
							foreach (KeyValuePair<string, object> item in ipAddressDictionary)
							{
								// The replacement matches '@' plus an address, so only URLs with
								// that form are changed, and a URL that already contains the DNS
								// name is left as it is.
								string findedWhat = "@"+item.Key;
								if (url.Contains(findedWhat) && !url.Contains(thisComputerDnsName))
									url = url.Replace(findedWhat, "@"+thisComputerDnsName);
							}
						}
						channels.Add(new ServiceAdvertising.ServiceProperties.Channel(channel.ChannelName, url));
					}
				}
				result.Channels = channels.ToArray();
				// When the first channel is an ipc one and there is a second channel, the two are
				// swapped so that the advertised list does not start with a local-only channel.
				if(result.Channels.Length > 1 && result.Channels[0].URL.StartsWith("ipc://"))
				{
					TL.Algorithms.Swap(ref result.Channels[0], ref result.Channels[1]);
				}

				// Reading these properties also sets this instance as the access root's session
				// factory.
				_AccessRoot.SessionFactory = this;
				var name = ((FD.IAccessRoot) _AccessRoot).ServerName;
				// Names longer than 128 characters are cut to 125 and given three dots, so a
				// 200-character name is advertised with 128 characters.
				if(name.Length > 128)
				{
					//Сервер не обрабатывает имена длиннее 128 символов
					name = name.Remove(128 - 3) + "...";
				}
				result.Name = name;

				// Loopback host names are not advertised, so the host name is left empty.
				if(result.HostName == "localhost" || result.HostName == "127.0.0.1")
					//не анонсируем localhost!
					result.HostName = null;
                
				_ServiceProperties = result;
				return _ServiceProperties.Value;

			}
		}

		/// <summary>
		/// Publishes the service under a fixed service name. A publisher failure is traced but does
		/// not stop the method, so the server still leaves maintenance mode and clears the
		/// maintenance description.
		/// </summary>
		private void _Publish()
		{
			MainTraceSource.Instance.TraceInformation(Resource.ServerInformationPublishing, ServiceProperties);
			try
			{
				_ServicePublisher = new Dravodor.ServiceAdvertising.Publisher(
					new Dravodor.ServiceAdvertising.Publisher.Service("JalmeZo Giny", ServiceProperties));
			}
			catch(Exception x)
			{
				MainTraceSource.Instance.TraceError(Resource.ServerInformationPublishingError, x);
			}
			_AccessRoot.MaintainceModeDescription = null;
			InMaintainceMode = false;
		}

		/// <summary>
		/// Joins host name and server name with a colon; with no host name advertised, the value
		/// starts with the colon.
		/// </summary>
		public string PublishInformation
		{
			get { return ServiceProperties.HostName + ":" + ServiceProperties.Name; }
		}

		/// <summary>
		/// Keeps a maintenance description that is already set and fills in the shutdown text only
		/// when none is set, then detaches this factory from the access root.
		/// </summary>
		private void _Unpublish() 
		{
			TL.Disposable.TryDisposeAndClear(ref _ServicePublisher);
			if (_AccessRoot.MaintainceModeDescription == null)
				_AccessRoot.MaintainceModeDescription = Resource.ServerIsBeginningToShutDown;
			_AccessRoot.SessionFactory = null;
		}

		#endregion

		#region ISessionFactory & ISessionFactoryInternal Members
		/// <summary>
		/// Set in the static constructor to the administrator user's OID.
		/// </summary>
		private readonly static DS.OID _AdministrativeUser;
		/// <summary>
		/// Administrative sessions are created for the administrator OID with the administrative
		/// flag set.
		/// </summary>
		public ISession CreateInternalAdministrativeSession()
		{
			return CreateSession(_AdministrativeUser, true);
		}
		public ISession CreateAdministrativeSession(bool _internal)
		{
			return CreateSession(_AdministrativeUser, true);
		}
		public ISession CreateSession(DS.OID userOID, bool administrative)
		{
			return _CreateSession(userOID, administrative, null);
		}
		public ISession CreateSession(DS.OID userOID, bool administrative, bool _internal)
		{
			return _CreateSession(userOID, administrative, null);
		}
		/// <summary>
		/// Each session gets its own user connection on the shared provider. This instance is
		/// passed in under every factory interface a session needs, and the session's flag is the
		/// inverse of administrative. Throws when called before the events controller exists.
		/// </summary>
		private ISession _CreateSession(DS.OID userOID, bool administrative, object networkAddressOfInitiation)
		{
			var userConnection = new GL.UserConnection(_DatabaseProvider, userOID);
			var licenseFactory1 = (LM.IServerLicenseFactory) this;
			var maintainceModeFactory = (IServerMaintainceMode) this;
			var applicationUpdaterFactory = (UM.IApplicationUpdaterFactory) this;
			var userSessionCreationNotificatorFactory = (IUserSessionsCreationNotificatorFactory) this;
			var externalModulesManagerFactory = (IExternalModulesManagerFactory) this;
			var versionsManagerFactory = (IVersionsManagerFactory) this;
			var taskManagerFactory = (ITaskManagerFactory) this;
			var scriptingManagerFactory = (IScriptingManagerFactory) this;
			var messagingManagerFactory = (IMessagingManagerFactory) this;
			var sessionFactory = (ISessionFactory) this;
			var objectDataManagerFactory = (IObjectDataManagerFactoryInternal) this;
			var remotingManagerFactory = (IRemotingManagerFactory) this;
			var eventManagerFactory = (IEventManagerFactory) this;
			Events.IEventsController eventsController = _EventsController;
			if(eventsController == null) throw new ApplicationException("_EventsController==null (incorrect flow)");
			var session = new U1.UserSession1(userConnection, licenseFactory1,
					eventManagerFactory,
					remotingManagerFactory, sessionFactory, ServerSettings, 
					maintainceModeFactory, applicationUpdaterFactory, eventsController, 
					_ServerController, _VirtualContainersController, externalModulesManagerFactory,
					versionsManagerFactory, taskManagerFactory, scriptingManagerFactory,
					messagingManagerFactory, objectDataManagerFactory, !administrative,
					networkAddressOfInitiation, userSessionCreationNotificatorFactory, _AccessRoot,
                    _WorkablingMonitoring);

			return session;
		}
		/// <summary>
		/// Opens a new connection as the administrator on each call; the caller owns it.
		/// </summary>
		public GL.IUserConnection CreateAdministrativeDatabaseProviderConnection()
		{
			return new GL.UserConnection(_DatabaseProvider, _AdministrativeUser);
		}
		/// <summary>
		/// Sessions opened with a network address are always non-administrative.
		/// </summary>
		public ISession CreateSession(DS.OID userOID, object networkAddressOfInitiation)
		{
			return _CreateSession(userOID, false, networkAddressOfInitiation);
		}
		#endregion
		
		#region ISessionFactory & ISessionFactoryInternal Members
		/// <summary>
		/// Returning null gives this remoted object no lease, so remoting never collects it for
		/// idleness.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
		
		#endregion


		#region IServerLicense Factory & ISessionFactoryInternal Fabric
		/// <summary>
		/// Null until the constructor creates the license guard, which happens after the startup
		/// transaction.
		/// </summary>
		public LM.IServerLicense GetServerLicense()
		{
 			return _ServerLicense;
		}
		#endregion

		#region Controllers
		/// <summary>
		/// Each call gives a new manager over the shared external modules controller; the versions,
		/// task and scripting managers below follow the same pattern.
		/// </summary>
		public ExternalModules.IManagerInternal GetExternalModulesManager(FD.IUserSession session, DS.OID userOID)
		{
			return new ExternalModules.Manager(session, userOID, _ExternalModulesManagerController);
		}

		public Dravodor.JalmeZo.ApplicationServer.VersionsManagement.IVersionsManagerInternal GetVersionsManager(ISession session)
		{
			return new VersionsManagement.VersionsManager(session, _VersionsManagementController);
		}
		public Managment.TaskManager.ITaskManagerInternal GetTaskManager(ISession session)
		{
			return new Managment.TaskManager.TaskManager(session, _TaskManager);
		}
		public SC.IScriptingManagerInternal GetScriptingManager()
		{
			return new SC.Manager(_ScriptingController.ExecutionController);
		}
		public MS.IMessagingManagerInternal GetMessagingManager(ISession session, EventsC.IEffectiveSender effectiveEventSender)
		{
			// The messaging controller is passed twice: once as the controller and once as its
			// read-report settings factory.
			MS.ISendReadReportSettingsFactory mms = _MessagingController;
			return new MS.Manager(
				session, this,
				_MessagingController,
				mms,
				effectiveEventSender);
		}

		#endregion

		#region Factories
		/// <summary>
		/// Builds a full object data manager for a session, wiring in the shared controllers and
		/// passing this instance as the session, maintenance, digital-signature, access-control and
		/// deployer factories. A new command executor factory is made on each call.
		/// </summary>
		public ILA.IObjectDataManagerInternal GetObjectDataManager(GL.IUserConnection userConnection, 
			ISession userSession, DS.OID usid, ITransactionManager transactionManager, 
			bool nonAdministrativeSession, EventsC.IEffectiveSender effectiveEventSender,
			EventsC.Manager eventsManager, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ILastModificationTimeManager2 lastModificationTimeManager)
		{
			ISessionFactory sessionFactory = this;
			LM.IServerLicense serverLicense = _ServerLicense;
			ILA.VirtualContainers.IVirtualContainersController virtualContainersController = _VirtualContainersController;
			IServerMaintainceMode serverMaintainceMode = this;
			IDigitalSignatureControllerFactory digitalSignatureFactory = this;
			var objectsCategoriesController = _ObjectDataManagmentCategoriesController;
			IAccessControlManagerFactory accessControlManagerFactory = this;
			IXmlObjectDeployerFactory objectDeployerFactory = this;
			GL.ITransactionLockerCommandExecutorFactory transactionLockerCommandExecutorFactory = new GL.TransactionLockerCommandExecutorFactory();
			
				return new ILA.ObjectDataManager(userConnection, effectiveEventSender, eventsManager, _ServerController, 
				nonAdministrativeSession, usid, serverLicense, transactionManager, userSession,
				sessionFactory, virtualContainersController, serverMaintainceMode,
				digitalSignatureFactory, objectsCategoriesController,
				_PersistentLockController,
				accessControlManagerFactory, objectDeployerFactory, transactionLockerCommandExecutorFactory,
			lastModificationTimeManager);
		}
		/// <summary>
		/// Builds a smaller object data manager, with an Unspecified session id and no license
		/// guard or digital signature factory, both of which the constructor creates only after
		/// schema validation.
		/// </summary>
		public ILA.IObjectDataManagerInternal GetObjectDataManagerForSchemaValidator(GL.IUserConnection userConnection, 
			ILA.AccessControl.IAccessControlManagerComplex accessManager, EventsC.Manager eventsManager)
		{
			ISessionFactory sessionFactory = this;
			DS.OID usid = _GetUSIDForSchemaValidator();
			ILA.VirtualContainers.IVirtualContainersController virtualContainersController = _VirtualContainersController;
			IServerMaintainceMode serverMaintainceMode = this;
			res.IPersistentLockController controller = _PersistentLockController;
			var objectsCategoriesController = _ObjectDataManagmentCategoriesController;
			IXmlObjectDeployerFactory objectDeployerFactory = this;
			GL.ITransactionLockerCommandExecutorFactory transactionLockerCommandExecutorFactory = new GL.TransactionLockerCommandExecutorFactory();
			return
				new ILA.ObjectDataManager(
				accessManager, userConnection, eventsManager, usid,
				virtualContainersController, serverMaintainceMode, controller,
				sessionFactory, objectsCategoriesController, objectDeployerFactory, transactionLockerCommandExecutorFactory);
		}

		/// <summary>
		/// Set once in the constructor before any controller is created.
		/// </summary>
		public SS.IServerSettings ServerSettings { get; private set; }

        /// <summary>
        /// Set after the main startup block has finished and cleared in Dispose.
        /// </summary>
        public UM.IApplicationUpdaterInternal ApplicationUpdater { get; private set; }

        /// <summary>
        /// Builds an access-control manager over the given connection with the server license, the
        /// shared assistant, session management and the persistent lock controller; each call gets
        /// a new last-modification-time manager.
        /// </summary>
        public ILA.AccessControl.IAccessControlManagerComplex GetAccessManager(GL.IUserConnection connection,
			DS.OID usid, ISession userSession, EventsC.ISender eventsQueueManager,
			EventsC.Manager eventsManager)
		{
			IServerMaintainceMode serverMaintainceMode = this;
			CSP.ICryptoProviderInternalFactory cryptoProviderInternalFactory = this;
			var lastModificationTimeManager = new ILA.AccessControl.LastModificationTimeManager2();
			
				return new ILA.AccessControl.Manager(connection, _License, ObjectDataManagmentAccessControlAssistant, 
				eventsQueueManager, eventsManager,
				_UserSessionManagmentController,
				_ServerLicense, usid, serverMaintainceMode, userSession,
				RemoveSessionsAfterUserModification, cryptoProviderInternalFactory, AccessControlExtensionsManager,
				_PersistentLockController, lastModificationTimeManager);
		}

		/// <summary>
		/// Schema-validation objects always use the Unspecified OID as their session id.
		/// </summary>
		private DS.OID _GetUSIDForSchemaValidator()
		{
			return Converters.OID.Unspecified;
		}

		/// <summary>
		/// Builds an access-control manager for schema validation from an unlimited license, stub
		/// session, license and session-removal objects and no session controller, none of which
		/// depend on controllers created after validation; the assistant it creates is handed back
		/// through assistant.
		/// </summary>
		public ILA.AccessControl.IAccessControlManagerComplex GetAccessManagerForSchemaValidator(GL.IUserConnection connection, 
			EventsC.ISender eventsQueueManager, EventsC.Manager eventsManager, out ILA.AccessControl.IAssistant assistant)
		{
			DS.OID usid = _GetUSIDForSchemaValidator();
			LM.License license = LM.License.Unlimited;
			ISession userSession = new SCR.SessionStub();
			IServerMaintainceMode serverMaintainceMode = this;
			AccessControl.UserSessionManagment.IUserSessionsInternal userSessionsController = null;
			LM.IServerLicense serverLicense = new SCR.ServerLicenseStub();
			AccessControl.UserSessionManagment.IRemoveSessionsAfterModification removeSessionsAfterUserModification = 
				new SCR.RemoveSessionsAfterModificationStub();
			CSP.ICryptoProviderInternalFactory cryptoProviderInternalFactory = this;
			assistant = new ILA.AccessControl.Assistant(connection, license);
			var lastModificationTimeManager = new ILA.AccessControl.LastModificationTimeManager2();
			return new ILA.AccessControl.Manager(connection, license, assistant, eventsQueueManager, eventsManager, userSessionsController,
				serverLicense, usid, serverMaintainceMode, userSession,
				removeSessionsAfterUserModification, cryptoProviderInternalFactory, AccessControlExtensionsManager, _PersistentLockController,
				lastModificationTimeManager);
		}

		/// <summary>
		/// Each call gets a new deployer with its own localization manager; actors come from the
		/// shared access-control assistant.
		/// </summary>
		public ILA.IXmlObjectDeployer GetObjectDeployer(GL.IUserConnection userConnection, ILA.IObjectDataManager objectDataManager)
		{
			ILA.AccessControl.IActorsAssistant actorsAssistant = ObjectDataManagmentAccessControlAssistant.ActorsAssistant;
			Localization.IManager localizationManager = new Localization.Manager();
			
			return new ILA.XmlObjectDeploer.Deployer(userConnection, objectDataManager, 
				actorsAssistant, _ObjectDataManagmentCategoriesController, localizationManager);
		}
		#endregion
		#region IProcessMonitorFactory Members
		/// <summary>
		/// Created on first read under _LockRoot, so concurrent readers get one monitor.
		/// </summary>
		public Monitoring.IProcessMonitor ProcessMonitor
		{
			get
			{
				lock(_LockRoot)
				{
					if(_ProcessMonitor == null)
					{
						_ProcessMonitor = new Monitoring.ProcessMonitor();
					}
					return _ProcessMonitor;
				}
			}
		}
		#endregion

		#region IAccessControlExtensionManagerFactory Members

		/// <summary>
		/// Created on first read; the messaging controller and every access-control manager share
		/// this same instance.
		/// </summary>
		public ILA.AccessControl.Extensions.IAccessControlExtensionManager AccessControlExtensionsManager
		{
			get
			{
				if(_AccessControlExtensionsManager == null)
				{
					_AccessControlExtensionsManager = new ILA.AccessControl.Extensions.ExtensionsManager();
				}
				return _AccessControlExtensionsManager;
			}
		}

		#endregion

		#region IUserSessionCreationNotificatorFactory Members

		/// <summary>
		/// Throws until the constructor has created session management, which happens after the
		/// startup transaction.
		/// </summary>
		public AccessControl.UserSessionManagment.IUserSessionsCreationNotificator GetSessionsCreationNotificator()
		{
			if(_UserSessionManagmentController == null) throw new InvalidOperationException("_UserSessionManagmentController == null");
			return _UserSessionManagmentController;
		}

		#endregion

		#region IDataAccessAssistant Members

		/// <summary>
		/// Set in the constructor over the session management controller and passed to every
		/// access-control manager built by GetAccessManager.
		/// </summary>
		public AccessControl.UserSessionManagment.IRemoveSessionsAfterModification RemoveSessionsAfterUserModification { get; private set; }

		#endregion

		#region IAssistantFactory Members

		/// <summary>
		/// Created on first read under _LockRoot, over the startup connection and the server
		/// license.
		/// </summary>
		public ILA.AccessControl.IAssistant ObjectDataManagmentAccessControlAssistant
		{
			get
			{
				lock(_LockRoot)
				{
					if(_ObjectDataManagmentAccessControlAssistant == null)
					{
						_ObjectDataManagmentAccessControlAssistant = 
							new ILA.AccessControl.Assistant(_UserConnection, _License);
					}
					return _ObjectDataManagmentAccessControlAssistant;
				}
			}
		}

		#endregion

		private ILA.AccessControl.IAssistant _ObjectDataManagmentAccessControlAssistant;
		private RemotingTools.IRemotingController _RemotingController;
	
		#region IRemotingManagerFactory Members

		/// <summary>
		/// Returns the controller created during startup, or null if asked before that point.
		/// </summary>
		public RemotingTools.IRemotingManager GetRemotingManager()
		{
			return _RemotingController;
		}

		#endregion
	}
}
