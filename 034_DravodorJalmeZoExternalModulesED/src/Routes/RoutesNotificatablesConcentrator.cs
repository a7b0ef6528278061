/*
 * Fans route manager events out to any number of registered subscribers. On construction it looks
 * up IRouteManager2 through the session's external modules manager and subscribes itself for every
 * event type; each callback it then receives is forwarded to the subscribers added through Advise.
 * Subscribers, the cached route manager and the session are guarded by one lock on the instance,
 * and dispatch runs over a snapshot taken under that lock. Dispose unsubscribes from the route
 * manager before dropping the subscribers, the cached manager and the session.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes
{
    /// <summary>
    /// Acts both as the single listener registered with the route manager and as the registry
    /// callers subscribe to, so the route manager sees one listener however many subscribers exist.
    /// </summary>
    public class RoutesNotificatablesConcentrator
        : DisposableMarshalByRefObject,
          IRouteManagerEventsNotificatable2,
          IRoutesNotificatablesConcentrator
    {
        #region constructor

        /// <summary>
        /// The session must be non-null: subscribing at once reaches _Session.Session through the
        /// RouteManager getter, so the instance is already listening when construction returns.
        /// </summary>
        public RoutesNotificatablesConcentrator(SessionHolder session)
        {
            _Session = session;
            _Advise();
        }

        #endregion

        #region auxiliary properties

        public void Advise(IRouteManagerEventsNotificatable notificatable)
        {
            lock (this)
            {
                // The dictionary serves as a set with null values; assigning through the indexer
                // instead of Add means registering the same subscriber twice keeps one entry, so
                // it is notified once per event.
                _Advisers[notificatable] = null;
            }
        }

        public void Unadvise(IRouteManagerEventsNotificatable notificatable)
        {
            lock (this)
            {
                // After Dispose has set _Advisers to null, unregistering does nothing instead of
                // throwing.
                if (_Advisers != null)
                    _Advisers.Remove(notificatable);
            }
        }

        private void _Advise()
        {
            // RouteManagerEventType.All requests every event kind, matching the full set of
            // handlers this class forwards.
            RouteManager.Advise(this, RouteManagerEventType.All);
        }

        private void _Unadvise()
        {
            RouteManager.Unadvise(this);
        }

        public IRouteManager2 RouteManager
        {
            get
            {
                // The external module lookup runs outside the lock; if two threads race on first
                // use, only the first result stored is kept and the other lookup's result is
                // discarded.
                if (_RouteManager == null)
                {
                    IRouteManager2 routeManager = (IRouteManager2) _Session.Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof (IRouteManager2).FullName);

                    lock (this)
                    {
                        if (_RouteManager == null)
                            _RouteManager = routeManager;
                    }
                }

                lock (this)
                {
                    return _RouteManager;
                }
            }
        }

        #endregion

        #region auxiliary subroutines

        private delegate void SubscriberInvoker(IRouteManagerEventsNotificatable notificatable);

        /// <summary>
        /// Copies the subscriber keys under the lock and invokes the action outside it, so a
        /// subscriber may call Advise or Unadvise from its own callback without altering the
        /// collection being walked; such changes take effect from the next event. An exception
        /// thrown by one subscriber propagates, and the subscribers after it in the snapshot are
        /// not called.
        /// </summary>
        private void _IterateSubscribers(SubscriberInvoker action)
        {
            IRouteManagerEventsNotificatable[] notificatableArray = null;
            lock (this)
            {
                notificatableArray = Sets.GetKeyArray(_Advisers);
            }

            // Covers a null key array as well as an empty one.
            if (notificatableArray == null || notificatableArray.Length == 0)
                return;

            for (int i = 0; i < notificatableArray.Length; i++)
                action(notificatableArray[i]);
        }

        #endregion

        private SessionHolder _Session;

        /// <summary>
        /// Filled lazily by the RouteManager getter and cleared during disposal.
        /// </summary>
        private IRouteManager2 _RouteManager;

        /// <summary>
        /// Only the keys matter; Dispose replaces the whole dictionary with null.
        /// </summary>
        private Dictionary<IRouteManagerEventsNotificatable, object> _Advisers
            = new Dictionary<IRouteManagerEventsNotificatable, object>();

        #region implementation of IRouteManagerEventsNotificatable

        /// <summary>
        /// Each route and point handler forwards its arguments unchanged to every subscriber in the
        /// current snapshot.
        /// </summary>
        public void OnAfterRouteCreated(IRouteContext evContext)
        {
            _IterateSubscribers(
                notificatable =>
                    {
                        notificatable.OnAfterRouteCreated(evContext);
                    });
        }

        public void OnAfterRouteStarted(IRouteContext evContext)
        {
            _IterateSubscribers(
                notificatable =>
                    {
                        notificatable.OnAfterRouteStarted(evContext);
                    });
        }

        public void OnAfterRouteFinished(IRouteContext evContext)
        {
            _IterateSubscribers(
                notificatable =>
                    {
                        notificatable.OnAfterRouteFinished(evContext);
                    });
        }

        /// <summary>
        /// The same pointsOIDs array instance is handed to each subscriber in turn.
        /// </summary>
        public void OnAfterPointsAdded(IRouteContext evContext, params DS.OID[] pointsOIDs)
        {
            _IterateSubscribers(
                notificatable =>
                    {
                        notificatable.OnAfterPointsAdded(evContext, pointsOIDs);
                    });
        }

        public void OnBeforePointsDeleted(IRouteContext evContext, params DS.OID[] pointsOIDs)
        {
            _IterateSubscribers(
                notificatable =>
                    {
                        notificatable.OnBeforePointsDeleted(evContext, pointsOIDs);
                    });
        }

        public void OnBeforePointsStarted(IRouteContext evContext, params DS.OID[] pointsOIDs)
        {
            _IterateSubscribers(
                notificatable =>
                    {
                        notificatable.OnBeforePointsStarted(evContext, pointsOIDs);
                    });
        }

        public void OnBeforePointsFinished(IRouteContext evContext, params DS.OID[] pointsOIDs)
        {
            _IterateSubscribers(
                notificatable =>
                    {
                        notificatable.OnBeforePointsFinished(evContext, pointsOIDs);
                    });
        }

        public void OnAfterPointsStarted(IRouteContext evContext, params DS.OID[] pointsOIDs)
        {
            _IterateSubscribers(
                notificatable =>
                    {
                        notificatable.OnAfterPointsStarted(evContext, pointsOIDs);
                    });
        }

        public void OnAfterPointsFinished(IRouteContext evContext, params DS.OID[] pointsOIDs)
        {
            _IterateSubscribers(
                notificatable =>
                    {
                        notificatable.OnAfterPointsFinished(evContext, pointsOIDs);
                    });
        }

        #endregion

        #region interface IRoutesNotificatablesConcentrator

        public SessionHolder Session
        {
            get
            {
                // Read under the instance lock because Dispose clears _Session under the same
                // lock.
                lock (this)
                {
                    return _Session;
                }
            }
        }

        #endregion

        #region non-public members

        #region IDisposable implementation

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                SessionHolder session = null;
                lock (this)
                {
                    session = _Session;
                }

                // _Session is set to null only at the end of this method, so a null value here
                // marks an earlier disposal and the route manager is not asked again to drop this
                // listener.
                if (session != null)
                    this._Unadvise();

                lock (this)
                {
                    // Dropping the subscriber set makes later Unadvise calls no-ops.
                    _Advisers = null;
                }

                lock (this)
                {
                    // This must come after _Unadvise, which reaches the route manager through the
                    // RouteManager getter; with the cache cleared first, that getter would look up
                    // a fresh instance through _Session.
                    Disposable.TryDisposeAndClear(ref _RouteManager);

                    _Session = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #region Реализация IRouteManagerEventsNotificatable2

        public void OnBeforeTemplateCreate(TemplateCreateEventArgs templateCreateArgs)
        {
            _IterateSubscribers(
                notificatable =>
                {
                    // Template events exist only on IRouteManagerEventsNotificatable2, so
                    // subscribers that implement just the base interface are skipped without
                    // error.
                    var notificatableN2 = notificatable as IRouteManagerEventsNotificatable2;
                    if (notificatableN2 == null)
                        return;
                    notificatableN2.OnBeforeTemplateCreate(templateCreateArgs);
                });

        }

        public void OnAfterTemplateCreate(TemplateCreateEventArgs templateCreateArgs)
        {
            _IterateSubscribers(
                notificatable =>
                {
                    // Same filtering as OnBeforeTemplateCreate: only subscribers implementing
                    // IRouteManagerEventsNotificatable2 receive this event.
                    var notificatableN2 = notificatable as IRouteManagerEventsNotificatable2;
                    if (notificatableN2 == null)
                        return;
                    notificatableN2.OnAfterTemplateCreate(templateCreateArgs);
                });
        }

        #endregion
    }
}
