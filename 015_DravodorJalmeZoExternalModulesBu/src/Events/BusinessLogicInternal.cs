/*
 * Receives object-container change notifications from a persistent events manager and hands them
 * to overridable hooks; a set of holder classes packs per-object event data, with static helpers
 * that work on whole arrays of holders. Both controller bases find the manager through the
 * session's external modules manager and register a subscriber with it. The first base does this
 * in its constructor, and the second only in Start, after a preparation hook. Each public callback
 * sets the thread culture, calls the matching protected hook, then OnEvent, which passes each
 * event to _ProcessEvent only when _RaiseOldOnEvent is true. Failures are traced rather than
 * rethrown. Dispose unsubscribes and then drops the session, data manager and events manager
 * references.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.Diagnostics;
using System;
using Dravodor.TemplateLibrary;
using System.Globalization;
using System.Threading;
using DS.Events;
using DS;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events
{
    /// <summary>
    /// Subscribes during construction: the constructor calls _SubscribeEvents, which reads the
    /// virtual _AutoSubscribeByBusinessLogic and _InternalSubcriber, so overrides of those run
    /// before the derived constructor body and must not rely on fields that body sets.
    /// </summary>
    public abstract class EventControllerBase : DisposableMarshalByRefObject, ApplicationServer.Utilities.Events.IObjectContainerNotifierEx2
    {
        /// <summary>
        /// _Session and _Obj are set once in the constructor and cleared in Dispose;
        /// _PersistentEventsManager stays null until _SubscribeEvents runs, and stays null for good
        /// when auto-subscription is turned off.
        /// </summary>
        protected ISession _Session;
        protected IObjectDataManager _Obj;
        protected ApplicationServer.Utilities.Events.IPersistentEventsManager _PersistentEventsManager;

        /// <summary>
        /// Captured once from the session's localization manager; every callback copies it onto the
        /// calling thread through _SetupThreadCulture.
        /// </summary>
        CultureInfo _ServerCulture;
        TraceSource _TraceSource;
        string _LogPrefix;

        public EventControllerBase(ApplicationServer.ISession session, string logPrefix, TraceSource traceSource)
        {
            // Only session is checked for null; logPrefix and traceSource are stored as given.
            if (session == null)
                throw new ArgumentNullException("session");
            _Session = session;
            _Obj = session.ObjectDataManager;
            _TraceSource = traceSource;
            _LogPrefix = logPrefix;
            // Read before subscribing, so the culture is already in place if a notification
            // arrives as soon as AddSubscriber returns.
            _ServerCulture = _Session.LocalizationManager.SolutionCultureInfo;

            _SubscribeEvents();
        }

        /// <summary>
        /// Override to return false to keep the controller out of the events manager entirely: both
        /// _SubscribeEvents and _UnSubscribeEvents then return at once.
        /// </summary>
        protected virtual bool _AutoSubscribeByBusinessLogic
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gates OnEvent; with the default false, the per-event _ProcessEvent hook is never reached
        /// and only the batch hooks such as _OnRowsAdded see notifications.
        /// </summary>
        protected virtual bool _RaiseOldOnEvent
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The object handed to AddSubscriber and later to RemoveSubscriber; it must return the
        /// same instance both times, or the removal in Dispose targets a different subscriber than
        /// the one added.
        /// </summary>
        protected virtual ApplicationServer.Utilities.Events.IObjectContainerNotifierEx _InternalSubcriber
        {
            get
            {
                return this;
            }
        }

        protected void _SubscribeEvents()
        {
            if (!_AutoSubscribeByBusinessLogic)
                return;
            // Resolves the manager by module name and interface full name and casts the result; a
            // result of another type makes the cast throw, here out of the constructor.
            _PersistentEventsManager = (ApplicationServer.Utilities.Events.IPersistentEventsManager)(_Session.ExternalModulesManager.
              GetExternalModuleInterface("Business logic", typeof(ApplicationServer.Utilities.Events.IPersistentEventsManager).FullName));
            _PersistentEventsManager.AddSubscriber(_InternalSubcriber);
        }

        protected void _UnSubscribeEvents()
        {
            if (!_AutoSubscribeByBusinessLogic)
                return;

            // Any failure while removing the subscriber is swallowed, so Dispose still clears its
            // fields and reaches base.Dispose.
            try
            {
                if (_PersistentEventsManager != null)
                {
                    _PersistentEventsManager.RemoveSubscriber(_InternalSubcriber);
                }
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes before the fields are nulled, because _UnSubscribeEvents reads
                // _PersistentEventsManager; with disposing false nothing is unsubscribed.
                _UnSubscribeEvents();
                _PersistentEventsManager = null;
                _Session = null;
                _Obj = null;
            }
            base.Dispose(disposing);
        }

        //<summary>
        //Время жизни, устанавливаемое сервером. Возвращается null, чтобы объект жил бесконечно
        //</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        //<summary>
        //Устанавливает региональный формат потока равным региональному формату сервера
        //</summary>
        protected void _SetupThreadCulture()
        {
            // Both cultures are set and never restored, so the thread keeps the solution culture
            // after the callback returns.
            Thread.CurrentThread.CurrentCulture = _ServerCulture;
            Thread.CurrentThread.CurrentUICulture = _ServerCulture;
        }

        /// <summary>
        /// Culture first, then the specific hook, then OnEvent; if the hook throws, OnEvent is
        /// skipped for this batch and the exception is only traced.
        /// </summary>
        public void OnNonContainerEvents(_Event[] events)
        {
            _SetupThreadCulture();
            try
            {
                _OnNonContainerEvents(events);
                OnEvent(events);
            }
            catch (Exception e)
            {
                _TraceError("NonContainerEvents failed: {0}", e.ToString());
            }
        }

        protected virtual void _OnNonContainerEvents(_Event[] events)
        {
        }

        /// <summary>
        /// Empty by default; the public On* methods pass their arguments to these hooks unchanged.
        /// </summary>
        protected virtual void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
        }
        protected virtual void _OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
        }
        protected virtual void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
        }

        /// <summary>
        /// Called by the events manager for added rows; no exception leaves it, since any failure
        /// in the hook or in OnEvent is traced with the operation name and the full exception text.
        /// </summary>
        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
            _SetupThreadCulture();
            try
            {
                _OnRowsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
                OnEvent(events);
            }
            catch (Exception e)
            {
                _TraceError("OnRowsAdded failed: {0}", e.ToString());
            }
        }

        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
            _SetupThreadCulture();
            try
            {
                _OnRowsDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
                OnEvent(events);
            }
            catch (Exception e)
            {
                _TraceError("OnRowsDeleted failed: {0} ", e.ToString());
            }
        }

        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            _SetupThreadCulture();
            try
            {
                _OnRowsModified(objectOIDs, objectCategoryOIDs, modifiedTags, events);
                OnEvent(events);
            }
            catch (Exception e)
            {
                _TraceError("OnRowsModified failed: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Output is the log prefix, a dot, then the formatted message: prefix "Ctl" and message
        /// "OnRowsAdded failed: {0}" with exception text X give "Ctl.OnRowsAdded failed: X".
        /// Callers pass the exception text as an argument, so braces inside it are not read as
        /// placeholders.
        /// </summary>
        protected void _TraceError(string message, params object[] args)
        {
            _TraceSource.TraceEvent(TraceEventType.Error, 0, _LogPrefix + "." + string.Format(message, args));
        }

        protected void _TraceInfo(string message, params object[] args)
        {
            _TraceSource.TraceEvent(TraceEventType.Information, 0, _LogPrefix + "." + string.Format(message, args));
        }

        /// <summary>
        /// Per-event hook, reached only through OnEvent and only when _RaiseOldOnEvent is true.
        /// </summary>
        protected virtual void _ProcessEvent(_Event ev)
        {

        }

        /// <summary>
        /// A false _RaiseOldOnEvent or a null array makes this a no-op; each event has its own try
        /// block, so one throwing _ProcessEvent is traced and the loop moves on to the next event.
        /// </summary>
        public void OnEvent(_Event[] events)
        {
            if (!_RaiseOldOnEvent)
                return;

            if (events == null)
                return;
            for (int i = 0; i < events.Length; i++)
            {
                var ev = events[i];
                try
                {
                    _ProcessEvent(ev);
                }
                catch (Exception e)
                {
                    _TraceError("_ProcessEvent failed: {0}", e.ToString());
                }
            }
        }

    }

    /// <summary>
    /// Same callback and disposal behaviour as EventControllerBase, but the constructor does not
    /// subscribe; nothing is delivered until Start is called, by which time derived constructors
    /// have finished before the virtual subscription members are read.
    /// </summary>
    public abstract class EventControllerBase2 : DisposableMarshalByRefObject, ApplicationServer.Utilities.Events.IObjectContainerNotifierEx2
    {
        protected ISession _Session;
        protected IObjectDataManager _Obj;
        protected ApplicationServer.Utilities.Events.IPersistentEventsManager _PersistentEventsManager;

        CultureInfo _ServerCulture;
        TraceSource _TraceSource;
        string _LogPrefix;

        public EventControllerBase2(ApplicationServer.ISession session, string logPrefix, TraceSource traceSource)
        {
            if (session == null)
                throw new ArgumentNullException("session");
            _Session = session;
            _Obj = session.ObjectDataManager;
            _TraceSource = traceSource;
            _LogPrefix = logPrefix;
            _ServerCulture = _Session.LocalizationManager.SolutionCultureInfo;
        }

        /// <summary>
        /// Order matters: preparation runs before AddSubscriber, so state the callbacks use exists
        /// when the first notification can arrive, and _Start runs only after subscription has
        /// returned; an exception from either earlier step stops the rest.
        /// </summary>
        public void Start()
        {
            _PrepareStartBeforeSubscribeEvents();
            _SubscribeEvents();
            _Start();
        }

        protected virtual void _PrepareStartBeforeSubscribeEvents()
        {

        }

        protected virtual void _Start()
        {

        }

        protected virtual bool _AutoSubscribeByBusinessLogic
        {
            get
            {
                return true;
            }
        }

        protected virtual bool _RaiseOldOnEvent
        {
            get
            {
                return false;
            }
        }

        //<summary>Внутренний подписчик на стандартные события</summary>
        protected virtual ApplicationServer.Utilities.Events.IObjectContainerNotifierEx _InternalSubcriber
        {
            // Defaults to this controller itself, so its own On* methods receive the
            // notifications.
            get
            {
                return this;
            }
        }

        protected void _SubscribeEvents()
        {
            if (!_AutoSubscribeByBusinessLogic)
                return;
            _PersistentEventsManager = (ApplicationServer.Utilities.Events.IPersistentEventsManager)(_Session.ExternalModulesManager.
              GetExternalModuleInterface("Business logic", typeof(ApplicationServer.Utilities.Events.IPersistentEventsManager).FullName));
            _PersistentEventsManager.AddSubscriber(_InternalSubcriber);
        }

        protected void _UnSubscribeEvents()
        {
            if (!_AutoSubscribeByBusinessLogic)
                return;

            try
            {
                if (_PersistentEventsManager != null)
                {
                    _PersistentEventsManager.RemoveSubscriber(_InternalSubcriber);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works even if Start was never called, because _UnSubscribeEvents skips the removal while
        /// _PersistentEventsManager is null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _UnSubscribeEvents();
                _PersistentEventsManager = null;
                _Session = null;
                _Obj = null;
            }
            base.Dispose(disposing);
        }

        //<summary>
        //Время жизни, устанавливаемое сервером. Возвращается null, чтобы объект жил бесконечно
        //</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        //<summary>
        //Устанавливает региональный формат потока равным региональному формату сервера
        //</summary>
        protected void _SetupThreadCulture()
        {
            Thread.CurrentThread.CurrentCulture = _ServerCulture;
            Thread.CurrentThread.CurrentUICulture = _ServerCulture;
        }

        public void OnNonContainerEvents(_Event[] events)
        {
            _SetupThreadCulture();
            try
            {
                _OnNonContainerEvents(events);
                OnEvent(events);
            }
            catch (Exception e)
            {
                _TraceError("NonContainerEvents failed: {0}", e.ToString());
            }
        }

        protected virtual void _OnNonContainerEvents(_Event[] events)
        {
        }

        protected virtual void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
        }
        protected virtual void _OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
        }
        protected virtual void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
        }

        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
            _SetupThreadCulture();
            try
            {
                _OnRowsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
                OnEvent(events);
            }
            catch (Exception e)
            {
                _TraceError("OnRowsAdded failed: {0}", e.ToString());
            }
        }

        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
            _SetupThreadCulture();
            try
            {
                _OnRowsDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
                OnEvent(events);
            }
            catch (Exception e)
            {
                _TraceError("OnRowsDeleted failed: {0} ", e.ToString());
            }
        }

        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            _SetupThreadCulture();
            try
            {
                _OnRowsModified(objectOIDs, objectCategoryOIDs, modifiedTags, events);
                OnEvent(events);
            }
            catch (Exception e)
            {
                _TraceError("OnRowsModified failed: {0}", e.ToString());
            }
        }

        protected void _TraceError(string message, params object[] args)
        {
            _TraceSource.TraceEvent(TraceEventType.Error, 0, _LogPrefix + "." + string.Format(message, args));
        }

        protected void _TraceInfo(string message, params object[] args)
        {
            _TraceSource.TraceEvent(TraceEventType.Information, 0, _LogPrefix + "." + string.Format(message, args));
        }

        protected virtual void _ProcessEvent(_Event ev)
        {

        }

        public void OnEvent(_Event[] events)
        {
            if (!_RaiseOldOnEvent)
                return;

            if (events == null)
                return;
            for (int i = 0; i < events.Length; i++)
            {
                var ev = events[i];
                try
                {
                    _ProcessEvent(ev);
                }
                catch (Exception e)
                {
                    _TraceError("_ProcessEvent failed: {0}", e.ToString());
                }
            }
        }

    }

    /// <summary>
    /// Event data for added or deleted rows: the object fields from EventHolderBase plus the parent
    /// object, its category and the container tag, the same per-row values that OnRowsAdded and
    /// OnRowsDeleted receive as parallel arrays.
    /// </summary>
    public class EventHolder : EventHolderBase
    {
        private OID _ParentID;
        private OID _ParentCategoryID;
        private TPropertyTag _ContainerTag;
        public EventHolder(OID parentID, OID parentCategoryID, TPropertyTag containerTag, OID objectID, OID objectCategoryID, _Event serverEvent)
            : base(objectID, objectCategoryID, serverEvent)
        {
            _ParentID = parentID;
            _ParentCategoryID = parentCategoryID;
            _ContainerTag = containerTag;
        }

        public OID ParentID
        {
            get
            {
                return _ParentID;
            }
        }

        public OID ParentCategoryID
        {
            get
            {
                return _ParentCategoryID;
            }
        }
        public TPropertyTag ContainerTag
        {
            get
            {
                return _ContainerTag;
            }
        }
    }

    /// <summary>
    /// Record of one object and its server event, with no setters; the static helpers turn arrays
    /// of holders into parallel arrays, so a whole batch can be checked with one categories manager
    /// call.
    /// </summary>
    public abstract class EventHolderBase
    {
        protected OID _ObjectID;
        protected OID _ObjectCategoryID;
        protected _Event _ServerEvent;

        public EventHolderBase(OID objectID, OID objectCategoryID, _Event serverEvent)
        {
            _ObjectID = objectID;
            _ObjectCategoryID = objectCategoryID;
            _ServerEvent = serverEvent;
        }

        public OID ObjectID
        {
            get
            {
                return _ObjectID;
            }
        }

        public OID ObjectCategoryID
        {
            get
            {
                return _ObjectCategoryID;
            }
        }

        public _Event ServerEvent
        {
            get
            {
                return _ServerEvent;
            }
        }

        /// <summary>
        /// Result index i matches eventHolders[i]; an empty input gives an empty array, and a null
        /// element throws.
        /// </summary>
        public static OID[] GetObjectsCategories(EventHolderBase[] eventHolders)
        {
            var result = new OID[eventHolders.Length];
            for (int i = 0; i < eventHolders.Length; i++)
            {
                result[i] = eventHolders[i].ObjectCategoryID;
            }
            return result;
        }


        /// <summary>
        /// Pairs each holder's category with a second array built by OIDExtensions.CreateArray from
        /// categoryForTest and the holder count, then asks the categories manager about all pairs
        /// in one call; the returned flags are whatever IsOrInheritedFrom yields for those pairs.
        /// </summary>
        public static bool[] IsObjectCategoryInheritedFrom(ISession session, EventHolderBase[] eventHolders, OID categoryForTest)
        {
            var categories = GetObjectsCategories(eventHolders);
            var categories2 = OIDExtensions.CreateArray(categoryForTest, eventHolders.Length);
            return session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categories, categories2);
        }

        /// <summary>
        /// Takes EventHolder rather than EventHolderBase because only that subclass carries parent
        /// data.
        /// </summary>
        public static OID[] GetParentObjectsCategories(EventHolder[] eventHolders)
        {
            var result = new OID[eventHolders.Length];
            for (int i = 0; i < eventHolders.Length; i++)
            {
                result[i] = eventHolders[i].ParentCategoryID;
            }
            return result;
        }


        /// <summary>
        /// Same batch test as IsObjectCategoryInheritedFrom, applied to the parent categories
        /// instead of the objects' own.
        /// </summary>
        public static bool[] IsParentObjectCategoryInheritedFrom(
          ISession session, EventHolder[] eventHolders, OID categoryForTest)
        {
            var categories = GetParentObjectsCategories(eventHolders);
            var categories2 = OIDExtensions.CreateArray(categoryForTest, eventHolders.Length);
            return session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categories, categories2);
        }

        public static OID[] GetParentObjects(EventHolder[] eventHolders)
        {
            var result = new OID[eventHolders.Length];
            for (int i = 0; i < eventHolders.Length; i++)
            {
                result[i] = eventHolders[i].ParentID;
            }
            return result;
        }

        public static OID[] GetObjectsIDs(EventHolderBase[] eventHolders)
        {
            var result = new OID[eventHolders.Length];
            for (int i = 0; i < eventHolders.Length; i++)
            {
                result[i] = eventHolders[i].ObjectID;
            }
            return result;
        }
    }

    /// <summary>
    /// Event data for modified rows: the tags changed on the object plus two user OIDs; tag lookups
    /// go through a dictionary built on first use.
    /// </summary>
    public class EventHolderModified : EventHolderBase
    {
        /// <summary>
        /// Built by the first IsOneOfTagsModified call and then reused; only ContainsKey is used on
        /// it, so its values play no part.
        /// </summary>
        Dictionary<TPropertyTag, object> _ModifiedTagsDict = null;
        public EventHolderModified(OID objectID, OID objectCategoryID, TPropertyTag[] modifiedTags, _Event serverEvent, OID userID, OID actingUserID)
            : base(objectID, objectCategoryID, serverEvent)
        {
            ModifiedTags = modifiedTags;
            UserID = userID;
            ActingUserID = actingUserID;
        }

        public TPropertyTag[] ModifiedTags
        {
            get;
            protected set;
        }

        public OID UserID
        {
            get;
            protected set;
        }

        public OID ActingUserID
        {
            get;
            protected set;
        }

        /// <summary>
        /// Keeps the holders for which any search tag was modified, in input order: if A has t1
        /// modified and B has t2, searching for t2 returns [B]. With no search tags the result is
        /// an empty array.
        /// </summary>
        public static EventHolderModified[] GetModifiedByTags(EventHolderModified[] eventHolders, params TPropertyTag[] searchTags)
        {
            var res = new List<EventHolderModified>();
            for (int i = 0; i < eventHolders.Length; i++)
            {
                var eventHolder = eventHolders[i];
                if (eventHolder.IsOneOfTagsModified(searchTags))
                {
                    res.Add(eventHolder);
                }
            }
            return res.ToArray();
        }

        public bool IsOneOfTagsModified(params TPropertyTag[] searchTags)
        {
            if (_ModifiedTagsDict == null)
            {
                // Keys are compared with PropertyTag.EqualityComparer.Instance, not the default
                // comparer of TPropertyTag.
                _ModifiedTagsDict = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
                // A null or empty ModifiedTags leaves the dictionary empty, so every search
                // returns false.
                if (ModifiedTags != null && ModifiedTags.Length > 0)
                {
                    Sets.FillDictionary(_ModifiedTagsDict, ModifiedTags);
                }
            }

            var result = false;
            // Stops at the first hit; an empty searchTags array yields false.
            for (int i = 0; i < searchTags.Length; i++)
            {
                if (_ModifiedTagsDict.ContainsKey(searchTags[i]))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Variant of EventHolderModified that receives the modified tags already as a set, so lookups
    /// use that set's own comparer instead of PropertyTag.EqualityComparer.Instance.
    /// </summary>
    public class EventHolderModified2 : EventHolderBase
    {

        public EventHolderModified2(OID objectID, OID objectCategoryID, HashSet<TPropertyTag> modifiedTags, _Event serverEvent, OID userID, OID actingUserID)
            : base(objectID, objectCategoryID, serverEvent)
        {
            ModifiedTags = modifiedTags;
            UserID = userID;
            ActingUserID = actingUserID;
        }

        public HashSet<TPropertyTag> ModifiedTags
        {
            get;
            protected set;
        }



        public OID UserID
        {
            get;
            protected set;
        }

        public OID ActingUserID
        {
            get;
            protected set;
        }
        /// <summary>
        /// List counterpart of EventHolderBase.GetObjectsIDs; result index i matches
        /// eventHolders[i].
        /// </summary>
        public static OID[] GetObjectsIDs(IList<EventHolderModified2> eventHolders)
        {
            var result = new OID[eventHolders.Count];
            for (int i = 0; i < eventHolders.Count; i++)
            {
                result[i] = eventHolders[i].ObjectID;
            }
            return result;
        }
        /// <summary>
        /// Returns true on the first search tag found in ModifiedTags and false when there are no
        /// search tags; ModifiedTags must be non-null whenever searchTags is non-empty.
        /// </summary>
        public bool IsOneOfTagsModified(params TPropertyTag[] searchTags)
        {
            foreach (var tag in searchTags)
            {
                if (ModifiedTags.Contains(tag))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
