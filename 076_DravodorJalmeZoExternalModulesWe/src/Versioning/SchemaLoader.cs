using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Versioning
{
	/// <summary>
	/// Schema version of the module. The module deploys no schema of its own, so loading a version
	/// has nothing to add.
	/// </summary>
	internal class SchemaLoader : SchemaVersionUpdater
	{
		public SchemaLoader(ApplicationServer.ISession session)
			: base(session, "WebXsp", 1)
		{
		}

		public override void LoadSchema(ApplicationServer.ISession session)
		{
		}
	}
}
