using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using Dravodor.JalmeZo.ExternalModules.Request.Schema;

namespace Dravodor.JalmeZo.Request.Plugin
{
    /// <summary>
    /// Вспомогательные функции для создания и обработки
    /// объектов плагина Запроса.
    /// </summary>
    public  static class RequestHelper
    {
        /// <summary>
        /// Получить полное имя отдела по <see cref="DS.OID"/> объекта отдела.
        /// </summary>
        /// <param name="departmentOID"><see cref="DS.OID"/> объекта отдела.</param>
        /// <returns>Полное имя отдела.</returns>
        public static string GetFullDepartmentName(IJalmeZoSession jalmeZoSession, DS.OID departmentOID)
        {
            var departmentName = string.Empty;
            // Only the opened department is disposed; the parent holders reached through Parent
            // are not disposed here.
            using (IObjectHolder department = jalmeZoSession.OpenObject(departmentOID))
            {
                IObjectHolder parentDepartment = department;
                // Walks up while the holder is a department or inherits from it; the first
                // non-department ancestor stops the loop. For a department B inside A inside a
                // non-department root the result is "A\B".
                while (jalmeZoSession.CategoriesManager.IsOrInheritedFrom(parentDepartment.CategoryId, global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID))
                {
                    // Each ancestor goes before the path built so far, so the top department comes
                    // first and no leading separator appears.
                    if (!string.IsNullOrEmpty(departmentName))
                        departmentName = parentDepartment.DisplayName + "\\" + departmentName;
                    else departmentName = parentDepartment.DisplayName;

                    parentDepartment = parentDepartment.Parent;
                }
                return departmentName;
            }
        }

        /// <summary>
        /// Список OID шаблонов привязанных к типу запроса
        /// </summary>
        /// <param name="typeID">ID типа</param>
        /// <returns>Список OID шаблонов. null - если шаблонов нет.</returns>
        public static DS.OID[] GetTemplatesFromType(IJalmeZoSession jalmeZoSession, DS.OID typeID)
        {
            // Empty or unspecified type gives null, the same as the documented no-templates
            // result.
            if (OID.IsEmptyOrUnspecified(typeID))
                return null;

            DS.OID[] templateOIDs = jalmeZoSession.Session.ObjectDataManager.GetChildren(typeID, global::Dravodor.JalmeZo.ExternalModules.Request.Schema.RequestType.Attributes.LinkedTemplates.Tag);

            return templateOIDs;
        }
    }
}
