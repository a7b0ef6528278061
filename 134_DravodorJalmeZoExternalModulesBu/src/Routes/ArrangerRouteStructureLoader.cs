/*
 * Builds a graph of PointNode objects for a route so it can be shown step by step.
 * GetArrangerRouteStructure loads the route through the context holder, creates one node per route
 * point, links each node to the nodes named in its NextPointsOIDs, and takes the route's first
 * points as roots. _SetStep then walks the graph depth first, giving each node its longest
 * distance from a root and throwing InvalidRouteException on a cycle. When the full structure is
 * not requested, _NormalizeStructure relinks the nodes so that every node at step n has all nodes
 * of step n+1 as its children.
 */
using System;
using System.Collections.Generic;

using DS;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    internal class ArrangerRouteStructureLoader
    {
        private ApplicationServer.ISession _Session;
        private IRouteContextsHolder _RouteContextsHolder;

        public ArrangerRouteStructureLoader(ApplicationServer.ISession userSession, IRouteContextsHolder routeContextsHolder)
        {
            _Session = userSession ?? throw new ArgumentNullException("userSession");
            _RouteContextsHolder = routeContextsHolder ?? throw new ArgumentNullException("routeContextsHolder");
        }

        /// <summary>
        /// Returns null, not an empty array, when the route has no points, and throws
        /// ArgumentException for an empty or unspecified route OID; the roots are returned with
        /// their steps already set.
        /// </summary>
        public PointNode[] GetArrangerRouteStructure(OID routeOID, bool fullStructure)
        {
            if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(routeOID))
            {
                throw new ArgumentException("routeOID", "routeOID");
            }

            // The OID comparer makes lookups match OIDs by value, which the linking pass below
            // depends on.
            Dictionary<OID, PointNode> pointOIDToPointNode = new Dictionary<OID, PointNode>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            List<PointNode> firstSteps = new List<PointNode>();

            using (RouteContext context = _RouteContextsHolder.GetContext(_Session, routeOID, RouteQueryContext.None))
            {
                RoutePoint[] routePoints = context.Route.Points;

                if (routePoints == null || routePoints.Length == 0)
                {
                    return null;
                }

                // All nodes are created before any are linked, so a NextPointsOIDs entry can refer
                // to a point that comes later in the array; a duplicate point OID keeps only the
                // last node.
                for (int i = 0; i < routePoints.Length; i++)
                {
                    PointNode pn = new PointNode() { PointOID = routePoints[i].OID };
                    pointOIDToPointNode[routePoints[i].OID] = pn;
                }

                for (int i = 0; i < routePoints.Length; i++)
                {
                    OID pointOID = routePoints[i].OID;

                    PointNode pn;

                    if (pointOIDToPointNode.TryGetValue(pointOID, out pn))
                    {
                        OID[] nextPointsOIDs = routePoints[i].NextPointsOIDs;

                        if (nextPointsOIDs != null && nextPointsOIDs.Length > 0)
                        {
                            List<PointNode> list = new List<PointNode>();

                            for (int j = 0; j < nextPointsOIDs.Length; j++)
                            {
                                PointNode pn2;

                                // A next-point OID that is not one of this route's points is
                                // dropped silently.
                                if (pointOIDToPointNode.TryGetValue(nextPointsOIDs[j], out pn2))
                                {
                                    list.Add(pn2);
                                }
                            }

                            // A point without successors never gets Children assigned here, so it
                            // stays a leaf.
                            pn.Children = list.ToArray();
                        }
                    }
                }

                OID[] firstPoints = context.Route.GetFirstPoints();

                for (int i = 0; i < firstPoints.Length; i++)
                {
                    PointNode pn;

                    if (pointOIDToPointNode.TryGetValue(firstPoints[i], out pn))
                    {
                        firstSteps.Add(pn);
                    }
                }

                // Holds the points on the path currently being walked, so a point reached again
                // while still on that path shows a cycle.
                Dictionary<OID, int> antiStackOverflow = new Dictionary<OID, int>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

                // Roots start at step 0, and the path dictionary starts empty so that only points
                // on the current path count as repeats.
                _SetStep(firstSteps.ToArray(), 0, antiStackOverflow);
            }

            // Normalization runs after every Step is final, because it groups nodes by Step.
            if (!fullStructure)
            {
                _NormalizeStructure(firstSteps);
            }

            return firstSteps.ToArray();
        }

        /// <summary>
        /// Groups every reachable node by Step, then sets each node's Children to all nodes of the
        /// next step, or to null for the last step. Example: A at step 0 with children B and C at
        /// step 1, where only C leads to D at step 2; afterwards B also gets D as a child.
        /// </summary>
        private void _NormalizeStructure(List<PointNode> pointNodes)
        {
            if (pointNodes == null || pointNodes.Count < 1)
            {
                return;
            }

            // The inner dictionaries are used as sets keyed by the node itself, with null values,
            // so a node reached along several paths is stored once per step.
            Dictionary<int, Dictionary<PointNode, object>> dicStepToPointNodes = new Dictionary<int, Dictionary<PointNode, object>>();

            _FillDictionary(dicStepToPointNodes, pointNodes.ToArray());

            int[] allSteps = Sets.GetKeyArray<int, Dictionary<PointNode, object>>(dicStepToPointNodes);

            if (allSteps.Length < 1)
            {
                return;
            }

            List<int> allStepsList = new List<int>(allSteps);

            allStepsList.Sort();

            // The loop runs over step numbers 0 to count minus 1. The steps have no gaps, because
            // a node at step k is reached from a parent at step k-1. A step's Children are
            // rewritten before the next step is processed, which is safe because the grouping was
            // completed beforehand.
            for (int step = 0; allStepsList.Count > step; ++step)
            {
                Dictionary<PointNode, object> pointNodesCurrent;

                if (dicStepToPointNodes.TryGetValue(step, out pointNodesCurrent))
                {
                    PointNode[] pointNodesNext = null;
                    Dictionary<PointNode, object> pointNodesNextDic;

                    if (dicStepToPointNodes.TryGetValue(step + 1, out pointNodesNextDic))
                    {
                        pointNodesNext = Sets.GetKeyArray<PointNode, object>(pointNodesNextDic);
                    }

                    PointNode[] currents = Sets.GetKeyArray<PointNode, object>(pointNodesCurrent);

                    for (int j = 0; j < currents.Length; j++)
                    {
                        currents[j].Children = pointNodesNext;
                    }
                }
            }
        }

        private void _FillDictionary(Dictionary<int, Dictionary<PointNode, object>> dicStepToPointNodes, PointNode[] pointNodes)
        {
            if (pointNodes == null || pointNodes.Length < 1)
            {
                return;
            }

            for (int i = 0; i < pointNodes.Length; i++)
            {
                Dictionary<PointNode, object> pointNodesDic;

                if (!dicStepToPointNodes.TryGetValue(pointNodes[i].Step, out pointNodesDic))
                {
                    pointNodesDic = new Dictionary<PointNode, object>();
                }

                pointNodesDic[pointNodes[i]] = null;
                dicStepToPointNodes[pointNodes[i].Step] = pointNodesDic;

                // The recursion follows the original Children links, so it must run before any
                // node is relinked.
                _FillDictionary(dicStepToPointNodes, pointNodes[i].Children);
            }
        }

        /// <summary>
        /// Walks depth first with the current path depth in step, so a node reached by paths of
        /// length 1 and 3 ends with Step 3. A node is visited once for every path that leads to it.
        /// </summary>
        private void _SetStep(PointNode[] pointNodes, int step, Dictionary<OID, int> antiStackOverflow)
        {
            if (pointNodes == null || pointNodes.Length < 1)
            {
                return;
            }

            for (int i = 0; i < pointNodes.Length; i++)
            {
                PointNode pn = pointNodes[i];

                pn.Step = Math.Max(step, pn.Step);

                PointNode[] children = pn.Children;

                int anti;

                // A node already on the current path is rejected; this marks a cycle and stops
                // the recursion.
                if (antiStackOverflow.TryGetValue(pn.PointOID, out anti))
                {
                    throw new InvalidRouteException(string.Format("Invalid recursive worflow structure: pointID={0}", OIDExtensions.ToStringRepresentation(pn.PointOID)));
                }

                // The point is recorded before its children are descended and removed afterwards.
                // Only ancestors on the current path can trigger the exception, so two branches
                // that meet at the same point are not treated as a cycle.
                antiStackOverflow[pn.PointOID] = pn.Step;

                _SetStep(children, step + 1, antiStackOverflow);

                antiStackOverflow.Remove(pn.PointOID);
            }
        }
    }
}
