using System.Collections.Generic;

using DSDataExtensions = global::DS.OIDExtensions;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Converters = global::Dravodor.JalmeZo.ApplicationServer.Converters;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
	/// <summary>
	/// Display data for one route: the route itself, its state, its point holders and its point
	/// node hierarchy.
	/// </summary>
	public class BaseRouteInfoHolder
    {
		protected Route _Route;
        /// <summary>
        /// The state of the route.
        /// </summary>
        protected RouteState _State;

        /// <summary>
        /// The hierarchycal structure of the route.
        /// </summary>
        private Dictionary<OID, PointNode> _PointNodes = new Dictionary<OID, PointNode>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// The hierarchycal structure of the route.
        /// </summary>
        public Dictionary<OID, PointNode> PointsNodes
        {
            // Returns the live map, not a copy; the data holder clears and refills it in place.
            get { return _PointNodes; }
        }

        /// <summary>
        /// The index where this route should be placed in a group of routes.
        /// </summary>
        public int SortIndex { get; set; }

        /// <summary>
        /// Stays null until the points are built; the data holder uses null here together with an
        /// empty node map to decide whether to build them.
        /// </summary>
        public BaseRoutePointInfoHolder[] Points { get; set; }

        public RouteState State
        {
            get { return _State; }
            set { _State = value; }
        }

        public Route Route
        {
            get { return _Route; }
            set { _Route = value; }
        }
    }
}
