using System;
using System.IO;
using System.Linq;
using Dravodor.GalviNor.Provider.FPKProcessor.Tests;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ClientPluginJobs;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.GalviNor.Plugin.Tests
{
    /// <summary>
    /// The client with GalviNor installed (its servers' and package library's stand-ins) and the GalviNor transport module program
    /// (230, with the FPK processor beside it) run beside the server at the URL of its package in the server's EM folder, registered
    /// and started as the administration console does;
    /// the GalviNor plug-in loaded as the client loads it.
    /// </summary>
    public sealed class GalviNorClient : PluginClient
    {
        public const string Module = "GalviNor transport";

        // The licence entry the module reads, set before the base constructor starts the server.
        static GalviNorClient()
        {
            Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "VelveLin=True");
            ModuleProcess.TestFolder = TestFolder;
        }

        readonly string _ModulesRoot = Path.Combine(Path.GetTempPath(), "JalmeZo-galvinor-" + Guid.NewGuid().ToString("N"));
        readonly GalviNorInstallation _GalviNor = new GalviNorInstallation();
        public readonly ModuleProcess Transport;

        public GalviNorClient()
        {
            string url = PackageUrl("Dravodor.JalmeZo.VelveLin");
            Transport = new ModuleProcess(_ModulesRoot, "Dravodor.JalmeZo.VelveLin", "JalmeZo/VelveLin", port: new Uri(url).Port);
            IManager modules = Session.Session.ExternalModulesManager;
            ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == Module);
            if (information == null)
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OIDs.Unspecified, UniqueName = Module, DisplayName = Module, URL = url,
                    UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            else
            {
                if (information.Status == ExternalModuleInformation.StatusEnum.Started)
                    modules.StopExternalModule(information.ObjectID);
                information.URL = url;
                modules.ChangeExternalModule(information);
            }
            try { modules.StartExternalModule(modules.GetExternalModules().First(m => m.UniqueName == Module).ObjectID); }
            catch (Exception e)
            {
                string server = Server.Output;
                throw new InvalidOperationException("The module did not start: " + e.Message + "; its output: " + Transport.Output + "\nThe server's output (end):\n" + server.Substring(Math.Max(0, server.Length - 4000)), e);
            }
            LoadPlugin("Dravodor.JalmeZo.GalviNor.Plugin");
        }

        public override void Dispose()
        {
            Transport.Dispose();
            base.Dispose();
            _GalviNor.Dispose();
            try { Directory.Delete(_ModulesRoot, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
