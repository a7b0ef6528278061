namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.TaskManagement {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и тому подобного.
    /// </summary>
    // Этот класс создан средством StronglyTypedResourceBuilder
    // посредством таких средств, как ResGen или Visual Studio.
    // Для добавления или удаления элемента измените ваш ресурсный файл (.resx) и запустите
    // ResGen снова с параметром /str или заново постройте ваш VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.EDMS.Components.TaskManagement.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Редактирование заданий невозможно, когда исполнитель рассмотрел задание..
        /// </summary>
        internal static string CannotEditTaskExecutorExamined {
            get {
                return ResourceManager.GetString("CannotEditTaskExecutorExamined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при изменении прав доступа.
        /// </summary>
        internal static string FailedToModifyAccessRights {
            get {
                return ResourceManager.GetString("FailedToModifyAccessRights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип задания: {0}. Срок выполнения: {1}. Курирует: {2}..
        /// </summary>
        internal static string MSG_TASK_INFO {
            get {
                return ResourceManager.GetString("MSG_TASK_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет прав для закрытия задания..
        /// </summary>
        internal static string NoRightsToCloseThisTask {
            get {
                return ResourceManager.GetString("NoRightsToCloseThisTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У Вас нет прав на редактирование этого задания..
        /// </summary>
        internal static string NoRightsToEditThisTask {
            get {
                return ResourceManager.GetString("NoRightsToEditThisTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав для рассмотрения задания..
        /// </summary>
        internal static string NoRightsToExamineTask {
            get {
                return ResourceManager.GetString("NoRightsToExamineTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет прав для составления отчета об исполнении..
        /// </summary>
        internal static string NoRightsToReportOnTask {
            get {
                return ResourceManager.GetString("NoRightsToReportOnTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не задан тип задания..
        /// </summary>
        internal static string NoTaskTypeProperty {
            get {
                return ResourceManager.GetString("NoTaskTypeProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Планируемый срок исполнения не может быть меньше текущей даты..
        /// </summary>
        internal static string PlannedExecutionDateLessThanCurrentDate {
            get {
                return ResourceManager.GetString("PlannedExecutionDateLessThanCurrentDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Резолюция {0}, с текстом: {1}.
        /// </summary>
        internal static string SubjectFormatPattern {
            get {
                return ResourceManager.GetString("SubjectFormatPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задание уже закрыто..
        /// </summary>
        internal static string TaskAlreadyClosed {
            get {
                return ResourceManager.GetString("TaskAlreadyClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В задание уже введен отчет об исполнении..
        /// </summary>
        internal static string TaskAlreadyReported {
            get {
                return ResourceManager.GetString("TaskAlreadyReported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка:{0}Исключение:{1}.
        /// </summary>
        internal static string TaskExceptionFormatted {
            get {
                return ResourceManager.GetString("TaskExceptionFormatted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка:{0}Исключение:{1}{0}(индекс = {2}, код = {3}, тип сообщения = {4}).
        /// </summary>
        internal static string TaskExceptionFormattedDisplayName {
            get {
                return ResourceManager.GetString("TaskExceptionFormattedDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка:{0}Исключение:{1}{0}(индекс = {2}){0}Сообщение:{3}{0}
        ///Точка контроля:{4}{0}Маршрут:{5}..
        /// </summary>
        internal static string TaskExceptionFormattedSimple {
            get {
                return ResourceManager.GetString("TaskExceptionFormattedSimple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}{1}{2} - резолюция.
        /// </summary>
        internal static string TaskSubject_ForResolution {
            get {
                return ResourceManager.GetString("TaskSubject_ForResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на Сообщение от подразделению {0}.
        /// </summary>
        internal static string TicketBodyMessage {
            get {
                return ResourceManager.GetString("TicketBodyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задание {0} не будет исполнено, так как не удалось определить адресата..
        /// </summary>
        internal static string UnableDetermineAddressErrorText {
            get {
                return ResourceManager.GetString("UnableDetermineAddressErrorText", resourceCulture);
            }
        }
    }
}
