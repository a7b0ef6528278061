using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ServerHarness;
using Xunit;

/// <summary>
/// A library module connected alone, as the console's Connect new module does it (048 ConnectNewModuleForm: the package the server
/// offers from its modules folder, registered with automatic startup, then started), starts "Business logic", from whose categories its
/// schema derives and whose routes it calls (BrimeTro "EDMS" too), and runs.
/// </summary>
public class ModulesStartTheirModulesTests : IClassFixture<ModulesStartTheirModulesTests.LicensedServer>
{
	/// <summary>The harness's server with the licence's entry of the portal approval module, as the site's tests give it.</summary>
	public sealed class LicensedServer : IDisposable
	{
		readonly ServerProcess _Server;

		public LicensedServer()
		{
			Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "WebPortalApproval=True");
			_Server = new ServerProcess();
		}

		public void Dispose()
		{
			_Server.Dispose();
		}
	}

	[Theory]
	[InlineData("EDMS")]
	[InlineData("Oblero")]
	[InlineData("WebPortalApproval")]
	[InlineData("BrimeTro")]
	public void AModuleConnectedAloneRuns(string name)
	{
		var modules = (IManager2)((Dravodor.JalmeZo.ApplicationServer.ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(
			ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl))).ExternalModulesManager;
		ExternalModuleInformation registered = modules.GetExternalModules().SingleOrDefault(m => m.UniqueName == name);
		if (registered == null)
		{
			ExternalModuleInformation2 offered = modules.GetUnregisteredExternalModulesFromFileSystem().Single(m => m.UniqueName == name);
			offered.ObjectID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID();
			offered.StartupType = ExternalModuleInformation.StartupTypeEnum.Automatic;
			modules.StartExternalModule(modules.RegisterExternalModule2(offered));
		}
		else if (registered.Status != ExternalModuleInformation.StatusEnum.Started)
			modules.StartExternalModule(registered.ObjectID);

		Assert.Equal(ExternalModuleInformation.StatusEnum.Started, modules.GetExternalModules().Single(m => m.UniqueName == name).Status);
		Assert.Equal(ExternalModuleInformation.StatusEnum.Started, modules.GetExternalModules().Single(m => m.UniqueName == "Business logic").Status);
	}
}
