/*
 * Imports the attachments-saver trigger schema into the held session from XML embedded in this
 * assembly. Deploy imports the trigger category first and then the trigger objects, each with its
 * own resource base name for localized strings. Both go through _ImportXMLData, which picks the
 * category or object deployer by its flag. The constructor only stores the session and trace
 * source, and Dispose drops them, so Deploy must be called before Dispose.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.AttachmentsSaver.Schema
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
            // The stream and the optional resource manager are disposed when the block ends. A
            // null resourcesFileName yields a null resource manager, which is passed on unchanged.
            using (var pStreamEx = new ApplicationServer.IO.StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (var rm = (resourcesFileName == null) ? null : new ApplicationServer.Resources.ResourceManager(resourcesFileName, System.Reflection.Assembly.GetExecutingAssembly()))
            {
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
            //Category
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.AttachmentsSaver.Schema.Category.AttachmentsSaverTrigger.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.AttachmentsSaver.Schema.Category.AttachmentsSaverTrigger", true);

            //Object
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.AttachmentsSaver.Schema.Objects.AttachmentsSaverTrigger.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Triggers.AttachmentsSaver.Schema.Objects.AttachmentsSaverTrigger", false);
        }

         public void Dispose()
        {
            // Only the references are cleared; the session itself is not disposed here.
            _Session = null;
            _TraceSource = null;
            GC.SuppressFinalize(this);
        }
    }//class Deployer
}//namespace
