/*
 * Builds restrictions for document searches: day-aligned start and end bounds on the creation
 * date, and a match on the request category id. Each method returns a single property restriction,
 * which callers combine.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;


namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    internal class DocumentRestrictions
    {
        /// <summary>
        /// The time of day is dropped, so any moment on a day becomes 00:00:00 of that day and the
        /// whole start day is included.
        /// </summary>
        public static IRestrictionHelper GetTableRestrictionStartDate(DateTime fromDate)
        {
            var newStartDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0);
            return new PropertyRestrictionHelper(PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION,
                newStartDate,
                DS.relopGE.ConstVal);
        }

        /// <summary>
        /// The time is moved to 23:59:59 of the same day, so records created up to that second on
        /// the end day are included.
        /// </summary>
        public static IRestrictionHelper GetTableRestrictionEndDate(DateTime toDate)
        {
            var newEndDate = new DateTime(toDate.Year, toDate.Month, toDate.Day, 23, 59, 59);
            return new PropertyRestrictionHelper(PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION,
                newEndDate,
                DS.relopLE.ConstVal);
        }

        /// <summary>
        /// Equality on the object category OID, keeping only objects whose category is the one that
        /// CitizensRequests_Request.CategoryId reports.
        /// </summary>
        public static IRestrictionHelper GetTableRestrictionByCategory()
        {
            DS.OID categoryId = CitizensRequests_Request.CategoryId;
            return new PropertyRestrictionHelper(ObjectPropertyTags.ObjectCategoryOID,
                categoryId, DS.relopEQ.ConstVal);
        }
    }
}
