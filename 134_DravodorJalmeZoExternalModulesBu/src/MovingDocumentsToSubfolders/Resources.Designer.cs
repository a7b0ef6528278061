namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.Resou" +
                            "rces", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на неправильно установлен родительский.
        /// </summary>
        internal static string CannotSetNewParentErrorText {
            get {
                return ResourceManager.GetString("CannotSetNewParentErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ с указанным OID категории &apos;{0}&apos; не получен.
        /// </summary>
        internal static string DocumentCategoryNotReceivedErrorText {
            get {
                return ResourceManager.GetString("DocumentCategoryNotReceivedErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойства категории документа &apos;{0}&apos; не получены.
        /// </summary>
        internal static string DocumentCategoryPropertiesNotRetrievedErrorText {
            get {
                return ResourceManager.GetString("DocumentCategoryPropertiesNotRetrievedErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ с указанным OID родительской папки &apos;{0}&apos; не получен.
        /// </summary>
        internal static string DocumentParentNotReceivedErrorText {
            get {
                return ResourceManager.GetString("DocumentParentNotReceivedErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ни один из режимов передачи не установлен для объекта с OID &apos;{0}&apos;.
        /// </summary>
        internal static string DocumentTransferModeNotSetErrorText {
            get {
                return ResourceManager.GetString("DocumentTransferModeNotSetErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ с OID &apos;{0}&apos; не содержит свойства с тэгом времени создания объекта.
        /// </summary>
        internal static string DoesNotContainCreationTimeErrorText {
            get {
                return ResourceManager.GetString("DoesNotContainCreationTimeErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершение перемещения документов в подпапки. Перемещено {0} документов.
        /// </summary>
        internal static string FinishMovingDocumentsToSubfolders {
            get {
                return ResourceManager.GetString("FinishMovingDocumentsToSubfolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В папке &apos;{0}&apos; найдено более одной папки с типом &apos;{1}&apos;.
        /// </summary>
        internal static string FoundMoreThanOneFolderWithCategoryErrorText {
            get {
                return ResourceManager.GetString("FoundMoreThanOneFolderWithCategoryErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В папке &apos;{0}&apos; найдено более одной папки с уникальным именем &apos;{1}&apos;.
        /// </summary>
        internal static string FoundMoreThanOneFolderWithUniqueNameErrorText {
            get {
                return ResourceManager.GetString("FoundMoreThanOneFolderWithUniqueNameErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись &apos;{0}&apos; в словаре <перемещение документов в подпапки> не содержит всех свойств, необходимых для корректной работы задачи..
        /// </summary>
        internal static string NotReceivedPropertiesErrorText {
            get {
                return ResourceManager.GetString("NotReceivedPropertiesErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В записи &apos;{0}&apos; словаря <перемещение документов в подпапки> не указана папка-источник для перекладывания..
        /// </summary>
        internal static string SourceFolderNotSpecifiedErrorText {
            get {
                return ResourceManager.GetString("SourceFolderNotSpecifiedErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запуск перемещения документов в подпапки.
        /// </summary>
        internal static string StartingMovingDocumentsToSubfolders {
            get {
                return ResourceManager.GetString("StartingMovingDocumentsToSubfolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для записи в словаре &apos;{0}&apos; не указан формат дерева подпапок.
        /// </summary>
        internal static string SubfolderTreeFormatNotSetErrorText {
            get {
                return ResourceManager.GetString("SubfolderTreeFormatNotSetErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У записи &apos;{0}&apos; одновременно выставлены два режима перемещения.
        /// </summary>
        internal static string TwoTransferModesCannotBeEnabledErrorText {
            get {
                return ResourceManager.GetString("TwoTransferModesCannotBeEnabledErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректное значение значения атрибута {0}, обозначающее формат дерева подпапок.
        /// </summary>
        internal static string UnknownFolderTreeFormatErrorText {
            get {
                return ResourceManager.GetString("UnknownFolderTreeFormatErrorText", resourceCulture);
            }
        }
    }
}
