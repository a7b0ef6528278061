/*
 * Looks up the OID of a user's home folder from the user's OID.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint
{
    internal interface IEntryPointFind
    {
        OID FindUserHomeFolder(OID userID);
    }
}
