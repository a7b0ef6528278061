using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using System.Collections.Generic;
using Xunit;

// Every external module program (090's MainClass.EntryPoint) run from its build folder with its shipped .config pointed at
// the test's server: the administrator registers it at the URL it publishes itself at and starts it (the modules it starts
// by name at its session's start running already), the server lists it as started, and the program stops cleanly (exit
// code 0) when its input ends, the server then listing it as stopped.
[Collection("Modules")]
public class ModuleProgramsTests
{
	readonly ModulesServer _Server;

	public ModuleProgramsTests(ModulesServer server)
	{
		_Server = server;
	}

	// The settings a program's shipped .config leaves to this machine: the LDAP server's end point (389 by default).
	static IDictionary<string, string> Settings(string name)
	{
		return name == "Active Directory" ? new Dictionary<string, string> {
			{ "Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server.IPEndPoint", "127.0.0.1:" + ModuleProcess.FreePort() } } : null;
	}

	[Theory]
	[InlineData("Business logic")]
	[InlineData("History", "Business logic")]
	[InlineData("EDMS.RoutingDocuments", "Business logic")]
	[InlineData("Email notifications", "Business logic", "EDMS.RoutingDocuments", "InternetMail transport")]
	[InlineData("RalteVan", "Business logic", "EDMS.RoutingDocuments")]
	[InlineData("Digital signature", "TokenAuthentication", "Business logic")]
	[InlineData("Active Directory")]
	[InlineData("InternetMail transport")]
	[InlineData("GalviNor transport")]
	public void ProgramStartsIsListedStartedAndStopsWhenItsInputEnds(string name, params string[] requires)
	{
		_Server.Requires(requires);
		_Server.Release(name);
		using (ModuleProcess module = _Server.Start(ModulesServer.Programs[name][0], ModulesServer.Programs[name][1], name, Settings(name)))
		{
			Assert.Equal(ExternalModuleInformation.StatusEnum.Started, ModulesServer.Status(name));
			Assert.Equal(0, module.Stop());
			Assert.Equal(ExternalModuleInformation.StatusEnum.Stopped, ModulesServer.Status(name));
		}
	}
}
