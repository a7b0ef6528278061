using DS;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Xunit;
using VchasnoSchema = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

// The Vchasno module started by the server: its session starts, its schema loader imports the module's embedded schema files
// and the categories its code works with (143's Vchasno.Schema) stand on the server.
[Collection("Module server")]
public class ModuleStartTests
{
	readonly ModuleServer _Server;

	public ModuleStartTests(ModuleServer server)
	{
		_Server = server;
	}

	[Fact]
	public void ModuleStartsAndItsSchemaIsLoaded()
	{
		ExternalModuleInformation information = _Server.Start("Vchasno", "Dravodor.JalmeZo.ExternalModules.Vchasno");
		Assert.Equal(ExternalModuleInformation.StatusEnum.Started, information.Status);
		var categories = ModuleServer.Administrator().ObjectDataManager.CategoriesManager;
		DS.OID[] found = categories.FindCategories(VchasnoSchema.DocumentOutgoing.Category.Name, VchasnoSchema.BaseRecord.Category.Name);
		Assert.Equal(VchasnoSchema.DocumentOutgoing.Category.ID.ToStringRepresentation(), found[0].ToStringRepresentation());
		Assert.Equal(VchasnoSchema.BaseRecord.Category.ID.ToStringRepresentation(), found[1].ToStringRepresentation());
	}
}
