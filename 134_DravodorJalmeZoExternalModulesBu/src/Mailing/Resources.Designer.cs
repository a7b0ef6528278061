namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой VS-проект.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на {0} {1} от {2}.
        /// </summary>
        internal static string DocumentDisplayNameFormat {
            get {
                return ResourceManager.GetString("DocumentDisplayNameFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдена папка черновиков пользователя.
        /// </summary>
        internal static string DraftsFolderNotFound {
            get {
                return ResourceManager.GetString("DraftsFolderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при экспорте входящего сообщения {0}. Входящее сообщение не было удалено..
        /// </summary>
        internal static string ErrorExportToEMLText {
            get {
                return ResourceManager.GetString("ErrorExportToEMLText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление исходящего сообщения {0} не разрешено..
        /// </summary>
        internal static string NoDeletingMailsText {
            get {
                return ResourceManager.GetString("NoDeletingMailsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Входящее сообщение {0} успешно удалено и сохранено в папку {1}..
        /// </summary>
        internal static string RemovedFromInboxText {
            get {
                return ResourceManager.GetString("RemovedFromInboxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исходящее сообщение {0} успешно удалено и сохранено в папку {1}..
        /// </summary>
        internal static string RemovedFromSentText {
            get {
                return ResourceManager.GetString("RemovedFromSentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Из {0} входящих и {1} исходящих сообщений удалено {2} входящих и {3} исходящих сообщений, время выполнения {4}.
        /// </summary>
        internal static string TaskDeletingWithSavingFinished {
            get {
                return ResourceManager.GetString("TaskDeletingWithSavingFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запуск удаления входящих и исходящих сообщений в {0}.
        /// </summary>
        internal static string TaskDeletingWithSavingStarted {
            get {
                return ResourceManager.GetString("TaskDeletingWithSavingStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время выполнения {0}..
        /// </summary>
        internal static string TimeElapsedText {
            get {
                return ResourceManager.GetString("TimeElapsedText", resourceCulture);
            }
        }
    }
}
