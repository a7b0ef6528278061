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
	public const string LicenseModules = "BusinessLogic=;WorkStatistics=True;History=True;DirectoryIntegration=True;" +
		"EDMS_DigitalSignature=True;EDMS_DigitalSignature_DocumentStatus=True;RalteVan=True;NotificationsRouting=True;" +
		"InternetMailTransport=True;VelveLin=True;EDMS_Reminders=True";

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
			if (information.Status == ExternalModuleInformation.StatusEnum.Started)
				modules.StopExternalModule(information.ObjectID);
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
		try
		{
			modules.StartExternalModule(Find(modules, uniqueName).ObjectID);
		}
		catch (ExternalModulesException x)
		{
			string server = Server.Output;
			throw new InvalidOperationException(uniqueName + " was not started: " + x.Message + "\nThe module's output:\n" + module.Output +
				"\nThe server's output (end):\n" + server.Substring(Math.Max(0, server.Length - 6000)), x);
		}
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

	/// <summary>Each module program by its unique name (the name the modules ask each other's start by): project and URI.</summary>
	public static readonly Dictionary<string, string[]> Programs = new Dictionary<string, string[]>
	{
		{ "Business logic", new[] { "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module", "JalmeZo/BusinessLogic" } },
		{ "History", new[] { "Dravodor.JalmeZo.ExternalModules.History", "JalmeZo/History" } },
		{ "EDMS.RoutingDocuments", new[] { "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments", "JalmeZo/EDMS.RoutingDocuments" } },
		{ "Email notifications", new[] { "Dravodor.JalmeZo.ExternalModules.EmailNotifications", "JalmeZo/EmailNotifications" } },
		{ "InternetMail transport", new[] { "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport", "JalmeZo/InternetMail" } },
		{ "Digital signature", new[] { "Dravodor.JalmeZo.ExternalModules.DigitalSignature", "JalmeZo/DigitalSignature" } },
		{ "Active Directory", new[] { "Dravodor.JalmeZo.ExternalModules.DirectoryIntegration", "JalmeZo/DirectoryIntegration" } },
		{ "RalteVan", new[] { "RalteVan.ExternalModule", "JalmeZo/RalteVan" } },
		{ "GalviNor transport", new[] { "Dravodor.JalmeZo.VelveLin", "JalmeZo/VelveLin" } },
	};

	/// <summary>
	/// The modules a module starts by name when its session starts (ExternalModuleHelper.CreateAndStartExternalModules) must be
	/// registered already. The business logic runs inside the server (the server's embedded loader), since it hands its
	/// persistent events manager only to callers in its own process (ServerSession.GetInterface), as the token module (025)
	/// does; the other programs are started once beside the server and kept running.
	/// </summary>
	public void Requires(params string[] uniqueNames)
	{
		foreach (string name in uniqueNames)
			if (name == "TokenAuthentication")
				Embedded(name, "Dravodor.JalmeZo.ExternalModules.TokenAuthentication");
			else if (name == "Business logic")
				Embedded(name, Programs[name][0]);
			else
				Shared(Programs[name][0], Programs[name][1], name);
	}

	/// <summary>Ends a kept or embedded module (a test that starts that module's program itself).</summary>
	public void Release(string uniqueName)
	{
		ModuleProcess module;
		lock (_Shared)
			if (_Shared.TryGetValue(uniqueName, out module))
			{
				_Shared.Remove(uniqueName);
				module.Stop();
			}
		IManager modules = Administrator().ExternalModulesManager;
		ExternalModuleInformation information = Find(modules, uniqueName);
		if (information != null && information.Status == ExternalModuleInformation.StatusEnum.Started)
			modules.StopExternalModule(information.ObjectID);
	}

	/// <summary>A module from its package in the server's modules folder (its autoconfig.xml) run in the server's embedded loader.</summary>
	public static void Embedded(string uniqueName, string project)
	{
		ISession administrator = Administrator();
		IManager modules = administrator.ExternalModulesManager;
		string url = Dravodor.JalmeZo.ApplicationServer.Utilities.ExternalModules.Helper.ReadAutoconfig(administrator, Path.Combine(Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS") ??
			Path.GetFullPath(Path.Combine(ModuleProcess.TestFolder, "..", "JalmeZo.ServerHarness")), "EM", project, "autoconfig.xml")).URL;
		ExternalModuleInformation information = Find(modules, uniqueName);
		if (information == null)
		{
			modules.RegisterExternalModule(new ExternalModuleInformation
			{
				ObjectID = OIDs.Unspecified, UniqueName = uniqueName, DisplayName = uniqueName, URL = url,
				UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
			});
			information = Find(modules, uniqueName);
		}
		else if (information.URL != url)
		{
			if (information.Status == ExternalModuleInformation.StatusEnum.Started)
				modules.StopExternalModule(information.ObjectID);
			information.URL = url;
			modules.ChangeExternalModule(information);
		}
		if (Status(uniqueName) != ExternalModuleInformation.StatusEnum.Started)
			modules.StartExternalModule(information.ObjectID);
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
