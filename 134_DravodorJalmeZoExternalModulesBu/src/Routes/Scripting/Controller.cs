/*
 * Runs server-side scripts attached to routes and route points when the route manager reports
 * lifecycle events. On construction it subscribes to new route contexts and asks each one to load
 * the Script attribute of routes and points. Handlers read that attribute only for routes or
 * points whose category is or inherits from the scripted-object category. Each run gets a
 * ScriptContext with the route context, session, event type and target OID, and a nested run for
 * the same target on one thread reuses that context. When a point script fails, the point is
 * marked taken off concordance, given the error text and finished.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Scripting
{
    /// <summary>
    /// The instance field _Recursion is shared between threads and is touched only under a lock,
    /// while the two static fields are kept per thread.
    /// </summary>
    internal class Controller : Dravodor.TemplateLibrary.Disposable, IRouteManagerEventsNotificatable
    {
        /// <summary>
        /// Kept only so that Dispose can unsubscribe from the holder.
        /// </summary>
        IRouteContextsHolder _ContextsHolder;

        /// <summary>
        /// Per-thread map from a target OID to the ScriptContext of the script currently running
        /// for it. It exists only while at least one script runs on the thread and is set back to
        /// null when the last entry is removed.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<OID, ScriptContext> _RunningPoints;

        /// <summary>
        /// True on this thread while a failed point is being finished, so any script run entered in
        /// the meantime returns without executing.
        /// </summary>
        [ThreadStatic]
        private static bool _InError;

        public Controller(IRouteContextsHolder contextsHolder)
        {
            if (contextsHolder == null)
                throw new ArgumentNullException("contextsHolder");
            _ContextsHolder = contextsHolder;
            _ContextsHolder.RouteContextCreated += new RouteContextCreatedEventHandler(_RouteContextsHolder_RouteContextCreated);
        }

        /// <summary>
        /// Adds the Script tags to every new context; the script lookups below search the
        /// additional properties of routes and points for exactly these tags.
        /// </summary>
        void _RouteContextsHolder_RouteContextCreated(object sender, RouteContextCreatedEventArgs e)
        {
            e.RouteContext.AdditionalTagsForRoute.Add(Schema.Route.Attributes.Script.Tag);
            e.RouteContext.AdditionalTagsForRoutePoint.Add(Schema.RoutePoint.Attributes.Script.Tag);
        }

        #region Scripting
        /// <summary>
        /// Executes one script for one target. A nested call for the same pointOID on the same
        /// thread, such as one from an event raised while the script runs, reuses the existing
        /// ScriptContext with the new event type. The previous type is restored afterwards, so the
        /// outer script sees its own type again. Exceptions from the script are caught here and not
        /// rethrown.
        /// </summary>
        private void _RunScript(OID scriptOID, OID pointOID, IRouteContext evContext, RouteManagerEventType evType)
        {
            if (_InError)
                return;
            
            // This trace call is outside the try, so an exception from it reaches the caller.
            TraceSources.Routes.Instance.TraceInformation("Executing script {0} for point {1} with event type {2}", scriptOID.ToStringRepresentation(), pointOID.ToStringRepresentation(), evType.ToString());

            try
            {
                if (_RunningPoints == null)
                    _RunningPoints = new Dictionary<DS.OID, ScriptContext>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
                bool wasAdded = false;
                ScriptContext sc;
                // Read back only when an existing context was reused; the 0 default is never
                // written, because wasAdded is true in that case.
                RouteManagerEventType oldEvType = 0;
                if (!_RunningPoints.TryGetValue(pointOID, out sc))
                {
                    sc = new ScriptContext();
                    sc[ScriptContextNames.IRouteContext] = evContext;
                    sc[Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.ContextObjectsKeys.ISession] = evContext.Session;
                    sc[ScriptContextNames.RouteManagerEventType] = evType;
                    sc[ScriptContextNames.PointOID] = pointOID;

                    _RunningPoints[pointOID] = sc;
                    wasAdded = true;
                }
                else
                {
                    oldEvType = (RouteManagerEventType)sc[ScriptContextNames.RouteManagerEventType];
                    sc[ScriptContextNames.RouteManagerEventType] = evType;
                }

                try
                {
                    evContext.Session.ScriptingManager.ServerSide.Execute(scriptOID, sc);
                }
                finally
                {
                    // Only the call that created the entry removes it, so nested calls leave the
                    // outer context in place.
                    if (wasAdded)
                    {
                        _RunningPoints.Remove(pointOID);
                        if (_RunningPoints.Count == 0)
                            _RunningPoints = null;
                    }
                    else
                        sc[ScriptContextNames.RouteManagerEventType] = oldEvType;
                }
            }
            catch (Exception ex)
            {
                // For route scripts, pointOID is the route's OID. The failure is handled only when
                // a point is found for the OID and its FinishDate is still DateTime.MinValue;
                // otherwise the exception is dropped.
                RoutePoint[] points = evContext.Route.GetRoutePointsFromOIDs(pointOID);
                if (points != null && points.Length > 0 && points[0] != null && points[0].FinishDate == DateTime.MinValue)
                {
                    // Records the failure on the point: the coordination result becomes the
                    // taken-off-from-concordance value, and the content holds the full exception
                    // text.
                    evContext.Session.ObjectDataManager.SetProperties(pointOID, 
                        ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Coordination.Schema.Result.TakenOffFromConcordanceOID, Schema.RoutePoint.Attributes.CoordinationResult.Tag), 
                        ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(ex.ToString(), Schema.RoutePoint.Attributes.Content.Tag));
                    // _InError is true only for the SetPointFinished call and is cleared in
                    // finally even if that call throws; such an exception then leaves _RunScript.
                    _InError = true;
                    try
                    {
                        evContext.Manager.SetPointFinished(evContext.Route.OID, pointOID);
                    }
                    finally
                    {
                        _InError = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the OID value of the first additional property whose tag type matches the Script
        /// tag type. It returns Unspecified when there are no additional properties or none
        /// matches. Only the tag type is compared.
        /// </summary>
        private OID _GetScriptForRoute(Route3 route3)
        {
            if (route3.AdditionalProperties == null)
                return ApplicationServer.Converters.OID.Unspecified;
            for (int i = 0; i < route3.AdditionalProperties.Length; i++)
            {
                if (route3.AdditionalProperties[i].PropertyTag.Type == Schema.Route.Attributes.Script.Tag.Type)
                    return route3.AdditionalProperties[i].Value.GetoidVal();
            }
            return ApplicationServer.Converters.OID.Unspecified;
        }

        private void _RunRouteScript(IRouteContext context, RouteManagerEventType evType)
        {
            // Only a Route3 exposes AdditionalProperties here, so any other route type is skipped.
            Route3 ir3 = context.Route as Route3;
            if (ir3 == null)
                return;
            OID script = _GetScriptForRoute(ir3);
            if (script.IsUnspecified())
                return;
            _RunScript(script, ir3.OID, context, evType);
        }

        /// <summary>
        /// Runs point scripts for a batch. One IsOrInheritedFrom call checks all categories by
        /// pairing each point's category with the scripted-object category repeated to the same
        /// length, which gives one flag per point. Index i is used for points, hasScript and
        /// pointsOIDs alike, so the returned points must match the requested OIDs in count and
        /// order.
        /// </summary>
        private void _RunPointsScripts(IRouteContext evContext, OID[] pointsOIDs, RouteManagerEventType routeManagerEventType)
        {
            RoutePoint[] points = evContext.Route.GetRoutePointsFromOIDs(pointsOIDs);
            if (points == null)
                return;
            OID [] categoriesOIDs = new OID[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                categoriesOIDs[i] = points[i].CategoryOID;
            }
            bool[] hasScript = evContext.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoriesOIDs, OIDExtensions.CreateArray(
                ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript.Category.OID, categoriesOIDs.Length));
            for (int i = 0; i < points.Length; i++)
            {
                try
                {
                    // Only a RoutePoint2 exposes AdditionalPropepries, so any other point type is
                    // skipped.
                    RoutePoint2 rp2 = points[i] as RoutePoint2;
                    if (rp2 == null)
                        continue;

                    if (!hasScript[i])
                        continue;

                    OID script = _GetScriptForRoutePoint(rp2);
                    // A scripted point with no script attribute is skipped, and the remaining
                    // points in this batch still run.
                    if (script.IsUnspecified())
                        continue;
                    _RunScript(script, pointsOIDs[i], evContext, routeManagerEventType);
                }
                catch
                {
                    // An exception caught here comes from outside the script's own execution, for
                    // example from the failure handling in _RunScript, and the point is then
                    // finished directly. _Recursion, keyed by the context OID, stops a nested
                    // failure for the same context from finishing points again. The nested pass
                    // breaks out of its loop and leaves its remaining points unprocessed.
                    lock (_Recursion)
                    {
                        if (_Recursion.ContainsKey(evContext.OID))
                            break;
                        _Recursion.Add(evContext.OID);
                        try
                        {
                            evContext.Manager.SetPointFinished(evContext.OID, pointsOIDs[i]);
                        }
                        finally
                        {
                            // Removed in finally so that a throwing SetPointFinished does not
                            // leave the context marked; that exception then leaves
                            // _RunPointsScripts.
                            _Recursion.Remove(evContext.OID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Context OIDs whose failed points are being finished, shared by every thread that uses
        /// this controller.
        /// </summary>
        Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary.OIDSet _Recursion = new Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary.OIDSet();

        /// <summary>
        /// Same lookup as _GetScriptForRoute, applied to a point's additional properties.
        /// </summary>
        private OID _GetScriptForRoutePoint(RoutePoint2 rp2)
        {
            if (rp2.AdditionalPropepries == null)
                return ApplicationServer.Converters.OID.Unspecified;
            for (int i = 0; i < rp2.AdditionalPropepries.Length; i++)
            {
                if (rp2.AdditionalPropepries[i].PropertyTag.Type == Schema.RoutePoint.Attributes.Script.Tag.Type)
                    return rp2.AdditionalPropepries[i].Value.GetoidVal();
            }
            return ApplicationServer.Converters.OID.Unspecified;
        }

        #endregion
        #region IRouteManagerEventsNotificatable Members

        /// <summary>
        /// Each route handler runs the route script only when the route's category is or inherits
        /// from the scripted-object category. The three route handlers differ only in the event
        /// type they pass on.
        /// </summary>
        public void OnAfterRouteCreated(IRouteContext evContext)
        {
            if (!evContext.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(evContext.Route.CategoryOID,
                ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript.Category.OID))
                return;
            this._RunRouteScript(evContext, RouteManagerEventType.OnAfterRouteCreated);
        }

        public void OnAfterRouteStarted(IRouteContext evContext)
        {
            if (!evContext.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(evContext.Route.CategoryOID, 
                ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript.Category.OID))
                return;
            this._RunRouteScript(evContext, RouteManagerEventType.OnAfterRouteStarted);
        }

        public void OnAfterRouteFinished(IRouteContext evContext)
        {
            if (!evContext.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(evContext.Route.CategoryOID,
                ApplicationServer.Scripting.ServerSide.Schema.ObjectWithScript.Category.OID))
                return;
            this._RunRouteScript(evContext, RouteManagerEventType.OnAfterRouteFinished);
        }

        /// <summary>
        /// Point handlers skip the route-level category check; each point's own category is checked
        /// inside _RunPointsScripts.
        /// </summary>
        public void OnAfterPointsAdded(IRouteContext evContext, params OID[] pointsOIDs)
        {
            _RunPointsScripts(evContext, pointsOIDs, RouteManagerEventType.OnAfterPointsAdded);
        }

        public void OnBeforePointsDeleted(IRouteContext evContext, params OID[] pointsOIDs)
        {
            _RunPointsScripts(evContext, pointsOIDs, RouteManagerEventType.OnBeforePointsDeleted);
        }

        public void OnBeforePointsStarted(IRouteContext evContext, params OID[] pointsOIDs)
        {
            _RunPointsScripts(evContext, pointsOIDs, RouteManagerEventType.OnBeforePointsStarted);
        }

        public void OnBeforePointsFinished(IRouteContext evContext, params OID[] pointsOIDs)
        {
            _RunPointsScripts(evContext, pointsOIDs, RouteManagerEventType.OnBeforePointsFinished);
        }

        public void OnAfterPointsStarted(IRouteContext evContext, params OID[] pointsOIDs)
        {
            _RunPointsScripts(evContext, pointsOIDs, RouteManagerEventType.OnAfterPointsStarted);
        }

        public void OnAfterPointsFinished(IRouteContext evContext, params OID[] pointsOIDs)
        {
            _RunPointsScripts(evContext, pointsOIDs, RouteManagerEventType.OnAfterPointsFinished);
        }

        #endregion

        /// <summary>
        /// Unsubscribes with a new delegate instance, which still removes the earlier handler
        /// because delegates with the same target and method compare equal. Because the holder
        /// reference is cleared, a second Dispose skips the unsubscribe.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ContextsHolder != null)
                {
                    _ContextsHolder.RouteContextCreated -= new RouteContextCreatedEventHandler(_RouteContextsHolder_RouteContextCreated);
                    _ContextsHolder = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
