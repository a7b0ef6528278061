using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Xunit;

/// <summary>
/// The "Requests" module connected in the console after the business logic, on a server where the routing module (040, which deploys
/// the approval category 203's request approval derives from) is not registered: Run in Connect new module starts it, and the module
/// starts the routing module by name before it deploys its schema.
/// </summary>
public class RequestsModuleTests : IClassFixture<ServerWithBusinessLogic>
{
	[Fact]
	public void RequestsRunInConnectNewModuleStartsTheRoutingModuleAndRuns()
	{
		var modules = ((Dravodor.JalmeZo.ApplicationServer.ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(
			JalmeZo.ServerHarness.ServerProcess.AdministratorConnectionString(JalmeZo.ServerHarness.ServerProcess.TcpUrl))).ExternalModulesManager;
		// Other tests on this database may have registered them; this one leaves them unregistered too.
		System.Action unregister = () =>
		{
			foreach (ExternalModuleInformation left in modules.GetExternalModules().Where(m => m.UniqueName == "Requests" || m.UniqueName == "EDMS.RoutingDocuments"))
				modules.UnregisterExternalModule(left.ObjectID);
		};
		unregister();
		try
		{
			ConnectNewModuleTests.RunInTheDialog("Requests");
			Assert.Equal(ExternalModuleInformation.StatusEnum.Started, modules.GetExternalModuleByName("EDMS.RoutingDocuments").Status);
			Assert.Equal(ExternalModuleInformation.StatusEnum.Started, modules.GetExternalModuleByName("Requests").Status);
		}
		finally
		{
			unregister();
		}
	}
}
