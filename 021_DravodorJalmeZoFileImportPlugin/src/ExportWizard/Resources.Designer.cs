namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Экспорт вложений.
        /// </summary>
        internal static string ExportAttachments {
            get {
                return ResourceManager.GetString("ExportAttachments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт EML.
        /// </summary>
        internal static string ExportEML {
            get {
                return ResourceManager.GetString("ExportEML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выгрузить в Excel.
        /// </summary>
        internal static string ExportToExcel {
            get {
                return ResourceManager.GetString("ExportToExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}-{1}-{2}-{3}.
        /// </summary>
        internal static string FileNamePattern {
            get {
                return ResourceManager.GetString("FileNamePattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получить информацию о вложениях.
        /// </summary>
        internal static string GetInfoAboutAttachments {
            get {
                return ResourceManager.GetString("GetInfoAboutAttachments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение объектов.
        /// </summary>
        internal static string GetObjects {
            get {
                return ResourceManager.GetString("GetObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную растровую картинку, похожую на image_JalmeZoExportData56.
        /// </summary>
        internal static System.Drawing.Bitmap image_JalmeZoExportData56 {
            get {
                object obj = ResourceManager.GetObject("image_JalmeZoExportData56", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, похожий на (Значок).
        /// </summary>
        internal static System.Drawing.Icon Magic_Wind {
            get {
                object obj = ResourceManager.GetObject("Magic_Wind", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы формата CSV (DOS)(*.csv)|*.csv|Файлы формата CSV (Win)(*.csv)|*.csv|Файлы формата TXT (DOS)(*.txt)|*.txt|Файлы формата TXT (Win)(*.txt)|*.txt|Все файлы(*.*)|*.*.
        /// </summary>
        internal static string sFileMasks {
            get {
                return ResourceManager.GetString("sFileMasks", resourceCulture);
            }
        }
    }
}
