/*
 * Registers the document-send category from one XML file embedded in this assembly, with its
 * localization resources, through a shared import helper. Deploy must be called before Dispose,
 * which clears the session and trace source references.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.Resources;
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSend.Schema
{
    internal class Deployer : IDisposable
    {
        private Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder _Session;
        private TraceSource _TraceSource;
        public Deployer(Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }
        /// <summary>
        /// isCategories true sends the stream to CategoryManager.Deployer.Import, false to
        /// XmlObjectDeployer.LocalizableImport; no resources name means a null ResourceManager is
        /// passed.
        /// </summary>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx xmlDataStreamOwner = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                ResourceManager resourceManagerOwner = (resourcesFileName != null ? new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()) : null);
                try
                {
                    if (isCategories)
                        _Session.CategoryManager.Deployer.Import(xmlDataStreamOwner, resourceManagerOwner, false);
                    else
                    {
                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlDataStreamOwner, resourceManagerOwner);
                    }
                }
                finally
                {
                    // Runs in finally, so a created ResourceManager is disposed and the variable
                    // cleared even if the import throws.
                    Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref resourceManagerOwner);
                }
            }
        }
        public void Deploy()
        {
            // The resource base name is the XML resource name without the .xml suffix.
            this._ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSend.Schema.Category.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSend.Schema.Category", true);
        }
        public void Dispose()
        {
            _Session = null;
            _TraceSource = null;
            GC.SuppressFinalize(this);
        }
    }
}
