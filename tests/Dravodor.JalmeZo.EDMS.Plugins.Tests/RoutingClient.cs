using System;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ClientPluginJobs;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    /// <summary>
    /// The client fixture for route jobs: the business logic (134) and the document routing module (040) run in the server's
    /// embedded loader ("embedded:path"), as a deployed server runs its modules: 040 takes the business logic's route events
    /// through its persistent events manager, which 134 hands only to callers in its own process; the EDMS module (034) beside
    /// them hands the approval card the current user's data. The EDMS plug-in (or the plug-in a derived fixture names) is loaded
    /// from the client's Plugins folder.
    /// </summary>
    public class RoutingClient : PluginClient
    {
        static RoutingClient()
        {
            // The licence's EDMS assistants (112's approval cards' assistant commands), after those a derived fixture's static constructor names.
            Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "BusinessLogic=;EDMS_Assistants=True;" + Environment.GetEnvironmentVariable("JALMEZO_LICENSE_MODULES"));
        }

        public RoutingClient() : this("Dravodor.JalmeZo.EDMS.Plugins")
        {
        }

        protected RoutingClient(string plugin)
        {
            Embedded("Business logic", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module");
            // The EDMS module (034's library) serves the approval card the current user's IUser.
            Embedded("EDMS", "Dravodor.JalmeZo.ExternalModules.EDMS.Components");
            Embedded("EDMS.RoutingDocuments", "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments");
            LoadPlugin(plugin);
        }

        protected void Embedded(string uniqueName, string project)
        {
            IManager modules = Session.Session.ExternalModulesManager;
            string url = PackageUrl(project);
            ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == uniqueName);
            if (information == null)
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OIDs.Unspecified, UniqueName = uniqueName, DisplayName = uniqueName, URL = url,
                    UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            else if (information.URL != url)
            {
                if (information.Status == ExternalModuleInformation.StatusEnum.Started)
                    modules.StopExternalModule(information.ObjectID);
                information.URL = url;
                modules.ChangeExternalModule(information);
            }
            information = modules.GetExternalModules().First(m => m.UniqueName == uniqueName);
            if (information.Status != ExternalModuleInformation.StatusEnum.Started)
                modules.StartExternalModule(information.ObjectID);
        }
    }
}
