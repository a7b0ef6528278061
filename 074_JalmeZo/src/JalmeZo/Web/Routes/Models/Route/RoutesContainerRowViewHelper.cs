/*
 * Prepares what one row of the routes container renders, where a row is either a whole route or a
 * single route point. Given non-null row info, the constructor initializes a visualization helper
 * and computes in one pass the CSS class, the HTML data attributes carrying the route OID and the
 * remove and stop permissions, and the HTML-encoded title attributes. GetCellData then gives the
 * text of one grid column for a route point row, choosing the value by the column's property tag,
 * and RouteRowColspanCount gives how many cells a route row spans.
 */
using System;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace JalmeZo.Web.Routes.Models.Route
{
    public class RoutesContainerRowViewHelper
    {
        #region Поля
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly RoutesGridRowInfo _RoutesGridRowInfo;
        private readonly RouteVisulationHelper _RouteVisulationHelper;
        #endregion

        #region Конструкторы
        /// <summary>
        /// With null row info the constructor stops early: nothing is initialized, and IsRoute,
        /// IsRoutePoint and IsValid all return false.
        /// </summary>
        public RoutesContainerRowViewHelper(IJalmeZoSession jalmeZoSession, RoutesGridRowInfo routesGridRowInfo)
        {
            _JalmeZoSession = jalmeZoSession;
            if (routesGridRowInfo == null)
            {
                return;
            }
            _RoutesGridRowInfo = routesGridRowInfo;
            _RouteVisulationHelper = new RouteVisulationHelper();

            _Initialize();
        }
        #endregion

        private void _Initialize()
        {
            // One RouteManager serves all the permission checks for this row and is disposed at
            // the end.
            using (RouteManager routeManager = new RouteManager(_JalmeZoSession))
            {
                // Route is tested first, so row info carrying both a route and a point is treated
                // as a route row.
                if (IsRoute)
                {
                    BaseRouteInfoHolder routeInfoHolder = _RoutesGridRowInfo.Route;

                    _RouteVisulationHelper.Inintialize(routeInfoHolder);

                    AdditionalClass = "Route";
                    // The attributes are joined as text with surrounding spaces so they can be
                    // placed straight into the row's tag. data-canRemove and data-canStop appear
                    // only when the manager allows them and are otherwise absent, never set to
                    // false.
                    AdditionalData = " data-routeOID=" + routeInfoHolder.Route.OID.ToStringRepresentation() + " ";
                    AdditionalData += " data-IsRoute=true ";
                    if (routeManager.CanRemoveRoute(routeInfoHolder.Route.OID))
                    {
                        AdditionalData += " data-canRemove=true ";
                    }

                    // The route object is opened only for the stop check and is disposed by the
                    // using block.
                    using (IObjectHolder routeObject = _JalmeZoSession.OpenObject(routeInfoHolder.Route.OID))
                    {
                        if (routeManager.CanStopRoute(routeObject))
                        {
                            AdditionalData += " data-canStop=true ";
                        }
                    }
                    // data-canallstop depends only on the user's membership in the workflow
                    // cancellation group, not on this route.
                    if (_JalmeZoSession.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupWorkflowCancellation })[0])
                    {
                        AdditionalData += " data-canallstop=true ";
                    }

                    // Both attribute values are HTML-encoded; the description is the route's state
                    // as text.
                    Title = string.Format("title='{0}' title-description='{1}' ", System.Web.HttpUtility.HtmlEncode(routeInfoHolder.Route.DisplayName), System.Web.HttpUtility.HtmlEncode(RoutesStateCalculator.GetRouteStateString(routeInfoHolder.State)));
                    RouteDisplayName = routeInfoHolder.Route.DisplayName;
                }
                else
                {
                    // For a point row, the data attributes carry the OID of the route that owns
                    // the point, and the remove and stop checks are made against that route.
                    BaseRoutePointInfoHolder routePointInfoHolder = _RoutesGridRowInfo.RoutePoint;

                    _RouteVisulationHelper.Inintialize(routePointInfoHolder);

                    AdditionalClass = "RoutePoint";
                    AdditionalData = " data-routeOID=" + routePointInfoHolder.Route.Route.OID.ToStringRepresentation() + " ";
                    AdditionalData += " data-IsRoute=false ";
                    if (routeManager.CanRemoveRoute(routePointInfoHolder.Route.Route.OID))
                    {
                        AdditionalData += " data-canRemove=true ";
                    }
                    using (IObjectHolder routeObject = _JalmeZoSession.OpenObject(routePointInfoHolder.Route.Route.OID))
                    {
                        if (routeManager.CanStopRoute(routeObject))
                        {
                            AdditionalData += " data-canStop=true ";
                        }
                    }

                    // IconTitle carries the point's name with its state as the description, while
                    // Title carries only the state; RouteDisplayName stays unset for point rows.
                    String title = routePointInfoHolder.Point.DisplayName;
                    String pointStateString = PointStateInfo.FromState(routePointInfoHolder.PointState).Description;
                    IconTitle = String.Format(" title='{0}' title-description='{1}' ", System.Web.HttpUtility.HtmlEncode(title), System.Web.HttpUtility.HtmlEncode(pointStateString));
                    Title = String.Format(" title='{0}' ", System.Web.HttpUtility.HtmlEncode(pointStateString));
                }
            }
        }

        public bool IsValid
        {
            get
            {
                return IsRoute || IsRoutePoint;
            }
        }

        public bool IsRoute
        {
            get
            {
                if (_RoutesGridRowInfo == null)
                {
                    return false;
                }
                return _RoutesGridRowInfo.Route != null;
            }
        }

        public Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Route Route
        {
            get
            {
                if (_RoutesGridRowInfo == null || _RoutesGridRowInfo.Route == null)
                {
                    return null;
                }
                return _RoutesGridRowInfo.Route.Route;
            }
        }

        public Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RoutePoint RoutePoint
        {
            get
            {
                if (_RoutesGridRowInfo == null || _RoutesGridRowInfo.RoutePoint == null)
                {
                    return null;
                }
                return _RoutesGridRowInfo.RoutePoint.Point;
            }
        }

        public bool IsRoutePoint
        {
            get
            {
                if (_RoutesGridRowInfo == null)
                {
                    return false;
                }
                return _RoutesGridRowInfo.RoutePoint != null;
            }
        }

        public String AdditionalClass { get; private set; }

        public String AdditionalData { get; private set; }

        /// <summary>
        /// ImageName, Tag and Style come from the visualization helper set up in the constructor,
        /// so they need non-null row info.
        /// </summary>
        public String ImageName
        {
            get
            {
                return _RouteVisulationHelper.ImageName;
            }
        }

        public String Tag
        {
            get
            {
                return _RouteVisulationHelper.Tag;
            }
        }

        public String Style
        {
            get
            {
                return _RouteVisulationHelper.Style;
            }
        }

        public String Title { get; private set; }

        public String IconTitle { get; private set; }

        public String RouteDisplayName { get; private set; }

        /// <summary>
        /// Reads the settings straight from the row info, so it needs the row info to be non-null.
        /// </summary>
        public RouteGridFieldSettings[] RouteGridFieldSettings
        {
            get
            {
                return _RoutesGridRowInfo.RouteGridFieldSettings;
            }
        }

        /// <summary>
        /// Route rows and rows with null info return an empty string. For a point row the column's
        /// tag selects the value, and an unmatched tag, or a matched branch that yields nothing,
        /// falls through to an empty string.
        /// </summary>
        public String GetCellData(RouteGridFieldSettings routeGridFieldSetting)
        {
            if (!IsRoutePoint)
            {
                return String.Empty;
            }
            BaseRoutePointInfoHolder routePointIH = _RoutesGridRowInfo.RoutePoint;
            // Tags are compared with IsEquals in a fixed order, and the first match wins.
            if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag))
            {
                return routePointIH.AuthorDisplayName;
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag))
            {
                String executor = routePointIH.ExecutorDisplayName;
                // Either placeholder name from the resources is shown as an empty cell.
                if (String.Equals(executor, Resources.WithoutName) || String.Equals(executor, Resources.Unnamed))
                {
                    return String.Empty;
                }
                return executor;
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag))
            {
                return routePointIH.TaskText;
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag))
            {
                // The estimated, start and finish dates come from the point object itself, while
                // the examination, report and creation dates come from the info holder.
                return _GetDateTimeValue(routePointIH.Point.EstimatedFinishDate);
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.Controllable.Attributes.Control.Tag))
            {
                // Получаем кем управляется
                IPropertyValueHolder[][] propertiesValues = _JalmeZoSession.GetObjectsProperties(new[] { routePointIH.Point.OID }, new [] { Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.Controllable.Attributes.Control.Tag });
                // Reads the point's control property from the server; a null result or a missing
                // property gives an empty cell.
                if (propertiesValues == null)
                {
                    return String.Empty;
                }
                if (propertiesValues[0][0].Exists == false)
                {
                    return String.Empty;
                }
                // The control value is read as an OID and resolved to a display name with a second
                // server call.
                DS.OID controlledByOID = propertiesValues[0][0].Property.GetoidVal();
                return _JalmeZoSession.GetObjectsDisplayNames(new[] { controlledByOID })[0];
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag))
            {
                return _GetDateTimeValue(routePointIH.ExecutorExaminationDate);
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT))
            {
                return routePointIH.ReportText;
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE))
            {
                return _GetDateTimeValue(routePointIH.ReportDate);
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE))
            {
                // An empty or unspecified document type falls through to the empty result.
                if (!routePointIH.Type.IsEmptyOrUnspecified())
                {
                    return _JalmeZoSession.GetObjectsDisplayNames(new[] { routePointIH.Type })[0];
                }
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.StartDate.Tag))
            {
                return _GetDateTimeValue(routePointIH.Point.BeginDate);
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag))
            {
                return _GetDateTimeValue(routePointIH.Point.FinishDate);
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime))
            {
                return _GetDateTimeValue(routePointIH.CreationDate);
            }
            else if (routeGridFieldSetting.Tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x80340002u)))
            {
                // The point is looked up in the route's node map and shown as its zero-based step
                // plus one, so step 0 shows "1"; a point not in the map gives an empty cell.
                PointNode pointNode = null;
                if (routePointIH.Route.PointsNodes.TryGetValue(routePointIH.Point.OID, out pointNode))
                {
                    return (pointNode.Step + 1).ToString();
                }
            }
            return string.Empty;
        }

        private String _GetDateTimeValue(DateTime dateTime)
        {
            // DateTime.MinValue stands for an unset date and gives an empty cell; other dates use
            // the current culture's default format.
            if (dateTime != DateTime.MinValue)
            {
                return dateTime.ToString();
            }
            return String.Empty;
        }

        public String RouteRowColspanCount
        {
            get
            {
                // Starts at 1 and adds one for each visible column setting, the first three
                // included; for example, three visible settings give "4". The result is formatted
                // with the invariant culture.
                int RouteRowColspanCount = 1;
                foreach (RouteGridFieldSettings routeGridFieldSetting in RouteGridFieldSettings)
                {
                    if (routeGridFieldSetting.Visible)
                    {
                        RouteRowColspanCount += 1;
                    }
                }
                return RouteRowColspanCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
