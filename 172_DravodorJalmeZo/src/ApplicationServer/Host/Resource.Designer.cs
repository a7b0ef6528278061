namespace Dravodor.JalmeZo.ApplicationServer.Host {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурса .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.Host.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на DRAVODOR.DOC Applicaturion Server.
        /// </summary>
        internal static string ApplicationServer {
            get {
                return ResourceManager.GetString("ApplicationServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к конфигурационному файлу.
        /// </summary>
        internal static string ConfigurationFilePath {
            get {
                return ResourceManager.GetString("ConfigurationFilePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ручной, автоматический и запускаемый по требованию способ запуска службы.
        /// </summary>
        internal static string DefaultRunningMode {
            get {
                return ResourceManager.GetString("DefaultRunningMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание службы. Необязательный параметр. По умолчанию &quot;{0}&quot;..
        /// </summary>
        internal static string DefaultServiceDescription {
            get {
                return ResourceManager.GetString("DefaultServiceDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя службы. Необязательный параметр. По умолчанию &quot;{0}&quot;..
        /// </summary>
        internal static string DefaultServiceName {
            get {
                return ResourceManager.GetString("DefaultServiceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация.
        /// </summary>
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для установки службы сервера необходимо выполнить следующую команду:.
        /// </summary>
        internal static string InstructionForServerInstallation1 {
            get {
                return ResourceManager.GetString("InstructionForServerInstallation1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на После этого будет создана служба, с которой можно управлять запуском сервера..
        /// </summary>
        internal static string InstructionForServerInstallation2 {
            get {
                return ResourceManager.GetString("InstructionForServerInstallation2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Справочник по параметрам запуска приложения:
        ///{0} [{1}]
        ///
        ///.
        /// </summary>
        internal static string InstructionForUsing {
            get {
                return ResourceManager.GetString("InstructionForUsing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимое значение для списка сервисов, от которых зависит данная служба &quot;{0}&quot;..
        /// </summary>
        internal static string InvalidDependeciesServiceValue {
            get {
                return ResourceManager.GetString("InvalidDependeciesServiceValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимое значение учетной записи запуска службы &quot;{0}&quot;..
        /// </summary>
        internal static string InvalidServiceAccount {
            get {
                return ResourceManager.GetString("InvalidServiceAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимое значение способа запуска службы &quot;{0}&quot;..
        /// </summary>
        internal static string InvalidStartModeService {
            get {
                return ResourceManager.GetString("InvalidStartModeService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Был запрошен останов службы.
        /// </summary>
        internal static string RequestServiceStop {
            get {
                return ResourceManager.GetString("RequestServiceStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Если необходима работа сервера под учетной записью службы, то сервер необходимо установить в виде системной службы..
        /// </summary>
        internal static string ServerAsService {
            get {
                return ResourceManager.GetString("ServerAsService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Учетная запись, в базе данных которой будут храниться параметры запуска службы. Необязательный параметр. По умолчанию &quot;{0}&quot;..
        /// </summary>
        internal static string ServiceAccountType {
            get {
                return ResourceManager.GetString("ServiceAccountType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры запуска сервера как системной службы. Необязательный параметр..
        /// </summary>
        internal static string ServiceCommandLine {
            get {
                return ResourceManager.GetString("ServiceCommandLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список имен системных служб, которые должны быть запущены до запуска данной службы. Разделяется точкой с запятой. Необязательный параметр..
        /// </summary>
        internal static string ServiceDependencies {
            get {
                return ResourceManager.GetString("ServiceDependencies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Служба запущена.
        /// </summary>
        internal static string ServiceStarted {
            get {
                return ResourceManager.GetString("ServiceStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Служба остановлена.
        /// </summary>
        internal static string ServiceStopped {
            get {
                return ResourceManager.GetString("ServiceStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Процесс будет принудительно закрыт, чтобы способствовать успешному запуску сервиса..
        /// </summary>
        internal static string ServiceStopTimeoutForceExit {
            get {
                return ResourceManager.GetString("ServiceStopTimeoutForceExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запускается JalmeZo Server.
        /// </summary>
        internal static string Starting {
            get {
                return ResourceManager.GetString("Starting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось сделать запись в журнал системной службы:
        ///{0}.
        /// </summary>
        internal static string SystemLogError {
            get {
                return ResourceManager.GetString("SystemLogError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SystemRoot={0}.
        /// </summary>
        internal static string SystemRootValue {
            get {
                return ResourceManager.GetString("SystemRootValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурационный файл по заданному пути недоступен: &quot;{0}&quot;..
        /// </summary>
        internal static string UnavaliableConfigurationFile {
            get {
                return ResourceManager.GetString("UnavaliableConfigurationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующие параметры запуска необязательны и их указание не является обязательным:.
        /// </summary>
        internal static string UnnecessaryParameters {
            get {
                return ResourceManager.GetString("UnnecessaryParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия.
        /// </summary>
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание.
        /// </summary>
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
