/*
 * Deletes points from routes and repairs the successor links around them. Inside one transaction,
 * RemovePoints looks up each point's Route property and groups the points by route. It detaches
 * each group from its route's RoutePoints container in one batched call, then hands all points to
 * the link helper. The helper reconnects each predecessor of a removed point to that point's
 * successors, then clears the removed points' own successor lists. The batched calls here take
 * three parallel arrays: the target objects, the container tags for each target, and the OID lists
 * for each tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.TemplateLibrary;
using PMC = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Z = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class RoutePointsRemover : BaseContextAndSession
    {
        public RoutePointsRemover(
            ISession userSession,
            IRouteContextsHolder contextsHolder,
            IRouteManagerEventsNotificatable2 eventConcentrator) 
            : base(userSession, contextsHolder, eventConcentrator)
        {
        }

        public void RemovePoints(DS.OID[] pointsOIDs)
        {
            if (pointsOIDs == null || pointsOIDs.Length == 0) {
                throw new ArgumentException("pointsOIDs", "pointsOIDs");
            }

            IObjectDataManager obj = _UserSession.ObjectDataManager ;
            using (TransactionWithEventsMarker transaction = new TransactionWithEventsMarker(_UserSession.EventsManager, _UserSession.TransactionManager))
            {
                // Row i of the result belongs to pointsOIDs[i]. Points without a Route property
                // are skipped in the grouping but still get their links repaired below.
                DS.ObjectProperty[][] propertiesPoints = obj.GetProperties(pointsOIDs, new DS.TPropertyTag[]{ Schema.RoutePoint.Attributes.Route.Tag }) ;
                // Keys are compared with the OID equality comparer, so points of the same route
                // land in one list. For example, P1 and P2 on route R and P3 on route S give R
                // with [P1, P2] and S with [P3].
                Dictionary<DS.OID, List<DS.OID>> requireRouteUpdating = new Dictionary<DS.OID, List<DS.OID>>(Z.EqualityComparer.Instance);
                for (int i = 0; i < propertiesPoints.Length; i++) {
                    if (propertiesPoints[i] != null && propertiesPoints[i][0].PropertyTag.Type == Schema.RoutePoint.Attributes.Route.Tag.Type) {
                        DS.OID routeOID = propertiesPoints[i][0].Value.GetoidVal();
                        List<DS.OID> pointOIDForRemove ;
                        if (!requireRouteUpdating.TryGetValue(routeOID, out pointOIDForRemove)) { 
                            requireRouteUpdating[routeOID] = pointOIDForRemove = new List<DS.OID>() ; 
                        }
                        pointOIDForRemove.Add(pointsOIDs[i]) ;
                    }
                }

                if (requireRouteUpdating.Count != 0) {
                    List<DS.OID> oidsFromWhichToRemove = new List<DS.OID>() ;
                    List<DS.TPropertyTag[]> containerTags = new List<DS.TPropertyTag[]>() ;
                    List<DS.OID[][]> oidsForRemove = new List<DS.OID[][]>() ;
                
                    // Builds the three parallel arrays for one RemoveChildren call: entry k
                    // removes point list k from the RoutePoints container of route k.
                    foreach (KeyValuePair<DS.OID, List<DS.OID>> pair in requireRouteUpdating) {
                        oidsFromWhichToRemove.Add(pair.Key) ;
                        containerTags.Add(new DS.TPropertyTag[]{ Schema.Route.Attributes.RoutePoints.Tag }) ;
                        oidsForRemove.Add(new DS.OID[][]{ pair.Value.ToArray() }) ;
                    }
                
                    if (oidsFromWhichToRemove.Count != 0) { obj.RemoveChildren(oidsFromWhichToRemove.ToArray(), containerTags.ToArray(), oidsForRemove.ToArray()) ; }
                }

                // Link repair runs for all requested points, including any whose route was not
                // found.
                _RemoveSomethingFromSomething(obj, Schema.RoutePoint.Attributes.NextRoutePoints.Tag, pointsOIDs) ;
                
                transaction.Commit();
            }
        }


        // Автоматом удаляются следующие точки у предыдущих точек и предыдущие точки у следующих точек
        void _RemoveSomethingFromSomething(IObjectDataManager obj, DS.TPropertyTag containerTag, params DS.OID[] oidsToRemove)
        {
            // Both queries look only at containerTag. The code treats each GetParents entry's
            // ParentOID as a removed item and its child OIDs as the items that list it. It treats
            // each GetChildren entry's ParentOID as a removed item and its child OIDs as that
            // item's successors.
            ParentAndChildren[] parentThatNeedUpdating = obj.GetParents(oidsToRemove, new DS.TPropertyTag[]{ containerTag }, true) ;
            ParentAndChildren[] childrenThatNeedUpdating = obj.GetChildren(oidsToRemove, new DS.TPropertyTag[] { containerTag }, true) ;

            // Maps each removed item to its current successors. The map drives both the
            // reconnection of predecessors and the final cleanup.
            Dictionary<DS.OID, List<DS.OID>> requireRouteUpdating = new Dictionary<DS.OID, List<DS.OID>>(Z.EqualityComparer.Instance);
            // Это для лечения базы
            if (childrenThatNeedUpdating != null && childrenThatNeedUpdating.Length != 0) { 
                
                for (int i = 0; i < childrenThatNeedUpdating.Length; i++) {
                    if (childrenThatNeedUpdating[i].Children != null && childrenThatNeedUpdating[i].Children.Length != 0) {
                        for (int j = 0; j < childrenThatNeedUpdating[i].Children.Length; j++) {
                            // Only entries under containerTag with at least one OID are collected,
                            // and their OIDs are appended as they come.
                            if (PropertyTag.Equals(childrenThatNeedUpdating[i].Children[j].ContainerTag, containerTag) 
                                && childrenThatNeedUpdating[i].Children[j].OIDs != null && childrenThatNeedUpdating[i].Children[j].OIDs.Length != 0){ 
                                // следующий пункт должен быть удалён у предыдущего пункта
                                List<DS.OID> nextPoints ;
                                if (!requireRouteUpdating.TryGetValue(childrenThatNeedUpdating[i].ParentOID, out nextPoints)) { requireRouteUpdating[childrenThatNeedUpdating[i].ParentOID] = nextPoints = new List<DS.OID>() ; }
                                nextPoints.AddRange(childrenThatNeedUpdating[i].Children[j].OIDs) ;
                            }
                        }
                    }
                }
            }

            if (parentThatNeedUpdating != null && parentThatNeedUpdating.Length != 0) {
                List<DS.OID> oidsFromWhichToRemove = new List<DS.OID>() ;
                List<DS.TPropertyTag[]> containerTags = new List<DS.TPropertyTag[]>() ;
                List<DS.OID[][]> oidsForRemove = new List<DS.OID[][]>() ;
                
                List<DS.OID> oidsToAdd = new List<DS.OID>();
                List<DS.TPropertyTag[]> containerTagsToAdd = new List<DS.TPropertyTag[]>();
                List<DS.OID[][]> valuesToAdd = new List<DS.OID[][]>();
                
                // Worked example: A links to X and X links to C, and X is removed. The map holds X
                // with [C]. Here A loses X from its container and, because X has successors, gains
                // [C]. The last block then clears C from X, which leaves A linking to C.
                for (int i = 0; i < parentThatNeedUpdating.Length; i++) {
                    if (parentThatNeedUpdating[i].Children != null && parentThatNeedUpdating[i].Children.Length != 0) {
                        for (int j = 0; j < parentThatNeedUpdating[i].Children.Length; j++) {
                            if (parentThatNeedUpdating[i].Children[j].OIDs != null && parentThatNeedUpdating[i].Children[j].OIDs.Length != 0
                                && PropertyTag.Equals(parentThatNeedUpdating[i].Children[j].ContainerTag, containerTag)) { 
                                // следующий пункт должен быть заменён на следующие пункты предыдущего, если они есть
                                for (int v = 0; v < parentThatNeedUpdating[i].Children[j].OIDs.Length; v++) {
                                    oidsFromWhichToRemove.Add(parentThatNeedUpdating[i].Children[j].OIDs[v]) ;
                                    containerTags.Add(new DS.TPropertyTag[]{ containerTag }) ;
                                    oidsForRemove.Add(new DS.OID[][]{ new DS.OID[] { parentThatNeedUpdating[i].ParentOID } }) ;
                                    List<DS.OID> next ;
                                    // A removed item without successors is only dropped from its
                                    // predecessor, which gets nothing in its place.
                                    if (requireRouteUpdating.TryGetValue(parentThatNeedUpdating[i].ParentOID, out next)) {
                                        oidsToAdd.Add(parentThatNeedUpdating[i].Children[j].OIDs[v]) ;
                                        containerTagsToAdd.Add(new DS.TPropertyTag[]{ containerTag }) ;
                                        valuesToAdd.Add(new DS.OID[][]{ next.ToArray() }) ;
                                    }
                                }
                            }
                        }
                    }
                }
                
                // Removals are sent before additions, each as one batched call.
                if (oidsFromWhichToRemove.Count != 0) { obj.RemoveChildren(oidsFromWhichToRemove.ToArray(), containerTags.ToArray(), oidsForRemove.ToArray()) ; }
                if (oidsToAdd.Count != 0) { obj.AddChildren(oidsToAdd.ToArray(), containerTagsToAdd.ToArray(), valuesToAdd.ToArray()) ; }
            }
            
            // Clears each removed item's own successor list, so no link remains from it to the
            // items it pointed to.
            if (requireRouteUpdating.Count != 0) {
                List<DS.OID> oidsFromWhichToRemove = new List<DS.OID>() ;
                List<DS.TPropertyTag[]> containerTags = new List<DS.TPropertyTag[]>() ;
                List<DS.OID[][]> oidsForRemove = new List<DS.OID[][]>() ;
                
                foreach (KeyValuePair<DS.OID, List<DS.OID>> pair in requireRouteUpdating) {
                    oidsFromWhichToRemove.Add(pair.Key) ;
                    containerTags.Add(new DS.TPropertyTag[]{ containerTag }) ;
                    oidsForRemove.Add(new DS.OID[][]{ pair.Value.ToArray() }) ;
                }
                
                obj.RemoveChildren(oidsFromWhichToRemove.ToArray(), containerTags.ToArray(), oidsForRemove.ToArray()) ;
            }
        }
    }
}
