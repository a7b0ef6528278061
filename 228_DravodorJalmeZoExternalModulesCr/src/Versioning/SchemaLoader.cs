/*
 * Schema updater for the module. When the version updater asks it to load, it imports category and
 * object definitions from XML resources embedded in this assembly, with localized strings from
 * matching embedded resources. It then gives the revocation update task a default start time if it
 * has none. The three category files go through the category deployer before the library objects
 * and tasks go through the localizable object importer.
 */
using System;
using System.Reflection;

using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema;

using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Versioning
{
    /// <summary>
    /// A named database element (like a library) will be processed only if it has own ObjectID, because regular update works with it
    /// </summary>
    class SchemaLoader: SchemaVersionUpdater
    {
        ISession _Session;

        public SchemaLoader(ISession session)
            : base(session, "CryptoCertificatesCenter", 10)
        {
            _Session = session;
        }

        public override void LoadSchema(ISession session)
        {
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Category.Library.TemplateDictionary.xml",
                "Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Category.Library.TemplateDictionary", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Category.Library.TemplateFolder.xml",
                "Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Category.Library.TemplateFolder", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Category.Library.xml",
                "Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Category.Library", true);
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Objects.Library.xml",
                "Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Objects.Library", false);

            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Tasks.xml", "Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Tasks", false);

            // The start time counts as missing when the first returned property has a different
            // tag. It is then set to 23:00:00 local time of the current day, so a load at 14:05
            // gives 23:00 that same day. A null or empty result leaves the task untouched.
            var taskTimeProperties = session.ObjectDataManager.GetProperties(Schema.Tasks.RevokatedCertificatesUpdateTask, ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime);
            if (taskTimeProperties != null && taskTimeProperties.Length > 0
                && !taskTimeProperties[0].PropertyTag.IsEquals(ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime))
            {
                var prop = ObjectPropertyBuilder.Create(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 0, 0), ApplicationServer.Managment.TaskManager.Schema.PropertyTags.StartTime);
                session.ObjectDataManager.SetProperties(Schema.Tasks.RevokatedCertificatesUpdateTask, new DS.ObjectProperty[] { prop});
            }
        }

        /// <summary>
        /// Opens the named manifest resource stream and a resource lookup with the given base name,
        /// and disposes both after the import. The flag picks between the category deployer and the
        /// localizable object importer. A null resource name would pass a null lookup, but every
        /// call here passes a name.
        /// </summary>
        void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (StreamEx xml = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                using (var resourceMan = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
                {
                    if (isCategories)
                    {
                        _Session.ObjectDataManager.CategoriesManager.Deployer.Import(xml, resourceMan, false);
                    }
                    else
                    {
                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xml, resourceMan);
                    }
                }
            }
        }
    }
}
