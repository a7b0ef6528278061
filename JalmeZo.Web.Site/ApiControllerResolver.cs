using System;
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Dependencies;
using JalmeZo.Web.Sessions;

namespace JalmeZo.Web.Site
{
    /// <summary>
    /// Makes the Web API controllers of the modules (078's controllers take the session manager in their constructors):
    /// each gets the site's one <see cref="ISessionManager"/>. Other services are left to Web API's defaults.
    /// </summary>
    public class ApiControllerResolver : IDependencyResolver
    {
        private readonly ISessionManager _SessionManager;

        public ApiControllerResolver(ISessionManager sessionManager)
        {
            _SessionManager = sessionManager ?? throw new ArgumentNullException("sessionManager");
        }

        public object GetService(Type serviceType)
        {
            if (!typeof(ApiController).IsAssignableFrom(serviceType) || serviceType.IsAbstract)
                return null;
            if (serviceType.GetConstructor(new[] { typeof(ISessionManager) }) != null)
                return Activator.CreateInstance(serviceType, _SessionManager);
            return serviceType.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(serviceType) : null;
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return new object[0];
        }

        public IDependencyScope BeginScope()
        {
            return this;
        }

        public void Dispose()
        {
        }
    }
}
