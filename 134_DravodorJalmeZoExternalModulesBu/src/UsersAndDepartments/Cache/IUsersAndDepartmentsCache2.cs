/*
 * Cached lookups of one department, of users by text search or by OIDs, each with a restricting
 * user-group OID, plus cache clearing and an online-status update.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Cache
{
    internal interface IUsersAndDepartmentsCache2
    {
        DeparmentInfo GetDepartment(OID departmentID, OID restrictUserGroup);
        UserInfo[] SearchUsers(SearchFields searchFields, string searchText, OID valueOID, OID restrictUserGroup);
        UserInfo[] GetUsers(OID[] userIDs, OID restrictUserGroup);
        void ClearCache();
        void UpdateUserOnlineStatus(OID userID, bool loginTimePropertyDeleted);
    }
}
