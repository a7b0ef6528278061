// The "Physical person subsystem" module (its library) registered from its package in the server's EM folder, as the console's Connect
// new module reads it, and started in the server's embedded loader; it deploys the physical persons' schema (032) as it starts.
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Persons = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;

namespace JalmeZo.ClientPluginJobs
{
	static class PhysicalPersonModule
	{
		const string Project = "Dravodor.JalmeZo.ExternalModules.PhysicalPerson";

		public static void Start(PluginClient client)
		{
			IManager modules = client.Session.Session.ExternalModulesManager;
			string url = client.PackageUrl(Project);
			ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == Persons.ExternalModule.Name);
			if (information == null)
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = Persons.ExternalModule.Name, DisplayName = Persons.ExternalModule.Name, UserAccount = OIDs.Unspecified,
					URL = url, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			else if (information.URL != url)
			{
				if (information.Status == ExternalModuleInformation.StatusEnum.Started)
					modules.StopExternalModule(information.ObjectID);
				information.URL = url;
				modules.ChangeExternalModule(information);
			}
			information = modules.GetExternalModules().First(m => m.UniqueName == Persons.ExternalModule.Name);
			if (information.Status != ExternalModuleInformation.StatusEnum.Started)
				modules.StartExternalModule(information.ObjectID);
		}
	}
}
