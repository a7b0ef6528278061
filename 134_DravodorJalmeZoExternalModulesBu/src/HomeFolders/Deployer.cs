/*
 * Creates the home folders schema from XML resources embedded in this assembly and then runs an
 * upgrade of linked objects. Deploy imports three categories and then one object, all with
 * resource files, through _ImportXMLData. That method sends category XML to the categories manager
 * reached through ObjectDataManager and object XML to the XML object deployer. Unlike the other
 * deployers here, this one works on an ISession and is not disposable.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using System.Diagnostics;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders
{
    /// <summary>
    /// Класс позволяет развернуть модуль HomeFolders (домашние каталоги)
    /// </summary>
    public class Deployer
    {
        #region Variables

        private ISession _Session;
        private TraceSource _TraceSources;
        #endregion

        #region Constructor

        public Deployer(ISession session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSources = traceSource;
        }

        #endregion

        #region Private

        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            // Resource names are matched literally, spaces included, so the name ending in Base
            // document.xml must keep its space; a mismatch gives a null stream from
            // GetManifestResourceStream.
            using (var xmlStream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            using (ResourceManager resourceManager = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
            {
                if (isCategories)
                {
                    _Session.ObjectDataManager.CategoriesManager.Deployer.Import(xmlStream, resourceManager, false);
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

            // категория - Базовый документ
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Category.Base document.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Category.Base document",
                true);

            // категория - Домашний каталог
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Category.Home.Folder.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Category.Home.Folder",
                true);

            // категория - каталог-корзина
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Category.Wastebasket.Folder.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Category.Wastebasket.Folder",
                true);

            // объект - Домашний каталог
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Object.Home.Folder.xml",
                "Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Object.Home.Folder",
                false);

            // The upgrade runs on every Deploy, after all four imports, so the newly imported
            // categories and object already exist when it starts.
            UpgradeLinkedObject uLO = new UpgradeLinkedObject(_Session.ObjectDataManager);
            uLO.Upgrade();
        }


        #endregion

    }
}
