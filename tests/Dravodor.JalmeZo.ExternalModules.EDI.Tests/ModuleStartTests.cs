using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using DS;
using Xunit;
using EDISchema = Dravodor.JalmeZo.ExternalModules.EDI.Schema;

// The EDI module started by the server: its session starts, its schema loader imports the module's embedded schema files and
// the categories its code works with (020's EDI.Schema) stand on the server.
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
		ExternalModuleInformation information = _Server.Start("EDI", "Dravodor.JalmeZo.ExternalModules.EDI");
		Assert.Equal(ExternalModuleInformation.StatusEnum.Started, information.Status);
		var categories = ModuleServer.Administrator().ObjectDataManager.CategoriesManager;
		DS.OID[] found = categories.FindCategories(EDISchema.DocumentOutgoing.Category.Name, EDISchema.BaseRecord.Category.Name);
		Assert.Equal(EDISchema.DocumentOutgoing.Category.ID.ToStringRepresentation(), found[0].ToStringRepresentation());
		Assert.Equal(EDISchema.BaseRecord.Category.ID.ToStringRepresentation(), found[1].ToStringRepresentation());
	}
}
