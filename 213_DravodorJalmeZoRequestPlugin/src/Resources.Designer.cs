namespace Dravodor.JalmeZo.Request.Plugin
{
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Request.Plugin.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Формы.
        /// </summary>
        internal static string ActionAtWorkCaption {
            get {
                return ResourceManager.GetString("ActionAtWorkCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление шаблонов....
        /// </summary>
        internal static string AddingTemplate {
            get {
                return ResourceManager.GetString("AddingTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма для создания документа подтверждения запроса. Подходит в том числе и для типов документов из системы EDMS..
        /// </summary>
        internal static string ApprovalAuthorForm_Description {
            get {
                return ResourceManager.GetString("ApprovalAuthorForm_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закладка согласования.
        /// </summary>
        internal static string ApprovalAuthorForm_Text {
            get {
                return ResourceManager.GetString("ApprovalAuthorForm_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Содержат.
        /// </summary>
        internal static string ApprovalContent {
            get {
                return ResourceManager.GetString("ApprovalContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма для выполнения подписания/согласования внутри документа. Подходит в том числе и для типов документов из системы EDMS..
        /// </summary>
        internal static string ApprovalExecutorForm_Description {
            get {
                return ResourceManager.GetString("ApprovalExecutorForm_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписание и согласование.
        /// </summary>
        internal static string ApprovalExecutorForm_Text {
            get {
                return ResourceManager.GetString("ApprovalExecutorForm_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;Автоматический маршрут&gt;.
        /// </summary>
        internal static string AutomaticRouteFormattedName {
            get {
                return ResourceManager.GetString("AutomaticRouteFormattedName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменения в заявке.
        /// </summary>
        internal static string ChangeTypeRequest {
            get {
                return ResourceManager.GetString("ChangeTypeRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполненно.
        /// </summary>
        internal static string CompletionTransaction {
            get {
                return ResourceManager.GetString("CompletionTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный отдел уже присутствует в справочнике.
        /// </summary>
        internal static string DepartmentAlreadySelected {
            get {
                return ResourceManager.GetString("DepartmentAlreadySelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполните Исполнителя для отдела....
        /// </summary>
        internal static string EmployeeShallBeSupportedForDepartment {
            get {
                return ResourceManager.GetString("EmployeeShallBeSupportedForDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string ErrorMessage {
            get {
                return ResourceManager.GetString("ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполните документ....
        /// </summary>
        internal static string FillDocument {
            get {
                return ResourceManager.GetString("FillDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для отдела не был найден маршрут.
        /// </summary>
        internal static string ForDepartmentNotFindRoute {
            get {
                return ResourceManager.GetString("ForDepartmentNotFindRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Карточка запроса.
        /// </summary>
        internal static string FormName {
            get {
                return ResourceManager.GetString("FormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение списка сотрудников....
        /// </summary>
        internal static string GettingRoutes {
            get {
                return ResourceManager.GetString("GettingRoutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Approval {
            get {
                object obj = ResourceManager.GetObject("image_Approval", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Request {
            get {
                object obj = ResourceManager.GetObject("image_Request", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Request_InWork_16 {
            get {
                object obj = ResourceManager.GetObject("image_Request_InWork_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Word_edit_16 {
            get {
                object obj = ResourceManager.GetObject("image_Word_edit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageRoute {
            get {
                object obj = ResourceManager.GetObject("ImageRoute", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение информации о маршруте....
        /// </summary>
        internal static string LoadingInformationAboutTheRoute {
            get {
                return ResourceManager.GetString("LoadingInformationAboutTheRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Еще....
        /// </summary>
        internal static string MoreTemplates {
            get {
                return ResourceManager.GetString("MoreTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите дату..
        /// </summary>
        internal static string NeedFillDate {
            get {
                return ResourceManager.GetString("NeedFillDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите отдел.
        /// </summary>
        internal static string NeedFillDepartment {
            get {
                return ResourceManager.GetString("NeedFillDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите сотрудника..
        /// </summary>
        internal static string NeedFillEmployee {
            get {
                return ResourceManager.GetString("NeedFillEmployee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите тип..
        /// </summary>
        internal static string NeedFillType {
            get {
                return ResourceManager.GetString("NeedFillType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подходящих маршрутов не найдено.
        /// </summary>
        internal static string NoSuitableRoutesFound {
            get {
                return ResourceManager.GetString("NoSuitableRoutesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон.
        /// </summary>
        internal static string OpenDocument {
            get {
                return ResourceManager.GetString("OpenDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Составление маршрута....
        /// </summary>
        internal static string PreparationOfTheRoute {
            get {
                return ResourceManager.GetString("PreparationOfTheRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подготовка шаблона....
        /// </summary>
        internal static string PrepareTemplate {
            get {
                return ResourceManager.GetString("PrepareTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить вложения....
        /// </summary>
        internal static string RemoveAllAttachments {
            get {
                return ResourceManager.GetString("RemoveAllAttachments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрос № {&quot;SeqNumber&quot;} от {&quot;Date&quot;}{&quot;Type&quot;}.
        /// </summary>
        internal static string RequestDisplayNameTemplate {
            get {
                return ResourceManager.GetString("RequestDisplayNameTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма для формирорвания запроса пользователей в рамках системы.
        /// </summary>
        internal static string RequestFormDescription {
            get {
                return ResourceManager.GetString("RequestFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оболочка запроса.
        /// </summary>
        internal static string RequestFormName {
            get {
                return ResourceManager.GetString("RequestFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определено шаблонов для типа запроса. Обратитесь к администратору..
        /// </summary>
        internal static string RequestTypeNoTempaltes {
            get {
                return ResourceManager.GetString("RequestTypeNoTempaltes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма для работы с маршрутом в подразделении, участвующем в маршрутизации плана..
        /// </summary>
        internal static string RoutesDepartmentsFormDescription {
            get {
                return ResourceManager.GetString("RoutesDepartmentsFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маршруты по подразделениям.
        /// </summary>
        internal static string RoutesDepartmentsFormName {
            get {
                return ResourceManager.GetString("RoutesDepartmentsFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение контейнера....
        /// </summary>
        internal static string Saving {
            get {
                return ResourceManager.GetString("Saving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение шаблонов....
        /// </summary>
        internal static string SavingRequest {
            get {
                return ResourceManager.GetString("SavingRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Простановка подписей....
        /// </summary>
        internal static string SignApprovalPoints {
            get {
                return ResourceManager.GetString("SignApprovalPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписание запроса....
        /// </summary>
        internal static string SigningRequest {
            get {
                return ResourceManager.GetString("SigningRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запуск запроса....
        /// </summary>
        internal static string StartingRequest {
            get {
                return ResourceManager.GetString("StartingRequest", resourceCulture);
            }
        }
    }
}
