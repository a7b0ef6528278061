using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Versioning
{
	/// <summary>
	/// Schema version of the module: deploys the settings category and the settings object (010 Schema.Settings) that the
	/// WebXsp settings form edits.
	/// </summary>
	internal class SchemaLoader : SchemaVersionUpdater
	{
		public SchemaLoader(ApplicationServer.ISession session)
			: base(session, "WebXsp", 1)
		{
		}

		public override void LoadSchema(ApplicationServer.ISession session)
		{
			using (StreamEx xml = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.WebXsp.Schema.Category.Settings.xml")))
				session.ObjectDataManager.CategoriesManager.Deployer.Import(xml, false);
			using (StreamEx xml = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.WebXsp.Schema.Objects.Settings.xml")))
				session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xml, null);
		}
	}
}
