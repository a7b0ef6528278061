/*
 * A plain pair of a user OID and a department OID that FoldersUpdater builds for each affected
 * row. The parameterless constructor leaves both at their defaults.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2.FoldersUpdate
{
    internal class UserInfoHolder
    {
        public UserInfoHolder()
        {
        }

        public UserInfoHolder(OID userID, OID departmentID)
        {
            this.UserID = userID;
            this.DepartmentID = departmentID;
        }

        public OID UserID { get; set; }
        public OID DepartmentID { get; set; }
    }
}
