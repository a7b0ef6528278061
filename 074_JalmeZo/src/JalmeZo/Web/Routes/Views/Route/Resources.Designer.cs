namespace JalmeZo.Web.Routes.Views.Route {
    /// <summary>
    ///   Класс ресурса со строкой типобезопасного поиска и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder.
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX, затем перезапустите ResGen
    // с параметром /str или перестройте приложение VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.Routes.Views.Route.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Действие И Описание.
        /// </summary>
        public static string ActionAndDescription {
            get {
                return ResourceManager.GetString("ActionAndDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Действие ИЛИ Описание.
        /// </summary>
        public static string ActionOrDescription {
            get {
                return ResourceManager.GetString("ActionOrDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выключить показ маршрутов для всех пользователей.
        /// </summary>
        public static string ActionShowRouteForAllUsersTextOff {
            get {
                return ResourceManager.GetString("ActionShowRouteForAllUsersTextOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Включить показ маршрутов для всех пользователей.
        /// </summary>
        public static string ActionShowRouteForAllUsersTextOn {
            get {
                return ResourceManager.GetString("ActionShowRouteForAllUsersTextOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Добавить.
        /// </summary>
        public static string AddPoint {
            get {
                return ResourceManager.GetString("AddPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создать копию маршрута.
        /// </summary>
        public static string CreateRouteCopy {
            get {
                return ResourceManager.GetString("CreateRouteCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создать копию шаблона.
        /// </summary>
        public static string CreateRouteTemplate {
            get {
                return ResourceManager.GetString("CreateRouteTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить.
        /// </summary>
        public static string DeletePoint {
            get {
                return ResourceManager.GetString("DeletePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить маршрут.
        /// </summary>
        public static string DeleteRoute {
            get {
                return ResourceManager.GetString("DeleteRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Не удалось обновить конструктр маршрута.
        /// </summary>
        public static string FailedUpdateTheRouteConstructor {
            get {
                return ResourceManager.GetString("FailedUpdateTheRouteConstructor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Переместить влево.
        /// </summary>
        public static string MoveToLeft {
            get {
                return ResourceManager.GetString("MoveToLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Переместить вправо.
        /// </summary>
        public static string MoveToRight {
            get {
                return ResourceManager.GetString("MoveToRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Имя.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Уведомить по завершении маршрута.
        /// </summary>
        public static string NotifyOnRouteFinish {
            get {
                return ResourceManager.GetString("NotifyOnRouteFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Количество скрытых маршрутов: {0}.
        /// </summary>
        public static string NumberOfHiddenRoutesText {
            get {
                return ResourceManager.GetString("NumberOfHiddenRoutesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Количество маршрутов: {0}.
        /// </summary>
        public static string NumberOfRoutesText {
            get {
                return ResourceManager.GetString("NumberOfRoutesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Автор.
        /// </summary>
        public static string RouteContainerColumnAuthor {
            get {
                return ResourceManager.GetString("RouteContainerColumnAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Планируемая дата освоения.
        /// </summary>
        public static string RouteContainerColumnEstimatedFinishDate {
            get {
                return ResourceManager.GetString("RouteContainerColumnEstimatedFinishDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Исполнитель.
        /// </summary>
        public static string RouteContainerColumnExecutor {
            get {
                return ResourceManager.GetString("RouteContainerColumnExecutor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Дата ознакомления.
        /// </summary>
        public static string RouteContainerColumnExecutorExaminationDate {
            get {
                return ResourceManager.GetString("RouteContainerColumnExecutorExaminationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Рапорт.
        /// </summary>
        public static string RouteContainerColumnReport {
            get {
                return ResourceManager.GetString("RouteContainerColumnReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Дата рапорта.
        /// </summary>
        public static string RouteContainerColumnReportDate {
            get {
                return ResourceManager.GetString("RouteContainerColumnReportDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Шаг.
        /// </summary>
        public static string RouteContainerColumnStep {
            get {
                return ResourceManager.GetString("RouteContainerColumnStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Заголовок поручения.
        /// </summary>
        public static string RouteContainerColumnTask {
            get {
                return ResourceManager.GetString("RouteContainerColumnTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Отправлять в маршруты.
        /// </summary>
        public static string SendToRouteDialogTitle {
            get {
                return ResourceManager.GetString("SendToRouteDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Управлять настройками рассылки по шаблону.
        /// </summary>
        public static string SendToTemplateRoute {
            get {
                return ResourceManager.GetString("SendToTemplateRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Показать скрытые маршруты.
        /// </summary>
        public static string ShowHiddenRoutesText {
            get {
                return ResourceManager.GetString("ShowHiddenRoutesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Запустить маршрут.
        /// </summary>
        public static string StartRoute {
            get {
                return ResourceManager.GetString("StartRoute", resourceCulture);
            }
        }
    }
}
