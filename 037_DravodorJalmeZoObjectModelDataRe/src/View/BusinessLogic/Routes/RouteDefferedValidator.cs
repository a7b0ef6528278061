namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    using System;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Cache;
    using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
    using DS;

    /// <summary>
    /// Validates a point created by the point creation helper once the point is saved to the
    /// server: the point is checked against the route's document (IRouteManager.ValidatePoints),
    /// the cached route is reset and the helper's site is told about the new point
    /// (OnRouteObjectPointCreated).
    /// </summary>
    public class RouteDefferedValidator : IDisposable
    {
        private readonly ICacheManager _CacheManager;
        private readonly ObjRefControl<IRouteManager> _RouteManager;
        private IObjectHolder _PointHolder;

        public RouteDefferedValidator(ICacheManager cacheManager, ObjRefControl<IRouteManager> routeManager)
        {
            _CacheManager = cacheManager;
            _RouteManager = routeManager;
        }

        /// <summary>
        /// The route the points belong to.
        /// </summary>
        public IObjectHolder RouteObject { get; set; }

        /// <summary>
        /// The document the route belongs to.
        /// </summary>
        public IObjectHolder DocumentObject { get; set; }

        /// <summary>
        /// Told about each point once it is saved.
        /// </summary>
        public IRoutePointCreationHelperSite RoutePointCreationHelperSite { get; set; }

        /// <summary>
        /// Watches the new point: after its first successful save to the server it is validated.
        /// </summary>
        public void Attach(IObjectHolder pointHolder)
        {
            _Detach();
            _PointHolder = pointHolder;
            if (_PointHolder == null)
                return;
            _PointHolder.AfterSave += _PointHolder_AfterSave;
            _PointHolder.Disposing += _PointHolder_Disposing;
        }

        private void _PointHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (!e.Succeeded || !e.SavingToServer)
                return;
            IObjectHolder point = _PointHolder;
            _Detach();

            IRouteManager routeManager = _RouteManager == null ? null : _RouteManager.Obj;
            if (routeManager != null && RouteObject != null && DocumentObject != null)
            {
                routeManager.ValidatePoints(RouteObject.Id, DocumentObject.Id, point.Id);
                if (_CacheManager != null)
                    _CacheManager.ResetProperties(RouteObject.Id, new TPropertyTag[0]);
            }

            if (RoutePointCreationHelperSite != null && RouteObject != null)
                RoutePointCreationHelperSite.OnRouteObjectPointCreated(RouteObject, point);
        }

        private void _PointHolder_Disposing(object sender, EventArgs e)
        {
            _Detach();
        }

        private void _Detach()
        {
            if (_PointHolder == null)
                return;
            _PointHolder.AfterSave -= _PointHolder_AfterSave;
            _PointHolder.Disposing -= _PointHolder_Disposing;
            _PointHolder = null;
        }

        public void Dispose()
        {
            _Detach();
        }
    }
}
