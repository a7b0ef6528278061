/*
 * Creates the grouped views schema by loading XML resources embedded in this assembly into the
 * server session. Deploy runs three imports in a fixed order, two category definitions and then
 * one object, each through _ImportXMLData. That method picks the category deployer or the object
 * deployer. Dispose only drops the session reference, so Deploy must be called before it.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews
{
    /// <summary>
    /// Класс позволяет развернуть модуль GroupedViews (доски)
    /// </summary>
    public class Deployer : IDisposable
    {
        #region Variables

        private SessionHolder _Session;

        #endregion

        #region Constructor

        public Deployer(SessionHolder session)
        {
            _Session = session;
        }

        #endregion

        #region Private

        /// <summary>
        /// The XML resource name must match an embedded resource exactly, or
        /// GetManifestResourceStream returns null. A null resourcesFileName yields no
        /// ResourceManager, which a using statement accepts. Both the stream wrapper and the
        /// manager are disposed once the import returns.
        /// </summary>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            using (var xmlStream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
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

        public void Deploy()
        {

            // категория - доска
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.Category.GroupedView.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.Category.GroupedView",
                true);

            // категория - контейнер, в объектах которого допускаются доски
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.Category.ContainerWithGroupedViews.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.Category.ContainerWithGroupedViews",
                true);

            // объект - контейнер, в объектах которого допускаются доски
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.Object.ContainerWithGroupedViews.xml",
                null,
                false);

        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            _Session = null;
        }

        #endregion
    }
}
