namespace Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Обновление версии &apos;Корень адресных книг&apos;: Завершено..
        /// </summary>
        internal static string AddressbooksRootUpdateFinish {
            get {
                return ResourceManager.GetString("AddressbooksRootUpdateFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление версии &apos;Корень адресных книг&apos;: Начато..
        /// </summary>
        internal static string AddressbooksRootUpdateStart {
            get {
                return ResourceManager.GetString("AddressbooksRootUpdateStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление версии &apos;Вспомогательные папки&apos; завершено..
        /// </summary>
        internal static string AuxilaryFoldersEnd {
            get {
                return ResourceManager.GetString("AuxilaryFoldersEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление версии &apos;Вспомогательные папки&apos;: Родительская папка изменена..
        /// </summary>
        internal static string AuxilaryFoldersParentChanged {
            get {
                return ResourceManager.GetString("AuxilaryFoldersParentChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление версии &apos;Вспомогательные папки&apos; началось..
        /// </summary>
        internal static string AuxilaryFoldersStart {
            get {
                return ResourceManager.GetString("AuxilaryFoldersStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка родителя для вспомогательных папок..
        /// </summary>
        internal static string AuxilaryParentVerify {
            get {
                return ResourceManager.GetString("AuxilaryParentVerify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Modified = true.
        /// </summary>
        internal static string AuxilaryWarning {
            get {
                return ResourceManager.GetString("AuxilaryWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CategopryStorageUpdater(VersionID {0}): End..
        /// </summary>
        internal static string CategopryStorageUpdateFinished {
            get {
                return ResourceManager.GetString("CategopryStorageUpdateFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CategopryStorageUpdater(VersionID {0}): Begin..
        /// </summary>
        internal static string CategopryStorageUpdateStarted {
            get {
                return ResourceManager.GetString("CategopryStorageUpdateStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DEFERREDERRORO: Произошел отложенный сбой при конвертации именованных свойств..
        /// </summary>
        internal static string DefferedConvertation {
            get {
                return ResourceManager.GetString("DefferedConvertation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на : Обновление прав доступа контейнера с открытыми контактами закончено..
        /// </summary>
        internal static string PublicContactUpdateFinished {
            get {
                return ResourceManager.GetString("PublicContactUpdateFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на : Обновление прав доступа контейнера с открытыми контактами начато..
        /// </summary>
        internal static string PublicContactUpdateStarted {
            get {
                return ResourceManager.GetString("PublicContactUpdateStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление версии {0} закончено..
        /// </summary>
        internal static string UpdateFinished {
            get {
                return ResourceManager.GetString("UpdateFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начато обновление версии {0}..
        /// </summary>
        internal static string UpdateStarted {
            get {
                return ResourceManager.GetString("UpdateStarted", resourceCulture);
            }
        }
    }
}
