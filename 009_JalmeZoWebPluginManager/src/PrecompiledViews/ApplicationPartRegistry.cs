/*
 * Static entry point for registering assemblies and page types as precompiled views and for
 * looking up the compiled type of a virtual path; every member forwards to the replaceable
 * Instance registry.
 */
using System;
using System.Reflection;

namespace JalmeZo.Web.PluginManager.PrecompiledViews
{
    public static class ApplicationPartRegistry
    {
        static ApplicationPartRegistry()
        {
            Instance = new DictionaryBasedApplicationPartRegistry();
        }

        /// <summary>
        /// Every member reads this property at call time, so replacing the default registry affects
        /// only later registrations and lookups.
        /// </summary>
        public static IApplicationPartRegistry Instance { get; set; }

        public static Type GetCompiledType(string virtualPath)
        {
            return Instance.GetCompiledType(virtualPath);
        }

        public static void Register(Assembly applicationPart)
        {
            Register(applicationPart,null);
        }

        public static void Register(Assembly applicationPart, string rootVirtualPath)
        {
            Instance.Register(applicationPart, rootVirtualPath);
        }

        public static void RegisterWebPage(Type type)
        {
            RegisterWebPage(type, null);
        }

        public static void RegisterWebPage(Type type, string rootVirtualPath)
        {
            Instance.RegisterWebPage(type, rootVirtualPath);
        }
    }
}
