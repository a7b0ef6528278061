/*
 * Deploys the access-to-commands feature by importing two XML documents embedded in this assembly
 * and then linking categories. Deploy first imports the category definition through the categories
 * manager's deployer. It then imports objects through the localizable XML object deployer. Each
 * import gets a ResourceManager over the same assembly for localized strings. Finally the
 * Dictionary category is made to inherit from the imported category unless it already does. The
 * session and trace source are only held, and Dispose drops the references without disposing them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.IO;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands
{
    /// <summary>
    /// Отвечает за разворачивание функциональности на сервере приложения.
    /// </summary>
    public class Deployer : IDisposable
    {
        private SessionHolder _Session;        
        private TraceSource _TraceSources;

        public Deployer(SessionHolder session, TraceSource traceSource)
        : base()
        {
            _Session = session;            
            _TraceSources = traceSource;
        }

        /// <summary>
        /// Opens the embedded resource named by xmlFileName, which is a full manifest resource
        /// name, and chooses the importer by isCategories. A null resourcesFileName imports with no
        /// ResourceManager. Otherwise the manager is built here and cleared in finally, so it is
        /// released even when the import throws, and the using block closes the stream.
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
        /// The two imports run before the parent link, so the category that the link names has
        /// already been imported when it is appended.
        /// </summary>
        public void Deploy()
		{
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Category.ExpandingFolderWithAccessCapabilitiesToCommands.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Category.ExpandingFolderWithAccessCapabilitiesToCommands", true);
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Objects.xml", 
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Objects", false);

            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager cm = _Session.Session.ObjectDataManager.CategoriesManager;
            // The check keeps repeated Deploy calls from appending the same parent category a
            // second time.
            if (!cm.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Category.OID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Category.ID))
            {
                cm.AppendParentCategories(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Category.OID, new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Category.ID });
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
