/*
 * Installs the module's data schema and then brings the server data into line with it. LoadSchema
 * keeps the session it is given, calls _DeploySchema, creates the notification service account if
 * it is missing, and then deletes the AddWebLinkEvenWebServerIsShutdown property when the library
 * has no web server value. _DeploySchema removes two objects that have fixed OIDs, imports a fixed
 * sequence of embedded XML resources through _ImportXMLData, and schedules the cleanup task.
 * EmailSender acts as the account created here when it sends mail.
 */
using System;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema;
using Dravodor.TemplateLibrary;
using Library = Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Library;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Configuration
{
    /// <summary>
    /// Загрузчик схемы данных, которая поставляется вместе с модулем
    /// </summary>
    public class SchemaLoader : SchemaVersionUpdater
    {
        /// <summary>
        /// The constructor does not set this field; it stays null until LoadSchema assigns it, and
        /// both _DeploySchema and _ImportXMLData read it.
        /// </summary>
        private ISession _Session;

        private readonly string _ServerInstanceName;

        /// <summary>
        /// Конструктор загрузчика схемы данных
        /// </summary>
        /// <param name="session">Сессия доступа к серверу приложений, которая используется для обновления</param>
        internal SchemaLoader(ISession session, string serverInstanceName) : base(session, "Email notifications", 16) 
        {
            _ServerInstanceName = serverInstanceName;
        }

        /// <summary>
        /// Метод для размещения схемы объектов
        /// </summary>
        public override void LoadSchema(ISession session)
        {
            // This must be assigned before _DeploySchema runs, because every helper reads the
            // field rather than the parameter.
            _Session = session;
            _DeploySchema();

            // The existence check lets LoadSchema run again without creating the account a second
            // time.
            if (!_Session.ObjectDataManager.GetExistance(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID))
            {
                // This account's OID is the one EmailSender passes to BeginActAs. Its password
                // never expires, so sending does not stop when a password ages out.
                var senderInfo = new UserInfo
                {
                    Login = "Registration record to delivery of notifications",
                    FullName = Resources.RegistrationRecordToDeliveryOfNotificationsName,
                    UserOID = Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID,
                    AccountOptions = AccountOptions.PasswordNeverExpires
                };

                _Session.AccessControlManager.UserManagment.Create(senderInfo);
            }

            #region Включения/выключения возможности добавления гиперссылки на событие, если веб-сервер отключен
            // Only the library object's WebServer property is requested, and the check below tests
            // just the first returned element.
            var properties = session.ObjectDataManager.GetProperties(Library.Objects.LibraryOID, Library.Attributes.WebServer.Tag);
            // The property is deleted unless a non-empty web server value proves otherwise. For
            // example, a null result, a mismatched tag or an empty string all leave this flag
            // true.
            bool deletePropertyAddWebLinkEvenWebServerIsShutdown = true;
            if (properties != null && DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, Library.Attributes.WebServer.Tag) 
                && !string.IsNullOrEmpty(properties[0].Value.GetstrVal()))
            {
                deletePropertyAddWebLinkEvenWebServerIsShutdown = false;
            }

            // Only the AddWebLinkEvenWebServerIsShutdown tag is removed from the library object,
            // and the web server value itself is left untouched.
            if(deletePropertyAddWebLinkEvenWebServerIsShutdown)
                session.ObjectDataManager.DeleteProperties( 
                    new DS.OID[] { Library.Objects.LibraryOID },
                    new DS.TPropertyTag[][]
                        {
                            new DS.TPropertyTag[] { Library.Attributes.AddWebLinkEvenWebServerIsShutdown.Tag }
                        });
            #endregion
        }

        /// <summary>
        /// Разместить схему данных
        /// </summary>
        private void _DeploySchema()
        {
            // Tracing brackets the deployment, but no try/finally surrounds it, so if any step
            // throws the finished message is never written.
            TraceSources.Main.Instance.TraceInformation(Resources.DeploySchemaStarted, DateTime.Now);

            // Each fixed OID is checked first, so deletion is skipped on servers where the object
            // is already gone.
            DS.OID oldTemplateFolder = ApplicationServer.Converters.OID.FromString("00000004C2DA57CA5CCF4C62A9DB7DF908793FEF");
            if (_Session.ObjectDataManager.GetExistance(oldTemplateFolder))
            {
                _Session.ObjectDataManager.DeleteObjects(oldTemplateFolder);
            }

            DS.OID oldWatchedFolders = ApplicationServer.Converters.OID.FromString("00000004AB9F7B1BC16042E39368DA7E68508E8F");
            if (_Session.ObjectDataManager.GetExistance(oldWatchedFolders))
            {
                _Session.ObjectDataManager.DeleteObjects(oldWatchedFolders);
            }

            // Each call names an embedded resource and a resource base name. A true flag routes
            // the stream to the categories deployer and a false flag routes it to the object
            // deployer. Each category file is imported ahead of the object file with the same
            // name.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Category.EmailNotificationsLibrary.TemplateDictionary.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Category.EmailNotificationsLibrary.TemplateDictionary", true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Category.EmailNotificationsLibrary.TemplateFolder.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Category.EmailNotificationsLibrary.TemplateFolder", true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Category.EmailNotificationsLibrary.WatchedFolders.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Category.EmailNotificationsLibrary.WatchedFolders", true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Category.EmailNotificationLibrary.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Category.EmailNotificationLibrary", true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Objects.EmailNotificationsLibrary.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Objects.EmailNotificationsLibrary", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Category.SubsystemMailingNotifications.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Category.SubsystemMailingNotifications", true);

            // A null resource base means no resource manager is created, and the object deployer
            // receives null for its resources.
            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Object.SubsystemMailingNotifications.xml", null, false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Object.MessageTemplatesForNotifications.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Object.MessageTemplatesForNotifications", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Category.TemplateMessageNotificationsForDocumentType.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Category.TemplateMessageNotificationsForDocumentType", true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Category.NotificationDictionary.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Category.NotificationDictionary", true);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Object.NotificationDictionary.xml", 
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Object.NotificationDictionary", false);

            _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.SystemTasks.Tasks.xml",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.SystemTasks.Tasks", false);

            // This call runs after the SystemTasks import above, and it initializes the task whose
            // ID is Schema.SystemTasks.EmailCleanupTaskID.
            _SetupCleanupTask();

            TraceSources.Main.Instance.TraceInformation(Resources.DeploySchemaFinished, DateTime.Now);
        }

        /// <summary>
        /// Установка периодической задачи, по удалению старых сообщений и задач.
        /// </summary>
        private void _SetupCleanupTask()
        {
            var taskInitializer = new TaskInitializer(_Session.ObjectDataManager);

            // The first run is set for tomorrow at 02:22:00 local time. For example, a deployment
            // on day D at 15:40 yields day D+1 at 02:22:00, and so does a deployment on day D at
            // 01:00, because today is always skipped.
            var deletionTime = DateTime.Now.AddDays(1);
            deletionTime = new DateTime(deletionTime.Year, deletionTime.Month, deletionTime.Day, 2, 22, 0);

            taskInitializer.InitializeTask(Schema.SystemTasks.EmailCleanupTaskID, deletionTime);
        }

        /// <summary>
        /// Импортировать XML, описывающий данные
        /// </summary>
        /// <param name="xmlFileName">Путь к неупакованному XML-файлу</param>
        /// <param name="resourcesFileName">Путь к мультиязычному файлу ресурсов</param>
        /// <param name="isCategories">Импортирует только метаданные определения классов</param>
        private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
        {
            // The stream is read from this assembly's manifest resources by its exact name, so
            // renaming or moving an XML file means changing the string here as well.
            using (var stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
            {
                // A resource manager is built only when a base name is given, using this assembly
                // as the resource source.
                var resources = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
                try
                {
                    // Categories and objects use different deployers on the session's
                    // ObjectDataManager. Only the object path goes through LocalizableImport.
                    if (isCategories)
                    {
                        _Session.ObjectDataManager.CategoriesManager.Deployer
                                .Import(stream, resources, false);
                    }
                    else
                    {
                        _Session.ObjectDataManager.XmlObjectDeployer
                                .LocalizableImport(stream, resources);
                    }
                }
                finally
                {
                    // The resource manager is released whether or not the import throws, and the
                    // outer using then disposes the stream.
                    Disposable.TryDisposeAndClear(ref resources);
                }
            }
        }
    }
}
