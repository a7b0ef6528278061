using System;
using System.Linq;
using System.Reflection;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BrimeTro.Express.Plugin.Tests
{
    /// <summary>
    /// The plug-in as the client loads it: PluginManagment scans the folder first (it skips an assembly that is already
    /// loaded), and the tests reach the plug-in's own classes through the assembly it loaded.
    /// </summary>
    internal static class Plugin
    {
        public static readonly Assembly Assembly;

        static Plugin()
        {
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            // The first query loads the plug-ins.
            PluginManagment.GetFormInfo(FormContext.All, new[] { string.Empty }, null);
            Assembly = AppDomain.CurrentDomain.GetAssemblies().Single(a => a.GetName().Name == "BrimeTro.Express.Plugin");
        }

        public static object Create(string typeName, params object[] args)
        {
            return Activator.CreateInstance(Assembly.GetType(typeName, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static object Get(object target, string property)
        {
            return target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        public static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>The plug-in's DocumentFile[] of the given paths.</summary>
        public static Array Files(params string[] paths)
        {
            Type type = Assembly.GetType("BrimeTro.Express.Plugin.DocumentFile", true);
            Array files = Array.CreateInstance(type, paths.Length);
            for (int i = 0; i < paths.Length; i++)
                files.SetValue(Create("BrimeTro.Express.Plugin.DocumentFile", paths[i]), i);
            return files;
        }

        /// <summary>A progress callback that cancels nothing (the plug-in's own ProgressCallback2Stub).</summary>
        public static object NoCancel()
        {
            return Create("BrimeTro.Express.Plugin.ProgressCallback2Stub");
        }

        public static object CallStatic(string typeName, string method, params object[] args)
        {
            try
            {
                return Assembly.GetType(typeName, true).GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
