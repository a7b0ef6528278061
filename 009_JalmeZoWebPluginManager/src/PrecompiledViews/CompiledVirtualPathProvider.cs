/*
 * Virtual path provider that puts precompiled views and plugin embedded resources on top of the
 * earlier provider chain. FileExists and GetFile consult the ApplicationPartRegistry, the previous
 * provider and AssemblyResourceVirtualFile, each in its own order.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;
using JalmeZo.Web.Helpers;

namespace JalmeZo.Web.PluginManager.PrecompiledViews
{
    public class CompiledVirtualPathProvider : VirtualPathProvider
    {
        public override bool FileExists(string virtualPath)
        {
            // Any one of the three sources is enough for the path to count as present.
            return GetCompiledType(virtualPath) != null
                   || Previous.FileExists(virtualPath)
                   || AssemblyResourceVirtualFile.FileExists(virtualPath);
        }

        public Type GetCompiledType(string virtualPath)
        {
            return ApplicationPartRegistry.Instance.GetCompiledType(virtualPath);
        }

        public override VirtualFile GetFile(string virtualPath)
        {
            // A file known to an earlier provider wins over a precompiled view, then a plugin's embedded resource.
            if (Previous.FileExists(virtualPath))
                return Previous.GetFile(virtualPath);

            var compiledType = GetCompiledType(virtualPath);
            if (compiledType != null)
                return new CompiledVirtualFile(virtualPath, compiledType);
            // The lookup checks the binary cache first, then loads the plugin assembly; null is
            // returned when no source has the path.
            return AssemblyResourceVirtualFile.FileExists(virtualPath) ? new AssemblyResourceVirtualFile(virtualPath) : null;
        }

        public override CacheDependency GetCacheDependency(string virtualPath, IEnumerable virtualPathDependencies, DateTime utcStart)
        {
            // Any path containing ~/bundles gets no cache dependency at all.
            if(virtualPath.Contains("~/bundles"))
                return null;

            // A null dependency list is passed on as is; otherwise paths with a precompiled type
            // are filtered out before the rest reach the previous provider.
            return virtualPathDependencies == null
                       ? Previous.GetCacheDependency(virtualPath, virtualPathDependencies, utcStart)
                       : Previous.GetCacheDependency(virtualPath,
                                                     virtualPathDependencies.Cast<string>().Where(
                                                         vp => GetCompiledType(vp) == null),
                                                     utcStart);
        }
    }
}
