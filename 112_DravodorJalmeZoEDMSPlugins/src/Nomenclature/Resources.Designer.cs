namespace Dravodor.JalmeZo.EDMS.Plugins.Nomenclature {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder.
    // чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str, или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Nomenclature.Resources", typeof(Resources).Assembly);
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
        ///   Поиск локализованной строки, похожей на Выбрать.
        /// </summary>
        internal static string ActionChooseSelectedCaption {
            get {
                return ResourceManager.GetString("ActionChooseSelectedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Использует содержимое контейнера в качестве дня, месяца или года поручения по &apos;Содержание индекса дела&apos;.
        /// </summary>
        internal static string ActionChooseSelectedDesc {
            get {
                return ResourceManager.GetString("ActionChooseSelectedDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создать индекс дела.
        /// </summary>
        internal static string ActionCreateNomenclatureCaption {
            get {
                return ResourceManager.GetString("ActionCreateNomenclatureCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создает новый индекс дела с заполнением его свойств по умолчанию..
        /// </summary>
        internal static string ActionCreateNomenclatureDescription {
            get {
                return ResourceManager.GetString("ActionCreateNomenclatureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить документ из папки.
        /// </summary>
        internal static string ActionDeleteDocumentInFolder_Description {
            get {
                return ResourceManager.GetString("ActionDeleteDocumentInFolder_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Этот документ находится в отделении {0}. Вы можете удалить этот документ только из отделения {0}..
        /// </summary>
        internal static string ActionDeleteDocumentInFolder_DescriptionAlreadyMoved {
            get {
                return ResourceManager.GetString("ActionDeleteDocumentInFolder_DescriptionAlreadyMoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Этот документ будет удален из номенклатуры и перемешен в отделение {0}, но останется в папке индекса дела.
        /// </summary>
        internal static string ActionDeleteDocumentInFolder_DescriptionWillMove {
            get {
                return ResourceManager.GetString("ActionDeleteDocumentInFolder_DescriptionWillMove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить документ из папки.
        /// </summary>
        internal static string ActionDeleteDocumentInFolder_Text {
            get {
                return ResourceManager.GetString("ActionDeleteDocumentInFolder_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить индекс дела.
        /// </summary>
        internal static string ActionDeleteNomenklatureCaption {
            get {
                return ResourceManager.GetString("ActionDeleteNomenklatureCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удаляет индекс дела из номенклатуры..
        /// </summary>
        internal static string ActionDeleteNomenklatureDescription {
            get {
                return ResourceManager.GetString("ActionDeleteNomenklatureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Скопировано с.
        /// </summary>
        internal static string CopiedOffText {
            get {
                return ResourceManager.GetString("CopiedOffText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить документ из папки&apos;?.
        /// </summary>
        internal static string DeleteDocumentInFolderCurrentDepartment {
            get {
                return ResourceManager.GetString("DeleteDocumentInFolderCurrentDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Проверьте правильность выбранного поля &apos;Отделение&apos;. При закрытии формы журнала документов оно не должно быть пустым..
        /// </summary>
        internal static string DepartmentNotSet {
            get {
                return ResourceManager.GetString("DepartmentNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Этот документ уже находится в номенклатуре..
        /// </summary>
        internal static string DocumentAlreadyInNomenclature {
            get {
                return ResourceManager.GetString("DocumentAlreadyInNomenclature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на {0} / {1} .. {2}..
        /// </summary>
        internal static string EntryDisplayNameFormat {
            get {
                return ResourceManager.GetString("EntryDisplayNameFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Индекс дела.
        /// </summary>
        internal static string EntryInplaceFormDescription {
            get {
                return ResourceManager.GetString("EntryInplaceFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Индекс дела.
        /// </summary>
        internal static string EntryInplaceFormName {
            get {
                return ResourceManager.GetString("EntryInplaceFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Срок перемещения в архив не может быть меньше срока формирования индекса дела..
        /// </summary>
        internal static string ErrorDateBeginMaxDateEnd {
            get {
                return ResourceManager.GetString("ErrorDateBeginMaxDateEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Недопустимый символ &apos;&apos; в индексе дела..
        /// </summary>
        internal static string ErrorIndex {
            get {
                return ResourceManager.GetString("ErrorIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Заполните поле &apos;Заголовок&apos;..
        /// </summary>
        internal static string ErrorName {
            get {
                return ResourceManager.GetString("ErrorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_CreateNew {
            get {
                object obj = ResourceManager.GetObject("image_CreateNew", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Delete {
            get {
                object obj = ResourceManager.GetObject("image_Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_folder_document_delete {
            get {
                object obj = ResourceManager.GetObject("image_folder_document_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageChooseSelected {
            get {
                object obj = ResourceManager.GetObject("ImageChooseSelected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Индекс дела нельзя будет восстановить будет удален из номенклатуры.
        ///Вы действительно хотите удалить индекс дела?.
        /// </summary>
        internal static string MessageAskDeleteNomenclature {
            get {
                return ResourceManager.GetString("MessageAskDeleteNomenclature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Внимание.
        /// </summary>
        internal static string MessageBoxCaption {
            get {
                return ResourceManager.GetString("MessageBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Папка с таким именем уже существует..
        /// </summary>
        internal static string NameIsSuch {
            get {
                return ResourceManager.GetString("NameIsSuch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выбор папки для номенклатуры.
        /// </summary>
        internal static string NomenklatureChooseInplaceFormDescription {
            get {
                return ResourceManager.GetString("NomenklatureChooseInplaceFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выбор папки для номенклатуры.
        /// </summary>
        internal static string NomenklatureChooseInplaceFormName {
            get {
                return ResourceManager.GetString("NomenklatureChooseInplaceFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на стр..
        /// </summary>
        internal static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Папка &quot;{0}&quot; не пустая.
        ///Вы действительно хотите удалить папку?.
        /// </summary>
        internal static string TheFolderIsNotEmpty {
            get {
                return ResourceManager.GetString("TheFolderIsNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на том.
        /// </summary>
        internal static string Tome {
            get {
                return ResourceManager.GetString("Tome", resourceCulture);
            }
        }
    }
}
