/*
 * Checks whether the connected user may read, modify, delete, create in, remove from or change the
 * owner or ACL of stored objects, and answers whether OIDs are users or groups. Each check
 * compiles the current user's ACL for the given OIDs through GetCompiledACLInfo, throws
 * ObjectNotExists for missing objects, then throws a specific access-denied exception for the
 * first object or property tag that fails. The constructor wires the role, group, user and
 * optional session managers to this instance through several of its interfaces. Create and modify
 * checks first pass through the access-control extension manager, and ACL copying runs inside a
 * write transaction and clears cached ACLs for the destinations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using System.Security.Cryptography;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.CryptoProviders;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.LoginValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal partial class Manager : MarshalByRefObject, IAccessControlManagerComplex, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager
        , IManager, IAccessControlManagerInternal, IDisposable, IUserManagmentFactory, IObjectDataManagerFactory
    {
        public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoriesManager CategoriesManager
        {
            get { return _CategoriesManager; }
            set { _CategoriesManager = value; }
        }

        /// <summary>
        /// Backing field for the public CategoriesManager property; it is not set by the
        /// constructor, so it stays null until assigned through the setter.
        /// </summary>
        private Categories.CategoriesManager _CategoriesManager;

        /// <summary>
        /// Passed unchanged to both the group and user managers when they are built.
        /// </summary>
        internal readonly DS.OID USID;
        private IAssistant _Assistant;
        private readonly IServerMaintainceMode _ServerMaintainceMode;
        private readonly ICryptoProviderInternalFactory _CryptoProviderInternalFactory;
        private readonly IAccessControlExtensionManager _AccessControlExtensionManager;
        private readonly IPersistentLockController _PersistentLockController;
        private readonly ILastModificationTimeManager2 _LastModificationTimeManager;
        internal GroupManagment GroupManager { get { return _GroupManager; } }
        private GroupManagment _GroupManager;
        private UserManagment _UserManager;
        private Dravodor.JalmeZo.ApplicationServer.Events.Manager _EventsManager;
        private IUserAccountAndSchemaLicenseTermsGuard _UserAccountAndSchemaLicenseTermsGuard;
        private Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Manager _RoleManager;
        private ISession _UserSession;
        private Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.Manager _UserSessionManagment;

        /// <summary>
        /// Throws ArgumentNullException for a null connection, maintenance mode, crypto factory,
        /// extension manager, persistent-lock controller or last-modification manager; the session,
        /// assistant and events arguments are stored without a check.
        /// </summary>
        internal Manager(IUserConnection connection, License license
            , IAssistant assistant, ISender eventsQueueManager, Dravodor.JalmeZo.ApplicationServer.Events.Manager eventsManager
            , IUserSessionsInternal userSessionManagmentController
            , IServerLicense serverLicense
            , DS.OID usid
            , IServerMaintainceMode serverMaintainceMode
            , ISession userSession
            , IRemoveSessionsAfterModification removeSessionsAfterUserModification
            , ICryptoProviderInternalFactory cryptoProviderInternalFactory
            , IAccessControlExtensionManager accessControlExtensionManager
            , IPersistentLockController persistentLockController
            , ILastModificationTimeManager2 lastModificationTimeManager
            )
        {
            _UserSession = userSession;
            // The checked dependencies are stored before any sub-manager is built, because the
            // sub-managers receive this instance and may reach these fields through it.
            _ServerMaintainceMode = serverMaintainceMode == null ? throw new ArgumentNullException("serverMaintainceMode") : serverMaintainceMode;
            _CryptoProviderInternalFactory = cryptoProviderInternalFactory == null ? throw new ArgumentNullException("cryptoProviderInternalFactory") : cryptoProviderInternalFactory;
            _AccessControlExtensionManager = accessControlExtensionManager == null ? throw new ArgumentNullException("accessControlExtensionManager") : accessControlExtensionManager;
            _PersistentLockController = persistentLockController == null ? throw new ArgumentNullException("persistentLockController") : persistentLockController;
            _LastModificationTimeManager = lastModificationTimeManager == null ? throw new ArgumentNullException("lastModificationTimeManager") : lastModificationTimeManager;

            USID = usid;
            Connection = connection == null ? throw new ArgumentNullException("connection") : connection;
            // The license guard is owned by this manager and released in Dispose.
            _UserAccountAndSchemaLicenseTermsGuard = new UserAccountAndSchemaLicenseTermsGuard(license, connection);
            _Assistant = assistant;
            _EventsQueueManager = eventsQueueManager;
            _EventsManager = eventsManager;
            // Without a session controller no session manager is created, and the
            // UserSessionManagment property returns null.
            if (userSessionManagmentController != null)
            {
                _UserSessionManagment = new Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.Manager(userSessionManagmentController, this, this);
            }
            // These locals pass this same object to the sub-managers under each interface they
            // expect.
            IManager mngr = this;
            Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager accessControlManager = this;
            IAccessControlManagerInternal accessControlManagerInternal = this;
            IUserManagmentFactory UserManagmentFactory = this;
            IObjectDataManagerFactory objectDataManagerFactory = this;
            
            _RoleManager = new Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Manager(Connection, UserManagmentFactory, objectDataManagerFactory);
            // The group manager is built before the user manager exists, so its user-management
            // link is supplied afterwards through SetUserManagement.
            _GroupManager = new GroupManagment(connection, usid, userSession, _Assistant, mngr, accessControlManager, accessControlManagerInternal, _EventsQueueManager, _EventsManager);
            LoginValidator userCreationValidator = new LoginValidator();
            // The user manager shares the license guard built above and gets its own
            // LoginValidator for new-user logins.
            _UserManager = new UserManagment(connection, usid, userSession, _Assistant, removeSessionsAfterUserModification, serverLicense, cryptoProviderInternalFactory, mngr, accessControlManager, accessControlManagerInternal, _EventsQueueManager, _EventsManager, _UserAccountAndSchemaLicenseTermsGuard, userCreationValidator);
            // This must stay after the user manager is constructed, since the two managers refer
            // to each other.
            _GroupManager.SetUserManagement(_UserManager);
        }

        /// <summary>
        /// Both properties read through _Assistant on each access, so they reflect whatever cache
        /// and actors helper the assistant currently holds.
        /// </summary>
        internal IObjectACLCache ACLCache { get { return _Assistant.ACLCache; } }
        internal IActorsAssistant ActorsAssistant { get { return _Assistant.ActorsAssistant; } }

        internal IUserConnection Connection
        {
            get;
            private set;
        }

        public Dravodor.JalmeZo.ApplicationServer.Events.Manager EventsManager
        {
            get
            {
                return _EventsManager;
            }
        }

        public ISender EventsQueueManager
        {
            get
            {
                return _EventsQueueManager;
            }
        }
        private readonly ISender _EventsQueueManager;

        internal ISession UserSession
        {
            get
            {
                return _UserSession;
            }
        }
        /// <summary>
        /// A crypto provider is requested from the factory on every call; no provider instance is
        /// kept in this class.
        /// </summary>
        internal byte[] Encrypt(string value)
        {
            return _CryptoProviderInternalFactory.GetCryptoProviderInternal().Encrypt(value);
        }
        internal string Decrypt(byte[] encryptedData)
        {
            return _CryptoProviderInternalFactory.GetCryptoProviderInternal().Decrypt(encryptedData);
        }
        /// <summary>
        /// Always the user of the connection, not of the session object.
        /// </summary>
        public DS.OID CurrentUserOID
        {
            get { return Connection.UserOID; }
        }
        public IUserManagment UserManagment { get { return _UserManager; } }
        public IGroupManagment GroupManagment { get { return _GroupManager; } }
        /// <summary>
        /// Wraps the OID in a one-element array for WhatAre and returns that single classification.
        /// </summary>
        public ActorIdentity WhatIs(DS.OID contentOID)
        {
            return WhatAre(contentOID)[0];
        }
        /// <summary>
        /// Expands each actor into the users it stands for, keeping the input order: a group
        /// becomes its actors, a user becomes a one-element array, and an OID that is neither
        /// leaves a null entry. For example, [group G, user U, unknown X] gives [actors of G, [U],
        /// null]. Null or empty input gives an empty outer array.
        /// </summary>
        public DS.OID[][] SplitActorsToUsers(DS.OID[] actorOIDs)
        {
            if (actorOIDs == null || actorOIDs.Length == 0) return new DS.OID[0][];
            DS.OID[][] result = new DS.OID[actorOIDs.Length][];
            for (int i = 0; i < actorOIDs.Length; i++)
            {
                DS.OID actorOID = actorOIDs[i];
                if (ActorsAssistant.GroupExists(actorOID)) result[i] = ActorsAssistant.GetGroupActors(actorOID);
                else if (ActorsAssistant.UserExists(actorOID)) result[i] = new DS.OID[] { actorOID };
            }
            return result;
        }
        /// <summary>
        /// Unlike SplitActorsToUsers, a null or empty argument throws ArgumentNullException rather
        /// than returning an empty result.
        /// </summary>
        public ActorIdentity[] WhatAre(params DS.OID[] contentOIDs)
        {
            if (contentOIDs == null || contentOIDs.Length == 0) throw new ArgumentNullException("contentOIDs");

            ActorIdentity[] result = new ActorIdentity[contentOIDs.Length];
            for (int i = 0; i < contentOIDs.Length; i++)
            {
                // The group test runs first, so an OID that the assistant reports as both a group
                // and a user is classified as Group.
                if (ActorsAssistant.GroupExists(contentOIDs[i])) result[i] = Dravodor.JalmeZo.ApplicationServer.AccessControl.ActorIdentity.Group;
                else if (ActorsAssistant.UserExists(contentOIDs[i])) result[i] = ActorIdentity.User;
                else result[i] = ActorIdentity.Unknown;
            }
            return result;
        }
        public Dravodor.JalmeZo.ApplicationServer.AccessControl.IUserSessionManagment UserSessionManagment {
            get { return _UserSessionManagment; }
        }
        

        /// <summary>
        /// Releases only the session manager and the license guard, the two objects this instance
        /// created and owns; the ref calls clear the fields as well.
        /// </summary>
        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _UserSessionManagment);
            Disposable.TryDisposeAndClear(ref _UserAccountAndSchemaLicenseTermsGuard);
        }

        public bool IsGroupOrUser(DS.OID objectOID)
        {
            if (ActorsAssistant.GroupExists(objectOID) || ActorsAssistant.UserExists(objectOID)) return true;
            return false;
        }

        #region Getting and comparing ACLs

        /// <summary>
        /// Always throws; the message shows the OID formatted by the OID converter.
        /// </summary>
        private void _ThrowObjectNotExists(DS.OID objectOID)
        {
            throw new ObjectNotExists(
                    string.Format(
                        Resource.ObjectNotExists
                        , Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectOID)
                    )
            );

        }

        #region ValidateChange

        /// <summary>
        /// Compiles the ACL for the current connection user on one object; a missing object is
        /// reported before a missing change-owner right.
        /// </summary>
        public void ValidateChangeOwner(DS.OID objectOID)
        {
            InternalACL[] _ACLInfos = GetCompiledACLInfo(Connection.UserOID, new DS.OID[] { objectOID });
            InternalACL _ACLInfo = _ACLInfos[0];
            if (_ACLInfo.ObjectNotExists) _ThrowObjectNotExists(objectOID);
            if (!_ACLInfo.CanChangeOwner) throw new JalmeZoException(Resource.PermissionsAbsenceForChangingOwner);
        }

        /// <summary>
        /// Same order as ValidateChangeOwner: existence first, then the right to modify access
        /// rights.
        /// </summary>
        public void ValidateChangeACL(DS.OID objectOID)
        {
            InternalACL[] _ACLInfos = GetCompiledACLInfo(this.Connection.UserOID, new DS.OID[] { objectOID });
            InternalACL _ACLInfo = _ACLInfos[0];
            if (_ACLInfo.ObjectNotExists) _ThrowObjectNotExists(objectOID);
            if (!_ACLInfo.CanModifyAccessRights) throw new JalmeZoException(Resource.PermissionsAbsenceForChangingPermissions);
        }

        #region ValidateCreateInObjects
        public void ValidateCreateInObjects(
            ContextActionEnum action
            , DS.OID[] objectOIDs
            , DS.TPropertyTag[][] containerPropertyTags
        )
        {
            // In maintenance mode every check below is skipped, including extension validation and
            // license terms.
            if (_ServerMaintainceMode.InMaintainceMode) return;

            if (objectOIDs == null || objectOIDs.Length == 0 && (containerPropertyTags == null || containerPropertyTags.Length == 0))
                return;
            if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");
            if (containerPropertyTags == null) throw new ArgumentNullException("containerPropertyTags");
            if (objectOIDs.Length != containerPropertyTags.Length) throw new ArgumentException("objectOIDs.Length != containerPropertyTags.Length");

            // Extension validators see the arrays exactly as passed, before duplicate OIDs are
            // removed below.
            _AccessControlExtensionManager.Validate(
                new AccessControlExtensionSite(
                    this
                    , action
                    , objectOIDs
                    , containerPropertyTags
                )
            );

            var userOID = this.Connection.UserOID;

            // Container-modification rules are checked for every action except creating a new
            // object.
            if (action != ContextActionEnum.CreateNewObject)
                _Assistant.ActorsAssistant.ValidateObjectsContainerModification(
                    objectOIDs, userOID, action, containerPropertyTags
                );

            #region Skip duplicates
            { // Skip dups
                // Keeps the first occurrence of each OID in input order, comparing OIDs with the
                // converter's equality comparer, so the license guard and the ACL compilation each
                // handle an object once. For example, [A, B, A] becomes [A, B].
                List<DS.OID> uniqueContainerOIDs = new List<DS.OID>();
                IDictionary<DS.OID, object> occured = new Dictionary<DS.OID, object>(
                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance
                );
                for (int i = 0; i < objectOIDs.Length; i++)
                {
                    var objectOID = objectOIDs[i];
                    if (!occured.ContainsKey(objectOID))
                    {
                        // The license check runs once per distinct object with the tags at that
                        // object's first position, and is skipped when no guard is set.
                        _UserAccountAndSchemaLicenseTermsGuard?.EnsureCreationInObjectAllowed(objectOID, containerPropertyTags[i]);

                        occured[objectOID] = null;
                        uniqueContainerOIDs.Add(objectOID);
                    }
                }
                objectOIDs = uniqueContainerOIDs.ToArray();
            }
            #endregion

            InternalACL[] ACLInfos = GetCompiledACLInfo(userOID, objectOIDs);
            // Owners are fetched in the same order as the compiled ACLs so both can be read at
            // index i.
            DS.OID[] owners = GetOwners(objectOIDs);

            for (int i = 0; i < ACLInfos.Length; i++)
            {
                if (ACLInfos[i].ObjectNotExists) _ThrowObjectNotExists(objectOIDs[i]);
                bool[] canCreateChild = new bool[0];
                // An owner is blocked only by tags listed in the ACL's denied-for-child-creation
                // set; if that set is empty or no tags were given, canCreateChild stays empty and
                // nothing is thrown.
                if (owners[i].IsEquals(userOID)) // если пользователь - хозяин объекта
                {
                    if (containerPropertyTags[i] != null && ACLInfos[i].DeniedPropertyTagsForChildCreation.Count != 0)
                    {
                        canCreateChild = new bool[containerPropertyTags[i].Length];
                        for (int j = 0; j < containerPropertyTags[i].Length; j++)
                        {
                            canCreateChild[j] = !ACLInfos[i].DeniedPropertyTagsForChildCreation.ContainsKey(containerPropertyTags[i][j]); // Если PropertyTag в запрещенных, то запрещаем создание
                        }
                    }

                }
                else
                {
                    // A non-owner gets one flag per tag from the ACL's own creation rule.
                    canCreateChild = ACLInfos[i].CanCreateChild(containerPropertyTags[i]); // если пользователь не хозяин
                }
                // The first denied tag ends the check with AccessDeniedCreation naming the object,
                // the tag as an integer and the user.
                for (int j = 0; j < canCreateChild.Length; j++)
                {
                    if (!canCreateChild[j]) //Если proprty заблокированны
                        throw new AccessDeniedCreation(
                            objectOIDs[i]
                            , containerPropertyTags[i][j]
                            , string.Format(
                                Resource.PermissionsDeniedObjectAdding
                                , Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectOIDs[i])
                                , Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToInt32(containerPropertyTags[i][j])
                                , userOID.ToStringRepresentation()
                            )
                    );
                }
            }
        }
        #endregion
        #region ValidateDeleteObjects

        /// <summary>
        /// Проверяет возможность удаления объектов: допустимость изменения их контейнеров и права на удаление.
        /// </summary>
        /// <param name="objectOIDs"></param>
        public void ValidateDeleteObjects(DS.OID[] objectOIDs)
        {
            // Deletion changes no container property tags, so an empty tag array is passed to the
            // container check.
            _Assistant.ActorsAssistant.ValidateObjectsContainerModification(
                objectOIDs, this.Connection.UserOID, ContextActionEnum.DeleteObjects, new DS.TPropertyTag[0][]
            );

            ValidateDeleteObjectsACL(objectOIDs);
        }

        /// <summary>
        /// Checks only the CanDelete right, without the container-modification check done by
        /// ValidateDeleteObjects; a missing object throws before any right is tested.
        /// </summary>
        internal void ValidateDeleteObjectsACL(DS.OID[] objectOIDs)
        {
            if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");
            InternalACL[] ACLInfos = GetCompiledACLInfo(this.Connection.UserOID, objectOIDs);
            for (int i = 0; i < ACLInfos.Length; i++)
            {
                if (ACLInfos[i].ObjectNotExists) _ThrowObjectNotExists(objectOIDs[i]);
                if (!ACLInfos[i].CanDelete)
                    throw new AccessDeniedDeletion(
                        objectOIDs[i]
                        , string.Format(
                            Resource.PermissionsDeniedObjectDeleting
                            , Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectOIDs[i])
                            , Connection.UserOID.ToStringRepresentation()
                        )
                    );
            }
        }

        /// <summary>
        /// Flattens the groups into one list in order, e.g. [[a, b], [c]] becomes [a, b, c], then
        /// runs the full delete check on it; a null inner array makes List.AddRange throw
        /// ArgumentNullException.
        /// </summary>
        public void ValidateDeleteObjects(DS.OID[][] objectOIDs)
        {
            if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");
            List<DS.OID> OIDs = new List<DS.OID>();
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                OIDs.AddRange(objectOIDs[i]);
            }
            ValidateDeleteObjects(OIDs.ToArray());
        }
        /// <summary>
        /// Same flattening one level deeper: every innermost array is appended in order before a
        /// single delete check.
        /// </summary>
        public void ValidateDeleteObjects(DS.OID[][][] objectOIDs)
        {
            if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");
            List<DS.OID> OIDs = new List<DS.OID>();
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                for (int j = 0; j < objectOIDs[i].Length; j++)
                {
                    OIDs.AddRange(objectOIDs[i][j]);
                }
            }
            ValidateDeleteObjects(OIDs.ToArray());
        }


        #endregion

        /// <summary>
        /// For each container, tag j is checked against the objects in objectOIDsToRemove[i][j];
        /// when that array set or its entry for the container is null, only the ACL's per-tag
        /// delete flags decide.
        /// </summary>
        public void ValidateRemoveFromObjects(DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToRemove)
        {
            var userOID = this.Connection.UserOID;

            _Assistant.ActorsAssistant.ValidateObjectsContainerModification(
                objectOIDs, userOID, ContextActionEnum.RemoveReferences, containerPropertyTags
            );

            InternalACL[] _ACLInfos = GetCompiledACLInfo(userOID, objectOIDs);
            for (int i = 0; i < _ACLInfos.Length; i++)
            {
                if (_ACLInfos[i].ObjectNotExists) _ThrowObjectNotExists(objectOIDs[i]);
                // One flag per container property tag, from the compiled ACL's child-deletion rule
                // for the current user.
                bool[] CanDeleteChild = _ACLInfos[i].CanDeleteChild(containerPropertyTags[i]);
                if (objectOIDsToRemove != null && objectOIDsToRemove[i] != null)
                {
                    for (int j = 0; j < containerPropertyTags[i].Length; j++)
                    {
                        // A tag the ACL denies can still be allowed when it is not in the explicit
                        // deny set and the user owns the objects being removed under it.
                        if (CanDeleteChild[j] == false)
                        {
                            if (_ACLInfos[i].DeniedPropertyTagsForChildDeletion.ContainsKey(containerPropertyTags[i][j]))
                            {
                                // This keeps element j denied and then leaves the tag loop; the
                                // denial is reported against this tag.
                                CanDeleteChild[j] = false;
                                break;
                            }
                            else
                            {
                                // The loop sets the flag to true for each object the user owns and
                                // stops at the first one owned by someone else with false. For
                                // example, owners [user, other] end false, [user, user] end true,
                                // and no owners leave it false.
                                foreach (var owner in GetOwners(objectOIDsToRemove[i][j]))
                                {
                                    if (owner.IsEquals(userOID))
                                    {
                                        CanDeleteChild[j] = true;
                                    }
                                    else
                                    {
                                        CanDeleteChild[j] = false;
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
                // Any flag still false throws AccessDeniedSubObjectDeletion for that container and
                // tag, so the first denied tag aborts the whole call.
                for (int j = 0; j < CanDeleteChild.Length; j++)
                {
                    if (CanDeleteChild[j] == false)
                        throw new AccessDeniedSubObjectDeletion(
                            objectOIDs[i]
                            , containerPropertyTags[i][j]
                            , string.Format(
                                Resource.PermissionsDeniedSubobjectDeleting
                                , Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectOIDs[i])
                                , Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToInt32(containerPropertyTags[i][j])
                            )
                        );
                }
            }
        }

        /// <summary>
        /// Проверяет права текущего пользователя на чтение объектов.
        /// </summary>
        /// <param name="objectOIDs"></param>
        public void ValidateRead(DS.OID[] objectOIDs)
        {
            // Unlike CanBeModified, an empty array is rejected here with ArgumentException.
            if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");

            if (objectOIDs.Length == 0) throw new ArgumentException("objectOIDs.Length==0", "objectOIDs");

            InternalACL[] _ACLInfos = GetCompiledACLInfo(Connection.UserOID, objectOIDs);

            for (int i = 0; i < _ACLInfos.Length; i++)
            {
                if (_ACLInfos[i].ObjectNotExists) _ThrowObjectNotExists(objectOIDs[i]);
                if (!_ACLInfos[i].CanRead)
                    throw new ApplicationServer.AccessControl.AccessDenied(
                        string.Format(
                            Resource.PermissionsDeniedObjectPropertyGetting
                            , Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectOIDs[i])
                        )
                    );
            }
        }

        /// <summary>
        /// Answers instead of throwing: objects that do not exist, or that the user may not modify,
        /// give false at their position. For example, [missing, writable] gives [false, true].
        /// </summary>
        public bool[] CanBeModified(DS.OID[] objectOIDs)
        {
            if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");

            InternalACL[] _ACLInfos = GetCompiledACLInfo(this.Connection.UserOID, objectOIDs);
            bool[] result = new bool[objectOIDs.Length];

            for (int i = 0; i < _ACLInfos.Length; i++)
            {
                if (!_ACLInfos[i].ObjectNotExists)
                    result[i] = _ACLInfos[i].CanModify;
            }

            return result;
        }

        /// <summary>
        /// Single-object form of the array overload above.
        /// </summary>
        public bool CanBeModified(DS.OID objectOID)
        {
            return this.CanBeModified(new DS.OID[] { objectOID })[0];
        }

        public void ValidateModification(ContextActionEnum contextAction, DS.OID[] objectOIDs, params DS.TPropertyTag[][] propertyTags)
        {
            if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");

            // Extension validators run before the ACL check, so an extension can reject a change
            // the ACL would allow.
            _AccessControlExtensionManager.Validate(
                new AccessControlExtensionSite(
                    this
                    , contextAction
                    , objectOIDs
                    , propertyTags
                )
            );

            // The compiled ACLs are indexed like objectOIDs; the first missing object or the first
            // one the user cannot modify throws.
            InternalACL[] _ACLInfos = GetCompiledACLInfo(this.Connection.UserOID, objectOIDs);

            for (int i = 0; i < _ACLInfos.Length; i++)
            {
                if (_ACLInfos[i].ObjectNotExists) _ThrowObjectNotExists(objectOIDs[i]);
                if (!_ACLInfos[i].CanModify)
                    throw new AccessDeniedModification(
                        objectOIDs[i]
                        , string.Format(
                            Resource.PermissionsDeniedObjectModifiyng
                            , Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(objectOIDs[i])
                            , Connection.UserOID.ToStringRepresentation()
                        )
                    );
            }
        }

        #endregion

        #region Various ACL operations

        /// <summary>
        /// Копирует списки контроля доступа (ACL) из objectOIDs в destinationObjectOIDs, 
        /// сопоставляя объекты-источники и объекты-назначения по индексу.
        /// </summary>
        /// <param name="objectOIDs">Объекты-источники</param>
        /// <param name="destinationObjectOIDs">Объекты-назначения</param>
        /// <param name="copyOnlyInherited">Если true, то копировать только унаследованные списки, если false, то все</param>
        internal void CopyObjectACLs(DS.OID[] objectOIDs, DS.OID[] destinationObjectOIDs, bool copyOnlyInherited)
        {
            if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");
            if (destinationObjectOIDs == null) throw new ArgumentNullException("destinationObjectOIDs");
            if (objectOIDs.Length != destinationObjectOIDs.Length) throw new ArgumentException("objectOIDs.Length != destinationObjectOIDs.Length");
            // The read of source and destination ACLs, the write and the cache clear all happen
            // under one write lock and commit together; leaving the using block without commit
            // does not commit.
            using (TransactionLocker locker = new TransactionLocker(Connection, LockType.Write))
            {
                ObjectInformation[] sourceObjectInformations = this.GetObjectACLs(objectOIDs);
                // Destination ACLs are read as raw serialized bytes so they can be merged and
                // written back without going through the cache.
                byte[][] destinationSerializedACLsBytes = locker.Connection.GetACLInfos(destinationObjectOIDs);
                if (sourceObjectInformations.Length != destinationObjectOIDs.Length) throw new JalmeZoException(Resource.UnforeseenResultGetObjectACLInformation);
                List<byte[]> newSerializedACLsBytes = new List<byte[]>();
                List<DS.OID> newObjectOIDs = new List<DS.OID>();
                int j = 0;

                // Index j pairs each destination's bytes with the source at the same position. For
                // example, with copyOnlyInherited and sources [Reset, Inherit], only the second
                // destination is rewritten.
                foreach (byte[] destinationSerializedBytes in destinationSerializedACLsBytes)
                {
                    // With copyOnlyInherited, sources whose ACL inheritance is
                    // Reset are skipped, and their destinations keep their
                    // current ACLs.
                    if (copyOnlyInherited && sourceObjectInformations[j].InheritACL == InheritanceModificationFlags.Reset)
                    {
                        j++;
                        continue;
                    }
                    using (MemoryStream newSerialized = new MemoryStream())
                    {
                        ObjectACLs existinACLs = null;
                        // Bytes that fail to deserialize are treated like an absent ACL, and the
                        // destination starts from an empty ObjectACLs.
                        try
                        {
                            existinACLs = ObjectACLsSerializationFactory.Deserialize(destinationSerializedBytes);
                        }
                        catch
                        {

                        }
                        if (existinACLs == null) existinACLs = new ObjectACLs();

                        // The source's effective ACLs are added to the destination's explicit
                        // actor ACLs as inherited entries, so entries already on the destination
                        // are kept.
                        existinACLs.ExplicitActorsACLs.AddInherited(sourceObjectInformations[j].ACLs.EffectiveACLs);
                        existinACLs.Serialize(newSerialized);
                        newSerializedACLsBytes.Add(newSerialized.ToArray());
                        newObjectOIDs.Add(destinationObjectOIDs[j]);
                    }
                    j++;
                }
                // The write is skipped when every destination was skipped, but the cache is still
                // cleared and the transaction committed.
                if (newObjectOIDs.Count != 0)
                {
                    locker.Connection.SetACLInfos(newObjectOIDs.ToArray(), newSerializedACLsBytes.ToArray());
                }
                // Clearing the cached ACLs for every destination makes later checks compile from
                // the new stored ACLs instead of stale ones.
                this.ACLCache.ClearObjectACLs(destinationObjectOIDs);
                locker.CommitTransaction();
            }
        }
        #endregion
        /// <summary>
        /// Reads parents from the objects' ACL information; an empty or unspecified OID, or an
        /// object with no ACL information, yields Unspecified at its position. Null or empty input
        /// gives an empty array.
        /// </summary>
        public DS.OID[] GetParents(DS.OID[] objectOIDs)
        {
            if (objectOIDs == null || objectOIDs.Length == 0) return new DS.OID[0];
            ObjectInformation[] objectACLs = this.GetObjectACLs(objectOIDs);
            DS.OID[] parentOIDs = new DS.OID[objectOIDs.Length];
            for (int i = 0; i < objectACLs.Length; i++)
            {
                if (objectOIDs[i].IsEmptyOrUnspecified() || objectACLs[i] == null) parentOIDs[i] = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                else parentOIDs[i] = objectACLs[i].ParentOID;
            }
            return parentOIDs;
        }

        /// <summary>
        /// Returns null for null input and an array of default OIDs for empty input. Otherwise it
        /// asks for the objects' ParentObjectOID children under a read lock; each object gets the
        /// first OID of the last tag group, or UnspecifiedObjectOID if it has no entry, no groups,
        /// or an empty group is reached first.
        /// </summary>
        private DS.OID[] _GetParentsThrowGetChildren(DS.OID[] objectOIDs)
        {
            if (objectOIDs == null) return null;
            if (objectOIDs.Length == 0) return new DS.OID[objectOIDs.Length];
            using (TransactionLocker locker = new TransactionLocker(Connection, LockType.Read))
            {
                DS.OID[] result = new DS.OID[objectOIDs.Length];
                var children = locker.Connection.GetChildObjects(objectOIDs, new DS.TPropertyTag[] { Schema.PropertyTags.ParentObjectOID }, true);
                for (int i = 0; i < objectOIDs.Length; i++)
                {
                    Dictionary<TPropertyTag, List<DS.OID>> childrenByPropertyTags;
                    if (!children.TryGetValue(objectOIDs[i], out childrenByPropertyTags))
                    {
                        result[i] = Objects.UnspecifiedObjectOID;
                        continue;
                    }
                    if (childrenByPropertyTags.Count == 0)
                    {
                        result[i] = Objects.UnspecifiedObjectOID;
                        continue;
                    }
                    foreach (var childrenByPropertyTag in childrenByPropertyTags)
                    {
                        if (childrenByPropertyTag.Value.Count == 0)
                        {
                            result[i] = Objects.UnspecifiedObjectOID;
                            break;
                        }
                        result[i] = childrenByPropertyTag.Value[0];
                    }

                }
                return result;
            }
        }

        /// <summary>
        /// Reads the ParentObjectOID property of each object under a read lock; an object with no
        /// property row gets UnspecifiedObjectOID.
        /// </summary>
        private DS.OID[] _GetParentsThrowGetProps(DS.OID[] objectOIDs)
        {
            if (objectOIDs == null) throw new ArgumentNullException("objectOIDs");
            using (TransactionLocker locker = new TransactionLocker(Connection, LockType.Read))
            {
                DS.OID[] result = new DS.OID[objectOIDs.Length];

                DS.ObjectProperty[][] parents = locker.Connection.GetObjectProperties(objectOIDs, new UserPropertyTag[] { new UserPropertyTag(Schema.PropertyTags.ParentObjectOID) });
                for (int i = 0; i < parents.Length; i++)
                {
                    if (parents[i] == null)
                    {
                        result[i] = Objects.UnspecifiedObjectOID;
                        continue;
                    }
                    // The first returned property must be ParentObjectOID; any other tag is
                    // reported as a database structure violation instead of being read as a
                    // parent.
                    if (!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(parents[i][0].PropertyTag, Schema.PropertyTags.ParentObjectOID))
                        throw new JalmeZoException(Resource.SMDBStructureViolation);

                    result[i] = parents[i][0].Value.GetoidVal();
                }
                return result;
            }
        }

        private object _IgnoreObjectLocksSync = new Object();
        private bool _IgnoreObjectLocks;

        #endregion
    }
}
