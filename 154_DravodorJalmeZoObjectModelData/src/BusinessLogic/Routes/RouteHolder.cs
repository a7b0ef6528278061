/*
 * Loads the route points stored under one route object, keeps their holders open for later
 * property reads, and sorts their OIDs into numbered levels by following next-point links.
 * LoadPoints must run first. It fills the holder map that GetPropertyValue reads and Dispose
 * releases. It also builds forward and reverse link maps, takes the points without predecessors as
 * level 0, and hands them to _FillPointLevels for the level-by-level walk. ArrangedRoutePoints is
 * a SortedDictionary keyed by level, so iterating it yields the levels in ascending order.
 */
using System;
using System.Collections.Generic;


using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes
{
    using GridHelpers;

    public class RouteHolder : IStateValueProvider, IDisposable
    {
        /// <summary>
        /// The holder is only read from; Dispose releases the point holders loaded from it, not
        /// this holder itself.
        /// </summary>
        public RouteHolder(IObjectHolder objectHolder)
        {
            this._ObjectHolder = objectHolder;
        }

        public SortedDictionary<int, OIDSet> ArrangedRoutePoints
        {
            get
            {
                return this._ArrangedRoutePoints;
            }
        }

        public OIDSet<IObjectHolder> RoutePoints
        {
            get
            {
                return this._RoutePoints;
            }
        }

        public void LoadPoints()
        {
            // Only the levels are cleared here; _RoutePoints keeps its entries, and a repeated
            // load overwrites those whose ids match.
            this._ArrangedRoutePoints.Clear();
            IObjectPropertyHolder routePoints = this._ObjectHolder[Route.Attributes.RoutePoints.Tag];
            OIDSet<OIDSet> routePointToPoints = new OIDSet<OIDSet>();
            OIDSet<OIDSet> pointToRoutePoints = new OIDSet<OIDSet>();
            
            using (IObjectContainer container = routePoints.OpenChildrenObjectsContainer())
            {
                // Turned off so the returned holders stay usable after the container closes; they
                // are kept in _RoutePoints and disposed in Dispose.
                container.AutoDisposeQueryObjects = false;
                IObjectHolder[] routePointsHolders = container.QueryObjects(0, false);
                foreach (IObjectHolder pointHolder in routePointsHolders)
                {
                    this._RoutePoints[pointHolder.Id] = pointHolder;
                    IObjectPropertyHolder nextRoutePoints = pointHolder[RoutePoint.Attributes.NextRoutePoints.Tag];
                    DS.OID[] nextPoints = null;
                    using (IObjectContainer nextRoutePointsContainer = nextRoutePoints.OpenChildrenObjectsContainer())
                    {
                        nextPoints = nextRoutePointsContainer.GetObjectOIDs(0, false);
                    }
                    // Registers every loaded point in the reverse map, with null meaning no
                    // predecessor found yet, so a point that nothing links to still shows up as a
                    // root below.
                    if (!pointToRoutePoints.ContainsKey(pointHolder.Id))
                        pointToRoutePoints[pointHolder.Id] = null;

                    if (nextPoints != null && nextPoints.Length > 0)
                    {
                        OIDSet fromTo = new OIDSet();
                        Sets.FillDictionary(fromTo, nextPoints);
                        routePointToPoints[pointHolder.Id] = fromTo;
                        foreach (DS.OID nextPoint in nextPoints)
                        {
                            OIDSet toFrom;
                            // A null entry may already have been written for this target when it
                            // was loaded, so null is treated like a missing entry and replaced.
                            // Targets that are never loaded as points also gain entries here,
                            // always with a predecessor.
                            if (!pointToRoutePoints.TryGetValue(nextPoint, out toFrom) || toFrom == null)
                            {
                                toFrom = new OIDSet();
                                pointToRoutePoints[nextPoint] = toFrom;
                            }
                            toFrom[pointHolder.Id] = null;
                        }
                    }
                    else
                        routePointToPoints[pointHolder.Id] = null;
                }
                // Roots are points with no predecessor. For A->B, B->C only A qualifies and starts
                // level 0. If every point lies on a cycle, the list is empty and no levels are
                // built.
                List<DS.OID> lookingForPoints = new List<DS.OID>();
                foreach (KeyValuePair<DS.OID, OIDSet> pair in pointToRoutePoints)
                {
                    if (pair.Value == null || pair.Value.Count == 0)
                        lookingForPoints.Add(pair.Key);
                }

                OIDSet processedOIDs = new OIDSet();
                _FillPointLevels(routePointToPoints, lookingForPoints, _ArrangedRoutePoints, 0, processedOIDs);
            }
        }

        /// <summary>
        /// Walks level by level and puts each point at the first level it is reached at. For A-&gt;B,
        /// A-&gt;C, C-&gt;B, B is reached from A, so B lands on level 1, not level 2. processedOIDs
        /// stops cycles from recursing forever and keeps each point on exactly one level.
        /// </summary>
        private static void _FillPointLevels(
            OIDSet<OIDSet> routePointToPoints,
            IList<DS.OID> pointOIDs,
            SortedDictionary<int, OIDSet> arrangedRoutePoints,
            int routeLevel,
            OIDSet processedOIDs)
        {
            List<DS.OID> nextLevelPoints = new List<DS.OID>();
            for (int i = 0; i < pointOIDs.Count; i++)
            {
                if (!processedOIDs.ContainsKey(pointOIDs[i]))
                {
                    processedOIDs[pointOIDs[i]] = null;
                    OIDSet currentLevel;
                    if (!arrangedRoutePoints.TryGetValue(routeLevel, out currentLevel))
                    {
                        currentLevel = new OIDSet();
                        arrangedRoutePoints[routeLevel] = currentLevel;
                    }

                    currentLevel[pointOIDs[i]] = null;
                    OIDSet nextPoints;
                    if (routePointToPoints.TryGetValue(pointOIDs[i], out nextPoints))
                    {
                        if (nextPoints != null)
                        {
                            nextLevelPoints.AddRange(Sets.GetKeyArray(nextPoints));
                        }
                    }
                }
            }
            if (nextLevelPoints.Count > 0)
            {
                _FillPointLevels(
                    routePointToPoints, nextLevelPoints,
                    arrangedRoutePoints, routeLevel + 1, processedOIDs);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the point holders kept open by LoadPoints and empties the map, so
        /// GetPropertyValue returns null for every OID afterwards.
        /// </summary>
        public void Dispose()
        {
            foreach (KeyValuePair<DS.OID, IObjectHolder> pointPair in this.RoutePoints)
            {
                pointPair.Value.Dispose();
            }
            this.RoutePoints.Clear();
        }

        #endregion

        #region IStateValueProvider Members

        /// <summary>
        /// Answers only for points loaded by LoadPoints. An unknown OID, a property that does not
        /// exist, or a property without an existing value all give null.
        /// </summary>
        public DS.PropertyValue? GetPropertyValue(DS.OID oid, DS.TPropertyTag tag)
        {
            IObjectHolder holder = null;
            if (!this.RoutePoints.TryGetValue(oid, out holder))
                return null;

            IObjectPropertyHolder prop = holder[tag];
            if (!prop.Exists)
                return null;

            if (prop.PropertyValueHolder != null && prop.PropertyValueHolder.Exists)
                return prop.PropertyValueHolder.Property;

            return null;
        }

        #endregion

        private IObjectHolder _ObjectHolder;

        private SortedDictionary<int, OIDSet> _ArrangedRoutePoints = new SortedDictionary<int, OIDSet>();

        private OIDSet<IObjectHolder> _RoutePoints = new OIDSet<IObjectHolder>();
    }
}
