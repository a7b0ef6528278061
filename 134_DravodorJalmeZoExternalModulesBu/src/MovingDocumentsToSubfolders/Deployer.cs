/*
 * Imports this module's schema and data into the ViDE database from XML files embedded in the
 * executing assembly. Deploy calls _ImportXMLData once per file and passes two embedded resource
 * names: one for the XML and one for its localization resources. The boolean argument picks either
 * the session's category deployer or its object data deployer. Each import opens and releases its
 * own stream and resource manager, so the calls share only the session held since construction.
 * The two category imports run before the two object imports.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Reflection;

    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using IO = Dravodor.JalmeZo.ApplicationServer.IO;
    using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Utilities = Dravodor.JalmeZo.ApplicationServer.Utilities;

    using Dravodor.TemplateLibrary;
    /// <summary>
    /// Импортирует xml части модуля в базу ViDE (данные, атрибуты).
    /// </summary>
    internal class Deployer : IDisposable
    {
        /// <summary>
        /// Session whose CategoryManager and ObjectDataManager receive every import; Dispose sets
        /// it to null, so calling Deploy after Dispose fails on a null reference.
        /// </summary>
        Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder _Session;
        TraceSource _TraceSource;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="session">Session.</param>
        /// <param name="traceSource">Trace source or <c>null</c>.</param>
        public Deployer(
            Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder session,
            TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }
 
        /// <summary>
        /// Reads one embedded XML resource and hands it to the category deployer when isCategories
        /// is true, otherwise to the object deployer's localizable import. A null resourcesFileName
        /// means no resource manager is created and null is passed to the importer instead.
        /// </summary>
        void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (IO.StreamEx xml = new IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                ApplicationServer.Resources.ResourceManager resourceManager = resourcesFileName == null
                    ? null
                    : new ApplicationServer.Resources.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
                try
                {
                    if (isCategories)
                    {
                        _Session.CategoryManager.Deployer.Import(xml, resourceManager, false);
                    }
                    else
                    {
                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xml, resourceManager);
                    }
                }
                finally
                {
                    // Runs even when the import throws, so the resource manager built for this
                    // file is released before the using block closes the XML stream.
                    Disposable.TryDisposeAndClear(ref resourceManager);
                }
            }
        }
        /// <summary>
        /// Импортирует данные в базу ViDE.
        /// </summary>
        public void Deploy()
        {
            // импорт базовых категорий
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Schema.Category.SourceFolder.Settings.xml",
                              "Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Schema.Resources",
                              true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Schema.Category.MovingDocumentsToSubfolders.Dictionary.xml",
                           "Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Schema.Resources",
                           true);

            // Object imports begin here, after both category files, and use the same resource set
            // as the category imports.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Schema.Objects.MovingDocumentsToSubfolders.Dictionary.xml",
                           "Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Schema.Resources",
                           false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Schema.Objects.Tasks.xml",
                           "Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Schema.Resources",
                           false);
        }
        /// <summary>
        /// Only drops the references; the session is not disposed here, so whoever created it stays
        /// responsible for it.
        /// </summary>
        public void Dispose()
        {
            _Session = null;
            _TraceSource = null;
        }
    }
}
