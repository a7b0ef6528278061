/*
 * Fills a BaseRoutePointInfoHolder for one route point. Attributes come from a single session
 * query, route and state data come from the arguments, and author and executor names come from the
 * INames cache. Attributes that are absent leave the matching holder members unchanged. Author and
 * executor names are always reset to empty first.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
    using System;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RoutePoint;
    using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

    /// <summary>
    /// Предоставляет способы для заполнения <see cref="BaseRoutePointInfoHolder"/> информацией.
    /// </summary>
    internal class PointProperties
    {
        private IJalmeZoSession _Session;
        /// <summary>
        /// This tag has the same value as SchemaEDMS.TagReportDate, which the state calculator
        /// reads.
        /// </summary>
        protected TPropertyTag EDMS_FIELD_REPORT_DATE = PropertyTag.FromUInt32(0x50A50040);

        protected TPropertyTag EDMS_FIELD_EXECUTOR_REPORT = PropertyTag.FromUInt32(0x50A9001E);

        protected TPropertyTag EDMS_FIELD_DOC_TYPE = PropertyTag.FromUInt32(0x50AC0F00);


        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="session">Сессия объектной модели.</param>
        public PointProperties(IJalmeZoSession session)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            _Session = session;
        }

        /// <summary>
        /// Expects point, pointStateInfo, routeHolder and resultPointHolder to be non-null, because
        /// each is dereferenced without a check. namesCache is used only when the point has an
        /// author or an executor.
        /// </summary>
        public void LoadPropertiesTo(RoutePoint point,
            PointStateInfo pointStateInfo,
            BaseRouteInfoHolder routeHolder,
            INames namesCache,
            BaseRoutePointInfoHolder resultPointHolder)
        {
            var objextOID = point.OID;

            // Queries one object and takes row [0]. Cell positions in that row follow the order of
            // the tags in this array, which is what the values[n] indexes below rely on.
            var propertyResult = this._Session.GetObjectsProperties(
                new[] { objextOID }, new[] 
                { 
                    PropertyTags.ObjectCreationTime, 
                    PropertyTags.DisplayName, 
                    EDMS_FIELD_REPORT_DATE,
                    EDMS_FIELD_EXECUTOR_REPORT,
                    Schema.RoutePoint.Attributes.Content.Tag,
                    EDMS_FIELD_DOC_TYPE,
                    Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Attributes.AttachedFiles.Tag
                })[0];


            // State and color are copied from pointStateInfo, so the caller must compute the state
            // beforehand, for example through PointsStateCalculator.
            resultPointHolder.Point = point;
            resultPointHolder.PointState = pointStateInfo.State;
            resultPointHolder.PointStateColor = pointStateInfo.StateColor;
            resultPointHolder.Route = routeHolder;

            PointNode node = null;
            // PointNode is assigned only when the route knows this point. Otherwise the holder
            // keeps whatever PointNode it already had.
            if (routeHolder.PointsNodes.TryGetValue(point.OID, out node))
            {
                resultPointHolder.PointNode = node;
            }

            // If the query gives no row, every attribute-based member keeps its previous value.
            var values = propertyResult;
            if (values != null)
            {
                // Date attributes are stored as file-time values and are converted to local
                // DateTime with DateTime.FromFileTime.
                if (values[0].Exists)
                {
                    resultPointHolder.CreationDate = DateTime.FromFileTime(
                        values[0].Property.GettVal());
                }

                if (values[2].Exists)
                {
                    resultPointHolder.ReportDate = DateTime.FromFileTime(
                        values[2].Property.GettVal());
                }

                if (values[3].Exists)
                {
                    resultPointHolder.ReportText = values[3].Property.GetstrVal();
                }

                if (values[4].Exists)
                {
                    resultPointHolder.TaskText = values[4].Property.GetstrVal();
                }

                if (values[5].Exists)
                {
                    resultPointHolder.Type = values[5].Property.GetoidVal();
                }

                if (values[6].Exists)
                {
                    resultPointHolder.ExecutorExaminationDate = DateTime.FromFileTime(
                        values[6].Property.GettVal());
                }

                // The mere existence of the attached-files attribute sets the flag. It is never
                // set to false here, so a holder that is reused keeps an earlier true.
                if (values[7].Exists)
                {
                    resultPointHolder.HasAttachment = true;
                }
            }

            // Names default to empty so that a point without an author or executor shows a blank
            // cell rather than a stale one.
            resultPointHolder.AuthorDisplayName = string.Empty;
            if (!point.AuthorOID.IsEmptyOrUnspecified())
            {
                resultPointHolder.AuthorDisplayName = namesCache.GetName(point.AuthorOID);
            }

            resultPointHolder.ExecutorDisplayName = string.Empty;
            if (!point.ExecutorOID.IsEmptyOrUnspecified())
            {
                resultPointHolder.ExecutorDisplayName = namesCache.GetName(point.ExecutorOID);
            }
        }
    }
}
