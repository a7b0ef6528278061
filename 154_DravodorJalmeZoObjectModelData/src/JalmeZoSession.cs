/*
 * Wraps one client connection to an application server and hands out managers, caches and object
 * holders that all share it. A session either gets a server session when it is constructed or
 * connects on first use. Most accessors call _ConnectToServer, which asks the registered
 * connection providers or Connector for a server session and then runs _InitializeSession to build
 * the event, category, document type, library, lock UI and cache managers in a fixed order.
 * Property reads go through the cache manager, except for objects registered as newly created,
 * whose in-memory holders answer instead. Dispose clears the managers, releases the heavy ones on
 * a thread-pool thread and disconnects the instance from remoting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using IfDS = DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.Data.Cache;
using Dravodor.JalmeZo.ObjectModel.Data.LockUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data.DocumentType;
using Dravodor.JalmeZo.ObjectModel.Data.Library;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using static Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings;
using Dravodor.JalmeZo.ObjectModel.Data.BackgroundTasks;
using Dravodor.JalmeZo.ObjectModel.Data.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using String = System.String;


namespace Dravodor.JalmeZo.ObjectModel.Data
{
  public class JalmeZoSession : MarshalByRefObject, IJalmeZoSession, IDisposable, IAdvertisingSession
  {
    /// <summary>
    /// Static, so one setting applies to every session in the process.
    /// </summary>
    public static bool DisableCategoriesCacheOnDisk { get; set; }

    /// <summary>
    /// Replaced by _LoadActAsUserOID only while IsEmptyOrUnspecified reports the cached value as
    /// unset.
    /// </summary>
    private IfDS.OID _ActAsUserOID = new IfDS.OID();

    private IfDS.OID _UserOID = new IfDS.OID();

    /// <summary>
    /// The three root folder OIDs start Unspecified and keep that value when _LoadUserFolders finds
    /// no single-OID value for them; _LoadRootObject relies on this when it chooses a fallback.
    /// </summary>
    private IfDS.OID _UserPublicRootOID = ApplicationServer.Converters.OID.Unspecified;
    private IfDS.OID _UserPrivateRootOID = ApplicationServer.Converters.OID.Unspecified;
    private IfDS.OID _UserAuxilaryRootOID = ApplicationServer.Converters.OID.Unspecified;
    private IfDS.OID _RootObjectOID = new IfDS.OID();
    private ObjectHolder _RootObject;
    private string _ConnectionString;
    private ApplicationServer.ISession _Session;
    private Configuration _Configuration;
    private ApplicationServer.ObjectDataManagment.VirtualContainers.IManager _VirtualContainersManager;
    private ApplicationServer.ObjectDataManagment.Views.IViewsManager _ViewsManager;
    private ApplicationServer.Messaging.IManager _MessagingManager;
    private ApplicationServer.ObjectDataManagment.Categories.IManager _ObjectDataCategoriesManager;
    private ApplicationServer.AccessControl.IManager _AccessControlManager;
    private ApplicationServer.ObjectDataManagment.IObjectDataManager _ObjectDataManager;
    private ApplicationServer.ExternalModules.IManager _ExternalModuleManager;
    private BackgroundTasks.BackgroundTaskManager _SessionBackgroundTaskManager;
    private Views.IViewManager _ViewManager;
    private UserSettings.UserSettingsManager _UserSettingsManager;
    /// <summary>
    /// Providers that _ConnectToServer tries in turn; when the set is empty the session connects
    /// through Connector with its own connection string instead.
    /// </summary>
    readonly Set<IJalmeZoSessionConnectionProvider> _ConnectionProviders = new Set<IJalmeZoSessionConnectionProvider>();

    private CategoriesManagerHolder _CategoriesManager;

    private DocumentType.DocumentTypeManager _DocumentTypeManager;
    private Library.LibraryManager _LibraryManager;

    private Cache.CacheManager _CacheManager;
    /// <summary>
    /// Holders registered through AppendNewCreatedObject, keyed with the OID equality comparer;
    /// OpenObjectEx and GetObjectsProperties answer from these instead of the cache. A second
    /// holder with the same Id replaces the first.
    /// </summary>
    private Dictionary<IfDS.OID, IObjectHolder> _NewCreatedObjects = new Dictionary<IfDS.OID, IObjectHolder>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

    /// <summary>
    /// True only when _InitializeSession built its own EventManager; Dispose checks it so that an
    /// event manager shared from another session is never disposed here.
    /// </summary>
    private bool _DisposeEventManager = false;
    private ApplicationServer.Events.IEventManager _EventManager;
    private TransactionManagerImpl _TransactionManager;
    private readonly ProfileResolverHelper _ProfileResolverHelper;
    private Messaging.MessagingFolderCache _MessagingFoldersCache;
    private GroupsCache _GroupCache;
    private LicenseCache _LicenseCache;
    private ILockUIManager _LockUIManager;
    private IProfileResolver _ProfileResolver;
    private IAdvertisingManager _AdvertisingManager;
    private Profiles.ProfilesManager _ProfilesManager;


    /// <summary>
    /// Generated on the first read and then kept for the life of the instance, so it tells apart
    /// session objects even when their connection strings are equal.
    /// </summary>
    private Guid _UniqueInstanceIdentifier = Guid.Empty;
    public Guid UniqueInstanceIdentifier
    {
      get
      {
        if (_UniqueInstanceIdentifier == Guid.Empty)
          _UniqueInstanceIdentifier = Guid.NewGuid();
        return _UniqueInstanceIdentifier;
      }
    }
    

    #region License(s) helpers
    /// <summary>
    /// The license cache is built on the first call and reused for every key afterwards; Dispose
    /// does not clear it.
    /// </summary>
    public string GetLicenseValue(string keyName)
    {
      if (_LicenseCache == null)
        _LicenseCache = new LicenseCache(this);
      return _LicenseCache.GetLicenseValue(keyName);
    }

    /// <summary>
    /// Guards the creation and use of the messaging folder cache in GetSpecialMessagingFolders.
    /// </summary>
    object _LockRoot = new object();

    /// <summary>
    /// Reads the _Session field directly instead of the Session property, so the session has to be
    /// connected before this is called.
    /// </summary>
    public void EnsureObjectCreationAllowed()
    {
      _Session.LicensingManager.EnsureObjectCreationAllowed();
    }
    #endregion License(s) helpers

    #region User group(s) helpers

    /// <summary>
    /// Delegates to a group cache built on the first call; Dispose drops it, so the next call after
    /// Dispose builds a fresh one.
    /// </summary>
    public bool[] IsUserInGroups(params IfDS.OID[] groups)
    {
      if (_GroupCache == null)
        _GroupCache = new GroupsCache(this);
      return _GroupCache.IsUserInGroups(groups);
    }

    #endregion User group(s) helpers    

    /// <summary>
    /// Does not connect; the first read of a connecting member such as Session runs
    /// _ConnectToServer.
    /// </summary>
    public JalmeZoSession(string uniqueName, string connectionString) : this(uniqueName, connectionString, DefaultProfileResolver.Instance)
    {
    }

    /// <summary>
    /// Keeps a lock UI manager from a parent, which _InitializeSession then uses instead of
    /// building one from LockUISettings; like the other constructors without a server session it
    /// defers the connection.
    /// </summary>
    public JalmeZoSession(string uniqueName, string connectionString, IProfileResolver profileResolver, ILockUIManager parentLockUIManager)
    {
      UniqueName      = uniqueName;
      ConnectionString = connectionString;
      _ProfileResolver = profileResolver;
      // The helper is created before any connection because CurrentProfile and _InitializeSession
      // both read it.
      _ProfileResolverHelper = new ProfileResolverHelper(this);
      _LockUIManager   = parentLockUIManager;
    }

    public JalmeZoSession(string uniqueName, string connectionString, IProfileResolver profileResolver)
    {
      UniqueName       = uniqueName;
      ConnectionString = connectionString;
      _ProfileResolver = profileResolver;
      _ProfileResolverHelper = new ProfileResolverHelper(this);
    }

    /// <summary>
    /// Connects at once with the given server session; no event manager is passed, so this session
    /// builds and later disposes its own.
    /// </summary>
    public JalmeZoSession(ApplicationServer.ISession serverContext, string uniqueName, string connectionString) : this(uniqueName, connectionString, DefaultProfileResolver.Instance)
    {
      _InitializeSession(serverContext, null, null, null);
    }

    public JalmeZoSession(ApplicationServer.ISession serverContext, string uniqueName, string connectionString, IProfileResolver profileResolver) : this(uniqueName, connectionString, profileResolver)
    {
      _InitializeSession(serverContext, null, null, profileResolver);
    }

    public IInfoManagerProvider InfoManagerProvider { get; set; }
    
    /// <summary>
    /// Copies the identity of another session and reuses its server session, event manager and
    /// categories holder; because an event manager is passed in, this session never disposes it.
    /// </summary>
    public JalmeZoSession(IJalmeZoSession remoteSession) : this(remoteSession.UniqueName, remoteSession.ConnectionString, remoteSession.ProfileResolver)
    {
      _InitializeSession(remoteSession.Session, remoteSession.EventManager, remoteSession.CategoriesManager, remoteSession.ProfileResolver);
    }

    /// <summary>
    /// Does not connect; the profile is resolved by _InitializeSession, or when ProfileResolver is
    /// set on a session that is already connected.
    /// </summary>
    public IfDS.OID CurrentProfile
    {
      get
      {
        return _ProfileResolverHelper.CurrentProfileOID;
      }
    }

    /// <summary>
    /// True as soon as a server session is stored; Dispose clears that field, so afterwards this
    /// reports false and a connecting member would connect again.
    /// </summary>
    public bool Connected
    {
      get
      {
        return _Session != null;
      }
    }

    public string ConnectionString
    {
      get
      {
        return _ConnectionString;
      }
      // Every assignment rebuilds the holder that Equals and GetHashCode use, including the one
      // made when a provider rewrites the string in _ConnectToServer.
      protected set
      {
        _ConnectionStringHolder = new ConnectionStringHolder(value);
        _ConnectionString = value;
      }
    }

    ConnectionStringHolder _ConnectionStringHolder ;

    /// <summary>
    /// ConnectedToServer fires once all the managers below exist but before the profile is resolved
    /// and ServerCultureInfo is set, so handlers cannot rely on those two yet.
    /// </summary>
    private void _InitializeSession(ApplicationServer.ISession serverContext, ApplicationServer.Events.IEventManager eventManager, ICategoriesManagerHolder categoriesManagerHolder, IProfileResolver profileResolver)
    {
      _ProfileResolver = profileResolver;

      // Stored first so that Connected is already true while the managers below are built; calls
      // they make back into connecting members then return early instead of starting a second
      // connection.
      _Session = serverContext;

      // A null event manager means this session owns a new one; a passed one is shared and is left
      // for its owner to dispose.
      if (eventManager == null)
      {
        _EventManager = new EventManager(_Session, false);
        _DisposeEventManager = true;
      }
      else
      {
        _EventManager = eventManager;
      }

      // Wraps the passed holder, which is null for a fresh connection and another session's holder
      // for the copy constructor.
      _CategoriesManager = new CategoriesManagerHolder(this, categoriesManagerHolder);

      #region This code would be executed on 2 managers; therefore, was moved to this single place
      _DocumentTypeManager = new DocumentTypeManager(this);
      _LibraryManager      = new LibraryManager(this);
      #endregion This code would be executed on 2 managers; therefore, was moved to this single place

      // Keeps a lock UI manager supplied through the constructor; only sessions without one build
      // their own from settings read through this session.
      if (_LockUIManager == null)
      {
        var lockUISettings = new LockUISettings(this);
        _LockUIManager = new LockUIManager(lockUISettings);
      }
      _CacheManager = new Cache.CacheManager(this);

      if (ConnectedToServer != null)
        ConnectedToServer(this, EventArgs.Empty);

      // Resolution needs the connected session, so it runs after the managers are built and the
      // event has been raised.
      _ProfileResolverHelper.ResolveProfile();

      ServerCultureInfo = _Session.LocalizationManager.SolutionCultureInfo;
    }

    /// <summary>
    /// Set at the end of _InitializeSession, so it is null until the session connects.
    /// </summary>
    public System.Globalization.CultureInfo ServerCultureInfo { get; private set; }

    public IProfileResolver ProfileResolver
    {
      get { return _ProfileResolver; }
      // Before connection the new resolver is only stored; _ConnectToServer later passes it to
      // _InitializeSession, which resolves the profile at that point.
      set
      {
        _ProfileResolver = value;
        if (_ProfileResolver != null && Connected)
          _ProfileResolverHelper.ResolveProfile();
      }
    }

    public IAdvertisingManager AdvertisingManager
    {
      get { return _AdvertisingManager; }
      set { _AdvertisingManager = value; }
    }

    public string UniqueName { get; set; }

    /// <summary>
    /// Connects on the first read, so it throws when no provider returns a session or when
    /// Connector.Connect fails.
    /// </summary>
    public ApplicationServer.ISession Session
    {
      get
      {
        _ConnectToServer();
        return _Session;
      }
    }

    /// <summary>
    /// Built once and bound to this session; unlike the server managers, Dispose does not clear it.
    /// </summary>
    public Profiles.IProfilesManager ProfilesManager
    {
      get
      {
        _ConnectToServer ();
        if (_ProfilesManager == null)
          _ProfilesManager = new Profiles.ProfilesManager (this);
        return _ProfilesManager;
      }
    }

    /// <summary>
    /// Taken from ObjectDataManager once and cached. Dispose clears the cache, so a read after a
    /// reconnection fetches it again; the other manager properties below follow the same pattern.
    /// </summary>
    public ApplicationServer.ObjectDataManagment.VirtualContainers.IManager VirtualContainersManager
    {
      get
      {
        _ConnectToServer();

        if (_VirtualContainersManager == null)
          _VirtualContainersManager = ObjectDataManager.VirtualContainersManager;
        
        return _VirtualContainersManager;
      }
    }


    public ApplicationServer.ObjectDataManagment.Views.IViewsManager ViewsManager
    {
      get
      {
        _ConnectToServer();

        if (_ViewsManager == null)
          _ViewsManager = ObjectDataManager.ViewsManager;

        return _ViewsManager;
      }
    }

    /// <summary>
    /// Comes straight from the server session rather than from ObjectDataManager.
    /// </summary>
    public ApplicationServer.Messaging.IManager MessagingManager
    {
      get
      {
        _ConnectToServer();

        if (_MessagingManager == null)
          _MessagingManager = _Session.MessagingManager;
        
        return _MessagingManager;
      }
    }

    public  ApplicationServer.ObjectDataManagment.Categories.IManager ObjectDataCategoriesManager
    {
      get
      {
        _ConnectToServer();

        if (this._ObjectDataCategoriesManager == null)
          this._ObjectDataCategoriesManager = ObjectDataManager.CategoriesManager;

        return this._ObjectDataCategoriesManager;
      }
    }
    
    public ApplicationServer.AccessControl.IManager AccessControlManager
    {
      get
      {
        _ConnectToServer();
        if (this._AccessControlManager == null)
          this._AccessControlManager = _Session.AccessControlManager;

        return this._AccessControlManager;
      }
    }

    public ApplicationServer.ObjectDataManagment.IObjectDataManager ObjectDataManager
    {
      get
      {
        _ConnectToServer();

        if (this._ObjectDataManager == null)
          this._ObjectDataManager = _Session.ObjectDataManager;

        return this._ObjectDataManager;
      }
    }

    public ApplicationServer.ExternalModules.IManager ExternalModuleManager
    {
      get
      {
        _ConnectToServer();

        if (this._ExternalModuleManager == null)
          this._ExternalModuleManager = _Session.ExternalModulesManager;
        
        return this._ExternalModuleManager;
      }
    }

    #region IDisposable Members
    
    public event EventHandler Disposing;

    public event EventHandler Disposed;

    #endregion

    /// <summary>
    /// Built by _InitializeSession, so this only has to connect; a read after Dispose reconnects,
    /// and the new connection builds a fresh holder.
    /// </summary>
    public ICategoriesManagerHolder CategoriesManager
    {
      get
      {
        _ConnectToServer();
        return _CategoriesManager;
      }
    }

    public ILockUIManager LockUIManager
    {
      get
      {
        _ConnectToServer();
        return _LockUIManager;
      }
    }


    public IDocumentTypeManager DocumentTypeManager
    {
      get
      {
        _ConnectToServer();
        return _DocumentTypeManager;
      }
    }

    public ILibraryManager LibraryManager
    {
      get
      {
        _ConnectToServer();
        return _LibraryManager;
      }
    }

    /// <summary>
    /// Providers are used only while the session is disconnected; one added after connecting is not
    /// consulted until the session connects again.
    /// </summary>
    public void AddConnectionProvider (IJalmeZoSessionConnectionProvider connectionProvider)
    {
      _ConnectionProviders.Add (connectionProvider);
    }
    
    public void RemoveConnectionProvider(IJalmeZoSessionConnectionProvider connectionProvider)
    {
      _ConnectionProviders.Remove(connectionProvider);
    }
    
    /// <summary>
    /// Each provider gets a copy of the current connection string by reference and may rewrite it;
    /// only the first provider that returns a session keeps its string, and the rest are skipped.
    /// Example: with providers A and B, where A returns null, B receives the unchanged string, and
    /// if B returns a session along with a changed string, ConnectionString becomes B's value.
    /// </summary>
    private void _ConnectToServer()
    {
      if (Connected)
        return;

      ApplicationServer.ISession server = null;
      if (_ConnectionProviders.Count != 0)
      {
        foreach (var connectionProvider in _ConnectionProviders)
        {
          var cs = ConnectionString;
          server = connectionProvider.Key.GetServerSession(ref cs);
          if (server != null)
          {
            ConnectionString = cs;
            break;
          }
        }

        // If every provider returns null, an exception is thrown, so Connected stays false and the
        // next access tries the whole connection again.
        if (server == null)
          throw new ApplicationException("No connection provider returned a server session.");
      }
      else
        server = (ApplicationServer.ISession)Connector.Connect(ConnectionString);

      // Passes the current ProfileResolver so that a resolver set before connection is used
      // against the new session.
      _InitializeSession(server, null, null, ProfileResolver);
    }
    
    /// <summary>
    /// Reading while the OID is empty or unspecified loads the root object, which chooses the OID.
    /// The setter only stores the value: once the root object is built it is not rebuilt, so set
    /// the OID before the first read of RootObject or RootObjectId.
    /// </summary>
    public IfDS.OID RootObjectId
    {
      get
      {
        if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_RootObjectOID))
          _LoadRootObject();
        return _RootObjectOID;
      }
      set
      {
        _RootObjectOID = value;
      }
    }

    /// <summary>
    /// Set in a finally block once the query has been attempted, so a failed or empty query is not
    /// retried for this session.
    /// </summary>
    bool _UserFoldersLoaded;

    private void _LoadUserFolders ()
    {
      if (_UserFoldersLoaded)
        return;
      _ConnectToServer ();
      try
      {
        // Asks for the four tags of the current user in one call; the indexes below follow this
        // order: private entry point, entry point, auxiliary point, public folder entry points.
        var props = ObjectDataManager.GetProperties(new[] { UserId }, new[] { ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint, ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint, ApplicationServer.AccessControl.Schema.PropertyTags.UserAuxilaryPoint, ApplicationServer.AccessControl.Schema.PropertyTags.PublicFoldersEntryPoints });
        if (props == null)
          return;
        // A value is taken only when its discriminator is the expected type: a single OID for the
        // first three and a multi-valued OID for the last. Any other type leaves the field at its
        // starting value.
        if (props [0][0].Value.Discriminator == DS.ptOID.ConstVal)
          _UserPrivateRootOID = props [0][0].Value.GetoidVal ();
        if (props [0][1].Value.Discriminator == DS.ptOID.ConstVal)
          _UserPublicRootOID = props [0][1].Value.GetoidVal ();
        if (props [0][2].Value.Discriminator == DS.ptOID.ConstVal)
          _UserAuxilaryRootOID = props [0][2].Value.GetoidVal ();

        if (props [0][3].Value.Discriminator == DS.ptmvOID.ConstVal)
          _UserPublicRoot2OIDs = props [0][3].Value.GetMVoidVal ();
      }
      finally
      {
        _UserFoldersLoaded = true;
      }
    }

    private IfDS.OID[] _UserPublicRoot2OIDs;
    /// <summary>
    /// Null when the query returned nothing or the user has no multi-valued public folder entry
    /// points.
    /// </summary>
    public IfDS.OID[] UserPublicRoot2OIDs
    {
      get
      {
        _LoadUserFolders ();
        return _UserPublicRoot2OIDs;
      }
    }

    public IfDS.OID UserPublicRootOID
    {
      get
      {
        _LoadUserFolders ();
        return _UserPublicRootOID;
      }
    }

    public IfDS.OID UserPrivateRootOID
    {
      get
      {
        _LoadUserFolders ();
        return _UserPrivateRootOID;
      }
    }

    public IfDS.OID UserAuxilaryRootOID
    {
      get
      {
        _LoadUserFolders ();
        return _UserAuxilaryRootOID;
      }
    }

    public IObjectHolder RootObject
    {
      get
      {
        _LoadRootObject();
        return _RootObject;
      }
    }
        
    /// <summary>
    /// Chooses the root in steps. An OID set through RootObjectId wins; otherwise the public root
    /// is used; if that is still empty or unspecified and the user is not an administrator, the
    /// private root is used; finally, for any user, the private root is used when the OID is
    /// Unspecified. Example: for an administrator without a public root, the private root is chosen
    /// only when the public root is Unspecified, not when it is merely empty.
    /// </summary>
    private void _LoadRootObject()
    {
      if (_RootObject != null)
        return;

      _ConnectToServer();

      if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_RootObjectOID))
        _RootObjectOID = UserPublicRootOID;

      var userOID = UserId;

      if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_RootObjectOID) && (!_Session.AccessControlManager.UserManagment.IsUserInGroup(userOID, ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID)))
        if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_RootObjectOID))
          _RootObjectOID = UserPrivateRootOID;

      if (ApplicationServer.Converters.OID.IsUnspecified(_RootObjectOID))
        _RootObjectOID = UserPrivateRootOID;

      // The holder has no container, category or parent, and it is kept until Dispose, so later
      // reads reuse it.
      _RootObject = new ObjectHolder(this, _RootObjectOID, null, null, null, null, null, false);
    }

    public IObjectHolder OpenObject(IfDS.OID objectOID)
    {
      return OpenObjectEx(objectOID, null, null, null, null);
    }

    /// <summary>
    /// Opens the object with no fetched attributes and then replaces them with the given tags
    /// through IFetchedAttributes.
    /// </summary>
    public IObjectHolder OpenObject(IfDS.OID objectOID, params IfDS.TPropertyTag[] tags)
    {
      IObjectHolder result = OpenObjectEx(objectOID, null, null, null, null);
      (result as IFetchedAttributes).ReSetFetchedAttributes(tags);
      return result;
    }

    public IObjectHolder OpenObject(IfDS.OID objectOID, params IAttributeDescriptionHolder[] fetchedAttributes)
    {
      return OpenObjectEx(objectOID, null, null, null, fetchedAttributes);
    }

    
    /// <summary>
    /// Only the text after the last directory separator is parsed as an OID, so any leading path is
    /// ignored; for example, from folder/segment only segment is parsed.
    /// </summary>
    public IObjectHolder OpenObject(string locationString, params IAttributeDescriptionHolder[] fetchedAttributes)
    {
      var location = System.IO.Path.GetFileName(locationString);
      IfDS.OID oid = ApplicationServer.Converters.OID.FromString(location);
      return OpenObject(oid, fetchedAttributes);
    }


    /// <summary>
    /// Registers a holder by its Id; until RemoveNewCreatedObject is called, OpenObjectEx and
    /// GetObjectsProperties answer for that OID from this holder instead of the cache.
    /// </summary>
    internal void AppendNewCreatedObject(IObjectHolder objectHolder)
    {
      _NewCreatedObjects[objectHolder.Id] = objectHolder;
    }

    internal void RemoveNewCreatedObject(IObjectHolder objectHolder)
    {
      _NewCreatedObjects.Remove(objectHolder.Id);
    }

    /// <summary>
    /// A registered object comes back as a clone, not as the stored holder. Otherwise each call
    /// builds a new holder, and an empty fetchedAttributes array is treated like null, giving no
    /// attribute collection.
    /// </summary>
    public IObjectHolder OpenObjectEx(IfDS.OID objectOID, IAttributeDescriptionHolder parentContainerAttribute, ICategoryDescriptionHolder category, IObjectHolder parentObject, params IAttributeDescriptionHolder[] fetchedAttributes)
    {
      IObjectHolder newObject;
      if (_NewCreatedObjects.TryGetValue(objectOID, out newObject))
        return ((ObjectHolder)newObject).InternalClone(true);//чтобы открыть версию под конкретным менеджером

      return new ObjectHolder(this, objectOID, parentContainerAttribute, category, parentObject, null, fetchedAttributes != null&&fetchedAttributes.Length>0 ? 
        new Collections.AttributeCollection(fetchedAttributes) : null, false);
    }

    /// <summary>
    /// The user id is asked from the server only while the cached value is empty or unspecified;
    /// after that the cached value is returned.
    /// </summary>
    private void _LoadUserOID()
    {
      _ConnectToServer();

      if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_UserOID))
        _UserOID = ((FD.IUserSession)_Session).UserId;
    }

    private IfDS.OID _ActingUserOID;
    private void _LoadActingUserOID()
    {
      _ConnectToServer();

      if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_ActingUserOID))
        _ActingUserOID = AccessControlManager.RoleManager.ActingUserOID;
    }

    private void _LoadActAsUserOID()
    {
      _ConnectToServer();

      if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_ActAsUserOID))
        _ActAsUserOID = AccessControlManager.RoleManager.ActAsUserOID;
    }

    public IfDS.OID ActAsUserOID
    {
      get
      {
        this._LoadActAsUserOID();
        return _ActAsUserOID;
      }
    }
    
    public IfDS.OID ActingUserOID
    {
      get
      {
        this._LoadActingUserOID();
        return _ActingUserOID;
      }
    }
        
    public IfDS.OID UserId
    {
      get
      {
        _LoadUserOID();
        return _UserOID;
      }
    }

    private IViewSite _ViewSite;
    public IViewSite ViewSite
    {
      get { return _ViewSite; }
      set { _ViewSite = value; }
    }

    /// <summary>
    /// Wraps the single OID in an array and returns its row from GetObjectsProperties, or null when
    /// no row comes back.
    /// </summary>
    public IPropertyValueHolder[] GetObjectProperties(IfDS.OID objectOID, params IfDS.TPropertyTag[] propertyTags)
    {
      var returnedValues = GetObjectsProperties(new[] { objectOID }, propertyTags);
      if (returnedValues != null && returnedValues.Length>0)
        return returnedValues[0];
      return null;
    }

    public IPropertyValueHolder[] GetObjectProperties(IObjectHolder objectHolder, params IfDS.TPropertyTag[] propertyTags)
    {
      var returnedValues = GetObjectsProperties(new[] { objectHolder }, propertyTags);
      if (returnedValues != null && returnedValues.Length > 0)
        return returnedValues[0];
      return null;
    }

    /// <summary>
    /// Only the Ids are used, in the same order, so the result rows line up with the given holders.
    /// </summary>
    public  IPropertyValueHolder[][] GetObjectsProperties(IObjectHolder[] objects, params IfDS.TPropertyTag[] propertyTags)
    {
      if (objects == null)
        throw new ArgumentNullException("objects");
      IfDS.OID[] oids = new IfDS.OID[objects.Length];
      for (int i = 0; i < objects.Length; i++)
      {
        oids[i] = objects[i].Id;
      }
      return GetObjectsProperties(oids, propertyTags);
    }

    /// <summary>
    /// The cache is asked for all OIDs in one call, and the loop expects one entry per OID in the
    /// same order. For a registered new object, the row is built from the holder's own values, one
    /// per tag in tag order, instead of from its cache entry.
    /// </summary>
    public IPropertyValueHolder[][] GetObjectsProperties(IfDS.OID[] objectOIDs, params IfDS.TPropertyTag[] propertyTags)
    {
      if (objectOIDs == null)
        throw new ArgumentNullException("objectOIDs");

      if (propertyTags == null)
        throw new ArgumentNullException("propertyTags");

      var objectValueHolders = _CacheManager.GetProperties(objectOIDs, propertyTags);
      IPropertyValueHolder[][] returnedValues = new IPropertyValueHolder[objectValueHolders.Length][];
      for (int i = 0; i < objectOIDs.Length; i++)
      {
        IObjectHolder newObject;
        if (!_NewCreatedObjects.TryGetValue(objectOIDs[i], out newObject))
          returnedValues[i] = objectValueHolders[i].GetProperties(propertyTags).ToArray();
        else
        {
          returnedValues[i] = new IPropertyValueHolder[propertyTags.Length];
          for (int p = 0; p < propertyTags.Length; p++)
          {
            returnedValues[i][p] = newObject[propertyTags[p]].PropertyValueHolder;
          }
        }
      }
      return returnedValues;
    }

    /// <summary>
    /// Returns the single entry from GetObjectsDisplayNames, or null if none comes back.
    /// </summary>
    public string GetObjectDisplayName(IfDS.OID objectOID)
    {
      string result = null;
      var displayValues = GetObjectsDisplayNames(new[] { objectOID });
      if (displayValues != null && displayValues.Length > 0)
        result = displayValues[0];
      return result;
    }

    /// <summary>
    /// A null or empty list returns an empty array without connecting. For each object the tag
    /// comes from its category's display attribute, or falls back to the generic DisplayName tag
    /// when the category or its display attribute is null. All chosen tags are fetched from the
    /// cache in one call, so registered new objects are not consulted here.
    /// </summary>
    public string [] GetObjectsDisplayNames(params IfDS.OID [] objectOIDs)
    {
      if (objectOIDs == null || objectOIDs.Length == 0)
        return new string [0];

      var objectCategories  =  CategoriesManager.GetObjectsCategories(objectOIDs);
      List<IfDS.TPropertyTag[]> attributesToFetch = new List<IfDS.TPropertyTag[]>();
      foreach (var category in objectCategories)
      {
        if (category != null && category.DisplayAttribute != null)
          attributesToFetch.Add(new[] { category.DisplayAttribute.Tag });
        else
          attributesToFetch.Add(new[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });
      }
      var objectValueHolders = _CacheManager.GetProperties(objectOIDs, attributesToFetch.ToArray());
      string[] returnedValues = new string[objectValueHolders.Length];
      for (int i = 0; i < objectValueHolders.Length; i++)
      {
        var displayValue = objectValueHolders[i].GetProperties(attributesToFetch[i]).ToArray();
        // A name is used only when exactly one value comes back and it is an 8-bit or Unicode
        // string. Example: a display attribute that holds a number yields Resource.WithoutName for
        // that object.
        if (displayValue.Length == 1 && displayValue[0] != null && (displayValue[0].Property.Discriminator == DS.ptString8.ConstVal || displayValue[0].Property.Discriminator == DS.ptUnicodeString.ConstVal))
        {
          if (displayValue[0].Property.Discriminator == DS.ptString8.ConstVal)
            returnedValues[i] = displayValue[0].Property.GetstrVal();
          else
            if (displayValue[0].Property.Discriminator == DS.ptUnicodeString.ConstVal)
              returnedValues[i] = displayValue[0].Property.GetwstrVal();
          continue;
        }

        returnedValues[i] = Resource.WithoutName;
      }
      return returnedValues;
    }

    /// <summary>
    /// Turns holders into OIDs and attribute descriptions into tags, keeping their order; a null
    /// array stays null and is passed on unchanged.
    /// </summary>
    public IObjectContainer _InternalOpenMultiParentObjectsContainer(IObjectHolder[] parentObjects, IAttributeDescriptionHolder[] containerAttributes, bool queryAsChildrenContainer)
    {
      IfDS.OID[] parentOIDs = null;
      if (parentObjects != null)
      {
        parentOIDs = new IfDS.OID[parentObjects.Length];
        for (int i = 0; i < parentObjects.Length; i++)
        {
          parentOIDs[i] = parentObjects[i].Id;
        }
      }

      IfDS.TPropertyTag[] containerTags = null;
      if (containerAttributes != null)
      {
        containerTags = new IfDS.TPropertyTag[containerAttributes.Length];
        for (int i = 0; i < containerAttributes.Length; i++)
        {
          containerTags[i] = containerAttributes[i].Tag;
        }
      }
      return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerTags, queryAsChildrenContainer);
    }

    public IObjectContainer _InternalOpenMultiParentObjectsContainer(IfDS.OID[] parentOIDs, IAttributeDescriptionHolder[] containerAttributes, bool queryAsChildrenContainer)
    {
      IfDS.TPropertyTag[] containerTags = null;
      if (containerAttributes != null)
      {
        containerTags = new IfDS.TPropertyTag[containerAttributes.Length];
        for (int i = 0; i < containerAttributes.Length; i++)
        {
          containerTags[i] = containerAttributes[i].Tag;
        }
      }
      return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerTags, queryAsChildrenContainer);
    }

    /// <summary>
    /// Every container overload ends here; queryAsChildrenContainer is true for the children
    /// variants and false for the parent and global ones.
    /// </summary>
    public IObjectContainer _InternalOpenMultiParentObjectsContainer(IfDS.OID[] parentOIDs, IfDS.TPropertyTag[] containerTags, bool queryAsChildrenContainer)
    {
      return new ObjectContainer(parentOIDs, containerTags, queryAsChildrenContainer, _CacheManager, this, null, null);
    }

    public IObjectContainer OpenMultiParentChildrenObjectsContainer(IObjectHolder[] parentObjects, params IAttributeDescriptionHolder[] containerAttributes)
    {
      return _InternalOpenMultiParentObjectsContainer(parentObjects, containerAttributes, true);
    }

    public IObjectContainer OpenMultiParentParentObjectsContainer(IObjectHolder[] parentObjects, params IAttributeDescriptionHolder[] containerAttributes)
    {
      return _InternalOpenMultiParentObjectsContainer(parentObjects, containerAttributes, false);
    }

    public IObjectContainer OpenMultiParentChildrenObjectsContainer(IfDS.OID[] parentOIDs, params IAttributeDescriptionHolder[] containerAttributes)
    {
      return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerAttributes, true);
    }

    public IObjectContainer OpenMultiParentChildrenObjectsContainer(IfDS.OID[] parentOIDs, params IfDS.TPropertyTag[] containerTags)
    {
      return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerTags, true);
    }

    public IObjectContainer OpenMultiParentParentObjectsContainer(IfDS.OID[] parentOIDs, params IAttributeDescriptionHolder[] containerAttributes)
    {
      return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerAttributes, false);
    }

    /// <summary>
    /// The cast selects the OID overload, because a bare null would match more than one overload.
    /// </summary>
    public IObjectContainer OpenGlobalObjectsContainer(IAttributeDescriptionHolder[] containerAttributes)
    {
      return _InternalOpenMultiParentObjectsContainer((IfDS.OID[])null, containerAttributes, false);
    }

    /// <summary>
    /// Builds an ObjectContainerEx over a fixed list of OIDs instead of over parents and container
    /// attributes.
    /// </summary>
    public IObjectContainer OpenDetachedObjectsContainer(IfDS.OID[] objectOIDs)
    {
      return new ObjectContainerEx(this, objectOIDs, _CacheManager);
    }

    /// <summary>
    /// Does not connect, so it is null before the first connection and after Dispose.
    /// </summary>
    public ApplicationServer.Events.IEventManager EventManager
    {
      get
      {
        return _EventManager;
      }
    }

    public ICacheManager CacheManager
    {
      get 
      {
        return _CacheManager;
      }
    }

    /// <summary>
    /// Gives code in the same assembly the concrete cache manager; public callers see it only
    /// through ICacheManager.
    /// </summary>
    internal Cache.CacheManager InternalCacheManager
    {
      get
      {
        return _CacheManager;
      }
    }

    private Guid? _ServerGuid;
    /// <summary>
    /// Built once from the server UID fields, in the order the Guid constructor takes them: one
    /// 32-bit value, two 16-bit values, then eight bytes.
    /// </summary>
    public Guid ServerGUID
    {
      get 
      {
        _ConnectToServer();
        if (!_ServerGuid.HasValue)
        {
          var dceuuid = ((FD.IUserSession)_Session).AccessRoot.ServerUID;
          _ServerGuid = new Guid(dceuuid.Data1, dceuuid.Data2, dceuuid.Data3, dceuuid.Data40, dceuuid.Data41, dceuuid.Data42, dceuuid.Data43, dceuuid.Data44, dceuuid.Data45, dceuuid.Data46, dceuuid.Data47);
        }
        return _ServerGuid.Value; 
      }
    }

    /// <summary>
    /// Built on the first read without connecting; Dispose releases it on a background thread.
    /// </summary>
    public IBackgroundTaskManager BackgroundTaskManager
    {
      get
      {
        if (_SessionBackgroundTaskManager == null)
          _SessionBackgroundTaskManager = new BackgroundTaskManager(this);
        return _SessionBackgroundTaskManager;
      }
    }

    private IBusinessLogicManager _BusinessLogicManager;
    /// <summary>
    /// Built on the first read without connecting, and bound to this session.
    /// </summary>
    public IBusinessLogicManager BusinessLogicManager
    {
      get
      {
        if (_BusinessLogicManager == null)
          _BusinessLogicManager = new BusinessLogicManager(this);
        return _BusinessLogicManager;
      }
    }
   
    /// <summary>
    /// Returning null gives the remoting object an unlimited lease, so remote clients can reach it
    /// until Dispose disconnects it.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      return null;
    }

    /// <summary>
    /// Two sessions are equal when their connection strings match through ConnectionStringHolder.
    /// If either connection string is null, or the other object is not a JalmeZoSession, the
    /// comparison falls back to an ordinal comparison of UniqueName.
    /// </summary>
    public override bool Equals(object obj)
    {
      IJalmeZoSession session = obj as IJalmeZoSession;
      if (session == null)
        return false;
      
      JalmeZoSession sessionInternal = (obj as JalmeZoSession);

      if (session.ConnectionString == null || this.ConnectionString == null || sessionInternal == null)
        return (String.Compare(session.UniqueName, this.UniqueName) == 0);

      return _ConnectionStringHolder.Equals(sessionInternal._ConnectionStringHolder);
    }

    /// <summary>
    /// Uses the connection string holder when one is set and UniqueName otherwise. The holder
    /// changes whenever ConnectionString is reassigned, including when a provider rewrites the
    /// string during connection.
    /// </summary>
    public override int GetHashCode()
    {
      if (_ConnectionStringHolder == null)
        return UniqueName.GetHashCode();

      return _ConnectionStringHolder.GetHashCode();
    }

    public override string ToString()
    {
      return ConnectionString;
    }
    
    #region Destructor

    /// <summary>
    /// Disposing is raised first, while all managers can still be reached. The references are then
    /// cleared, and the background task manager, cache manager, owned event manager, root object
    /// and server session are disposed on a thread-pool thread. Disposed is raised without waiting
    /// for that work to finish.
    /// </summary>
    public void Dispose()
    {
      var disposing = Disposing;
      if (disposing != null)
        disposing(this, EventArgs.Empty);

      _AccessControlManager = null;
      _ObjectDataManager    = null;
      _ExternalModuleManager = null;

      _CategoriesManager = null;

      _DocumentTypeManager = null;
      _LibraryManager = null;

      _ObjectDataCategoriesManager = null;

      _MessagingManager = null;

      _ViewsManager = null;
      _VirtualContainersManager = null;
      _LockUIManager = null;

      // The instances are copied to locals before the fields are cleared, so the background work
      // disposes exactly what this session held, even if a later reconnection fills the fields
      // again.
      var tempSessionBackgroundTaskManager = _SessionBackgroundTaskManager;
      var tempCacheManager             = this._CacheManager;
      var tempEventManager             = this._EventManager as ApplicationServer.Events.EventManager;
      var tempRootObject               = this._RootObject;
      var tempServer                   = this._Session;
      var tempUserSettingsManager      = this._UserSettingsManager;

      this._SessionBackgroundTaskManager = null;
      this._CacheManager = null;
      this._EventManager    = null;
      this._RootObject      = null;
      this._Session         = null;
      this._UserSettingsManager = null;

      _GroupCache = null;

      System.Threading.ThreadPool.QueueUserWorkItem((asynchObj) =>
      {
        // Each disposal has its own try block, so a failure in one still lets the others run.
        try
        {
          Disposable.TryDisposeAndClear(ref tempSessionBackgroundTaskManager);
        }
        catch
        {
        }

        try
        {
          Disposable.TryDisposeAndClear(ref tempCacheManager);
        }
        catch
        {
        }

        try
        {
          // Clearing the flag first means the owned event manager is disposed at most once through
          // this path.
          if (_DisposeEventManager)
          {
            _DisposeEventManager = false;
            Disposable.TryDisposeAndClear(ref tempEventManager);
          }
        }
        catch
        {
        }

        try
        {
          Disposable.TryDisposeAndClear(ref tempRootObject);
        }
        catch
        {
        }

        try
        {
          Disposable.TryDisposeAndClear(ref tempServer);
        }
        catch
        {
        }
      });

      // Stops remote clients from reaching this instance through remoting.
      RemotingServices.Disconnect(this);

      GC.SuppressFinalize(this);
      
      if (Disposed != null)
        Disposed(this, EventArgs.Empty);
    }

    #endregion
    
    #region Helper(s)
    public event EventHandler ConnectedToServer;
    #endregion Helper(s)    

    #region IJalmeZoSession Members

    /// <summary>
    /// Turns the two failure results into exceptions with localized messages; any other result
    /// returns normally.
    /// </summary>
    internal static void CheckObjectResult(ApplicationServer.ObjectDataManagment.ObjectResult objectResult)
    {
      switch (objectResult)
      { 
        case ApplicationServer.ObjectDataManagment.ObjectResult.NotExist:
          throw new ApplicationException(global::Dravodor.JalmeZo.ObjectModel.Data.Resource.SubObjectNotExists);
        case ApplicationServer.ObjectDataManagment.ObjectResult.AccessDenied:
          throw new ApplicationException(global::Dravodor.JalmeZo.ObjectModel.Data.Resource.AccessDenied);
      }
    }
    
    /// <summary>
    /// Built locally on the first read and needs no connection.
    /// </summary>
    public IConfiguration Configuration
    {
      get
      {
        if (_Configuration == null)
          _Configuration = new Configuration();
        return _Configuration;
      }
    }

    /// <summary>
    /// Wraps the server's transaction manager together with this session's event manager; it reads
    /// _Session directly, so the session must be connected first.
    /// </summary>
    public Dravodor.JalmeZo.ApplicationServer.ITransactionManager TransactionManager
    {
      get
      {
        if (_TransactionManager == null)
          _TransactionManager = new TransactionManagerImpl(_Session.TransactionManager, this.EventManager);
        return _TransactionManager;
      }
    }
    
    /// <summary>
    /// Built on the first read without connecting; it is separate from ViewsManager, which comes
    /// from the server.
    /// </summary>
    public IViewManager ViewManager
    {
      get
      {
        if (_ViewManager == null)
          _ViewManager = new ViewsManager(this);
        return _ViewManager;
      }
    }
    
    /// <summary>
    /// The manager is stored before Initialize runs, so code called from Initialize that reads this
    /// property gets the same instance instead of building another.
    /// </summary>
    public ApplicationServer.UserSettings.IUserSettingsManager UserSettingsManager
    {
      get
      {
        if (_UserSettingsManager == null)
        {
          _UserSettingsManager = new UserSettingsManager();
          _UserSettingsManager.Initialize(this);
        }
        return _UserSettingsManager;
      }
    }

    /// <summary>
    /// Goes through the Session property, so reading it connects if needed.
    /// </summary>
    public DateTime UTCTime
    {
      get
      {
        return Session.UTCTime;
      }
    }

    #region Properties
    /// <summary>
    /// Null means "not fetched yet", as told apart from a Features value that has
    /// been fetched.
    /// </summary>
    private ApplicationServer.Features _FeaturesProvider;

    /// <summary>
    /// The first read connects through ObjectDataManager; later reads return the cached value.
    /// </summary>
    public Dravodor.JalmeZo.ApplicationServer.Features FeaturesProvider
    {
      get
      {
        if (_FeaturesProvider == null)
          _FeaturesProvider = ObjectDataManager.Features;
        return _FeaturesProvider;
      }
    }
    #endregion Properties

    #region Additional methods

    /// <summary>
    /// The lock makes concurrent callers share one messaging folder cache and makes them take turns
    /// at its lookups.
    /// </summary>
    public IfDS.OID[] GetSpecialMessagingFolders(params SpecialMessagingFolder[] folderTypes)
    {
      lock (_LockRoot)
      {
        if (_MessagingFoldersCache == null)
          _MessagingFoldersCache = new Messaging.MessagingFolderCache(this);

        return _MessagingFoldersCache.GetSpecialMessagingFolders(folderTypes);
      }
    }

    /// <summary>
    /// Returns the first entry of a one-element query.
    /// </summary>
    public IfDS.OID GetSpecialMessagingFolder(SpecialMessagingFolder folderType)
    {
      return GetSpecialMessagingFolders(new SpecialMessagingFolder[] { folderType })[0];
    }

    /// <summary>
    /// Sends one source parent and container, one destination parent and container, and all moved
    /// objects as one group. Only the first result is checked, and NotExist or AccessDenied becomes
    /// an exception. It reads _Session directly, so the session must be connected.
    /// </summary>
    public void MoveChildren(IObjectHolder sourceParentObject, IAttributeDescriptionHolder sourceContainerAttribute, IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute, params IObjectHolder [] objects2Move)
    {
      var objectsOIDs2Copy = _ObjectHoldersToOIDArray(objects2Move);

      var results = _Session.ObjectDataManager.MoveChildren(new IfDS.OID [] {sourceParentObject.Id}, new IfDS.TPropertyTag [] {sourceContainerAttribute.Tag},
                                                            new IfDS.OID [] {destinationParentObject.Id}, new IfDS.TPropertyTag [] {destinationContainerAttribute.Tag},
                                                            new IfDS.OID [][]{objectsOIDs2Copy});
      if (results != null)
        CheckObjectResult(results[0].ObjectResult);
    }

    /// <summary>
    /// Keeps the order of the holders, so the OIDs line up with the input.
    /// </summary>
    private static IfDS.OID [] _ObjectHoldersToOIDArray(IObjectHolder [] objects2Move)
    {
      var objectsOIDs2Copy = new IfDS.OID[objects2Move.Length];
      for (int i = 0; i < objects2Move.Length; ++i)
        objectsOIDs2Copy[i] = objects2Move[i].Id;
      return objectsOIDs2Copy;
    }

    public IfDS.OID [] CopyObjects(IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute, IObjectHolder [] sourceObjects, params IAttributeDescriptionHolder [] attributesToExclude)
    {
      if (sourceObjects == null)
        throw new ArgumentNullException("sourceObjects");

      var objectsOIDs2Copy = _ObjectHoldersToOIDArray(sourceObjects);

      return CopyObjects(destinationParentObject, destinationContainerAttribute, objectsOIDs2Copy, attributesToExclude);
    }

    /// <summary>
    /// The copy runs on the session that owns the destination object, which may be a different
    /// JalmeZoSession from this one. Null entries in attributesToExclude leave default tags at
    /// those positions. When there are no exclusions, null is passed instead of an empty array. The
    /// return value holds the new OIDs for the single destination.
    /// </summary>
    public IfDS.OID [] CopyObjects(IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute, IfDS.OID [] sourceObjectsOIDs, params IAttributeDescriptionHolder [] attributesToExclude)
    {
      if (destinationParentObject == null)
        throw new ArgumentNullException("destinationParentObject");

      if (destinationContainerAttribute == null)
        throw new ArgumentNullException("destinationContainerAttribute");

      if (sourceObjectsOIDs == null)
        throw new ArgumentNullException("sourceObjectsOIDs");

      // кол-во атрибутов, исключаемых при копировании
      var attributesToExcludeCount = attributesToExclude == null ? 0 : attributesToExclude.Length;
      var attributesToExcludeTags  = new IfDS.TPropertyTag[attributesToExcludeCount];

      if (attributesToExclude != null)
        for (int i = 0; i < attributesToExclude.Length; i++)
          if (attributesToExclude[i] != null)
            attributesToExcludeTags[i] = attributesToExclude[i].Tag;

      var session = ((ISessionHolder)destinationParentObject).Session;

      var copyInfo = session.ObjectDataManager.CopyObjects(new IfDS.OID [][] { sourceObjectsOIDs },
                                                                      new IfDS.OID [] { destinationParentObject.Id },
                                                                      new IfDS.TPropertyTag [] { destinationContainerAttribute.Tag },
                                                                      attributesToExcludeTags.Length == 0 ? null : attributesToExcludeTags);

      // Only one destination was sent, so only the first row of the server's result is returned.
      return copyInfo[0];
    }


    /// <summary>
    /// Passing null for the exclusions resolves to the holder overload, which checks sourceObjects
    /// before converting them.
    /// </summary>
    public IfDS.OID [] CopyObjects(IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute, params IObjectHolder [] sourceObjects)
    {
      return CopyObjects(destinationParentObject, destinationContainerAttribute, sourceObjects, null);
    }

    private IfDS.OID[] _UsersCurrentUserCanActAs;
    /// <summary>
    /// Cached after the first read. A null or empty answer from the server is stored as an empty
    /// array, so callers never get null and the server is not asked again; Dispose does not clear
    /// this cache.
    /// </summary>
    public IfDS.OID[] UsersCurrentUserCanActAs
    {
      get 
      {
        if (_UsersCurrentUserCanActAs != null)
          return _UsersCurrentUserCanActAs;

        var usersCurrentUserCanActAs = AccessControlManager.RoleManager.GetUsersCurrentUserCanActAs();

        if ((usersCurrentUserCanActAs == null) || (usersCurrentUserCanActAs.Length == 0))
          _UsersCurrentUserCanActAs = new IfDS.OID[0];
        else
          _UsersCurrentUserCanActAs = usersCurrentUserCanActAs;
        
        return _UsersCurrentUserCanActAs; 
      }
    }
    #endregion Additional methods
    
    #endregion
  }
}
