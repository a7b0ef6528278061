using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.Oblero
{
	/// <summary>
	/// Imports the module's schema (resources/*.xml): its categories, then its objects (status dictionary, library object, folders).
	/// </summary>
	internal class SchemaLoader : SchemaVersionUpdater
	{
		public SchemaLoader(ISession session)
			: base(session, Schema.ExternalModule.Name, 1)
		{
		}

		public override void LoadSchema(ISession session)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			ImportXMLData(session.ObjectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.Oblero.Schema.Categories.xml", null, true);
			ImportXMLData(session.ObjectDataManager, assembly, "Dravodor.JalmeZo.ExternalModules.Oblero.Schema.Objects.xml", null, false);
		}
	}
}
