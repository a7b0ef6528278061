using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Xunit;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using HomeFoldersSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Schema;
using CommonObjects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Categories.CommonObjects;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// 050: the RalteVan module program deploys its schema when it starts (Configuration.SchemaLoader): the product's name on the
// common objects, its library's folder/dictionary templates, and the employee template's default entry point folder, the
// business logic's home folder template (015 HomeFolders.Schema.Objects.HomeFolderTemplate, made by 134's schema).
[Collection("Modules")]
public class RalteVanTests
{
	const string Name = "RalteVan";
	readonly ModulesServer _Server;

	public RalteVanTests(ModulesServer server)
	{
		_Server = server;
	}

	[Fact]
	public void StartDeploysTheProductAndPointsTheEmployeeTemplateAtTheHomeFolderTemplate()
	{
		_Server.Requires("Business logic", "EDMS.RoutingDocuments");
		_Server.Release(Name);
		using (_Server.Start(ModulesServer.Programs[Name][0], ModulesServer.Programs[Name][1], Name))
		{
			IObjectDataManager data = ModulesServer.Administrator().ObjectDataManager;
			DS.ObjectProperty entryPoint = data.GetProperties(BusinessLogicSchema.Templates.Employee,
				new[] { BusinessLogicSchema.EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag })[0];
			Assert.True(OIDs.Equals(HomeFoldersSchema.Objects.HomeFolderTemplate, entryPoint.Value.GetoidVal()));
			Assert.True(OIDs.Equals(HomeFoldersSchema.HomeFolder.Category.ID, data.CategoriesManager.GetObjectCategory(HomeFoldersSchema.Objects.HomeFolderTemplate)));
			DS.ObjectProperty product = data.GetProperties(ObjectsSchema.Objects.CommonObjectsOID, new[] { CommonObjects.Attributes.ProductName.Tag })[0];
			Assert.Equal("RalteVan", product.Value.GetstrVal());
		}
	}
}
