/*
 * Imports the categories for the linked-document display module from one embedded XML file with
 * its matching resource set, through a static Deploy that needs only a SessionHolder.
 */
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DisplaysLinkedDocument.Schema
{
    class Deployer
    {
        public static void Deploy(SessionHolder session)
        {
            // Shared prefix: the XML is read from prefix + .Categories.xml and the resources from
            // prefix + .Categories.
            const string assemblyName = "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DisplaysLinkedDocument.Schema";
            string schemaFile = assemblyName + ".Categories.xml";
            using (StreamEx stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(schemaFile)))
            {
                using (ResourceManager resourceManager = new ResourceManager(assemblyName + ".Categories", Assembly.GetExecutingAssembly()))
                {
                    session.CategoryDeployer.Import(stream, resourceManager, true);
                }
            }
        }
    }
}
