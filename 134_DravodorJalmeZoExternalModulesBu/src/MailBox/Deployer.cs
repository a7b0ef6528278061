#region using

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

using System;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;

#endregion using

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailBox
{
    /// <summary>
    /// Класс для развёртывания модуля работы с почтой.
    /// </summary>
    internal class Deployer :
        IDisposable
    {
        #region Fields

        /// <summary>
        /// Сессия с правами на атоматическое создание объектов.
        /// </summary>
        private SessionHolder _Session;

        private System.Diagnostics.TraceSource _TraceSource;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="session">Сессия с правами на атоматическое создание объектов.</param>
        public Deployer(
            SessionHolder session,
            System.Diagnostics.TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }

        #endregion Constructors

        /// <summary>
        /// Разворачивает XML данные.
        /// </summary>
        /// <param name="xmlFileName">Имя XMl-файла с данными, которые необхродимо
        /// добавить по умолчанию.</param>
        /// <param name="resourcesFileName">Имя XML-файла содержащего ресурсы,
        /// которые необходимо использовать при разворачивании данных.
        /// Если используется null значит ресурсы необходимо либо не использовать
        /// при разворачивании либо использовать существующее ResourceManager'ы.</param>
        /// <param name="isCategories">Значение, определяющее будут ли добавлены
        /// категории.</param>
        private void _ImportXMLData(
            string xmlFileName,
            string resourcesFileName,
            bool isCategories)
        {
            // Reads the XML from a resource embedded in this assembly by its full manifest name.
            using (StreamEx xmlStream = new StreamExWrapper(
                Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                ResourceManager resourceManager = null;

                // With no resources name, the import runs without a resource manager.
                if (resourcesFileName != null)
                    resourceManager = new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());

                try
                {
                    // The categories flag chooses the category deployer; otherwise the data goes
                    // through the localizable object import.
                    if (isCategories)
                        _Session.CategoryManager.Deployer.Import(
                            xmlStream,
                            resourceManager,
                            false);
                    else
                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(
                            xmlStream,
                            resourceManager);
                }
                finally
                {
                    // The resource manager is disposed even when the import throws.
                    Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref resourceManager);
                }
            }
        }

        /// <summary>
        /// Выполняет развёртывание модуля работы с почтой.
        /// </summary>
        public void Deploy()
        {
            // Deploys the DepartmentAccount category together with its resources of the same base
            // name.
            _ImportXMLData(
                 "Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailBox.Schema.Category." +
                 @"DepartmentAccount.xml",
                 "Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailBox.Schema.Category." +
                 @"DepartmentAccount",
                 true);
        }

        #region IDisposable Members

        public void Dispose()
        {

            // Only drops the references; the session and trace source are not disposed here, as
            // this class does not own them.
            _Session = null;
            _TraceSource = null;
        }

        #endregion
    }
}
