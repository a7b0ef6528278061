/*
 * Serves one client connection as a session object. It adds a login/logoff event lifecycle to the
 * base session, tracks how the session was closed, keeps per-callback event subscriptions, and
 * converts between location strings and object IDs for the external-module, access-control and
 * object-data managers inherited from the base. The login event is deferred and sent at most once,
 * either when an origin is supplied or when AccessRoot is first read. Closing goes through _Kick,
 * started by KickByUser, KickByServer or Dispose; it sets _Kicked once, emits the logoff event,
 * disconnects the session and reports it destroyed. The login and kick flags and the kick cause
 * are read and written under lock(this).
 */
namespace Dravodor.JalmeZo.ApplicationServer.UserSession1
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Text;

    using Ch.Elca.Iiop.Idl;

    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.ControllableSession;
    using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Events;
    using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
    using Dravodor.JalmeZo.ApplicationServer.Licensing;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Deployer;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
    using Dravodor.JalmeZo.ApplicationServer.Scripting;
    using Dravodor.JalmeZo.ApplicationServer.ServerSettings;
    using Dravodor.JalmeZo.ApplicationServer.Tasks;
    using Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring;
    using Dravodor.TemplateLibrary;
    using String = System.String;

    using OID = DS.OID;

    using DSelf = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects;

    /// <summary>
    /// Implements IKickable through KickByUser and KickByServer, IUniquenessKeySupplier through
    /// UniquenessKey, and ICloneableSession through MarkSessionAsCloned. Most of the remaining
    /// public members wrap a manager exposed by the base class. They change only argument shape,
    /// such as location string to OID or name to OID, and they translate empty lookups into
    /// exceptions.
    /// </summary>
    internal class UserSession1 : Session, FD.IUserSession, IKickable, IUniquenessKeySupplier, ICloneableSession
    {
        #region Session factory

        #region IUserSessionsCreationNotificatorFactory _SessionsNotificatorFactory

        /// <summary>
        /// Non-null from the constructor on. _Kick reads it under the lock to get the creation
        /// notificator, and Dispose clears it only after its own call to _Kick has finished.
        /// </summary>
        private IUserSessionsCreationNotificatorFactory _SessionsNotificatorFactory;

        #endregion

        #region FD.IAccessRoot _AccessRoot

        /// <summary>
        /// Set once in the constructor and never changed. It is handed out only through the
        /// AccessRoot getter, which first ensures the login event has gone out.
        /// </summary>
        private readonly FD.IAccessRoot _AccessRoot;

        #endregion

        #region UserSession1(IUserSessionsCreationNotificatorFactory, IAccessRoot, IWorkablingMonitoring, ...)

        #region bool _FullyConstructed

        /// <summary>
        /// The base constructor runs before this class's constructor body. Any call to the
        /// overridden EnsureLoginEventSent made during that time returns without effect, because
        /// this flag becomes true only after both own dependencies are stored and the
        /// OriginSupplied handler is attached.
        /// </summary>
        private bool _FullyConstructed = false;

        #endregion

        /// <summary>
        /// Passes every shared dependency to the base unchanged, then validates and stores the two
        /// dependencies this class uses itself. The base object is already built when either null
        /// check fails. The ArgumentNullException therefore surfaces after base construction.
        /// </summary>
        public UserSession1(
            IUserConnection userConnection,
            IServerLicenseFactory serverLicenseFactory,
            IEventManagerFactory eventManagerFactory,
            IRemotingManagerFactory remotingManagerFactory,
            ISessionFactory sessionFactory,
            IServerSettings serverSettings,
            IServerMaintainceMode serverMaintainceMode,
            IApplicationUpdaterFactory applicationUpdaterFactory,
            IEventsController eventsController,
            IServerController deployerServerController,
            IVirtualContainersController virtualContainersController,
            IExternalModulesManagerFactory externalModulesManagerFactory,
            IVersionsManagerFactory versionsManagerFactory,
            ITaskManagerFactory taskManagerFactory,
            IScriptingManagerFactory scriptingManagerFactory,
            IMessagingManagerFactory messagingManagerFactory,
            IObjectDataManagerFactoryInternal objectDataManagerFactory,
            bool nonAdministrative,
            object networkAddressOfInitiation,
            IUserSessionsCreationNotificatorFactory sessionsNotificatorFactory,
            FD.IAccessRoot accessRoot,
            IWorkablingMonitoring workablingMonitoring
        )
            : base(userConnection,
                   serverLicenseFactory,
                   eventManagerFactory,
                   remotingManagerFactory,
                   sessionFactory,
                   serverSettings,
                   serverMaintainceMode,
                   applicationUpdaterFactory,
                   eventsController,
                   deployerServerController,
                   virtualContainersController,
                   externalModulesManagerFactory,
                   versionsManagerFactory,
                   taskManagerFactory,
                   scriptingManagerFactory,
                   messagingManagerFactory,
                   objectDataManagerFactory,
                   nonAdministrative,
                   networkAddressOfInitiation,
                   workablingMonitoring)
        {
            if (accessRoot == null)
                throw new ArgumentNullException("accessRoot");
            _AccessRoot = accessRoot;
            if (sessionsNotificatorFactory == null)
                throw new ArgumentNullException("sessionsNotificatorFactory");
            _SessionsNotificatorFactory = sessionsNotificatorFactory;

            // When the base raises OriginSupplied, the deferred login event is sent with that
            // origin. Dispose detaches the handler with a new delegate for the same target and
            // method, which delegate equality matches.
            OriginSupplied += new OriginSuppliedHandler(UserSession1_OriginSupplied);

            // Set last, so EnsureLoginEventSent cannot run its body before
            // _SessionsNotificatorFactory and _AccessRoot are assigned.
            _FullyConstructed = true;
        }

        #region void _DiscardLoginEventSubmission()

        /// <summary>
        /// Marks the login event as already sent without sending anything. _Kick calls this on the
        /// finalizer path, so a session being torn down can never emit a late login event after its
        /// logoff event.
        /// </summary>
        private void _DiscardLoginEventSubmission()
        {
            _LoginEventSent = true;
        }

        #endregion

        #region void ICloneableSession.MarkSessionAsCloned(ISession parentSession)

        /// <summary>
        /// Takes the parent's USID, network address and effective origin, and appends the "
        /// [CLONED]" marker only once. For example, "Desk" becomes "Desk [CLONED]", "Desk [CLONED]"
        /// stays as it is, and an empty origin stays empty. The cast requires the parent to be a
        /// UserSession1; any other ISession throws InvalidCastException after _CloneParentUSID is
        /// already set.
        /// </summary>
        void ICloneableSession.MarkSessionAsCloned(ISession parentSession)
        {
            if (parentSession == null)
                throw new ArgumentNullException("parentSession");
            _CloneParentUSID = parentSession.USID;
            UserSession1 parentUserSession1 = (UserSession1)parentSession;
            _NetworkAddressOfInitiation = parentUserSession1._NetworkAddressOfInitiation;
            // _EffectiveOrigin falls back to the parent's network address text, including "Unknown
            // network address", when the parent has no origin. The clone then carries that text
            // with the marker.
            string parentOrigin = parentUserSession1._EffectiveOrigin;
            if (!String.IsNullOrEmpty(parentOrigin) && !parentOrigin.EndsWith(" [CLONED]", System.StringComparison.InvariantCulture))
                parentOrigin += " [CLONED]";
            Origin = parentOrigin;
        }

        #endregion

        #region bool _LoginEventSent

        /// <summary>
        /// Guarded by lock(this) in EnsureLoginEventSent, so the check-and-set is atomic and the
        /// login or clone event is emitted at most once per session.
        /// </summary>
        private bool _LoginEventSent = false;

        #endregion

        #region void EnsureLoginEventSent()

        /// <summary>
        /// The flag is claimed inside the lock and the event is built and sent outside it.
        /// Non-administrative sessions are traced, reported to the creation notificator and, when
        /// both event switches are on, get a UserLoggedIn event carrying the effective origin.
        /// Administrative sessions that were cloned get a SessionCloned event naming the parent
        /// USID instead. Administrative sessions that were not cloned only have the flag set. The
        /// event switches are evaluated only on this single pass, so an event skipped here is never
        /// sent later.
        /// </summary>
        protected override void EnsureLoginEventSent()
        {
            // Returns before touching the flag, so a call made too early, or one made without a
            // connection, leaves the event pending for a later caller.
            if (!_FullyConstructed || _UserConnection == null)
                return;
            lock (this)
            {
                if (_LoginEventSent)
                    return;
                // Setting the flag before sending means concurrent callers, such as the
                // OriginSupplied handler and the AccessRoot getter, return at the check above. An
                // exception from the notificator or from Send is therefore not retried.
                _LoginEventSent = true;
            }
            if (NonAdministrative)
            {
                MainTraceSource.Instance.TraceVerbose(Resource.SessionCreated, this);
                _SessionsNotificatorFactory.GetSessionsCreationNotificator().SessionCreated(this);
                // Both the manager-level switch and the queue's need flag must be true. The author
                // and acting author are both the connection's user OID, and the session ID ties
                // the event to this session.
                if (EventsManager.GenerateEvents && EventsQueueManager.NeedGenerateEvents)
                {
                    DS.Events._Event @event = new DS.Events._Event();
                    @event.AuthorInfo.AgentId = _UserConnection.UserOID;
                    @event.ActingAuthorInfo = @event.AuthorInfo;
                    @event.AuthorSessionID = this.USID;
                    DS.Events.UserLoggedIn userLoggedIn = new DS.Events.UserLoggedIn(string.Empty);
                    userLoggedIn.Origin = _EffectiveOrigin;
                    @event.Info.SetaUserLoggedIn(userLoggedIn);
                    EventsQueueManager.Send(@event);
                }
            }
            else if (_CloneParentUSID != null && EventsManager.GenerateEvents && EventsQueueManager.NeedGenerateEvents)
            {
                DS.Events._Event @event = new DS.Events._Event();
                @event.AuthorInfo.AgentId = _UserConnection.UserOID;
                @event.ActingAuthorInfo = @event.AuthorInfo;
                @event.AuthorSessionID = this.USID;
                DS.Events.SessionCloned sc = new DS.Events.SessionCloned(_CloneParentUSID.Value);
                @event.Info.SetaSessionCloned(sc);
                EventsQueueManager.Send(@event);
            }
        }

        #endregion

        #region void UserSession1_OriginSupplied(string origin)

        /// <summary>
        /// The supplied value is not used directly. EnsureLoginEventSent reads the origin back
        /// through _EffectiveOrigin, which now returns it because it is non-empty.
        /// </summary>
        private void UserSession1_OriginSupplied(string origin)
        {
            this.EnsureLoginEventSent();
        }

        #endregion

        #endregion

        #endregion Session factory

        #region FD.IAccessRoot AccessRoot getter

        /// <summary>
        /// The first read triggers the login event. A client that fetches the access root before
        /// supplying an origin therefore logs in with the network-address fallback as its origin.
        /// </summary>
        public FD.IAccessRoot AccessRoot
        {
            get
            {
                EnsureLoginEventSent();
                return _AccessRoot;
            }
        }

        #endregion

        #region AAC.IUser CreateUser(string DomainName, string Login, string HashPassword)

        /// <summary>
        /// Only Login is copied into the new UserInfo before UserManagment.Create. The returned OID
        /// is wrapped in a User bound to this session with a false flag, the same wrapper that
        /// OpenUser produces.
        /// </summary>
        public AAC.IUser CreateUser(string DomainName, String Login, String HashPassword)
        {
            UserInfo userInfo = new UserInfo();

            userInfo.Login = Login;

            OID userID = AccessControlManager.UserManagment.Create(userInfo);

            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.User(this, userID, false);
        }

        #endregion

        #region UserId property getter

        public OID UserId
        {
            get
            {
                // This is the role manager's ActAsUserOID. _Kick and UniquenessKey instead read
                // ActingUserOID from the same role manager.
                return AccessControlManager.RoleManager.ActAsUserOID;
            }
        }

        #endregion

        #region bool _Kicked

        /// <summary>
        /// Set to true exactly once, inside _Kick under the lock. After that, _EnsureNotKicked
        /// throws, and ToString appends a closing mark.
        /// </summary>
        private bool _Kicked = false;

        #endregion

        #region OID? _CloneParentUSID

        /// <summary>
        /// Non-null only after MarkSessionAsCloned. For administrative sessions it decides whether
        /// a SessionCloned event is sent at login and whether a logoff event is sent at close.
        /// </summary>
        private OID? _CloneParentUSID = null;

        #endregion

        #region OID? _KickedByUser

        /// <summary>
        /// At most one of this and _UserKickByServerReason is ever set, because
        /// _EnsureVirginKicking rejects a second kick of either kind. It is recorded before _Kick
        /// runs, so the logoff event and ToString can report who closed the session.
        /// </summary>
        private OID? _KickedByUser = null;

        #endregion

        #region DS.Events.UserKickByServerReason? _UserKickByServerReason

        private DS.Events.UserKickByServerReason? _UserKickByServerReason = null;

        #endregion

        #region void Dispose(bool disposing)

        /// <summary>
        /// Only the managed path does work here. Because disposing is true inside the branch, _Kick
        /// receives false and takes the plain-dispose route. The InvalidOperationException that
        /// _Kick throws for an already kicked session is caught, so disposing after KickByUser or
        /// KickByServer still clears the fields and reaches base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                OriginSupplied -= new OriginSuppliedHandler(UserSession1_OriginSupplied);
                try
                {
                    _Kick(!disposing);
                }
                catch (InvalidOperationException)
                {
                }
                _SessionsNotificatorFactory = null;
                _UserKickByServerReason = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region void _EnsureNotKicked()

        /// <summary>
        /// The message embeds this session's ToString, which at this point includes the closing
        /// mark.
        /// </summary>
        private void _EnsureNotKicked()
        {
            if (_Kicked)
                throw new InvalidOperationException(String.Format(Resource.UserSessionClosed, this));
        }

        #endregion

        #region void _EnsureVirginKicking()

        /// <summary>
        /// Allows a kick only on a session that is open and carries no recorded cause. A second
        /// KickByUser or KickByServer throws InvalidOperationException with a message that names
        /// the first cause.
        /// </summary>
        private void _EnsureVirginKicking()
        {
            _EnsureNotKicked();
            if (_UserKickByServerReason != null)
                throw new InvalidOperationException(String.Format(Resource.UserSessionNoticeToCloseByReson, this, _UserKickByServerReason));
            if (_KickedByUser != null)
                throw new InvalidOperationException(String.Format(Resource.UserSessionNoticeToCloseByUser, this, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(_KickedByUser.Value)));
        }

        #endregion

        #region void KickByUser(OID userOID)

        /// <summary>
        /// The check and the recording of the kicking user share one lock, so only one of two
        /// concurrent kicks can pass. _Kick is then run outside the lock and takes the lock again
        /// for its own snapshot.
        /// </summary>
        public void KickByUser(OID userOID)
        {
            lock (this)
            {
                _EnsureVirginKicking();
                _KickedByUser = userOID;
            }
            _Kick(false);
        }

        #endregion

        #region void KickByServer(DS.Events.UserKickByServerReason reason)

        /// <summary>
        /// Mirrors KickByUser but records a server reason. That reason becomes the logoff event's
        /// reason and appears in ToString.
        /// </summary>
        public void KickByServer(DS.Events.UserKickByServerReason reason)
        {
            lock (this)
            {
                _EnsureVirginKicking();
                _UserKickByServerReason = reason;
            }
            _Kick(false);
        }

        #endregion

        #region void _Kick(bool disposingByGC)

        /// <summary>
        /// Returns without marking anything when the base has no ObjectDataManager. Otherwise it
        /// snapshots every value it needs under the lock, marks the session kicked, and then does
        /// the slow work outside the lock: sending the event, disconnecting and notifying. The
        /// logoff reason is chosen as follows. A recorded user gives SetUserOID, and a recorded
        /// server reason gives SetReason. A finalizer close with neither gives UserSessionExpired,
        /// and a plain dispose with neither gives the dummy reason.
        /// </summary>
        private void _Kick(bool disposingByGC)
        {
            if (this.ObjectDataManager == null)
                return;

            // Runs before the snapshot, so EnsureLoginEventSent, if it is reached afterwards,
            // finds the flag already set and sends nothing.
            if (disposingByGC)
                _DiscardLoginEventSubmission();

            IUserSessionsCreationNotificator sessionsNotificator = null;
            bool notifyAboutSession;
            DS.Events.UserKickByServerReason? userKickByServerReason;
            OID? kickedByUser;
            string effectiveOrigin;
            OID actingUserOID;
            Events.IManager eventsManager;
            ISender eventsQueueManager;
            lock (this)
            {
                sessionsNotificator = _SessionsNotificatorFactory.GetSessionsCreationNotificator();
                eventsQueueManager = EventsQueueManager;
                eventsManager = EventsManager;
                actingUserOID = AccessControlManager.RoleManager.ActingUserOID;
                effectiveOrigin = _EffectiveOrigin;
                kickedByUser = _KickedByUser;
                userKickByServerReason = _UserKickByServerReason;
                // The not-kicked check comes after the snapshot but before the flag is set. A
                // second _Kick therefore throws here and changes no state, and Dispose relies on
                // catching that exception.
                _EnsureNotKicked();
                _Kicked = true;
                notifyAboutSession = NonAdministrative;
            }
            // Restricted to the same sessions that get a login-side event in EnsureLoginEventSent:
            // non-administrative sessions and cloned ones. The author is the acting user OID
            // captured under the lock, not the connection's user OID.
            if (notifyAboutSession || _CloneParentUSID != null)
            {
                // Taken after _Kicked is set, so the trace text includes the closing mark that
                // ToString appends.
                string sessionPresenation = ToString();
                if (eventsManager.GenerateEvents && eventsQueueManager.NeedGenerateEvents)
                {
                    DS.Events._Event @event = new DS.Events._Event();
                    @event.AuthorInfo.AgentId = actingUserOID;
                    @event.ActingAuthorInfo = @event.AuthorInfo;
                    @event.AuthorSessionID = this.USID;
                    DS.Events.LogoffInfo loggedOffInfo = new DS.Events.LogoffInfo();
                    // With no recorded kicker, a finalizer-driven close is reported as an expired
                    // session. A plain dispose reports a dummy reason.
                    if (kickedByUser == null && userKickByServerReason == null && disposingByGC)
                        userKickByServerReason = DS.Events.UserKickByServerReason.UserSessionExpired;
                    if (kickedByUser != null)
                        loggedOffInfo.SetUserOID(kickedByUser.Value);
                    else if (userKickByServerReason != null)
                        loggedOffInfo.SetReason(userKickByServerReason.Value);
                    else
                        loggedOffInfo.SetDummy(false);
                    DS.Events.UserLoggedOff userLoggedOff = new DS.Events.UserLoggedOff(effectiveOrigin, loggedOffInfo);
                    @event.Info.SetaUserLoggedOff(userLoggedOff);
                    // A failed Send is only traced, so Disconnect and the destroyed notification
                    // below still run for this session.
                    try
                    {
                        eventsQueueManager.Send(@event);
                    }
                    catch (Exception ex)
                    {
                        MainTraceSource.Instance.TraceError(String.Format(Resource.PreventFatalException, ex.ToString()));
                    }
                }
                MainTraceSource.Instance.TraceVerbose(Resource.SessionWasClosed, sessionPresenation);
            }
            // Runs for every session that passed the kicked check, administrative or not. It
            // receives the same finalizer flag that chose the logoff reason.
            AccessControl.UserSessionManagment.Controller.Disconnect(this, disposingByGC);
            // Only non-administrative sessions are reported as destroyed, mirroring the
            // SessionCreated call in EnsureLoginEventSent. Every exception from the notificator is
            // swallowed, so closing always completes.
            if (sessionsNotificator != null & notifyAboutSession)
            {
                try
                {
                    sessionsNotificator.SessionDestroyed(this);
                }
                catch (InvalidOperationException)
                {
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region Dictionary<DS.IEventsCallback, EventAdviseHelper> _Advisers

        /// <summary>
        /// Maps each client callback to the subscriber registered for it, so a callback is
        /// subscribed once and the same helper can later be removed from EventsManagerSimple. The
        /// custom comparer lets a new proxy for an already known remote callback find the existing
        /// entry.
        /// </summary>
        private Dictionary<DS.IEventsCallback, EventAdviseHelper> _Advisers
            = new Dictionary<DS.IEventsCallback, EventAdviseHelper>(EventsCallbackEqualityComparer.Instance);

        #region class EventsCallbackEqualityComparer : IEqualityComparer<DS.IEventsCallback>

        /// <summary>
        /// Remoting proxies are compared by object URI and local objects by reference. A proxy
        /// never equals a local object.
        /// </summary>
        [System.Serializable]
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
        private class EventsCallbackEqualityComparer : IEqualityComparer<DS.IEventsCallback>
        {
            #region IEqualityComparer<DS.IEventsCallback> Members

            public bool Equals(DS.IEventsCallback x, DS.IEventsCallback y)
            {
                bool xIsProxy = RemotingServices.IsTransparentProxy(x);
                bool yIsProxy = RemotingServices.IsTransparentProxy(y);
                if (xIsProxy != yIsProxy)
                    return false;
                if (xIsProxy)
                {
                    string xURI = RemotingServices.GetObjectUri((MarshalByRefObject)x);
                    string yURI = RemotingServices.GetObjectUri((MarshalByRefObject)y);
                    // String equality compares values. Two different proxy instances for the same
                    // remote object therefore match, and two proxies that both have a null URI
                    // also count as equal.
                    return xURI == yURI;
                }
                else
                {
                    // The operator on interface-typed values is reference equality, so distinct
                    // local objects never collide.
                    return x == y;
                }
            }

            /// <summary>
            /// Consistent with Equals: equal URIs give equal hash codes, and a null URI hashes to
            /// 0, matching the way two null URIs compare as equal.
            /// </summary>
            public int GetHashCode(DS.IEventsCallback obj)
            {
                if (RemotingServices.IsTransparentProxy(obj))
                {
                    string URI = RemotingServices.GetObjectUri((MarshalByRefObject)obj);
                    return URI == null
                        ? 0
                        : URI.GetHashCode();
                }
                return obj.GetHashCode();
            }

            #endregion

            #region EventsCallbackEqualityComparer Instance

            /// <summary>
            /// The comparer holds no state, so one shared instance serves every dictionary.
            /// </summary>
            public static readonly EventsCallbackEqualityComparer Instance = new EventsCallbackEqualityComparer();

            #endregion
        }

        #endregion

        #endregion

        #region void _ClearAdvisers()

        /// <summary>
        /// Removes every registered helper from EventsManagerSimple and then drops the dictionary.
        /// A repeated call sees the null and returns at once.
        /// </summary>
        private void _ClearAdvisers()
        {
            if (_Advisers == null)
                return;
            foreach (KeyValuePair<DS.IEventsCallback, EventAdviseHelper> adviserPair in _Advisers)
                EventsManagerSimple.RemoveSubscriber(adviserPair.Value);
            _Advisers = null;
        }

        #endregion

        #region class EventAdviseHelper : IEventSubscriber

        /// <summary>
        /// Adapts the server's IEventSubscriber to a client callback. One instance exists per entry
        /// in _Advisers.
        /// </summary>
        private class EventAdviseHelper : IEventSubscriber
        {
            private DS.IEventsCallback _Callback;

            public EventAdviseHelper(DS.IEventsCallback callback)
            {
                _Callback = callback;
            }

            #region void OnEvent(DS.Events._Event[] events)

            /// <summary>
            /// Forwards the whole batch in one call. A failure is traced as a warning and rethrown,
            /// so the event manager still sees that delivery failed.
            /// </summary>
            public void OnEvent(DS.Events._Event[] events)
            {
                try
                {
                    _Callback.OnEvents(events);
                }
                catch (Exception ex)
                {
                    Dravodor.JalmeZo.ApplicationServer.Events.TraceSource.Instance.TraceWarning(String.Format("UserSession1.EventAdviseHelper.OnEvent: {0}", ex.ToString()));
                    throw;
                }
            }

            #endregion
        }

        #endregion

        #region void AdviseOnAllEvents(DS.Events.EventTypeEnum[] EventsToAdvise, DS.IEventsCallback Callback)

        /// <summary>
        /// A callback that is already known, by the proxy-aware comparer, returns without change,
        /// so a second advise with a different type list keeps the first subscription. The
        /// dictionary entry is added before the subscriber, and both use the same helper instance.
        /// </summary>
        public void AdviseOnAllEvents(DS.Events.EventTypeEnum[] EventsToAdvise, DS.IEventsCallback Callback)
        {
            if (Callback == null)
                throw new ArgumentNullException("Callback");
            if (_Advisers.ContainsKey(Callback))
                return;
            EventAdviseHelper helper = new EventAdviseHelper(Callback);
            _Advisers[Callback] = helper;
            EventsManagerSimple.AddSubscriber(helper);
        }

        #endregion

        #region void AdviseOnObjectsEvents(AdviseInfo[] AdviseInfo, DS.IEventsCallback Callback)

        /// <summary>
        /// Per-object advising is not tracked (see UnadviseFromObjectsEvents), so the callback is
        /// advised on all events, as by AdviseOnAllEvents.
        /// </summary>
        public void AdviseOnObjectsEvents(DS.IAdviseManager_package.AdviseInfo[] AdviseInfo, DS.IEventsCallback Callback)
        {
            AdviseOnAllEvents(null, Callback);
        }

        #endregion

        #region void UnadviseFromEvents(DS.IEventsCallback Callback)

        /// <summary>
        /// An unknown callback is ignored. A null callback makes TryGetValue throw
        /// ArgumentNullException. A new proxy for an already registered remote callback removes
        /// that registration.
        /// </summary>
        public void UnadviseFromEvents(DS.IEventsCallback Callback)
        {
            EventAdviseHelper helper;
            if (!_Advisers.TryGetValue(Callback, out helper))
                return;
            _Advisers.Remove(Callback);
            EventsManagerSimple.RemoveSubscriber(helper);
        }

        #endregion

        #region void UnadviseFromObjectsEvents(DS.IEventsCallback Callback, OID[] seqObjectIds)

        /// <summary>
        /// Removes the callback's single subscription as a whole, matching AdviseOnObjectsEvents,
        /// which subscribes the callback to all events.
        /// </summary>
        public void UnadviseFromObjectsEvents(DS.IEventsCallback Callback, OID[] seqObjectIds)
        {
            UnadviseFromEvents(Callback);
        }

        #endregion

        #region string[] ExternalModuleLocationStrings getter

        /// <summary>
        /// Each OID is rendered by LocationStringFromOID, so every entry has the form "/.../"
        /// followed by the OID text, in the same order as ExternalModuleOIDs.
        /// </summary>
        public string[] ExternalModuleLocationStrings
        {
            get
            {
                OID[] oids = ExternalModulesManager.ExternalModuleOIDs;
                string[] locationStrings = new string[oids.Length];
                for (int i = 0; i < locationStrings.Length; i++)
                    locationStrings[i] = LocationStringFromOID(oids[i]);
                return locationStrings;
            }
        }

        #endregion

        #region string[] ExternalModuleNames getter

        /// <summary>
        /// Names follow the order of the module information that GetExternalModules returns for the
        /// OID list.
        /// </summary>
        public string[] ExternalModuleNames
        {
            get
            {
                OID[] oids = ExternalModulesManager.ExternalModuleOIDs;
                ExternalModules.ExternalModuleInformation[] externalModules = ExternalModulesManager.GetExternalModules(oids);
                string[] names = new string[externalModules.Length];
                for (int i = 0; i < externalModules.Length; i++)
                    names[i] = externalModules[i].DisplayName;
                return names;
            }
        }

        #endregion

        #region MarshalByRefObject GetExternalModuleInterface(string Name, string InterfaceName)

        /// <summary>
        /// The cast throws InvalidCastException when the module manager returns an object that is
        /// not a MarshalByRefObject.
        /// </summary>
        public MarshalByRefObject GetExternalModuleInterface(string Name, string InterfaceName)
        {
            return (MarshalByRefObject)ExternalModulesManager.GetExternalModuleInterface(Name, InterfaceName);
        }

        #endregion

        #region string GetExternalModuleLocationStringByName(string Name)

        /// <summary>
        /// Looks the module up by name and returns the location string of its ObjectID, which is
        /// the form the other module methods accept.
        /// </summary>
        public string GetExternalModuleLocationStringByName(string Name)
        {
            return LocationStringFromOID(ExternalModulesManager.GetExternalModuleByName(Name).ObjectID);
        }

        #endregion

        #region string GetExternalModuleLocationStringByURL(string Name)

        /// <summary>
        /// The parameter holds a URL despite its name. The lookup is by URL, and the result has the
        /// same location-string form as GetExternalModuleLocationStringByName.
        /// </summary>
        public string GetExternalModuleLocationStringByURL(string Name)
        {
            return LocationStringFromOID(ExternalModulesManager.GetExternalModuleByURL(Name).ObjectID);
        }

        #endregion

        #region string GetExternalModuleURL(string LocationString)

        /// <summary>
        /// The location string is reduced to its last element's OID, and the first result of a
        /// one-element query is read. A null or empty location string throws ArgumentNullException
        /// before the query.
        /// </summary>
        public string GetExternalModuleURL(string LocationString)
        {
            return ExternalModulesManager.GetExternalModules(
                new OID[] { LocationStringToOID(LocationString) }
            )[0].URL;
        }

        #endregion

        #region bool IsExternalModuleRequired(string LocationString)

        /// <summary>
        /// Uses the same one-element query as GetExternalModuleURL but returns the Required flag.
        /// </summary>
        public bool IsExternalModuleRequired(string LocationString)
        {
            return ExternalModulesManager.GetExternalModules(
                new OID[] { LocationStringToOID(LocationString) }
            )[0].Required;
        }

        #endregion

        #region void OnewayStopExternalModule(string LocationString)

        public void OnewayStopExternalModule(string LocationString)
        {
            ExternalModulesManager.OnewayStopExternalModule(LocationStringToOID(LocationString));
        }

        #endregion

        #region string RegisterExternalModule(string Name, string URL)

        /// <summary>
        /// ObjectID and UserAccount are set to the unspecified object OID, and Name is used as both
        /// the unique and the display name. The OID returned by the manager is turned into the
        /// location string that the caller uses afterwards.
        /// </summary>
        public string RegisterExternalModule(string Name, string URL)
        {
            ExternalModuleInformation ei = new ExternalModuleInformation();
            ei.ObjectID = DSelf.UnspecifiedObjectOID;
            ei.UniqueName = ei.DisplayName = Name;
            ei.URL = URL;
            ei.UserAccount = DSelf.UnspecifiedObjectOID;
            return LocationStringFromOID(ExternalModulesManager.RegisterExternalModule(ei));
        }

        #endregion

        #region string RegisterExternalModuleWithUniqueURL(string Name, string URL)

        /// <summary>
        /// Delegates unchanged, so it registers exactly as RegisterExternalModule does.
        /// </summary>
        public string RegisterExternalModuleWithUniqueURL(string Name, string URL)
        {
            return RegisterExternalModule(Name, URL);
        }

        #endregion

        #region string RegisterRequiredExternalModule(string Name, string URL)

        /// <summary>
        /// Same as RegisterExternalModule except that Required is set to true.
        /// </summary>
        public string RegisterRequiredExternalModule(string Name, string URL)
        {
            ExternalModuleInformation ei = new ExternalModuleInformation();
            ei.ObjectID = DSelf.UnspecifiedObjectOID;
            ei.UniqueName = ei.DisplayName = Name;
            ei.URL = URL;
            ei.Required = true;
            ei.UserAccount = DSelf.UnspecifiedObjectOID;
            return LocationStringFromOID(ExternalModulesManager.RegisterExternalModule(ei));
        }

        #endregion

        #region string RegisterRequiredExternalModuleWithUniqueURL(string Name, string URL)

        public string RegisterRequiredExternalModuleWithUniqueURL(string Name, string URL)
        {
            return RegisterRequiredExternalModule(Name, URL);
        }

        #endregion

        #region void RestartExternalModule(string LocationString)

        public void RestartExternalModule(string LocationString)
        {
            ExternalModulesManager.RestartExternalModule(LocationStringToOID(LocationString));
        }

        #endregion

        #region void SetExternalModuleName(string LocationString, string Name)

        /// <summary>
        /// Builds a partial record with ObjectID, both names and the unspecified UserAccount; the
        /// other two setters below each fill only their own field the same way before calling
        /// ChangeExternalModule.
        /// </summary>
        public void SetExternalModuleName(string LocationString, string Name)
        {
            ExternalModuleInformation ei = new ExternalModuleInformation();
            ei.ObjectID = LocationStringToOID(LocationString);
            ei.UniqueName = ei.DisplayName = Name;
            ei.UserAccount = DSelf.UnspecifiedObjectOID;
            ExternalModulesManager.ChangeExternalModule(ei);
        }

        #endregion

        #region void SetExternalModuleRequirity(string LocationString, bool Requirity)

        public void SetExternalModuleRequirity(string LocationString, bool Requirity)
        {
            ExternalModuleInformation ei = new ExternalModuleInformation();
            ei.ObjectID = LocationStringToOID(LocationString);
            ei.Required = Requirity;
            ei.UserAccount = DSelf.UnspecifiedObjectOID;
            ExternalModulesManager.ChangeExternalModule(ei);
        }

        #endregion

        #region void SetExternalModuleURL(string LocationString, string URL)

        public void SetExternalModuleURL(string LocationString, string URL)
        {
            ExternalModuleInformation ei = new ExternalModuleInformation();
            ei.ObjectID = LocationStringToOID(LocationString);
            ei.URL = URL;
            ei.UserAccount = DSelf.UnspecifiedObjectOID;
            ExternalModulesManager.ChangeExternalModule(ei);
        }

        #endregion

        #region void StartExternalModule(string LocationString)

        public void StartExternalModule(string LocationString)
        {
            ExternalModulesManager.StartExternalModule(LocationStringToOID(LocationString));
        }

        #endregion

        #region void StopExternalModule(string LocationString)

        public void StopExternalModule(string LocationString)
        {
            ExternalModulesManager.StopExternalModule(LocationStringToOID(LocationString));
        }

        #endregion

        #region void UnregisterExternalModule(string LocationString)

        public void UnregisterExternalModule(string LocationString)
        {
            ExternalModulesManager.UnregisterExternalModule(LocationStringToOID(LocationString));
        }

        #endregion

        #region string[] UserLogins getter

        /// <summary>
        /// Fetches every user OID, then their infos in one batch, and returns the logins in that
        /// order.
        /// </summary>
        public string[] UserLogins
        {
            get
            {
                UserInfo[] userInfos = AccessControlManager.UserManagment.GetUserInfos(AccessControlManager.UserManagment.Users);
                string[] ret = new string[userInfos.Length];
                for (int i = 0; i < userInfos.Length; i++)
                    ret[i] = userInfos[i].Login;
                return ret;
            }
        }

        #endregion

        #region OID UserLoginToOID(string Login)

        /// <summary>
        /// The user manager signals "not found" with an unspecified OID, which is turned into an
        /// ArgumentException that names the login.
        /// </summary>
        public OID UserLoginToOID(string Login)
        {
            OID userID = AccessControlManager.UserManagment.FindUser(Login);
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(userID))
                throw new ArgumentException(string.Format(Dravodor.JalmeZo.ApplicationServer.UserSession1.Resource.UserWithLoginNotFound, Login));
            return userID;
        }

        #endregion

        #region OID[] UserOIDs getter

        public OID[] UserOIDs
        {
            get
            {
                return AccessControlManager.UserManagment.Users;
            }
        }

        #endregion

        #region AAC.IUser OpenUser(OID OID)

        /// <summary>
        /// Wraps the given OID without checking it here. The User object is built exactly as it is
        /// for CreateUser.
        /// </summary>
        public AAC.IUser OpenUser(OID OID)
        {
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.User(this, OID, false);
        }

        #endregion

        #region void RemoveUser(OID OID)

        public void RemoveUser(OID OID)
        {
            AccessControlManager.UserManagment.Delete(OID);
        }

        #endregion

        #region AAC.IGroup CreateGroup(string name)

        /// <summary>
        /// Creates the group with a null second argument and wraps the new OID in a Group bound to
        /// this session.
        /// </summary>
        public AAC.IGroup CreateGroup(string Name)
        {
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.Group(this, AccessControlManager.GroupManagment.Create(Name, null), false);
        }

        #endregion

        #region string[] GroupNames getter

        public string[] GroupNames
        {
            get
            {
                GroupInfo[] groupInfos = AccessControlManager.GroupManagment.GetGroupInfos(AccessControlManager.GroupManagment.Groups);
                string[] ret = new string[groupInfos.Length];
                for (int i = 0; i < groupInfos.Length; i++)
                    ret[i] = groupInfos[i].Name;
                return ret;
            }
        }

        #endregion

        #region OID GroupNameToOID(string Name)

        /// <summary>
        /// FindGroups can return several IDs for one name. Only the first returned info's GroupOID
        /// is used, and no match throws ArgumentException.
        /// </summary>
        public OID GroupNameToOID(string Name)
        {
            OID[] foundGroupIDs = AccessControlManager.GroupManagment.FindGroups(Name);

            if (foundGroupIDs.Length == 0)
                throw new ArgumentException(string.Format(Dravodor.JalmeZo.ApplicationServer.UserSession1.Resource.GroupNotFound, Name));

            return AccessControlManager.GroupManagment.GetGroupInfos(foundGroupIDs)[0].GroupOID;
        }

        #endregion

        #region OID[] GroupOIDs getter

        public OID[] GroupOIDs
        {
            get
            {
                return AccessControlManager.GroupManagment.Groups;
            }
        }

        #endregion

        #region AAC.IGroup OpenGroup(OID OID)

        public AAC.IGroup OpenGroup(OID OID)
        {
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.Group(this, OID, false);
        }

        #endregion

        #region void RemoveGroup(OID OID)

        public void RemoveGroup(OID OID)
        {
            AccessControlManager.GroupManagment.Delete(OID);
        }

        #endregion

        #region string[] DomainNames getter

        public string[] DomainNames
        {
            get
            {
                throw new JalmeZoException("The method or operation is not implemented.");
            }
        }

        #endregion

        #region AAC.IDomain GetDomain(string DomainName)

        public AAC.IDomain GetDomain(string DomainName)
        {
            throw new JalmeZoException("The method or operation is not implemented.");
        }

        #endregion

        #region string[] CategoryNames

        public string[] CategoryNames
        {
            get
            {
                // Requests only the Name field of each category. The names come back in
                // CategoryOIDs order.
                CategoryDescription[] categoryDescs =
                    ObjectDataManager.CategoriesManager.GetCategoryDescriptions(
                        this.CategoryOIDs, CategoryDescription.Fields.Name, AttributeDescription.Fields.None, false
                    );
                string[] ret = new string[categoryDescs.Length];
                for (int i = 0; i < categoryDescs.Length; i++)
                    ret[i] = categoryDescs[i].Name;
                return ret;
            }
        }

        #endregion

        #region OID[] CategoryOIDs

        public OID[] CategoryOIDs
        { get { return ObjectDataManager.CategoriesManager.Categories; } }

        #endregion

        #region FD.PropertyInfoDescription[] CategoryPropertyDescFromPropertyNames(OID[] oidCategories, string[] seqPropertyNames)

        /// <summary>
        /// Resolves the names to attribute OIDs as rows of a jagged array, collapses them into a
        /// map from attribute OID to row index, fetches one description per distinct attribute, and
        /// then labels each with the name of the category at that row. A null result from either
        /// manager call throws ApplicationException, and an empty result returns an empty array.
        /// </summary>
        public DS.PropertyInfoDescription[] CategoryPropertyDescFromPropertyNames(OID[] oidCategories, string[] seqPropertyNames)
        {
            OID[][] PropertyOIDs = ObjectDataManager.CategoriesManager.GetAttributeOIDs(oidCategories, new string[][] { seqPropertyNames }, true);
            if (PropertyOIDs == null)
                throw new ApplicationException();

            if (PropertyOIDs.Length == 0)
                return new DS.PropertyInfoDescription[0];

            // Row i is treated as belonging to oidCategories[i]; categoryDescs is fetched in that
            // same order so the index can be used directly below.
            Dictionary<OID, int> UniqPropertyOIDs = AttributeOIDsToCategoryIndices(PropertyOIDs);

            AttributeDescription[] PropertiesInfo = ObjectDataManager.CategoriesManager.GetAttributeDescriptions(Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, int>(UniqPropertyOIDs), AttributeDescription.Fields.ParentCategoryOID | AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag);
            if (PropertiesInfo == null)
                throw new ApplicationException();

            DS.PropertyInfoDescription[] PropertyDescriptionArray = ConvertAttributeInfoToPropertyInfoDescription(PropertiesInfo);

            CategoryDescription[] categoryDescs =
                ObjectDataManager.CategoriesManager.GetCategoryDescriptions(
                    oidCategories, CategoryDescription.Fields.Name, AttributeDescription.Fields.None, false
                );

            // PropertyDescriptionArray[i] came from PropertiesInfo[i], so the category lookup by
            // that attribute's OID labels the matching entry.
            for (int i = 0; i < PropertiesInfo.Length; i++)
                PropertyDescriptionArray[i].CategoryName = categoryDescs[UniqPropertyOIDs[PropertiesInfo[i].AttributeOID]].Name;

            return PropertyDescriptionArray;
        }

        #endregion

        #region Dictionary<OID, int> AttributeOIDsToCategoryIndices(OID[][] AttributeOIDs)

        /// <summary>
        /// Maps every attribute OID to the index of the row that holds it, skipping null rows. A
        /// repeated OID keeps its last row: for rows [[a,b],[b]] the result is a→0 and b→1.
        /// </summary>
        private Dictionary<OID, int> AttributeOIDsToCategoryIndices(OID[][] AttributeOIDs)
        {
            Dictionary<OID, int> ret = new Dictionary<OID, int>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < AttributeOIDs.Length; i++)
            {
                if (AttributeOIDs[i] != null)
                {
                    for (int j = 0; j < AttributeOIDs[i].Length; j++)
                        ret[AttributeOIDs[i][j]] = i;
                }
            }
            return ret;
        }

        #endregion

        #region DS.PropertyInfoDescription[] ConvertAttributeInfoToPropertyInfoDescription(AttributeDescription[])

        /// <summary>
        /// Copies the category OID, attribute OID, name and tag in order, so entry i matches
        /// attributeInfos[i]. CategoryName is left for the caller to fill.
        /// </summary>
        private DS.PropertyInfoDescription[] ConvertAttributeInfoToPropertyInfoDescription(AttributeDescription[] attributeInfos)
        {
            DS.PropertyInfoDescription[] PropertyDescriptionArray = new DS.PropertyInfoDescription[attributeInfos.Length];
            for (int i = 0; i < PropertyDescriptionArray.Length; i++)
            {
                PropertyDescriptionArray[i].oidCategory = attributeInfos[i].ParentCategoryOID;
                PropertyDescriptionArray[i].oidPropertyInfo = attributeInfos[i].AttributeOID;
                PropertyDescriptionArray[i].PropertyName = attributeInfos[i].Name;
                PropertyDescriptionArray[i].PropertyTag = attributeInfos[i].Tag;
            }
            return PropertyDescriptionArray;
        }

        #endregion

        #region FD.ICategory CreateCategory(string sCategoryName, short ContainerTagId)

        public DS.ICategory CreateCategory(string sCategoryName, short ContainerTagId)
        {
            // A new OID is generated with NewOID(4) and the work is left to CreateCategoryWithOID.
            return CreateCategoryWithOID(sCategoryName, ContainerTagId, JalmeZo.ApplicationServer.Converters.OID.NewOID(4));
        }

        #endregion

        #region FD.ICategory CreateCategoryWithOID(string sCategoryName, short ContainerTagId, OID oidNewCategory)

        public DS.ICategory CreateCategoryWithOID(string sCategoryName, short ContainerTagId, OID oidNewCategory)
        {
            // The true flag is passed to the Category wrapper for a category created here, while
            // OpenCategory passes false for an existing one.
            DS.ICategory Cat = new Dravodor.JalmeZo.ApplicationServer.UserSession1.ObjectDataManager.CategoriesManager.Category(this, oidNewCategory, true);

            Cat.Name = sCategoryName;

            // Packs a tag built from a fixed constant and ContainerTagId into an Int32 and stores
            // it under DefaultCategoryContainerTag. GetCategoryContainerTagFromName reads the same
            // value back.
            ObjectDataManager.SetProperties(
                    oidNewCategory,
                    new DS.ObjectProperty[] {
                        ObjectPropertyBuilder.Create(PropertyTag.ToInt32(new DS.TPropertyTag(0x1F00, ContainerTagId)), ObjectDataManagment.Categories.Schema.PropertyTags.DefaultCategoryContainerTag) 
                    }
                );

            return Cat;
        }

        #endregion

        #region DS.TPropertyTag GetCategoryContainerTagFromName(string CategoryName)

        /// <summary>
        /// Reads the DefaultCategoryContainerTag property that CreateCategoryWithOID stored. It
        /// throws JalmeZoException unless the first returned property has that tag's Id and Type,
        /// then unpacks the Int32 back into a tag.
        /// </summary>
        public DS.TPropertyTag GetCategoryContainerTagFromName(string CategoryName)
        {
            OID oidCategory = GetCategoryIdByName(CategoryName);
            DS.ObjectProperty[][] categoryProperties = ObjectDataManager.GetProperties(new OID[] { oidCategory }, new DS.TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.DefaultCategoryContainerTag });
            if (categoryProperties[0] == null || categoryProperties[0].Length == 0
                || categoryProperties[0][0].PropertyTag.Id != ObjectDataManagment.Categories.Schema.PropertyTags.DefaultCategoryContainerTag.Id
                || categoryProperties[0][0].PropertyTag.Type != ObjectDataManagment.Categories.Schema.PropertyTags.DefaultCategoryContainerTag.Type)
                throw new JalmeZoException(Resource.GetObjectPropertyError);
            return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromInt32(categoryProperties[0][0].Value.GetlVal());
        }

        #endregion

        #region OID GetCategoryIdByName(string sCategoryName)

        public OID GetCategoryIdByName(string sCategoryName)
        {
            // Uses the first match. A missing category throws ArgumentException, which
            // GetCategoryContainerTagFromName and OpenCategoryIcon pass on.
            OID[] CatIDs = ObjectDataManager.CategoriesManager.FindCategories(new string[] { sCategoryName });
            if (CatIDs.Length == 0)
                throw new ArgumentException(string.Format(Dravodor.JalmeZo.ApplicationServer.UserSession1.Resource.CategoryNotExists, sCategoryName));
            return CatIDs[0];
        }

        #endregion

        #region DS.TPropertyTag GetPropertyTagFromName(string CategoryName, string PropertyName)

        public DS.TPropertyTag GetPropertyTagFromName(string CategoryName, string PropertyName)
        {
            // Queries one category with one name and takes row 0. An empty or null row throws
            // ArgumentException naming both the attribute and the category.
            DS.TPropertyTag[] Tags = ObjectDataManager.CategoriesManager.GetPropertyTags(new string[] { CategoryName }, new string[][] { new string[] { PropertyName } }, true)[0];
            if (Tags == null || Tags.Length == 0)
                throw new ArgumentException(string.Format(Dravodor.JalmeZo.ApplicationServer.UserSession1.Resource.AttributeCategoryNotFound, PropertyName, CategoryName));
            return Tags[0];
        }

        #endregion

        #region FD.ICategory OpenCategory(OID CategoryID)

        public DS.ICategory OpenCategory(OID CategoryID)
        {
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.ObjectDataManager.CategoriesManager.Category(this, CategoryID, false);
        }

        #endregion

        #region DS.IStreamIterator OpenCategoryIcon(string CategoryName, DS.IObject_package.PropertyAccessMode PropertyAccessMode)

        public DS.IStreamIterator OpenCategoryIcon(string CategoryName, DS.IObject_package.PropertyAccessMode PropertyAccessMode)
        {
            // eWrite maps to ReadAndWrite and eRead to Read. Any other mode maps to
            // CreateAndReadWrite.
            return ObjectDataManager.CategoriesManager.UpdateCategoryIconStream(
                GetCategoryIdByName(CategoryName),
                  PropertyAccessMode == DS.IObject_package.PropertyAccessMode.eWrite ? Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.ReadAndWrite
                : PropertyAccessMode == DS.IObject_package.PropertyAccessMode.eRead ? Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read
                : Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.CreateAndReadWrite
            );
        }

        #endregion

        #region FD.PropertyInfoDescription[] PropertyDescFromPropertyIds(short[] seqPropertyIds)

        /// <summary>
        /// Resolves category names by row index: categoryDescs is in Categories order, and
        /// UniqPropertyOIDs must end up mapping each attribute OID to the row of its own category.
        /// An attribute that is missing from that final map makes the indexer throw
        /// KeyNotFoundException in the labeling loop.
        /// </summary>
        public DS.PropertyInfoDescription[] PropertyDescFromPropertyIds(short[] seqPropertyIds)
        {
            OID[] categoryOIDs = ObjectDataManager.CategoriesManager.Categories;

            OID[][] AttributeOIDs;

            AttributeDescription[] PropertiesInfo;

            Dictionary<OID, int> UniqPropertyOIDs;

            CategoryDescription[] categoryDescs = ObjectDataManager.CategoriesManager.GetCategoryDescriptions(
                ObjectDataManager.CategoriesManager.Categories, CategoryDescription.Fields.Name, AttributeDescription.Fields.None, false);

            DS.PropertyInfoDescription[] PropertyDescriptionArray;
            // A null or empty ID list passes one null name row per category, taking every
            // attribute of every category, so the row index already equals the category index.
            if (seqPropertyIds == null || seqPropertyIds.Length == 0)
            {
                string[][] seqPropertyNames = new string[categoryOIDs.Length][];
                AttributeOIDs = ObjectDataManager.CategoriesManager.GetAttributeOIDs(categoryOIDs, seqPropertyNames, true);
                UniqPropertyOIDs = AttributeOIDsToCategoryIndices(AttributeOIDs);
                PropertiesInfo = ObjectDataManager.CategoriesManager.GetAttributeDescriptions(Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, int>(UniqPropertyOIDs),
                    AttributeDescription.Fields.ParentCategoryOID | AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag);
                categoryDescs = ObjectDataManager.CategoriesManager.GetCategoryDescriptions(categoryOIDs, CategoryDescription.Fields.Name, AttributeDescription.Fields.None, false);
                PropertyDescriptionArray = ConvertAttributeInfoToPropertyInfoDescription(PropertiesInfo);
            }
            else
            {
                // Here the outer index counts found tag IDs, not categories, so the indices are
                // rebuilt from the per-category attribute lists before the category names are
                // looked up below.
                AttributeOIDByTagId[] aotis = ObjectDataManager.CategoriesManager.FindAttributes(seqPropertyIds);
                if (aotis.Length == 0)
                    return new DS.PropertyInfoDescription[0];
                // Copies each found entry's attribute OIDs into its own row so
                // AttributeOIDsToCategoryIndices can collapse them to distinct OIDs.
                AttributeOIDs = new OID[aotis.Length][];
                for (int j = 0; j < aotis.Length; j++)
                {
                    AttributeOIDs[j] = new OID[aotis[j].AttributeOIDs.Length];
                    for (int i = 0; i < aotis[j].AttributeOIDs.Length; i++)
                    {
                        AttributeOIDs[j][i] = aotis[j].AttributeOIDs[i];
                    }
                }
                UniqPropertyOIDs = AttributeOIDsToCategoryIndices(AttributeOIDs);
                PropertiesInfo = ObjectDataManager.CategoriesManager.GetAttributeDescriptions(Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, int>(UniqPropertyOIDs),
                    AttributeDescription.Fields.ParentCategoryOID | AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag);
                if (PropertiesInfo == null)
                    throw new ApplicationException();
                PropertyDescriptionArray = ConvertAttributeInfoToPropertyInfoDescription(PropertiesInfo);
                // Passing false here, unlike the true used above, asks for the full per-category
                // attribute lists. The rebuilt map then gives category indices for the labeling
                // loop.
                UniqPropertyOIDs = AttributeOIDsToCategoryIndices(ObjectDataManager.CategoriesManager.GetAttributeOIDs(categoryOIDs, new string[categoryOIDs.Length][], false));
            }
            for (int i = 0; i < PropertyDescriptionArray.Length; i++)
                PropertyDescriptionArray[i].CategoryName = categoryDescs[UniqPropertyOIDs[PropertyDescriptionArray[i].oidPropertyInfo]].Name;

            return PropertyDescriptionArray;
        }

        #endregion

        #region FD.PropertyInfoDescription[] PropertyDescFromPropertyNames(string[] seqPropertyNames)

        public DS.PropertyInfoDescription[] PropertyDescFromPropertyNames(string[] seqPropertyNames)
        {
            OID[] categoryOIDs = ObjectDataManager.CategoriesManager.Categories;
            CategoryDescription[] categoryDescs = ObjectDataManager.CategoriesManager.GetCategoryDescriptions(
                this.ObjectDataManager.CategoriesManager.Categories, CategoryDescription.Fields.Name, AttributeDescription.Fields.None, false);

            OID[] PropertyOIDs;

            OID[][] AttributeOIDs;

            AttributeDescription[] PropertiesInfo;

            Dictionary<OID, int> UniqPropertyOIDs;

            // Holds one row per category. It stays all null for the "all attributes" case and is
            // filled with the same name list otherwise.
            string[][] seqPropertyNamesArray = new string[categoryOIDs.Length][];

            DS.PropertyInfoDescription[] PropertyDescriptionArray;
            // A null or empty name list takes every attribute, and each one is mapped to its
            // category through the per-category attribute lists.
            if (seqPropertyNames == null || seqPropertyNames.Length == 0)
            {
                PropertyOIDs = ObjectDataManager.CategoriesManager.Attributes;
                PropertiesInfo = ObjectDataManager.CategoriesManager.GetAttributeDescriptions(PropertyOIDs,
                    AttributeDescription.Fields.ParentCategoryOID | AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag);
                UniqPropertyOIDs = AttributeOIDsToCategoryIndices(ObjectDataManager.CategoriesManager.GetAttributeOIDs(categoryOIDs, seqPropertyNamesArray, false));
                PropertyDescriptionArray = ConvertAttributeInfoToPropertyInfoDescription(PropertiesInfo);
            }
            else
            {
                // Every category gets the full name list, so row i holds the matches found in
                // category i. That row index is the category index used when labeling.
                for (int i = 0; i < seqPropertyNamesArray.Length; i++)
                {
                    seqPropertyNamesArray[i] = seqPropertyNames;
                }
                AttributeOIDs = ObjectDataManager.CategoriesManager.GetAttributeOIDs(categoryOIDs, seqPropertyNamesArray, true);

                // A null or empty result means nothing was resolved and throws JalmeZoException
                // rather than returning an empty array.
                if (AttributeOIDs == null || AttributeOIDs.Length == 0)
                    throw new JalmeZoException(Dravodor.JalmeZo.ApplicationServer.UserSession1.Resource.GetAttributesError);

                UniqPropertyOIDs = AttributeOIDsToCategoryIndices(AttributeOIDs);

                PropertiesInfo = ObjectDataManager.CategoriesManager.GetAttributeDescriptions(Dravodor.TemplateLibrary.Sets.GetKeyArray<OID, int>(UniqPropertyOIDs),
                    AttributeDescription.Fields.ParentCategoryOID | AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag);
                if (PropertiesInfo == null)
                    throw new ApplicationException();
                PropertyDescriptionArray = ConvertAttributeInfoToPropertyInfoDescription(PropertiesInfo);
            }

            // Each description's attribute OID is looked up in the row map, and the name of the
            // category at that row is stored in the entry.
            for (int k = 0; k < PropertyDescriptionArray.Length; k++)
                PropertyDescriptionArray[k].CategoryName = categoryDescs[UniqPropertyOIDs[PropertyDescriptionArray[k].oidPropertyInfo]].Name;

            return PropertyDescriptionArray;
        }

        #endregion

        #region void RemoveCategory(OID CategoryID)

        public void RemoveCategory(OID CategoryID)
        {
            ObjectDataManager.CategoriesManager.RemoveCategory(CategoryID);
        }

        #endregion

        #region DS.ObjetProperty[][] GetObjectProperties(OID[] OIDs, DS.DS.TPropertyTag[] PropertyTags

        public DS.ObjectProperty[][] GetObjectProperties(OID[] OIDs, DS.TPropertyTag[] PropertyTags)
        {
            // Passes straight through to the object data manager, so the row and column shape of
            // the result is whatever it returns.
            return ObjectDataManager.GetProperties(OIDs, PropertyTags);
        }

        #endregion

        #region FD.SortOrderSet LoadSortOrder(FD.IStreamIterator StreamIterator);

        public DS.SortOrderSet LoadSortOrder(DS.IStreamIterator StreamIterator)
        {
            throw new JalmeZoException("The method or operation is not implemented.");
        }

        #endregion

        #region FD.TableRestriction LoadTableRestriction(FD.IStreamIterator StreamIterator);

        public DS.TableRestriction LoadTableRestriction(DS.IStreamIterator StreamIterator)
        {
            throw new JalmeZoException("The method or operation is not implemented.");
        }

        #endregion

        #region void SaveSortOrder(FD.IStreamIterator StreamIterator,SortOrderSet SortOrder)

        public void SaveSortOrder(DS.IStreamIterator StreamIterator, DS.SortOrderSet SortOrder)
        {
            throw new JalmeZoException("The method or operation is not implemented.");
        }

        #endregion

        #region void SaveTableRestriction(FD.IStreamIterator StreamIterator,TableRestriction Restriction)

        public void SaveTableRestriction(DS.IStreamIterator StreamIterator, DS.TableRestriction Restriction)
        {
            throw new JalmeZoException("The method or operation is not implemented.");
        }

        #endregion

        #region IDataStoragesManager implementation

        #region string AppendLocationStringElement(string LocationString,DS.TLocationElement LocationElement)

        public string AppendLocationStringElement(string LocationString, DS.TLocationElement LocationElement)
        {
            return AppendLocationStringElements(LocationString, new DS.TLocationElement[] { LocationElement });
        }

        #endregion
        #region string AppendLocationStringElements(string LocationString,DS.TLocationElement[] LocationElements)

        /// <summary>
        /// Plain concatenation: each encoded element starts with '/', so "/.../&lt;oid1&gt;" with
        /// one element holding &lt;oid2&gt; and tag T becomes "/.../&lt;oid1&gt;/&lt;oid2&gt;:T".
        /// </summary>
        public string AppendLocationStringElements(string LocationString, DS.TLocationElement[] LocationElements)
        {
            string ToAppend = LocationStringFromElements(LocationElements);
            return LocationString + ToAppend;
        }
        #endregion

        #region DS.IDataStorage CreateDataStorage()

        public DS.IDataStorage CreateDataStorage()
        {
            throw new NotImplementedException(Resource.MethodNotSupported);
        }

        #endregion

        #region DS.IObject CreateObject(DS.OID DataStorageOID,DS.DS.TPropertyTag ContainerPropertyTag)

        public DS.IObject CreateObject(DS.OID DataStorageOID, DS.TPropertyTag ContainerPropertyTag)
        {
            // The new object's OID comes from NewOID with the storage's _base. The true flag marks
            // it as new, while the open methods pass false.
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.DataObject(this, DataStorageOID, ContainerPropertyTag, Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID(DataStorageOID._base), true, null);
        }

        #endregion

        #region DS.IObject CreateObjectByLocationString(string LocationString,bool CreateNotExistentObjects)

        /// <summary>
        /// The create flag is true only when the caller asks for it and the object is missing. The
        /// location string is parsed again for the constructor argument, so an invalid string
        /// throws before any object is built.
        /// </summary>
        public DS.IObject CreateObjectByLocationString(string LocationString, bool CreateNotExistentObjects)
        {
            if (CreateNotExistentObjects && !IsObjectExist(LocationStringToOID(LocationString)))
                return new Dravodor.JalmeZo.ApplicationServer.UserSession1.DataObject(this, new OID(), new DS.TPropertyTag(), LocationStringToOID(LocationString), true, null);
            else
                return new Dravodor.JalmeZo.ApplicationServer.UserSession1.DataObject(this, new OID(), new DS.TPropertyTag(), LocationStringToOID(LocationString), false, null);
        }

        #endregion

        #region DeleteObject

        #region void DeleteObject(DS.OID ObjectOID,DS.DS.TPropertyTag ContainerPropertyTag)

        /// <summary>
        /// Opens a storage wrapper on the object's own OID and calls DeleteObject on it through
        /// IObject. The cast throws if that wrapper does not implement IObject.
        /// </summary>
        public void DeleteObject(DS.OID ObjectOID, DS.TPropertyTag ContainerPropertyTag)
        {
            ((DS.IObject)OpenDataStorage(ObjectOID)).DeleteObject(ObjectOID, ContainerPropertyTag);
        }

        #endregion

        #region void DeleteObjectByLocationString(string LocationString)

        public void DeleteObjectByLocationString(string LocationString)
        {
            DeleteObjectsByLocationString(new string[] { LocationString }, null);
        }

        #endregion

        #region void DeleteObjectsByLocationString(string[] LocationStrings, DSIProgressCallback ProgressCallback);

        /// <summary>
        /// Every string is converted before deletion, so a bad string throws with nothing deleted.
        /// The first false result throws with its 1-based position; results [true,false] report 2.
        /// Deletions already made are not reverted by the exception.
        /// </summary>
        public void DeleteObjectsByLocationString(string[] LocationStrings, DS.IProgressCallback ProgressCallback)
        {
            OID[] oidsForDeletionArray = new OID[LocationStrings.Length];
            bool[] oidsDeletionResult;
            for (int i = 0; i < oidsForDeletionArray.Length; i++)
                oidsForDeletionArray[i] = LocationStringToOID(LocationStrings[i]);
            oidsDeletionResult = ObjectDataManager.DeleteObjects(oidsForDeletionArray);
            for (int i = 0; i < oidsDeletionResult.Length; i++)
                if (!oidsDeletionResult[i])
                    throw new JalmeZoException(String.Format(Dravodor.JalmeZo.ApplicationServer.UserSession1.Resource.ObjectRemovingError1, i + 1));
        }

        #endregion

        #region OID DetermineDataStorage(OID oidObjectID);

        /// <summary>
        /// Returns a fresh OID that carries only the object's _base. Every other field keeps its
        /// default value.
        /// </summary>
        public DS.OID DetermineDataStorage(DS.OID oidObjectID)
        {
            OID oidTemp = new OID();
            oidTemp._base = oidObjectID._base;
            return oidTemp;
        }

        #endregion

        #region IContainerTable GetDataStorageTable()

        public DS.IContainerTable GetDataStorageTable()
        {
            throw new NotImplementedException(Resource.MethodNotSupported);
        }

        #endregion

        #region IContainerTable GetMultiParentContainerTable(OID[] Parents,DS.DS.TPropertyTag ContainerPropertyTag)

        public DS.IContainerTable GetMultiParentContainerTable(DS.OID[] Parents, DS.TPropertyTag ContainerPropertyTag)
        {
            // Builds a smart table over the given parents, filtered on the single container tag.
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.ContainerTable(this, Parents, new DS.TPropertyTag[] { ContainerPropertyTag }, Dravodor.JalmeZo.ApplicationServer.UserSession1.ContainerTable.DataProviderType.eSmartTable);
        }

        #endregion

        #region IContainerTable GetMultiStorageFullSearchTable()

        public DS.IContainerTable GetMultiStorageFullSearchTable()
        {
            // Passes null parents and null tags for the full-search variant. RemoveAllDataStorages
            // destroys this same table.
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.ContainerTable(this, null, null, Dravodor.JalmeZo.ApplicationServer.UserSession1.ContainerTable.DataProviderType.eFullSearchTable);
        }

        #endregion

        #endregion

        #region bool IsObjectExist(OID ObjectID)

        public bool IsObjectExist(DS.OID oidObject)
        {
            // A one-element existence query; the single result is returned.
            return ObjectDataManager.GetExistance(new OID[] { oidObject })[0];
        }

        #endregion

        #region string LocationStringFromElements(DS.TLocationElement[] LocationElements)

        /// <summary>
        /// Encodes each element as '/' plus either "..." when both its tag and its OID are null, or
        /// the OID text followed by ":" and the tag's decimal Int32 when the tag is not null. For
        /// example, elements [null/null, X with no tag] give "/.../X". An element with a null OID
        /// but a real tag is written as the default OID's text plus the tag.
        /// </summary>
        public string LocationStringFromElements(DS.TLocationElement[] LocationElements)
        {
            StringBuilder sb = new StringBuilder();
            for (long i = 0; i < LocationElements.Length; ++i)
            {
                DS.TLocationElement CurElement = LocationElements[i];
                sb.Append('/');
                if (PropertyTag.Equals(CurElement.PropertyTag, NullPropertyTag)
                    && Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(CurElement.ObjectOID, NullOID))
                {
                    sb.Append("...");
                }
                else
                {
                    // Первым элементом идет оID объекта
                    sb.Append(OIDToString(CurElement.ObjectOID));
                    // после чего, через разделитель, тэг свойства, в котором связанный объект указан
                    if (!PropertyTag.Equals(CurElement.PropertyTag, NullPropertyTag))
                    {
                        sb.Append(":");
                        sb.Append(PropertyTagToString(CurElement.PropertyTag));
                    }
                }
            }
            return sb.ToString();
        }

        #endregion

        #region string LocationStringFromOID(OID ObjectId)

        /// <summary>
        /// Always produces the two-element form, a "..." placeholder followed by the object, which
        /// LocationStringToOID reduces back to ObjectId.
        /// </summary>
        public string LocationStringFromOID(DS.OID ObjectId)
        {
            DS.TLocationElement[] LocationElements = new DS.TLocationElement[2];

            LocationElements[0].PropertyTag = NullPropertyTag;
            LocationElements[0].ObjectOID = NullOID;

            LocationElements[1].PropertyTag = NullPropertyTag;
            LocationElements[1].ObjectOID = ObjectId;

            return LocationStringFromElements(LocationElements);
        }

        #endregion

        #region DS.TLocationElement[] LocationStringToElements(string LocationString)

        /// <summary>
        /// Splitting on '/' keeps empty pieces, and each empty piece advances the index while
        /// leaving that slot at its default value. "/.../X:T" gives ["", "...", "X:T"]: slot 0
        /// keeps its default, slot 1 holds null/null, and slot 2 holds OID X with tag T. An element
        /// containing more than one ':' throws JalmeZoException, and a null or empty string returns
        /// null.
        /// </summary>
        public DS.TLocationElement[] LocationStringToElements(string LocationString)
        {
            if (String.IsNullOrEmpty(LocationString))
                return null;
            string[] LocationSubstrings = LocationString.Split('/');
            if (LocationSubstrings.Length == 0)
                throw new JalmeZoException(Resource.SubStringElementsAbsent);

            DS.TLocationElement[] ret = new DS.TLocationElement[LocationSubstrings.Length];

            long SubStrIndex = 0;
            foreach (string V in LocationSubstrings)
            {
                if (String.IsNullOrEmpty(V))
                    ++SubStrIndex;
                else
                    if (V == "...")
                    {
                        ret[SubStrIndex].PropertyTag = NullPropertyTag;
                        ret[SubStrIndex].ObjectOID = NullOID;
                        ++SubStrIndex;
                    }
                    else
                    {
                        // Первым элементом идет оID объекта
                        // после чего, через разделитель, тэг свойства, в котором связанный объект указан
                        string[] TagSubStrings = V.Split(':');
                        if (TagSubStrings.Length < 1 || TagSubStrings.Length > 2)
                            throw new JalmeZoException(Resource.ElementContaining);

                        // Index 0 is the OID text and index 1, when present, is the decimal tag.
                        // Parsing errors come from OIDFromString and PropertyTagFromString.
                        ret[SubStrIndex].ObjectOID = OIDFromString(TagSubStrings[0].ToString());
                        if (TagSubStrings.Length > 1)
                            ret[SubStrIndex].PropertyTag = PropertyTagFromString(TagSubStrings[1].ToString());
                        else
                            ret[SubStrIndex].PropertyTag = NullPropertyTag;
                        ++SubStrIndex;
                    }
            }
            return ret;
        }

        #endregion

        #region OID LocationStringToOID(string LocationString)

        /// <summary>
        /// Only the last element counts: "/.../X" and "/A:T/X" both give X. A trailing '/' leaves
        /// the last slot at its default, so the result is then a default OID.
        /// </summary>
        public OID LocationStringToOID(string LocationString)
        {
            if (String.IsNullOrEmpty(LocationString))
                throw new ArgumentNullException("LocationString");
            DS.TLocationElement[] LocationElements = LocationStringToElements(LocationString);
            if (LocationElements == null)
                throw new ArgumentException("LocationString");
            return LocationElements[LocationElements.Length - 1].ObjectOID;
        }

        #endregion

        #region OID OIDFromString(string stringID)

        public OID OIDFromString(string stringID)
        {
            // This is the counterpart of OIDToString for the OID text inside location strings.
            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(stringID);
        }

        #endregion

        #region string OIDToString(OID oidId)

        public string OIDToString(DS.OID oidId)
        {
            // The plain form is what OIDFromString must be able to parse back from location
            // strings.
            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(oidId);
        }

        #endregion

        #region DS.IDataStorage OpenDataStorage(OID oidStorage)

        public DS.IDataStorage OpenDataStorage(DS.OID oidStorage)
        {
            // Opens the storage with null parent OID and tag. DeleteObject relies on this wrapper.
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.DataStorageImpl(this, NullOID, NullPropertyTag, oidStorage);
        }

        #endregion

        #region DS.IObject OpenObject(DS.DS.TPropertyTag ContainerPropertyTag,OID oidObject)

        public DS.IObject OpenObject(DS.TPropertyTag ContainerPropertyTag, DS.OID oidObject)
        {
            // No existence check is made here. The parent is a default OID and the given tag is
            // kept.
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.DataObject(this, new OID(), ContainerPropertyTag, oidObject, false, null);
        }

        #endregion

        #region DS.IObject OpenLoneObject(OID oidObject)

        public DS.IObject OpenLoneObject(DS.OID oidObject)
        {
            // The empty tag marks an object opened without a container property.
            return OpenObject(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty, oidObject);
        }

        #endregion

        #region DS.IObject OpenObjectByLocationString(string LocationString)

        public DS.IObject OpenObjectByLocationString(string LocationString)
        {
            return new Dravodor.JalmeZo.ApplicationServer.UserSession1.DataObject(this, new OID(), new DS.TPropertyTag(), LocationStringToOID(LocationString), false, null);
        }

        #endregion

        #region DS.DS.TPropertyTag PropertyTagFromString(string stringTag)

        public DS.TPropertyTag PropertyTagFromString(string stringTag)
        {
            // The text is parsed as a decimal Int32 and unpacked into a tag. Malformed or
            // out-of-range text throws from Convert.ToInt32, and a null string converts to 0.
            return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromInt32(Convert.ToInt32(stringTag));
        }

        #endregion

        #region string PropertyTagToString(DS.DS.TPropertyTag Tag)

        public string PropertyTagToString(DS.TPropertyTag Tag)
        {
            // Produces the decimal text that PropertyTagFromString parses back, so the pair
            // round-trips through location strings.
            return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToInt32(Tag).ToString();
        }

        #endregion

        #region void RemoveAllDataStorages(IProgressCallback ProgressCallback)

        /// <summary>
        /// Any failure from Destroy is rethrown as a JalmeZoException that carries the full
        /// exception text. The original exception type is not kept.
        /// </summary>
        public void RemoveAllDataStorages(DS.IProgressCallback ProgressCallback)
        {
            DS.IContainerTable Table = GetMultiStorageFullSearchTable();
            try
            {
                Table.Destroy();
            }
            catch (Exception ex)
            {
                throw new JalmeZoException(ex.ToString());
            }
        }

        #endregion

        #region void RemoveDataStorage(DS.OID oidStorage)

        public void RemoveDataStorage(DS.OID oidStorage)
        {
            // Deletes the storage object through the same batch call as
            // DeleteObjectsByLocationString, but the per-item result is not inspected here.
            DS.OID[] oids = { oidStorage };
            this.ObjectDataManager.DeleteObjects(oids);
        }

        #endregion

        #region string StringToWideString(string Value)

        public string StringToWideString(string Value)
        {
            // .NET strings are already UTF-16, so this and the three conversions below return
            // their argument unchanged.
            return Value;
        }

        #endregion

        #region string[] StringsToWideStrings(string[] Values)

        public string[] StringsToWideStrings(string[] Values)
        {
            return Values;
        }

        #endregion

        #region string WideStringToString(string Value)

        public string WideStringToString(string Value)
        {
            return Value;
        }
        #endregion

        #region string[] WideStringsToStrings(string[] Values)

        public string[] WideStringsToStrings(string[] Values)
        {
            return Values;
        }
        #endregion

        #endregion

        #region DS.IStreamIterator Serialize(DS.ISerializable_package.SerializeEnum SerializationDirection)

        public DS.IStreamIterator Serialize(DS.ISerializable_package.SerializeEnum SerializationDirection)
        {
            throw new JalmeZoException("The method or operation is not implemented.");
        }

        #endregion

        #region internal IUserConnection UserConnection getter

        /// <summary>
        /// Exposes the base connection to helper objects in the same assembly.
        /// </summary>
        internal IUserConnection UserConnection { get { return _UserConnection; } }

        #endregion

        #region string _NetwordAddressOfInitiationString

        private string _NetwordAddressOfInitiationString
        {
            get
            {
                // Used both as the origin fallback and as the first part of UniquenessKey.
                return _NetworkAddressOfInitiation == null ? "Unknown network address" : _NetworkAddressOfInitiation.ToString();
            }
        }

        #endregion

        #region string _EffectiveOrigin

        /// <summary>
        /// Prefers a non-empty Origin and otherwise falls back to the network-address text. The
        /// login and logoff events and the clone origin all use this value.
        /// </summary>
        private string _EffectiveOrigin
        {
            get
            {
                string ret = Origin;
                if (!String.IsNullOrEmpty(ret))
                    return ret;
                return _NetwordAddressOfInitiationString;
            }
        }

        #endregion

        #region string ToString()

        /// <summary>
        /// Appends a closing mark only after _Kick has set _Kicked. The server reason is checked
        /// before the kicking user, and the plain mark covers a dispose or finalizer close with no
        /// recorded cause. The lock keeps the flag and the cause consistent with a concurrent kick.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(base.ToString());
            lock (this)
            {
                if (_Kicked)
                {
                    if (_UserKickByServerReason != null)
                    {
                        sb.AppendFormat(Resource.MarkedForClosingByServer, _UserKickByServerReason);
                    }
                    else if (_KickedByUser != null)
                    {
                        sb.AppendFormat(Resource.MarkedForClosingByUser, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(_KickedByUser.Value));
                    }
                    else
                        sb.Append(Resource.MarkedForClosing);
                }
            }
            return sb.ToString();
        }

        #endregion

        #region string UniquenessKey

        public string UniquenessKey
        {
            get
            {
                // For non-administrative sessions the key is the address text, a space, and the
                // acting user's OID, so two sessions from the same address for the same acting
                // user share a key. Administrative sessions return null.
                return NonAdministrative
                    ? _NetwordAddressOfInitiationString + " " + Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(AccessControlManager.RoleManager.ActingUserOID)
                    : null;
            }
        }

        #endregion

        #region NullPropertyTag, NullOID

        /// <summary>
        /// The empty tag and the default OID mark "no tag" and "no object" in location elements. An
        /// element with both is written as "...".
        /// </summary>
        protected static DS.TPropertyTag NullPropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty;

        protected static OID NullOID = new OID();

        #endregion
    }
}
