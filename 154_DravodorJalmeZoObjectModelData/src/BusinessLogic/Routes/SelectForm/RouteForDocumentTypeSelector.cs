/*
 * Picks the route template that should start at once for a document type, and returns the
 * Unspecified OID when none qualifies. It reads the Department of the user the session acts as. It
 * then lists the Routes children of both the route-templates container and that department,
 * filtered by RouteWithDocumentType's document-type restriction. Only when exactly one template
 * matches does it read that template's ImmediatelyRunRouteTemplate flag, so zero templates,
 * several templates, or one template with the flag false all yield Unspecified.
 */
using System;
using System.Collections.Generic;
using DS;
using BLSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.SelectForm
{
    public class RouteForDocumentTypeSelector
    {
        private IJalmeZoSession _Session;

        public RouteForDocumentTypeSelector(IJalmeZoSession session)
        {
            _Session = session ?? throw new ArgumentNullException("session");
        }

        public DS.OID GetRouteTemplateThatCanBeStartedImmediately(DS.OID documentTypeOID)
        {
            // получаем OID департамента
            DS.OID departmentOID;
            using (var currentEmployeeProtectedObject = _Session.OpenObject(_Session.ActAsUserOID, new[] { BLSchema.Employee.Attributes.Department.Tag }))
            {
                var departmentProperty = currentEmployeeProtectedObject[BLSchema.Employee.Attributes.Department.Tag];
                // A missing or non-existent Department attribute stops the lookup with
                // KeyNotFoundException carrying the tag text, because the department is one of the
                // two parents searched below.
                if (departmentProperty == null || !departmentProperty.Exists)
                {
                    throw new KeyNotFoundException(BLSchema.Employee.Attributes.Department.Tag.ToStringRepresentation());
                }

                departmentOID = departmentProperty.OID;
            }

            // получаем дочерние объекты
            var objectDataManager = _Session.ObjectDataManager;
            var restrictionHelper = RouteWithDocumentType.GetRestrictionForDocumentType(documentTypeOID);
            var routes = new List<DS.OID>();
            var result = objectDataManager.GetChildren(
                new[]
                {
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesTemplates.OID,
                    departmentOID
                },
                new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesTemplates.Attributes.Routes.Tag },
                (DS.TableRestriction)restrictionHelper,
                true, true);

            // A null or empty result leaves routes empty, which falls through to the Unspecified
            // return.
            if (result != null && result.Length > 0)
            {
                routes.AddRange(result);
            }

            // если получили ровно один маршрут, то проверяем запускается или не запускается этот маршрут автоматом
            if (routes.Count == 1)
            {
                var routeID = routes[0];
                var props = objectDataManager.GetProperties(
                    routeID,
                    new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.ImmediatelyRunRouteTemplate.Tag });

                // A null property array means the route could not be read, and it raises
                // ObjectNotExists with the route id.
                if (props == null) { throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists("RouteID: " + routeID.ToStringRepresentation()); }

                // Only the first returned property is checked, and only when its tag is the
                // requested flag; any other tag leads to Unspecified.
                if (props[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.ImmediatelyRunRouteTemplate.Tag))
                {
                    if (props[0].Value.GetbVal())
                    {
                        return routeID;
                    }
                }
            }

            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        }
    }
}
