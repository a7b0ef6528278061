/*
 * Wraps a route manager obtained from a session's external module manager and forwards each route
 * operation to it. When a call fails with CORBA OBJECT_NOT_EXIST, it fetches the manager again and
 * retries. Every forwarded call goes through _Proc, which checks the disposed flag and runs the
 * call under one lock, so calls are serialized and throw ObjectDisposedException after Dispose.
 * _ReloadManager swaps _Manager in place, so later calls use the new reference. Members of the
 * later manager interfaces cast _Manager inside the delegate, so each retry casts the freshly
 * loaded object.
 */
using System;
using System.CodeDom.Compiler;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes
{
    public sealed class RouteManagerReactivator :
        IRouteManager3, IRouteManager4,
        IDisposable
    {
        /// <summary>
        /// Both arguments are required. The session is kept so that a manager whose remote object
        /// is gone can be replaced later.
        /// </summary>
        public RouteManagerReactivator(IJalmeZoSession session, IRouteManager manager)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            if (manager == null)
                throw new ArgumentNullException("manager");

            _Session = session;
            _Manager = manager;
        }

        /// <summary>
        /// Asks the session for the business logic module's route manager by interface name and
        /// stores it in place of the current one. Taking the lock keeps the swap from overlapping a
        /// running call, and the method throws if Dispose already ran.
        /// </summary>
        private void _ReloadManager()
        {
            lock (this._LockRoot)
            {
                if (this._Disposed)
                    throw new ObjectDisposedException("RouteManagerReactivator");

                this._Manager = (IRouteManager)this._Session.ExternalModuleManager.GetExternalModuleInterface(
                    "Business logic", typeof(IRouteManager).FullName);
            }
        }

        /// <summary>
        /// Retry loop: the action runs under the lock. Only OBJECT_NOT_EXIST is caught, and any
        /// other exception leaves at once without a reload.
        /// </summary>
        private void _Proc(Action action)
        {
            int attempts = 0;
            for(bool repeat;;)
            {
                repeat = false;
                try
                {
                    lock (this._LockRoot)
                    {
                        if (this._Disposed)
                            throw new ObjectDisposedException("RouteManagerReactivator");

                        action();
                    }
                }
                catch (omg.org.CORBA.OBJECT_NOT_EXIST)
                {
                    // With attempts starting at 0, failures at 0, 1 and 2 each reload and retry,
                    // and the fourth failure (attempts 3) is rethrown. The action therefore runs
                    // at most four times, with at most three reloads.
                    if (attempts > 2)
                        throw;
                    attempts++;
                    repeat = true;
                    // The catch lies outside the lock block, so the lock is released before the
                    // reload takes it again. If Dispose runs in between, the reload throws
                    // ObjectDisposedException instead of retrying.
                    this._ReloadManager();
                }
                if (!repeat) break;
            }
        }

        /// <summary>
        /// The closure stores the result of the attempt that succeeds. If every attempt throws, the
        /// exception propagates and the default value is never returned.
        /// </summary>
        private T _Proc<T>(Func<T> func)
        {
            T result = default(T);
            this._Proc(() => { result = func(); });
            return result;
        }

        #region IRouteManager Members

        /// <summary>
        /// The IRouteManager members below pass their arguments unchanged through _Proc and return
        /// whatever the current manager returns.
        /// </summary>
        public void AddRoutesPointsToExistingRoutes(
            DS.OID routeOID,
            DS.OID[] previousPointsOIDs,
            DS.OID[] nextPointsOIDs,
            DS.OID pointOID)
        {
            _Proc(() => this._Manager.AddRoutesPointsToExistingRoutes(routeOID, previousPointsOIDs, nextPointsOIDs, pointOID));
        }

        public void ArrangerRoute(PointNode[] routeStructure)
        {
            _Proc(() => this._Manager.ArrangerRoute(routeStructure));
        }

        public bool CanSendForRegistartion(DS.OID documentOID)
        {
            return _Proc(() => this._Manager.CanSendForRegistartion(documentOID));
        }

        public DS.OID[] CreatePointsCopiesToExecutors(DS.OID routeOID, DS.OID pointOID, params DS.OID[] executorsOIDs)
        {
            return _Proc(() => this._Manager.CreatePointsCopiesToExecutors(routeOID, pointOID, executorsOIDs));
        }

        public void CreateRoute(DS.OID documentOID, Route route)
        {
            _Proc(() => this._Manager.CreateRoute(documentOID, route));
        }

        public DS.OID CreateRoute(DS.OID documentOID, DS.OID routeTemplateOID, bool startRoute)
        {
            return _Proc(() => this._Manager.CreateRoute(documentOID, routeTemplateOID, startRoute));
        }

        public void CreateRoutes(DS.OID[] documentsOIDs, Route[] routes)
        {
            _Proc(() => this._Manager.CreateRoutes(documentsOIDs, routes));
        }

        public void CreateRoutes(DS.OID[] documentsOIDs, DS.OID[] routeTemplatesOIDs)
        {
            _Proc(() => this._Manager.CreateRoutes(documentsOIDs, routeTemplatesOIDs));
        }

        public DS.OID[] CreateRoutes(DS.OID[] documentsOIDs, DS.OID[] routeTemplatesOIDs, bool[] startRoutes)
        {
            return _Proc(() => this._Manager.CreateRoutes(documentsOIDs, routeTemplatesOIDs, startRoutes));
        }

        public DS.OID[][] CreateRoutes(DS.OID[] documentsOIDs, DS.OID[][] routeTemplatesOIDs, bool startRoutes)
        {
            return _Proc(() => this._Manager.CreateRoutes(documentsOIDs, routeTemplatesOIDs, startRoutes));
        }

        public void DeletePoints(DS.OID routeOID, params DS.OID[] pointsOIDs)
        {
            _Proc(() => this._Manager.DeletePoints(routeOID, pointsOIDs));
        }

        public PointNode[] GetArrangerRouteStructure(DS.OID routeOID, bool fullStructure)
        {
            return _Proc(() => this._Manager.GetArrangerRouteStructure(routeOID, fullStructure));
        }

        public Route[] GetDocumentRoutes(
            DS.OID documentOID,
            RouteFields routeFields,
            RoutePointFields routePointFields,
            RouteFilter routeFilter)
        {
            return _Proc(() => this._Manager.GetDocumentRoutes(documentOID, routeFields, routePointFields, routeFilter));
        }

        public Route[][] GetDocumentsRoutes(
            DS.OID[] documentOIDs,
            RouteFields routeFields,
            RoutePointFields routePointFields,
            RouteFilter routeFilter)
        {
            return _Proc(() => this._Manager.GetDocumentsRoutes(documentOIDs, routeFields, routePointFields, routeFilter));
        }

        public DS.OID[] GetNextRoutePoints(DS.OID routeOID, DS.OID fromPointOID, RouteFilter routeFilter)
        {
            return _Proc(() => this._Manager.GetNextRoutePoints(routeOID, fromPointOID, routeFilter));
        }

        public DS.OID[] GetPreviousRoutePoints(DS.OID routeOID, DS.OID fromPointOID, RouteFilter routeFilter)
        {
            return _Proc(() => this._Manager.GetPreviousRoutePoints(routeOID, fromPointOID, routeFilter));
        }

        public Route[] GetRoutesInfo(DS.OID[] routeOIDs, RouteFields routeFields, RoutePointFields routePointFields, RouteFilter routeFilter)
        {
            return _Proc(() => this._Manager.GetRoutesInfo(routeOIDs, routeFields, routePointFields, routeFilter));
        }

        public Route[] GetRoutesStructure(params DS.OID[] routeOIDs)
        {
            return _Proc(() => this._Manager.GetRoutesStructure(routeOIDs));
        }

        public void RemoveRouteFormDocument(DS.OID documentOID, DS.OID routeOID)
        {
            _Proc(() => this._Manager.RemoveRouteFormDocument(documentOID, routeOID));
        }

        public void SetPointFinished(DS.OID routeOID, params DS.OID[] pointOIDs)
        {
            _Proc(() => this._Manager.SetPointFinished(routeOID, pointOIDs));
        }

        public void StartRoutes(params DS.OID[] routesOIDs)
        {
            _Proc(() => this._Manager.StartRoutes(routesOIDs));
        }

        public void StopRoutes(params DS.OID[] routeOIDs)
        {
            _Proc(() => this._Manager.StopRoutes(routeOIDs));
        }

        public void ValidatePoints(DS.OID routeOID, DS.OID documentOID, params DS.OID[] routePointOIDs)
        {
            _Proc(() => this._Manager.ValidatePoints(routeOID, documentOID, routePointOIDs));
        }

        public void ValidateRoute(DS.OID routeOID, DS.OID documentOID)
        {
            _Proc(() => this._Manager.ValidateRoute(routeOID, documentOID));
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the first call disposes the manager and drops the session. Any exception from the
        /// disposal is swallowed, including a failed cast when the manager is not IDisposable, so
        /// the session is still dropped. _Manager is not cleared, but _Proc refuses every call once
        /// _Disposed is set.
        /// </summary>
        public void Dispose()
        {
            lock(this._LockRoot)
            {
                if (!this._Disposed)
                {
                    this._Disposed = true;

                    try
                    {
                        ((IDisposable)this._Manager).Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    this._Session = null;
                }
            }
        }

        #endregion

        #region IRouteManager2 Members

        /// <summary>
        /// Advise is forwarded to whichever manager is current, and _ReloadManager does not repeat
        /// earlier Advise calls on a replacement manager.
        /// </summary>
        public void Advise(IRouteManagerEventsNotificatable notificatable, RouteManagerEventType evTypesToReceive)
        {
            _Proc(() => ((IRouteManager2)this._Manager).Advise(notificatable, evTypesToReceive));
        }

        public void Unadvise(IRouteManagerEventsNotificatable notificatable)
        {
            _Proc(() => ((IRouteManager2)this._Manager).Unadvise(notificatable));
        }

        #endregion

        #region IRouteManager3 Members

        public void AddRoutesToExistingRoutes(DS.OID[] previousRoutesOIDs, DS.OID[] nextRoutesOIDs, params DS.OID[] routeOIDs)
        {
            _Proc(() => ((IRouteManager3)this._Manager).AddRoutesToExistingRoutes(previousRoutesOIDs, nextRoutesOIDs, routeOIDs));
        }

        public DS.OID CreateTemplateFromExistingRoute(DS.OID parentObjectOID, DS.TPropertyTag conatinerTag, DS.OID existingRouteOID)
        {
            // If the current manager does not implement IRouteManager3, the cast throws
            // InvalidCastException, which _Proc does not catch, so no reload or retry happens.
            return _Proc(() => { var m = (IRouteManager3)this._Manager; return m.CreateTemplateFromExistingRoute(parentObjectOID, conatinerTag, existingRouteOID); });
        }

        public void RemovePoints(params DS.OID[] pointsOIDs)
        {
            _Proc(() => ((IRouteManager3)this._Manager).RemovePoints(pointsOIDs));
        }

        public DS.OID GetUserRouteTemplatesFolder()
        {
            return _Proc(() => { var m = (IRouteManager3)this._Manager; return m.GetUserRouteTemplatesFolder(); });
        }

        #endregion

        #region IRouteManager4 Members

        public DS.OID[] CheckAccessRights(DS.OID document, DS.OID[] users)
        {
            return _Proc(() => { var m = (IRouteManager4)this._Manager; return m.CheckAccessRights(document, users); });
        }

        #endregion

        /// <summary>
        /// Set once by Dispose and checked under _LockRoot by every forwarded call and by every
        /// reload.
        /// </summary>
        private bool _Disposed;
        private IJalmeZoSession _Session;
        private IRouteManager _Manager;
        /// <summary>
        /// Guards _Manager, _Disposed and each forwarded call, so only one call reaches the manager
        /// at a time.
        /// </summary>
        private object _LockRoot = new object();
    }
}
