/*
 * Loads configurator assemblies from web-site bin folders and runs each non-abstract
 * IWebSiteConfiguration type they contain against the stored session. Configure looks for a "bin"
 * folder in every subfolder of the web folder. ConfigureIIS treats the web folder itself as one
 * site. Both skip files whose name without extension matches the simple name of an assembly
 * already loaded in the current AppDomain, then pass each newly loaded assembly to
 * _InitalizeWebSiteConfugiration. A failure while loading or configuring one assembly is traced
 * and does not stop the scan of the other files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
namespace Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites
{
    class WebSitesConfiguration
    {
        /// <summary>
        /// Passed to every IWebSiteConfiguration.Configure call and exposed through the Session
        /// property.
        /// </summary>
        private readonly ISession _Session;
        private readonly string _WebFolderPath;

        public WebSitesConfiguration(ISession session, string webFolderPath)
        {
            _Session = session;
            _WebFolderPath = webFolderPath;
        }

        public void Configure()
        {
            TraceSources.Main.Instance.TraceInformation("WebSitesConfiguration.Configure. WebFolderPath: '{0}' Start", _WebFolderPath);
            var webSitesFolder = new DirectoryInfo(_WebFolderPath);

            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            // Serves only as a set keyed by assembly simple name; the values are never read. The
            // indexer assignment lets repeated names collapse into one key instead of throwing.
            var loadedAssembliesPaths = new Dictionary<string, object>();

            foreach (var assembly in loadedAssemblies)
            {
                var k = assembly.GetName().Name;
                loadedAssembliesPaths[k] = null;
            }

            foreach (var dir in webSitesFolder.GetDirectories())
            {
                // Only the direct "bin" child of each site folder is searched, and only the top
                // level of it.
                var webSiteBinFolder = new DirectoryInfo(Path.Combine(dir.FullName, "bin"));

                if (!Directory.Exists(webSiteBinFolder.FullName))
                {
                    continue;
                }

                // The filter compares the file name without ".dll" with the loaded names, e.g.
                // "Foo.Configurator.dll" gives "Foo.Configurator". The set is built once before
                // this loop, so assemblies loaded inside the loop are not added to it.
                foreach (var dll in webSiteBinFolder
                    .GetFiles("*.Configurator.dll", SearchOption.TopDirectoryOnly)
                    .Where(x => !loadedAssembliesPaths.ContainsKey(Path.GetFileNameWithoutExtension(x.FullName))))
                {
                    // The try covers both loading and configuring, so one bad file or failing
                    // configurator is traced and the loop moves on to the next file.
                    try
                    {
                        var assembly = Assembly.LoadFrom(dll.FullName);
                        _InitalizeWebSiteConfugiration(assembly);
                    }
                    catch (Exception ex)
                    {
                        TraceSources.Main.Instance.TraceError(ex.ToString());
                    }
                }

            }
            TraceSources.Main.Instance.TraceInformation("WebSitesConfiguration.Configure. End");
        }
        
        public void ConfigureIIS()
        {
            TraceSources.Main.Instance.TraceInformation("WebSitesConfiguration.ConfigureIIS. WebFolderPath: '{0}' Start", _WebFolderPath);

            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            var loadedAssembliesPaths = new Dictionary<string, object>();

            foreach (var assembly in loadedAssemblies)
            {
                var k = assembly.GetName().Name;
                loadedAssembliesPaths[k] = null;
            }

            // Unlike Configure, the bin folder is taken directly under the web folder and not
            // under its subfolders.
            var webSiteBinFolder = new DirectoryInfo(Path.Combine(_WebFolderPath, "bin"));

            if (!Directory.Exists(webSiteBinFolder.FullName))
            {
                TraceSources.Main.Instance.TraceInformation("WebSitesConfiguration.ConfigureIIS. WebSiteBinFolder: '{0}' not found. End", webSiteBinFolder.FullName);
                return;
            }

            foreach (var dll in webSiteBinFolder
                .GetFiles("*.Configurator.dll", SearchOption.TopDirectoryOnly)
                .Where(x => !loadedAssembliesPaths.ContainsKey(Path.GetFileNameWithoutExtension(x.FullName))))
            {
                try
                {
                    TraceSources.Main.Instance.TraceInformation("WebSitesConfiguration.ConfigureIIS. Load assembly: {0}", dll.FullName);
                    var assembly = Assembly.LoadFrom(dll.FullName);
                    _InitalizeWebSiteConfugiration(assembly);
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError(ex.ToString());
                }
            }
            TraceSources.Main.Instance.TraceInformation("WebSitesConfiguration.ConfigureIIS. End");
        }

        /// <summary>
        /// Matches types by the simple name of an implemented interface and excludes abstract ones.
        /// It creates each type through Assembly.CreateInstance with case-insensitive lookup of the
        /// full name, which uses the type's default constructor. It then calls Configure with the
        /// session and the main trace source. Exceptions from GetTypes, creation or Configure
        /// propagate to the caller's catch.
        /// </summary>
        private void _InitalizeWebSiteConfugiration(Assembly assembly)
        {
            if (assembly == null) return;

            TraceSources.Main.Instance.TraceInformation("WebSitesConfiguration._InitalizeWebSiteConfugiration. Assembly: '{0}' Start", assembly);
            var types = assembly.GetTypes().Where(t =>
                t.GetInterface(typeof(IWebSiteConfiguration).Name) != null && !t.IsAbstract);

            // With no matching type the method returns early, so the End trace is written only
            // when at least one type was found.
            if (types.Count() == 0)
            {
                return;
            }

            // An exception from one configurator stops the remaining types of the same assembly.
            foreach (var t in types)
            {
                ((IWebSiteConfiguration)assembly.CreateInstance(t.FullName, true)).Configure(_Session, TraceSources.Main.Instance);
            }
            TraceSources.Main.Instance.TraceInformation("WebSitesConfiguration._InitalizeWebSiteConfugiration. End");
        }

        public ISession Session
        {
            get { return _Session; }
        }

    }
}
