/*
 * Lazily loads the plugin assembly from the directory of the executing assembly and instantiates
 * its CryptoPluginFactory by reflection. The first successful instance is cached and then shared
 * by CryptoPluginsManagerWrapper and FpkPlugin. If the DLL file is absent, null is returned
 * without any UI. A FileNotFoundException during loading shows DownloadForm, and any other
 * exception is shown through ExceptionForm. A failed load caches nothing, so every later access
 * tries again.
 */
using System;
using System.IO;
using System.Reflection;
using Dravodor.JalmeZo.Messaging.CryptoPlugin.Interfaces;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    class CryptoPluginFactoryLoader
    {
        private static ICryptoPluginFactory _Instance;
        internal static ICryptoPluginFactory Instance
        {
            get
            {
                if (_Instance == null)
                {
                    string dllPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Dravodor.JalmeZo.Messaging.CryptoPlugin.dll");

                    if (File.Exists(dllPath))
                    {
                        try
                        {
                            AssemblyName assemblyName = AssemblyName.GetAssemblyName(dllPath);
                            Assembly assembly = Assembly.Load(assemblyName);

                            // If the type is missing, GetType returns null, CreateInstance throws,
                            // and the general catch reports it; an object that does not implement
                            // ICryptoPluginFactory becomes null through the as cast.
                            _Instance = Activator.CreateInstance(assembly.GetType("Dravodor.JalmeZo.Messaging.CryptoPlugin.CryptoPluginFactory")) as ICryptoPluginFactory;
                        }
                        catch (FileNotFoundException)
                        {
                            using (DownloadForm f = new DownloadForm())
                                f.ShowDialog();
                        }
                        catch (Exception e)
                        {
                            ExceptionForm.ShowException(e, Dravodor.JalmeZo.Messaging.CryptoPlugin.Interfaces.Resource.LoadingError);
                        }
                    }
                }

                return _Instance;
            }
        }
    }
}
