namespace JalmeZo.Web.Settings.Views.WebSettings {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.Settings.Views.WebSettings.Resource", typeof(Resource).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на После карточки документа.
        /// </summary>
        public static string AfterCard {
            get {
                return ResourceManager.GetString("AfterCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на До карточки документа.
        /// </summary>
        public static string BeforeCard {
            get {
                return ResourceManager.GetString("BeforeCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не использовать.
        /// </summary>
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Облегченный режим просмотра.
        /// </summary>
        public static string LiteMode {
            get {
                return ResourceManager.GetString("LiteMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выводить уведомление при выходе из документа после режима редактирования.
        /// </summary>
        public static string NotifyOnExitFromDocumentOnEdit {
            get {
                return ResourceManager.GetString("NotifyOnExitFromDocumentOnEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимое значение. Кол-во строк в реестре
        ///не может быть меньше {0}..
        /// </summary>
        public static string NumberGridRowLess {
            get {
                return ResourceManager.GetString("NumberGridRowLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимое значение. Кол-во строк в реестре не может быть больше {0}..
        /// </summary>
        public static string NumberGridRowMore {
            get {
                return ResourceManager.GetString("NumberGridRowMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут обновления папки (в секундах).
        /// </summary>
        public static string RefreshGridTimeout {
            get {
                return ResourceManager.GetString("RefreshGridTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период обновлений (мин).
        /// </summary>
        public static string RenewalPeriod {
            get {
                return ResourceManager.GetString("RenewalPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимое значение. Период обновлений не может быть больше 120 минут..
        /// </summary>
        public static string RenewalPeriodMore {
            get {
                return ResourceManager.GetString("RenewalPeriodMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возвращаться на предыдущую страницу после закрытия документа.
        /// </summary>
        public static string ReturnToPreviousPage {
            get {
                return ResourceManager.GetString("ReturnToPreviousPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во строк в реестре.
        /// </summary>
        public static string RowCointInGrid {
            get {
                return ResourceManager.GetString("RowCointInGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открывать документ в новом окне.
        /// </summary>
        public static string ShowDocumentInNewWindow {
            get {
                return ResourceManager.GetString("ShowDocumentInNewWindow", resourceCulture);
            }
        }
    }
}
