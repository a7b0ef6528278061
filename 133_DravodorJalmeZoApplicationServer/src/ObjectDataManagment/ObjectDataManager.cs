/*
 * Gives one user's session access to object data: it builds a set of per-user helpers at
 * construction and then mostly forwards calls to them or to the database connection. The first
 * constructor creates the access manager from a factory and wires the locker, categories, virtual
 * containers, logging and command executor. The second constructor takes an existing access
 * manager, wires a smaller set and leaves the other fields at their defaults. Object lock calls
 * pass straight to the Locker. Each query method opens a read TransactionLocker on the user
 * connection, asks locker.Connection and, where needed, reshapes the result before the locker is
 * disposed. Parent lookups first resolve which container tags to follow, then query, then drop
 * parents the user may not read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectLocker;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DefaultValues;
using SortOrderSet = DS.SortOrderSet;
using Locker = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectLocker.Locker;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
	/// <summary>
	/// Manager zpřístupňující datovou část JalmeZo-u pro jednoho klienta (usera).
	/// </summary>
	internal partial class ObjectDataManager : TemplateLibrary.DisposableMarshalByRefObject, IObjectDataManagerInternal, IObjectDataManager, IDisposable, IObjectDataManagerRestrictObjects, IObjectDataManagerGetObjectsInContainers
	{
		#region .CONST

		/// <summary>
		/// Set only by the first constructor; the second constructor leaves it at true.
		/// </summary>
		private readonly bool _NonAdministrativeSession = true;

		/// <summary>
		/// User SID this manager works for. The first constructor stores the passed usid. The
		/// second leaves it at the unspecified-object OID, although it still passes usid on to the
		/// locker and the role supply.
		/// </summary>
		private readonly DS.OID _USID = Schema.Objects.UnspecifiedObjectOID;

		#endregion

		#region .MEMB

		/// <summary>
		/// Set only by the first constructor, which also takes the session's localization manager
		/// for the categories manager.
		/// </summary>
		private ISession _UserSession = null;

		private CategoriesManager _CategoriesManager = null;

		/// <summary>
		/// Assigned only in the first constructor, so an instance built by the second constructor
		/// has no deployer here.
		/// </summary>
		private readonly Deployer.Deployer _Deployer;
		private readonly VirtualContainers.Manager _VirtualContainersManager;
		private VirtualContainers.IVirtualContainerValidator _VirtualContainerValidator = null;
		/// <summary>
		/// Per-user lock manager that every lock method below forwards to; both constructors build
		/// it with the same argument list.
		/// </summary>
		private Locker _UserToObjectLocker;


		/// <summary>
		/// Shared hub: it feeds the access filter, locker and role supply, and receives the
		/// categories manager back through its CategoriesManager property.
		/// </summary>
		private AccessControl.IAccessControlManagerComplex _AccessManager = null;

		private ICategoriesController _CategoriesController = null;

		/// <summary>
		/// Glue mezi connection a transakcemi
		/// </summary>
		private readonly ITransactionManager _TransactionManager = null;

		/// <summary>
		/// Database connection
		/// </summary>
		private readonly DatabaseProviderGlue.IUserConnection _UserConnection = null;

		private ISessionFactory _SessionFactory = null;

		private IDigitalSignatureControllerFactory _DigitalSignatureControllerFactory = null;

		private IXmlObjectDeployerFactory _XmlObjectDeployerFactory = null;

		private IDefaultValuesManager _DefaultValuesManager = null;

		/// <summary>
		/// Created from the factory for this manager's own connection in both constructors.
		/// </summary>
		private ITransactionLockerCommandExecutor _Executor = null;

		/// <summary>
		/// Fronta pro uvolňování eventů
		/// </summary>
		private readonly Dravodor.JalmeZo.ApplicationServer.Events.ISender _EventsQueueManager;

		/// <summary>
		/// Fronta pro uvolňování eventů
		/// </summary>
		private readonly Dravodor.JalmeZo.ApplicationServer.Events.Manager _EventsManager;

		private IServerLicense _ServerLicense = null;

		private ILastModificationTimeManager2 _LastModificationTimeManager = null;

		/// <summary>
		/// Wraps _AccessManager, so each constructor builds it only after the access manager is
		/// known.
		/// </summary>
		private IFilterByAccessRights _FilterByAccessRights = null;

		private IEventUserRoleSupply _EventUserRoleSupply = null;

		/// <summary>
		/// Cache for the XmlObjectDeployer property; null until that property is first read.
		/// </summary>
		private IXmlObjectDeployer _XmlObjectDeploer = null;

		private Logging.Manager _LoggingManager;

        private DigitalSignature.IManager _DigitalSignatureManager = null;

        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Manager _ViewsManager;

		private bool _Disposed;

		#endregion

        #region .HELP

        /// <summary>
        /// Builds the full set of helpers, and the order matters. _AccessManager must exist before
        /// the filter, locker, role supply and categories manager read it, and the categories
        /// manager must exist before the virtual containers manager that takes it. Passing this to
        /// sub-managers hands out an object whose later fields (virtual containers manager, logging
        /// manager, transaction manager) are still null at that moment.
        /// </summary>
        public ObjectDataManager(
            DatabaseProviderGlue.IUserConnection connection,
            Dravodor.JalmeZo.ApplicationServer.Events.ISender eventsQueueManager,
            Dravodor.JalmeZo.ApplicationServer.Events.Manager eventsManager,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Deployer.IServerController deployerServerController,
            bool nonAdministrativeSession,
            DS.OID usid,
            IServerLicense serverLicense,
            ITransactionManager transactionManager,
            ISession userSession,
            ISessionFactory sessionFactory,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.IVirtualContainersController virtualContainersController,
            IServerMaintainceMode serverMaintainceMode,
            IDigitalSignatureControllerFactory digitalSignatureControllerFactory,
            ICategoriesController categoriesController,
            ObjectDataManagment.PersistentLock.IPersistentLockController persistentLockController,
            IAccessControlManagerFactory accessControlManagerFactory,
            IXmlObjectDeployerFactory xmlObjectDeployerFactory,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.ITransactionLockerCommandExecutorFactory cmdExecutorFactory,
            ILastModificationTimeManager2 lastModificationTimeManager
            )
        {
            // Connection, session and session factory are mandatory; a null throws
            // ArgumentNullException naming the parameter.
            _UserConnection = connection ?? throw new System.ArgumentNullException("connection");
            _UserSession = userSession ?? throw new System.ArgumentNullException("userSession");
            _SessionFactory = sessionFactory ?? throw new System.ArgumentNullException("sessionFactory");
            _NonAdministrativeSession = nonAdministrativeSession;
            // Stored without a null check, unlike the connection, session and factories around it.
            _ServerLicense = serverLicense;
            _DigitalSignatureControllerFactory = digitalSignatureControllerFactory ?? throw new System.ArgumentNullException("digitalSignatureControllerFactory");
            _CategoriesController = categoriesController ?? throw new System.ArgumentNullException("categoriesController");
            
			_USID = usid;

			_EventsQueueManager = eventsQueueManager;
            if (cmdExecutorFactory == null)
            {
                throw new System.ArgumentNullException("cmdExecutorFactory");
            }
            // The factory is checked first because it is used right away to build the executor
            // rather than stored.
            _Executor = cmdExecutorFactory.CreateExecutor(connection);
            _LastModificationTimeManager = lastModificationTimeManager ?? throw new System.ArgumentNullException("lastModificationTimeManager");

            
			// Built from the connection, user SID, session and both event objects; everything from
			// here down depends on it.
			_AccessManager = accessControlManagerFactory.GetAccessManager(connection, usid, userSession, eventsQueueManager, eventsManager);

            _FilterByAccessRights = new FilterByAccessRights(_AccessManager);

            _EventsManager = eventsManager;

            _XmlObjectDeployerFactory = xmlObjectDeployerFactory ?? throw new System.ArgumentNullException("xmlObjectDeployerFactory");


            _Deployer = new Deployer.Deployer(connection, deployerServerController);

            // The as-cast yields null when the access manager does not also implement
            // IAccessControlManagerInternal, and Locker then receives null for that argument.
            _UserToObjectLocker = new Locker(eventsManager, _AccessManager as IAccessControlManagerInternal, usid, _AccessManager.UserManagment, _AccessManager.RoleManager, persistentLockController, serverMaintainceMode);

            _EventUserRoleSupply = new EventUserRoleSupply(_AccessManager.RoleManager, usid);

            // Uses the session's localization manager; the second constructor creates a fresh one
            // instead.
            _CategoriesManager = new CategoriesManager(_UserConnection, this, _CategoriesController, userSession.LocalizationManager, sessionFactory);
            // Closes the loop, so the access manager can reach the categories manager created with
            // this data manager.
            _AccessManager.CategoriesManager = _CategoriesManager;


            _VirtualContainersManager = new VirtualContainers.Manager(connection, this, _CategoriesManager, virtualContainersController
            );


            // The validator gets the virtual containers manager through its internal interface
            // view rather than the public one.
            IVirtualContainersManagerInternal virtualContainersManagerInternal = this._VirtualContainersManager;
            this._VirtualContainerValidator = new VirtualContainerValidator(virtualContainersManagerInternal);

            // Logging gets this manager and the events manager; this is the only place it is
            // assigned.
            _LoggingManager = new Logging.Manager(this, _EventsManager);

            // Assigned last and without a null check.
            _TransactionManager = transactionManager;
        }



		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="usid">SID uživatele z jehož pohledu data manager pracuje.</param>
		public ObjectDataManager(
			IAccessControlManagerComplex accessManager, //.2
			DatabaseProviderGlue.IUserConnection connection, //.1
			Dravodor.JalmeZo.ApplicationServer.Events.Manager eventsManager, //.2
			DS.OID usid, //.1
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.IVirtualContainersController virtualContainersController, //.3
			IServerMaintainceMode serverMaintainceMode, //.3
			ObjectDataManagment.PersistentLock.IPersistentLockController persistentLockController, //.4
			ISessionFactory sessionFactory, //.4
			ICategoriesController categoriesController, //.4
			IXmlObjectDeployerFactory xmlObjectDeployerFactory, //.4
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.ITransactionLockerCommandExecutorFactory cmdExecutorFactory
		)
		{
            // Lighter constructor. The access manager is supplied ready-made, and the event sender
            // and events manager are read from it instead of being passed in. Session, session
            // factory, signature factory, last-modification manager, license, logging, transaction
            // manager and deployer are not set here and keep their default values.
            _UserConnection = connection ?? throw new System.ArgumentNullException("connection");
            _AccessManager = accessManager ?? throw new System.ArgumentNullException("accessManager");
            _FilterByAccessRights = new FilterByAccessRights(_AccessManager);

            _EventsQueueManager = accessManager.EventsQueueManager;
            // The eventsManager parameter still goes to the locker below, so the locker and this
            // field refer to different objects whenever the caller passes a manager other than the
            // access manager's.
            _EventsManager = accessManager.EventsManager;

            _CategoriesController = categoriesController ?? throw new System.ArgumentNullException("categoriesController");
            _XmlObjectDeployerFactory = xmlObjectDeployerFactory ?? throw new System.ArgumentNullException("xmlObjectDeployerFactory");

            if (cmdExecutorFactory == null)
            {
                throw new System.ArgumentNullException("cmdExecutorFactory");
            }
            _Executor = cmdExecutorFactory.CreateExecutor(connection);

            _UserToObjectLocker = new Locker(eventsManager, _AccessManager as IAccessControlManagerInternal, usid, _AccessManager.UserManagment, _AccessManager.RoleManager, persistentLockController, serverMaintainceMode);
            _EventUserRoleSupply = new EventUserRoleSupply(_AccessManager.RoleManager, usid);
            // Creates a new Localization.Manager because no session is available in this
            // constructor.
            _CategoriesManager = new CategoriesManager(connection, this, categoriesController, new Dravodor.JalmeZo.ApplicationServer.Localization.Manager(), sessionFactory);
            _AccessManager.CategoriesManager = _CategoriesManager;

            _VirtualContainersManager = new VirtualContainers.Manager(
                connection, 
                this, 
                _CategoriesManager,
                virtualContainersController
            );

            IVirtualContainersManagerInternal virtualContainersManagerInternal = this._VirtualContainersManager;

            _VirtualContainerValidator = new VirtualContainerValidator(virtualContainersManagerInternal);
        }

		#endregion

		#region IObjectDataManager Members

		public Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager AccessManager
		{
			// Same object as AccessControlManager, exposed through the other IManager interface.
			get { return _AccessManager; }
		}

		public Features Features
		{
			get 
			{
				// Read from the provider on every get, so each read builds a new Features value.
				var providerFeatures = _UserConnection.Provider.Features;
				// Copies four provider limits: maximum binary size for reading properties, maximum
				// binary size for writing them, support for concurrent write transactions, and
				// maximum string size.
				Features result = new Features(
					providerFeatures.MaxBinaryPropertySizeForGetObjectPropertiesMethod, 
					providerFeatures.MaxBinaryPropertySizeForWriteObjectPropertiesMethod,
					providerFeatures.Transactions.ConcurrentWriteTransactionsExecution,
					providerFeatures.MaxStringPropertySize
				);

				return result;
			}
		}

		#region Sub-manažery

		/// <summary>
		/// Manager pro uživatelské role
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager AccessControlManager
		{
			get { return _AccessManager; }
		}

		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.IManager VirtualContainersManager
		{
			get { return _VirtualContainersManager; }
		}

		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager CategoriesManager
		{
			get { return _CategoriesManager; }
		}

		public ObjectDataManagment.IDeployer Deployer
		{
			get 
			{
				// Checks the connection's user, not _USID, and asks user management again each
				// time the property is read.
				DS.OID userOID = _UserConnection.UserOID;
				// Membership in the administrators group is enough here, unlike
				// BeginIgnoreObjectLocks, which demands the administrator user itself.
				if (!AccessManager.UserManagment.IsUserInGroup(userOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID))
				{
					throw new Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied(Resource.OnlyAdministratorsCanUseDeployer);
				}
				return _Deployer;
			}
		}

		public IXmlObjectDeployer XmlObjectDeployer
		{
			get 
			{
				// Created on the first read and reused afterwards.
				if (this._XmlObjectDeploer == null)
				{
					if (this._XmlObjectDeployerFactory == null)
					{
						throw new InvalidOperationException("_XmlObjectDeployerFactory == null");
					}
					if (this._UserConnection == null)
					{
						throw new InvalidOperationException("_UserConnection == null");
					}
					// A local of interface type, so the factory receives this as
					// IObjectDataManager.
					IObjectDataManager dataManager = this; // getting instance of IObjectDataManager interface
					this._XmlObjectDeploer = this._XmlObjectDeployerFactory.GetObjectDeployer(
						this._UserConnection,
						dataManager
					);
				}
				return _XmlObjectDeploer;
			}
		}

		#endregion

		#region Object Locks

		public void LockObject(DS.OID objectOID)
		{
			// TimeSpan.MaxValue is passed as the lock time; the Locker decides what that span
			// means.
			this.LockObject2(objectOID, TimeSpan.MaxValue);
		}
		/// <summary>
		/// The return value and the out userOID come straight from the Locker's TryLockObject2.
		/// </summary>
		public bool TryLockObject(DS.OID objectOID, out DS.OID userOID)
		{
			return this.TryLockObject2(objectOID, out userOID, TimeSpan.MaxValue);
		}

		public void LockObject2(DS.OID objectOID, TimeSpan lockTime)
		{
			_UserToObjectLocker.LockObject2(objectOID, lockTime);
		}
		public bool TryLockObject2(DS.OID objectOID, out DS.OID userOID, TimeSpan lockTime)
		{
			return _UserToObjectLocker.TryLockObject2(objectOID, out userOID, lockTime);
		}

		public bool TryGetLockObjectInfo(DS.OID objectOID, out DS.OID userOID)
		{
			return _UserToObjectLocker.TryGetLockObjectInfo(objectOID, out userOID);
		}
		public void GetLockObjectsInfo(out DS.OID[] objectOIDs, out DS.OID[] userOIDs)
		{
			_UserToObjectLocker.GetLockObjectsInfo(out objectOIDs, out userOIDs);
		}
		public void UnlockObjectsByTimeout()
		{
			_UserToObjectLocker.UnlockObjectsByTimeout();
		}

		public void UnlockObject(DS.OID objectOID)
		{
			_UserToObjectLocker.UnlockObject(objectOID);
		}
		/// <summary>
		/// With params, callers can pass any number of OIDs in one call; the array is passed on
		/// unchanged.
		/// </summary>
		public void UnlockObjects(params DS.OID[] objectOIDs)
		{
			_UserToObjectLocker.UnlockObjects(objectOIDs);
		}

		public IDisposable BeginIgnoreObjectLocks()
		{
			// Only the exact administrator user OID passes. Group membership is not enough, and
			// any other user gets an InvalidOperationException without a message.
			if (!Converters.OID.Equals(this._UserConnection.UserOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
			{
				throw new InvalidOperationException();
			}
			// The returned object is built around the access manager and handed back as
			// IDisposable for the caller to dispose.
			return new ObjectLocksIgnorer(_AccessManager);
		}

		#endregion





		public TPropertyTag[][] GetSimplePropertiesTags(params DS.OID[] objectOIDs)
		{
			// An empty array is rejected with ArgumentNullException as well, not only null.
			if (objectOIDs == null || objectOIDs.Length == 0)
			{
				throw new ArgumentNullException(nameof(objectOIDs));
			}

			// LockType.Read; these reads take no object lock.
			using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
			{
				// Raw tags from the connection are converted with UserPropertyTags.ToPropertyTag
				// before they are returned.
				var propertyTags = locker.Connection.GetObjectSimplePropertyTags(objectOIDs);

				var result = UserPropertyTags.ToPropertyTag(propertyTags);

				// Returning inside the using block disposes the locker only after the result has
				// been computed.
				return result;
			}
		}
		public TPropertyTag[][] GetContainerPropertiesTags(params DS.OID[] objectOIDs)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
			{
				throw new ArgumentNullException(nameof(objectOIDs));
			}


			using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
			{
				// Unlike the simple and all-tags variants, container tags are returned as the
				// connection gives them, without UserPropertyTags conversion.
				var result = locker.Connection.GetObjectContainerPropertyTags(objectOIDs);

				return result;
			}
		}

		public TPropertyTag[][] GetAllPropertiesTags(params DS.OID[] objectOIDs)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
			{
				throw new ArgumentNullException(nameof(objectOIDs));
			}


			using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
			{
				var propertyTags = locker.Connection.GetObjectAllPropertyTags(objectOIDs);

				var result = UserPropertyTags.ToPropertyTag(propertyTags);

				return result;
			}
		}
		/// <summary>
		/// Forwards the restriction and sort order to the connection under a read locker and
		/// returns the connection's int array unchanged.
		/// </summary>
		public int[] RestrictObjects(DS.OID[] objectOIDs, TableRestriction restriction, SortOrderSet sort)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
			{
				throw new ArgumentNullException(nameof(objectOIDs));
			}


			using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
			{
				var result = locker.Connection.RestrictObjects(objectOIDs, restriction, sort);
				return result;
			}
		}



		/// <summary>
		/// Flattens a parent-to-tag-to-list map into one array entry per dictionary key, in the
		/// map's enumeration order rather than the order of the requested OIDs. Example: {A: {t1:
		/// [B, C]}, D: {t2: [E]}} gives two entries: A with one tag holding [B, C], and D with one
		/// tag holding [E].
		/// </summary>
		private static ParentAndChildren[] _InternalCollectParentAndChildren2(
			System.Collections.Generic.Dictionary<DS.OID, System.Collections.Generic.Dictionary<DS.TPropertyTag, System.Collections.Generic.List<DS.OID>>> rowResult
		)
		{

			// Sized to the key count, so an empty map yields an empty array.
			ParentAndChildren[] children =
				new ParentAndChildren[rowResult.Count];
			{
				int o = 0;
				foreach (System.Collections.Generic.KeyValuePair<DS.OID, System.Collections.Generic.Dictionary<DS.TPropertyTag, System.Collections.Generic.List<DS.OID>>> c1 in rowResult)
				{
					children[o].ParentOID = c1.Key;
					// The inner array is sized to this parent's tag count and is filled by the
					// inner loop through p.
					children[o].Children = new ParentAndChildren.ContainerTagsAndChildren[c1.Value.Count];
					int p = 0;
					foreach (System.Collections.Generic.KeyValuePair<DS.TPropertyTag, System.Collections.Generic.List<DS.OID>> c3
					in c1.Value)
					{
						children[o].Children[p].ContainerTag = c3.Key;
						// ToArray copies the list, so the result does not share the lists built by
						// the connection.
						children[o].Children[p].OIDs = c3.Value.ToArray();
						p++;
					}
					o++;
				}
			}

			return children;
		}

		public ParentAndChildren[] GetParentObjectsWithDeepLevel(
			DS.OID[] objectOIDs,
			TPropertyTag[] containerTags,
			bool includeTags,
			TableRestriction searchRestriction,
			int deepLevelLimit
		)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
			{
				throw new ArgumentNullException(nameof(objectOIDs));
			}

			// Tags are validated before any locker is opened, so bad tags fail without touching
			// the connection.
			this._ValidateContainerTags(containerTags, "containerTags");

			using (TransactionLocker locker = new TransactionLocker(_UserConnection, (LockType.Read)))
			{
				// A fresh dictionary is made per call and keyed with the OID value comparer, so
				// equal OIDs match as keys; it is handed to the connection for the traversal.
				System.Collections.Generic.Dictionary<DS.OID, object> usedObjects = new System.Collections.Generic.Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);



				// The argument order differs from this method's parameters: searchRestriction
				// comes before includeTags.
				var rowResult = locker.Connection.GetParentObjectsWithDeepLevel(
					objectOIDs,
					containerTags,
					searchRestriction,
					includeTags,
					deepLevelLimit,
					usedObjects
				)
				;

				// Entries follow the key order of the result map, not the order of objectOIDs.
				var result = ObjectDataManager._InternalCollectParentAndChildren2(
					rowResult
				);

				return result;
			} // using
		}

		public ParentAndChildren[] GetChildrenObjectsWithDeepLevel(
			DS.OID[] objectOIDs,
			TPropertyTag[] containerTags,
			bool includeTags,
			TableRestriction searchRestriction,
			int deepLevelLimit
		)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
			{
				throw new ArgumentNullException(nameof(objectOIDs));
			}

			this._ValidateContainerTags(containerTags, "containerTags");


			using (TransactionLocker locker = new TransactionLocker(_UserConnection, (LockType.Read)))
			{
				System.Collections.Generic.Dictionary<DS.OID, object> usedObjects = new System.Collections.Generic.Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);


				// Mirrors GetParentObjectsWithDeepLevel, but asks the connection for children
				// instead of parents.
				var rowResult =
					locker.Connection.GetChildObjectsWithDeepLevel(
						objectOIDs,
						containerTags,
						searchRestriction,
						includeTags,
						deepLevelLimit,
						usedObjects
					)
				;


				var result = ObjectDataManager._InternalCollectParentAndChildren2(
					rowResult
				);

				return result;
			} // using
		}




		/// <summary>
		/// Unlike the deep-level variants, the results follow the order of objectOIDs, because the
		/// collector walks the input array.
		/// </summary>
		public ParentAndChildren[] GetParents(DS.OID[] objectOIDs, TPropertyTag[] containerPropertyTags, bool inculdeTags)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
			{
				throw new ArgumentNullException(nameof(objectOIDs));
			}

			this._ValidateContainerTags(containerPropertyTags, "containerPropertyTags");


			using (TransactionLocker locker = new TransactionLocker(_UserConnection, (LockType.Read)))
			{
				var rowResult = locker.Connection.GetParentObjects(
					objectOIDs,
					containerPropertyTags,
					inculdeTags
				);

				// The collector overload is chosen by the type the connection returns for
				// rowResult.
				var result = ObjectDataManager._InternalCollectParentAndChildren(
					objectOIDs,
					rowResult
				);

				return result;
			} // using
		}

		/// <summary>
		/// Builds one entry per requested OID, in input order. An OID missing from rowResult keeps
		/// Children as null rather than an empty array, and a repeated input OID produces repeated
		/// entries. Example: objectOIDs [A, B] with rowResult {A: {t1: {C, D}}} gives A with one
		/// tag holding C and D, and B with null Children.
		/// </summary>
		private static ParentAndChildren[] _InternalCollectParentAndChildren(
			DS.OID[] objectOIDs,
			System.Collections.Generic.Dictionary<DS.OID, System.Collections.Generic.Dictionary<DS.TPropertyTag, System.Collections.Generic.Dictionary<DS.OID, object>>> rowResult
		)
		{
			ParentAndChildren[] children =
					new ParentAndChildren[objectOIDs.Length];

			for (int o = 0; o < objectOIDs.Length; o++)
			{
				children[o].ParentOID = objectOIDs[o];
				System.Collections.Generic.Dictionary<DS.TPropertyTag, System.Collections.Generic.Dictionary<DS.OID, object>> c1;
				if (rowResult.TryGetValue(objectOIDs[o], out c1))
				{
					children[o].Children = new ParentAndChildren.ContainerTagsAndChildren[c1.Count];
					int p = 0;
					foreach (System.Collections.Generic.KeyValuePair<DS.TPropertyTag, System.Collections.Generic.Dictionary<DS.OID, object>> c3
					in c1)
					{
						children[o].Children[p].ContainerTag = c3.Key;
						// The inner dictionary serves as a set, and its keys become the OID array.
						children[o].Children[p].OIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(c3.Value);
						p++;
					}

				}

			}

			return children;
		}

		/// <summary>
		/// Same shape as the overload above, but the children come from lists and are copied with
		/// ToArray.
		/// </summary>
		private static ParentAndChildren[] _InternalCollectParentAndChildren(
			DS.OID[] objectOIDs,
			System.Collections.Generic.Dictionary<DS.OID, System.Collections.Generic.Dictionary<DS.TPropertyTag, System.Collections.Generic.List<DS.OID>>> rowResult
		)
		{
			ParentAndChildren[] children =
					new ParentAndChildren[objectOIDs.Length];

			for (int o = 0; o < objectOIDs.Length; o++)
			{
				children[o].ParentOID = objectOIDs[o];
				System.Collections.Generic.Dictionary<DS.TPropertyTag, System.Collections.Generic.List<DS.OID>> c1;
				if (rowResult.TryGetValue(objectOIDs[o], out c1))
				{
					children[o].Children = new ParentAndChildren.ContainerTagsAndChildren[c1.Count];
					int p = 0;
					foreach (System.Collections.Generic.KeyValuePair<DS.TPropertyTag, System.Collections.Generic.List<DS.OID>> c3
					in c1)
					{
						children[o].Children[p].ContainerTag = c3.Key;
						children[o].Children[p].OIDs = c3.Value.ToArray();
						p++;
					}

				}

			}

			return children;
		}





		/// <summary>
		/// SearchFlags.SEARCH_FLAGS__CONTAINERS_CAN_BE_OBJECTS
		///     výběr zahrne i objekty které jsou v daném restrikci nalezeny ale nedisponují kontejnery
		/// searchRestriction == null
		///     ignorován
		/// containerPropertyTags == null 
		///     Kategorie, ParentOID a ObjectOwnerOID
		/// includeContainerPropertyTags=false
		///		Pokud je containerPropertyTags ne-null, pak jsou do výstupu zahrnuty pouze
		///		ParentOID které pochází z containerPropertyTags.
		///		Tato volba efektivně potlačuje Kategorie, ParentOID a ObjectOwnerOID
		/// oneLevelOnly
		///		flag zajištující provedení jen jednoho kroku z ParentOID do hostitele (abstraktního taky)
		/// </summary>
		/// <param name="childOIDs">null je error CL11001</param>
		/// <param name="containerPropertyTags">null je error CL11001</param>
		/// <param name="searchRestriction"></param>
		/// <param name="oneLevelOnly"></param>
		/// <param name="includeContainerPropertyTags">default=true</param>
		/// <returns></returns>
		public DS.OID[] GetParents(
			DS.OID[] childOIDs,
			TPropertyTag[] containerPropertyTags,
			TableRestriction searchRestriction,
			bool oneLevelOnly,
			bool includeContainerPropertyTags
		)
		{
			if (childOIDs == null || childOIDs.Length == 0)
			{
				throw new ArgumentNullException(nameof(childOIDs));
			}

			this._ValidateContainerTags(containerPropertyTags, "containerPropertyTags");


			using (TransactionLocker locker = new TransactionLocker(_UserConnection, (LockType.Read)))
			{
				// This runs inside the outer locker, and the helper opens another read
				// TransactionLocker on the same connection, so the two lockers nest.
				containerPropertyTags = this._PrepareContainerPropertyTags(
					childOIDs,
					containerPropertyTags,
					includeContainerPropertyTags
				);

				// The four-argument connection call returns a flat OID array rather than the
				// grouped ParentAndChildren form.
				var objectOIDs = locker.Connection.GetParentObjects(
					childOIDs,
					containerPropertyTags,
					searchRestriction,
					oneLevelOnly
				);

				// _FilterObjectsByReadAccess removes parents the user may not read before the
				// result is returned.
				var result = _FilterObjectsByReadAccess(objectOIDs);

				return result;
			} // using
		}

		/// <summary>
		/// Pokud je includeContainerPropertyTags==true, tak je nezávislé všechno kromě containerPropertyTags
		/// 
		/// containerPropertyTags == null && includeContainerPropertyTags == false
		///		Vrací pouze Kategorie, ParentOID a ObjectOwnerOID
		///		jako containers. Pokud jsou mezi objectOIDs jakékoliv AbstractionRelations,
		///		zahrne jejich ContainersOID do výsledku
		/// </summary>
		/// <param name="containerPropertyTags"></param>
		/// <param name="includeContainerPropertyTags"></param>
		/// <param name="objectOIDs">nesmí být null</param>
		/// <returns>kompletní sada containerPropertyTags pro zadaná objectOIDs</returns>
		private TPropertyTag[] _PrepareContainerPropertyTags(
			DS.OID[][] objectOIDs,
			TPropertyTag[] containerPropertyTags,
			bool includeContainerPropertyTags
		)
		{
			

			// Jagged overload: the outer array must exist, but null inner arrays are allowed and
			// skipped below.
			if (objectOIDs == null)
			{
				throw new ArgumentNullException(nameof(objectOIDs));
			}

			// The non-short-circuit & on two bools gives the same result as &&; both sides are
			// simply evaluated.
			if (containerPropertyTags == null
				&
				includeContainerPropertyTags
			)
			{
				throw new ArgumentException("containerPropertyTags = null && includeContainerPropertyTags = true");
			}


			// An empty tag array is returned unchanged, so no container tags are followed and no
			// tag query runs.
			if (containerPropertyTags != null && containerPropertyTags.Length == 0)
			{
				return containerPropertyTags;
			}

			// Explicit tags with the include flag set are used exactly as given.
			if (containerPropertyTags != null
				&
				includeContainerPropertyTags
			)
			{
				return containerPropertyTags;
			}

			// Concatenates all inner arrays. Duplicates across them are kept here, and the helper
			// removes duplicate tags later.
			System.Collections.Generic.List<DS.OID> objectOIDsMerged = new System.Collections.Generic.List<DS.OID>();
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				if (objectOIDs[i] != null)
				{
					objectOIDsMerged.AddRange(objectOIDs[i]);
				}
			}

			// Only reached with includeContainerPropertyTags false, because the earlier checks
			// throw or return in every true case.
			var result = this._PrepareContainerPropertyTagsHelper(
				objectOIDsMerged.ToArray(),
				containerPropertyTags,
				includeContainerPropertyTags
			);

			return result;
		}

		/// <summary>
		/// Pokud je includeContainerPropertyTags==true, tak je nezávislé všechno kromě containerPropertyTags
		/// 
		/// containerPropertyTags == null && includeContainerPropertyTags == false
		///		Vrací pouze Kategorie, ParentOID a ObjectOwnerOID
		///		jako containers. Pokud jsou mezi objectOIDs jakékoliv AbstractionRelations,
		///		zahrne jejich ContainersOID do výsledku
		/// </summary>
		/// <param name="containerPropertyTags"></param>
		/// <param name="includeContainerPropertyTags"></param>
		/// <param name="objectOIDs"></param>
		/// <returns>kompletní sada containerPropertyTags pro zadaná objectOIDs</returns>
		private TPropertyTag[] _PrepareContainerPropertyTags(
			DS.OID[] objectOIDs,
			TPropertyTag[] containerPropertyTags,
			bool includeContainerPropertyTags
		)
		{
			// Applies the same rules as the jagged overload to a flat array: null with the flag
			// set throws, an empty array returns as is, and tags with the flag set return as is.
			if (containerPropertyTags == null
				&&
				includeContainerPropertyTags
			)
			{
				throw new ArgumentException("containerPropertyTags = null && includeContainerPropertyTags = true");
			}


			if (containerPropertyTags != null && containerPropertyTags.Length == 0)
			{
				return containerPropertyTags;
			}

			if (
				containerPropertyTags != null
				&&
				includeContainerPropertyTags
			)
			{
				return containerPropertyTags;
			}

			// Here too includeContainerPropertyTags is always false by the time the helper is
			// called.
			var result = this._PrepareContainerPropertyTagsHelper(
				objectOIDs,
				containerPropertyTags,
				includeContainerPropertyTags
			);

			return result;
		}

		/// <summary>
		/// Collects every container tag the objects actually carry and removes an ignore set from
		/// them. The ignore set is the caller's tags when given; otherwise it is the category,
		/// parent and owner tags. Example: objects carrying category, parent, T1 and T2 give {T1,
		/// T2} for null input, and give {category, parent, T2} for input [T1].
		/// </summary>
		private TPropertyTag[] _PrepareContainerPropertyTagsHelper(
			DS.OID[] objectOIDs,
			TPropertyTag[] containerPropertyTags,
			bool includeContainerPropertyTags
		)
		{
			// Opens its own read locker; both GetParents callers already hold one on the same
			// connection.
			using (TransactionLocker locker = new TransactionLocker(_UserConnection, (LockType.Read)))
			{
				// Both dictionaries serve as sets, and the PropertyTag comparer makes equal tags
				// match as keys.
				System.Collections.Generic.Dictionary<DS.TPropertyTag, object> ignoreDups2 =
					new System.Collections.Generic.Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);

				System.Collections.Generic.Dictionary<DS.TPropertyTag, object> containerPropertyTags2 =
					new System.Collections.Generic.Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);

				// When the flag is true, the ignore set stays empty and every container tag found
				// is returned; the two callers shown never pass true.
				if (!includeContainerPropertyTags)
				{
					if (containerPropertyTags != null)
					{
						for (int i = 0; i < containerPropertyTags.Length; i++)
						{
							// Indexer assignment, so repeated caller tags do not throw.
							ignoreDups2[containerPropertyTags[i]] = null;
						}
					}
					else
					{
						ignoreDups2.Add(Schema.PropertyTags.ObjectCategoryOID, null);
						ignoreDups2.Add(AccessControl.Schema.PropertyTags.ParentObjectOID, null);
						ignoreDups2.Add(AccessControl.Schema.PropertyTags.ObjectOwnerOID, null);
					}
				}


				// One tag array per object; a null entry adds nothing for that object.
				foreach (TPropertyTag[] tags4 in locker.Connection.GetObjectContainerPropertyTags(objectOIDs))
				{
					if (tags4 != null)
					{
						foreach (TPropertyTag tag5 in tags4)
						{
							if (!ignoreDups2.ContainsKey(tag5))
							{
								// Indexer assignment collapses a tag shared by several objects
								// into one key.
								containerPropertyTags2[tag5] = null;
							}
						}
					}
				}


				// The keys of the set become the result array.
				TPropertyTag[] result = Dravodor.TemplateLibrary.Sets.GetKeyArray(containerPropertyTags2);

				return result;
			} // using
		}

		#endregion
	}
}
