/*
 * Loads the routes of one document object from a route manager and turns them into route and point
 * holders, keeping routes past a user-set limit aside as old routes. Load stores the session,
 * manager, filter and names cache, clears earlier state, then runs _LoadColumns and _LoadRoutes.
 * Afterwards LoadOldRoute and both LoadOldRoutes overloads move held-back routes into the shown
 * list. Each loading path first collects the distinct category OIDs of routes and points and
 * fetches them in one CategoriesManager call, then builds holders through _InternalAddRoute,
 * _UpdateRouteInfoHolder and _AddRoutePoints. Point holders are shared through a cache keyed by
 * point OID that lasts until the next Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DSDataExtensions = global::DS.OIDExtensions;
using DS;
using Converters = global::Dravodor.JalmeZo.ApplicationServer.Converters;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Schema = global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
	/// <summary>
	/// Holds the route state for one document between Load and Shutdown; Load must run first,
	/// because every other method reads _Session, _RouteManager or the category manager that Load
	/// sets.
	/// </summary>
	public class BaseRouteDataHolder
    {
        #region Private fields

        /// <summary>
        /// Current session.
        /// </summary>
		protected IJalmeZoSession _Session;
        /// <summary>
        /// Object for which routes are loaded.
        /// </summary>
		protected IObjectHolder _DocumentObject;
        /// <summary>
        /// Provider or names.
        /// </summary>
		protected INames _NamesCache;
        /// <summary>
        /// Route manager.
        /// </summary>
		protected IRouteManager _RouteManager;
        /// <summary>
        /// Filter.
        /// </summary>
        protected RouteFilter _RouteFilter;

        /// <summary>
        /// Route holders that are shown, in the order they were added: first by _LoadRoutes, then
        /// appended by the old-route loaders.
        /// </summary>
        protected List<BaseRouteInfoHolder> _Routes = new List<BaseRouteInfoHolder>();
        /// <summary>
        /// Routes returned by the manager but held back once the started-route limit was reached;
        /// entries leave this list only when LoadOldRoute or LoadOldRoutes turns them into holders.
        /// </summary>
        protected List<Route> _OldRoutes = new List<Route>();
        /// <summary>
        /// Points cache.
        /// </summary>
        private Dictionary<OID, BaseRoutePointInfoHolder> _RoutePointsCache = new Dictionary<OID, BaseRoutePointInfoHolder>(Converters::OID.EqualityComparer.Instance);

        /// <summary>
        /// Flag
        /// </summary>
        protected bool _ExpandActiveWorkflows;

        #endregion


        #region Protected methods

        /// <summary>
        /// Get current time.
        /// </summary>
        protected DateTime _GetCurrentTime()
        {
            // Local clock time; _AddRoutePoints passes it to PointsStateCalculator as the moment
            // against which point states are worked out.
            return DateTime.Now;
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Load.
        /// </summary>
        /// <param name="documentObject">Document.</param>
        /// <param name="routeManager">Routes manager.</param>
        /// <param name="routeFilter">Filter.</param>
        /// <param name="namesCache">Names cache.</param>
        public virtual void Load(IObjectHolder documentObject, IRouteManager routeManager,
            RouteFilter routeFilter, INames namesCache)
        {
            // The document, manager and names cache are required, but the filter may be null and
            // is passed on to GetDocumentRoutes as given.
            _DocumentObject = documentObject ?? throw new ArgumentNullException("documentObject");
            _RouteManager = routeManager ?? throw new ArgumentNullException("routeManager");
            // The document object must also implement ISessionHolder; the cast throws
            // InvalidCastException otherwise, after the first two fields are already set.
            _Session = ((ISessionHolder)documentObject).Session;
            _RouteFilter = routeFilter;
            _NamesCache = namesCache ?? throw new ArgumentNullException("namesCache");

            // The shown list, the old routes and the point cache are all cleared here, so a
            // second Load starts from nothing left by the first.
            _Routes.Clear();
            _OldRoutes.Clear();
            _RoutePointsCache.Clear();

            // Columns are loaded before routes so that a derived _LoadColumns can prepare what its
            // route and point filling steps then use.
            _LoadColumns();
            _LoadRoutes();
        }

        /// <summary>
        /// Shutdown.
        /// </summary>
        public virtual void Shutdown()
        {
            // With _RouteManager null, _FillRouteInfoHolder returns false, so no route holder can
            // be built until Load runs again; old routes and the point cache are left as they are.
            _RouteManager = null;
            _DocumentObject = null;
            _Session = null;

            _Routes.Clear();
        }

        /// <summary>
        /// Routes.
        /// </summary>
        public BaseRouteInfoHolder[] Routes
        {
            // ToArray returns a copy, so callers cannot change the internal list through it.
            get { return _Routes.ToArray(); }
        }

        /// <summary>
        /// Old routes.
        /// </summary>
        public Route[] OldRoutes
        {
            get { return _OldRoutes.ToArray(); }
        }

        #region Loading

        /// <summary>
        /// Empty hook for derived classes; Load calls it before _LoadRoutes.
        /// </summary>
        protected virtual void _LoadColumns()
        {
            
        }

        protected virtual void _LoadRoutes()
        {
            Route[] routes = _RouteManager.GetDocumentRoutes(_DocumentObject.Id,
                RouteFields.All, RoutePointFields.All, _RouteFilter);

            // With no routes, nothing is added and the workflow setting is not read, so
            // _ExpandActiveWorkflows keeps its previous value.
            if (routes == null || routes.Length == 0)
                return;

            _LoadWorkflowSettings();

            // Used as a set first: each category OID is stored with a null value so duplicates
            // collapse, then the values are filled in after one batched fetch.
            Dictionary<OID, ICategoryDescriptionHolder> objectsCategories = new Dictionary<OID, ICategoryDescriptionHolder>(Converters::OID.EqualityComparer.Instance);

            for (int i = 0 ; i < routes.Length ; i++)
            {
                Route route = routes[i];

                // Ref 1101 st
                objectsCategories[route.CategoryOID] = null;
                // Ref 1101 end


                RoutePoint[] points = route.Points;
                if (points != null)
                {
                    for (int j = 0 ; j < points.Length ; j++)
                    {
                        RoutePoint point = points[j];

                        objectsCategories[point.CategoryOID] = null;
                    }
                }
            }

            // The fetched categories are matched back to their OIDs by position, so the manager's
            // array is read in the same order as categoriesOIDs.
            OID[] categoriesOIDs = Sets.GetKeyArray(objectsCategories);
            ICategoryDescriptionHolder[] categories = _Session.CategoriesManager.GetCategories(categoriesOIDs);

            for (int i = 0 ; i < categories.Length ; i++)
            {
                objectsCategories[categoriesOIDs[i]] = categories[i];
            }

            // Counts shown routes that have a begin date; unstarted routes (BeginDate equal to
            // DateTime.MinValue) are shown without counting toward the limit.
            int completedPointCounter = 0;

            for (int i = 0 ; i < routes.Length ; i++)
            {
                // Once the count reaches NumberOfRoutes it stops growing, so every later route
                // goes to _OldRoutes. Example with limit 2 and routes A started, B unstarted, C
                // started, D: A shown (count 1), B shown (count 1), C shown (count 2), D kept as
                // old. With a limit of 0 every route becomes old.
                if (completedPointCounter == _Session.UserSettingsManager.Settings.NumberOfRoutes)
                    _OldRoutes.Add(routes[i]);
                else
                {

                    BaseRouteInfoHolder routeHolderInfo = _InternalAddRoute(routes[i], objectsCategories);
                    // A null holder (route null or manager gone) is skipped but still counted if
                    // the route has a begin date.
                    if (routeHolderInfo != null)
                        _Routes.Add(routeHolderInfo);

                    if (routes[i].BeginDate != DateTime.MinValue)
                        completedPointCounter++;

                }
            }
        }

        /// <summary>
        /// Load old route.
        /// </summary>
        /// <param name="routeOID">Route OID.</param>
        /// <returns>True if loaded, otherwise false.</returns>
        public virtual bool LoadOldRoute(OID routeOID)
        {
            // Moves one held-back route, found by OID, into the shown list; returns false when
            // there are no old routes or none matches.
            if (_OldRoutes.Count == 0)
                return false;

            int routeIndex = -1;
            //Ref 6668 ST
            for (int i = 0; i < _OldRoutes.Count; i++)
            {
                if (_OldRoutes[i].OID.IsEquals(routeOID) == true)
                {
                    routeIndex = i;
                    break;
                }
            }
            if (routeIndex == -1)
                return false;

            // Only this route's own category and its points' categories are fetched, using the
            // same set-then-fill steps as _LoadRoutes.
            Dictionary<OID, ICategoryDescriptionHolder> objectsCategories =
                new Dictionary<OID, ICategoryDescriptionHolder>(Converters::OID.EqualityComparer.Instance);

            // Ref 1101 st
            objectsCategories[_OldRoutes[routeIndex].CategoryOID] = null;
            // Ref 1101 end

            RoutePoint[] points = _OldRoutes[routeIndex].Points;
            if (points != null)
            {
                for (int j = 0 ; j < points.Length ; j++)
                {
                    RoutePoint point = points[j];

                    objectsCategories[point.CategoryOID] = null;
                }
            }

            OID[] categoriesOIDs = Sets.GetKeyArray(objectsCategories);
            ICategoryDescriptionHolder[] categories = _Session.CategoriesManager.GetCategories(categoriesOIDs);

            for (int i = 0 ; i < categories.Length ; i++)
            {
                objectsCategories[categoriesOIDs[i]] = categories[i];
            }

            BaseRouteInfoHolder routeHolderInfo = _InternalAddRoute(_OldRoutes[routeIndex], objectsCategories);
            if (routeHolderInfo != null)
                _Routes.Add(routeHolderInfo);

            // The route leaves _OldRoutes even when _InternalAddRoute returned null, so it cannot
            // be loaded a second time.
            _OldRoutes.RemoveAt(routeIndex);

            return true;
        }

        /// <summary>
        /// Load old routes.
        /// </summary>
        public virtual void LoadOldRoutes()
        {
            // Moves up to NumberOfHiddenRoutes routes from the front of _OldRoutes into the shown
            // list, in their original order.
            if (_OldRoutes.Count == 0)
                return;

            Dictionary<OID, ICategoryDescriptionHolder> objectsCategories = 
                new Dictionary<OID, ICategoryDescriptionHolder>(Converters::OID.EqualityComparer.Instance);

            bool loadedAllOldRoutes = false;
            List<Route> subRuteC = new List<Route>();
            // Example with setting 3: five old routes give the first three loaded and two left;
            // three old routes give all three loaded and the list cleared.
            if (_OldRoutes.Count <= _Session.UserSettingsManager.Settings.NumberOfHiddenRoutes)
            {
                for (int i = 0; i < _OldRoutes.Count; i++)
                    subRuteC.Add(_OldRoutes[i]);
                loadedAllOldRoutes = true;
            }
            else
            {
                for (int i = 0; i < _Session.UserSettingsManager.Settings.NumberOfHiddenRoutes; i++)
                    subRuteC.Add(_OldRoutes[i]);
            }

            for (int i = 0; i < subRuteC.Count; i++ )
            {
                Route route = subRuteC[i];

                // Ref 1101 st
                objectsCategories[route.CategoryOID] = null;
                // Ref 1101 end

                RoutePoint[] points = route.Points;
                if (points != null)
                {
                    for (int j = 0 ; j < points.Length ; j++)
                    {
                        RoutePoint point = points[j];

                        objectsCategories[point.CategoryOID] = null;
                    }
                }
            }

            OID[] categoriesOIDs = Sets.GetKeyArray(objectsCategories);
            ICategoryDescriptionHolder[] categories = _Session.CategoriesManager.GetCategories(categoriesOIDs);

            for (int i = 0 ; i < categories.Length ; i++)
            {
                objectsCategories[categoriesOIDs[i]] = categories[i];
            }


            // Holders are built only after all categories in the batch are fetched, so each route
            // can find its category in the shared map.
            for (int i = 0 ; i < subRuteC.Count ; i++)
            {
                BaseRouteInfoHolder routeHolderInfo = _InternalAddRoute(subRuteC[i], objectsCategories);
                if (routeHolderInfo != null)
                    _Routes.Add(routeHolderInfo);
            }
	
            if (loadedAllOldRoutes == true)
            {
                _OldRoutes.Clear();
            }
            else
            {
                // RemoveRange drops exactly the routes copied into subRuteC, as this branch runs
                // only when more old routes exist than the setting.
                _OldRoutes.RemoveRange(0, _Session.UserSettingsManager.Settings.NumberOfHiddenRoutes);
            }
        }

        /// <summary>
        /// Same as the parameterless overload but the batch size comes from the caller instead of
        /// NumberOfHiddenRoutes; with four old routes and a count of 2, the first two are loaded
        /// and two stay old.
        /// </summary>
        public virtual void LoadOldRoutes(int showHiddenRoutesCount)
        {
            if (_OldRoutes.Count == 0)
                return;

            Dictionary<OID, ICategoryDescriptionHolder> objectsCategories =
                new Dictionary<OID, ICategoryDescriptionHolder>(Converters::OID.EqualityComparer.Instance);

            bool loadedAllOldRoutes = false;
            List<Route> subRuteC = new List<Route>();
            if (_OldRoutes.Count <= showHiddenRoutesCount)
            {
                for (int i = 0; i < _OldRoutes.Count; i++)
                    subRuteC.Add(_OldRoutes[i]);
                loadedAllOldRoutes = true;
            }
            else
            {
                for (int i = 0; i < showHiddenRoutesCount; i++)
                    subRuteC.Add(_OldRoutes[i]);
            }

            for (int i = 0 ; i < subRuteC.Count ; i++)
            {
                Route route = subRuteC[i];

                // Ref 1101 st
                objectsCategories[route.CategoryOID] = null;
                // Ref 1101 end

                RoutePoint[] points = route.Points;
                if (points != null)
                {
                    for (int j = 0 ; j < points.Length ; j++)
                    {
                        RoutePoint point = points[j];

                        objectsCategories[point.CategoryOID] = null;
                    }
                }
            }

            OID[] categoriesOIDs = Sets.GetKeyArray(objectsCategories);
            ICategoryDescriptionHolder[] categories = _Session.CategoriesManager.GetCategories(categoriesOIDs);

            for (int i = 0 ; i < categories.Length ; i++)
            {
                objectsCategories[categoriesOIDs[i]] = categories[i];
            }


            for (int i = 0 ; i < subRuteC.Count ; i++)
            {
                BaseRouteInfoHolder routeHolderInfo = _InternalAddRoute(subRuteC[i], objectsCategories);
                if (routeHolderInfo != null)
                    _Routes.Add(routeHolderInfo);
            }

            if (loadedAllOldRoutes == true)
            {
                _OldRoutes.Clear();
            }
            else
            {
                _OldRoutes.RemoveRange(0, showHiddenRoutesCount);
            }
        }

        /// <summary>
        /// Factory hook so derived classes can supply their own route holder type;
        /// _InternalAddRoute calls it once per route.
        /// </summary>
        protected virtual BaseRouteInfoHolder _CreateRouteHolder()
        {
            return new BaseRouteInfoHolder();
        }

        /// <summary>
        /// Factory hook for point holders; _InternalAddRoutePoint calls it only when the point OID
        /// is not yet cached.
        /// </summary>
        protected virtual BaseRoutePointInfoHolder _CreatePointHolder()
        {
            return new BaseRoutePointInfoHolder();
        }

        /// <summary>
        /// Builds a holder for one route using the category map prepared by the caller; returns
        /// null when _FillRouteInfoHolder reports false.
        /// </summary>
        protected virtual BaseRouteInfoHolder _InternalAddRoute(Route route, Dictionary<OID, ICategoryDescriptionHolder> objectsCategories)
        {
            BaseRouteInfoHolder routeHolder = _CreateRouteHolder();

            ICategoryDescriptionHolder routeCategory;
            // A category missing from the map leaves routeCategory null, which
            // _FillRouteInfoHolder rejects with ArgumentNullException.
            objectsCategories.TryGetValue(route.CategoryOID, out routeCategory);

            if (_FillRouteInfoHolder(route, routeCategory, routeHolder) == false)
                return null;

            return routeHolder;
        }

        /// <summary>
        /// Fill route info holder.
        /// </summary>
        /// <param name="route">Route.</param>
        /// <param name="routeHolder">Route info holder.</param>
        /// <returns>True if filled, otherwise false.</returns>
        private bool _FillRouteInfoHolder(Route route, ICategoryDescriptionHolder routeCategory, BaseRouteInfoHolder routeHolder)
        {
            // The manager check comes first, so after Shutdown the method returns false before the
            // category check can throw.
            if (_RouteManager == null)
                return false;

			if (routeCategory == null)
				throw new ArgumentNullException("routeCategory");

            if (routeHolder == null)
                throw new ArgumentNullException("routeHolder");

            if (route == null)
                return false;

            // The category is known non-null here, which _UpdateRouteInfoHolder relies on when it
            // reads category.Id.
            _UpdateRouteInfoHolder(route, routeCategory, routeHolder);

            return true;
        }

        /// <summary>
        /// Fill arranger info.
        /// </summary>
        /// <param name="routeOID">Route.</param>
        /// <param name="routeHolder">Route holder.</param>
        protected void _FillArrangerInfo(OID routeOID, BaseRouteInfoHolder routeHolder)
        {
            // Clearing first means a second call replaces the node map instead of merging into it.
            routeHolder.PointsNodes.Clear();

            // The manager returns the route's point tree; it is flattened into the holder's map
            // keyed by point OID.
            PointNode[] nodes = _RouteManager.GetArrangerRouteStructure(routeOID, true);

            _FillPointNodesRecursive(routeHolder.PointsNodes, nodes);
        }

        /// <summary>
        /// Walks the node tree depth-first and stores each node under its PointOID; when an OID
        /// appears twice the first node met is kept, but the children of the duplicate are still
        /// visited.
        /// </summary>
        protected void _FillPointNodesRecursive(Dictionary<OID, PointNode> collection, PointNode[] pointNodes)
        {
            if (collection == null || pointNodes == null)
                return;

            for (int i = 0 ; i < pointNodes.Length ; i++)
            {
                PointNode node = null;

                if (collection.TryGetValue(pointNodes[i].PointOID, out node) == false)
                {
                    collection[pointNodes[i].PointOID] = pointNodes[i];
                }


                if (pointNodes[i].Children != null && pointNodes[i].Children.Length > 0)
                {
                    _FillPointNodesRecursive(collection, pointNodes[i].Children);
                }
            }
        }

        /// <summary>
        /// Add route points.
        /// </summary>
        /// <param name="route">Route.</param>
        /// <param name="routeHolder">Route info holder.</param>
        /// <param name="objectsCategories">Categories cache.</param>
        protected BaseRoutePointInfoHolder[] _AddRoutePoints(Route route, BaseRouteInfoHolder routeHolder,
            Dictionary<OID, ICategoryDescriptionHolder> objectsCategories)
        {
            List<BaseRoutePointInfoHolder> points = new List<BaseRoutePointInfoHolder>();

            if (route.Points != null && route.Points.Length > 0)
            {
                // States are computed for all points in one call and read by the same index, so
                // pointsStates[i] must belong to route.Points[i].
                PointStateInfo[] pointsStates = PointsStateCalculator.GetPointsState(_Session, route.Points, _GetCurrentTime());

                for (int i = 0 ; i < route.Points.Length ; i++)
                {
                    // A point already cached returns its existing holder, so the same holder can
                    // appear in the arrays of more than one route.
                    BaseRoutePointInfoHolder point = _InternalAddRoutePoint(routeHolder, route.Points[i], pointsStates[i], objectsCategories);

                    if (point != null)
                    {
                        points.Add(point);
                    }
                }
            }

            return points.ToArray();
        }

        /// <summary>
        /// Internal add route point.
        /// </summary>
        /// <param name="routeHolder">Route.</param>
        /// <param name="point">Route point.</param>
        /// <param name="state">Point state.</param>
        /// <param name="objectsCategories">Categories cache.</param>
        protected virtual BaseRoutePointInfoHolder _InternalAddRoutePoint(BaseRouteInfoHolder routeHolder,
            RoutePoint point, PointStateInfo state, Dictionary<OID, ICategoryDescriptionHolder> objectsCategories)
        {
            // The cache spans all routes loaded since the last Load; a cached holder keeps the
            // route holder and state it was first filled with.
            if (_RoutePointsCache.ContainsKey(point.OID))
                return _RoutePointsCache[point.OID];


            BaseRoutePointInfoHolder pointHolder = _CreatePointHolder();


            ICategoryDescriptionHolder category;
            // A point whose category is not in the map is filled with a null category.
            objectsCategories.TryGetValue(point.CategoryOID, out category);

            _UpdateRoutePointInfoHolder(routeHolder, point, state, category, pointHolder);


            _RoutePointsCache[point.OID] = pointHolder;


            return pointHolder;
        }

        /// <summary>
        /// Update route point info holder.
        /// </summary>
        /// <param name="point">Route point.</param>
        /// <param name="pointHolder">Route point info holder.</param>
        protected virtual void _UpdateRoutePointInfoHolder(BaseRouteInfoHolder routeHolder,
            RoutePoint point, PointStateInfo state, ICategoryDescriptionHolder pointCategory, BaseRoutePointInfoHolder pointHolderResult)
        {
            // A new PointProperties is made per point and copies the point's data, state, route
            // and names into the result holder.
            PointProperties pointHelper = new PointProperties(_Session);
            pointHelper.LoadPropertiesTo(point, state, routeHolder, _NamesCache, pointHolderResult);
        }

        /// <summary>
        /// Sets the route and its state, then builds points only when the holder has neither points
        /// nor nodes yet, so repeated calls on a filled holder do not rebuild them.
        /// </summary>
        protected virtual void _UpdateRouteInfoHolder(Route route, ICategoryDescriptionHolder category, BaseRouteInfoHolder routeHolder)
        {
            routeHolder.Route = route;
            routeHolder.State = (RouteState)route.RouteState;

            if (routeHolder.Points == null && routeHolder.PointsNodes.Count == 0)
            {
                // This local map, not the caller's batched map, is what the points are filled
                // from; it starts with the route's own category keyed by its Id.
                Dictionary<OID, ICategoryDescriptionHolder> objectsCategories = new Dictionary<OID, ICategoryDescriptionHolder>();
                objectsCategories[category.Id] = category;

                _FillArrangerInfo(route.OID, routeHolder);

                if (routeHolder.PointsNodes.Count > 0)
                {
                    OID[] pointsOids = Sets.GetKeyArray(routeHolder.PointsNodes);
                    // Categories are fetched for the point OIDs taken from the node map and stored
                    // by each category's own Id.
                    ICategoryDescriptionHolder[] pointsCategories = _Session.CategoriesManager.GetObjectsCategories(pointsOids);

                    if (pointsCategories != null && pointsCategories.Length > 0)
                    {
                        for (int i = 0 ; i < pointsCategories.Length ; i++)
                        {
                            objectsCategories[pointsCategories[i].Id] = pointsCategories[i];
                        }
                    }
                }

                // Points are filled only after _FillArrangerInfo, so the node map is ready before
                // point holders are created.
                routeHolder.Points = _AddRoutePoints(route, routeHolder, objectsCategories);
            }
        }

        /// <summary>
        /// Load workflow settings.
        /// </summary>
        private void _LoadWorkflowSettings()
        {
            //Ref 8822 - user point expanded
            using (IObjectHolder application = _Session.OpenObject(Schema.RoutesRoot.OID, Schema.RoutesRoot.Attributes.ExpandActiveWorkflows.Tag))
            {
                // The root object is opened with just this one attribute; if the property is
                // missing or does not exist, _ExpandActiveWorkflows keeps its earlier value.
                IObjectPropertyHolder routeSetting = application[Schema.RoutesRoot.Attributes.ExpandActiveWorkflows.Tag];

                if (routeSetting != null && routeSetting.Exists == true)
                {
                    _ExpandActiveWorkflows = routeSetting.BoolValue;
                }
            }
        }

        #endregion

        #endregion
	}
}
