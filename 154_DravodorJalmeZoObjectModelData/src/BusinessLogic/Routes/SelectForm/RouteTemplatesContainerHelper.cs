/*
 * Builds the table restriction used when listing route template containers for a document type. It
 * combines RouteWithDocumentType's document-type restriction with an existence check on a route's
 * LinkedDocumentTypes attribute. Each part is nested in TableRestrictionHelper nodes whose numeric
 * type codes are passed through as given.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using DS;
using BLSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.SelectForm
{
    public class RouteTemplatesContainerHelper
    {
        public static TableRestrictionHelper GetRouteTemplatesContainerRestriction(DS.OID documentTypeOID)
        {
            // An empty or unspecified document type yields null, so callers get no restriction at
            // all.
            if (documentTypeOID.IsEmptyOrUnspecified()) { return null; }

            var tableRestrictionHelperR1 = RouteWithDocumentType.GetRestrictionForDocumentType(documentTypeOID);

            var existRestrictionHelperR2 = new ExistRestrictionHelper(Route.Attributes.LinkedDocumentTypes.Tag);
            var tableRestrictionHelperBAnd = new TableRestrictionHelper(
                8, new IRestrictionHelper[] { existRestrictionHelperR2 });
            var tableRestrictionHelperBAnd2 = new TableRestrictionHelper(
                2, new IRestrictionHelper[] { tableRestrictionHelperBAnd });

            var result = new TableRestrictionHelper(
                1,
                new IRestrictionHelper[] { tableRestrictionHelperR1, tableRestrictionHelperBAnd2 });
            return result;
        }

        private static DS.OID GetCurrentUserDepartmentId(ApplicationServer.ISession session)
        {
            var result = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            var props = session.ObjectDataManager.GetProperties(
                session.AccessControlManager.CurrentUserOID,
                new[] { BLSchema.Employee.Attributes.Department.Tag });
            // Unspecified is returned when no properties come back or the first one is not
            // Department; the user read here is AccessControlManager.CurrentUserOID.
            if (props != null && props[0].PropertyTag.IsEquals(BLSchema.Employee.Attributes.Department.Tag))
            {
                result = props[0].Value.GetoidVal();
            }

            return result;
        }
    }
}
