namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на К сожалению, у Вас нет права на создание шаблонов маршрута. Необходимо обратиться к администратору..
        /// </summary>
        internal static string AccessDeniedCreateTemplate {
            get {
                return ResourceManager.GetString("AccessDeniedCreateTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на копирование маршрута.
        /// </summary>
        internal static string ActionCreateCopyRouteText {
            get {
                return ResourceManager.GetString("ActionCreateCopyRouteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cоздать шаблон маршрута.
        /// </summary>
        internal static string ActionCreateTemplate_Text {
            get {
                return ResourceManager.GetString("ActionCreateTemplate_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маршрут — 1.3..
        /// </summary>
        internal static string ActionSendDocumentOnRouteCaption {
            get {
                return ResourceManager.GetString("ActionSendDocumentOnRouteCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на перед сохранением шаблона.
        /// </summary>
        internal static string BeforeСreatingTemplateSaveRouteText {
            get {
                return ResourceManager.GetString("BeforeСreatingTemplateSaveRouteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо сохранить маршрут для созданного документа.
        /// </summary>
        internal static string CreatingCopyRouteText {
            get {
                return ResourceManager.GetString("CreatingCopyRouteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление движений..
        /// </summary>
        internal static string DeletingEntries {
            get {
                return ResourceManager.GetString("DeletingEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка отправки документа на маршрут.\n\nТекст сообщения:\n&lt;message&gt;.
        /// </summary>
        internal static string ErrorSendingDocumentOnRoute {
            get {
                return ResourceManager.GetString("ErrorSendingDocumentOnRoute", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap image_CloumnEdit {
            get {
                object obj = ResourceManager.GetObject("image_CloumnEdit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_GoOnRoute {
            get {
                object obj = ResourceManager.GetObject("image_GoOnRoute", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_GoOnTemplateRoute {
            get {
                object obj = ResourceManager.GetObject("image_GoOnTemplateRoute", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_RouteCancel {
            get {
                object obj = ResourceManager.GetObject("image_RouteCancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_RouteDelete {
            get {
                object obj = ResourceManager.GetObject("image_RouteDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap image_RouteSave {
            get {
                object obj = ResourceManager.GetObject("image_RouteSave", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageError {
            get {
                object obj = ResourceManager.GetObject("ImageError", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageInformation {
            get {
                object obj = ResourceManager.GetObject("ImageInformation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на JalmeZo.
        /// </summary>
        internal static string MessageBoxCaption {
            get {
                return ResourceManager.GetString("MessageBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выделен пункт.
        /// </summary>
        internal static string NoPointSelected {
            get {
                return ResourceManager.GetString("NoPointSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание шаблонов маршрутов запрещено.
        /// </summary>
        internal static string NotAllowedWorkflowTemplatesCreation {
            get {
                return ResourceManager.GetString("NotAllowedWorkflowTemplatesCreation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный маршрут относится к более раннему завершившемуся движению..
        /// </summary>
        internal static string OldRouteLabelMessage {
            get {
                return ResourceManager.GetString("OldRouteLabelMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предпросмотр.
        /// </summary>
        internal static string PreviewButtonText {
            get {
                return ResourceManager.GetString("PreviewButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите сохранить произведённые изменения?\n\nЕсли Вы откажетесь от сохранения, то внесённые изменения не будут учитываться при отправлении документа далее по маршруту..
        /// </summary>
        internal static string SaveQuestion {
            get {
                return ResourceManager.GetString("SaveQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настроить колонки.
        /// </summary>
        internal static string ShowColumns {
            get {
                return ResourceManager.GetString("ShowColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Непредвиденная ошибка, сообщение об ошибке: &lt;message&gt;.
        /// </summary>
        internal static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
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
        ///   Looks up a localized string similar to Route route state closed.
        /// </summary>
        internal static string RouteRouteStateClosed {
            get {
                return ResourceManager.GetString("RouteRouteStateClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route route state executing.
        /// </summary>
        internal static string RouteRouteStateExecuting {
            get {
                return ResourceManager.GetString("RouteRouteStateExecuting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route route state not started.
        /// </summary>
        internal static string RouteRouteStateNotStarted {
            get {
                return ResourceManager.GetString("RouteRouteStateNotStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state agree.
        /// </summary>
        internal static string RouteStateAgree {
            get {
                return ResourceManager.GetString("RouteStateAgree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state closed.
        /// </summary>
        internal static string RouteStateClosed {
            get {
                return ResourceManager.GetString("RouteStateClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state executed.
        /// </summary>
        internal static string RouteStateExecuted {
            get {
                return ResourceManager.GetString("RouteStateExecuted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state executing.
        /// </summary>
        internal static string RouteStateExecuting {
            get {
                return ResourceManager.GetString("RouteStateExecuting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state not agree.
        /// </summary>
        internal static string RouteStateNotAgree {
            get {
                return ResourceManager.GetString("RouteStateNotAgree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state not delivered.
        /// </summary>
        internal static string RouteStateNotDelivered {
            get {
                return ResourceManager.GetString("RouteStateNotDelivered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state not examined.
        /// </summary>
        internal static string RouteStateNotExemained {
            get {
                return ResourceManager.GetString("RouteStateNotExemained", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state not examined and time out.
        /// </summary>
        internal static string RouteStateNotExemainedAndTimeOut {
            get {
                return ResourceManager.GetString("RouteStateNotExemainedAndTimeOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state take off.
        /// </summary>
        internal static string RouteStateTakeOff {
            get {
                return ResourceManager.GetString("RouteStateTakeOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route state time out.
        /// </summary>
        internal static string RouteStateTimeOut {
            get {
                return ResourceManager.GetString("RouteStateTimeOut", resourceCulture);
            }
        }

    }
}
