// No part held this resource class (the module's shared strings); written from its callers, which name it as Resources
// from the JalmeZo.Web.Routes.* namespaces: the route point models (Models/*/…RoutePoint*.cs), WebRouteManager,
// WebWizzardRouteManager, RoutesButtonsActionFormInfo, RoutesContainerRowViewHelper and the collaborators views.
namespace JalmeZo.Web.Routes {
    /// <summary>
    ///   Класс ресурса со строкой типобезопасного поиска и т.д.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.Routes.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Ищет локализованную строку, похожую на Добавить соисполнителей.
        /// </summary>
        internal static string AddCollaborators {
            get {
                return ResourceManager.GetString("AddCollaborators", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Согласование.
        /// </summary>
        internal static string ApprovalRoutePointPartialName {
            get {
                return ResourceManager.GetString("ApprovalRoutePointPartialName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автор.
        /// </summary>
        internal static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить.
        /// </summary>
        internal static string CancelPoint {
            get {
                return ResourceManager.GetString("CancelPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть точку.
        /// </summary>
        internal static string ClosePoint {
            get {
                return ResourceManager.GetString("ClosePoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Согласующий.
        /// </summary>
        internal static string CoOrdinate {
            get {
                return ResourceManager.GetString("CoOrdinate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Соисполнители точки маршрута.
        /// </summary>
        internal static string CollaboratorsContainerDescription {
            get {
                return ResourceManager.GetString("CollaboratorsContainerDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Соисполнители.
        /// </summary>
        internal static string CollaboratorsContainerName {
            get {
                return ResourceManager.GetString("CollaboratorsContainerName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Рассылка ссылок.
        /// </summary>
        internal static string CopyReferenceRoutePointPartialName {
            get {
                return ResourceManager.GetString("CopyReferenceRoutePointPartialName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Срок.
        /// </summary>
        internal static string Deadline {
            get {
                return ResourceManager.GetString("Deadline", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить соисполнителей.
        /// </summary>
        internal static string DeleteCollaborators {
            get {
                return ResourceManager.GetString("DeleteCollaborators", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата ознакомления.
        /// </summary>
        internal static string ExaminationDate {
            get {
                return ResourceManager.GetString("ExaminationDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Исполнение.
        /// </summary>
        internal static string ExecutionRoutePointPartialName {
            get {
                return ResourceManager.GetString("ExecutionRoutePointPartialName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Исполнитель.
        /// </summary>
        internal static string Executor {
            get {
                return ResourceManager.GetString("Executor", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Публикация документа.
        /// </summary>
        internal static string PublicationRoutePointPartialName {
            get {
                return ResourceManager.GetString("PublicationRoutePointPartialName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Зарегистрировано.
        /// </summary>
        internal static string Registred {
            get {
                return ResourceManager.GetString("Registred", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет.
        /// </summary>
        internal static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата отчета.
        /// </summary>
        internal static string ReportDate {
            get {
                return ResourceManager.GetString("ReportDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Результаты согласования.
        /// </summary>
        internal static string ResultOfApprovalPartialName {
            get {
                return ResourceManager.GetString("ResultOfApprovalPartialName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка схемы данных: не найдена категория или атрибут маршрута.
        /// </summary>
        internal static string SchemeError {
            get {
                return ResourceManager.GetString("SchemeError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Скрипт.
        /// </summary>
        internal static string ScriptRoutePointPartialName {
            get {
                return ResourceManager.GetString("ScriptRoutePointPartialName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить по шаблону маршрута.
        /// </summary>
        internal static string SendToTemplateRoute {
            get {
                return ResourceManager.GetString("SendToTemplateRoute", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписать.
        /// </summary>
        internal static string Sign {
            get {
                return ResourceManager.GetString("Sign", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписание.
        /// </summary>
        internal static string SignatureRoutePointPartialName {
            get {
                return ResourceManager.GetString("SignatureRoutePointPartialName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задание.
        /// </summary>
        internal static string Task {
            get {
                return ResourceManager.GetString("Task", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Срок в днях.
        /// </summary>
        internal static string TermInDays {
            get {
                return ResourceManager.GetString("TermInDays", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Срок исполнения в днях.
        /// </summary>
        internal static string TermInDaysDescription {
            get {
                return ResourceManager.GetString("TermInDaysDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на На резолюцию.
        /// </summary>
        internal static string ToResolution {
            get {
                return ResourceManager.GetString("ToResolution", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип.
        /// </summary>
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на (не задано).
        /// </summary>
        internal static string Unnamed {
            get {
                return ResourceManager.GetString("Unnamed", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Без названия.
        /// </summary>
        internal static string WithoutName {
            get {
                return ResourceManager.GetString("WithoutName", resourceCulture);
            }
        }
    }
}
