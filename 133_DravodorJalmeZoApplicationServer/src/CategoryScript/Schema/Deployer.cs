/*
 * Imports one XML category definition, embedded in this assembly with its localized resources,
 * into the session's categories manager when Deploy is called. _ImportXMLData can also send a file
 * to the XML object deployer, but Deploy only passes true for isCategories.
 */
using System;
using System.Reflection;
using System.Security;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Schema {
    class Deployer : IDisposable {
        ISession _Session;

        public Deployer(ISession session) {
            _Session = session;
        }

        void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories) {
            using (StreamEx stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager rm = resourcesFileName == null ? null : new Resources.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly())) {
                if (isCategories) {
                    _Session.ObjectDataManager.CategoriesManager.Deployer.Import(stream, rm, true);
                } else {
                    _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(stream, rm, true);
                }
            }
        }

        public void Deploy() {
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.CategoryScript.Schema.CategoryWithDynamicFields.xml", "Dravodor.JalmeZo.ApplicationServer.CategoryScript.Schema.CategoryWithDynamicFields", true);
        }

        public void Dispose() {
            _Session = null;
            GC.SuppressFinalize(this);
        }
    }
}
