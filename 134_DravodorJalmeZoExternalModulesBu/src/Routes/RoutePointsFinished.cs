/*
 * Marks a set of route points as finished and advances the route. SetPointFinished keeps only the
 * requested points that belong to the route and stamps a finish date on those that lack one. Then,
 * in one transaction, it raises the before-finish event, writes and verifies the dates, mirrors
 * them in the route context, raises the after-finish event and starts the next step through Steps
 * and RouteStarter. Each call that passes validation is traced at start and end. On failure, the
 * workflow's log is traced before the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using PropertyNames = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using PMC = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Z = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Structure;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    internal class RoutePointsFinished : BaseContextAndSession
    {
        IRoutePointsSpecialReplacerFactory _RoutePointsSpecialReplacerFactory ;

        public RoutePointsFinished(
            ISession userSession, 
            IRouteContextsHolder contextsHolder, 
            IRouteManagerEventsNotificatable2 eventConcentrator,
            IRoutePointsSpecialReplacerFactory routePointsSpecialReplacerFactory)
            : base(userSession, contextsHolder, eventConcentrator)
        {
            _RoutePointsSpecialReplacerFactory = routePointsSpecialReplacerFactory 
                ?? throw new ArgumentNullException("routePointsSpecialReplacerFactory") ;
        }

        public void SetPointFinished(DS.OID routeOID, params DS.OID[] pointOIDs)
        {
            if (routeOID.IsEmptyOrUnspecified()) { 
                throw new ArgumentException("routeOID.IsEmptyOrUnspecified", "routeOID") ; 
            }
            
            if (pointOIDs == null || pointOIDs.Length == 0) { 
                throw new ArgumentException("pointOIDs", "pointOIDs") ; 
            }

            // The trace context, such as "routeID=R pointOIDs=P1,P2", identifies the call in both
            // the start line and the end line.
            string comaSeparatedPointOIDs   = string.Join(",", ApplicationServer.Converters.OID.ToStrings(pointOIDs));
            string traceContext             = "routeID=" + routeOID.ToStringRepresentation() 
                                                + " pointOIDs=" + comaSeparatedPointOIDs;

            TraceSources.Routes.Instance.TraceInformation("");
            TraceSources.Routes.Instance.TraceInformation("SetPointFinished (start): {0}", traceContext);
            // Stays empty on success, so the end line carries exception text only when the call
            // failed.
            string traceExceptionIf = string.Empty;
            
            try
            {
                using (RouteContext context = _RouteContextsHolder.GetContext(_UserSession, routeOID, RouteQueryContext.SetPointFinished))
                {
                    Route route = context.Route ;
                    // Requested points that are not in this route are ignored. For example, with
                    // route points [A, B, C] and a request [B, B, D], only B remains after
                    // Uniquize below.
                    List<DS.OID> pointsToFinishOIDs = Sets.Intersect<DS.OID>(route.PointsOIDs, pointOIDs, Z.EqualityComparer.Instance) ;
                    Dictionary<DS.OID, ObjectPropertyList> pointsProperty = new Dictionary<DS.OID, ObjectPropertyList>(Z.EqualityComparer.Instance) ;
                    DateTime utcTime = _UserSession.UTCTime ;
                    List<DS.OID> selectedPoints = new List<DS.OID>();
                    for(int i=0; i<pointsToFinishOIDs.Count; i++){
                        selectedPoints.Add(pointsToFinishOIDs[i]);
                    }
                    DS.OID[] finishedPointOIDs = Arrays.Uniquize(selectedPoints.ToArray(), Z.EqualityComparer.Instance) ;
                    
                    // Nothing to finish: returns with no transaction and no events, while the
                    // finally block still traces the end line.
                    if (finishedPointOIDs == null || finishedPointOIDs.Length == 0) { return ; }

                    // Index-aligned with finishedPointOIDs: entry i is the category of point i.
                    // Both arrays are passed to Steps together.
                    DS.OID[] categoriesNextToFinishedPointOIDs = new DS.OID[finishedPointOIDs.Length];
                    for(int i=0; i<finishedPointOIDs.Length; i++){
                        RoutePoint routePoint = route.GetRoutePointsFromOIDs(finishedPointOIDs[i])[0];
                        if(routePoint != null){
                            categoriesNextToFinishedPointOIDs[i] = routePoint.CategoryOID ;
                            // A point that already has a finish date keeps it. Only points still
                            // at DateTime.MinValue get the session's current UTC time, and they
                            // all get the same value.
                            if (routePoint.FinishDate == DateTime.MinValue) { 
                                AddProps.AddProp(pointsProperty, finishedPointOIDs[i], PMC.Create(utcTime, Schema.RoutePoint.Attributes.FinishDate.Tag)) ; 
                            }
                        }
                        else
                        {
                            throw new ApplicationException(string.Format("point[{0}]=={1} is null (call route.GetRoutePointsFromOIDs)", 
                                i, finishedPointOIDs[i].ToStringRepresentation()));
                        }
                    }
                    using (TransactionWithEventsMarker transaction = new TransactionWithEventsMarker(_UserSession.EventsManager, _UserSession.TransactionManager))
                    {
                        _EventConcentrator.OnBeforePointsFinished(context, finishedPointOIDs);
                        // When every point already had a date, nothing is written and the context
                        // is not updated. Both events and the start of the next step still run.
                        if (pointsProperty.Count != 0) 
                        { 
                            SetPropsAndVerify update = new SetPropsAndVerify(_UserSession.ObjectDataManager) ;
                            update.SetPropsAndVerifyResultEx(pointsProperty) ; 
                            // Once the store has accepted the dates, the same values are applied
                            // to the route context, which Steps then receives.
                            PointsUpdater.UpdateRoutesPoints(context, pointsProperty) ;
                        }
                        _EventConcentrator.OnAfterPointsFinished(context, finishedPointOIDs);
                        RouteStarter routeStarter = new RouteStarter(_UserSession, _RoutePointsSpecialReplacerFactory, _RouteContextsHolder, _EventConcentrator) ;
                        Steps steps = new Steps(_UserSession, _RouteContextsHolder, _EventConcentrator, routeStarter) ;
                        // The next step is started before Commit, inside the same transaction as
                        // the finish dates.
                        steps.StartNextStep(context, finishedPointOIDs, categoriesNextToFinishedPointOIDs) ;
                        transaction.Commit();
                    }
                }
            }
            catch (Exception exception) {
                traceExceptionIf = exception.ToString() ;
                // The workflow log is only an extra trace. Any failure while producing it is
                // swallowed, so the exception rethrown is the original one.
                try {
                    InformationLogging logging = new InformationLogging(_UserSession.ObjectDataManager) ;
                    List<string> lines = new List<string>() ;
                    logging.LogWorkflow(routeOID, lines);
                    foreach (string line in lines) {
                        TraceSources.Routes.Instance.TraceInformation(line) ;
                    }
                
                } catch (Exception) {
                    // silently
                }
                // Rethrowing this way keeps the original stack trace.
                throw;
            }
            finally {
                TraceSources.Routes.Instance.TraceInformation("SetPointFinished (end): {0} {1}", traceContext, traceExceptionIf);
                TraceSources.Routes.Instance.TraceInformation("");
            }
        }
    }
}
