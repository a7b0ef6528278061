// The "Physical person subsystem" module (its library) registered and started in the server's embedded loader, as the administrator
// starts a deployed server's module; it deploys the physical persons' schema (032) as it starts.
using System;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Persons = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;

namespace JalmeZo.ClientPluginJobs
{
	static class PhysicalPersonModule
	{
		const string Project = "Dravodor.JalmeZo.ExternalModules.PhysicalPerson";

		public static void Start(IManager modules, string testFolder)
		{
			Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS") ??
				Path.Combine(testFolder, "..", "JalmeZo.ServerHarness"), "EM"));
			if (!modules.GetExternalModules().Any(m => m.UniqueName == Persons.ExternalModule.Name))
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = Persons.ExternalModule.Name, DisplayName = Persons.ExternalModule.Name, UserAccount = OIDs.Unspecified,
					URL = "embedded:" + Path.GetFullPath(Path.Combine(testFolder, "..", Project, Project + ".dll")),
					StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			ExternalModuleInformation information = modules.GetExternalModules().First(m => m.UniqueName == Persons.ExternalModule.Name);
			if (information.Status != ExternalModuleInformation.StatusEnum.Started)
				modules.StartExternalModule(information.ObjectID);
		}
	}
}
