namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и другого.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource", typeof(Resource).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действия с выделенными элементами.
        /// </summary>
        public static string ActionsOnSelectedItems {
            get {
                return ResourceManager.GetString("ActionsOnSelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить.
        /// </summary>
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя добавить ссылку на выделенный объект.
        /// </summary>
        public static string AddReferenceError {
            get {
                return ResourceManager.GetString("AddReferenceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ссылки.
        /// </summary>
        public static string AutoLinks {
            get {
                return ResourceManager.GetString("AutoLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка автоматической генерации ссылок.
        /// </summary>
        public static string AutoLinksTitle {
            get {
                return ResourceManager.GetString("AutoLinksTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Иерархия документов.
        /// </summary>
        public static string ChooseFolderToAddedLinksToSelectedItems {
            get {
                return ResourceManager.GetString("ChooseFolderToAddedLinksToSelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите папку, в которую следует скопировать выделенные документы.
        /// </summary>
        public static string ChooseFolderToCopySelectedItems {
            get {
                return ResourceManager.GetString("ChooseFolderToCopySelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите папку, в которую следует перенести выделенные документы.
        /// </summary>
        public static string ChooseFolderToMoveSelectedItems {
            get {
                return ResourceManager.GetString("ChooseFolderToMoveSelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите объект для копирования.
        /// </summary>
        public static string ChooseObject {
            get {
                return ResourceManager.GetString("ChooseObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перенести / скопировать нельзя.
        /// </summary>
        public static string CopyError {
            get {
                return ResourceManager.GetString("CopyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопировать выделенные элементы.
        /// </summary>
        public static string CopySelectedItems {
            get {
                return ResourceManager.GetString("CopySelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать.
        /// </summary>
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать ссылку на выделенные документы.
        /// </summary>
        public static string CreateLinkToSelectedItems {
            get {
                return ResourceManager.GetString("CreateLinkToSelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать новое представление.
        /// </summary>
        public static string CreateNewViewText {
            get {
                return ResourceManager.GetString("CreateNewViewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В корзину.
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить текущий вид.
        /// </summary>
        public static string DeleteActiveViewText {
            get {
                return ResourceManager.GetString("DeleteActiveViewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось удалить объект.
        /// </summary>
        public static string DeleteFailed {
            get {
                return ResourceManager.GetString("DeleteFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вниз.
        /// </summary>
        public static string Down {
            get {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось изменить принадлежность к правам.
        /// </summary>
        public static string FailedChangePriority {
            get {
                return ResourceManager.GetString("FailedChangePriority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Найти.
        /// </summary>
        public static string Find {
            get {
                return ResourceManager.GetString("Find", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пометить.
        /// </summary>
        public static string Mark {
            get {
                return ResourceManager.GetString("Mark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя перенести выделенные документы в (из) именной папки.
        /// </summary>
        public static string MoveItemsError {
            get {
                return ResourceManager.GetString("MoveItemsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перенести выделенные элементы.
        /// </summary>
        public static string MoveSelectedItems {
            get {
                return ResourceManager.GetString("MoveSelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет рубрик для создания.
        /// </summary>
        public static string NoCategoriesAvalibleToCreate {
            get {
                return ResourceManager.GetString("NoCategoriesAvalibleToCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение.
        /// </summary>
        public static string Notification {
            get {
                return ResourceManager.GetString("Notification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Непрочитано.
        /// </summary>
        public static string NotRead {
            get {
                return ResourceManager.GetString("NotRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прочитано.
        /// </summary>
        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновить.
        /// </summary>
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вверх.
        /// </summary>
        public static string Up {
            get {
                return ResourceManager.GetString("Up", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка видимых полей.
        /// </summary>
        public static string ViewSettingsButton {
            get {
                return ResourceManager.GetString("ViewSettingsButton", resourceCulture);
            }
        }
    }
}
