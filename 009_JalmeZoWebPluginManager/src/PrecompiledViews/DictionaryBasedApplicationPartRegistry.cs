using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.WebPages;

namespace JalmeZo.Web.PluginManager.PrecompiledViews
{
    /// <summary>
    /// The registry that ApplicationPartRegistry uses: maps virtual paths (ignoring case) to the
    /// precompiled Razor page types of the plug-in assemblies. A page is found under the path of its
    /// PageVirtualPath attribute (below rootVirtualPath when one is given) and, for a whole assembly,
    /// also under its plug-in path "~/Plugin/{assembly}.dll/{assembly}.{path with dots}", the form
    /// the modules' form infos and views name their views by.
    /// </summary>
    public class DictionaryBasedApplicationPartRegistry : IApplicationPartRegistry
    {
        private const string PluginPathPrefix = "~/Plugin/";

        private readonly Dictionary<string, Type> _RegisteredPaths = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public Type GetCompiledType(string virtualPath)
        {
            if (virtualPath == null)
                throw new ArgumentNullException("virtualPath");

            Type type;
            return _RegisteredPaths.TryGetValue(_ToAppRelative(virtualPath), out type) ? type : null;
        }

        public void Register(Assembly applicationPart)
        {
            Register(applicationPart, null);
        }

        public void Register(Assembly applicationPart, string rootVirtualPath)
        {
            string assemblyName = applicationPart.GetName().Name;
            foreach (var type in applicationPart.GetTypes().Where(t => t.IsSubclassOf(typeof(WebPageRenderingBase)) && !t.IsAbstract))
            {
                string pagePath = _Register(type, rootVirtualPath);
                if (pagePath != null)
                {
                    string pluginPath = PluginPathPrefix + assemblyName + ".dll/" + assemblyName + "." + pagePath.Substring(2).Replace('/', '.');
                    _RegisteredPaths[pluginPath] = type;
                }
            }
        }

        public void RegisterWebPage(Type type)
        {
            RegisterWebPage(type, null);
        }

        public void RegisterWebPage(Type type, string rootVirtualPath)
        {
            _Register(type, rootVirtualPath);
        }

        private string _Register(Type type, string rootVirtualPath)
        {
            var attribute = type.GetCustomAttributes(typeof(PageVirtualPathAttribute), false).Cast<PageVirtualPathAttribute>().FirstOrDefault();
            if (attribute == null)
                return null;

            string path = _ToAppRelative(attribute.VirtualPath);
            if (!string.IsNullOrEmpty(rootVirtualPath))
                path = _ToAppRelative(rootVirtualPath).TrimEnd('/') + path.Substring(1);

            _RegisteredPaths[path] = type;
            return path;
        }

        /// <summary>"/Views/x.cshtml" and "Views/x.cshtml" become "~/Views/x.cshtml".</summary>
        private static string _ToAppRelative(string virtualPath)
        {
            if (virtualPath.StartsWith("~/"))
                return virtualPath;
            return "~/" + virtualPath.TrimStart('~', '/');
        }
    }
}
