using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ServerHarness;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// The application server (the harness) with a licence that names the EDI and Vchasno modules and the business logic. The EDI
// (002) and Vchasno (190) modules are libraries, not programs: the server runs them in its embedded loader ("embedded:path" of
// the module's assembly in its build folder), as it runs the business logic (134), which they need.
public sealed class ModuleServer : IDisposable
{
	public const string LicenseModules = "BusinessLogic=;EDI=True;Vchasno=True";

	public readonly ServerProcess Server;

	public ModuleServer()
	{
		Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", LicenseModules);
		Server = new ServerProcess();
		// The modules folder of a deployed server (EM beside it), which the modules' start (090's ExternalModuleHelper) reads.
		Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS") ??
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.ServerHarness"), "EM"));
		Start("Business logic", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module", ".exe");
		// EDI and Vchasno start "EDMS" and "Digital signature" when they are registered (090's ExternalModuleHelper); on the shared test
		// database other jobs leave "Digital signature" registered as a program that is no longer running: these modules run without it.
		IManager modules = Administrator().ExternalModulesManager;
		foreach (string name in new[] { "EDMS", "Digital signature" })
		{
			ExternalModuleInformation information = Find(modules, name);
			if (information != null && information.Status != ExternalModuleInformation.StatusEnum.Started)
				modules.UnregisterExternalModule(information.ObjectID);
		}
	}

	public static ISession Administrator()
	{
		return (ISession)Connector.Connect(ServerProcess.ConnectionString(ServerProcess.TcpUrl, ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword));
	}

	/// <summary>Registers the module's assembly under its unique name (the name its schema loader asks for) and starts it.</summary>
	public ExternalModuleInformation Start(string uniqueName, string project, string extension)
	{
		IManager modules = Administrator().ExternalModulesManager;
		string url = "embedded:" + Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", project, project + extension));
		ExternalModuleInformation information = Find(modules, uniqueName);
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
		information = Find(modules, uniqueName);
		if (information.Status != ExternalModuleInformation.StatusEnum.Started)
		{
			try
			{
				modules.StartExternalModule(information.ObjectID);
			}
			catch (ExternalModulesException x)
			{
				string output = Server.Output;
				throw new InvalidOperationException(uniqueName + " was not started: " + x + "\nThe server's output (end):\n" +
					output.Substring(Math.Max(0, output.Length - 8000)), x);
			}
		}
		return Find(modules, uniqueName);
	}

	public static ExternalModuleInformation Find(IManager modules, string uniqueName)
	{
		foreach (ExternalModuleInformation information in modules.GetExternalModules())
			if (information.UniqueName == uniqueName)
				return information;
		return null;
	}

	public void Dispose()
	{
		Server.Dispose();
	}
}

/// <summary>One server for all the test classes of an assembly (one server at a time per port pair).</summary>
[Xunit.CollectionDefinition("Module server")]
public class ModuleServerCollection : Xunit.ICollectionFixture<ModuleServer>
{
}
