/*
 * Loads route objects and their route points for a session, either for a given set of route OIDs
 * or for the routes attached to a set of documents. The constructor does all the work, and the two
 * properties only read the result. First the loader finds the route OIDs, either from the explicit
 * list or through a child query that uses a restriction built from RouteFilter. It then reads the
 * route properties in one batch, and splits the routes' point OIDs into two batches by each
 * route's ShowRouteForAllUsers flag. Each batch is loaded, filtered against the acting user and
 * attached to its route. The shared dictionaries _Routes and _DoumentOIDToRouteOIDs hold every
 * result, keyed with the OID equality comparer.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Helper class to load Routes.
    /// </summary>
    class RouteLoader
    {
        /// <summary>
        /// User Session.
        /// </summary>
        private ISession _UserSession;

        /// <summary>
        /// If not null only routes with this OIDs will be loaded
        /// regardless of document OID
        /// </summary>
        private DS.OID[] _RouteOIDs;

        /// <summary>
        /// Documents whose routes we are loading
        /// </summary>
        private DS.OID[] _DocumentOIDs;

        /// <summary>
        /// Fields to be loaded.
        /// </summary>
        private RouteFields _RouteFields;

        /// <summary>
        /// Fields to be loaded for RoutePoint.
        /// </summary>
        private RoutePointFields _RoutePointFields;

        /// <summary>
        /// Filter for routes.
        /// </summary>
        private RouteFilter _RouteFilter;

        /// <summary>
        /// The additional tags for route.
        /// </summary>
        private DS.TPropertyTag[] _AdditionalTagsForRoute;

        /// <summary>
        /// The additional tags for route points.
        /// </summary>
        private DS.TPropertyTag[] _AdditionalTagsForRoutePoints;

        /// <summary>
        /// Dictionary <RouteOID, Route> of all routes obtained during loading.
        /// </summary>
        private Dictionary<DS.OID, Route> _Routes = new Dictionary<DS.OID, Route>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Dictionary <DocOID, <RouteOID, Route> > of all routes obtained during loading.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.OID, Route>> _DoumentOIDToRouteOIDs = new Dictionary<DS.OID, Dictionary<DS.OID, Route>>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteLoader"/> class.
        /// </summary>
        /// <param name="documentOIDs">The document OIDs.</param>
        /// <param name="routeFields">The route fields.</param>
        /// <param name="routePointFields">The route point fields.</param>
        /// <param name="routeFilter">The route filter.</param>
        /// <param name="userSession">The user session.</param>
        /// <param name="trateDocOIDsAsRouteOIDs">if set to <c>true</c> [trate doc OIDs as route OIDs].</param>
        /// <param name="additionalTagsForRoute">The additional tags for route.</param>
        /// <param name="additionalTagsForRoutePoints">The additional tags for route points.</param>
        public RouteLoader(DS.OID[] documentOIDs, RouteFields routeFields, RoutePointFields routePointFields, RouteFilter routeFilter, ISession userSession, bool trateDocOIDsAsRouteOIDs, DS.TPropertyTag[] additionalTagsForRoute, DS.TPropertyTag[] additionalTagsForRoutePoints)
        {
            // When the flag is set, the same array serves as both the explicit route list and the
            // document list. _GetRoutesOID then skips the child query, and PlainRoutes returns
            // routes in this array's order.
            if (trateDocOIDsAsRouteOIDs)
            {
                _RouteOIDs = documentOIDs;
            }
            _DocumentOIDs = documentOIDs;
            _RouteFields = routeFields;
            _RoutePointFields = routePointFields;
            _RouteFilter = routeFilter;
            _UserSession = userSession;
            _AdditionalTagsForRoute = additionalTagsForRoute;
            _AdditionalTagsForRoutePoints = additionalTagsForRoutePoints;
            // Loading runs last, after every field is assigned, because _LoadRoutes and
            // _LoadRoutePoints read the field masks, filter, extra tags and session. Each instance
            // therefore reflects exactly one load, and the public properties only read what it
            // stored.
            _LoadRoutes();
        }

        /// <summary>
        /// Loads the routes.
        /// </summary>
        private void _LoadRoutes()
        {
            // A null or empty route set returns at once and leaves both dictionaries empty, so
            // Routes then gives a null entry for every document.
            DS.OID[] routesOIDs = _GetRoutesOID();
            if (routesOIDs == null || routesOIDs.Length == 0)
            {
                return;
            }
            // tag2Index records where each requested tag sits in the property row returned by
            // GetProperties. Optional fields are found through it, and a tag missing from the map
            // was not requested, so its field is left at its default.
            Dictionary<DS.TPropertyTag, int> tag2Index = new Dictionary<DS.TPropertyTag, int>(PropertyTag.EqualityComparer.Instance);
            List<DS.TPropertyTag> bufferTags = new List<DS.TPropertyTag>();
            int i = 0;
            // LinkedDocument is always first, because the loop below reads it at fixed index 0
            // instead of going through tag2Index.
            bufferTags.Add(Schema.Route.Attributes.LinkedDocument.Tag);
            tag2Index[Schema.Route.Attributes.LinkedDocument.Tag] = i++;
            // With RouteFields set to Author and Points only, the order becomes LinkedDocument 0,
            // Author 1, StartDate 2, FinishDate 3, RoutePoints 4, ShowRouteForAllUsers 5, Script
            // 6, so iterFrom ends up as 7.
            if ((_RouteFields & RouteFields.NextRoutes) == RouteFields.NextRoutes)
            {
                bufferTags.Add(Schema.Route.Attributes.NextRoutes.Tag);
                tag2Index[Schema.Route.Attributes.NextRoutes.Tag] = i++;
            }
            if ((_RouteFields & RouteFields.Author) == RouteFields.Author)
            {
                bufferTags.Add(Schema.Route.Attributes.Author.Tag);
                tag2Index[Schema.Route.Attributes.Author.Tag] = i++;
            }
            // StartDate and FinishDate are requested whatever RouteFields holds, because
            // RouteState is derived from them even when the date fields themselves are not wanted.
            bufferTags.Add(Schema.Route.Attributes.StartDate.Tag);
            tag2Index[Schema.Route.Attributes.StartDate.Tag] = i++;
            bufferTags.Add(Schema.Route.Attributes.FinishDate.Tag);
            tag2Index[Schema.Route.Attributes.FinishDate.Tag] = i++;
            if ((_RouteFields & RouteFields.Points) == RouteFields.Points)
            {
                bufferTags.Add(Schema.Route.Attributes.RoutePoints.Tag);
                tag2Index[Schema.Route.Attributes.RoutePoints.Tag] = i++;
            }
            if ((_RouteFields & RouteFields.DisplayName) == RouteFields.DisplayName)
            {
                bufferTags.Add(ObjectDataManagment.Schema.PropertyTags.DisplayName);
                tag2Index[ObjectDataManagment.Schema.PropertyTags.DisplayName] = i++;
            }
            if ((_RouteFields & RouteFields.CategoryOID) == RouteFields.CategoryOID)
            {
                bufferTags.Add(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
                tag2Index[ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID] = i++;
            }
            // ShowRouteForAllUsers is always requested, because it decides which of the two point
            // batches a route's points join.
            bufferTags.Add(Schema.Route.Attributes.ShowRouteForAllUsers.Tag);
            tag2Index[Schema.Route.Attributes.ShowRouteForAllUsers.Tag] = i++;

            bufferTags.Add(Schema.Route.Attributes.Script.Tag);
            tag2Index[Schema.Route.Attributes.Script.Tag] = i++;

            // iterFrom marks where the caller's extra tags begin. With seven fixed tags and two
            // extra tags, the extra values sit at row positions 7 and 8 and are copied in that
            // order.
            int iterFrom = bufferTags.Count;
            if (_AdditionalTagsForRoute != null)
            {
                bufferTags.AddRange(_AdditionalTagsForRoute);
            }

            // A single batched call fetches every requested tag for every route. Row i belongs to
            // routesOIDs[i], and column j holds the value for bufferTags[j].
            DS.ObjectProperty[][] properties = _UserSession.ObjectDataManager.GetProperties(routesOIDs, bufferTags.ToArray());
            // Points are split by their route's visibility flag, because _LoadRoutePoints skips
            // the per-point author and executor checks for the shown batch.
            List<DS.OID> nonShownPoints = new List<DS.OID>();
            List<DS.OID> shownPoints = new List<DS.OID>();

            for (int routeIter = 0; routeIter < routesOIDs.Length; routeIter++)
            {
                // A null row means the route could not be read. The exception leaves the
                // constructor, so no loader is returned even though earlier routes were already
                // stored.
                if (properties[routeIter] == null)
                {
                    throw new JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists(string.Format(Resources.ObjectNotExists, routesOIDs[routeIter].ToStringRepresentation()));
                }
                Route3 route = new Route3();
                bool showRouteForAllUsers = false;
                route.OID = routesOIDs[routeIter];

                // Extra properties are copied as raw ObjectProperty values in the caller's tag
                // order, without any type check.
                if (_AdditionalTagsForRoute != null)
                {
                    route.AdditionalProperties = new DS.ObjectProperty[_AdditionalTagsForRoute.Length];
                    for (int i1 = 0; i1 < _AdditionalTagsForRoute.Length; i1++)
                    {
                        route.AdditionalProperties[i1] = properties[routeIter][iterFrom + i1];
                    }
                }

                DS.OID docOID;
                DateTime beginDate = DateTime.MinValue;
                DateTime finishDate = DateTime.MinValue;
                Dictionary<DS.OID, Route> routeDictionary;
                int index;
                
                // Any LinkedDocument value that is not OID-typed files the route under
                // UnspecifiedObjectOID, so such routes are grouped under that key rather than
                // dropped.
                if (properties[routeIter][0].Value.Discriminator != DS.ptOID.ConstVal)
                {
                    docOID = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                }
                else
                {
                    docOID = properties[routeIter][0].Value.GetoidVal();
                }
                route.LinkedDocument = docOID;
                // Each document OID maps to an inner dictionary keyed by route OID. Assigning by
                // key means a route OID given twice replaces its earlier entry instead of
                // duplicating it.
                if (!_DoumentOIDToRouteOIDs.TryGetValue(docOID, out routeDictionary))
                {
                    routeDictionary = new Dictionary<DS.OID, Route>(Converters.OID.EqualityComparer.Instance);
                    _DoumentOIDToRouteOIDs.Add(docOID, routeDictionary);
                }
                routeDictionary[route.OID] = route;
                
                // Author stays at its default unless RouteFields.Author was requested.
                // _LoadRoutePoints later compares this value with the acting user when the
                // RouteOwner filter is set.
                if (tag2Index.TryGetValue(Schema.Route.Attributes.Author.Tag, out index))
                    if (properties[routeIter][index].Value.Discriminator == DS.ptOID.ConstVal)
                    {
                        route.Author = properties[routeIter][index].Value.GetoidVal();
                    }
                if (tag2Index.TryGetValue(Schema.Route.Attributes.StartDate.Tag, out index))
                    if (properties[routeIter][index].Value.Discriminator == DS.ptTime.ConstVal)
                    {
                        // The stored file time becomes a local DateTime. Any value that is not a
                        // time leaves beginDate at MinValue, which the state logic below treats as
                        // not started.
                        beginDate = DateTime.FromFileTime(properties[routeIter][index].Value.GettVal()).ToLocalTime();
                    }
                if (tag2Index.TryGetValue(Schema.Route.Attributes.FinishDate.Tag, out index))
                    if (properties[routeIter][index].Value.Discriminator == DS.ptTime.ConstVal)
                    {
                        finishDate = DateTime.FromFileTime(properties[routeIter][index].Value.GettVal()).ToLocalTime();
                    }
                if (tag2Index.TryGetValue(Schema.Route.Attributes.NextRoutes.Tag, out index))
                {
                    if (properties[routeIter][index].Value.Discriminator == DS.ptmvOID.ConstVal)
                    {
                        route.NextRoutes = properties[routeIter][index].Value.GetMVoidVal();
                    }
                }
                // This block must run before the RoutePoints block, which uses
                // showRouteForAllUsers to choose the batch for this route's points.
                if (tag2Index.TryGetValue(Schema.Route.Attributes.ShowRouteForAllUsers.Tag, out index))
                    if (properties[routeIter][index].Value.Discriminator == DS.ptBoolean.ConstVal)
                    {
                        showRouteForAllUsers = properties[routeIter][index].Value.GetbVal();
                    }
                // Point OIDs are collected only when RouteFields.Points is requested. Otherwise
                // both lists stay empty, _LoadRoutePoints never runs, and no route gets Points
                // assigned.
                if (tag2Index.TryGetValue(Schema.Route.Attributes.RoutePoints.Tag, out index))
                    if (properties[routeIter][index].Value.Discriminator == DS.ptmvOID.ConstVal)
                    {
                        DS.OID[] points = properties[routeIter][index].Value.GetMVoidVal();
                        if (showRouteForAllUsers)
                        {
                            shownPoints.AddRange(points);
                        }
                        else
                        {
                            nonShownPoints.AddRange(points);
                        }                        
                    }
                if (tag2Index.TryGetValue(ObjectDataManagment.Schema.PropertyTags.DisplayName, out index))
                    if (properties[routeIter][index].Value.Discriminator == DS.ptString8.ConstVal)
                    {
                        route.DisplayName = properties[routeIter][index].Value.GetstrVal();
                    }
                if (tag2Index.TryGetValue(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, out index))
                    if (properties[routeIter][index].Value.Discriminator == DS.ptOID.ConstVal)
                    {
                        route.CategoryOID = properties[routeIter][index].Value.GetoidVal();
                    }
                // The date locals are always filled, but they are copied onto the route only when
                // the caller asked for those fields.
                if ((_RouteFields & RouteFields.BeginDate) == RouteFields.BeginDate)
                {
                    route.BeginDate = beginDate;
                }
                if ((_RouteFields & RouteFields.FinishDate) == RouteFields.FinishDate)
                {
                    route.FinishDate = finishDate;
                }
                // The finish date wins. A route with both dates is Closed, a route with only a
                // start date is Executing, and a route with neither is NotStarted. A finish date
                // without a start date still gives Closed.
                if ((_RouteFields & RouteFields.RouteState) == RouteFields.RouteState)
                {
                    if (finishDate != DateTime.MinValue)
                    {
                        route.RouteState = RouteState.Closed;
                    }
                    else if (beginDate != DateTime.MinValue)
                    {
                        route.RouteState = RouteState.Executing;
                    }
                    else
                    {
                        route.RouteState = RouteState.NotStarted;
                    }
                }
                // Indexed assignment means a duplicated route OID keeps the last Route built for
                // it, which matches the document dictionary above.
                _Routes[routesOIDs[routeIter]] = route;
            }
            // Non-shown points are loaded before shown points. A route's own point list goes
            // wholly into one batch, and each call assigns Points only to the routes its points
            // name.
            if (nonShownPoints.Count != 0)
            {
                _LoadRoutePoints(nonShownPoints, false);
            }
            if (shownPoints.Count != 0)
            {
                _LoadRoutePoints(shownPoints, true);
            }
        }

        /// <summary>
        /// Gets the route's OIDs.
        /// </summary>
        /// <returns></returns>
        private DS.OID[] _GetRoutesOID()
        {
            // Explicit route OIDs bypass both the document lookup and the table restriction, so in
            // this mode RouteFilter does not narrow the route set; it still controls which points
            // are kept.
            if (_RouteOIDs != null)
            {
                return _RouteOIDs;
            }
            // Routes are reached as children of the documents through their Routes attribute, and
            // the query applies the restriction built from RouteFilter.
            return _UserSession.ObjectDataManager.GetChildren(_DocumentOIDs, new DS.TPropertyTag[] { Document.Attributes.Routes.Tag }, _CreateTableRestriction());
        }

        /// <summary>
        /// Creates the Table restriction.
        /// </summary>
        /// <returns></returns>
        private DS.TableRestriction _CreateTableRestriction()
        {
            // Entries in generalConditions are combined with AND. Owner conditions are combined
            // with OR first and then added to generalConditions as a single term.
            List<TableRestrictionHelper> generalConditions = new List<TableRestrictionHelper>();
            List<TableRestrictionHelper> ownerConditions = new List<TableRestrictionHelper>();
            if ((_RouteFilter & RouteFilter.ActiveRoutes) == RouteFilter.ActiveRoutes)
            {
                generalConditions.Add(_GetActiveRoutesRestrictionHelper());
            }
            if ((_RouteFilter & RouteFilter.ActiveRoutePoints) == RouteFilter.ActiveRoutePoints)
            {
                generalConditions.Add(_GetActivePointsRestrictionHelper());
            }
            // Owner related
            if ((_RouteFilter & RouteFilter.RouteOwner) != 0)
            {
                // RouteOwner is tested with != 0, so any bit of that flag value switches the route
                // author check on.
                ownerConditions.Add(_GetRouteOwnerHelper());
            }
            if ((_RouteFilter & RouteFilter.Author) == RouteFilter.Author)
            {
                ownerConditions.Add(_GetAuthorRestrictionHelper());
            }
            if ((_RouteFilter & RouteFilter.Executor) == RouteFilter.Executor)
            {
                ownerConditions.Add(_GetExecutorRestrictionHelper());
            }
            if (ownerConditions.Count != 0)
            {
                // For example, Author together with Executor produces one term, "author condition
                // OR executor condition", which is then ANDed with any activity conditions.
                generalConditions.Add(new TableRestrictionHelper(DS.resOR.ConstVal, ownerConditions.ToArray()));
            }
            DS.TableRestriction tableRestriction = default(DS.TableRestriction);
            // Visibility condition
            if (generalConditions.Count > 0)
            {
                // Routes flagged ShowRouteForAllUsers pass whatever the other conditions say. For
                // the flags ActiveRoutes, Author and Executor, the result is: ShowRouteForAllUsers
                // equals true, OR (active route AND (author condition OR executor condition)).
                tableRestriction = (DS.TableRestriction)new TableRestrictionHelper(
                    DS.resOR.ConstVal,
                    new PropertyRestrictionHelper(Schema.Route.Attributes.ShowRouteForAllUsers.Tag, true, DS.relopEQ.ConstVal),
                    new TableRestrictionHelper(
                        DS.resAND.ConstVal,
                        generalConditions.ToArray())
                );
            }            
            // With no filter flag set, generalConditions stays empty and the default-valued
            // restriction is what GetChildren receives.
            return tableRestriction;
        }

        /// <summary>
        /// Matches routes whose own Author equals the user the session acts as. Unlike the Author
        /// filter, it tests the route itself rather than its points.
        /// </summary>
        private TableRestrictionHelper _GetRouteOwnerHelper()
        {
            return new TableRestrictionHelper(DS.resProperty.ConstVal,
                new PropertyRestrictionHelper(Schema.Route.Attributes.Author.Tag, _UserSession.AccessControlManager.RoleManager.ActAsUserOID, DS.relopEQ.ConstVal)
            );
        }

        /// <summary>
        /// Gets all routes ...
        /// </summary>
        /// <value>All routes.</value>
        public Route[] PlainRoutes
        {
            get {
                // The result is sized to the loaded route count; the explicit branch writes one
                // slot per entry of _RouteOIDs.
                Route[] res = new Route[_Routes.Count];
                // Without explicit OIDs, the result is simply every loaded route taken from
                // _Routes.
                if (_RouteOIDs == null)
                {
                    res = Dravodor.TemplateLibrary.Sets.GetValueArray(_Routes);                    
                }
                else
                {
                    // With explicit OIDs, the result follows their order, and TryGetValue writes
                    // null into the slot of any OID that has no loaded route.
                    for (int i = 0; i < _RouteOIDs.Length; i++)
                    {
                        _Routes.TryGetValue(_RouteOIDs[i], out res[i]);
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Gets the routes specific
        /// </summary>
        /// <value>The routes.</value>
        public Route[][] Routes
        {
            get {
                if (_DocumentOIDs == null || _DocumentOIDs.Length < 0)
                    return null;
                // Each slot lines up with the document OID at the same index in _DocumentOIDs.
                Route[][] res = new Route[_DocumentOIDs.Length][];
                for (int i = 0; i < _DocumentOIDs.Length; i++)
                {                    
                    Dictionary<DS.OID, Route> dict;
                    // A document with at least one loaded route gets an array of those routes,
                    // taken from its inner dictionary.
                    if (_DoumentOIDToRouteOIDs.TryGetValue(_DocumentOIDs[i], out dict))
                    {
                        List<Route> routes = new List<Route>();
                        foreach (KeyValuePair<DS.OID, Route> iter in dict)
                        {
                            routes.Add(iter.Value);
                        }
                        res[i] = routes.ToArray();
                    }
                    else
                    {
                        // A document with no loaded route gets null rather than an empty array, so
                        // callers must check each slot.
                        res[i] = null;
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Loads the route points.
        /// </summary>
        /// <param name="pointsOIDs">The points OIDs.</param>
        private void _LoadRoutePoints(List<DS.OID> pointsOIDs, bool showAllPoints)
        {
            // The same tag-to-index scheme as _LoadRoutes is used, built separately for points
            // with its own indexes.
            Dictionary<DS.TPropertyTag, int> tag2Index = new Dictionary<DS.TPropertyTag, int>(PropertyTag.EqualityComparer.Instance);
            List<DS.TPropertyTag> bufferTags = new List<DS.TPropertyTag>();
            // The acting user is read once and then used for every author and executor comparison
            // in the loop.
            DS.OID actAsOID = _UserSession.AccessControlManager.RoleManager.ActAsUserOID;

            int index = 0;
            // The Route tag is always at index 0, because every point has to be grouped under its
            // route.
            bufferTags.Add(Schema.RoutePoint.Attributes.Route.Tag);
            tag2Index[Schema.RoutePoint.Attributes.Route.Tag] = index++;
            // Author is also requested when the Author filter is on, since the per-point author
            // check needs it even if the caller did not ask for the field.
            if (((_RoutePointFields & RoutePointFields.Author) == RoutePointFields.Author) ||
                ((_RouteFilter & RouteFilter.Author) == RouteFilter.Author))
            {
                bufferTags.Add(Schema.RoutePoint.Attributes.Author.Tag);
                tag2Index[Schema.RoutePoint.Attributes.Author.Tag] = index++;
            }
            if ((_RoutePointFields & RoutePointFields.BeginDate) == RoutePointFields.BeginDate)
            {
                bufferTags.Add(Schema.RoutePoint.Attributes.StartDate.Tag);
                tag2Index[Schema.RoutePoint.Attributes.StartDate.Tag] = index++;
            }
            if ((_RoutePointFields & RoutePointFields.FinishDate) == RoutePointFields.FinishDate)
            {
                bufferTags.Add(Schema.RoutePoint.Attributes.FinishDate.Tag);
                tag2Index[Schema.RoutePoint.Attributes.FinishDate.Tag] = index++;
            }        
            if ((_RoutePointFields & RoutePointFields.NextPoints) == RoutePointFields.NextPoints)
            {
                bufferTags.Add(Schema.RoutePoint.Attributes.NextRoutePoints.Tag);
                tag2Index[Schema.RoutePoint.Attributes.NextRoutePoints.Tag] = index++;
            }
            if ((_RoutePointFields & RoutePointFields.DisplayName) == RoutePointFields.DisplayName)
            {
                bufferTags.Add(ObjectDataManagment.Schema.PropertyTags.DisplayName);
                tag2Index[ObjectDataManagment.Schema.PropertyTags.DisplayName] = index++;
            }
            // Executor and Executors are requested together, because the executor check falls back
            // to the multi-valued Executors list when the single Executor does not match.
            if (((_RoutePointFields & RoutePointFields.Executor) == RoutePointFields.Executor) ||
                ((_RouteFilter & RouteFilter.Executor) == RouteFilter.Executor))
            {
                bufferTags.Add(Schema.RoutePoint.Attributes.Executor.Tag);
                tag2Index[Schema.RoutePoint.Attributes.Executor.Tag] = index++;
                bufferTags.Add(Schema.RoutePoint.Attributes.Executors.Tag);
                tag2Index[Schema.RoutePoint.Attributes.Executors.Tag] = index++;
            }
            if ((_RoutePointFields & RoutePointFields.EstimatedFinishDate) == RoutePointFields.EstimatedFinishDate)
            {
                bufferTags.Add(Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag);
                tag2Index[Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag] = index++;
            }
            if ((_RoutePointFields & RoutePointFields.CategoryOID) == RoutePointFields.CategoryOID ||
                ((_RouteFilter & RouteFilter.ActiveRoutePoints) == RouteFilter.ActiveRoutePoints))
            {
                bufferTags.Add(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
                tag2Index[ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID] = index++;
            }
            if ((_RoutePointFields & RoutePointFields.Active) == RoutePointFields.Active)
            {
                bufferTags.Add(Schema.RoutePoint.Attributes.Active.Tag);
                tag2Index[Schema.RoutePoint.Attributes.Active.Tag] = index++;
            }
            if ((_RoutePointFields & RoutePointFields.LinkedDocument) == RoutePointFields.LinkedDocument)
            {
                bufferTags.Add(Schema.RoutePoint.Attributes.LinkedDocument.Tag);
                tag2Index[Schema.RoutePoint.Attributes.LinkedDocument.Tag] = index++;
            }

            if ((_RoutePointFields & RoutePointFields.ExecutorExaminationDate) == RoutePointFields.ExecutorExaminationDate)
            {
                bufferTags.Add(Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag);
                tag2Index[Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag] = index++;
            }

            // Extra point tags start at iterFrom, the same way as for routes, and are copied into
            // AdditionalPropepries in the caller's order.
            int iterFrom = bufferTags.Count;
            if (_AdditionalTagsForRoutePoints != null)
            {
                bufferTags.AddRange(_AdditionalTagsForRoutePoints);
            }
            // One batched fetch covers the whole batch, and row order follows pointsOIDs.
            DS.ObjectProperty[][] properties = _UserSession.ObjectDataManager.GetProperties(pointsOIDs.ToArray(), bufferTags.ToArray());
            // Kept points are grouped by the route OID read from each point, not by the route list
            // they came from.
            Dictionary<DS.OID, List<RoutePoint>> routeOIDToPoints = new Dictionary<DS.OID, List<RoutePoint>>(Converters.OID.EqualityComparer.Instance);
            for (int propIter = 0; propIter < pointsOIDs.Count; propIter++)
            {
                RoutePoint2 point = new RoutePoint2();
                point.OID = pointsOIDs[propIter];

                if (_AdditionalTagsForRoutePoints != null)
                {
                    point.AdditionalPropepries = new DS.ObjectProperty[_AdditionalTagsForRoutePoints.Length];
                    for (int i = 0; i < _AdditionalTagsForRoutePoints.Length; i++)
                    {
                        point.AdditionalPropepries[i] = properties[propIter][iterFrom + i];
                    }
                }

                // routeOID defaults to UnspecifiedObjectOID. A point whose Route value is not
                // OID-typed, or is empty or unspecified, is skipped by the next check and never
                // attached.
                DS.OID routeOID = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.Route.Tag, out index))
                    if (properties[propIter][index].Value.Discriminator == DS.ptOID.ConstVal)
                    {
                        routeOID = properties[propIter][index].Value.GetoidVal();
                    }
                if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(routeOID))
                {
                    List<RoutePoint> routes;
                    // The group list is created before any filtering, so a route whose points are
                    // all filtered out still gets an empty list and ends with an empty Points
                    // array.
                    if (!routeOIDToPoints.TryGetValue(routeOID, out routes))
                    {
                        routes = new List<RoutePoint>();
                        routeOIDToPoints[routeOID] = routes;
                    }

                    // Author and Executor are read before filtering, because the checks below
                    // compare them with the acting user.
                    if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.Author.Tag, out index))
                        if (properties[propIter][index].Value.Discriminator == DS.ptOID.ConstVal)
                        {
                            point.AuthorOID = properties[propIter][index].Value.GetoidVal();
                        }
                    if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.Executor.Tag, out index))
                        if (properties[propIter][index].Value.Discriminator == DS.ptOID.ConstVal)
                        {
                            point.ExecutorOID = properties[propIter][index].Value.GetoidVal();
                        }
                    // The point's route is looked up in _Routes, so it must be a route loaded by
                    // _LoadRoutes. Per-point checks are skipped, and every point kept, when the
                    // RouteOwner filter is on and the route's author is the acting user.
                    if (!OID.Equals(_Routes[routeOID].Author, _UserSession.AccessControlManager.RoleManager.ActAsUserOID) ||
                        ((_RouteFilter & RouteFilter.RouteOwner) == 0))
                    {
                        // Points of routes shown to all users skip the author and executor checks
                        // entirely.
                        if (!showAllPoints)
                        {
                            bool authorCheck = false;
                            bool executorCheck = false;
                            if ((_RouteFilter & RouteFilter.Author) == RouteFilter.Author)
                            {
                                if (OID.Equals(point.AuthorOID, actAsOID))
                                {
                                    authorCheck = true;
                                }
                            }
                            if ((_RouteFilter & RouteFilter.Executor) == RouteFilter.Executor)
                            {
                                // The direct Executor is tried first, then the Executors list is
                                // scanned. For example, Executor set to another user but Executors
                                // containing actAsOID still sets executorCheck.
                                if (OID.Equals(point.ExecutorOID, actAsOID))
                                {
                                    executorCheck = true;
                                }
                                else if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.Executors.Tag, out index))
                                {
                                    DS.PropertyValue execPropertyValue = properties[propIter][index].Value;
                                    if (execPropertyValue.Discriminator == DS.ptmvOID.ConstVal)
                                    {
                                        foreach (DS.OID iter in execPropertyValue.GetMVoidVal())
                                        {
                                            if (OID.Equals(iter, actAsOID))
                                            {
                                                executorCheck = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // With both filters on, a point passes if either check holds. With one
                            // filter on, that check must hold. With neither, every point passes.
                            if ((_RouteFilter & RouteFilter.Author) == RouteFilter.Author && (_RouteFilter & RouteFilter.Executor) == RouteFilter.Executor)
                            {
                                if (!(authorCheck || executorCheck))
                                {
                                    continue;
                                }
                            }
                            else if ((((_RouteFilter & RouteFilter.Author) == RouteFilter.Author) && !authorCheck) ||
                                (((_RouteFilter & RouteFilter.Executor) == RouteFilter.Executor) && !executorCheck))
                            {
                                continue;
                            }
                        }
                    }
                    if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.Active.Tag, out index))
                        if (properties[propIter][index].Value.Discriminator == DS.ptBoolean.ConstVal)
                        {
                            point.Active = properties[propIter][index].Value.GetbVal();
                        }
                    // When the ActiveRoutePoints filter is on, a point is kept only if
                    // point.Active is true. Otherwise every point that passed the owner checks is
                    // kept.
                    if ((_RouteFilter & RouteFilter.ActiveRoutePoints) != RouteFilter.ActiveRoutePoints || point.Active)
                    {
                        // Date and display fields are filled only for kept points, since skipped
                        // points are never added to any route.
                        if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.StartDate.Tag, out index))
                            if (properties[propIter][index].Value.Discriminator == DS.ptTime.ConstVal)
                            {
                                point.BeginDate = DateTime.FromFileTime(properties[propIter][index].Value.GettVal()).ToLocalTime();
                            }
                        if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.FinishDate.Tag, out index))
                            if (properties[propIter][index].Value.Discriminator == DS.ptTime.ConstVal)
                            {
                                point.FinishDate = DateTime.FromFileTime(properties[propIter][index].Value.GettVal()).ToLocalTime();
                            }
                        if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.NextRoutePoints.Tag, out index))
                        {
                            if (properties[propIter][index].Value.Discriminator == DS.ptmvOID.ConstVal)
                            {
                                DS.OID[] arr = properties[propIter][index].Value.GetMVoidVal();
                                point.NextPointsOIDs = arr;
                            }
                        }
                        if (tag2Index.TryGetValue(ObjectDataManagment.Schema.PropertyTags.DisplayName, out index))
                            if (properties[propIter][index].Value.Discriminator == DS.ptString8.ConstVal)
                            {
                                point.DisplayName = properties[propIter][index].Value.GetstrVal();
                            }
                        if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag, out index))
                            if (properties[propIter][index].Value.Discriminator == DS.ptTime.ConstVal)
                            {
                                point.EstimatedFinishDate = DateTime.FromFileTime(properties[propIter][index].Value.GettVal()).ToLocalTime();
                            }
                        if (tag2Index.TryGetValue(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, out index))
                            if (properties[propIter][index].Value.Discriminator == DS.ptOID.ConstVal)
                            {
                                point.CategoryOID = properties[propIter][index].Value.GetoidVal();
                            }
                        if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.LinkedDocument.Tag, out index))
                            if (properties[propIter][index].Value.Discriminator == Schema.RoutePoint.Attributes.LinkedDocument.Tag.Type)
                            {
                                point.LinkedDocument = properties[propIter][index].Value.GetoidVal();
                            }
                        if (tag2Index.TryGetValue(Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag, out index))
                            if (properties[propIter][index].Value.Discriminator == DS.ptTime.ConstVal)
                            {
                                point.ExecutorExaminationDate = DateTime.FromFileTime(properties[propIter][index].Value.GettVal()).ToLocalTime();
                            }
                        // Only points that passed every check are added to their route's group.
                        routes.Add(point);
                    }
                }
            }

            // Now adding values
            foreach (KeyValuePair<DS.OID, List<RoutePoint>> iter1 in routeOIDToPoints)
            {
                Route lastVal;
                // Groups are written only to routes loaded by this instance. Points is replaced as
                // a whole, and each point gets a back-reference to its Route.
                if (_Routes.TryGetValue(iter1.Key, out lastVal))
                {
                    lastVal.Points = iter1.Value.ToArray();
                    if (lastVal.Points != null)
                    {
                        for (int i = 0; i < lastVal.Points.Length; i++)
                        {
                            lastVal.Points[i].Route = lastVal;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the executor restriction helper.
        /// </summary>
        /// <returns></returns>
        private TableRestrictionHelper _GetExecutorRestrictionHelper()
        {
            // Applies the executor condition to the route's RoutePoints through a sub-restriction,
            // so the route is judged by its points' executors.
            return new TableRestrictionHelper(
                DS.resSubRestriction.ConstVal, new IRestrictionHelper[] 
                {  new SubRestrictionHelper(Schema.Route.Attributes.RoutePoints.Tag, _GetExecutorSubRestrictionHelper().GetTableRestriction()) }
            );
        }

        /// <summary>
        /// Gets the executor sub restriction helper.
        /// </summary>
        /// <returns></returns>
        private TableRestrictionHelper _GetExecutorSubRestrictionHelper()
        {
            // A point matches when either its single Executor or its multi-valued Executors equals
            // the acting user.
            return new TableRestrictionHelper(
                DS.resOR.ConstVal, new IRestrictionHelper[] 
                {  new PropertyRestrictionHelper(Schema.RoutePoint.Attributes.Executor.Tag, _UserSession.AccessControlManager.RoleManager.ActAsUserOID, DS.relopEQ.ConstVal),
                  new PropertyRestrictionHelper(Schema.RoutePoint.Attributes.Executors.Tag, _UserSession.AccessControlManager.RoleManager.ActAsUserOID, DS.relopEQ.ConstVal)
                }
            );
        }

        /// <summary>
        /// Gets the author restriction helper.
        /// </summary>
        /// <returns></returns>
        private TableRestrictionHelper _GetAuthorRestrictionHelper()
        {
            // Applies the point author condition to the route's RoutePoints through a
            // sub-restriction.
            return new TableRestrictionHelper(
                DS.resSubRestriction.ConstVal, new IRestrictionHelper[] 
                {  new SubRestrictionHelper(Schema.Route.Attributes.RoutePoints.Tag, _GetAuthorSubRestrictionHelper().GetTableRestriction()) }
            );
        }

        /// <summary>
        /// Gets the author sub restriction helper.
        /// </summary>
        /// <returns></returns>
        private TableRestrictionHelper _GetAuthorSubRestrictionHelper()
        {
            // A point matches when its Author equals the acting user.
            return new TableRestrictionHelper(
                DS.resProperty.ConstVal, new IRestrictionHelper[] 
                {  new PropertyRestrictionHelper(Schema.RoutePoint.Attributes.Author.Tag, _UserSession.AccessControlManager.RoleManager.ActAsUserOID,DS.relopEQ.ConstVal) }
            );
        }

        /// <summary>
        /// Gets the active points restriction helper.
        /// </summary>
        /// <returns></returns>
        private TableRestrictionHelper _GetActivePointsRestrictionHelper()
        {
            // Applies the point activity condition to the route's RoutePoints through a
            // sub-restriction.
            return new TableRestrictionHelper(
                DS.resSubRestriction.ConstVal, new IRestrictionHelper[] 
                {  new SubRestrictionHelper(Schema.Route.Attributes.RoutePoints.Tag, _GetActivePointsSubRestrictionHelper().GetTableRestriction()) }
            );
        }

        /// <summary>
        /// Gets the active points sub restriction helper.
        /// </summary>
        /// <returns></returns>
        private TableRestrictionHelper _GetActivePointsSubRestrictionHelper()
        {
            // A point matches when its Active flag equals true.
            return new TableRestrictionHelper(
                DS.resProperty.ConstVal, new IRestrictionHelper[] 
                {  new PropertyRestrictionHelper(Schema.RoutePoint.Attributes.Active.Tag, true, DS.relopEQ.ConstVal) }
            );
        }

        /// <summary>
        /// Gets the active routes restriction helper.
        /// </summary>
        /// <returns></returns>
        private TableRestrictionHelper _GetActiveRoutesRestrictionHelper()
        {
            // A route counts as active when StartDate exists and FinishDate does not, which is the
            // same case that RouteState reports as Executing.
            return new TableRestrictionHelper(
				DS.resAND.ConstVal, new IRestrictionHelper[] 
				{
					new TableRestrictionHelper(
						DS.resExist.ConstVal,
						new ExistRestrictionHelper(Schema.Route.Attributes.StartDate.Tag)
					),
					new TableRestrictionHelper(
						DS.resNOT.ConstVal,	
						new ExistRestrictionHelper(Schema.Route.Attributes.FinishDate.Tag)
					)
				}
			);
        }
    }
}
