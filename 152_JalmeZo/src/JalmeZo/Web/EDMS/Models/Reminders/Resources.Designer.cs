namespace JalmeZo.Web.EDMS.Models.Reminders {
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
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.EDMS.Models.Reminders.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Необходимо указать содержание напоминания.
        /// </summary>
        internal static string ContentOfTheReminderIsNotSpecifiedErrorText {
            get {
                return ResourceManager.GetString("ContentOfTheReminderIsNotSpecifiedErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующий повтор должен быть позже текущего времени.
        /// </summary>
        internal static string DateOfNextStartMustBeMoreCurrentTime {
            get {
                return ResourceManager.GetString("DateOfNextStartMustBeMoreCurrentTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало напоминания должно быть позже текущего времени.
        /// </summary>
        internal static string DateOfStartMustBeMoreCurrentTime {
            get {
                return ResourceManager.GetString("DateOfStartMustBeMoreCurrentTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конец напоминания должен быть позже повтора напоминания.
        /// </summary>
        internal static string FinishDateMustBeMoreDateOfNextStart {
            get {
                return ResourceManager.GetString("FinishDateMustBeMoreDateOfNextStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каждый день, с {0} по {1}.
        /// </summary>
        internal static string FormatedNameDaily {
            get {
                return ResourceManager.GetString("FormatedNameDaily", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ежемесячно, с {0} по {1}.
        /// </summary>
        internal static string FormatedNameMonthly {
            get {
                return ResourceManager.GetString("FormatedNameMonthly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каждые {0} дней, с {1} по {2}.
        /// </summary>
        internal static string FormatedNamePeriodInDays {
            get {
                return ResourceManager.GetString("FormatedNamePeriodInDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каждые {0} дня, с {1} по {2}.
        /// </summary>
        internal static string FormatedNamePeriodInDaysMoreOneDay {
            get {
                return ResourceManager.GetString("FormatedNamePeriodInDaysMoreOneDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каждый квартал, с {0} по {1}.
        /// </summary>
        internal static string FormatedNameQuarter {
            get {
                return ResourceManager.GetString("FormatedNameQuarter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Еженедельно, с {0} по {1}.
        /// </summary>
        internal static string FormatedNameWeekly {
            get {
                return ResourceManager.GetString("FormatedNameWeekly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ежегодно, с {0} по {1}.
        /// </summary>
        internal static string FormatedNameYearly {
            get {
                return ResourceManager.GetString("FormatedNameYearly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период повтора не указан.
        /// </summary>
        internal static string NoNextStartDateSpecifiedErrorText {
            get {
                return ResourceManager.GetString("NoNextStartDateSpecifiedErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Напоминания.
        /// </summary>
        internal static string ReminderPartialFormName {
            get {
                return ResourceManager.GetString("ReminderPartialFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало напоминания должно быть задано.
        /// </summary>
        internal static string StartDateNotSpecifiedErrorText {
            get {
                return ResourceManager.GetString("StartDateNotSpecifiedErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо указать хотя бы одного получателя.
        /// </summary>
        internal static string YouMustSpecifyAtLeastOneRecipientErrorText {
            get {
                return ResourceManager.GetString("YouMustSpecifyAtLeastOneRecipientErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо указать получателя.
        /// </summary>
        internal static string YouMustSpecifyTheAuthorErrorText {
            get {
                return ResourceManager.GetString("YouMustSpecifyTheAuthorErrorText", resourceCulture);
            }
        }
    }
}
