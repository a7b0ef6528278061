namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    using System;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Cache;
    using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
    using DS;
    using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;

    /// <summary>
    /// Work on a route point that has to wait until the point is saved to the server (one saver per
    /// point holder, shared by the forms of the point). After each successful save it, in order:
    /// links a point that was new to its previous and next points
    /// (IRouteManager.AddRoutesPointsToExistingRoutes), closes the point when <see cref="ClosePoint"/>
    /// is set (SetPointFinished), validates the point when <see cref="ValidateRoute"/> is set
    /// (ValidatePoints against the route's linked document) and starts the route when
    /// <see cref="StartRoute"/> is set (StartRoutes, then <see cref="RouteStarted"/>). The flags are
    /// cleared once done; <see cref="Saved"/> follows each save.
    /// </summary>
    public class RoutePointDefferedSaver : IRoutePointDefferedSaver, IDisposable
    {
        private readonly ICacheManager _CacheManager;
        private readonly ObjRefControl<IRouteManager> _RouteManager;
        private readonly OID _RouteOID;
        private IObjectHolder _PointHolder;
        private IObjectHolder _RouteObject;
        private bool _PointWasNew;

        public RoutePointDefferedSaver(ICacheManager cacheManager, ObjRefControl<IRouteManager> routeManager, OID routeOID, IObjectHolder pointHolder)
        {
            _CacheManager = cacheManager;
            _RouteManager = routeManager;
            // Own reference, so the manager outlives the control that handed it over.
            if (_RouteManager != null)
                _RouteManager.AddRef();
            _RouteOID = routeOID;
            _PointHolder = pointHolder;
            if (_PointHolder != null)
            {
                _PointHolder.BeforeSave += _PointHolder_BeforeSave;
                _PointHolder.AfterSave += _PointHolder_AfterSave;
                _PointHolder.Disposing += _PointHolder_Disposing;
            }
        }

        public event EventHandler RouteStarted;
        public event EventHandler Saved;
        public event EventHandler Disposed;

        public OID[] PrevPoints { get; set; }
        public OID[] NextPoints { get; set; }

        public IObjectHolder RouteObject
        {
            set { _RouteObject = value; }
        }

        public OID RouteOID
        {
            get { return _RouteObject != null ? _RouteObject.Id : _RouteOID; }
        }

        public bool StartRoute { get; set; }
        public bool ValidateRoute { get; set; }
        public bool ClosePoint { get; set; }

        /// <summary>
        /// Tells the listeners that the route was started (also used when the route is started
        /// directly, without a pending save).
        /// </summary>
        public void FireRouteStarted()
        {
            EventHandler handler = RouteStarted;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void _PointHolder_BeforeSave(object sender, BeforeSaveObjectHolderEventArgs e)
        {
            if (e.SavingToServer)
                _PointWasNew = _PointHolder.IsNew;
        }

        private void _PointHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (!e.Succeeded || !e.SavingToServer || _PointHolder == null)
                return;

            IRouteManager routeManager = _RouteManager == null ? null : _RouteManager.Obj;
            OID routeOID = RouteOID;
            OID pointOID = _PointHolder.Id;
            if (routeManager != null)
            {
                if (_PointWasNew && (_HasItems(PrevPoints) || _HasItems(NextPoints)))
                    routeManager.AddRoutesPointsToExistingRoutes(routeOID, PrevPoints ?? new OID[0], NextPoints ?? new OID[0], pointOID);
                _PointWasNew = false;

                if (ClosePoint)
                {
                    ClosePoint = false;
                    routeManager.SetPointFinished(routeOID, pointOID);
                }

                if (ValidateRoute)
                {
                    ValidateRoute = false;
                    routeManager.ValidatePoints(routeOID, _LinkedDocument(), pointOID);
                }

                if (StartRoute)
                {
                    StartRoute = false;
                    routeManager.StartRoutes(routeOID);
                    _ResetCache(routeOID, pointOID);
                    FireRouteStarted();
                }
                else
                {
                    _ResetCache(routeOID, pointOID);
                }
            }

            EventHandler handler = Saved;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private OID _LinkedDocument()
        {
            if (_RouteObject != null)
            {
                IObjectPropertyHolder linkedDocument = _RouteObject[Route.Attributes.LinkedDocument.Tag];
                if (linkedDocument != null && linkedDocument.Exists)
                    return linkedDocument.OID;
            }
            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        }

        private void _ResetCache(OID routeOID, OID pointOID)
        {
            if (_CacheManager == null)
                return;
            _CacheManager.ResetProperties(routeOID, new TPropertyTag[0]);
            _CacheManager.ResetProperties(pointOID, new TPropertyTag[0]);
        }

        private static bool _HasItems(OID[] oids)
        {
            return oids != null && oids.Length != 0;
        }

        private void _PointHolder_Disposing(object sender, EventArgs e)
        {
            Dispose();
        }

        public void Dispose()
        {
            if (_PointHolder == null)
                return;
            _PointHolder.BeforeSave -= _PointHolder_BeforeSave;
            _PointHolder.AfterSave -= _PointHolder_AfterSave;
            _PointHolder.Disposing -= _PointHolder_Disposing;
            _PointHolder = null;
            if (_RouteManager != null)
                _RouteManager.Release();
            EventHandler handler = Disposed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
