using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Compilation;
using System.Web.Hosting;
using JalmeZo.Web.Modules;
using JalmeZo.Web.PluginManager.PrecompiledViews;

namespace JalmeZo.Web.PluginManager
{
    /// <summary>
    /// The entry point class of this framework
    /// </summary>
    public class PreApplicationInit
    {
        /// <summary>
        /// The folder from which all modules are loaded dynamically
        /// </summary>
        static readonly DirectoryInfo PluginFolder;

        /// <summary>  
        /// Temp folder where all dynamic resources in the module assemblies are extracted
        /// </summary>
        static readonly DirectoryInfo TempPluginFolder;

        /// <summary>
        /// Static construtor
        /// </summary>
        static PreApplicationInit()
        {
            // Outside hosting, both folders stay null. InitializePlugins then does nothing, and
            // StartedPluginsFolderPath throws NullReferenceException.
            var path = HostingEnvironment.MapPath("~/plugins");
            var tempPath = HostingEnvironment.MapPath("~/plugins/temp");

            if (path == null || tempPath == null)
                return;

            PluginFolder = new DirectoryInfo(path);
            TempPluginFolder = new DirectoryInfo(tempPath);
        }

        //----------------Public Members---------------------------------
        public static string StartedPluginsFolderPath
        {
            // The base folder that AssemblyResourceVirtualFile resolves assembly file names
            // against.
            get { return PluginFolder.FullName; }
        }

        //----------------Registering Pre Application Init ---------------------------------
  
        public static void InitializePlugins()
        {
            if (PluginFolder == null || !PluginFolder.Exists)
                return;

            // Registers the virtual path provider before any plugin assembly is loaded. Repeated
            // calls have no further effect.
            PreApplicationStartCode.Start();
            // Only top-level .dll files are loaded. The query is deferred, so each assembly loads
            // as the loop reaches it. A non-assembly file makes GetAssemblyName throw.
            var assemblyArray = PluginFolder.GetFiles("*.dll", SearchOption.TopDirectoryOnly)
                .Select(x => AssemblyName.GetAssemblyName(x.FullName))
                .Select(x => Assembly.Load(x.FullName));

            foreach (var currentAssembly in assemblyArray)
            {
                // The interface is matched by simple name only, and only the first such type
                // counts, so one module per assembly. Assemblies without a usable type are not
                // added as references.
                var type = currentAssembly.GetTypes().FirstOrDefault(t => t.GetInterface(typeof(IModule).Name) != null);
                if(type==null || type.IsAbstract)
                    continue;

                // BuildManager accepts this only during the pre-start phase; later calls throw
                // InvalidOperationException.
                BuildManager.AddReferencedAssembly(currentAssembly);
                var module = (IModule)Activator.CreateInstance(type);

                ////    Adding the Module to the Module dictionary
                PluginManager.Current.Modules.Add(module, currentAssembly);
             }
        }
    }
}
