/*
 * Imports the universal-converter trigger objects into the held session from XML embedded in this
 * assembly. Deploy makes a single _ImportXMLData call with the category flag off, so only the
 * object deployer's localizable import runs. That import reads strings through the matching
 * resource manager. The session and trace source are stored by the constructor and released by
 * Dispose, which must come after Deploy.
 */
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.UniversalConverter.Schema
{
    class Deployer:IDisposable
    {
        SessionHolder _Session;
        System.Diagnostics.TraceSource _TraceSource;


        public Deployer(SessionHolder session, System.Diagnostics.TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }

        // Deploy methods
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (var pStreamEx = new ApplicationServer.IO.StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (var rm = (resourcesFileName == null) ? null : new ApplicationServer.Resources.ResourceManager(resourcesFileName, System.Reflection.Assembly.GetExecutingAssembly()))
            {
                // Deploy in this class passes false, so only the object branch is reached here.
                if (isCategories)
                    _Session.CategoryManager.Deployer.Import(pStreamEx, rm, false);
                else
                    _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(
                       pStreamEx /* streamEx - поток данных для deployer-а */
                     , rm /* ресурсы объектов */
                        );
            }
        }


        public void Deploy()
        {
            //Object
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.UniversalConverter.Schema.Objects.UniversalConverterTrigger.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.UniversalConverter.Schema.Objects.UniversalConverterTrigger", false);
        }

        public void Dispose()
        {
            // Clears the stored references without disposing the session or the trace source.
            _Session = null;
            _TraceSource = null;
            GC.SuppressFinalize(this);
        }
    }//class Deployer
}//namespace
