// For the client plug-ins' job tests on the organisation structure (departments, employees): a PluginClient whose server has the
// business-logic module program (134) running beside it, registered and started by the administrator as the administration
// console does; the module deploys its own schema (departments dictionary, department category, ...) when it starts.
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

		readonly string _ModulesRoot = Path.Combine(Path.GetTempPath(), "JalmeZo-modules-" + Guid.NewGuid().ToString("N"));
		readonly ModuleProcess _Module;

		// Runs before the base constructor starts the server: the licence entries the module reads (an empty BusinessLogic value:
		// a licence that names no departments, 134 DepartmentLicensing), after those a derived fixture's static constructor names).
		static BusinessLogicClient()
		{
			Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "BusinessLogic=;WorkStatistics=True;" + Environment.GetEnvironmentVariable("JALMEZO_LICENSE_MODULES"));
			// ModuleProcess finds the module's build folder beside the tests' folder (without an application domain of their own,
			// xunit.runner.json, the application's base folder is the runner's).
			ModuleProcess.TestFolder = TestFolder;
		}

		public BusinessLogicClient()
		{
			_Module = new ModuleProcess(_ModulesRoot, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module", "JalmeZo/BusinessLogic");
			IManager modules = Session.Session.ExternalModulesManager;
			ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == ModuleName);
			if (information == null)
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = ModuleName, DisplayName = DisplayName, URL = _Module.Url,
					UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			else
			{
				if (information.Status == ExternalModuleInformation.StatusEnum.Started)
					modules.StopExternalModule(information.ObjectID);
				information.URL = _Module.Url;
				information.DisplayName = DisplayName;
				modules.ChangeExternalModule(information);
			}
			try { modules.StartExternalModule(modules.GetExternalModules().First(m => m.UniqueName == ModuleName).ObjectID); }
			catch (Exception e) { throw new InvalidOperationException("The module did not start: " + e.Message + "; its output: " + _Module.Output, e); }
		}

		public string ModuleOutput { get { return _Module.Output; } }

		public override void Dispose()
		{
			_Module.Dispose();
			base.Dispose();
			try { Directory.Delete(_ModulesRoot, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}
