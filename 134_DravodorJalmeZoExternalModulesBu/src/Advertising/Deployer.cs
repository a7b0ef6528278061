/*
 * Deploys the advertising feature by importing one embedded XML document of category definitions,
 * with localized strings from the Resource resources. It then adds the advertising settings
 * category as a parent of both the server settings category and the Employee category. The
 * category import goes through the session's CategoryManager, while the parent links go through
 * the object data manager's categories manager. Dispose only drops the held session and trace
 * source.
 */
using System.Diagnostics;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising.Schema.Settings;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising
{
    internal class Deployer : System.IDisposable
    {
        private SessionHolder _Session;
        private TraceSource _TraceSource;
        public Deployer(SessionHolder session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }
        /// <summary>
        /// A null resourcesFileName imports without localization. Otherwise the ResourceManager
        /// made here is cleared in finally even if Import throws, and the using block closes the
        /// resource stream.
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
                        _Session.CategoryManager.Deployer.Import(st, res, false);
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
        public void Deploy()
        {
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising.categories.xml", 
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising.Resource",true);
            // Both links are appended on every Deploy call, with no IsOrInheritedFrom check first.
            // They follow the import, so the advertising category they name has already been
            // loaded.
            _Session.ObjectDataManager.CategoriesManager.AppendParentCategories(Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings.Category.OID, new [] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising.Schema.Settings.Category.ID });
            _Session.ObjectDataManager.CategoriesManager.AppendParentCategories(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, new [] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising.Schema.Settings.Category.ID });
        }
        public void Dispose()
        {
            _Session = null;
            _TraceSource = null;
            System.GC.SuppressFinalize(this);
        }
    }
}
