/*
 * Schema version updater for the InternetMail transport at version 119. LoadSchema deploys the
 * embedded schema through a Deployer, then runs SchemaValidator's category fix. Only when the
 * previous version is 107 or lower does it also update the external mail accounts.
 */
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Versioning
{
    class SchemaLoader : SchemaVersionUpdater
    {
        public SchemaLoader(ISession session) : base(session, "InternetMail transport", 119) { }

        public override void LoadSchema(ISession session)
        {
            // The using block disposes the deployer right after Deploy, before the later fix steps
            // run.
            using (Schema.Deployer deployer = new Schema.Deployer(new SessionHolder(session)))
            {
                deployer.Deploy();
            }

            SchemaValidator.FixSchema(session);

            if (PreviousVersion <= 107)
            {
                ExternalMailAccountsFix.FixMailAccounts(session);
            }
        }
    }
}
