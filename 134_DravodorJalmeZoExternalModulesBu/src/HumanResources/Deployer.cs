/*
 * Creates the human resources schema by importing one embedded XML resource, the human resources
 * department object, into the server session together with its localized strings. _ImportXMLData
 * loads the named manifest resource and hands it to the category deployer or the object deployer,
 * depending on isCategories. Deploy uses only the object path. Dispose clears the session and
 * trace references, so the instance cannot deploy again afterwards.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using System.Reflection;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources
{
    /// <summary>
    /// Класс позволяет развернуть модуль HumanResources (кадры).
    /// </summary>
    public class Deployer : IDisposable
    {

        #region Variables

        private SessionHolder _Session;
        private TraceSource _TraceSources;

        #endregion

        #region Constructor

        public Deployer(SessionHolder session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSources = traceSource;
        }

        #endregion

        #region Private

        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            // The stream wrapper and the optional ResourceManager live only for one import and are
            // disposed when it returns, even on failure; a resource name that does not match an
            // embedded resource exactly yields a null stream.
            using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx xmlStream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (ResourceManager resourceManager = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
            {
                if (isCategories)
                {
                    _Session.CategoryManager.Deployer.Import(xmlStream, resourceManager, false);
                }
                else
                {
                    _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlStream, resourceManager);
                }
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Функция деплоит модуль кадров.
        /// </summary>
        public void Deploy()
        {
            // отделение кадров
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.Scheme.Object.Human resources department.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.Scheme.Object.Human resources department",
                false);

        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            _Session = null;
            _TraceSources = null;
        }

        #endregion
    }
}
