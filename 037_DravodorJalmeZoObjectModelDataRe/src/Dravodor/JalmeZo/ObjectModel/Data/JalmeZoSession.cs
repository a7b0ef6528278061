using System;
using System.Collections.Generic;
using FD = Dravodor.JalmeZo.ApplicationServer.AccessControl.Rights;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using CAT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.CategoriesManagment.DataStructures;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.Cache;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.Data.BackgroundTasks;
using Microsoft.VisualBasic.Devices;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    /// <summary>
    /// Representation of Session with JalmeZo Server.
    /// </summary>
	public class JalmeZoSession : MarshalByRefObject, IJalmeZoSession, IDisposable
	{
		#region Remote Logon Support

		#region RemoteLogon Variables
		/// <summary>
		/// Instance Identifier
		/// </summary>
        private Guid _UniqueInstanceIdentifier = Guid.Empty;
        
        /// <summary>
        /// Represents the unique identifier of the distributed object.
        /// </summary>
        /// <remarks>
        /// This unique identifier is generated the first time it is requested.
        /// </remarks>
        public Guid UniqueInstanceIdentifier
        {
            get
            {
                // The identifier is created on first read and then stays fixed. Guid.Empty is used
                // as the "not yet generated" marker, which is possible because NewGuid does not
                // return it.
                if (_UniqueInstanceIdentifier == Guid.Empty)
                {
                    _UniqueInstanceIdentifier = Guid.NewGuid();
                }

                return _UniqueInstanceIdentifier;
            }
        }

        /// <summary>
        /// Represents the current profile being used.
        /// </summary>
        private DS.OID _CurrentProfile = OID.Empty;

        /// <summary>
        /// Represents the connection points to the application server.
        /// </summary>
        private Set<IJalmeZoSessionConnectionProvider> _ConnectionProviders = new Set<IJalmeZoSessionConnectionProvider>();

        /// <summary>
        /// Holds that created object that were not saved yet.
        /// </summary>
        /// <remarks>
        /// All non-temporary objects that were created will be kept inside this table until they 
        /// be attached to some container so during their lifetime if artificial ids (non server one)
        /// has changes keeping references with then will not be possible. thatis why it is  important that after changing the id 
        /// you remove the value under its old id and under its new id set the value object.
        /// </remarks>
        private Dictionary<DS.OID, IObjectHolder> _NewCreatedObjects = new Dictionary<DS.OID, IObjectHolder>(OID.EqualityComparer.Instance);
        #endregion

		/// <summary>
		/// Constructs a new JalmeZo session object.
		/// </summary>
		/// <param name="uniqueName">The unique name of the session.</param>
		/// <param name="connectionString">
		/// <para>A connection string that describes a way to connect to the JalmeZo server.</para>
		/// <para>By default, the connection string has the format - ccp://&lt;hostname or IP address&gt;:&lt;port&gt;. For example ccp://localhost:3533 where 3533 is the ccp server default port.</para>
		/// <para>Form more information see JalmeZo.ApplicationServer.Connection.Connector.Connect() method.</para>
		/// </param>
		public JalmeZoSession(string uniqueName, string connectionString)
            : this(uniqueName, connectionString, null)
		{ }

        /// <summary>
        /// Constructs a new JalmeZo session object with a profile resolver.
        /// </summary>
        /// <param name="uniqueName">The unique name of the session.</param>
        /// <param name="connectionString">
        /// <para>A connection string that describes a way to connect to the JalmeZo server.</para>
        /// <para>By default, the connection string has the format - ccp://&lt;hostname or IP address&gt;:&lt;port&gt;. For example ccp://localhost:3533 where 3533 is the ccp server default port.</para>
        /// <para>Form more information see JalmeZo.ApplicationServer.Connection.Connector.Connect() method.</para>
        /// </param>
        /// <param name="profileResolver">the profile resolver to be initial created profile resolver </param>
        public JalmeZoSession(string uniqueName, string connectionString, IProfileResolver profileResolver)
        {
            _UniqueName = uniqueName;
            _ConnectionString = connectionString;
            _ProfileResolver = profileResolver;
        }

		/// <summary>
		/// Constructs a new JalmeZo session object
		/// </summary>
		/// <param name="serverContext">The server session object to decorate.</param>
		/// <param name="uniqueName">The unique name of the session.</param>
		/// <param name="connectionString">
		/// <para>A connection string that describes a way to connect to the JalmeZo server.</para>
		/// <para>By default, the connection string has the format - ccp://&lt;hostname or IP address&gt;:&lt;port&gt;. For example ccp://localhost:3533 where 3533 is the ccp server default port.</para>
		/// <para>Form more information see JalmeZo.ApplicationServer.Connection.Connector.Connect() method.</para>
		/// </param>
		public JalmeZoSession(ISession serverContext, string uniqueName, string connectionString)
            : this(uniqueName, connectionString, null)
        {
			_InitializeSession(serverContext, null, null, null, null);
        }

        /// <summary>
        /// Constructs a new JalmeZo session object with human viewable profile
        /// </summary>
        /// <param name="serverContext">The server session object to decorate.</param>
        /// <param name="uniqueName">The unique name of the session.</param>
        /// <param name="connectionString">
        /// <para>A connection string that describes a way to connect to the JalmeZo server.</para>
        /// <para>By default, the connection string has the format - ccp://&lt;hostname or IP address&gt;:&lt;port&gt;. For example ccp://localhost:3533 where 3533 is the ccp server default port.</para>
        /// <para>Form more information see JalmeZo.ApplicationServer.Connection.Connector.Connect() method.</para>
        /// </param>
        /// <param name="profileResolver">the profile resolver to be initial created profile resolver </param>
        public JalmeZoSession(ISession serverContext, string uniqueName, string connectionString, IProfileResolver profileResolver)
            : this(uniqueName, connectionString, profileResolver)
        {
            _InitializeSession(serverContext, null, null, null, profileResolver);
        }

        /// <summary>
		/// Constructs a new JalmeZo session object
		/// </summary>
		/// <param name="remoteSession">The remote session to decorate, it describes all the configuration of the session.</param>
		public JalmeZoSession(IJalmeZoSession remoteSession)
            : this(remoteSession.UniqueName, remoteSession.ConnectionString, remoteSession.ProfileResolver)
		{
            _InitializeSession(remoteSession.Session, remoteSession.EventManager, remoteSession.CacheManager, remoteSession.CategoriesManager, remoteSession.ProfileResolver);
		}

        /// <summary>
        /// Represents the identifier of the profile that defined for the session
        /// <seealso cref="ProfileResolver"/>.
        /// </summary>
        public DS.OID CurrentProfile
        {
            get
            {
                // When no profile has been recorded yet, the resolver is queried lazily without
                // applying anything, and its out value is cached regardless of the returned flag.
                // This reads the id but does not load the profile into Configuration.
                if (OID.IsEmptyOrUnspecified(_CurrentProfile) && (ProfileResolver != null))
                {
                    ProfileResolver.GetProfileId(this, out _CurrentProfile);
                }

                return _CurrentProfile;
            }
        }

        /// <summary>
        /// Notifies that the session is already connected to the application server (for remote session).
        /// </summary>
		public bool Connected
		{
			get
			{
                // Connected reports only whether a server session object is held. It does not
                // check whether that session is still reachable.
                return _Session != null;
			}
        }

        /// <summary>
        /// Holds the connection string to locate the session.
        /// </summary>
        private string _ConnectionString;

        /// <summary>
        /// Represents the connection string to locate the session.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _ConnectionString;
            }
        }

        /// <summary>
        /// Holds the configurable settings of the client also throw remote methods.
        /// </summary>
        private Configuration _Configuration = null;

        /// <summary>
		/// Initializes the session object with the server session object.
		/// </summary>
		/// <param name="serverContext">The server session object ot decorate.</param>
		private void _InitializeSession(ISession serverContext, IEventManager eventManager, ICacheManager cacheManager, ICategoriesManagerHolder categoriesManagerHolder, IProfileResolver profileResolver)
		{
            cacheManager = null;
            

            // Get up and running session.
            FD.IUserSession serverSession = (FD.IUserSession)serverContext;
            // The cast requires the server context to be an FD.IUserSession, otherwise it throws
            // InvalidCastException. A null AccessRoot is rejected before any manager is cached, so
            // Connected stays false for an unusable server.
            FD.IAccessRoot rootAccess = serverSession.AccessRoot;
            if (rootAccess == null)
            {
                throw new ApplicationException(Properties.Resources.YouTryToConnectToOldVersionServer);
            }

			_ProfileResolver = profileResolver;
			
            // _Session is assigned before the managers are read from it. From this point on
            // Connected is true, so _ConnectToServer called by code run during initialization will
            // not reconnect recursively.
            _Session = serverContext;

			// Get up and running managers.
			_AccessControlManager = _Session.AccessControlManager;
			_ObjectDataManager = _Session.ObjectDataManager;
			_ExternalModuleManager = _Session.ExternalModulesManager;
			// An event manager created here is owned by this session and is disposed in Dispose.
			// One passed in by a remote session belongs to its creator and is left alone.
			if (eventManager == null)
			{
				_EventManager = new EventManager(_Session, false);
                _DisposeEventManager = true;
			}
			else
			{
				_EventManager = eventManager;
			}
			// Fetch Categories Manager
            _CategoriesManager = new CategoriesManagerHolder(this, categoriesManagerHolder);

			// Fetch Cache Manager
			if (cacheManager != null)
			{
				_CacheManager = new CacheManager(cacheManager, _EventManager);
			}
			else
			{
                _CacheManager = new CacheManager(this);
            }

            // ConnectedToServer is raised before the profile is resolved. Handlers therefore see a
            // connected session whose Configuration does not yet hold the profile provider.
            if (ConnectedToServer != null)
            {
                ConnectedToServer(this, EventArgs.Empty);
            }

            // Profile resolution happens only after every manager is set up, because _ApplyProfile
            // reads UserId and ProfilesManager, which need the live session.
            if (_ProfileResolver != null)
            {
                _ResolveProfile();
            }
		}

        /// <summary>
        /// Represents a resolver object used to resolve the appropriate profile that should be attached to this session.
        /// </summary>
        /// <remarks>
        /// If the property is <c>null</c>, No profile will be loaded unless the property will be set with resolver. 
        /// Note that if this property is set after the session object initialized so loading the required profile will 
        /// happend at the moment the property has began assigned.
        /// </remarks>
        public IProfileResolver ProfileResolver
        {
            get
            {
                return _ProfileResolver;
            }
            set
            {
                _ProfileResolver = value;

                // Setting a resolver on a disconnected session only stores it; resolution is
                // deferred to the connect in _ConnectToServer. On a connected session it resolves
                // and applies the profile immediately. Each such assignment adds another provider
                // to Configuration.
                if ((_ProfileResolver != null) && (Connected))
                {
                    _ResolveProfile();
                }
            }
        }

        /// <summary>
        /// Resolved the profile id to which the session will be connected
        /// </summary>
        private void _ResolveProfile()
        {
            DS.OID profileId;
            // The profile is applied first and only then recorded as current, and only when the
            // resolver reports success. An id obtained without success is not stored.
            if (_ProfileResolver.GetProfileId(this, out profileId))
            {
                _ApplyProfile(profileId);
                _CurrentProfile = profileId;
            }
        }

        /// <summary>
        /// Gets the ID of the profile to which this session should be bound and parse its content into session configuraiton.
        /// </summary>
        /// <param name="profileId"></param>
        private void _ApplyProfile(DS.OID profileId)
        {
            if (OID.IsEmptyOrUnspecified(profileId))
            {
                return;
            }

            // The administrator can skip loading the profile by holding the Shift key.
            if (new Keyboard().ShiftKeyDown && OID.Equals(UserId, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
            {
                return;
            }

            Profile profile = new Profile();
            // Any failure while opening or parsing the profile is swallowed, and the session
            // continues with the configuration it already has. The profile provider is added only
            // after Load succeeds.
            try
            {
                using (Stream stream = ProfilesManager.OpenProfileData(profileId, BinaryStreamAccessMode.OpenRead))
                {
                    profile.Load(stream);
                }

                // The profile was fetched ok then we add it to be binding with the Configuration
                this.Configuration.AddProvider(profile);
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
		/// Holds the name of the session.
		/// </summary>
		private string _UniqueName;

		/// <summary>
		/// Gets the name of the session.
		/// </summary>
        public string UniqueName
		{
			get
			{
				return _UniqueName;
			}
			set
			{
				_UniqueName = value;
			}
		}

		/// <summary>
		/// Holds the actual session that is connected to the server.
		/// </summary>
		private ISession _Session;

		/// <summary>
		/// Gets the server session.
		/// </summary>
		public ISession Session
		{
			get
			{
				// Reading any manager property connects on demand, so even a simple getter may
				// make a network call and throw connection errors.
				_ConnectToServer();
				return _Session;
			}
		}

		/// <summary>
		/// Access control manager.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager _AccessControlManager;

		/// <summary>
		/// Gets the access control manager.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager AccessControlManager
		{
			get
			{
				_ConnectToServer();
				return _AccessControlManager;
			}
		}

		/// <summary>
		/// Object data manager.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _ObjectDataManager;

		/// <summary>
		/// Gets the object data manager.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager ObjectDataManager
		{
			get
			{
				_ConnectToServer();
				return _ObjectDataManager;
			}
		}

		/// <summary>
		/// External module manager.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager _ExternalModuleManager;

		/// <summary>
		/// Gets the external module manager.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager ExternalModuleManager
		{
			get
			{
				_ConnectToServer();
				return _ExternalModuleManager;
			}
		}

        /// <summary>
        /// Holds the session background task manager
        /// </summary>
        private BackgroundTaskManager _SessionBackgroundTaskManager = null;

        /// <summary>
        /// Holds the view manager component manager
        /// </summary>
        private Views.IViewManager _ViewManager = null;

		/// <summary>
		/// Holds the session Categories manager.
		/// </summary>
		private CategoriesManagerHolder _CategoriesManager;

		/// <summary>
		/// Gets the categories manager.
		/// </summary>
        public ICategoriesManagerHolder CategoriesManager
		{
			get
			{
				_ConnectToServer();
				return _CategoriesManager;
			}
		}

        /// <summary>
        /// Adds the specified connection provider object to be used when attampting to connect to remote server.
        /// </summary>
        /// <param name="connectionProvider">the object that represents the connection provider object.</param>
        public void AddConnectionProvider(IJalmeZoSessionConnectionProvider connectionProvider)
        {
            _ConnectionProviders.Add(connectionProvider);
        }

        /// <summary>
        /// Removes the specified connection provider object from beign used when attampting to connect to server.
        /// </summary>
        /// <param name="connectionProvider">the instance that represents the registered connection points object</param>
        public void RemoveConnectionProvider(IJalmeZoSessionConnectionProvider connectionProvider)
        {
            _ConnectionProviders.Remove(connectionProvider);
        }

		/// <summary>
		/// Connects to the server based on the connection string.
		/// </summary>
		/// <remarks>
		/// If <see cref="Connected">already connected</see>, nothing is executed.
		/// </remarks>
		private void _ConnectToServer()
		{
			if (Connected)
			{
                //the session already connected 
				return;
			}

            // With providers registered, they are tried in the set's enumeration order and the
            // first non-null server session wins. That provider may rewrite the connection string,
            // and the rewritten value is kept.
            ISession serverSession = null;
            // The connection string is used directly only when no provider is registered. If
            // providers exist but all return null, an exception is thrown and the direct
            // connection is never tried.
            if (_ConnectionProviders.Count != 0)
            {
                //at least one provider used
                foreach (KeyValuePair<IJalmeZoSessionConnectionProvider, object> provider in _ConnectionProviders)
                {
                    string connectionString = ConnectionString;
                    // Each provider receives a fresh copy of the original connection string, so a
                    // rewrite made by a provider that then returns null does not reach the next
                    // provider.
                    serverSession = provider.Key.GetServerSession(ref connectionString);
                    if (serverSession != null)
                    {
                        _ConnectionString = connectionString;
                        break;
                    }                   
                }

                if (serverSession == null)
                {
                    throw new ApplicationException("No connection provider returned a server session.");
                }
            }
            else
            {
                // Connect with IIOP channel.
                serverSession = (ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(_ConnectionString);
            }

            // The current ProfileResolver is passed on, so a resolver set before the first
            // connection is applied during this lazy connect.
            _InitializeSession(serverSession, null, null, null, ProfileResolver);
		}


		/// <summary>
		/// Holds the root object of the session.
		/// </summary>
		private DS.OID _RootObjectOID;

        /// <summary>
        /// Gets/Sets the root object's unique identifier.
        /// </summary>
		public DS.OID RootObjectId
		{
			get
			{
				// Reading RootObjectId with no value set loads the root object, which connects to
				// the server and may call it several times.
				if (OID.IsEmptyOrUnspecified(_RootObjectOID))
				{
					_LoadRootObject();
				}

				return _RootObjectOID;
			}
			set
			{
				_RootObjectOID = value;
			}
		}

		/// <summary>
		/// Gets the corresponding public folder of the session's user.
		/// </summary>
		/// <param name="attributeName">Name of the attribute that holds the required folder identifier.</param>
		/// <returns>The required folder OID or Empty OID if not available.</returns>
		private DS.OID _GetUserFolder(string attributeName)
		{
			_ConnectToServer();
			DS.TPropertyTag[][] userAttributeTags = CategoriesManager.GetPropertyTags(
				new string[] { "JalmeZo.System.User" },
				new string[][] { new string[] { attributeName } },
				false);

			// Nothing is queried from the server when the user category has no tag for the given
			// attribute name.
			if (!PropertyTag.IsEmpty(userAttributeTags[0][0]))
			{
				DS.ObjectProperty[][] attributes = ObjectDataManager.GetProperties(new DS.OID[] { UserId }, userAttributeTags[0]);
				// The value is used only when the server returned the exact tag that was asked
				// for. Any missing or mismatched result yields OID.Unspecified instead of
				// throwing.
				if (attributes != null && attributes.Length != 0 && attributes[0] != null && attributes[0].Length != 0 && attributes[0][0].PropertyTag.Equals(userAttributeTags[0][0]))
				{
					return attributes[0][0].Value.GetoidVal();
				}
			}

			return OID.Unspecified;
		}

		/// <summary>
		/// Gets the corresponding public folder of the session's user.
		/// </summary>
		public DS.OID UserPublicRootOID
		{
			get
			{
				return _GetUserFolder("Entry point folder");
			}
		}

		/// <summary>
		/// Gets the corresponding private folder of the session's user.
		/// </summary>
		public DS.OID UserPrivateRootOID
		{
			get
			{
				return _GetUserFolder("Private folder");
			}
		}

		/// <summary>
		/// Gets the corresponding auxilary folder of the session's user.
		/// </summary>
		public DS.OID UserAuxilaryRootOID
		{
			get
			{
				return _GetUserFolder("Auxilary folder");
			}
		}

		/// <summary>
		/// Holds the representation of the root object of the session.
		/// </summary>
		private ObjectHolder _RootObject;

		/// <summary>
		/// Gets the root object of the session.
		/// </summary>
		/// <exception cref="System.UnauthorizedAccessException">If root object is not accessible.</exception>
		public IObjectHolder RootObject
		{
			get
			{
				_LoadRootObject();
				return _RootObject;
			}
		}

		/// <summary>
		/// Loads the root object of the session.
		/// </summary>
		/// <exception cref="System.UnauthorizedAccessException">If root object is not accessible.</exception>
		private void _LoadRootObject()
		{
			// The root holder is built once. Later changes to RootObjectId do not replace a holder
			// that already exists.
			if (_RootObject != null)
			{
				return;
			}

			_ConnectToServer();

			// A section that will try to detect the root object of the user.
			// 1st implementation: we try to return the entry point folder. if it is accessible then return it
			// otherwise (2nd implementation) we will try to return the private folder

			if (OID.IsEmptyOrUnspecified(_RootObjectOID))
			{
				_RootObjectOID = UserPublicRootOID;
			}

			DS.OID userId = UserId;

			// If we didn't found the object then we will try to return the user private folder

			// if the user no part of the administrators group but the public folder id still not determine
			// then
			if (OID.IsEmptyOrUnspecified(_RootObjectOID) && (!_Session.AccessControlManager.UserManagment.IsUserInGroup(userId, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID)) && (OID.IsEmptyOrUnspecified(_RootObjectOID))) // if the root object still not determine with OID then there is no sense to check the private folder
			{
				_RootObjectOID = UserPrivateRootOID;
			}

			_RootObject = new ObjectHolder(this, _RootObjectOID);
		}

		/// <summary>
		/// Open the required object, fetching the required collection of attributes (you can choose the fetched attributes).
		/// </summary>
		/// <param name="objectOID">The required object OID.</param>
		/// <param name="fetchedAttributes">Attributes to fetch.</param>
		/// <returns>Representation class of the required object.</returns>
		/// <exception cref="JalmeZo.ApplicationServer.AccessControl.AccessException">If the connected user does not have the required rights.</exception>
		/// <exception cref="JalmeZo.ApplicationServer.ObjectDataManagment.ObjectDataManagmentException">If the object does not exist or other Object Data Management problems.</exception>
		public IObjectHolder OpenObject(DS.OID objectOID, params IAttributeDescriptionHolder[] fetchedAttributes)
		{
			return OpenObjectEx(objectOID, null, null, null, fetchedAttributes);
		}

		/// <summary>
		/// Open the required object, fetching the required collection of attributes (you can choose the fetched attributes).
		/// </summary>
		/// <param name="locationString">Location string (path) of the object.</param>
		/// <param name="fetchedAttributes">Attributes to fetch.</param>
		/// <returns>Representation class of the required object.</returns>
		/// <exception cref="JalmeZo.ApplicationServer.AccessControl.AccessException">If the connected user does not have the required rights.</exception>
		/// <exception cref="JalmeZo.ApplicationServer.ObjectDataManagment.ObjectDataManagmentException">If the object does not exist or other Object Data Management problems.</exception>
		public IObjectHolder OpenObject(string locationString, params IAttributeDescriptionHolder[] fetchedAttributes)
		{
			// Only the last path segment is used, and it is parsed as an OID. For a path ending in
			// a folder separator, GetFileName yields an empty string.
			string resource = Path.GetFileName(locationString);
			DS.OID resourceOID = OID.FromString(resource);
			return OpenObject(resourceOID, fetchedAttributes);
		}

        #region Start appending of selfcreated objects

        /// <summary>
        /// Appends the specified objectHolder to the list of created objects to this session.
        /// </summary>
        /// <param name="objectHolder"></param>
        internal void AppendNewCreatedObject(IObjectHolder objectHolder)
        {
            // The key is the holder's current Id, so a holder whose Id changes must be removed
            // under its old Id and appended again under its new Id. Otherwise OpenObjectEx will
            // not find it under the new Id. Re-appending with the same Id replaces the earlier
            // entry.
            _NewCreatedObjects[objectHolder.Id] = objectHolder;
        }

        /// <summary>
        /// Removes the specified object holder from the list of created objects..
        /// </summary>
        /// <param name="objectHolder"></param>
        internal void RemoveNewCreatedObject(IObjectHolder objectHolder)
        {
           // Removal uses the current Id. If the Id changed after the holder was appended, the
           // entry stored under the old Id remains.
           _NewCreatedObjects.Remove(objectHolder.Id);
        }

        #endregion //end temporary objects holders methods
            
		/// <summary>
		/// Open the required object, fetching the required collection of attributes (you can choose the fetched attributes).
		/// </summary>
		/// <param name="objectOID">The required object OID.</param>
		/// <param name="parentContainerAttribute">The parent container attribute. Can be null.</param>
		/// <param name="category">The category of the object holder. Can be null.</param>
		/// <param name="parentObject">The parent object holder. Can be null.</param>
		/// <param name="fetchedAttributes">Attributes to fetch.</param>
		/// <returns>Representation class of the required object.</returns>
		/// <exception cref="JalmeZo.ApplicationServer.AccessControl.AccessException">If the connected user does not have the required rights.</exception>
		/// <exception cref="JalmeZo.ApplicationServer.ObjectDataManagment.ObjectDataManagmentException">If the object does not exist or other Object Data Management problems.</exception>
		public IObjectHolder OpenObjectEx(DS.OID objectOID, IAttributeDescriptionHolder parentContainerAttribute, ICategoryDescriptionHolder category, IObjectHolder parentObject, params IAttributeDescriptionHolder[] fetchedAttributes)
		{
            //need to check if the required object is a new craeted objectthat not exist in server
            IObjectHolder selfCreatedObject;
            // Objects created in this session but not yet stored are answered from the local
            // table, without a server call, and their fetch attributes and parent arguments are
            // ignored. A clone is returned so callers do not share the registered instance.
            if ( _NewCreatedObjects.TryGetValue(objectOID, out selfCreatedObject))
            {
                ObjectHolder selfCreatedObjectHolder = (ObjectHolder)selfCreatedObject;
                return selfCreatedObjectHolder.InternalClone(true);
            }

			// An empty fetchedAttributes array is treated like null, so no attribute collection is
			// created.
			return new ObjectHolder(this, objectOID, parentContainerAttribute, category, parentObject, null, (fetchedAttributes != null && fetchedAttributes.Length != 0) ? new AttributeCollection(fetchedAttributes) : null);
		}

		/// <summary>
		/// Holds the OID of the user under which work can be done behave a another 
		/// identity service.
		/// Identity Service manage host, domain or principle users and its roles.
		/// </summary>
		private DS.OID _ActAsUserOID;

		/// <summary>
		/// Load the ActAs-OID if the value does not exist yet.
		/// </summary>
		private void _LoadActAsUserOID()
		{
			_ConnectToServer();
            // Cached after the first non-empty value. An empty or unspecified answer from the
            // server is requested again on the next read.
            if (OID.IsEmptyOrUnspecified(_ActAsUserOID))
			{
				_ActAsUserOID = AccessControlManager.RoleManager.ActAsUserOID;
			}
		}

		/// <summary>
		/// Gets the ActAs-OID which is the user identifier that is used for connecting the role manager 
		/// to the desired identity service.
		/// </summary>
		public DS.OID ActAsUserOID
		{
			get
			{
				_LoadActAsUserOID();
				return _ActAsUserOID;
			}
		}

		/// <summary>
		/// Holds that user identifier that is actually acting within a certain session.
		/// This OID identity is defined for each session separatly. 
		/// </summary>
		private DS.OID _ActingUserOID;

		/// <summary>
		/// Reload the user's OID role if the value does not exist yet
		/// </summary>
		private void _LoadActingUserOID()
		{
			_ConnectToServer();

            if (OID.IsEmptyOrUnspecified(_ActingUserOID))
			{
				_ActingUserOID = AccessControlManager.RoleManager.ActingUserOID;
			}
		}

		/// <summary>
		/// Gets the <c>ActingUserOID</c> which idntify the user that is actually performing the actions within a session.
		/// </summary>
		public DS.OID ActingUserOID
		{
			get
			{
				_LoadActingUserOID();
				return _ActingUserOID;
			}
		}

		/// <summary>
		/// Holds the user's OID identifier.
		/// </summary>
		private DS.OID _UserOID;

		/// <summary>
		/// Load the UserOID based on the required user role 
		/// </summary>
		private void _LoadUserOID()
		{
			_ConnectToServer();
			// The user id comes from the live server session. It is cached only once it is
			// non-empty, so empty answers are fetched again.
			if (OID.IsEmptyOrUnspecified(_UserOID))
			{
				_UserOID = ((FD.IUserSession)_Session).UserId;
			}
		}

		/// <summary>
		/// Gets the UserOID that the session is for.
		/// </summary>
		public DS.OID UserId
		{
			get
			{
				_LoadUserOID();
				return _UserOID;
			}
		}

        /// <summary>
        /// Represents a site manager for obtaining views
        /// </summary>
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.ViewSite _SessionViewSite = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.ViewSite();

        /// <summary>
        /// Gets the view site
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.IViewSite ViewSite
        {
            get
            {
                return _SessionViewSite;
            }
        }

		/// <summary>
		/// Gets the properties of multiple objects based on user's defined tag list of properties.
		/// </summary>
		/// <param name="objects">The required object list.Must NOT BE null.</param>
		/// <param name="propertyTags">Objects property list tags.</param>
		/// <returns>
		/// <para>Matrix of the requested properties for the objects. </para>
		/// <para>The index [objectIndex][propertyIndex] represent the property with the index propertyIndex in the propertyTags array of the object object[objectIndxe]</para>
		/// <para>if exist otherwise null reference will be return</para>
		/// </returns>
        public IPropertyValueHolder[][] GetObjectsProperties(IObjectHolder[] objects, params DS.TPropertyTag[] propertyTags)
		{
			// Each holder's Id is read in order, so a null element throws NullReferenceException
			// rather than ArgumentNullException.
			if (objects == null)
			{
				throw new ArgumentNullException("objects");
			}

			DS.OID[] objectOIDs = new DS.OID[objects.Length];
			for (int i = 0; i < objects.Length; i++)
			{
				objectOIDs[i] = objects[i].Id;
			}

			return GetObjectsProperties(objectOIDs, propertyTags);
		}
		
		/// <summary>
		/// Gets the properties of multiple objects based on user's defined tag list of properties.
		/// </summary>
		/// <param name="objectOIDs">The required object's OID. Can NOT be Null.</param>
		/// <param name="propertyTags">Objects property list tags.</param>
		/// <returns>
		/// <para>Matrix of the requested properties for the objects. </para>
		/// <para>The index [objectIndex][propertyIndex] represent the property with the index propertyIndex in the propertyTags array of the object objectOIDs[objectIndxe]</para>
		/// <para>if exist otherwise null reference will be return</para>
		/// </returns>
		public IPropertyValueHolder[][] GetObjectsProperties(DS.OID[] objectOIDs, params DS.TPropertyTag[] propertyTags)
		{
			if (objectOIDs == null)
			{
				throw new ArgumentNullException("objectOIDs");
			}
			if (propertyTags == null)
			{
				throw new ArgumentNullException("propertyTags");
			}

			// Get properties from cache.
            CacheManager.ObjectValues [] objectsBagValues = _CacheManager.GetProperties(objectOIDs, propertyTags);

			IPropertyValueHolder[][] retVal = new IPropertyValueHolder[objectsBagValues.Length][];
			for (int i = 0; i < objectsBagValues.Length; i++)
			{
				// Each row is built from the tags asked for, in order, so column j corresponds to
				// propertyTags[j].
				retVal[i] = objectsBagValues[i].GetProperties(propertyTags).ToArray();
			}

			return retVal;
		}

  
		/// <summary>
		/// Create an object selection container.
		/// </summary>
		/// <param name="parentObjects">
		/// <para>The parent objects that the objects container should handle. </para>
		/// <para>Can be any object that supports aggregations or null.</para>
		/// </param>
		/// <param name="containerAttributes">Properties that should be taken from each one of the parent objects.</param>
		/// <param name="queryAsChildrenContainer"> 
		/// <para>Specifies whether the objects held within container are the result of the childern property of the parent objects</para>
		/// <para>or is the result of the parent property of the parent objects.</para>
		/// </param>
		/// <returns>The object container with the specified settings.</returns>
		public IObjectContainer _InternalOpenMultiParentObjectsContainer(IObjectHolder[] parentObjects, IAttributeDescriptionHolder[] containerAttributes, bool queryAsChildrenContainer)
		{
			// A null parent list is passed on unchanged. The global container depends on this to
			// mean all objects rather than no parents.
			DS.OID[] parentOIDs = null;
			if (parentObjects != null)
			{
				parentOIDs = new DS.OID[parentObjects.Length];
				for (int i = 0; i < parentObjects.Length; i++)
				{
					parentOIDs[i] = parentObjects[i].Id;
				}
			}

			DS.TPropertyTag[] containerTags = null;
			if (containerAttributes != null)
			{
				containerTags = new DS.TPropertyTag[containerAttributes.Length];
				for (int i = 0; i < containerAttributes.Length; i++)
				{
					containerTags[i] = containerAttributes[i].Tag;
				}
			}

			return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerTags, queryAsChildrenContainer);
		}

		/// <summary>
		/// Create an object selection container.
		/// </summary>
		/// <param name="parentOIDs">
		/// <para>The parent OIDss that the objects container should handle.</para> 
		/// <para>Can be null.</para>
		/// </param>
		/// <param name="containerAttributes">Properties that should be taken from each one of the parent objects.</param>
		/// <param name="queryAsChildrenContainer">
		/// <para>Specifies whether the objects held within container are the result of the childern property of the parent objects</para>
		/// <para> or is the result of the parent property of the parent objects.</para>
		/// </param>
		/// <returns>The object container with the specified settings.</returns>
        public IObjectContainer _InternalOpenMultiParentObjectsContainer(DS.OID[] parentOIDs, IAttributeDescriptionHolder[] containerAttributes, bool queryAsChildrenContainer)
		{
			DS.TPropertyTag[] containerTags = null;
			if (containerAttributes != null)
			{
				containerTags = new DS.TPropertyTag[containerAttributes.Length];
				for (int i = 0; i < containerAttributes.Length; i++)
				{
					containerTags[i] = containerAttributes[i].Tag;
				}
			}

			return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerTags, queryAsChildrenContainer);
		}

		/// <summary>
		/// Create an object selection container.
		/// </summary>
		/// <param name="parentOIDs">
		/// <para> The parent OIDss that the objects container should handle.</para> 
		/// <para>Can be null.</para>
		/// </param>
		/// <param name="containerTags">Properties that should be taken from each one of the parent objects.</param>
		/// <param name="queryAsChildrenContainer">
		/// <para>Specifies whether the objects held within container are the result of the childern property of the parent objects</para>
		/// <para> or is the result of the parent property of the parent objects.</para>
		/// </param>
		/// <returns>The object container with the specified settings.</returns>
        public IObjectContainer _InternalOpenMultiParentObjectsContainer(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, bool queryAsChildrenContainer)
		{
			return new ObjectContainer(parentOIDs, containerTags, queryAsChildrenContainer, _CacheManager, this);
		}

		/// <summary>
		/// Create an object selection container.
		/// </summary>
		/// <param name="parentObjects">
		/// <para>The parent objects that the objects container should handle.</para> 
		/// <para>Can be any object that supports aggregations or null.</para>
		/// </param>
		/// <param name="containerAttributes">Properties that should be taken from each one of the parent objects.</param>
		/// <returns>The object container with the specified settings.</returns>
		public IObjectContainer OpenMultiParentChildrenObjectsContainer(IObjectHolder[] parentObjects, params IAttributeDescriptionHolder[] containerAttributes)
		{
			return _InternalOpenMultiParentObjectsContainer(parentObjects, containerAttributes, true);
		}

		/// <summary>
		/// Create an object selection container.
		/// </summary>
		/// <param name="parentObjects">
		/// <para>The parent objects that the objects container should handle.</para> 
		/// <para>Can be any object that supports aggregations or null.</para>
		/// </param>
		/// <param name="containerAttributes">Properties that should be taken from each one of the parent objects.</param>
		/// <returns>The object container with the specified settings.</returns>
		public IObjectContainer OpenMultiParentParentObjectsContainer(IObjectHolder[] parentObjects, params IAttributeDescriptionHolder[] containerAttributes)
		{
			return _InternalOpenMultiParentObjectsContainer(parentObjects, containerAttributes, false);
		}

		/// <summary>
		/// Create an object selection container.
		/// </summary>
		/// <param name="parentOIDs">
		/// <para>The parent OIDs that the objects container should handle.</para>
		/// <para>Can be null.</para>
		/// </param>
		/// <param name="containerAttributes">Properties that should be taken from each one of the parent objects.</param>
		/// <returns>The object container with the specified settings.</returns>
		public IObjectContainer OpenMultiParentChildrenObjectsContainer(DS.OID[] parentOIDs, params IAttributeDescriptionHolder[] containerAttributes)
		{
			return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerAttributes, true);
		}

		/// <summary>
		/// Create an object selection container.
		/// </summary>
		/// <param name="parentOIDs">
		/// <para>The parent OIDs that the objects container should handle.</para>
		/// <para>Can be null.</para>
		/// </param>
		/// <param name="containerTags">Properties that should be taken from each one of the parent objects.</param>
		/// <returns>The object container with the specified settings.</returns>
        public IObjectContainer OpenMultiParentChildrenObjectsContainer(DS.OID[] parentOIDs, params DS.TPropertyTag[] containerTags)
		{
			return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerTags, true);
		}

		/// <summary>
		/// Create an object selection container.
		/// </summary>
		/// <param name="parentOIDs">
		/// <para>The parent OIDs that the objects container should handle.</para>
		/// <para>Can be null.</para>
		/// </param>
		/// <param name="containerAttributes">Properties that should be taken from each one of the parent objects.</param>
		/// <returns>The object container with the specified settings.</returns>
		public IObjectContainer OpenMultiParentParentObjectsContainer(DS.OID[] parentOIDs, params IAttributeDescriptionHolder[] containerAttributes)
		{
			return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerAttributes, false);
		}

		/// <summary>
		/// Create an object selection container over all objects in the data base.
		/// </summary>
		/// <param name="containerAttributes">Properties that should be taken from each object in the data base.</param>
		public IObjectContainer OpenGlobalObjectsContainer(IAttributeDescriptionHolder[] containerAttributes)
		{
			// Null parents with a parent-direction query make the container span the whole
			// database.
			DS.OID[] parentOIDs = null;
			return _InternalOpenMultiParentObjectsContainer(parentOIDs, containerAttributes, false);
		}

		/// <summary>
		/// Gets the event manager.
		/// </summary>
		public IEventManager EventManager
		{
			get
			{
				return _EventManager;
			}
		}

        /// <summary>
        /// Gets the cache manager associated with the session.
        /// </summary>
		public ICacheManager CacheManager
		{
			get
			{
				return _CacheManager;
			}
		}

		/// <summary>
		/// Gets the internal cache manager.
		/// </summary>
		internal CacheManager InternalCacheManager
		{
			get
			{
				return _CacheManager;
			}
		}

		/// <summary>
		/// Holds the event manager associated with this session.
		/// </summary>
		private IEventManager _EventManager;

        /// <summary>
        /// Indicates whether the even manager should be disposed after this session oibject is disposed.
        /// </summary>
        private bool _DisposeEventManager;

		/// <summary>
		/// Holds the cache manager
		/// </summary>
		private CacheManager _CacheManager;

        /// <summary>
        /// Represents a unique identifer that identify the application server object.
        /// </summary>
        private Guid? _ServerGUID;

        /// <summary>
        /// Gets the unique identifier of the application server to which the session is connected.
        /// </summary>
        public Guid ServerGUID
        {
            get
            {
                this._ConnectToServer();
                // The server id is fetched once per session and cached, since it is read on every
                // Equals and GetHashCode call.
                if (!this._ServerGUID.HasValue)
                {
                    DS.DCEUUID guid = ((FD.IUserSession)this._Session).AccessRoot.ServerUID;
                    // The server's DCE UUID fields map one to one onto the Guid constructor: three
                    // integer parts followed by the eight bytes in order.
                    this._ServerGUID = new Guid(guid.Data1, guid.Data2, guid.Data3, guid.Data40, guid.Data41, guid.Data42, guid.Data43, guid.Data44, guid.Data45, guid.Data46, guid.Data47);
                }
                return this._ServerGUID.Value;
            }
        }

		/// <summary>
		/// Transaction manager implementation class.
		/// </summary>
		private class TransactionManagerImpl : MarshalByRefObject, ITransactionManager
		{
			/// <summary>
			/// Holds the jalmezo session reference.
			/// </summary>
			private JalmeZoSession _JalmeZoSession;

			/// <summary>
			/// Constructs a new transaction manager object based on JalmeZo session.
			/// </summary>
			/// <param name="jalmeZoSession">The mother JalmeZo session.</param>
			public TransactionManagerImpl(JalmeZoSession jalmeZoSession)
			{
				_JalmeZoSession = jalmeZoSession;
			}

			/// <summary>
			/// Creates a new transaction.
			/// </summary>
			/// <returns>Created transaction object or null if already exists.</returns>
			public ITransaction BeginTransaction()
			{
				// Each call goes through the Session property, which connects on demand. A null
				// result from the server is passed on as null and is not wrapped.
				ITransaction serverTransaction = _JalmeZoSession.Session.TransactionManager.BeginTransaction();
				if (serverTransaction == null)
				{
					return null;
				}
				else
				{
					return new Transaction(this, serverTransaction);
				}
			}

			/// <summary>
			/// Creates a new transaction only if one doesn't already exists.
			/// </summary>
			/// <returns>Created transaction object or the existed one.</returns>
			public ITransaction BeginTransactionIfNotExist()
			{
				// This wraps whatever the server returns, so a caller may receive a new wrapper
				// around a transaction that already existed. Disposing that wrapper also clears
				// the shared in-transaction flag.
				ITransaction serverTransaction = _JalmeZoSession.Session.TransactionManager.BeginTransactionIfNotExist();
				if (serverTransaction == null)
				{
					return null;
				}
				else
				{
					return new Transaction(this, serverTransaction);
				}
			}

			/// <summary>
			/// Checks if a transaction is running.
			/// </summary>
			public bool InTransaction
			{
				get
				{
					return _JalmeZoSession.Session.TransactionManager.InTransaction;
				}
			}

			/// <summary>
			/// Used for remoting.
			/// </summary>
			/// <returns>Null</returns>
			public override object InitializeLifetimeService()
			{
				return null;
			}

			/// <summary>
			/// Transaction object implementation.
			/// </summary>
			private class Transaction : DisposableMarshalByRefObject, ITransaction
			{
				/// <summary>
				/// Holds the server transaction object.
				/// </summary>
				private ITransaction _Transaction;

				/// <summary>
				/// Holds a reference to the transaction manager.
				/// </summary>
				private TransactionManagerImpl _TransactionManager;

				/// <summary>
				/// Holds a client sponsor object.
				/// </summary>
				private System.Runtime.Remoting.Lifetime.ClientSponsor _ClientSponsor = new System.Runtime.Remoting.Lifetime.ClientSponsor();

				/// <summary>
				/// Creates a new transaction object.
				/// </summary>
				/// <param name="transactionManager">A reference to the transaction manager.</param>
				/// <param name="transaction">A reference to the server transaction object.</param>
				public Transaction(TransactionManagerImpl transactionManager, ITransaction transaction)
				{
					_Transaction = transaction;
					_TransactionManager = transactionManager;
					// The server transaction is registered with a client sponsor so its remote
					// lease keeps being renewed while this wrapper is alive. Dispose unregisters
					// it before disposing the server object.
					_ClientSponsor.Register((MarshalByRefObject)_Transaction);

					// Entering a transaction sets a flag shared by every session in the process.
					// Commit, Rollback and Dispose each clear it again in a finally block, so a
					// server failure cannot leave it set.
					Dravodor.JalmeZo.ApplicationServer.Events.EventManager.SessionsInTransaction = true;
				}

				/// <summary>
				/// Commits the transaction.
				/// </summary>
				public void Commit()
				{
					try
					{
						if (_Transaction != null)
						{
							// Event delivery is nudged only after a successful commit. If Commit
							// throws, the flag is still cleared but no event notification is
							// raised.
							_Transaction.Commit();
							((INotificatable)_TransactionManager._JalmeZoSession.EventManager).OnNewEvent();
						}
					}
					finally
					{
						Dravodor.JalmeZo.ApplicationServer.Events.EventManager.SessionsInTransaction = false;
					}
				}

				/// <summary>
				/// Rolls back the transaction.
				/// </summary>
				public void Rollback()
				{
					try
					{
						if (_Transaction != null)
						{
							_Transaction.Rollback();
						}
					}
					finally
					{
						Dravodor.JalmeZo.ApplicationServer.Events.EventManager.SessionsInTransaction = false;
					}
				}

				/// <summary>
				/// Disposes the object.
				/// </summary>
				/// <param name="disposing">Should release managed resources?</param>
				protected override void Dispose(bool disposing)
				{
					// The remote transaction is released only on an explicit dispose. _Transaction
					// is set to null so that a second Dispose, Commit or Rollback does nothing on
					// the server.
					if ((disposing) && (_Transaction != null))
					{
						try
						{
							// Unregistering from the sponsor first stops further lease renewal for
							// the object that is about to be disposed.
							_ClientSponsor.Unregister((MarshalByRefObject)_Transaction);
							((IDisposable)_Transaction).Dispose();
						}
						finally
						{
							Dravodor.JalmeZo.ApplicationServer.Events.EventManager.SessionsInTransaction = false;
							_Transaction = null;
						}
					}

					base.Dispose(disposing);
				}

				/// <summary>
				/// Used for remoting.
				/// </summary>
				/// <returns>Null</returns>
				public override object InitializeLifetimeService()
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Holds the transaction manager object.
		/// </summary>
		private TransactionManagerImpl _TransactionManager;

		/// <summary>
		/// Gets the remote transaction manager object.
		/// </summary>
		public ITransactionManager TransactionManager
		{
			get
			{
				// Created lazily and not thread-safe. Concurrent first reads may create separate
				// instances.
				if (_TransactionManager == null)
				{
					_TransactionManager = new TransactionManagerImpl(this);
				}

				return _TransactionManager;
			}
		}

        /// <summary>
        /// Gets the background task manager object associated with this session.
        /// </summary>
        public IBackgroundTaskManager BackgroundTaskManager
        {
            get
            {
                if (_SessionBackgroundTaskManager == null)
                {
                    _SessionBackgroundTaskManager = new BackgroundTaskManager(this);
                }

                return _SessionBackgroundTaskManager;
            }
        }

		/// <summary>
		/// Used for remoting.
		/// </summary>
		/// <returns>Null</returns>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		#endregion // Remote Logon Support

		#region IJalmeZoSession Implemention

		/// <summary>
		/// Check if the specified session is equal to this session.
		/// </summary>
		/// <param name="obj">A session object to check.</param>
		/// <returns>True if the specified object is a session connected to the same server, otherwise false.</returns>
		public override bool Equals(object obj)
		{
            IJalmeZoSession session = obj as IJalmeZoSession;
            if (session == null)
            {
                return false;
            }

            // Sessions are equal when they reach the same server, whatever their user or
            // connection string. Comparing therefore connects both sessions, and it throws if a
            // connection cannot be made.
            return ServerGUID.Equals(session.ServerGUID);
		}

		/// <summary>
		/// Generate a hash code for the session object.
		/// </summary>
		/// <returns>Hash code for the session object</returns>
		public override int GetHashCode()
		{
			// This stays consistent with Equals because both use only ServerGUID. Hashing a
			// disconnected session connects it.
			return ServerGUID.GetHashCode();
		}

		/// <summary>
		/// Generates a string representation of the session object.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			return _ConnectionString;
		}

        /// <summary>
        /// Represents the event handler used to notify subscribed objects that the session is to be disposed.
        /// </summary>
        private EventHandler _DisposingEventHandler;

        /// <summary>
        /// Represents the event handler used to notify subscribed objects that the session has been disposed.
        /// </summary>
        private EventHandler _DisposedEventHandler;

		/// <summary>
		/// Disposes the object.
		/// </summary>
		public void Dispose()
		{
            // Disposing is raised while every manager is still usable, so handlers can still reach
            // the server.
            if (_DisposingEventHandler != null)
            {
                _DisposingEventHandler(this, EventArgs.Empty);
            }

            // Each resource is released in its own try block so that one failing dispose does not
            // stop the rest. The order runs from background tasks through the cache, event manager
            // and root object, with the server session released last.
            try
			{
                Disposable.TryDisposeAndClear(ref _SessionBackgroundTaskManager);
			}
			catch
			{
			}

			try
			{
				Disposable.TryDisposeAndClear(ref _CacheManager);
			}
			catch
			{
			}

			try
			{
                // The flag is cleared before disposing, so a second Dispose call does not dispose
                // the owned event manager again.
                if (_DisposeEventManager)
                {
                    _DisposeEventManager = false;
                    EventManager eventManager = (EventManager)_EventManager;
                    // Only the local copy is cleared here, so _EventManager still refers to the
                    // disposed manager after disposal.
                    Disposable.TryDisposeAndClear(ref eventManager);
                }
			}
			catch
			{
			}

			try
			{
				Disposable.TryDisposeAndClear(ref _RootObject);
			}
			catch
			{
			}

			try
			{
				Disposable.TryDisposeAndClear(ref _Session);
			}
			catch
			{
			}

			_AccessControlManager = null;
			_ObjectDataManager = null;
			_ExternalModuleManager = null;
			_CategoriesManager = null;

			
			// The session is disconnected from remoting so that remote proxies stop reaching it.
			// Disposed is raised only after all cleanup has finished.
			System.Runtime.Remoting.RemotingServices.Disconnect(this);
			GC.SuppressFinalize(this);

			if (_DisposedEventHandler != null)
			{
				_DisposedEventHandler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Moves Children.
		/// </summary>
		/// <param name="sourceParentObject">Source parent.</param>
		/// <param name="sourceContainerAttribute">Source container attribute.</param>
		/// <param name="destinationParentObject">Destination parent.</param>
		/// <param name="destinationContainerAttribute">Destination container attribute.</param>
		/// <param name="objects2move">Objects to move to new parent.</param>
		public void MoveChildren(IObjectHolder sourceParentObject, IAttributeDescriptionHolder sourceContainerAttribute, IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute, params IObjectHolder[] objects2move)
		{
			// The move is sent as a single batch with one source and one destination. Only the
			// result of that first entry is checked, and only for access-denied or missing
			// sub-object results.
			DS.OID[] moveObjects = _ObjectHoldersToOIDArray(objects2move);

			// This uses _Session directly without connecting, so the session must already be
			// connected.
			ObjectModificationResult[] results = _Session.ObjectDataManager.MoveChildren(
				new DS.OID[] { sourceParentObject.Id }, new DS.TPropertyTag[] { sourceContainerAttribute.Tag },
				new DS.OID[] { destinationParentObject.Id }, new DS.TPropertyTag[] { destinationContainerAttribute.Tag },
				new DS.OID[][] { moveObjects });

			if (results != null)
			{
				CheckObjectResult(results[0].ObjectResult);
			}

			((INotificatable)EventManager).OnNewEvent();
		}

		/// <summary>
		/// Converts multiple object holders to one list of OIDs.
		/// </summary>
		/// <param name="objects2move">Object holders to convert to OIDs.</param>
		/// <returns>List of OIDs.</returns>
		private static DS.OID[] _ObjectHoldersToOIDArray(IObjectHolder[] objects2move)
		{
			DS.OID[] retVal = new DS.OID[objects2move.Length];
			for (int i = 0; i < objects2move.Length; i++)
			{
				retVal[i] = objects2move[i].Id;
			}

			return retVal;
		}

		/// <summary>
		/// Copies objects.
		/// </summary>
		/// <param name="destinationParentObject">Destination parent.</param>
		/// <param name="destinationContainerAttribute">Destination container attribute.</param>
		/// <param name="sourceObjects">Source objects to copy.</param>
		/// <param name="attributesToExclude">Attributes to exclude upon copy.</param>
		/// <returns>IDs of the copied objects.</returns>
		public DS.OID[] CopyObjects(IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute, IObjectHolder[] sourceObjects, params IAttributeDescriptionHolder[] attributesToExclude)
		{
			if (destinationParentObject == null)
			{
				throw new ArgumentNullException("destinationParentObject");
			}
			if (destinationContainerAttribute == null)
			{
				throw new ArgumentNullException("destinationContainerAttribute");
			}
			if (sourceObjects == null)
			{
				throw new ArgumentNullException("sourceObjects");
			}

			// The tag array keeps the caller's positions. A null entry leaves a default tag in its
			// slot. When no attributes are excluded, null is sent instead of an empty array.
			DS.TPropertyTag[] attributesToExcludeTags = new DS.TPropertyTag[(attributesToExclude == null) ? 0 : attributesToExclude.Length];
			if (attributesToExclude != null)
			{
				for (int i = 0; i < attributesToExclude.Length; i++)
				{
					if (attributesToExclude[i] != null)
					{
						attributesToExcludeTags[i] = attributesToExclude[i].Tag;
					}
				}
			}

			DS.OID[] objectsToCopy = _ObjectHoldersToOIDArray(sourceObjects);
			// The copy runs through the destination holder's own session, which may differ from
			// this one. The result is the first row, matching the single destination sent.
			DS.OID[] retVal = ((ISessionHolder)destinationParentObject).Session.ObjectDataManager.CopyObjects(
				new DS.OID[][] { objectsToCopy },
				new DS.OID[] { destinationParentObject.Id },
				new DS.TPropertyTag[] { destinationContainerAttribute.Tag },
				(attributesToExcludeTags.Length == 0) ? null : attributesToExcludeTags)[0];

			((INotificatable)EventManager).OnNewEvent();

			return retVal;
		}

		/// <summary>
		/// Copies objects.
		/// </summary>
		/// <param name="destinationParentObject">Destination parent.</param>
		/// <param name="destinationContainerAttribute">Destination container attribute.</param>
		/// <param name="sourceObjects">Source objects to copy.</param>
		/// <returns>IDs of the copied objects.</returns>
		public DS.OID[] CopyObjects(IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute, params IObjectHolder[] sourceObjects)
		{
			return CopyObjects(destinationParentObject, destinationContainerAttribute, sourceObjects, null);
		}

		#endregion // IJalmeZoSession Implemention

        #region Class Events Implemetation

        /// <summary>
        /// Notifies registered objects that the session is to be disposed but still available.
        /// </summary>
        public event EventHandler Disposing
        {
            // Synchronized accessors lock the instance while subscriptions change, because the
            // handler fields are combined and replaced rather than modified in place.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _DisposingEventHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _DisposingEventHandler -= value;
            }
        }

        /// <summary>
        /// Notifies registered objects that the session has been disposed.
        /// </summary>
        public event EventHandler Disposed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _DisposedEventHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _DisposedEventHandler -= value;
            }
        }

        /// <summary>
        /// Occures when the session has connected to the server.
        /// </summary>
        public event EventHandler ConnectedToServer;

        #endregion //end class events implemtation

        #region class helper methods

        /// <summary>
        /// Represents an helper method for giving an objectresult object a proper evaluation.
        /// </summary>
        /// <param name="objectResult">the object to be evalueated.</param>
        internal static void CheckObjectResult(ObjectResult objectResult)
        {
            // Only these two results throw. Every other ObjectResult value, success or not, passes
            // silently.
            switch (objectResult)
            {
                case ObjectResult.AccessDenied:
                    throw new ApplicationException(Resource.AccessDenied);

                case ObjectResult.SubObjectNotExists:
                    throw new ApplicationException(Resource.SubObjectNotExists);
            }
        }

        #endregion

        /// <summary>
        /// Gets the configuraion object of the session.
        /// </summary>
        public IConfiguration Configuration
        {
            get
            {
                if (_Configuration == null)
                {
                    _Configuration = new Configuration();
                }

                return _Configuration;
            }
        }

        /// <summary>
        /// Gets the current view manager associated with this session.
        /// </summary>
        public IViewManager ViewManager
        {
            get
            {
                if (_ViewManager == null)
                {
                    _ViewManager = new ViewsManager(this);
                }

                return _ViewManager;
            }
        }

        /// <summary>
        /// Represents the current profile resolver used for assigning the session as appropriate.
        /// </summary>
        private IProfileResolver _ProfileResolver;

        /// <summary>
        /// Represents a manager object for the profiles currently defined in server.
        /// </summary>
        private ProfilesManager _ProfilesManager;

        /// <summary>
        /// Gets the current profile implementation for this session.
        /// </summary>
        public IProfilesManager ProfilesManager
        {
            get
            {
                // The profiles manager needs a live server session, so reading this property
                // connects. The configuration, view and business logic managers are created
                // without connecting.
                this._ConnectToServer();
                if (this._ProfilesManager == null)
                {
                    this._ProfilesManager = new ProfilesManager(this);
                }
                return this._ProfilesManager;
            }
        }

        /// <summary>
        /// Represents the business logic manager for accessing business logic objects.
        /// </summary>
        private BusinessLogicManager _BusinessLogicManager;

        /// <summary>
        /// Gets a business logic manager object associated with current instance.
        /// </summary>
        public IBusinessLogicManager BusinessLogicManager
        {
            get
            {
                if (_BusinessLogicManager == null)
                {
                    _BusinessLogicManager = new BusinessLogicManager(this);
                }

                return _BusinessLogicManager;
            }
        }
    }
}
