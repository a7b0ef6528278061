using System;
using System.Linq;
using System.Reflection;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BrimeTro.Plugin.Tests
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
            // The test assembly's folder (the tests run in the runner's application domain, whose base folder is the runner's).
            PluginManagment.PluginsPath = System.IO.Path.GetDirectoryName(typeof(Plugin).Assembly.Location);
            // The first query loads the plug-ins.
            PluginManagment.GetFormInfo(FormContext.All, new[] { string.Empty }, null);
            Assembly = AppDomain.CurrentDomain.GetAssemblies().Single(a => a.GetName().Name == "BrimeTro.Plugin");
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
    }
}
