namespace JalmeZo.Web.Routes.Views.RoutePoint {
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
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.Routes.Views.RoutePoint.Resource", typeof(Resource).Assembly);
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
        ///   Поиск локализованной строки, похожей на Установка параметров безопасности.
        /// </summary>
        public static string ActionSettingUpSecurityText {
            get {
                return ResourceManager.GetString("ActionSettingUpSecurityText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Согласовать.
        /// </summary>
        public static string Agree {
            get {
                return ResourceManager.GetString("Agree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Отменить точку.
        /// </summary>
        public static string CancelPoint {
            get {
                return ResourceManager.GetString("CancelPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Закрыть точку.
        /// </summary>
        public static string ClosePoint {
            get {
                return ResourceManager.GetString("ClosePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Не уведомлять.
        /// </summary>
        public static string DoNotNotify {
            get {
                return ResourceManager.GetString("DoNotNotify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Срок не может быть меньше текущей дaты.
        /// </summary>
        public static string FieldTermCannotBeLessThanNow {
            get {
                return ResourceManager.GetString("FieldTermCannotBeLessThanNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Не согласовать.
        /// </summary>
        public static string NotAgree {
            get {
                return ResourceManager.GetString("NotAgree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Возникла непредвиденная ошибка: {0}.
        /// </summary>
        public static string NotAuthorNotExecutor {
            get {
                return ResourceManager.GetString("NotAuthorNotExecutor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Уведомить по любому результату.
        /// </summary>
        public static string NotifyOnAnyResult {
            get {
                return ResourceManager.GetString("NotifyOnAnyResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Уведомить по отрицательному результату.
        /// </summary>
        public static string NotifyOnNegativeResult {
            get {
                return ResourceManager.GetString("NotifyOnNegativeResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Уведомить по положительному результату.
        /// </summary>
        public static string NotifyOnPositiveResult {
            get {
                return ResourceManager.GetString("NotifyOnPositiveResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на {0}. После отправки по согласованию этим документом можно будет свободно пользоваться до окончания срока согласования, но лучше завершить согласование как можно скорее.
        /// </summary>
        public static string RouteCloseByResultApprovalDesciption {
            get {
                return ResourceManager.GetString("RouteCloseByResultApprovalDesciption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на {0} Закончить согласование своевременно можно будет {1}..
        /// </summary>
        public static string RouteNotCloseDescription {
            get {
                return ResourceManager.GetString("RouteNotCloseDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Подписать.
        /// </summary>
        public static string Sign {
            get {
                return ResourceManager.GetString("Sign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выполнить.
        /// </summary>
        public static string ToExecution {
            get {
                return ResourceManager.GetString("ToExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновить.
        /// </summary>
        public static string UpdatePoint {
            get {
                return ResourceManager.GetString("UpdatePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Вас нет в списке пользователей с лицензиями для работы с ЭЦП..
        /// </summary>
        public static string YouAreNotInLicensedEDSUsers {
            get {
                return ResourceManager.GetString("YouAreNotInLicensedEDSUsers", resourceCulture);
            }
        }
    }
}
