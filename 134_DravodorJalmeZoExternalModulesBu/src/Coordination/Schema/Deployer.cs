/*
 * Loads the document-coordination schema into the database from two XML files embedded in this
 * assembly. The categories go in first through the session's CategoryDeployer, then the objects
 * through its XmlObjectDeployer, and each import is paired with the same localization resource
 * set. Progress is written to the supplied TraceSource before and after the imports. Deploy must
 * be called before Dispose, which clears both fields.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.Resources;
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema
{
    /// <summary>
    /// Функционал добавления в БД объектов и категорий модуля "Согласование документов".
    /// </summary>
    internal class Deployer : IDisposable
    {
        /// <summary>
        /// Session and trace source are only referenced here; Dispose drops the references without
        /// disposing them.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder _Session;
        private TraceSource _TraceSource;
        public Deployer(Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }
        public void Deploy()
        {
            _TraceSource.TraceInformation(DeployerResources.SchemaLoading);
            // Categories are imported before objects; the nested using blocks dispose the stream
            // and its ResourceManager even when Import throws.
            using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx xmlDataStreamOwner = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.SchemaCategories.xml")))
            {
                using (ResourceManager resourceManagerOwner =
                    new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Resources",
                        Assembly.GetExecutingAssembly()))
                {
                    _Session.CategoryDeployer.Import(xmlDataStreamOwner, resourceManagerOwner, true);
                }
            }
            // A fresh ResourceManager over the same base name is opened for the object import,
            // because the first one was already disposed when its using block ended.
            using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx xmlDataStreamOwner = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.SchemaObjects.xml")))
            {
                using (ResourceManager resourceManagerOwner =
                    new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Resources",
                        Assembly.GetExecutingAssembly()))
                {
                    _Session.XmlObjectDeployer.LocalizableImport(xmlDataStreamOwner, resourceManagerOwner, false);
                }
            }
            _TraceSource.TraceInformation(DeployerResources.SchemaLoadingCompleted);
        }
        public void Dispose()
        {
            _Session = null;
            _TraceSource = null;
            GC.SuppressFinalize(this);
        }
    }
}
