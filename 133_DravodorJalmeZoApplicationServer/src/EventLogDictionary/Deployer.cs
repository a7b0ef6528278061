/*
 * Loads a fixed list of XML definitions embedded in this assembly into the session's object data
 * manager. Deploy calls _ImportXMLData once per resource in a fixed sequence. Each call opens the
 * manifest stream and a resource manager for its localized strings. It passes both to the
 * categories deployer or, for the single objects file, to the XML object deployer's
 * LocalizableImport. Each import finishes before the next starts, so an exception ends Deploy and
 * skips the remaining files.
 */
using System;
using System.Reflection;
using System.Security;

using Dravodor.JalmeZo.Archiver;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ApplicationServer.EventLogDictionary
{
    internal class Deployer : IDisposable
    {
        /// <summary>
        /// Session supplied by the caller. Dispose only drops this reference.
        /// </summary>
        ISession _Session;

        public Deployer(ISession session)
        {
            _Session = session;
        }

        /// <summary>
        /// isCategories picks the target deployer. When resourcesFileName is null, no resource
        /// manager is created and null is passed on. The using blocks dispose the stream and the
        /// resource manager even when the import throws.
        /// </summary>
        void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (StreamEx stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager rm = resourcesFileName == null ? null : new Resources.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
            {
                if (isCategories)
                {
                    _Session.ObjectDataManager.CategoriesManager.Deployer.Import(stream, rm, true);
                }
                else
                {
                    _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(stream, rm, true);
                }
            }
        }

        public void Deploy()
        {
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.BaseDocument.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.BaseDocument", true);

            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Folder.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Folder", true);

            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category", true);
            // The only call with isCategories false, so this objects file goes through
            // LocalizableImport. It runs after the three category files before it and before the
            // Information, Warning and Error category files.
            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Objects.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Objects", false);

            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Information.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Information", true);

            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Warning.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Warning", true);

            _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Error.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Error", true);
        }

        public void Dispose()
        {
            // After this, Deploy can no longer reach the object data manager, since the session
            // reference is gone.
            _Session = null;
            GC.SuppressFinalize(this);
        }
    }
}
