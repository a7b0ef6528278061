/*
 * Deploys the attachments feature by importing two embedded category XML documents through the
 * categories manager's deployer, each with localized strings from a ResourceManager over this
 * assembly. It then makes the Attachment category inherit AttachedFileExtender unless it already
 * does. That links attachments to AttachedFileExtender, whose MainAttachment attribute
 * AttachmentsManager reads and writes on attachments. Dispose only drops the references to the
 * session and trace source.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments
{
    /// <summary>
    /// Отвечает за разворачивание функциональности на сервере приложения.
    /// </summary>
    public class Deployer : IDisposable
    {
        private ISession _Session;
        private TraceSource _TraceSources;

        /// <summary>
        /// The session is required and checked here. traceSource may be null, since nothing in this
        /// class reads it.
        /// </summary>
        public Deployer(ISession session, TraceSource traceSource)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }
            _Session = session;
            _TraceSources = traceSource;
        }

        /// <summary>
        /// A null resourcesFileName means no localization. The ResourceManager is cleared in
        /// finally even if the import throws, and the using block closes the stream.
        /// </summary>
        void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (var st = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                ResourceManager res = (resourcesFileName == null) ? null
                    : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
                try
                {
                    if (isCategories)
                    {
                        _Session.ObjectDataManager.CategoriesManager.Deployer.Import(st, res, false);
                    }
                    else
                    {
                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(st, res);
                    }
                }
                finally
                {
                    Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref res);
                }
            }
        }

        /// <summary>
        /// Both calls pass isCategories as true, so both documents go through the categories
        /// deployer. They run before the inheritance step, so AttachedFileExtender has been
        /// imported by the time it is linked.
        /// </summary>
        public void Deploy()
        {
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments.Schema.Category.AttachedFilesAreRequired.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments.Schema.Category.AttachedFilesAreRequired",
                true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments.Schema.JalmeZo.Business logic.Attached file extender.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments.Schema.Category.AttachedFilesAreRequired",
                true);

            IManager cm = _Session.ObjectDataManager.CategoriesManager;
            // The check keeps a repeated Deploy from appending the same parent again.
            if (!cm.IsOrInheritedFrom(Attachment.CategoryOID, AttachedFileExtender.ID))
            {
                cm.AppendParentCategories(Attachment.CategoryOID, new[] { AttachedFileExtender.ID });
            }
        }

        public void Dispose()
        {
            _Session = null;
            _TraceSources = null;
            GC.SuppressFinalize(this);
        }
    }
}
