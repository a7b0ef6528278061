namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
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
        ///   Возвращает экземпляр ResourceManager, кэшированный в данном классе.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Ежедневно.
        /// </summary>
        internal static string DailyDisplayName {
            get {
                return ResourceManager.GetString("DailyDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Типы повторения.
        /// </summary>
        internal static string DictionaryTypeOfRecurrentsDisplayName {
            get {
                return ResourceManager.GetString("DictionaryTypeOfRecurrentsDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ежемесячно.
        /// </summary>
        internal static string MonthlyDisplayName {
            get {
                return ResourceManager.GetString("MonthlyDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Однажды.
        /// </summary>
        internal static string OnceDisplayName {
            get {
                return ResourceManager.GetString("OnceDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период в днях.
        /// </summary>
        internal static string PeriodInDaysDisplayName {
            get {
                return ResourceManager.GetString("PeriodInDaysDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ежеквартально.
        /// </summary>
        internal static string QuarterDisplayName {
            get {
                return ResourceManager.GetString("QuarterDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задания повторения.
        /// </summary>
        internal static string ReccurentTasksDisplayName {
            get {
                return ResourceManager.GetString("ReccurentTasksDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Хранилище заданий повторения.
        /// </summary>
        internal static string RecurrentStorageDisplayName {
            get {
                return ResourceManager.GetString("RecurrentStorageDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конец проверки схемы для менеджера заданий.
        /// </summary>
        internal static string TaskManagerValidationFinish {
            get {
                return ResourceManager.GetString("TaskManagerValidationFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало проверки схемы для менеджера заданий.
        /// </summary>
        internal static string TaskManagerValidationStart {
            get {
                return ResourceManager.GetString("TaskManagerValidationStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Еженедельно.
        /// </summary>
        internal static string WeeklyDisplayName {
            get {
                return ResourceManager.GetString("WeeklyDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ежегодно.
        /// </summary>
        internal static string YearlyDisplayName {
            get {
                return ResourceManager.GetString("YearlyDisplayName", resourceCulture);
            }
        }
    }
}
