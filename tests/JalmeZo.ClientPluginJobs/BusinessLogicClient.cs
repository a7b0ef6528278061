// For the client plug-ins' job tests on the organisation structure (departments, employees): a PluginClient whose server has the
// business-logic module (134) registered from its package in the server's EM folder (Embedded: the server's embedded loader runs it)
// and started by the administrator as the administration console does; the module deploys its own schema (departments dictionary,
// department category, ...) when it starts.
// Linked with PluginClient.cs and ModuleProcess.cs (tests/Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.Tests).
using System;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace JalmeZo.ClientPluginJobs
{
	public class BusinessLogicClient : PluginClient
	{
		/// <summary>The unique name the module is registered under (the name the client's and modules' code asks for).</summary>
		public const string ModuleName = "Business logic";
		/// <summary>Its display name in a Russian installation, the name 200 and 211 ask the interface by (the server looks up by unique name, then display name).</summary>
		public const string DisplayName = "Бизнес-логика";

		// Runs before the base constructor starts the server: the licence entries the module reads (an empty BusinessLogic value:
		// a licence that names no departments, 134 DepartmentLicensing), after those a derived fixture's static constructor names).
		static BusinessLogicClient()
		{
			Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "BusinessLogic=;WorkStatistics=True;" + Environment.GetEnvironmentVariable("JALMEZO_LICENSE_MODULES"));
			// ModuleProcess (a derived fixture's module program) finds the module's build folder beside the tests' folder (without an
			// application domain of their own, xunit.runner.json, the application's base folder is the runner's).
			ModuleProcess.TestFolder = TestFolder;
		}

		public BusinessLogicClient()
		{
			string url = PackageUrl("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module");
			IManager modules = Session.Session.ExternalModulesManager;
			ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == ModuleName);
			if (information == null)
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = ModuleName, DisplayName = DisplayName, URL = url,
					UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			else
			{
				if (information.Status == ExternalModuleInformation.StatusEnum.Started)
					modules.StopExternalModule(information.ObjectID);
				information.URL = url;
				information.DisplayName = DisplayName;
				modules.ChangeExternalModule(information);
			}
			try { modules.StartExternalModule(modules.GetExternalModules().First(m => m.UniqueName == ModuleName).ObjectID); }
			catch (Exception e) { throw new InvalidOperationException("The module did not start: " + e.Message + "; the server's output: " + Server.Output, e); }
		}
	}
}
