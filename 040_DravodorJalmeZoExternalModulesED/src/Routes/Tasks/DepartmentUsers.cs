/*
 * Supplies a department's users as task recipients, together with the department's incoming folder
 * when it has one.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    internal class DepartmentUsers
    {
        private IDepartment _Department;

        /// <summary>
        /// Конструктор
        /// </summary>
        public DepartmentUsers(IDepartment department)
        {
            _Department = department ?? throw new ArgumentNullException("department");
        }

        /// <summary>
        /// The out folder stays Unspecified when reading IncomingToDepartmentOriginal raises
        /// KeyNotFoundException; the user array is returned either way.
        /// </summary>
        public OID[] GetExecutersForDeliverTaskInDepartment(out OID incomingToDepartmentFolder)
        {
            incomingToDepartmentFolder = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            // This cast throws InvalidCastException if the department does not implement
            // IDepartmentInternal.
            IDepartmentInternal dep = (IDepartmentInternal)_Department;
            try
            {
                incomingToDepartmentFolder = dep.IncomingToDepartmentOriginal;
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
            }

            return _Department.Users;
        }
    }
}
