namespace Dravodor.JalmeZo.ObjectModel.Data.AccessControl {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класса посредством такого средства, как ResGen or Visual Studio.
    // Чтобы добавить или удалить элемент, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой проект VS.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.Data.AccessControl.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   подстановок ресурсов с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание представлений в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateAdminViewsInDictionary {
            get {
                return ResourceManager.GetString("NoRightCreateAdminViewsInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание представлений в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateAdminViewsInFolder {
            get {
                return ResourceManager.GetString("NoRightCreateAdminViewsInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание папки в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateDictionaryFolderInDictionary {
            get {
                return ResourceManager.GetString("NoRightCreateDictionaryFolderInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание записи в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateDictionaryRecordInDictionary {
            get {
                return ResourceManager.GetString("NoRightCreateDictionaryRecordInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание документа в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateDocumentInFolder {
            get {
                return ResourceManager.GetString("NoRightCreateDocumentInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание папки в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateFolderInFolder {
            get {
                return ResourceManager.GetString("NoRightCreateFolderInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание фильтров поиска в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateSearchFiltersInDictionary {
            get {
                return ResourceManager.GetString("NoRightCreateSearchFiltersInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание фильтров поиска в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateSearchFiltersInFolder {
            get {
                return ResourceManager.GetString("NoRightCreateSearchFiltersInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание представлений в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateUserViewsInDictionary {
            get {
                return ResourceManager.GetString("NoRightCreateUserViewsInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание представлений в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightCreateUserViewsInFolder {
            get {
                return ResourceManager.GetString("NoRightCreateUserViewsInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление представлений в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteAdminViewsInDictionary {
            get {
                return ResourceManager.GetString("NoRightDeleteAdminViewsInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление представлений в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteAdminViewsInFolder {
            get {
                return ResourceManager.GetString("NoRightDeleteAdminViewsInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление документов в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteDocumentInDictionary {
            get {
                return ResourceManager.GetString("NoRightDeleteDocumentInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление документов в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteDocumentInFolder {
            get {
                return ResourceManager.GetString("NoRightDeleteDocumentInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление папок в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteFolderInDictionary {
            get {
                return ResourceManager.GetString("NoRightDeleteFolderInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление папок в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteFolderInFolder {
            get {
                return ResourceManager.GetString("NoRightDeleteFolderInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление фильтров поиска в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteSearchFiltersInDictionary {
            get {
                return ResourceManager.GetString("NoRightDeleteSearchFiltersInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление фильтров поиска в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteSearchFiltersInFolder {
            get {
                return ResourceManager.GetString("NoRightDeleteSearchFiltersInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление представлений в словаре &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteUserViewsInDictionary {
            get {
                return ResourceManager.GetString("NoRightDeleteUserViewsInDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление представлений в папке &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightDeleteUserViewsInFolder {
            get {
                return ResourceManager.GetString("NoRightDeleteUserViewsInFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на создание &quot;{0}&quot; в &quot;{1}&quot;..
        /// </summary>
        internal static string NoRightsCreateInContainer {
            get {
                return ResourceManager.GetString("NoRightsCreateInContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление &quot;{0}&quot; в &quot;{1}&quot;..
        /// </summary>
        internal static string NoRightsDeleteInContainer {
            get {
                return ResourceManager.GetString("NoRightsDeleteInContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на удаление &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightsToDeleteObject {
            get {
                return ResourceManager.GetString("NoRightsToDeleteObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на редактирование &quot;{0}&quot;..
        /// </summary>
        internal static string NoRightsToModifyObject {
            get {
                return ResourceManager.GetString("NoRightsToModifyObject", resourceCulture);
            }
        }
    }
}
