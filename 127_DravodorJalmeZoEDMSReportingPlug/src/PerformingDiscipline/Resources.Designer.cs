namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   поисков ресурсов с помощью этого класса ресурса со строгой типизацией.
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
        ///   Найти локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string AnErrorHasOccurredCaption {
            get {
                return ResourceManager.GetString("AnErrorHasOccurredCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл отправлен по адресу {0}, но не существует. Вложение файла: {1}.
        /// </summary>
        internal static string FileDoesNotExistErrorText {
            get {
                return ResourceManager.GetString("FileDoesNotExistErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_DocumentOK {
            get {
                object obj = ResourceManager.GetObject("image_DocumentOK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///  Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_UsersPreferences {
            get {
                object obj = ResourceManager.GetObject("image_UsersPreferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Найти локализованную строку, похожую на Отсутствуют сотрудники {0}.
        /// </summary>
        internal static string NoEmployeesErrorText {
            get {
                return ResourceManager.GetString("NoEmployeesErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Найти локализованную строку, похожую на Отчет по дисциплине исполнения.
        /// </summary>
        internal static string PerformingDisciplineFormName {
            get {
                return ResourceManager.GetString("PerformingDisciplineFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет должен содержать {0} файлов вложений. Определяемые файлы: {1}.
        /// </summary>
        internal static string ReportHaveFilesErrorText {
            get {
                return ResourceManager.GetString("ReportHaveFilesErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Найти локализованную строку, похожую на Отчетный период.
        /// </summary>
        internal static string ReportingPeriodText {
            get {
                return ResourceManager.GetString("ReportingPeriodText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Найти локализованную строку, похожую на Файл шаблона отчета в формате xlsx не найден.
        /// </summary>
        internal static string ReportTemplateFileNotFoundErrorText {
            get {
                return ResourceManager.GetString("ReportTemplateFileNotFoundErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Найти локализованную строку, похожую на Виды документов.
        /// </summary>
        internal static string SelectDocTypesText {
            get {
                return ResourceManager.GetString("SelectDocTypesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Найти локализованную строку, похожую на Сотрудники.
        /// </summary>
        internal static string SelectEmployeesText {
            get {
                return ResourceManager.GetString("SelectEmployeesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вложения в отчет не найдены.
        /// </summary>
        internal static string TemplateFilesReportNotFoundErrorText {
            get {
                return ResourceManager.GetString("TemplateFilesReportNotFoundErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ без имени отправлен по адресу {0}.
        /// </summary>
        internal static string UntitledFileErrorText {
            get {
                return ResourceManager.GetString("UntitledFileErrorText", resourceCulture);
            }
        }
    }
}
