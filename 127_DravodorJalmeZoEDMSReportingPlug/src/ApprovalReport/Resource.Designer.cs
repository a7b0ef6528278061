namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ApprovalReport {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и так далее.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Reporting.Plugin.ApprovalReport.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Отчет по согласованию.
        /// </summary>
        internal static string ApprovalReport_Text {
            get {
                return ResourceManager.GetString("ApprovalReport_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет по согласованию.
        /// </summary>
        internal static string FormDisplayCaption {
            get {
                return ResourceManager.GetString("FormDisplayCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комментарии.
        /// </summary>
        internal static string HeaderComments {
            get {
                return ResourceManager.GetString("HeaderComments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата просмотра.
        /// </summary>
        internal static string HeaderDateView {
            get {
                return ResourceManager.GetString("HeaderDateView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата визирования.
        /// </summary>
        internal static string HeaderDateVising {
            get {
                return ResourceManager.GetString("HeaderDateVising", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сотрудник.
        /// </summary>
        internal static string HeaderEmployee {
            get {
                return ResourceManager.GetString("HeaderEmployee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на От кого.
        /// </summary>
        internal static string HeaderFrom {
            get {
                return ResourceManager.GetString("HeaderFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результат визирования.
        /// </summary>
        internal static string HeaderResult {
            get {
                return ResourceManager.GetString("HeaderResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата получения.
        /// </summary>
        internal static string HeaderStartDate {
            get {
                return ResourceManager.GetString("HeaderStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл печатной формы не найден.
        /// Задача #44096: Отчет по согласованию.
        /// </summary>
        internal static string RDLCFileNotFound {
            get {
                return ResourceManager.GetString("RDLCFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задача #47185: Обработка маршрута. Отчет по согласованию(не печатная форма)..
        /// </summary>
        internal static string RoutePointExecutorArrangerApprovalReportDescription {
            get {
                return ResourceManager.GetString("RoutePointExecutorArrangerApprovalReportDescription", resourceCulture);
            }
        }
    }
}
