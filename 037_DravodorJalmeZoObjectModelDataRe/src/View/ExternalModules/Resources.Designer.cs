namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules
{
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически Рисовальщиком ресурсов StronglyTypedResourceBuilder.
    // Для добавления или удаления члена измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ExternalModules.Resources" +
                            "", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Сохранность маршрутной ведомости.
        /// </summary>
        internal static string CAPTION {
            get {
                return ResourceManager.GetString("CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_reloadAllSchemas {
            get {
                object obj = ResourceManager.GetObject("image_reloadAllSchemas", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на #64E22F72-4A6F-46dd-ABCA-ABA9F82312E3.
        /// </summary>
        internal static string MODULE {
            get {
                return ResourceManager.GetString("MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполните поле:.
        /// </summary>
        internal static string NeedToFillField {
            get {
                return ResourceManager.GetString("NeedToFillField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Одно или несколько полей содержат ошибки ввода.
        /// </summary>
        internal static string OneOrMoreFieldsInErrorState {
            get {
                return ResourceManager.GetString("OneOrMoreFieldsInErrorState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сборки (*.dll)|*.dll|Исполняемые файлы (*.exe)|*.exe|All files (*.*)|*.*.
        /// </summary>
        internal static string OpenFileDialogFilterForEmbeddedModule {
            get {
                return ResourceManager.GetString("OpenFileDialogFilterForEmbeddedModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сборки (*.dll)|*.dll|Исполняемые файлы (*.exe)|*.exe|All files (*.*)|*.*.
        /// </summary>
        internal static string OpenFileDialogFilterForLocalModule {
            get {
                return ResourceManager.GetString("OpenFileDialogFilterForLocalModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапуск....
        /// </summary>
        internal static string PROGRESS_RESTART {
            get {
                return ResourceManager.GetString("PROGRESS_RESTART", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запуск....
        /// </summary>
        internal static string PROGRESS_START {
            get {
                return ResourceManager.GetString("PROGRESS_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Остановка....
        /// </summary>
        internal static string PROGRESS_STOP {
            get {
                return ResourceManager.GetString("PROGRESS_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно желаете удалить выбранный ресурс.
        /// </summary>
        internal static string QUESTION_DELETE {
            get {
                return ResourceManager.GetString("QUESTION_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно желаете перезапустить службу.
        /// </summary>
        internal static string QUESTION_RESTART {
            get {
                return ResourceManager.GetString("QUESTION_RESTART", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно желаете запустить службу.
        /// </summary>
        internal static string QUESTION_START {
            get {
                return ResourceManager.GetString("QUESTION_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно желаете остановить службу.
        /// </summary>
        internal static string QUESTION_STOP {
            get {
                return ResourceManager.GetString("QUESTION_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезагрузить все схемы данных.
        /// </summary>
        internal static string ReloadAllShemasText {
            get {
                return ResourceManager.GetString("ReloadAllShemasText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все схемы данных были успешно перезагружены..
        /// </summary>
        internal static string ReloadShemasMessageText {
            get {
                return ResourceManager.GetString("ReloadShemasMessageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap restart {
            get {
                object obj = ResourceManager.GetObject("restart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапустить.
        /// </summary>
        internal static string RestartServerText {
            get {
                return ResourceManager.GetString("RestartServerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапуск.
        /// </summary>
        internal static string RestartText {
            get {
                return ResourceManager.GetString("RestartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap start {
            get {
                object obj = ResourceManager.GetObject("start", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запуск.
        /// </summary>
        internal static string StartText {
            get {
                return ResourceManager.GetString("StartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматически.
        /// </summary>
        internal static string StartupTypeAutomatic {
            get {
                return ResourceManager.GetString("StartupTypeAutomatic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключено.
        /// </summary>
        internal static string StartupTypeDisabled {
            get {
                return ResourceManager.GetString("StartupTypeDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вручную.
        /// </summary>
        internal static string StartupTypeManual {
            get {
                return ResourceManager.GetString("StartupTypeManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определено.
        /// </summary>
        internal static string StartupTypeUndefined {
            get {
                return ResourceManager.GetString("StartupTypeUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запущен.
        /// </summary>
        internal static string StatusStarted {
            get {
                return ResourceManager.GetString("StatusStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запускается.
        /// </summary>
        internal static string StatusStarting {
            get {
                return ResourceManager.GetString("StatusStarting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Остановлен.
        /// </summary>
        internal static string StatusStopped {
            get {
                return ResourceManager.GetString("StatusStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Останавливается.
        /// </summary>
        internal static string StatusStopping {
            get {
                return ResourceManager.GetString("StatusStopping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не опознана.
        /// </summary>
        internal static string StatusUnrecognized {
            get {
                return ResourceManager.GetString("StatusUnrecognized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap stop {
            get {
                object obj = ResourceManager.GetObject("stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Останов.
        /// </summary>
        internal static string StopText {
            get {
                return ResourceManager.GetString("StopText", resourceCulture);
            }
        }
    }
}
