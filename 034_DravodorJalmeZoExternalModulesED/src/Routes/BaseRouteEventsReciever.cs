/*
 * Receives route manager events and passes each one to an overridable hook. The constructor
 * subscribes this object for the requested event types through the "Business logic" module's route
 * manager interface, and Dispose unsubscribes it through the same interface. Each public
 * notification method calls its protected virtual counterpart inside a try block. It writes any
 * exception to the trace source under the log prefix and rethrows it unless _ThrowExceptionsUp is
 * overridden to return false. Derived classes override only the hooks they need, and the others do
 * nothing.
 */
using System;
using System.Diagnostics;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes
{
    public abstract class BaseRouteEventsReciever : DisposableMarshalByRefObject, IRouteManagerEventsNotificatable2, IRouteManagerEventsNotificatable
    {
        /// <summary>
        /// Session used to reach the route manager. Dispose sets it to null once unsubscription
        /// succeeds, so a second Dispose skips the unsubscribe call.
        /// </summary>
        protected ISession _Session;

        private TraceSource _TraceSource;

        private string _LogPrefix;

        /// <summary>
        /// All arguments are checked before subscribing, so a failed check leaves no subscription
        /// behind.
        /// </summary>
        public BaseRouteEventsReciever(ISession session, RouteManagerEventType routeEventsToRecieve, string logPrefix, TraceSource traceSource)
            
        {
            _Session = session ?? throw new ArgumentNullException("session");
            if (routeEventsToRecieve == RouteManagerEventType.None)
                throw new ArgumentException("RouteManagerEventType.None not supported", "routeEventsToRecieve");
            _LogPrefix = logPrefix ?? throw new ArgumentNullException("logPrefix");
            _TraceSource = traceSource ?? throw new ArgumentNullException("traceSource");

            // The route manager interface is disposed right after Advise, and Dispose later
            // obtains a new one for Unadvise. Notifications can start as soon as Advise returns,
            // which is before any derived constructor body runs, so hook overrides should not
            // depend on fields assigned there.
            using (BusinessLogic.Routes.IRouteManager2 routeManager = ((BusinessLogic.Routes.IRouteManager2)session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(BusinessLogic.Routes.IRouteManager2).FullName)))
                routeManager.Advise((IRouteManagerEventsNotificatable)this, routeEventsToRecieve);
        }

        /// <summary>
        /// Read each time a notification fails. When it is false, the exception is only traced and
        /// the route manager's call returns normally.
        /// </summary>
        protected virtual bool _ThrowExceptionsUp
        {
            get { return true; }
        }

        public override object InitializeLifetimeService()
        {
            // Время жизни ресивера не должно быть ограничено.
            return null;
        }


        protected void _TraceError(string message, params object[] args)
        {
            // The message is formatted first and then prefixed: prefix "Routes", message "point
            // {0}" and argument 7 give "Routes.point 7". Callers pass exception text as an
            // argument to "{0}", so braces inside that text are not parsed as format items.
            _TraceSource.TraceEvent(TraceEventType.Error, 0, _LogPrefix + "." + string.Format(message, args));
        }
        protected void _TraceInfo(string message, params object[] args)
        {
            _TraceSource.TraceEvent(TraceEventType.Information, 0, _LogPrefix + "." + string.Format(message, args));
        }

        /// <summary>
        /// Unsubscription runs only when disposing is true. Every failure is contained: NotStarted
        /// is ignored silently, any other exception is traced, and base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (_Session != null)
                    {
                        using (BusinessLogic.Routes.IRouteManager2 routeManager = ((BusinessLogic.Routes.IRouteManager2)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(BusinessLogic.Routes.IRouteManager2).FullName)))
                            routeManager.Unadvise((IRouteManagerEventsNotificatable)this);
                        // Cleared only after Unadvise returns, so if Unadvise throws the session
                        // is kept and a later Dispose tries again.
                        _Session = null;
                    }
                }
                catch (NotStarted)
                {
                }
                catch (Exception ex)
                {
                    _TraceError("{0}", ex.ToString());
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Default hooks like this one are empty. Overrides receive the same context and point IDs
        /// that the route manager passed to the public method.
        /// </summary>
        protected virtual void _OnAfterPointsAdded(IRouteContext evContext, params OID[] pointsOIDs 
            )
        {
        }
        public void OnAfterPointsAdded(IRouteContext evContext, params OID[] pointsOIDs
            )
        {
            try
            {
                _OnAfterPointsAdded(evContext, pointsOIDs);
            }
            catch (Exception ex)
            {
                _TraceError("OnAfterPointsAdded {0}", ex.ToString());
                // A bare throw rethrows the original exception with its stack trace intact, so the
                // caller sees the hook's own failure rather than a wrapper.
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        protected virtual void _OnAfterPointsFinished(IRouteContext evContext, params OID[] pointsOIDs 
            )
        {
        }
        public void OnAfterPointsFinished(IRouteContext evContext, params OID[] pointsOIDs
            )
        {
            try
            {
                _OnAfterPointsFinished(evContext, pointsOIDs);
            }
            catch (Exception ex)
            {
                _TraceError("_OnAfterPointsFinished {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        protected virtual void _OnAfterPointsStarted(IRouteContext evContext, params OID[] pointsOIDs 
            )
        {
        }
        public void OnAfterPointsStarted(IRouteContext evContext, params OID[] pointsOIDs
            )
        {
            try
            {
                _OnAfterPointsStarted(evContext, pointsOIDs);
            }
            catch (Exception ex)
            {
                _TraceError("_OnAfterPointsStarted {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        protected virtual void _OnAfterRouteCreated(IRouteContext evContext)
        {
        }
        public void OnAfterRouteCreated(IRouteContext evContext)
        {
            try
            {
                _OnAfterRouteCreated(evContext);
            }
            catch (Exception ex)
            {
                _TraceError("_OnAfterRouteCreated {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        protected virtual void _OnAfterRouteFinished(IRouteContext evContext)
        {
        }
        public void OnAfterRouteFinished(IRouteContext evContext)
        {
            try
            {
                _OnAfterRouteFinished(evContext);
            }
            catch (Exception ex)
            {
                _TraceError("_OnAfterRouteFinished {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        protected virtual void _OnAfterRouteStarted(IRouteContext evContext)
        {
        }
        public void OnAfterRouteStarted(IRouteContext evContext)
        {
            try
            {
                _OnAfterRouteStarted(evContext);
            }
            catch (Exception ex)
            {
                _TraceError("_OnAfterRouteStarted {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        /// <summary>
        /// Template hooks take TemplateCreateEventArgs instead of a route context, but they are
        /// wrapped and traced the same way as the route and point hooks.
        /// </summary>
        protected virtual void _OnAfterTemplateCreate(TemplateCreateEventArgs templateCreateArgs)
        {
        }
        public void OnAfterTemplateCreate(TemplateCreateEventArgs templateCreateArgs)
        {
            try
            {
                _OnAfterTemplateCreate(templateCreateArgs);
            }
            catch (Exception ex)
            {
                _TraceError("_OnAfterTemplateCreate {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        protected virtual void _OnBeforePointsDeleted(IRouteContext evContext, params OID[] pointsOIDs 
            )
        {
        }
        public void OnBeforePointsDeleted(IRouteContext evContext, params OID[] pointsOIDs
            )
        {
            try
            {
                _OnBeforePointsDeleted(evContext, pointsOIDs);
            }
            catch (Exception ex)
            {
                _TraceError("_OnBeforePointsDeleted {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        protected virtual void _OnBeforePointsFinished(IRouteContext evContext, params OID[] pointsOIDs
            )
        {
        }
        public void OnBeforePointsFinished(IRouteContext evContext, params OID[] pointsOIDs)
        {
            try
            {
                _OnBeforePointsFinished(evContext, pointsOIDs);
            }
            catch (Exception ex)
            {
                _TraceError("_OnBeforePointsFinished {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        protected virtual void _OnBeforePointsStarted(IRouteContext evContext, params OID[] pointsOIDs 
            )
        {
        }
        public void OnBeforePointsStarted(IRouteContext evContext, params OID[] pointsOIDs)
        {
            try
            {
                _OnBeforePointsStarted(evContext, pointsOIDs);
            }
            catch (Exception ex)
            {
                _TraceError("_OnBeforePointsStarted {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }

        protected virtual void _OnBeforeTemplateCreate(TemplateCreateEventArgs templateCreateArgs)
        {
        }
        public void OnBeforeTemplateCreate(TemplateCreateEventArgs templateCreateArgs)
        {
            try
            {
                _OnBeforeTemplateCreate(templateCreateArgs);
            }
            catch (Exception ex)
            {
                _TraceError("_OnBeforeTemplateCreate {0}", ex.ToString());
                if (_ThrowExceptionsUp)
                    throw;
            }
        }
    }
}
