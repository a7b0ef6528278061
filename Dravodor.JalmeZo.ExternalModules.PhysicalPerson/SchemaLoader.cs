// The "Physical person subsystem" module's schema (see ExternalModule.cs), which it deploys as it starts: 032's categories and objects
// (032 resources/Schema.*.xml, embedded as Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.*): the persons' dictionaries and the
// subsystem's folder under the system dictionaries.
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson
{
	internal class SchemaLoader : SchemaVersionUpdater
	{
		const string Prefix = "Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.";

		public SchemaLoader(ISession session)
			: base(session, Schema.ExternalModule.Name, 1)
		{
		}

		public override void LoadSchema(ISession session)
		{
			ImportXMLData(session.ObjectDataManager, typeof(Schema.Objects).Assembly, Prefix + "Categories.xml", null, true);
			ImportXMLData(session.ObjectDataManager, typeof(Schema.Objects).Assembly, Prefix + "Objects.xml", null, false);
		}
	}
}
