/*
 * Immutable record of one loaded department: its id, its parent's id, its display name and its
 * category id. The cache treats a department whose parent id equals its own id as top-level.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Departments
{
    internal class DepartmentInfoInternal
    {
        public DepartmentInfoInternal(
            OID deparmentOID,
            OID parentDepartmentOID,
            string name,
            OID categoryID)
        {
            DeparmentOID = deparmentOID;
            ParentDepartmentOID = parentDepartmentOID;
            Name = name;
            CategoryID = categoryID;
        }

        public OID DeparmentOID { get; private set; }

        public OID ParentDepartmentOID { get; private set; }

        public OID CategoryID { get; private set; }

        public string Name { get; private set; }

    }
}
