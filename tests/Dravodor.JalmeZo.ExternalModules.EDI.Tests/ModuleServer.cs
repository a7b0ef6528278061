using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ServerHarness;

// The application server (the harness) with a licence that names the EDI, Vchasno and digital signature modules and the business
// logic. The EDI (002) and Vchasno (190) modules are libraries, not programs: the server runs them in its embedded loader, from their
// packages in its modules folder (EM), as it runs the business logic (134), which they need.
public sealed class ModuleServer : IDisposable
{
	public const string LicenseModules = "BusinessLogic=;EDI=True;Vchasno=True;EDMS_DigitalSignature=True";

	public readonly ServerProcess Server;

	public ModuleServer()
	{
		Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", LicenseModules);
		Server = new ServerProcess();
		Start("Business logic", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module");
		// EDI and Vchasno register "EDMS" and "Digital signature" from their packages and start them (090's ExternalModuleHelper); on the
		// shared test database other jobs leave them registered and stopped (elsewhere, or under a licence without them): registered anew.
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

	/// <summary>Registers the module from its package in the server's modules folder (its autoconfig.xml) and starts it.</summary>
	public ExternalModuleInformation Start(string uniqueName, string project)
	{
		ISession administrator = Administrator();
		IManager modules = administrator.ExternalModulesManager;
		ExternalModuleInformation package = Dravodor.JalmeZo.ApplicationServer.Utilities.ExternalModules.Helper.ReadAutoconfig(administrator,
			Path.Combine(Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.ServerHarness"),
				"EM", project, "autoconfig.xml"));
		string url = package.URL;
		ExternalModuleInformation information = Find(modules, uniqueName);
		if (information == null)
		{
			package.StartupType = ExternalModuleInformation.StartupTypeEnum.Manual;
			modules.RegisterExternalModule(package);
		}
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
