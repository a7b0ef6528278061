/*
 * Builds the restriction that matches routes by a linked document type. A property restriction on
 * ObjectOID against the type's OID is wrapped in a table, applied through a sub-restriction to the
 * objects in a route's LinkedDocumentTypes attribute, and wrapped again in an outer table.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.SelectForm
{
    internal class RouteWithDocumentType
    {
        public static TableRestrictionHelper GetRestrictionForDocumentType(DS.OID documentTypeOID)
        {
            var documentTypeRestrictionHelper =
                new PropertyRestrictionHelper(PropertyTags.ObjectOID, documentTypeOID, 4);

            var restrictionTable = new TableRestrictionHelper(
                4, new IRestrictionHelper[]
                {
                    documentTypeRestrictionHelper
                });

            // The inner table is cast to DS.TableRestriction here, as callers do with the returned
            // outer helper.
            var subrestrictionHelper = new SubRestrictionHelper(
                Route.Attributes.LinkedDocumentTypes.Tag,
                (DS.TableRestriction)restrictionTable);

            var result = new TableRestrictionHelper(
                9, new IRestrictionHelper[]
                {
                    subrestrictionHelper
                });

            return result;
        }
    }
}
