/*
 * Imports the extender-category schema from three resources embedded in the executing assembly.
 * Two category files go through CategoryDeployer.Import with the flag true, then an objects file
 * goes through XmlObjectDeployer.LocalizableImport. Each XML stream is paired with a
 * ResourceManager of the same base name, and both are disposed after their import.
 * Controller.DeploySchema creates the deployer, calls Deploy once and disposes it.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.IO;
using System.Diagnostics;
using System.Reflection;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.Schema
{
    /// <summary>
    /// Класс разворачивающий схему очередной категории
    /// </summary>
    class Deployer
        : IDisposable
    {
        #region Private fields
        /// <summary>
        /// Both fields are set at construction and cleared by Dispose, so Deploy must be called
        /// before Dispose.
        /// </summary>
        SessionHolder _Session;
        TraceSource _TraceSource;
        #endregion // private fields

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="session"></param>
        /// <param name="traceSource"></param>
        public Deployer(SessionHolder session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }
        #endregion // constructor

        #region Methods
        /// <summary>
        /// Развертывание сущностей категории
        /// </summary>
        public void Deploy()
        {
            #region Разворачиваем XML файлы
            // Each resource name must match an embedded resource exactly, because
            // GetManifestResourceStream returns null for a name it does not find.
            using (var xmlFile = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.Schema.Category.xml")))
            using (var resMgr = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.Schema.Category", Assembly.GetExecutingAssembly()))
                _Session.CategoryDeployer.Import(xmlFile, resMgr, true);

            using (var xmlFile = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.Schema.ExtenderCategories.xml")))
            using (var resMgr = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.Schema.ExtenderCategories", Assembly.GetExecutingAssembly()))
                _Session.CategoryDeployer.Import(xmlFile, resMgr, true);
            
            // The objects file is imported last, after both category files, in this fixed order.
            using (var xmlFile = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.Schema.Objects.xml")))
            using (var resMgr = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.Schema.Objects", Assembly.GetExecutingAssembly()))
                _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlFile, resMgr);
            #endregion // Разворачиваем XML файлы
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            _Session = null;
            _TraceSource = null;
            GC.SuppressFinalize(this);
        }
        #endregion // methods
    }
}
