/*
 * Declares a cache contract returning all active users and all departments, plus ClearCache.
 */
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
    public interface IUsersAndDepartmentsCache
    {
        UserInfo[] GetAllActiveUsers();
        DeparmentInfo[] GetAllDepartments();
        void ClearCache();
    }
}
