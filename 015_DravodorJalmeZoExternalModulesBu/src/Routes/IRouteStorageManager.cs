/*
 * Declares GetRouteStorage, a parameterless call returning one OID.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    public interface IRouteStorageManager
    {
        OID GetRouteStorage();
    }
}
