// The module's schema (156's and 070's categories, the library object, 070's library and "new" status and the operators' group), imported as 187's SchemaLoader does.
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval
{
	internal class SchemaLoader : SchemaVersionUpdater
	{
		const string Prefix = "Dravodor.JalmeZo.ExternalModules.WebPortalApproval.";

		private readonly ISession _Session;

		public SchemaLoader(ISession session)
			: base(session, Schema.ExternalModule.Name, 1)
		{
			_Session = session;
		}

		public override void LoadSchema(ISession session)
		{
			// Categories first: the objects are of the library's category.
			_ImportXMLData("Schema.Categories.WebPortalApproval.xml", true);
			_ImportXMLData("Schema.Categories.WebPortalIntegration.xml", true);
			_ImportXMLData("Schema.Objects.xml", false);
		}

		private void _ImportXMLData(string xmlFileName, bool isCategories)
		{
			using (StreamEx xmlStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(Prefix + xmlFileName)))
			{
				ResourceManager resourceManager = new ResourceManager(Prefix + "Schema", Assembly.GetExecutingAssembly());
				try
				{
					if (isCategories)
						_Session.ObjectDataManager.CategoriesManager.Deployer.Import(xmlStream, resourceManager, false);
					else
						_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlStream, resourceManager);
				}
				finally
				{
					Disposable.TryDisposeAndClear(ref resourceManager);
				}
			}
		}
	}
}
