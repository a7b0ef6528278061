using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Storage
{
    /// <summary>
    /// Получение папки маршрута внутри хранилища.
    /// </summary>
    internal interface IRouteStorage
    {
        /// <summary>
        /// Returns the route folder inside the storage.
        /// </summary>
        OID GetRouteStorage();
    }
}
