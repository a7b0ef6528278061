using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ServerHarness;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// One application server (the harness) for all the module tests, with a licence that names the modules, and the module
// programs started beside it; the administrator registers each one under its unique name at the URL it publishes itself
// at and starts it (ExternalModules.Manager), as the administration console does.
public sealed class ModulesServer : IDisposable
{
	/// <summary>The licence entries the modules read (LicensingManager.GetLicenseUserValue).</summary>
	public const string LicenseModules = "BusinessLogic=True;WorkStatistics=True;History=True;DirectoryIntegration=True;" +
		"EDMS_DigitalSignature=True;EDMS_DigitalSignature_DocumentStatus=True;RalteVan=True;NotificationsRouting=True;" +
		"InternetMailTransport=True;VelveLin=True";

	public readonly ServerProcess Server;
	public readonly string ModulesRoot = Path.Combine(Path.GetTempPath(), "JalmeZo-modules-" + Guid.NewGuid().ToString("N"));
	readonly List<ModuleProcess> _Modules = new List<ModuleProcess>();
	readonly Dictionary<string, ModuleProcess> _Shared = new Dictionary<string, ModuleProcess>();

	public ModulesServer()
	{
		Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", LicenseModules);
		Server = new ServerProcess();
	}

	public static ISession Login(string login, string password)
	{
		return (ISession)Connector.Connect(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, password));
	}

	public static ISession Administrator()
	{
		return Login(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword);
	}

	/// <summary>Starts the module program beside the server, registers it (or points its registration at the new URL).</summary>
	public ModuleProcess Run(string project, string uri, string uniqueName, IDictionary<string, string> appSettings = null)
	{
		var module = new ModuleProcess(ModulesRoot, project, uri, appSettings);
		lock (_Modules) _Modules.Add(module);
		IManager modules = Administrator().ExternalModulesManager;
		ExternalModuleInformation information = Find(modules, uniqueName);
		if (information == null)
			modules.RegisterExternalModule(new ExternalModuleInformation
			{
				ObjectID = OIDs.Unspecified, UniqueName = uniqueName, DisplayName = uniqueName, URL = module.Url,
				UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
			});
		else
		{
			information.URL = module.Url;
			modules.ChangeExternalModule(information);
		}
		return module;
	}

	/// <summary>Run and start: the server connects to the module and starts its session.</summary>
	public ModuleProcess Start(string project, string uri, string uniqueName, IDictionary<string, string> appSettings = null)
	{
		ModuleProcess module = Run(project, uri, uniqueName, appSettings);
		IManager modules = Administrator().ExternalModulesManager;
		modules.StartExternalModule(Find(modules, uniqueName).ObjectID);
		return module;
	}

	/// <summary>A module other modules need (e.g. the business logic): started once and kept running.</summary>
	public ModuleProcess Shared(string project, string uri, string uniqueName)
	{
		lock (_Shared)
		{
			ModuleProcess module;
			if (!_Shared.TryGetValue(uniqueName, out module) || module.HasExited || Status(uniqueName) != ExternalModuleInformation.StatusEnum.Started)
				_Shared[uniqueName] = module = Start(project, uri, uniqueName);
			return module;
		}
	}

	public ModuleProcess BusinessLogic()
	{
		return Shared("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module", "JalmeZo/BusinessLogic", "Business logic");
	}

	public static ExternalModuleInformation Find(IManager modules, string uniqueName)
	{
		foreach (ExternalModuleInformation information in modules.GetExternalModules())
			if (information.UniqueName == uniqueName)
				return information;
		return null;
	}

	public static ExternalModuleInformation.StatusEnum Status(string uniqueName)
	{
		ExternalModuleInformation information = Find(Administrator().ExternalModulesManager, uniqueName);
		return information == null ? ExternalModuleInformation.StatusEnum.Unrecognized : information.Status;
	}

	public void Dispose()
	{
		lock (_Modules)
			for (int i = _Modules.Count - 1; i >= 0; i--)
				_Modules[i].Dispose();
		Server.Dispose();
		if (Environment.GetEnvironmentVariable("JALMEZO_KEEP_MODULES") == null)
			try { Directory.Delete(ModulesRoot, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
	}
}

[CollectionDefinition("Modules")]
public class ModulesCollection : ICollectionFixture<ModulesServer>
{
}
