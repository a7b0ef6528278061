/*
 * Loads the route data of one document for display. The constructor only stores the session and
 * document OID. Initialize builds a names helper and a route-manager holder, opens the document
 * and fills a BaseRouteDataHolder from them. Everything else reads that holder: Routes, OldRoutes
 * and Values, and LoalOldRoutes, which loads extra old routes. Dispose releases the opened
 * document and the route-manager holder.
 */
using System;
using System.Collections.Generic;

using DS;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;

using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace JalmeZo.Web.Routes.Models.Route
{
    public class RouteInfoLoader : IDisposable
    {
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly OID _DocumentOID;

        /// <summary>
        /// Null until Initialize opens the document with OpenObject; Dispose passes it by ref to
        /// TryDisposeAndClear.
        /// </summary>
        private IObjectHolder _Document;
        /// <summary>
        /// Found through the session by the interface's full type name under "Business logic"; its
        /// Interface is handed to the data holder during Initialize.
        /// </summary>
        private InterfaceHolder<Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager> _RouteManager;
        /// <summary>
        /// Stays null until Initialize has run; the properties below test for this, but
        /// LoalOldRoutes does not.
        /// </summary>
        private BaseRouteDataHolder _BaseRouteDataHolder;
        private INames _Names;

        public RouteInfoLoader(
            IJalmeZoSession jalmeZoSession,
            OID documentOID)
        {
            _JalmeZoSession = jalmeZoSession;
            _DocumentOID = documentOID;
        }

        public IObjectHolder Document
        {
            get
            {
                return _Document;
            }
        }

        /// <summary>
        /// Order matters: _Names and _RouteManager must exist before Load, which receives both, and
        /// the document must be open before it is passed to Load.
        /// </summary>
        public void Initialize()
        {
            _Names = new Names(_JalmeZoSession);
            _RouteManager = new InterfaceHolder<Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager>(_JalmeZoSession, "Business logic", typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager).FullName);

            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteFilter routeFilter = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteFilter.None;

            // IsUserInGroups is asked about a single group, so [0] reads the answer for that
            // group; administrators are checked first and the view-all-routes group only for other
            // users.
            if (_JalmeZoSession.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
                routeFilter = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteFilter.None;
            else
                routeFilter = _JalmeZoSession.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupRouteViewAllRoutesOID })[0] ? Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteFilter.None : Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteFilter.None; // OswaHiddenRoute | Deleted | RemovedWithoutAllPointsDelivered: filters of another version; this version's RouteFilter (015) and the route loader (134) have none of them

            // If opening fails, _RouteManager is already assigned, and Dispose will still release
            // it.
            _Document = _JalmeZoSession.OpenObject(_DocumentOID);

            _BaseRouteDataHolder = new BaseRouteDataHolder();
            _BaseRouteDataHolder.Load(_Document, _RouteManager.Interface, routeFilter, _Names);
        }

        /// <summary>
        /// Initialize must run first, because _BaseRouteDataHolder is used without a null check
        /// here.
        /// </summary>
        public void LoalOldRoutes(int showHiddenRoutesCount)
        {
            _BaseRouteDataHolder.LoadOldRoutes(showHiddenRoutesCount);
        }

        /// <summary>
        /// Flattens routes and points into one array, each route followed by its own points; routes
        /// A (points p1, p2) and B (no points) give [A, p1, p2, B]. Before Initialize it is empty.
        /// </summary>
        public object[] Values
        {
            get
            {
                List<object> values = new List<object>();
                if (_BaseRouteDataHolder != null)
                {
                    foreach (BaseRouteInfoHolder baseRouteInfoHolder in _BaseRouteDataHolder.Routes)
                    {
                        values.Add(baseRouteInfoHolder);
                        foreach (BaseRoutePointInfoHolder point in baseRouteInfoHolder.Points)
                            values.Add(point);
                    }
                }
                return values.ToArray();
            }
        }

        /// <summary>
        /// Before Initialize this returns an empty array, while OldRoutes returns null, so callers
        /// handle the two differently.
        /// </summary>
        public BaseRouteInfoHolder[] Routes
        {
            get
            {
                if (_BaseRouteDataHolder == null)
                    return new BaseRouteInfoHolder[0];
                return _BaseRouteDataHolder.Routes;
            }
        }

        public Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Route[] OldRoutes
        {
            get
            {
                if (_BaseRouteDataHolder == null)
                    return null;
                return _BaseRouteDataHolder.OldRoutes;
            }
        }

        /// <summary>
        /// Only the document and route manager are released; _Names and _BaseRouteDataHolder are
        /// left as they are.
        /// </summary>
        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _Document);
            Disposable.TryDisposeAndClear(ref _RouteManager);
        }
    }
}
