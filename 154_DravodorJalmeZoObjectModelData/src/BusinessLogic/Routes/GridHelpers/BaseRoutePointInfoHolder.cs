using System;
using System.Drawing;

using DSDataExtensions = global::DS.OIDExtensions;
using DS;
using Converters = global::Dravodor.JalmeZo.ApplicationServer.Converters;
using Utilities = global::Dravodor.JalmeZo.ApplicationServer.Utilities;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
	/// <summary>
	/// Display data for one route point. State, colour and the point itself can only be set inside
	/// this assembly.
	/// </summary>
	public class BaseRoutePointInfoHolder
    {
		protected RoutePoint _Point;
		/// <summary>
		/// Starts as an empty string, so ReportText is never null unless a null is assigned.
		/// </summary>
		private string _ReportText = string.Empty;
        public PointNode PointNode { get; set; }

        /// <summary>
        /// The index where this route should be placed in a group of routes.
        /// </summary>
        public int SortIndex { get; set; }

        /// <summary>
        /// The date when the report was filled.
        /// </summary>
		/// <remarks>May be <see cref="DateTime.MinValue"/>.</remarks>
        public DateTime ReportDate { get; set; }

        /// <summary>
        /// The date when the executor examinated the route point.
        /// </summary>
		/// <remarks>May be <see cref="DateTime.MinValue"/>.</remarks>
        public DateTime ExecutorExaminationDate { get; set; }

        /// <summary>
        /// The report on the route point.
        /// </summary>
        public string ReportText
        {
            get { return _ReportText; }
            set { _ReportText = value; }
        }

        /// <summary>
        /// The task on the route point.
        /// </summary>
        public string TaskText { get; set; }

        /// <summary>
        /// The type of the route point.
        /// </summary>
        /// <remarks>May be <see cref="DS.OID.Null"/>.</remarks>
        public OID Type { get; set; }

        public DateTime CreationDate { get; set; }

        public string AuthorDisplayName { get; set; }

        public string ExecutorDisplayName { get; set; }

        protected BaseRouteInfoHolder _Route;

        /// <summary>
        /// Holder for the Route associated with this point.
        /// </summary>
        public BaseRouteInfoHolder Route
        {
            get { return _Route; }
            set { _Route = value; }
        }

        protected PointState _PointState;
        public PointState PointState 
        {
            get { return _PointState; }
            internal set { _PointState = value; }
        }

        protected Color _PointStateColor;
        public Color PointStateColor 
        {
            get { return _PointStateColor; }
            internal set { _PointStateColor = value; }
        }

        public RoutePoint Point
        {
            get { return _Point; }
            internal set { _Point = value; }
        }
        /// <summary>
        /// Flag if it has attachment.
        /// </summary>
        public bool HasAttachment { get; set; }

    }
}
