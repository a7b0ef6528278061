/*
 * Answers property values of route points for state calculation. Start date, finish date and the
 * active flag come straight from the in-memory RoutePoint objects given to the constructor.
 * Examine date, report date, plan date and coordination result are fetched for all points in one
 * session call the first time any of them is asked for, then served from a per-point array.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DSDataExtensions = global::DS.OIDExtensions;
using DSDataTPropertyTagExtensions = global::DS.TPropertyTagExtensions;
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Utilities = Dravodor.JalmeZo.ApplicationServer.Utilities;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

using Routes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
    internal class DefaultStateValueProvider : IStateValueProvider
    {
        private IJalmeZoSession _Session;
        /// <summary>
        /// Points keyed by OID; GetPropertyValue answers only for OIDs present here.
        /// </summary>
        private Utilities::TemplateLibrary.OIDSet<RoutePoint> _Points;
        /// <summary>
        /// Stays null until InitializeProps runs, which makes the batch fetch happen at most once
        /// per instance.
        /// </summary>
        private Utilities::TemplateLibrary.OIDSet<PropertyValue?[]> _Props;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DefaultStateValueProvider()
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="session">Session.</param>
        /// <param name="points">The route points.</param>
        internal DefaultStateValueProvider(IJalmeZoSession session, IList<RoutePoint> points)
        {
            _Session = session;

            _Points = new Utilities::TemplateLibrary.OIDSet<RoutePoint>();
            for (int i = 0; i < points.Count; i++)
                _Points[points[i].OID] = points[i];
        }

        public PropertyValue? GetPropertyValue(OID oid, TPropertyTag tag)
        {
            RoutePoint point = null;
            if (!_Points.TryGetValue(oid, out point))
                return null;

            if (DSDataTPropertyTagExtensions.IsEquals(tag, Routes::Schema.RoutePoint.Attributes.StartDate.Tag))
            {
                // DateTime.MinValue marks an unset date and is reported as no value.
                if (point.BeginDate == DateTime.MinValue)
                    return null;

                PropertyValue value = new PropertyValue();

                // Dates are stored as Windows file time, which ToFileTime gives after converting
                // to UTC.
                value.SettVal(point.BeginDate.ToFileTime());

                return value;
            }

            if (DSDataTPropertyTagExtensions.IsEquals(tag, Routes::Schema.RoutePoint.Attributes.FinishDate.Tag))
            {
                if (point.FinishDate == DateTime.MinValue)
                    return null;

                PropertyValue value = new PropertyValue();

                value.SettVal(point.FinishDate.ToFileTime());

                return value;
            }

            if (DSDataTPropertyTagExtensions.IsEquals(tag, Routes::Schema.RoutePoint.Attributes.Active.Tag))
            {
                PropertyValue value = new PropertyValue();

                value.SetbVal(point.Active);

                return value;
            }


            // Any other tag triggers the one-time batch load, even when the tag is one this method
            // does not answer.
            InitializeProps();
            PropertyValue?[] values = null;
            // A point whose row came back null has no entry and gets no value.
            if (!_Props.TryGetValue(oid, out values))
				return null;

            // The array index follows the tag order used in the fetch: 0 examine date, 1 report
            // date, 2 plan date, 3 coordination result.
            if (DSDataTPropertyTagExtensions.IsEquals(tag, SchemaEDMS.TagExamineDate))
                return values[0];

            if (DSDataTPropertyTagExtensions.IsEquals(tag, SchemaEDMS.TagReportDate))
                return values[1];

            if (DSDataTPropertyTagExtensions.IsEquals(tag, SchemaEDMS.TagPlanDate))
                return values[2];

            if (DSDataTPropertyTagExtensions.IsEquals(tag, Routes::Schema.RoutePoint.Attributes.CoordinationResult.Tag))
                return values[3];

			return null;
        }


        private void InitializeProps()
        {
            if (this._Props != null)
                return;

            _Props = new Utilities::TemplateLibrary.OIDSet<PropertyValue?[]>();

            // Row i of the fetch result belongs to pointOids[i], so this key order ties results
            // back to their points.
            OID[] pointOids = Utilities::TemplateLibrary.Extensions.GetKeyArray(_Points);

            ObjectModel.Data.IPropertyValueHolder[][] points = _Session.GetObjectsProperties(pointOids,
                SchemaEDMS.TagExamineDate, SchemaEDMS.TagReportDate, SchemaEDMS.TagPlanDate,
                Routes::Schema.RoutePoint.Attributes.CoordinationResult.Tag);

            for (int i = 0; i < points.Length; i++)
                if (points[i] != null)
                {
                    PropertyValue?[] valuesHolder = new PropertyValue?[4];

                    // A property that does not exist is stored as null, so callers see the same
                    // result as for a missing point.
                    valuesHolder[0] = points[i][0].Exists == false ? (PropertyValue?)null : points[i][0].Property;
                    valuesHolder[1] = points[i][1].Exists == false ? (PropertyValue?)null : points[i][1].Property;
                    valuesHolder[2] = points[i][2].Exists == false ? (PropertyValue?)null : points[i][2].Property;
                    valuesHolder[3] = points[i][3].Exists == false ? (PropertyValue?)null : points[i][3].Property;
                    _Props[pointOids[i]] = valuesHolder;
                }
        }
    }
}
