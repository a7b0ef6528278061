/*
 * RouteStep groups route points that run in parallel and appends them to an existing route object.
 * AddToRoute creates every point of the step and, when the route already has points, links each
 * current end point to all of the new points through NextRoutePoints, so successive calls chain
 * steps in the order they are made.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using DS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils
{
    /// <summary>
    /// Route step (may consist of several parallel tasks)
    /// </summary>
    public class RouteStep
    {
        private IObjectDataManager _Obj;
        private RoutePoint[] _Points;
        private OID _RouteID;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="routeID"></param>
        /// <param name="points"></param>
        public RouteStep(IObjectDataManager obj, OID routeID, RoutePoint[] points)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _Points = points;
            // A step needs at least one point and a non-empty route ID; the route object itself
            // must already exist in the store when AddToRoute runs.
            if (_Points == null || _Points.Length == 0) throw new ArgumentException("points");
            _RouteID = routeID;
            if (_RouteID.IsEmptyOrUnspecified()) throw new ArgumentException("routeID");
        }

        /// <summary>
        /// Points of the current step
        /// </summary>
        public RoutePoint[] Points
        {
            get
            {
                return _Points;
            }
        }

        /// <summary>
        /// Adds a step to the specified route
        /// </summary>
        public void AddToRoute()
        {
            // The existing points are read before any new point is created, so the new points of
            // this step are never taken for end points.
            var routePoints = _Obj.GetChildren(_RouteID, BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag);
            if (routePoints == null || routePoints.Length == 0)
            {
                // In the first step the points are created with no predecessor links, so all of
                // them start in parallel.
                for (int i = 0; i < _Points.Length; i++)
                {
                    _Points[i].Create(this._RouteID);
                }
            }
            else
            {
                // Add the new points to all points of the route, which are the last in the route
                var childrenCounts = _Obj.GetChildrenCount(routePoints, TPropertyTagExtensions.CreateArray(BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag, routePoints.Length), true);
                // childrenCounts lines up with routePoints by index, and a point with no
                // NextRoutePoints is an end point; for a route A→B, A counts 1 and B counts 0, so
                // only B is an end.
                List<OID> lastRoutPoints = new List<OID>();
                for (int i = 0; i < routePoints.Length; i++)
                {
                    if (childrenCounts[i] == 0)
                    {
                        lastRoutPoints.Add(routePoints[i]);
                    }
                }
                OID[] endPoints;
                // If every existing point has a successor, this throws before any new point is
                // created.
                if (lastRoutPoints.Count == 0) throw new ApplicationException(Resources.InvalidWorkflowStructureNoLastPoints);
                else endPoints = lastRoutPoints.ToArray();

                OID[] points = new OID[_Points.Length];
                for (int i = 0; i < _Points.Length; i++)
                {
                    var pnt = _Points[i].Create(_RouteID);
                    points[i] = pnt;
                }

                // Each end point receives all new points as successors: with end points B1 and B2
                // and new points C and D, both B1 and B2 link to C and D.
                for (int i = 0; i < endPoints.Length; i++)
                {
                    _Obj.AddChildren(endPoints[i], BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag, points);
                }
            }
        }
    }
}
