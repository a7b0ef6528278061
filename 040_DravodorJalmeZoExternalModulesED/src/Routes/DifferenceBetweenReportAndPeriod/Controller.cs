/*
 * Keeps a day count of the gap between a route point's estimated finish date and its report date
 * up to date whenever the report date is modified. _OnRowsModified goes through the incoming
 * events. It keeps the object-modification events whose changed tags include the report date and
 * whose category is or inherits from the route point category. It passes each matching object to
 * _SetDifferenceBetweenReportPeriod, which reads both dates from the object and writes the signed
 * difference back to it as a fractional number of days.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.DifferenceBetweenReportAndPeriod
{
    public class Controller : EventControllerBase2
    {
        public Controller(ISession session)
            : base(session, "DifferenceBetweenReportAndPeriod.Controller", TraceSources.Main.Instance)
        {
        }

        override protected void _OnRowsModified(
                OID[] objectOIDs,
                OID[] objectCategoryOIDs,
                TPropertyTag[][] modifiedTags,
                _Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                var eventToBase = events[i];
                var eventInfo = eventToBase.Info;
                EventTypeEnum eventType = eventInfo.Discriminator;

                if (eventType == EventTypeEnum.eObjectModified)
                {
                    var objectModifed = eventInfo.GetaObjectModified();
                    // Both conditions must hold, and only the report date tag is searched, so a
                    // change to the estimated finish date alone does not trigger a recalculation
                    // here.
                    if (_TagExistsInArray(objectModifed.ObjectPropertyTags, CA_Task.EDMS_FIELD_REPORT_DATE)
                        && _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectModifed.ObjectCategory.GetValueCategory(), RoutePoint.Category.OID))
                    {
                        _SetDifferenceBetweenReportPeriod(objectModifed.ObjectId);
                    }
                }
            }
        }

        private void _SetDifferenceBetweenReportPeriod(OID taskOID)
        {
            // The code expects the properties in the order requested, index 0 the estimated finish
            // date and index 1 the report date. Each is checked by tag before its value is read,
            // and a null result or a tag mismatch returns without writing anything, so the stored
            // difference keeps its old value.
            var taskProperties = _Session.ObjectDataManager.GetProperties(
                taskOID,
                RoutePoint.Attributes.EstimatedFinishDate.Tag,
                CA_Task.EDMS_FIELD_REPORT_DATE);

            if (taskProperties == null)
                return;
            if (!taskProperties[0].PropertyTag.IsEquals(RoutePoint.Attributes.EstimatedFinishDate.Tag))
                return;
            // The raw value is read as a Windows file time, that is 100-nanosecond ticks counted
            // from 1601 UTC, and turned into a local DateTime.
            var estimatedFinish = DateTime.FromFileTime(taskProperties[0].Value.GettVal()).ToLocalTime();

            if (!taskProperties[1].PropertyTag.IsEquals(CA_Task.EDMS_FIELD_REPORT_DATE))
                return;
            var reportDate = DateTime.FromFileTime(taskProperties[1].Value.GettVal()).ToLocalTime();

            // The result is positive when the report came before the estimated finish and negative
            // when it came after. For example, a finish at day 10 18:00 and a report at day 8
            // 06:00 give a TotalDays of 2.5.
            var differenceBetweenPeriodAndReportDate = estimatedFinish - reportDate;

            _Session.ObjectDataManager.SetProperties(
                        taskOID,
                        ObjectPropertyBuilder.Create(differenceBetweenPeriodAndReportDate.TotalDays, CA_Task.DifferenceBetweenPeriodAndReportDate));

            return;
        }

        /// <summary>
        /// Returns true as soon as any one of tags is found in arrayForSearch, comparing with
        /// PropertyTag.Equals, and returns false when tags or arrayForSearch is empty. The inner
        /// break leaves only the inner loop, so the check on exists after it is what ends the outer
        /// loop.
        /// </summary>
        protected bool _TagExistsInArray(TPropertyTag[] arrayForSearch, params TPropertyTag[] tags)
        {
            bool exists = false;

            for (int i = 0; i < tags.Length; i++)
            {
                for (int j = 0; j < arrayForSearch.Length; j++)
                {
                    if (PropertyTag.Equals(arrayForSearch[j], tags[i]))
                    {
                        exists = true;
                        break;
                    }
                }
                if (exists)
                    break;
            }
            return exists;
        }
    }
}
