/*
 * Exposes the route storage object from an `IRouteStorage` as a remotable object. Its lifetime
 * lease never expires, so remote clients can keep the reference.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Storage;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class RouteStorageManager : MarshalByRefObject, IRouteStorageManager
    {
        private IRouteStorage _Storage;

        public RouteStorageManager(IRouteStorage storage)
        {
            _Storage = storage
                ?? throw new ArgumentNullException("storage");
        }

        /// <summary>
        /// Returning null from `InitializeLifetimeService` gives the object an infinite lease under
        /// .NET Remoting.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public DS.OID GetRouteStorage()
        {
            return _Storage.GetRouteStorage();
        }
    }
}
