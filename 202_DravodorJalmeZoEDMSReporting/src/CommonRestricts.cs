/*
 * Builds filter objects for the server's restriction helpers, each as a new, independent tree from
 * a static method with no shared state. One filter keeps requests created within a date range; the
 * other two keep tasks where a given date field is missing.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;


namespace Dravodor.JalmeZo.EDMS.Reporting
{
    class CommonRestricts
    {
        #region CreateRestriction
        /// <summary>
        /// Both bounds are inclusive and joined with AND, so startDate 1 March with endDate 31
        /// March keeps requests created on either end date. A startDate later than endDate makes
        /// the two conditions exclusive, so nothing matches.
        /// </summary>
        public static IRestrictionHelper GetRegistrationDateRestrict(DateTime startDate, DateTime endDate)
        {
            // создание отбора по дате регистрации обращения
            PropertyRestrictionHelper firstCondition = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, startDate, RestrictionRelationType.GreaterOrEqual);
            PropertyRestrictionHelper lastCondition = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, endDate, RestrictionRelationType.LessOrEqual);
            TableRestrictionHelper restrict = new TableRestrictionHelper(
                RestrictionBooleanOperator.AND,
                new IRestrictionHelper[] { firstCondition, lastCondition });

            return restrict;
        }
        #endregion

        #region GetRestrictActiveTask
        /// <summary>
        /// Создает отбор по всем активным ИД заданий
        /// </summary>
        /// <returns></returns>
        public static IRestrictionHelper GetRestrictActiveTask()
        {
            ExistRestrictionHelper dateActiveTask = new ExistRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL);
            // Wrapping the Exist check in NOT keeps only tasks whose real finish date is absent,
            // meaning the task is not yet finished.
            TableRestrictionHelper parenthesesRestricttion = new TableRestrictionHelper(RestrictionBooleanOperator.NOT, new IRestrictionHelper[] { dateActiveTask });
            // An AND over this single child adds no condition, so the result matches exactly what
            // the NOT matches.
            TableRestrictionHelper resultRestricttion = new TableRestrictionHelper(RestrictionBooleanOperator.AND, new IRestrictionHelper[] { parenthesesRestricttion });

            return resultRestricttion;
        }
        #endregion

         #region GetRestrictNonReportedTask
        /// <summary>
        /// Создает отбор по всем не отчитанным ИД заданий
        /// </summary>
        /// <returns></returns>
        public static IRestrictionHelper GetRestrictNonReportedTask()
        {
            ExistRestrictionHelper dateNonReported = new ExistRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE);
            // Same NOT-over-Exist pattern as the active-task filter, but on the report date, so
            // tasks without a report date pass.
            TableRestrictionHelper parenthesesRestricttion = new TableRestrictionHelper(RestrictionBooleanOperator.NOT, new IRestrictionHelper[] { dateNonReported });
            TableRestrictionHelper resultRestricttion = new TableRestrictionHelper(RestrictionBooleanOperator.AND, new IRestrictionHelper[] { parenthesesRestricttion });

            return resultRestricttion;
        }
        #endregion
    }
}
