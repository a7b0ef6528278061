/*
 * Installs the calendar schema into a session by importing XML embedded in this assembly. Deploy
 * calls _ImportXMLData three times in a fixed order: two category definitions, each with a
 * same-named localisation resource, and then the calendar object data. _ImportXMLData uses its
 * flag to pick the category deployer or the localizable object deployer.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using System.Diagnostics;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Utilities;using Dravodor.JalmeZo.ApplicationServer.Resources;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar
{
    public class Deployer : IDisposable
    {
        SessionHolder _Session;
        TraceSource _TraceSources;
        public Deployer(SessionHolder session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSources = traceSource;

        }

        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            // Manifest resource names are full dotted names and must match the embedded files
            // exactly, spaces included.
            using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx stream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                 // A null resources name gives a null ResourceManager; the using statement accepts
                 // null and skips disposal for it.
                 using (ResourceManager resourceMng = (resourcesFileName == null) ? null : new ResourceManager(resourcesFileName, System.Reflection.Assembly.GetExecutingAssembly()))
                 {
                     if (isCategories)
                         _Session.CategoryManager.Deployer.Import(stream, resourceMng, false);
                     else
                         _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(stream, resourceMng);
                 }
            }
        }

        #region PublicMethods
        /// <summary>
        /// Import xml
        /// </summary>
        public void Deploy()
        {
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar.Schema.Category.Calendar.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar.Schema.Category.Calendar", true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar.Schema.Category.Object with calendar.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar.Schema.Category.Object with calendar", true);
            // The object file is imported after both category files and without a resource
            // manager.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar.Schema.Object.Calendar.xml", null, false);
        }
        #endregion


        #region IDisposable Members

        /// <summary>
        /// Only drops the references; the SessionHolder is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _Session = null;
            _TraceSources = null;
        }

        #endregion


    }
}
