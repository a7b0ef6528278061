using System.Collections.Generic;
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Departments
{
    /// <summary>
    /// Loads all departments keyed by OID.
    /// </summary>
    internal interface IDepartmentLoader
    {
        /// <summary>
        /// Return dictionary (department OID, department info) with departments.
        /// </summary>
        System.Collections.Generic.Dictionary<DS.OID, DepartmentInfoInternal> GetDepartments();
        /// <summary>
        /// Name of the department dictionary.
        /// </summary>
        string DepartmentDictionaryName { get; }
    }
}
