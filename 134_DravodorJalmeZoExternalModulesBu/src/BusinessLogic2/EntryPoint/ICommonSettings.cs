/*
 * Exposes the root folder OIDs that hold the users' and the departments' home folders.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint
{
    internal interface ICommonSettings
    {
        OID UsersHomeFoldersRoot { get; }
        OID DepartmentsHomeFoldersRoot { get; }
    }
}
