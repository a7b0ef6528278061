#pragma warning disable 1591

namespace JalmeZo.WebApi.Data.Resourses {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и прочего.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените свой файл ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    internal partial class Resource {
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Unknown format message {0}.
        /// </summary>
        public static string MessageLoaderUnknownMessageFormat {
            get {
                return ResourceManager.GetString("MessageLoaderUnknownMessageFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Invalid arguments string for move file. .
        /// </summary>
        public static string FileMoveAgruments {
            get {
                return ResourceManager.GetString("FileMoveAgruments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Destination folder is null. .
        /// </summary>
        public static string DestinationFolderIsNull {
            get {
                return ResourceManager.GetString("DestinationFolderIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Destination folder is null..
        /// </summary>
        public static string DestinationFolderIsNull2 {
            get {
                return ResourceManager.GetString("DestinationFolderIsNull2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки объекта. .
        /// </summary>
        public static string ObjectError2 {
            get {
                return ResourceManager.GetString("ObjectError2", resourceCulture);
            }
        }
        
    }
}
