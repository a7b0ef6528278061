using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Xunit;

// 230: the VelveLin (GalviNor transport) module program; GalviNor's native library is absent here, so its FPK processor
// (232) answers nothing and the transport stays without SMTP support.
[Collection("Modules")]
public class VelveLinTests
{
	const string Name = "GalviNor transport";
	readonly ModulesServer _Server;

	public VelveLinTests(ModulesServer server)
	{
		_Server = server;
	}

	[Fact]
	public void ProgramStartsIsListedStartedAndStopsWhenItsInputEnds()
	{
		using (ModuleProcess module = _Server.Start("Dravodor.JalmeZo.VelveLin", "JalmeZo/VelveLin", Name))
		{
			Assert.Equal(ExternalModuleInformation.StatusEnum.Started, ModulesServer.Status(Name));
			Assert.Equal(0, module.Stop());
			Assert.Equal(ExternalModuleInformation.StatusEnum.Stopped, ModulesServer.Status(Name));
		}
	}
}
