using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ClientPluginJobs;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    /// <summary>
    /// The client fixture with the business-logic module (134) run beside the server as its own program, registered and
    /// started by the administrator as the administration console does (its deployers import its schema as it starts),
    /// and the EDMS plug-in loaded from the client's Plugins folder.
    /// </summary>
    public sealed class EdmsClient : PluginClient
    {
        const string Module = "Business logic";

        // The server reads the licence's module entries as it starts: the business logic's entry is there, and its value (the
        // licensed departments, 134 DepartmentLicensing) is empty, so every department may be created.
        static EdmsClient()
        {
            // The same entries as RoutingClient's (the EDMS assistants too), whichever fixture's server starts first.
            Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "BusinessLogic=;EDMS_Assistants=True");
        }

        readonly string _ModulesRoot = Path.Combine(Path.GetTempPath(), "JalmeZo-edms-" + Guid.NewGuid().ToString("N"));
        public readonly ModuleProcess BusinessLogic;

        public EdmsClient()
        {
            ModuleProcess.TestFolder = TestFolder;
            BusinessLogic = new ModuleProcess(_ModulesRoot, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module", "JalmeZo/BusinessLogic");
            IManager modules = Session.Session.ExternalModulesManager;
            ExternalModuleInformation information = Find(modules);
            if (information == null)
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OIDs.Unspecified, UniqueName = Module, DisplayName = Module, URL = BusinessLogic.Url,
                    UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            else
            {
                if (information.Status == ExternalModuleInformation.StatusEnum.Started)
                    modules.StopExternalModule(information.ObjectID);
                information.URL = BusinessLogic.Url;
                modules.ChangeExternalModule(information);
            }
            modules.StartExternalModule(Find(modules).ObjectID);
            LoadPlugin("Dravodor.JalmeZo.EDMS.Plugins");
        }

        static ExternalModuleInformation Find(IManager modules)
        {
            foreach (ExternalModuleInformation information in modules.GetExternalModules())
                if (information.UniqueName == Module)
                    return information;
            return null;
        }

        public override void Dispose()
        {
            base.Dispose();
            BusinessLogic.Dispose();
            try { Directory.Delete(_ModulesRoot, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
