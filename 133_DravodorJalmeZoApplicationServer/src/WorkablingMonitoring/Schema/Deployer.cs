/*
 * Imports the workabling monitoring schema from XML resources embedded in this assembly. Deploy
 * imports the category definition first and then the object definition, each with a resource
 * manager named after the XML resource without .xml, and both imports pass true as their last
 * argument. Dispose only drops the session reference and does not dispose the session itself.
 */
using Dravodor.JalmeZo.ApplicationServer.IO;
using System;
using System.Reflection;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema
{
    internal class Deployer : IDisposable
    {
        private ISession _Session;

        public Deployer(ISession session)
        {
            _Session = session;
        }

        /// <summary>Imports the category and resources XML.</summary>
        /// <param name="xmlFileName">Name of the xml file.</param>
        /// <param name="resourcesFileName">Name of resource file.</param>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            // isCategories selects the categories manager's deployer over the XML object deployer;
            // a null resourcesFileName yields a null resource manager, which the using statement
            // accepts.
            var assembly = Assembly.GetExecutingAssembly();

            using (var schemaStream = new StreamExWrapper(assembly.GetManifestResourceStream(xmlFileName)))
            using (var resourceManager = resourcesFileName == null ? null : new Resources.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
            {
                if (isCategories)
                {
                    _Session.ObjectDataManager.CategoriesManager.Deployer.Import(schemaStream, resourceManager, true);
                }
                else
                {
                    _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(schemaStream, resourceManager, true);
                }
            }
        }

        /// <summary>
        /// Deploys it.
        /// </summary>
        public void Deploy()
        {
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema.Category.xml", "Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema.Category", true);
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema.Object.xml", "Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema.Object", false);
        }

        public void Dispose()
        {
            _Session = null;

            GC.SuppressFinalize(this);
        }
    }
}
