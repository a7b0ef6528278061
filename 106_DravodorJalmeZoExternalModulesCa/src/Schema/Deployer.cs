/*
 * Imports the CalculatedFields schema from XML files embedded in this assembly. Deploy imports the
 * category definitions, together with their localized resources, before the object data, which has
 * no resource file. _ImportXMLData opens each embedded stream by name and passes it either to the
 * session's category deployer or to its localizable object deployer.
 */
#region Using directives

using System;
using FDSERVER = Dravodor.JalmeZo.ApplicationServer;
using FDSR = Dravodor.JalmeZo.ApplicationServer.Resources;
using System.Reflection;
using System.Diagnostics;
using FDCAT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.TemplateLibrary;

#endregion

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema
{
    /// <summary>
    /// Represents a deployment for CalculatedFields external module.
    /// </summary>
    public class Deployer : IDisposable
    {
        private FDSERVER.Utilities.SessionHolder _Session;
        private TraceSource _TraceSource;

        public Deployer(FDSERVER.Utilities.SessionHolder session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }

        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            FDSR.ResourceManager resourceManager = null;
            using (FDSERVER.IO.StreamEx xmlFile = new FDSERVER.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                try
                {
                    // A null resource file name means the import runs without a resource manager.
                    resourceManager = resourcesFileName == null ? null : new FDSR.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
                    if (isCategories)
                        _Session.CategoryManager.Deployer.Import(xmlFile, resourceManager, false);
                    else
                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlFile, resourceManager);
                }
                finally
                {
                    // The resource manager is released even when the import throws, and the using
                    // block then closes the stream wrapper.
                    Disposable.TryDisposeAndClear(ref resourceManager);
                }
            }
        }

        #region Deployment

        /// <summary>
        /// Deploys the schema.
        /// </summary>
        public void Deploy()
        {
            _ImportXMLData(  @"Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema.Category.CalculatedFields.xml",
                                    @"Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema.Category.CalculatedFields", true);
            _ImportXMLData( @"Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema.Object.CalculatedFields.xml",
                                    null, false);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose only drops the references; the session holder and trace source themselves
            // are not disposed here.
            _Session = null;
            _TraceSource = null;
        }

        #endregion
    }
}
