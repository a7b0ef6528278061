namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    using System;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ObjectModel.Data.Cache;
    using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
    using DS;

    /// <summary>
    /// Closes a route point once its pending changes are saved: when <see cref="ParentDefferedSaver"/>
    /// is set (the point's deferred saver), the point is marked finished
    /// (IRouteManager.SetPointFinished) after that saver's next save, and <see cref="Saved"/> is raised.
    /// </summary>
    public class RoutePointDefferedCloser : IRoutePointDefferedCloser, IDisposable
    {
        private readonly ICacheManager _CacheManager;
        private ObjRefControl<IRouteManager> _RouteManager;
        private readonly OID _RouteOID;
        private readonly OID _PointOID;
        private IRoutePointDefferedSaver _ParentDefferedSaver;

        public RoutePointDefferedCloser(ICacheManager cacheManager, ObjRefControl<IRouteManager> routeManager, OID routeOID, OID pointOID)
        {
            _CacheManager = cacheManager;
            _RouteManager = routeManager;
            // Own reference, so the manager outlives the control that handed it over.
            if (_RouteManager != null)
                _RouteManager.AddRef();
            _RouteOID = routeOID;
            _PointOID = pointOID;
        }

        public event EventHandler Saved;

        public IRoutePointDefferedSaver ParentDefferedSaver
        {
            get { return _ParentDefferedSaver; }
            set
            {
                if (_ParentDefferedSaver != null)
                    _ParentDefferedSaver.Saved -= _ParentDefferedSaver_Saved;
                _ParentDefferedSaver = value;
                if (_ParentDefferedSaver != null)
                    _ParentDefferedSaver.Saved += _ParentDefferedSaver_Saved;
            }
        }

        private void _ParentDefferedSaver_Saved(object sender, EventArgs e)
        {
            // Closing happens once per request: the closer lets go of the saver first.
            ParentDefferedSaver = null;

            IRouteManager routeManager = _RouteManager == null ? null : _RouteManager.Obj;
            if (routeManager != null)
            {
                routeManager.SetPointFinished(_RouteOID, _PointOID);
                if (_CacheManager != null)
                {
                    _CacheManager.ResetProperties(_RouteOID, new TPropertyTag[0]);
                    _CacheManager.ResetProperties(_PointOID, new TPropertyTag[0]);
                }
            }

            EventHandler handler = Saved;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            ParentDefferedSaver = null;
            if (_RouteManager != null)
            {
                _RouteManager.Release();
                _RouteManager = null;
            }
        }
    }
}
