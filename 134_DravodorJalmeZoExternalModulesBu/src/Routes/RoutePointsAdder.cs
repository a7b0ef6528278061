/*
 * Inserts new items into a linked graph of route points, or of whole routes, by rewriting the
 * containers that hold each item's successors. Both public methods validate their arguments and
 * return without changes when neither predecessors nor successors are given. Otherwise they work
 * inside a transaction, with a property holder that queues writes until SetProperties. The shared
 * helper takes a delegate that reports an item's current successors: the point variant reads them
 * from the in-memory route context, and the route variant reads the stored NextRoutes property.
 * Only the point variant also links the new points to their route, updates the context and raises
 * an event.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using PMC = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using PropertyNames = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Z = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class RoutePointsAdder : BaseContextAndSession
    {
        public RoutePointsAdder(
            ISession userSession,
            IRouteContextsHolder contextsHolder,
            IRouteManagerEventsNotificatable2 eventConcentrator) 
            : base(userSession, contextsHolder, eventConcentrator)
        {
        }

        /// <summary>
        /// Inserts pointOIDs between previousPointsOIDs and nextPointsOIDs of one route. The
        /// predecessors come to point at the new points, and the new points point at the given
        /// successors.
        /// </summary>
        public void AddRoutesPointsToExistingRoutes(DS.OID routeOID, DS.OID[] previousPointsOIDs, DS.OID[] nextPointsOIDs, params DS.OID[] pointOIDs)
        {
            if (routeOID.IsEmptyOrUnspecified()) {
                throw new ArgumentException("routeOID") ;
            }

            // An empty array also raises ArgumentNullException here, not only null.
            if (pointOIDs == null || pointOIDs.Length == 0) {
                throw new ArgumentNullException("pointOIDs") ;
            }

            // Returns before any context or transaction is opened, so in this case the points are
            // not attached to the route either.
            if ( 
                (previousPointsOIDs == null || previousPointsOIDs.Length == 0) 
                && (nextPointsOIDs == null || nextPointsOIDs.Length == 0)) { 
                // Нечего добавлять, так как не указаны корректно точки
                return ;
            }


            using (RouteContext context = _RouteContextsHolder.GetContext(_UserSession, routeOID, RouteQueryContext.AddRoutesPointsToExistingRoutes))
            {
                using (TransactionWithEventsMarker transaction = new TransactionWithEventsMarker(_UserSession.EventsManager, _UserSession.TransactionManager))
                {
                    using (ObjectPropertiesHolder propsWriter = new ObjectPropertiesHolder(_UserSession))
                    {
                        // Each predecessor's successors come from the context's in-memory route
                        // rather than from the store, so the rewiring works on the route as the
                        // context currently holds it.
                        _AddSomethingToExistingSomething(propsWriter, previousPointsOIDs, nextPointsOIDs, pointOIDs,
                            Schema.RoutePoint.Attributes.NextRoutePoints.Tag, delegate(DS.OID oid) { return context.Route.GetNextPoints(oid, false) ; }) ;
                        
                        // Тут добавляем ссылку на route
                        for (int i = 0; i < pointOIDs.Length; i++) {
                            propsWriter.AddProperties(pointOIDs[i], 
                                PMC.Create(context.OID, Schema.RoutePoint.Attributes.Route.Tag),
                                PMC.Create(context.Route.LinkedDocument, Schema.RoutePoint.Attributes.LinkedDocument.Tag)) ;
                        }

                        // Writes every queued value, both the successor lists and the route links,
                        // before the holder is disposed. This must happen before the steps below
                        // read the points back.
                        propsWriter.SetProperties();
                    }

                    _UserSession.ObjectDataManager.AddChildren(context.OID, Schema.Route.Attributes.RoutePoints.Tag, pointOIDs);
                    // Reads back, in one call, the properties the context keeps for each point,
                    // including the Route link written above. Row i belongs to pointOIDs[i].
                    DS.ObjectProperty[][] pointsPropertyValues = _UserSession.ObjectDataManager.GetProperties(pointOIDs, new DS.TPropertyTag[]{ 
                        Schema.RoutePoint.Attributes.Active.Tag, Schema.RoutePoint.Attributes.Author.Tag,
                        Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag, Schema.RoutePoint.Attributes.Executor.Tag, 
                        Schema.RoutePoint.Attributes.FinishDate.Tag, Schema.RoutePoint.Attributes.StartDate.Tag, Schema.RoutePoint.Attributes.Route.Tag, PropertyNames.ObjectCategoryOID});
                    // Mirrors the stored changes in the context. Each new point is added with the
                    // given successors. Each predecessor is updated with the new points as its
                    // successors, with null passed for its property values.
                    for (int i = 0; i < pointOIDs.Length; i++) { context.AddPoint(pointOIDs[i], nextPointsOIDs, pointsPropertyValues[i]) ; }
                    if (previousPointsOIDs != null) { for (int i = 0; i < previousPointsOIDs.Length; i++) { context.UpdatePoint(previousPointsOIDs[i], pointOIDs, null) ; } }

                    // The event is raised before Commit, so its handlers run inside the same
                    // transaction.
                    _EventConcentrator.OnAfterPointsAdded(context, pointOIDs) ;
                    
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Links whole routes the way points are linked: the NextRoutes of each previous route get
        /// the routes (instead of the next routes given), and the routes get the next routes.
        /// </summary>
        public void AddRoutesToExistingRoutes(DS.OID[] previousRoutesOIDs, DS.OID[] nextRoutesOIDs, params DS.OID[] routeOIDs)
        {
            if (routeOIDs == null || routeOIDs.Length == 0) {
                throw new ArgumentNullException("routeOIDs") ;
            }

            if (
                (previousRoutesOIDs == null || previousRoutesOIDs.Length == 0)
                && (nextRoutesOIDs == null || nextRoutesOIDs.Length == 0)) {
                return ;
            }

            // Unlike the point variant, this opens no route context, updates no context and raises
            // no event. Only the NextRoutes containers are rewritten.
            using (TransactionWithEventsMarker transaction = new TransactionWithEventsMarker(_UserSession.EventsManager, _UserSession.TransactionManager))
            {
                using (ObjectPropertiesHolder propsWriter = new ObjectPropertiesHolder(_UserSession))
                {
                    _AddSomethingToExistingSomething(propsWriter, previousRoutesOIDs, nextRoutesOIDs, routeOIDs,
                        Schema.Route.Attributes.NextRoutes.Tag, delegate(DS.OID oid) {
                            DS.ObjectProperty[] next = _UserSession.ObjectDataManager.GetProperties(oid, Schema.Route.Attributes.NextRoutes.Tag) ;
                            // Only the first returned property is checked. If its tag is not
                            // NextRoutes, the route is treated as having no successors.
                            return (next != null && next[0].PropertyTag.IsEquals(Schema.Route.Attributes.NextRoutes.Tag)) ? next[0].Value.GetMVoidVal() : null ; }) ;
                    propsWriter.SetProperties();
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Maps a predecessor to its current successors. Null and an empty array both mean it has
        /// none.
        /// </summary>
        delegate DS.OID[] PreviousToNextPointsSource(DS.OID prevOID) ;


        /// <summary>
        /// Queues the new successor lists but does not write them. For each predecessor, it drops
        /// the successors that are among the given next items, because the new items now sit
        /// between them, and adds the new items. For each new item, it merges the given next items
        /// with any successors that item already stores.
        /// </summary>
        void _AddSomethingToExistingSomething(
            ObjectPropertiesHolder propsWriter, 
            DS.OID[] previousSomethingOIDs,
            DS.OID[] nextSomethingOIDs, 
            DS.OID[] somethingOIDs, 
            DS.TPropertyTag containerTag, 
            PreviousToNextPointsSource source)
        {
            if (previousSomethingOIDs != null) {
                for (int i = 0; i < previousSomethingOIDs.Length; i++) {
                    DS.OID[] somethingContributedSomething = source(previousSomethingOIDs[i]);
                    if (somethingContributedSomething != null && somethingContributedSomething.Length != 0) 
                    {
                        if(nextSomethingOIDs != null && nextSomethingOIDs.Length != 0) { 
                            // Example: predecessor P has successors [A, B], the next items are [B]
                            // and the new items are [N]. Subtracting leaves [A], and N is merged
                            // into it below. The second loop then gives N the successor B, so P
                            // reaches B only through N.
                            somethingContributedSomething = Sets.Subtract(somethingContributedSomething, nextSomethingOIDs, Z.EqualityComparer.Instance);
                        }
                        if (somethingContributedSomething == null || somethingContributedSomething.Length == 0) { 
                            // следующея точка для пункта отсутствует, поэтому новый список задач - все указанные
                            somethingContributedSomething = somethingOIDs ;
                        } else { 
                            // следующие айдишники существовали - добавим их корректно к уже существующим //
                            Arrays.Merge<DS.OID>(ref somethingContributedSomething, somethingOIDs, Z.EqualityComparer.Instance) ;
                        }
                    } 
                    else 
                    {
                        // пункт не имел следующих точек, поэтому список задач - все указанные
                        somethingContributedSomething = somethingOIDs ;
                    }

                    propsWriter.AddProperties(previousSomethingOIDs[i], PMC.Create(somethingContributedSomething, containerTag)) ;
                }
            }

            DS.ObjectProperty[][] licensePointsContributedSomething = null ;
            // New items get successors only when next items were given; without them this loop
            // queues nothing.
            for (int i = 0; i < somethingOIDs.Length; i++) {
                if (nextSomethingOIDs != null && nextSomethingOIDs.Length != 0) { 
                    // The stored successors of all new items are fetched in one call on the first
                    // pass and reused afterwards. Row i matches somethingOIDs[i].
                    if (licensePointsContributedSomething == null) { licensePointsContributedSomething = propsWriter.Session.ObjectDataManager.GetProperties(somethingOIDs, new DS.TPropertyTag[] { containerTag }) ; }

                    DS.OID[] currentComplimentOIDs = null ;
                    // The merge is given a copy, so nextSomethingOIDs, which is reused for each
                    // new item, is never the array passed by reference. Without a stored value of
                    // the container's type, the shared array is queued as it is.
                    if (licensePointsContributedSomething[i] != null && licensePointsContributedSomething[i][0].Value.Discriminator == containerTag.Type) {
                        currentComplimentOIDs = new DS.OID[nextSomethingOIDs.Length];
                        nextSomethingOIDs.CopyTo(currentComplimentOIDs, 0);
                        Arrays.Merge<DS.OID>(ref currentComplimentOIDs, licensePointsContributedSomething[i][0].Value.GetMVoidVal(), Z.EqualityComparer.Instance);
                    } 
                    else
                    {
                        currentComplimentOIDs = nextSomethingOIDs ;
                    }
                    propsWriter.AddProperties(somethingOIDs[i], PMC.Create(currentComplimentOIDs, containerTag)) ;
                }
            }
        }
    }
}
