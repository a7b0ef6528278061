/*
 * Registers the "CalculatedFields" schema at version 2 with the base updater. LoadSchema deploys
 * it by running Schema.Deployer over a new SessionHolder and disposes the deployer afterwards.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields.Versioning
{
    internal class SchemaLoader : SchemaVersionUpdater
    {
        public SchemaLoader(Dravodor.JalmeZo.ApplicationServer.ISession session)
            : base(session, "CalculatedFields", 2)
        {
        }

        public override void LoadSchema(Dravodor.JalmeZo.ApplicationServer.ISession session)
        {
            using (var deployer = new Schema.Deployer(new Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder(session), TraceSources.Main.Instance))
            {
                deployer.Deploy();
            }
        }
    }
}
