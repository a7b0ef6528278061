namespace Dravodor.AdministratorWizard.UI.ExternalModules {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.AdministratorWizard.UI.ExternalModules.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за бизнес-логику..
        /// </summary>
        internal static string BusinesLogicModuleDescription {
            get {
                return ResourceManager.GetString("BusinesLogicModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль бизнес-логики.
        /// </summary>
        internal static string BusinesLogicModuleName {
            get {
                return ResourceManager.GetString("BusinesLogicModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\BusinessLogic\Dravodor.JalmeZo.ExternalModules.BusinessLogic.dll.
        /// </summary>
        internal static string BusinesLogicModuleRelativePath {
            get {
                return ResourceManager.GetString("BusinesLogicModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BusinessLogicExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string BusinesLogicModuleUniqueName {
            get {
                return ResourceManager.GetString("BusinesLogicModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку с адресом страницы модуля.
        /// </summary>
        internal static string BusinesLogicModuleURL {
            get {
                return ResourceManager.GetString("BusinesLogicModuleURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за поля, которые вычисляются на клиенте..
        /// </summary>
        internal static string CalculatedFieldsModuleDescription {
            get {
                return ResourceManager.GetString("CalculatedFieldsModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль полей с вычисляемым значением.
        /// </summary>
        internal static string CalculatedFieldsModuleName {
            get {
                return ResourceManager.GetString("CalculatedFieldsModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\CalculatedFields\Dravodor.JalmeZo.ExternalModules.CalculatedFields.dll.
        /// </summary>
        internal static string CalculatedFieldsModuleRelativePath {
            get {
                return ResourceManager.GetString("CalculatedFieldsModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CalculatedFieldsExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string CalculatedFieldsModuleUniqueName {
            get {
                return ResourceManager.GetString("CalculatedFieldsModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно определить местоположение программы администрирования системы JalmeZo..
        /// </summary>
        internal static string CannotDetermineAdministratorLocation {
            get {
                return ResourceManager.GetString("CannotDetermineAdministratorLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за очищение старых данных..
        /// </summary>
        internal static string CleaningModuleDescription {
            get {
                return ResourceManager.GetString("CleaningModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль очищения.
        /// </summary>
        internal static string CleaningModuleName {
            get {
                return ResourceManager.GetString("CleaningModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\Cleaning\Dravodor.JalmeZo.ExternalModules.Cleaning.dll.
        /// </summary>
        internal static string CleaningModuleRelativePath {
            get {
                return ResourceManager.GetString("CleaningModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CleaningExternal_v7.0.70.11502.
        /// </summary>
        internal static string CleaningModuleUniqueName {
            get {
                return ResourceManager.GetString("CleaningModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap components {
            get {
                object obj = ResourceManager.GetObject("components", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за управление информацией о персонах (физических и юридических лицах), хранящихся в системе документооборота.. 
        /// </summary>
        internal static string ContactsModuleDescription {
            get {
                return ResourceManager.GetString("ContactsModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль персон.
        /// </summary>
        internal static string ContactsModuleName {
            get {
                return ResourceManager.GetString("ContactsModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\Contacts\Dravodor.JalmeZo.ExternalModules.Contacts.dll.
        /// </summary>
        internal static string ContactsModuleRelativePath {
            get {
                return ResourceManager.GetString("ContactsModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ContactExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string ContactsModuleUniqueName {
            get {
                return ResourceManager.GetString("ContactsModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за интеграцию с внешними службами каталогов (LDAP, Active Directory). Также, данный модуль уметь выполнять аутентификацию пользователей внешними службами каталогов.. 
        /// </summary>
        internal static string DirectoryIntegrationModuleDescription {
            get {
                return ResourceManager.GetString("DirectoryIntegrationModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль интеграции каталогов.
        /// </summary>
        internal static string DirectoryIntegrationModuleName {
            get {
                return ResourceManager.GetString("DirectoryIntegrationModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\DirectoryIntegration\Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.dll.
        /// </summary>
        internal static string DirectoryIntegrationModuleRelativePath {
            get {
                return ResourceManager.GetString("DirectoryIntegrationModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DirectoryIntegrationExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string DirectoryIntegrationModuleUniqueName {
            get {
                return ResourceManager.GetString("DirectoryIntegrationModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку с адресом страницы модуля.
        /// </summary>
        internal static string DirectoryIntegrationModuleURL {
            get {
                return ResourceManager.GetString("DirectoryIntegrationModuleURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за электронный документооброот в JalmeZo.. 
        /// </summary>
        internal static string EDMSModuleDescription {
            get {
                return ResourceManager.GetString("EDMSModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль электронного документооборота.
        /// </summary>
        internal static string EDMSModuleName {
            get {
                return ResourceManager.GetString("EDMSModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\EDMS\Dravodor.JalmeZo.ExternalModules.EDMS.dll.
        /// </summary>
        internal static string EDMSModuleRelativePath {
            get {
                return ResourceManager.GetString("EDMSModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на EDMSExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string EDMSModuleUniqueName {
            get {
                return ResourceManager.GetString("EDMSModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку с адресом страницы модуля.
        /// </summary>
        internal static string EDMSModuleURL {
            get {
                return ResourceManager.GetString("EDMSModuleURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за журналирование операций системы..
        /// </summary>
        internal static string EventLoggerModuleDescription {
            get {
                return ResourceManager.GetString("EventLoggerModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль журналирования событий.
        /// </summary>
        internal static string EventLoggerModuleName {
            get {
                return ResourceManager.GetString("EventLoggerModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\EventLogger\Dravodor.JalmeZo.ExternalModules.EventLogger.dll.
        /// </summary>
        internal static string EventLoggerModuleRelativePath {
            get {
                return ResourceManager.GetString("EventLoggerModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на EventLoggerExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string EventLoggerModuleUniqueName {
            get {
                return ResourceManager.GetString("EventLoggerModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку с адресом страницы модуля.
        /// </summary>
        internal static string EventLoggerModuleURL {
            get {
                return ResourceManager.GetString("EventLoggerModuleURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внешние модули.
        /// </summary>
        internal static string ExternalModules {
            get {
                return ResourceManager.GetString("ExternalModules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за внутреннюю почту. Данный модуль работает в паре с Модулем соединенного наращивания, которому посвящена  часть документации..
        /// </summary>
        internal static string GalviNorModuleDescription {
            get {
                return ResourceManager.GetString("GalviNorModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль внутренней почты.
        /// </summary>
        internal static string GalviNorModuleName {
            get {
                return ResourceManager.GetString("GalviNorModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\GalviNor\Dravodor.JalmeZo.ExternalModules.GalviNor.dll.
        /// </summary>
        internal static string GalviNorModuleRelativePath {
            get {
                return ResourceManager.GetString("GalviNorModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на GalviNorExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string GalviNorModuleUniqueName {
            get {
                return ResourceManager.GetString("GalviNorModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку с адресом страницы модуля.
        /// </summary>
        internal static string GalviNorModuleURL {
            get {
                return ResourceManager.GetString("GalviNorModuleURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за историю операций в системе.. 
        /// </summary>
        internal static string HistoryModuleDescription {
            get {
                return ResourceManager.GetString("HistoryModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль истории.
        /// </summary>
        internal static string HistoryModuleName {
            get {
                return ResourceManager.GetString("HistoryModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\History\Dravodor.JalmeZo.ExternalModules.History.dll.
        /// </summary>
        internal static string HistoryModuleRelativePath {
            get {
                return ResourceManager.GetString("HistoryModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на HistoryExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string HistoryModuleUniqueName {
            get {
                return ResourceManager.GetString("HistoryModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку с адресом страницы модуля.
        /// </summary>
        internal static string HistoryModuleURL {
            get {
                return ResourceManager.GetString("HistoryModuleURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за работу с внешний электронной почтой, а также, имеет механизмы, позволяющие подключать к системе одну или несколько внешних почтовых учетных записей さнапример, для приема корреспонденции..
        /// </summary>
        internal static string InternetMailModuleDescription {
            get {
                return ResourceManager.GetString("InternetMailModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль внешней почты.
        /// </summary>
        internal static string InternetMailModuleName {
            get {
                return ResourceManager.GetString("InternetMailModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\InternetMail\Dravodor.JalmeZo.ExternalModules.InternetMail.dll.
        /// </summary>
        internal static string InternetMailModuleRelativePath {
            get {
                return ResourceManager.GetString("InternetMailModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на InternetMailExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string InternetMailModuleUniqueName {
            get {
                return ResourceManager.GetString("InternetMailModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку с адресом страницы модуля.
        /// </summary>
        internal static string InternetMailModuleURL {
            get {
                return ResourceManager.GetString("InternetMailModuleURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание модуля:.
        /// </summary>
        internal static string ModuleDescPreview {
            get {
                return ResourceManager.GetString("ModuleDescPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [Модуль не выбран].
        /// </summary>
        internal static string NotSelectedModule {
            get {
                return ResourceManager.GetString("NotSelectedModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за управление информацией о физических лицахさприненийхさработниках, хранящихся в системе документооборота.. 
        /// </summary>
        internal static string PhysicalPersonModuleDescription {
            get {
                return ResourceManager.GetString("PhysicalPersonModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль физических лиц.
        /// </summary>
        internal static string PhysicalPersonModuleName {
            get {
                return ResourceManager.GetString("PhysicalPersonModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\Contacts\Dravodor.JalmeZo.ExternalModules.Contacts.dll.
        /// </summary>
        internal static string PhysicalPersonModuleRelativePath {
            get {
                return ResourceManager.GetString("PhysicalPersonModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Contacts.PhysicalPersonExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string PhysicalPersonModuleUniqueName {
            get {
                return ResourceManager.GetString("PhysicalPersonModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапустите сервер, чтобы загрузить внешние модули. Если вы действительно хотите прервать работу сервера незавершенными, нажмите &quot;Да&quot; (в этом случае возможна потеря данных).
        ///Нажмите &quot;Нет&quot;, чтобы вернуться к окну администрирования..
        /// </summary>
        internal static string ReloadInstruction {
            get {
                return ResourceManager.GetString("ReloadInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за информацию запросов.. 
        /// </summary>
        internal static string RequestCustomizationOBTELIXModuleDescription {
            get {
                return ResourceManager.GetString("RequestCustomizationOBTELIXModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль запросов.
        /// </summary>
        internal static string RequestCustomizationOBTELIXModuleName {
            get {
                return ResourceManager.GetString("RequestCustomizationOBTELIXModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\OBTELIX_RequestCustomization\Dravodor.JalmeZo.ExternalModules.Workflows.OBTELIX.RequestCustomization.dll.
        /// </summary>
        internal static string RequestCustomizationOBTELIXModuleRelativePath {
            get {
                return ResourceManager.GetString("RequestCustomizationOBTELIXModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на OBTELIX_RequestCustomizationExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string RequestCustomizationOBTELIXModuleUniqueName {
            get {
                return ResourceManager.GetString("RequestCustomizationOBTELIXModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за информацию запросов.. 
        /// </summary>
        internal static string RequestModuleDescription {
            get {
                return ResourceManager.GetString("RequestModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль запросов.
        /// </summary>
        internal static string RequestModuleName {
            get {
                return ResourceManager.GetString("RequestModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\Request\Dravodor.JalmeZo.ExternalModules.Workflows.Request.dll.
        /// </summary>
        internal static string RequestModuleRelativePath {
            get {
                return ResourceManager.GetString("RequestModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RequestExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string RequestModuleUniqueName {
            get {
                return ResourceManager.GetString("RequestModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за операции маршрутизации. При этом данный модуль не имеет для решения указанной задачи развитого интерфейса пользователя, что вызвано, главным образом, желанием избежать избытка функций в конечном продукте. В связи с этим, задачи маршрутизации документов требую относительно глубоких знаний администратора системы, и не могут быть возложены на обычных пользователей системы. Но при этом модуль маршрутизации документов является развитым решением необходимым достаточными полномочиями.. 
        /// </summary>
        internal static string RoutingDocumentModuleDescription {
            get {
                return ResourceManager.GetString("RoutingDocumentModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль маршрутизации документов.
        /// </summary>
        internal static string RoutingDocumentModuleName {
            get {
                return ResourceManager.GetString("RoutingDocumentModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\RoutingDocument\Dravodor.JalmeZo.ExternalModules.Workflows.RoutingDocument.dll.
        /// </summary>
        internal static string RoutingDocumentModuleRelativePath {
            get {
                return ResourceManager.GetString("RoutingDocumentModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RoutingDocumentExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string RoutingDocumentUniqueName {
            get {
                return ResourceManager.GetString("RoutingDocumentUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обеспечивает поддержку работы аутентификации пользователей с использованием технологии веб-сервисов. На сегодняшний момент используется для работы системы в доменах .NET Passport.. 
        /// </summary>
        internal static string TicketAuthenticationModuleDescription {
            get {
                return ResourceManager.GetString("TicketAuthenticationModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль авторизации по специальному билету.
        /// </summary>
        internal static string TicketAuthenticationModuleName {
            get {
                return ResourceManager.GetString("TicketAuthenticationModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\TicketAuthentication\Dravodor.JalmeZo.ExternalModules.TicketAuthentication.dll.
        /// </summary>
        internal static string TicketAuthenticationModuleRelativePath {
            get {
                return ResourceManager.GetString("TicketAuthenticationModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на TicketAuthenticationExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string TicketAuthenticationModuleUniqueName {
            get {
                return ResourceManager.GetString("TicketAuthenticationModuleUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отвечает за автоматическое заполнение полей карточек.. 
        /// </summary>
        internal static string WCOModuleDescription {
            get {
                return ResourceManager.GetString("WCOModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль автоматического наполнения карточек.
        /// </summary>
        internal static string WCOModuleName {
            get {
                return ResourceManager.GetString("WCOModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ApplicationServer\ExternalModules\WCO_Plugin\Dravodor.JalmeZo.ExternalModules.WCO.dll.
        /// </summary>
        internal static string WCOModuleRelativePath {
            get {
                return ResourceManager.GetString("WCOModuleRelativePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на WCO_ExternalModule_v7.0.70.11502.
        /// </summary>
        internal static string WCOModuleUniqueName {
            get {
                return ResourceManager.GetString("WCOModuleUniqueName", resourceCulture);
            }
        }
    }
}
