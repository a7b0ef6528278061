/*
 * Builds reusable query restrictions for report searches. These are a creation-date range on
 * requests and two filters that keep only tasks lacking a given date field. Each method returns a
 * new restriction tree, so the results can be freely combined by callers.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;


namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    class CommonRestricts
    {
        /// <summary>
        /// Both bounds are inclusive and are used exactly as passed, with no rounding to whole
        /// days, so an endDate at midnight leaves out records created later that day.
        /// </summary>
        public static IRestrictionHelper GetRegistrationDateRestrict(DateTime startDate, DateTime endDate)
        {
            var restriction1 = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION,
                startDate,
                DS.relopGE.ConstVal);

            var restriction2 = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION,
                endDate,
                DS.relopLE.ConstVal);

            return new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { restriction1, restriction2 });
        }

        /// <summary>
        /// NOT(EXIST(real finish date)): matches tasks for which the real finish date field has not
        /// been set.
        /// </summary>
        public static IRestrictionHelper GetRestrictActiveTask()
        {
            var restriction = new ExistRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL);
            var restriction2 = new TableRestrictionHelper(DS.resExist.ConstVal
                , new IRestrictionHelper[] { restriction });
            return new TableRestrictionHelper(DS.resNOT.ConstVal, new IRestrictionHelper[] { restriction2 });
        }

        
        /// <summary>
        /// NOT(EXIST(report date)): matches tasks that have no report date field set, built the
        /// same way as the active-task filter.
        /// </summary>
        public static IRestrictionHelper GetRestrictNonReportedTask()
        {
            var restriction = new ExistRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE);
            var restriction2 = new TableRestrictionHelper(DS.resExist.ConstVal
                , new IRestrictionHelper[] { restriction });
            return new TableRestrictionHelper(DS.resNOT.ConstVal, new IRestrictionHelper[] { restriction2 });
        }
    }
}
