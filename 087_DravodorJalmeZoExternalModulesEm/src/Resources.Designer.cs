namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.EmailNotifications.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Создаю внешний модуль &apos;{0}&apos;.
        /// </summary>
        internal static string CreatingExternalModule {
            get {
                return ResourceManager.GetString("CreatingExternalModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Схема развернута успешно.
        /// </summary>
        internal static string DeploySchemaFinished {
            get {
                return ResourceManager.GetString("DeploySchemaFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запущено разворачивание схемы.
        /// </summary>
        internal static string DeploySchemaStarted {
            get {
                return ResourceManager.GetString("DeploySchemaStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на здесь.
        /// </summary>
        internal static string HrefText {
            get {
                return ResourceManager.GetString("HrefText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на WCName.HasValueNotifications.
        /// </summary>
        internal static string LicenseViolation {
            get {
                return ResourceManager.GetString("LicenseViolation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вам направлен {0}.
        /// </summary>
        internal static string MessageBodyText {
            get {
                return ResourceManager.GetString("MessageBodyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправлено письмо {0}. Тип задания: {1}, Автор задания: {2}, Текст задания: {3}.
        /// </summary>
        internal static string MessageSentLogText {
            get {
                return ResourceManager.GetString("MessageSentLogText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} {1}: &quot;{2}&quot;.
        /// </summary>
        internal static string MessageSubjectText {
            get {
                return ResourceManager.GetString("MessageSubjectText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уведомление {0}: &quot;{1}&quot;.
        /// </summary>
        internal static string MessageSubjectTextNonTaskType {
            get {
                return ResourceManager.GetString("MessageSubjectTextNonTaskType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый документ: &quot;{0}&quot;.
        /// </summary>
        internal static string NewDocumentSubjectText {
            get {
                return ResourceManager.GetString("NewDocumentSubjectText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на нет.
        /// </summary>
        internal static string NoText {
            get {
                return ResourceManager.GetString("NoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на уведомление.
        /// </summary>
        internal static string Notification {
            get {
                return ResourceManager.GetString("Notification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вам направлено уведомление по всплывающей карточке документа &quot;{0}&quot;.
        /// </summary>
        internal static string NotificationGenericAboutDocument {
            get {
                return ResourceManager.GetString("NotificationGenericAboutDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на уведомление о новом документе.
        /// </summary>
        internal static string NotificationsAboutNewDocument {
            get {
                return ResourceManager.GetString("NotificationsAboutNewDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вам направлено уведомление о наступлении просрочки выполнения задания.
        /// </summary>
        internal static string NotificationsOfTaskOverdueBodyText {
            get {
                return ResourceManager.GetString("NotificationsOfTaskOverdueBodyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вам направлено уведомление о приближении срока выполнения задания.
        /// </summary>
        internal static string NotificationsOfTheApproachingDeadlineBodyText {
            get {
                return ResourceManager.GetString("NotificationsOfTheApproachingDeadlineBodyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправка уведомлений по электронной почте.
        /// </summary>
        internal static string RegistrationRecordToDeliveryOfNotificationsName {
            get {
                return ResourceManager.GetString("RegistrationRecordToDeliveryOfNotificationsName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на задание.
        /// </summary>
        internal static string Task {
            get {
                return ResourceManager.GetString("Task", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на да.
        /// </summary>
        internal static string YesText {
            get {
                return ResourceManager.GetString("YesText", resourceCulture);
            }
        }
    }
}
