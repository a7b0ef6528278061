// The "Requests" module's schema (see ExternalModule.cs), which it deploys as it starts: 203's categories and objects (203 resources/*.xml,
// embedded as Dravodor.JalmeZo.ExternalModules.Request.Schema.*), whose categories take the business logic's (134) as parents.
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using RequestSchema = Dravodor.JalmeZo.ExternalModules.Request.Schema;

namespace Dravodor.JalmeZo.ExternalModules.Workflows.Request
{
	internal class SchemaLoader : SchemaVersionUpdater
	{
		const string Prefix = "Dravodor.JalmeZo.ExternalModules.Request.Schema.";

		public SchemaLoader(ISession session)
			: base(session, RequestSchema.ExternalModule.Name, 1)
		{
		}

		public override void LoadSchema(ISession session)
		{
			ImportXMLData(session.ObjectDataManager, typeof(RequestSchema.ExternalModule).Assembly, Prefix + "Categories.xml", null, true);
			ImportXMLData(session.ObjectDataManager, typeof(RequestSchema.ExternalModule).Assembly, Prefix + "Objects.xml", null, false);
		}
	}
}
